using System;
using System.Xml.Serialization;
using Obveza.VisualEnergy4.Definitions.Base;

namespace Obveza.VisualEnergy4.Definitions.Svg
{
    /// <summary>
    /// A path (&lt;path d="…"&gt;).
    /// </summary>
    [Serializable]
    public class SvgPolygon : SvgElement
    {
        public SvgPolygon()
        {
        }

        public SvgPolygon(string path)
        {
            Path = path;
        }

        public SvgPolygon(string path, string cssClass)
            : this(path)
        {
            Style = cssClass;
        }

        public override ObjectType ObjectType
        {
            get { return ObjectType.SvgPolygon; }
        }

        public string Path { get; set; }

        /// <summary>
        /// Path under its SVG name, for the default views.
        /// </summary>
        [XmlIgnore]
        public string D
        {
            get { return Path; }
            set { Path = value; }
        }

        public override string ToSvg(string id)
        {
            return Element("path", id, Attr("d", Path), "");
        }
    }
}

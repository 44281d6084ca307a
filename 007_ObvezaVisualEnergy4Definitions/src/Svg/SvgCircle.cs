using System;
using System.Xml.Serialization;
using Obveza.VisualEnergy4.Definitions.Base;

namespace Obveza.VisualEnergy4.Definitions.Svg
{
    /// <summary>
    /// A circle or ellipse, drawn as &lt;ellipse&gt;.
    /// </summary>
    [Serializable]
    public class SvgCircle : SvgElement
    {
        public SvgCircle()
        {
        }

        public SvgCircle(double cx, double cy, double rx, double ry)
        {
            CenterX = cx;
            CenterY = cy;
            RadiusX = rx;
            RadiusY = ry;
        }

        public override ObjectType ObjectType
        {
            get { return ObjectType.SvgCircle; }
        }

        public double CenterX { get; set; }
        public double CenterY { get; set; }
        public double RadiusX { get; set; }
        public double RadiusY { get; set; }

        // The SVG names of the four values, for the default views.
        [XmlIgnore]
        public double Cx { get { return CenterX; } set { CenterX = value; } }

        [XmlIgnore]
        public double Cy { get { return CenterY; } set { CenterY = value; } }

        [XmlIgnore]
        public double Rx { get { return RadiusX; } set { RadiusX = value; } }

        [XmlIgnore]
        public double Ry { get { return RadiusY; } set { RadiusY = value; } }

        public override string ToSvg(string id)
        {
            return Element("ellipse", id, Attr("cx", CenterX) + Attr("cy", CenterY) + Attr("rx", RadiusX) + Attr("ry", RadiusY), "");
        }
    }
}

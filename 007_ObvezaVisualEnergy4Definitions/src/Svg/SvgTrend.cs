using System;
using Obveza.VisualEnergy4.Definitions.Base;

namespace Obveza.VisualEnergy4.Definitions.Svg
{
    /// <summary>
    /// The area of a trend chart in a default view; the page script draws the curve into it.
    /// </summary>
    [Serializable]
    public class SvgTrend : SvgElement
    {
        public override ObjectType ObjectType
        {
            get { return ObjectType.SvgTrend; }
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }

        public override string ToSvg(string id)
        {
            return Element("rect", id, Attr("x", X) + Attr("y", Y) + Attr("width", Width) + Attr("height", Height), "");
        }
    }
}

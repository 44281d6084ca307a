using System;
using Obveza.VisualEnergy4.Definitions.Base;

namespace Obveza.VisualEnergy4.Definitions.Svg
{
    [Serializable]
    public class SvgLine : SvgElement
    {
        public SvgLine()
        {
        }

        public SvgLine(double x1, double y1, double x2, double y2)
        {
            X1 = x1;
            Y1 = y1;
            X2 = x2;
            Y2 = y2;
        }

        public override ObjectType ObjectType
        {
            get { return ObjectType.SvgLine; }
        }

        public double X1 { get; set; }
        public double Y1 { get; set; }
        public double X2 { get; set; }
        public double Y2 { get; set; }
        public SvgMarkers MarkerStart { get; set; }
        public SvgMarkers MarkerEnd { get; set; }

        public override string ToSvg(string id)
        {
            return Element("line", id, Attr("x1", X1) + Attr("y1", Y1) + Attr("x2", X2) + Attr("y2", Y2)
                + Attr("marker-start", MarkerUrl(MarkerStart)) + Attr("marker-end", MarkerUrl(MarkerEnd)), "");
        }

        /// <summary>
        /// Markers are defined once per document with the enum name as id; None has none.
        /// </summary>
        private static string MarkerUrl(SvgMarkers marker)
        {
            return SvgMarker.GetMarker(marker) == null ? null : "url(#" + marker + ")";
        }
    }
}

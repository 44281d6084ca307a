using System;
using System.Text;
using Obveza.VisualEnergy4.Definitions.Base;

namespace Obveza.VisualEnergy4.Definitions.Svg
{
    /// <summary>
    /// A round gauge of Size by Size at X, Y. The scale runs clockwise over 270 degrees from 0 at
    /// the bottom left to ScaleMax at the bottom right.
    /// </summary>
    [Serializable]
    public class SvgAnalog : SvgGauge
    {
        public SvgAnalog()
        {
            Size = 100;
        }

        public override ObjectType ObjectType
        {
            get { return ObjectType.SvgAnalog; }
        }

        public double Size { get; set; }

        public override string ToSvg(string id)
        {
            var r = Size / 2;
            var cx = X + r;
            var cy = Y + r;
            var stroke = Attr("stroke", ColorText(StrokeColor)) + Attr("stroke-width", StrokeWidth);
            var sb = new StringBuilder();

            sb.Append("<circle" + Attr("cx", cx) + Attr("cy", cy) + Attr("r", r) + " fill=\"#ffffff\"" + stroke + "/>");
            foreach (var tick in Ticks())
            {
                sb.Append(Radial(cx, cy, r * (tick.Value != null ? 0.8 : 0.88), r * 0.95, tick.Key, stroke));
                if (tick.Value != null)
                {
                    var angle = Angle(tick.Key);
                    sb.Append(Label(null, cx + r * 0.65 * Math.Cos(angle), cy + r * 0.65 * Math.Sin(angle) + r * 0.05,
                        r * 0.14, ScaleLabelFontStyle, "middle", tick.Value));
                }
            }
            sb.Append(Radial(cx, cy, 0, r * 0.85, ValueShare, Attr("id", Part(id, "needle")) + Attr("stroke", "#ff0000") + Attr("stroke-width", StrokeWidth * 2)));
            sb.Append(Label(Part(id, "value"), cx, cy + r * 0.55, r * 0.18, ValueLabelFontStyle, "middle", ValueText));

            return Element("g", id, Attr("itemid", ItemId), sb.ToString(), false);
        }

        private static double Angle(double share)
        {
            return (135 + 270 * share) * Math.PI / 180;
        }

        /// <summary>
        /// A line along the radius at the share of the scale, from radius r1 to r2.
        /// </summary>
        private static string Radial(double cx, double cy, double r1, double r2, double share, string attributes)
        {
            var a = Angle(share);
            return "<line" + Attr("x1", cx + r1 * Math.Cos(a)) + Attr("y1", cy + r1 * Math.Sin(a))
                + Attr("x2", cx + r2 * Math.Cos(a)) + Attr("y2", cy + r2 * Math.Sin(a)) + attributes + "/>";
        }
    }
}

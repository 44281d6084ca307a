using System;
using System.Text;
using Obveza.VisualEnergy4.Definitions.Base;

namespace Obveza.VisualEnergy4.Definitions.Svg
{
    /// <summary>
    /// A bar scale in the frame X, Y, Width, Height. A frame higher than wide fills from the
    /// bottom and has its ticks on the right, otherwise it fills from the left with the ticks
    /// below.
    /// </summary>
    [Serializable]
    public class SvgScale : SvgGauge
    {
        public SvgScale()
        {
            Width = 20;
            Height = 100;
        }

        public override ObjectType ObjectType
        {
            get { return ObjectType.SvgScale; }
        }

        public double Width { get; set; }
        public double Height { get; set; }

        public override string ToSvg(string id)
        {
            var vertical = Height >= Width;
            var side = Math.Min(Width, Height);
            var colour = ColorText(StrokeColor);
            var stroke = Attr("stroke", colour) + Attr("stroke-width", StrokeWidth);
            var share = ValueShare;
            var sb = new StringBuilder();

            sb.Append("<rect" + Attr("x", X) + Attr("y", Y) + Attr("width", Width) + Attr("height", Height) + " fill=\"none\"" + stroke + "/>");
            sb.Append("<rect" + Attr("id", Part(id, "bar"))
                + Attr("x", X) + Attr("y", vertical ? Y + Height * (1 - share) : Y)
                + Attr("width", vertical ? Width : Width * share) + Attr("height", vertical ? Height * share : Height)
                + Attr("fill", colour) + Attr("fill-opacity", 0.5) + "/>");

            // The ticks stand on the outer edge of the frame.
            var edge = vertical ? X + Width : Y + Height;
            foreach (var tick in Ticks())
            {
                var length = side * (tick.Value != null ? 0.5 : 0.25);
                var along = vertical ? Y + Height * (1 - tick.Key) : X + Width * tick.Key;
                sb.Append(vertical
                    ? "<line" + Attr("x1", edge) + Attr("y1", along) + Attr("x2", edge + length) + Attr("y2", along) + stroke + "/>"
                    : "<line" + Attr("x1", along) + Attr("y1", edge) + Attr("x2", along) + Attr("y2", edge + length) + stroke + "/>");
                if (tick.Value != null)
                {
                    sb.Append(vertical
                        ? Label(null, edge + side * 0.7, along + side * 0.2, side * 0.6, ScaleLabelFontStyle, "start", tick.Value)
                        : Label(null, along, edge + side * 1.2, side * 0.6, ScaleLabelFontStyle, "middle", tick.Value));
                }
            }

            sb.Append(vertical
                ? Label(Part(id, "value"), X + Width / 2, Y + Height + side * 0.8, side * 0.6, ValueLabelFontStyle, "middle", ValueText)
                : Label(Part(id, "value"), X + Width + side * 0.2, Y + Height * 0.7, side * 0.6, ValueLabelFontStyle, "start", ValueText));

            return Element("g", id, Attr("itemid", ItemId), sb.ToString(), false);
        }
    }
}

using System;
using System.Drawing;
using System.Xml.Serialization;
using Obveza.VisualEnergy4.Definitions.Base;

namespace Obveza.VisualEnergy4.Definitions.Svg
{
    /// <summary>
    /// A text. Unlike the shapes it is filled by default (black) and has no outline; the font
    /// colour is set as fill and stroke colour alike.
    /// </summary>
    [Serializable]
    public class SvgText : SvgElement, ISvgWithItemId
    {
        /// <summary>
        /// How a text bound to a data point behaves in a default view.
        /// </summary>
        public enum TextDynamicBehaviour
        {
            None = 0,
            Button = 1
        }

        public SvgText()
        {
            Text = "";
            FontSize = 10;
            FontWeight = SvgFontWeight.M;
            FillStyle = SvgFillStyles.Color;
            FillColor = Color.Black;
            StrokeWidth = 0;
        }

        public SvgText(double x, double y, string text)
            : this()
        {
            PositionX = x;
            PositionY = y;
            Text = text;
        }

        public SvgText(double x, double y, string text, double fontSize)
            : this(x, y, text)
        {
            FontSize = fontSize;
        }

        public override ObjectType ObjectType
        {
            get { return ObjectType.SvgText; }
        }

        public double PositionX { get; set; }
        public double PositionY { get; set; }

        /// <summary>
        /// PositionX under its SVG name, for the default views.
        /// </summary>
        [XmlIgnore]
        public double X
        {
            get { return PositionX; }
            set { PositionX = value; }
        }

        [XmlIgnore]
        public double Y
        {
            get { return PositionY; }
            set { PositionY = value; }
        }

        public string Text { get; set; }
        public double FontSize { get; set; }
        public SvgFontStyle FontStyle { get; set; }
        public SvgFontWeight FontWeight { get; set; }
        public SvgTextAnchor TextAnchor { get; set; }
        public SvgTextDecoration TextDecoration { get; set; }
        public string ItemId { get; set; }
        public TextDynamicBehaviour DynamicBehaviour { get; set; }

        public override string ToSvg(string id)
        {
            var font = Attr("font-size", FontSize);
            if (FontStyle != SvgFontStyle.Normal) font += Attr("font-style", FontStyle.ToString().ToLowerInvariant());
            if (FontWeight != SvgFontWeight.M) font += Attr("font-weight", FontWeightNumber(FontWeight));
            if (TextAnchor != SvgTextAnchor.Start) font += Attr("text-anchor", TextAnchor.ToString().ToLowerInvariant());
            if (TextDecoration == SvgTextDecoration.Underline) font += Attr("text-decoration", "underline");

            return Element("text", id, Attr("x", PositionX) + Attr("y", PositionY) + font + Attr("itemid", ItemId), Escape(Text));
        }

        /// <summary>
        /// XXS..XXL as CSS weights 100..900; M is normal (400), XL bold (700).
        /// </summary>
        private static string FontWeightNumber(SvgFontWeight weight)
        {
            switch (weight)
            {
                case SvgFontWeight.Xxs: return "100";
                case SvgFontWeight.Xs: return "200";
                case SvgFontWeight.S: return "300";
                case SvgFontWeight.L: return "600";
                case SvgFontWeight.Xl: return "700";
                case SvgFontWeight.Xxl: return "900";
                default: return "400";
            }
        }
    }
}

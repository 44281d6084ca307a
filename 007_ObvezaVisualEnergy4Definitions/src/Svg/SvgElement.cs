using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Obveza.VisualEnergy4.Definitions.Base;

namespace Obveza.VisualEnergy4.Definitions.Svg
{
    /// <summary>
    /// Base of every drawing element of a symbol or a default view. The subclasses are stored in
    /// the symbol XML, so each one is listed here for the XmlSerializer; colours are written as
    /// ARGB numbers because System.Drawing.Color does not round-trip.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(SvgContainer))]
    [XmlInclude(typeof(SvgRectangle))]
    [XmlInclude(typeof(SvgText))]
    [XmlInclude(typeof(SvgCircle))]
    [XmlInclude(typeof(SvgPolygon))]
    [XmlInclude(typeof(SvgLine))]
    [XmlInclude(typeof(SvgAnalog))]
    [XmlInclude(typeof(SvgScale))]
    [XmlInclude(typeof(SvgTrend))]
    [XmlInclude(typeof(SvgScript))]
    public abstract class SvgElement : ObjectBase
    {
        private static readonly Regex LooseAmpersand = new Regex("&(?!#[0-9]+;|#x[0-9a-fA-F]+;|[A-Za-z][A-Za-z0-9]*;)");
        private static readonly Regex FirstId = new Regex("\\bid\\s*=\\s*[\"']([^\"']+)[\"']");

        private Color strokeColor = Color.Black;
        private Color fillColor = Color.Black;
        // Attributes without a property, set by a default view's "setattribute"; not stored.
        private readonly Dictionary<string, string> extraAttributes = new Dictionary<string, string>();

        protected SvgElement()
        {
            TransformOrder = "translate,rotate,scale";
            ScaleFactor = 1;
            MiterLimit = 4;
            StrokeWidth = 1;
            StrokeOpacity = 1;
            FillOpacity = 1;
        }

        #region Properties

        public string Id { get; set; }

        /// <summary>
        /// The id before the first override by a default view's "setattribute".
        /// </summary>
        public string OrgId { get; set; }

        /// <summary>
        /// A CSS class name (the key of an SvgStyle), or inline CSS when it holds a colon.
        /// </summary>
        public string Style { get; set; }

        public string OnClick { get; set; }
        public string OnMouseOver { get; set; }
        public string OnMouseOut { get; set; }
        public string Hyperlink { get; set; }

        /// <summary>
        /// SVG animation markup written inside the element.
        /// </summary>
        public string Animation { get; set; }

        /// <summary>
        /// The steps of the transform in order, e.g. "translate,rotate,scale".
        /// </summary>
        public string TransformOrder { get; set; }

        /// <summary>
        /// Pattern or gradient definitions (XML) used when FillStyle is Extended; the fill refers to
        /// the first id in it.
        /// </summary>
        public string ExtendedFillPattern { get; set; }

        public double Rotation { get; set; }
        public double ScaleFactor { get; set; }
        public double TranslateX { get; set; }
        public double TranslateY { get; set; }
        public double MiterLimit { get; set; }
        public double StrokeWidth { get; set; }
        public double StrokeOpacity { get; set; }
        public double FillOpacity { get; set; }
        public double StrokeDashOffset { get; set; }

        [XmlIgnore]
        public Color StrokeColor
        {
            get { return strokeColor; }
            set { strokeColor = value; }
        }

        [XmlElement("StrokeColorArgb")]
        public int StrokeColorArgb
        {
            get { return strokeColor.ToArgb(); }
            set { strokeColor = Color.FromArgb(value); }
        }

        /// <summary>
        /// Same field as StrokeColor, named as the SVG attribute for the default views.
        /// </summary>
        [XmlIgnore]
        public Color Stroke
        {
            get { return strokeColor; }
            set { strokeColor = value; }
        }

        [XmlIgnore]
        public Color FillColor
        {
            get { return fillColor; }
            set { fillColor = value; }
        }

        [XmlElement("FillColorArgb")]
        public int FillColorArgb
        {
            get { return fillColor.ToArgb(); }
            set { fillColor = Color.FromArgb(value); }
        }

        /// <summary>
        /// Same field as FillColor, named as the SVG attribute for the default views.
        /// </summary>
        [XmlIgnore]
        public Color Fill
        {
            get { return fillColor; }
            set { fillColor = value; }
        }

        public SvgCursor Cursor { get; set; }
        public SvgFillStyles FillStyle { get; set; }
        public SvgGradients FillGradient { get; set; }
        public SvgPatterns FillPattern { get; set; }
        public SvgStrokePatterns StrokePattern { get; set; }
        public SvgLineCaps LineCap { get; set; }
        public SvgLineJoins LineJoin { get; set; }

        /// <summary>
        /// A dynamic element gets an online data source in each symbol reference.
        /// </summary>
        public bool IsDynamic { get; set; }

        #endregion

        #region Methods

        public void SetExtraAttribute(string name, string value)
        {
            extraAttributes[name] = value;
        }

        /// <summary>
        /// The SVG markup of the element with its own Id.
        /// </summary>
        public string ToSvg()
        {
            return ToSvg(Id);
        }

        /// <summary>
        /// The SVG markup of the element with the given id.
        /// </summary>
        public abstract string ToSvg(string id);

        /// <summary>
        /// Writes &lt;tag id geometry style…&gt;content&lt;/tag&gt;, inside a link when Hyperlink is
        /// set. paint false leaves out fill and stroke (groups).
        /// </summary>
        protected string Element(string tag, string id, string geometry, string content, bool paint = true)
        {
            var sb = new StringBuilder();
            sb.Append('<').Append(tag).Append(Attr("id", id)).Append(geometry);

            if (!String.IsNullOrEmpty(Style))
            {
                sb.Append(Attr(Style.Contains(":") ? "style" : "class", Style));
            }
            sb.Append(Attr("transform", Transform()));
            if (paint)
            {
                AppendPaint(sb);
            }
            if (Cursor != SvgCursor.Auto)
            {
                sb.Append(Attr("cursor", CursorName(Cursor)));
            }
            sb.Append(Attr("onclick", OnClick)).Append(Attr("onmouseover", OnMouseOver)).Append(Attr("onmouseout", OnMouseOut));
            foreach (var extra in extraAttributes)
            {
                sb.Append(Attr(extra.Key, extra.Value));
            }
            sb.Append('>').Append(content).Append(Animation).Append("</").Append(tag).Append('>');

            if (String.IsNullOrEmpty(Hyperlink))
            {
                return sb.ToString();
            }
            return "<a" + Attr("xlink:href", Hyperlink) + ">" + sb + "</a>";
        }

        private void AppendPaint(StringBuilder sb)
        {
            string fill;
            switch (FillStyle)
            {
                case SvgFillStyles.Color:
                    fill = ColorText(fillColor);
                    break;
                // Gradients and patterns are defined once per document with the enum name as id.
                case SvgFillStyles.Gradient:
                    fill = "url(#" + FillGradient + ")";
                    break;
                case SvgFillStyles.Pattern:
                    fill = "url(#" + FillPattern + ")";
                    break;
                case SvgFillStyles.Extended:
                    var match = FirstId.Match(ExtendedFillPattern ?? "");
                    fill = match.Success ? "url(#" + match.Groups[1].Value + ")" : "none";
                    break;
                default:
                    fill = "none";
                    break;
            }
            sb.Append(Attr("fill", fill));
            if (FillOpacity != 1) sb.Append(Attr("fill-opacity", FillOpacity));

            sb.Append(Attr("stroke", ColorText(strokeColor))).Append(Attr("stroke-width", StrokeWidth));
            if (StrokeOpacity != 1) sb.Append(Attr("stroke-opacity", StrokeOpacity));
            var dash = SvgStrokePattern.GetStrokePattern(StrokePattern);
            if (dash != null) sb.Append(Attr("stroke-dasharray", dash.StrokePattern));
            if (StrokeDashOffset != 0) sb.Append(Attr("stroke-dashoffset", StrokeDashOffset));
            if (LineCap != SvgLineCaps.Butt) sb.Append(Attr("stroke-linecap", LineCap.ToString().ToLowerInvariant()));
            if (LineJoin != SvgLineJoins.Miter) sb.Append(Attr("stroke-linejoin", LineJoin.ToString().ToLowerInvariant()));
            if (MiterLimit != 4) sb.Append(Attr("stroke-miterlimit", MiterLimit));
        }

        /// <summary>
        /// The transform in TransformOrder, leaving out steps that change nothing; null if none
        /// is left.
        /// </summary>
        private string Transform()
        {
            var steps = new List<string>();
            foreach (var step in (TransformOrder ?? "translate,rotate,scale").Split(','))
            {
                switch (step.Trim().ToLowerInvariant())
                {
                    case "translate":
                        if (TranslateX != 0 || TranslateY != 0) steps.Add("translate(" + Number(TranslateX) + "," + Number(TranslateY) + ")");
                        break;
                    case "rotate":
                        if (Rotation != 0) steps.Add("rotate(" + Number(Rotation) + ")");
                        break;
                    case "scale":
                        if (ScaleFactor != 1) steps.Add("scale(" + Number(ScaleFactor) + ")");
                        break;
                }
            }
            return steps.Count == 0 ? null : String.Join(" ", steps.ToArray());
        }

        private static string CursorName(SvgCursor cursor)
        {
            switch (cursor)
            {
                case SvgCursor.Corsshair: return "crosshair";
                case SvgCursor.ResizeN: return "n-resize";
                case SvgCursor.ResizeNe: return "ne-resize";
                case SvgCursor.ResizeE: return "e-resize";
                case SvgCursor.ResizeSe: return "se-resize";
                case SvgCursor.ResizeS: return "s-resize";
                case SvgCursor.ResizeSw: return "sw-resize";
                case SvgCursor.ResizeW: return "w-resize";
                case SvgCursor.ResizeNw: return "nw-resize";
                default: return cursor.ToString().ToLowerInvariant();
            }
        }

        /// <summary>
        /// A text label, as the gauges write their scale and value labels.
        /// </summary>
        protected static string Label(string id, double x, double y, double fontSize, SvgFontStyle fontStyle, string anchor, string text)
        {
            return "<text" + Attr("id", id) + Attr("x", x) + Attr("y", y) + Attr("font-size", fontSize)
                + (fontStyle == SvgFontStyle.Normal ? "" : Attr("font-style", fontStyle.ToString().ToLowerInvariant()))
                + Attr("text-anchor", anchor) + ">" + Escape(text) + "</text>";
        }

        protected static string Attr(string name, double value)
        {
            return Attr(name, Number(value));
        }

        /// <summary>
        /// name="value" with a leading space; nothing for a null or empty value.
        /// </summary>
        protected static string Attr(string name, string value)
        {
            return String.IsNullOrEmpty(value) ? "" : " " + name + "=\"" + Escape(value) + "\"";
        }

        protected static string Number(double value)
        {
            // Four decimals at most, so computed coordinates stay short.
            return value.ToString("0.####", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Escapes markup characters for text and attribute values. Entities already in the text
        /// stay as they are, because many callers pass text through SvgManager.EscapeXml first.
        /// </summary>
        protected static string Escape(string text)
        {
            if (String.IsNullOrEmpty(text)) return "";
            return LooseAmpersand.Replace(text, "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
        }

        protected static string ColorText(Color color)
        {
            return String.Format(CultureInfo.InvariantCulture, "#{0:x2}{1:x2}{2:x2}", color.R, color.G, color.B);
        }

        #endregion
    }
}

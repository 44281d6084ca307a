using System;
using System.Text;

namespace Obveza.VisualEnergy4.Definitions.Svg
{
    /// <summary>
    /// The definition of a fill gradient; %ID% stands for the id the document gives it.
    /// </summary>
    [Serializable]
    public class SvgGradient
    {
        private readonly string xmlText = "";

        internal SvgGradient(string xmlText)
        {
            this.xmlText = xmlText;
        }

        public string XmlText { get { return xmlText; } }

        /// <summary>
        /// An unlisted value yields a gradient with empty XmlText rather than null.
        /// </summary>
        public static SvgGradient GetGradient(SvgGradients svgGradient)
        {
            StringBuilder sb = new StringBuilder();

            switch (svgGradient)
            {
                case SvgGradients.LinearGradient001:
                    // Von links nach rechts, weiß nach schwarz
                    Linear(sb, "0", "0", "1", "0", "#ffffff", "#000000");
                    break;
                case SvgGradients.LinearGradient002:
                    // Von oben nach unten, weiß nach schwarz
                    Linear(sb, "0", "0", "0", "1", "#ffffff", "#000000");
                    break;
                case SvgGradients.LinearGradient003:
                    // Diagonal von links oben nach rechts unten
                    Linear(sb, "0", "0", "1", "1", "#ffffff", "#000000");
                    break;
                case SvgGradients.LinearGradient004:
                    // Waagerechter Zylinder: dunkel, hell in der Mitte, dunkel
                    Linear(sb, "0", "0", "0", "1", "#404040", "#ffffff", "#404040");
                    break;
                case SvgGradients.LinearGradient005:
                    // Senkrechter Zylinder
                    Linear(sb, "0", "0", "1", "0", "#404040", "#ffffff", "#404040");
                    break;
            }

            return new SvgGradient(sb.ToString());
        }

        /// <summary>
        /// A linear gradient along (x1,y1)-(x2,y2) of the filled shape's box, with the colours
        /// spread evenly.
        /// </summary>
        private static void Linear(StringBuilder sb, string x1, string y1, string x2, string y2, params string[] colours)
        {
            sb.AppendFormat("<linearGradient id=\"%ID%\" x1=\"{0}\" y1=\"{1}\" x2=\"{2}\" y2=\"{3}\">", x1, y1, x2, y2);
            for (int i = 0; i < colours.Length; i++)
            {
                sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture,
                    "<stop offset=\"{0}\" stop-color=\"{1}\" />", (double)i / (colours.Length - 1), colours[i]);
            }
            sb.Append("</linearGradient>");
        }
    }
}

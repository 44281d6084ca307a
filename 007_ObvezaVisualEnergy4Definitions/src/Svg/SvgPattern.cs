/*
 * Builds SVG `<pattern>` fill definitions, each a 4×4 tile holding one small shape, for area
 * hatching. `GetPattern` assembles the element text in a `StringBuilder` and wraps it in an
 * `SvgPattern` exposed through `XmlText`. The text keeps three tokens, `%ID%`, `%fill%` and
 * `%stroke%`, that nothing here replaces.
 */
using System;
using System.Text;


namespace Obveza.VisualEnergy4.Definitions.Svg
{
	[Serializable]
	public class SvgPattern 
	{
        private readonly string xmlText = "";

        /// <summary>
        /// Internal, so outside the assembly instances come only from `GetPattern`.
        /// </summary>
        internal SvgPattern(string xmlText)
        {
            this.xmlText = xmlText;
        }

        public string XmlText { get { return xmlText; } }

        /// <summary>
        /// There is no default branch, so a value without a case still returns an `SvgPattern`,
        /// whose `XmlText` is an empty string rather than null.
        /// </summary>
        public static SvgPattern GetPattern(SvgPatterns svgPattern)
        {
            StringBuilder sb = new StringBuilder();

            switch (svgPattern)
            {
                case SvgPatterns.Pattern001:
                    // `patternUnits="userSpaceOnUse"` with `width`/`height` 4 repeats the tile
                    // every 4 user units of the filled shape. The matching `viewBox` keeps the
                    // shapes' coordinates equal to tile coordinates.
                    sb.Append("<pattern id=\"%ID%\" patternUnits=\"userSpaceOnUse\"");
                    sb.Append(" x=\"0\" y=\"0\" width=\"4\" height=\"4\" viewBox=\"0 0 4 4\">");
                    // Line from bottom-left (0,4) to top-right (4,0), so joined tiles make
                    // continuous rising diagonal hatching. `Pattern002` is the mirror image,
                    // running (0,0)→(4,4).
                    sb.Append(" <path d=\"M0 4 L4 0\" fill=\"%fill%\" stroke=\"%stroke%\" stroke-width=\"0.2\" stroke-linecap=\"butt\" />");
                    sb.Append("</pattern>");
                    break;
                case SvgPatterns.Pattern002:
                    sb.Append("<pattern id=\"%ID%\" patternUnits=\"userSpaceOnUse\"");
                    sb.Append(" x=\"0\" y=\"0\" width=\"4\" height=\"4\" viewBox=\"0 0 4 4\">");
                    sb.Append(" <path d=\"M0 0 L4 4\" fill=\"%fill%\" stroke=\"%stroke%\" stroke-width=\"0.2\" stroke-linecap=\"butt\" />");
                    sb.Append("</pattern>");
                    break;
                case SvgPatterns.Pattern003:
                    sb.Append("<pattern id=\"%ID%\" patternUnits=\"userSpaceOnUse\"");
                    sb.Append(" x=\"0\" y=\"0\" width=\"4\" height=\"4\" viewBox=\"0 0 4 4\">");
                    // Covers only the top-right half-diagonal, (2,0)→(4,2), so the diagonals are
                    // sparser than in `Pattern002`.
                    sb.Append(" <path d=\"M2 0 L4 2\" fill=\"%fill%\" stroke=\"%stroke%\" stroke-width=\"0.2\" stroke-linecap=\"butt\" />");
                    sb.Append("</pattern>");
                    break;
                case SvgPatterns.Pattern004:
                    sb.Append("<pattern id=\"%ID%\" patternUnits=\"userSpaceOnUse\"");
                    sb.Append(" x=\"0\" y=\"0\" width=\"4\" height=\"4\" viewBox=\"0 0 4 4\">");
                    // Horizontal line across the tile's middle row at y=2, giving horizontal
                    // stripes 4 units apart.
                    sb.Append(" <path d=\"M0 2 L4 2\" fill=\"%fill%\" stroke=\"%stroke%\" stroke-width=\"0.2\" stroke-linecap=\"butt\" />");
                    sb.Append("</pattern>");
                    break;
                case SvgPatterns.Pattern005:
                    sb.Append("<pattern id=\"%ID%\" patternUnits=\"userSpaceOnUse\"");
                    sb.Append(" x=\"0\" y=\"0\" width=\"4\" height=\"4\" viewBox=\"0 0 4 4\">");
                    // Circle of radius 1 centred at (2,2): one dot per tile, 4 units apart in both
                    // directions.
                    sb.Append(" <ellipse cx=\"2\" cy=\"2\" rx=\"1\" ry=\"1\" fill=\"%fill%\" stroke=\"%stroke%\" stroke-width=\"0.2\" stroke-linecap=\"butt\" />");
                    sb.Append("</pattern>");
                    break;
                case SvgPatterns.Pattern006:
                    sb.Append("<pattern id=\"%ID%\" patternUnits=\"userSpaceOnUse\"");
                    sb.Append(" x=\"0\" y=\"0\" width=\"4\" height=\"4\" viewBox=\"0 0 4 4\">");
                    // Relative path drawing a 2×2 square from (1,1) to (3,3), leaving a 1-unit
                    // margin on every side of the tile.
                    sb.Append(" <path d=\"M1 1 l2 0 l0 2 l-2 0 z\" fill=\"%fill%\" stroke=\"%stroke%\" stroke-width=\"0.2\" stroke-linecap=\"butt\" />");
                    sb.Append("</pattern>");
                    break;
            }
             
            return new SvgPattern(sb.ToString());
        }
    }
}

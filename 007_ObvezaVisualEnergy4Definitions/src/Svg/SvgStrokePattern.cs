/*
 * Maps `SvgStrokePatterns` values to SVG `stroke-dasharray` strings held in `SvgStrokePattern`.
 * `Default`, and any value without a case, give null, meaning a solid line.
 */
using System;

namespace Obveza.VisualEnergy4.Definitions.Svg
{
    [Serializable]
    public class SvgStrokePattern
    {
        private readonly string pattern = "";

        internal SvgStrokePattern(string pattern)
        {
            this.pattern = pattern;
        }

        public string StrokePattern { get { return pattern; } }

        /// <summary>
        /// Lists are lengths along the stroke, alternating dash and gap. In SVG, a list with an odd
        /// count is repeated to make it even.
        /// </summary>
        public static SvgStrokePattern GetStrokePattern(SvgStrokePatterns svgStrokePattern)
        {
            string pattern;

            switch (svgStrokePattern)
            {
                case SvgStrokePatterns.Default:
                    return null;
                case SvgStrokePatterns.Dash:
                    pattern = "8,2"; break;
                case SvgStrokePatterns.DashDot:
                    // Three values become 8,2,2,8,2,2: dash 8, gap 2, dash 2, gap 8, dash 2, gap
                    // 2.
                    pattern = "8,2,2"; break;
                case SvgStrokePatterns.DashDotDash:
                    pattern = "8,2,2,2,8"; break;
                case SvgStrokePatterns.DashDotDot:
                    pattern = "8,2,2,2,2"; break;
                case SvgStrokePatterns.Dot:
                    pattern = "2,2"; break;
                default:
                    return null;
            }

            return new SvgStrokePattern(pattern);
        }
    }
}

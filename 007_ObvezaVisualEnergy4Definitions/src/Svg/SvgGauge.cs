using System;
using System.Collections.Generic;

namespace Obveza.VisualEnergy4.Definitions.Svg
{
    /// <summary>
    /// What the round gauge (SvgAnalog) and the bar scale (SvgScale) share: the value, the scale
    /// from 0 to ScaleMax with MajorTicks intervals and MinorTicks small ticks between two major
    /// ones, and the labels.
    /// </summary>
    [Serializable]
    public abstract class SvgGauge : SvgElement, ISvgWithItemId
    {
        protected SvgGauge()
        {
            ScaleMax = 100;
            MajorTicks = 5;
            MinorTicks = 4;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double ScaleMax { get; set; }
        public double Value { get; set; }
        public int MajorTicks { get; set; }
        public int MinorTicks { get; set; }
        public string Unit { get; set; }
        public string ItemId { get; set; }
        public SvgFontStyle ValueLabelFontStyle { get; set; }
        public SvgFontStyle ScaleLabelFontStyle { get; set; }

        /// <summary>
        /// The value as a share of the scale, 0..1.
        /// </summary>
        protected double ValueShare
        {
            get { return ScaleMax > 0 ? Math.Max(0, Math.Min(1, Value / ScaleMax)) : 0; }
        }

        /// <summary>
        /// "value unit", as the value label shows it.
        /// </summary>
        protected string ValueText
        {
            get { return (Number(Value) + " " + Unit).Trim(); }
        }

        /// <summary>
        /// Each tick from 0 to ScaleMax: its share of the scale, and its label for a major tick
        /// (null for a minor one).
        /// </summary>
        protected IEnumerable<KeyValuePair<double, string>> Ticks()
        {
            var major = Math.Max(MajorTicks, 1);
            var perMajor = Math.Max(MinorTicks, 0) + 1;
            var steps = major * perMajor;
            for (var i = 0; i <= steps; i++)
            {
                var label = i % perMajor == 0 ? Number(Math.Round(ScaleMax * i / steps, 2)) : null;
                yield return new KeyValuePair<double, string>((double)i / steps, label);
            }
        }

        /// <summary>
        /// "id.part" for the parts the page script updates, or null without an id.
        /// </summary>
        protected static string Part(string id, string part)
        {
            return String.IsNullOrEmpty(id) ? null : id + "." + part;
        }
    }
}

/*
 * Holds one layer of a symbol as a list of SVG elements and renders it as an SVG group named after
 * its GUID. One ToSvg writes the elements as they are. The other first recolors elements that
 * belong to a grouping of the parent symbol, picking the grouping's potential from the open or
 * closed states of the parent's switches. It restores each element's original colors after writing
 * it.
 */
namespace Obveza.VisualEnergy4.Definitions.Common
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.Text;
    using Base;
    using Svg;

    /// <summary>
    /// Summary description for SymbolLayer.
    /// </summary>
    [Serializable]
    public class SymbolLayer : NamedObjectBase
    {
        private SymbolLayerType type;
        private string visibleDataPoint = "";

        private readonly SvgElements svgElements = new SvgElements();

        public SymbolLayer()
        {
        }

        public SymbolLayer(SymbolLayerType typ)
        {
            this.type = typ;
        }

        public override ObjectType ObjectType
        {
            get
            {
                return ObjectType.SymbolLayer;
            }
        }

        public SvgElements SvgElements
        {
            get
            {
                return this.svgElements;
            }
        }

        /// <summary>
        /// Gets or sets the visible data point.
        /// </summary>
        /// <value>The visible data point.</value>
        public string VisibleDataPoint
        {
            get { return visibleDataPoint; }
            set { visibleDataPoint = value; }
        }
        /// <summary>
        /// Layer is used as outer or inner
        /// </summary>
        public SymbolLayerType Type
        {
            get { return this.type; }
            set { this.type = value; }
        }
        #region Methods

        /// <summary>
        /// Convert all layer to text.
        /// </summary>
        /// <returns></returns>
        internal string ToSvg(string id)
        {
            var result = new StringBuilder();
            // XML comments may not contain "--", so it is removed from the escaped name.
            result.AppendFormat("<!-- SymbolLayer Name='{0}' -->", SvgManager.EscapeXml(this.Name).Replace("--", ""));
            result.AppendFormat("<g id=\"SymbolLayer_{0}\">", this.Guid.ToString("N"));
            foreach (SvgElement t in this.SvgElements)
            {
                // Each element gets a child id made of the caller's id, two dots and its own GUID
                // as 32 hex digits without hyphens.
                result.Append(t.ToSvg(id + ".." + t.Guid.ToString("N")));
            }

            result.Append("</g>");
            return result.ToString();
        }

        /// <summary>
        /// Convert all layer to text.
        /// </summary>
        /// <returns></returns>
        internal string ToSvg(string id, Dictionary<string, Potential> potentials, Symbol parent)
        {
            var result = new StringBuilder();
            result.AppendFormat("<g id=\"SymbolLayer_{0}\">", this.Guid.ToString("N"));
            foreach (SvgElement t in this.SvgElements)
            {
                Color scolor = t.StrokeColor;
                Color fcolor = t.FillColor;
                // With no potential map, elements are written in their own colors.
                if (potentials != null)
                {
                    foreach (SvgGrouping sg in parent.Groupings)
                    {
                        // If several groupings contain the element and each resolves to a
                        // potential, the colors of the last one win.
                        if (sg.SvgElements.Contains(t.Guid))
                        {
                            string key = GetActivePotential(sg, parent.Switches);
                            Potential potential = null;
                            if (key != null) potentials.TryGetValue(key, out potential);
                            if (potential != null)
                            {
                                t.StrokeColor = potential.StrokeColor;
                                t.FillColor = potential.FillColor;
                            }
                        }
                    }
                }

                result.Append(t.ToSvg(id + ".." + t.Guid.ToString("N")));

                // Restores the colors saved above, so the elements are changed only while their
                // SVG text is built.
                t.StrokeColor = scolor;
                t.FillColor = fcolor;
            }
            result.Append("</g>");
            return result.ToString();
        }

        /// <summary>
        /// Encodes the switch states as a binary index: the switch at position n adds 2^n when
        /// closed. For example, with three switches where the first and third are closed, the index
        /// is 1 + 4 = 5. Entry 5 of the grouping's PotentialArray is returned if the array has more
        /// than five entries, otherwise null. An empty switch list gives index 0.
        /// </summary>
        private static String GetActivePotential(SvgGrouping svgGrouping, SwitchCollection switches)
        {
            var idx = 0;
            var pos = 0;

            foreach (Switch sw in switches)
            {
                if (sw.IsClosed())
                {
                    idx += (Int32)Math.Pow(2, pos);
                }
                pos++;
            }

            if (svgGrouping.PotentialArray.Count > idx)
            {
                return svgGrouping.PotentialArray[idx];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// To String
        /// </summary>
        /// <returns>Name Description</returns>
        public override string ToString()
        {
            return String.Format(CultureInfo.CurrentCulture, "{0}", Name);
        }

        #endregion Methods
    }
}

namespace Obveza.VisualEnergy4.Definitions.Common
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Obveza.VisualEnergy4.Definitions.Base;
    using Obveza.VisualEnergy4.Definitions.Svg;

    /// <summary>
    /// Summary description for SymbolLayer.
    /// </summary>
    [Serializable]
    public class SymbolLayerCollection : List<SymbolLayer>, IObject
    {
        /// <summary>
        /// Collection of layers with its own per-instance Guid.
        /// </summary>
        public ObjectType ObjectType
        {
            get
            {
                return ObjectType.SymbolLayers;
            }
        }

        /// <summary>
        /// Gets or sets the GUID.
        /// </summary>
        /// <value>The GUID.</value>
        public Guid Guid { get { return this.guid; } set { this.guid = value; } }

        /// <summary>
        /// Finds an element in the complete object Structure
        /// </summary>
        /// <param name="guid">The GUID to find.</param>
        /// <returns></returns>
        internal SvgElement FindSvgElement(Guid guid)
        {
            foreach (SymbolLayer symbolLayer in this)
            {
                var item = symbolLayer.SvgElements.FirstOrDefault(x => x.Guid.Equals(guid));
                if (item != null)
                {
                    return item;
                }
            }
            return null;
        }

        private Guid guid = Guid.NewGuid();
    }
}

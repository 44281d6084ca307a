/*
 * Makes a list of energy suppliers usable as an object with its own type tag and Guid.
 */
namespace Obveza.VisualEnergy4.Definitions.Common
{
    using Obveza.VisualEnergy4.Definitions.Base;
    using System;
    using System.Collections.Generic;

    public class EnergySupplierCollection : List<EnergySupplier>, IObject
    {
        #region IObject Member

        public ObjectType ObjectType
        {
            get
            {
                return ObjectType.EnergySupplierCollection;
            }
        }

        /// <summary>
        /// Each new collection gets a fresh Guid; the setter can replace it, for example with a
        /// stored one.
        /// </summary>
        private Guid guid = Guid.NewGuid();

        public Guid Guid
        {
            get { return this.guid; }
            set { this.guid = value; }
        }
        #endregion
    }
}

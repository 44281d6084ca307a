/*
 * Makes a list of network operators usable as an object with its own type tag and Guid.
 */
namespace Obveza.VisualEnergy4.Definitions.Common
{
    using System;
    using System.Collections.Generic;
    using Obveza.VisualEnergy4.Definitions.Base;

    public class NetworkOperatorCollection : List<NetworkOperator>, IObject
    {
        #region IObject Member

        public ObjectType ObjectType
        {
            get
            {
                return ObjectType.NetworkOperatorCollection;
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

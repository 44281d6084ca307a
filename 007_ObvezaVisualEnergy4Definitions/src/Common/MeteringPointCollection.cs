/*
 * A list of MeteringPoint that also implements IObject, reporting the MeteringPoints kind and
 * carrying its own Guid.
 */
using System;
using System.Collections.Generic;
using Obveza.VisualEnergy4.Definitions.Base;

namespace Obveza.VisualEnergy4.Definitions.Common
{
    /// <summary>
    /// Eine Kollection von Messstellen
    /// </summary>
    public class MeteringPointCollection : List<MeteringPoint>, IObject
    {
        public ObjectType ObjectType
        {
            get { return ObjectType.MeteringPoints; }
        }

        /// <summary>
        /// Each new collection gets a fresh random Guid, whereas SymbolCollection starts at
        /// Guid.Empty.
        /// </summary>
        Guid guid = Guid.NewGuid();
        /// <summary>
        /// Der GUID der Messstellenkollection
        /// </summary>
        public Guid Guid
        {
            get
            {
                return guid;
            }
            set
            {
                guid = value;
            }
        }
    }
}

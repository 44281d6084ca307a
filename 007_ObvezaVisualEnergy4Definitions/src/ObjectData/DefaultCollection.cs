#region using

using System;
using System.Collections.Generic;
using Obveza.VisualEnergy4.Definitions.Base;

#endregion

namespace Obveza.VisualEnergy4.Definitions.ObjectData
{
    /// <summary>
    /// Die <see cref="Default"/>s eines <see cref="DataType"/>s.
    /// </summary>
    public class DefaultCollection : List<Default>, IObject
    {
        public DefaultCollection(Guid dataTypeGuid)
        {
            DataTypeGuid = dataTypeGuid;
        }

        public ObjectType ObjectType
        {
            get { return ObjectType.DefaultCollection; }
        }

        public Guid Guid { get; set; } = Guid.NewGuid();

        /// <summary>
        /// Die <see cref="System.Guid"/> des <see cref="DataType"/>s; Empty, wenn die Sammlung alle Datentypen umfasst.
        /// </summary>
        public Guid DataTypeGuid { get; set; }

        public new bool Exists(Guid guid)
        {
            return base.Exists(item => item.Guid.Equals(guid));
        }
    }
}

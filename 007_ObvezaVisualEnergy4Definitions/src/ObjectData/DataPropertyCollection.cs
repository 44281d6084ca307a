#region using

using System;
using System.Collections.Generic;

#endregion

namespace Obveza.VisualEnergy4.Definitions.ObjectData
{
    /// <summary>
    /// Ein Typ von <see cref="List{T}"/> zur Speicherung von <see cref="DataProperty"/>s.
    /// </summary>
    public class DataPropertyCollection : List<DataProperty>
    {
        /// <summary>
        /// Bestimmt, ob die Kollektion die <see cref="DataProperty"/> mit der angegebenen <see cref="Guid"/> enthält.
        /// </summary>
        public new bool Exists(Guid guid)
        {
            return base.Exists(item => item.Guid.Equals(guid));
        }

        /// <summary>
        /// Gibt die erste <see cref="DataProperty"/> mit der angegebenen <see cref="Guid"/> zurück, sonst null.
        /// </summary>
        public new DataProperty Find(Guid guid)
        {
            return base.Find(item => item.Guid.Equals(guid));
        }
    }
}

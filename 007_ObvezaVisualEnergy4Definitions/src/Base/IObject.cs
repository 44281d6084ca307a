using System;

namespace Obveza.VisualEnergy4.Definitions.Base
{
    /// <summary>
    /// Common contract for objects identified by type and Guid.
    /// </summary>
    public interface IObject
    {
        /// <summary>
        /// Der Type des aktuellen Objektes.
        /// </summary>
        ObjectType ObjectType { get; }

        /// <summary>
        /// Der eindeutige Identifizierungschlüssel des aktuellen Objektes.
        /// </summary>
        Guid Guid { get; set; }
    }
}

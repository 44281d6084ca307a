using System;

namespace Obveza.VisualEnergy4.Definitions.Base
{
    /// <summary>
    /// An object identified by a Guid.
    /// </summary>
    public interface IUniqueIdentifier
    {
        /// <summary>
        /// Der eindeutige Identifizierungschlüssel des aktuellen Objektes.
        /// </summary>
        Guid Guid { get; set; }
    }
}

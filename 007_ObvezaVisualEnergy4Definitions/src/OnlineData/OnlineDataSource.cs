#region using

using System;
using Obveza.VisualEnergy4.Definitions.Base;
using System.Xml.Serialization;

#endregion

namespace Obveza.VisualEnergy4.Definitions.OnlineData
{
    /// <summary>
    /// Diese Klasse repräsentiert die Datenquelle für einen Live-Online-Eintrag.
    /// </summary>
    [XmlInclude(typeof(DatabaseOnlineDataSource))]
    [XmlInclude(typeof(EbusMasterOnlineDataSource))]
    public abstract class OnlineDataSource : IUniqueIdentifier
    {
        /// <summary>
        /// Gibt die eindeutige Nummer <see cref="OnlineDataSource"/> zurück oder legt diese fest.
        /// </summary>
        public Guid Guid { get; set; }

        /// <summary>
        /// Gibt die <see cref="System.Guid"/> des Symbols zurück oder legt diese fest, das den Live-Objekt-Wert auf einem Bildschirmschema dartellt.
        /// </summary>
        public Guid SymbolReferenceID { get; set; }

        /// <summary>
        /// Gibt die <see cref="System.Guid"/> des Ziels zurück oder legt diese fest, auf das sich der <see cref="OnlineDataSource"/> bezieht.
        /// </summary>
        public Guid TargetID { get; set; }

        /// <summary>
        /// Gibt den TYP des Ziels zurück, auf das sich der <see cref="OnlineDataSource"/> bezieht.
        /// </summary>
        public ObjectType TargetType { get; set; }

        /// <summary>
        /// Gibt die Spaltenzahl zurück in der das Symbol auf dem Schema steht oder legt diese fest.
        /// </summary>
        public short PaintObjectOrdinal { get; set; }

        /// <summary>
        /// Gibt die Symbolposition zurück, in der das Symbol auf dem Schema steht oder legt diese fest.
        /// </summary>
        public byte SymbolPosition { get; set; }
    }
}

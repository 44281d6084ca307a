using System;

namespace Obveza.VisualEnergy4.Definitions.Common
{
    /// <summary>
    /// A document stored by the system with a type. It does not derive from NamedObjectBase, so it
    /// carries its own Guid and Name.
    /// </summary>
    public class SystemDocument
    {
        /// <summary>
        /// Zeitpunkt der letzten Änderung in UTC
        /// </summary>
        public DateTime Changed { get; set; }

        /// <summary>
        /// Der Benutzer, der diese Änderung vorgenommen hat.
        /// </summary>
        public String ChangedBy { get; set; }

        /// <summary>
        /// Der ContentType des Objektes, falls es sich um einen Attachment handelt.
        /// </summary>
        public String ContentType { get; set; }

        /// <summary>
        /// Entstehungszeitpunkt in UTC
        /// </summary>
        public DateTime Created { get; set; }

        /// <summary>
        /// Weitere Informationen zum Attachment. Beschreibung zu Tabelleneintrag.
        /// </summary>
        public String Description { get; set; }

        /// <summary>
        /// Der Dateiname des Objektes, falls es sich um einen Attachment handelt.
        /// </summary>
        public String FileName { get; set; }

        /// <summary>
        /// Eindeutige Guid
        /// </summary>
        public Guid Guid { get; set; }

        /// <summary>
        /// Das Image des Objektes, falls es sich um einen Attachment handelt.
        /// </summary>
        public Byte[] ImageData { get; set; }

        /// <summary>
        /// Eigenschaft <code>Name</code>.
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        /// Die Dokumenttyp
        /// </summary>
        public SystemDocumentType Type { get; set; }

        /// <summary>
        /// Standardkonstruktor.
        /// </summary>
        public SystemDocument()
        {
            // A new Guid for every instance; Changed and Created are left at DateTime.MinValue.
            this.Guid = System.Guid.NewGuid();
            // New documents are of type Help until set otherwise.
            this.Type = SystemDocumentType.Help;
        }
    }
}

using Obveza.VisualEnergy4.Definitions.Base;
using System;

namespace Obveza.VisualEnergy4.Definitions.Common
{
    /// <summary>
    /// An information record or attachment linked to a target object through ObjectGuid and
    /// TargetObjectType.
    /// </summary>
    public class Info : NamedObjectBase
    {
        #region Constructors

        /// <summary>
        /// Parameterlos instanziieren
        /// </summary>
        public Info()
        {
            // Every instance gets a new Guid; strings start empty instead of null.
            this.Guid = System.Guid.NewGuid();
            this.Name = string.Empty;
            this.Description = string.Empty;
            this.ContentType = string.Empty;
            this.ChangedBy = string.Empty;
            this.FileName = string.Empty;
            // Empty and Unknown mean the record is not yet linked to an object.
            this.ObjectGuid = System.Guid.Empty;
            // Changed and Created are not set and stay at DateTime.MinValue until they are
            // assigned.
            this.TargetObjectType = ObjectType.Unknown;
        }

        #endregion

        #region Properties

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
        /// Das Image des Objektes, falls es sich um einen Attachment handelt.
        /// </summary>
        public Byte[] ImageData { get; set; }

        /// <summary>
        /// Guid des Zielobjektes
        /// </summary>
        public Guid ObjectGuid { get; set; }

        /// <summary>
        /// Typ des Zielobjektes
        /// </summary>
        public ObjectType TargetObjectType { get; set; }

        /// <summary>
        /// Workspace des VE-Anwenders, mit welchem er gespeichert wurde
        /// </summary>
        public Byte Workspace { get; set; }

        /// <summary>
        /// The object type of the record itself, as opposed to TargetObjectType, which is the type
        /// of the linked object.
        /// </summary>
        public override ObjectType ObjectType => ObjectType.Info;
        #endregion
    }
}

using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Definitions.Base;

namespace Obveza.VisualEnergy4.Definitions.Common
{
    /// <summary>
    /// Messstelle
    /// </summary>
    public class MeteringPoint : MeteringPointBase
    {
        /// <summary>
        /// Values are explicit and may be stored, so keep them stable.
        /// </summary>
        public enum FormulaTypes
        {
            /// <summary>
            /// Formel für Benutzerformeln
            /// </summary>
            User = 0,
            /// <summary>
            /// Formel für Kostenstellen
            /// </summary>
            CostCenter = 1,
            /// <summary>
            /// Formel für Energieleistung
            /// </summary>
            EnergyBenefit = 2
        }

        public override ObjectType ObjectType
        {
            get { return Obveza.VisualEnergy4.Definitions.Base.ObjectType.MeteringPoint; }
        }

        /// <summary>
        /// Montageort der Messstelle
        /// </summary>
        public string InstallationPoint { get; set; }

        /// <summary>
        /// Vorschlag der Flussrichtung in der Darstellungsoberfläche
        /// </summary>
        public PaintObjectType PaintObjectType { get; set; }

        /// <summary>
        /// Vorschlag bezüglich der Anordnung des Messwertabgriffes in der Darstellungsoberfläche
        /// </summary>
        public ConnectorType ConnectorType { get; set; }

        /// <summary>
        /// Anzahl der Vorkommastellen des momentanen Messstellenstandes.
        /// </summary>
        public byte NumDigits { get; set; }

        /// <summary>
        /// Anzahl der Nachkommastellen des momentanen Messstellenstandes.
        /// </summary>
        public byte NumDecimals { get; set; }

        /// <summary>
        /// Faktor mit dem ein Referenzwert oder ein Messwert Standardmässig multipliziert wird.
        /// </summary>
        public decimal Factor { get; set; }

        /// <summary>
        /// Guid der Gerätdeverwaltung mit der die Messstelle über das Device verbunden ist
        /// </summary>
        public Guid RegisteredServerID { get; set; }

        /// <summary>
        /// Entitätsname der Gerätdeverwaltung mit der das Device verbunden ist.
        /// </summary>
        public string RegisteredServerName { get; set; }

        /// <summary>
        /// Entitätsport der Gerätdeverwaltung mit der das Device verbunden ist.
        /// </summary>
        public int RegisteredServerPort { get; set; }

        /// <summary>
        /// Guid des Device zu dem die Messstelle gehört
        /// </summary>
        public Guid DeviceID { get; set; }

        /// <summary>
        /// Datum da der Datensatz geändert wurde
        /// </summary>
        public DateTime Changed { get; set; }

        /// <summary>
        /// Datum da der Datensatz erstellt wurde
        /// </summary>
        public DateTime Created { get; set; }

        /// <summary>
        /// Benutzer der den Datensatz zuletzt geändert hat
        /// </summary>
        public string ChangedBy { get; set; }

        /// <summary>
        /// Guid des Auslesesektors zu dem die Messstelle gehört
        /// </summary>
        public Guid ReadSectorID { get; set; }

        /// <summary>
        /// Name des Auslesesektors
        /// </summary>
        public string ReadSectorName { get; set; }

        /// <summary>
        /// Leseordnung der Messstelle. Die Leseordnung stellt sicher das die OBIS Kanäle des Gerätes in der korrekten 
        /// Reihenfolge ausgelesen werden.
        /// </summary>
        public short ReadOrder { get; set; }

        /// <summary>
        /// Name and identification of the associated market location.
        /// </summary>
        public string MarketLocationName { get; set; }
        public string MarketLocationIdentification { get; set; }

        /// <summary>
        /// Für die detailierte IKM ist es notwendig weitere Eingenschaften an den Abgriffspunkt einer
        /// Messstelle zu knüpfen damit z. b. Schweisspunkte abgedeckt werden können.
        /// </summary>
        public string PerformanceIndicatorProperties { get; set; }

        /// <summary>
        /// Display text formatted with the current culture, e.g. "Name (Identification)".
        /// </summary>
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                "{0} ({1})", Name, Identification);
        }

        /// <summary>
        /// A MeteringPoint is never a system metering point.
        /// </summary>
        public override bool IsSytemMeteringPoint()
        {
            return false;
        }

        /// <summary>
        /// Sets no defaults, so Factor is 0, the Guids are empty and the strings are null.
        /// </summary>
        public MeteringPoint()
        {
        }

    }
}

using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Data.Monitoring;
using Obveza.VisualEnergy4.Definitions.Export;
using System;

namespace Obveza.VisualEnergy4.Definitions.Data
{
    /// <summary>
    /// One row per OBIS code of a metering point. Exactly one of MeteringPointGuid,
    /// PlanMeteringPointGuid or PlantMeteringPointGuid is set by the typed constructor; the default
    /// constructor leaves all three empty.
    /// </summary>
    public class ObisCodeOfMeteringPoint
    {
        /// <summary>
        /// Own identity of this record. The default constructor always gives it a new value, so a
        /// deserialized or loaded object has to overwrite it.
        /// </summary>
        public Guid Guid { get; set; }

        /// <summary>
        /// Empty unless the owner is a plain metering point; use GetValidMeteringPointGuid to get
        /// the owner regardless of kind.
        /// </summary>
        public Guid MeteringPointGuid { get; set; }
        /// <summary>
        /// OBIS-Kennzahl.
        /// </summary>

        public String ObisCode { get; set; }



        // - Wert-Validierung --------------------------------------

        /// <summary>
        /// Zeigt an, ob für die OBIS-Kennzahl eine Wert-Validierung auf Grundlage der absoluten Grenzwerte
        /// vorgenommen werden soll.
        /// </summary>
        [Obsolete("UseAbsoluteValidation is obsolete. Validation is processed with workflows.")]
        public Boolean UseAbsoluteValidation { get; set; }
        /// <summary>
        /// Zeitdauer in Minuten, über die sich das Verhältnis der absoluten Grenzwerten gegenüber
        /// den gelieferten Messwerten erstrecken darf.
        /// </summary>
        [Obsolete("AbsoluteInterval is obsolete. Validation is processed with workflows.")]
        public Int32 AbsoluteInterval { get; set; }
        /// <summary>
        /// Unterer Grenzwert der absoluten Validierung
        /// </summary>
        [Obsolete("AbsoluteLowerLimit is obsolete. Validation is processed with workflows.")]
        public Decimal AbsoluteLowerLimit { get; set; }
        /// <summary>
        /// Oberer Grenzwert der absoluten Validierung
        /// </summary>
        [Obsolete("AbsoluteUpperLimit is obsolete. Validation is processed with workflows.")]
        public Decimal AbsoluteUpperLimit { get; set; }
        /// <summary>
        /// Zeigt an, ob für die OBIS-Kennzahl eine Wert-Validierung auf Grundlage der relativen Grenzwerte
        /// vorgenommen werden soll.
        /// </summary>
        [Obsolete("UseRelativeValidation is obsolete. Validation is processed with workflows.")]
        public Boolean UseRelativeValidation { get; set; }
        /// <summary>
        /// Zeitdauer in Minuten, über die sich das Verhältnis der relativen Grenzwerten gegenüber
        /// den gelieferten Messwerten erstrecken darf.
        /// </summary>
        [Obsolete("RelativeInterval is obsolete. Validation is processed with workflows.")]
        public Int32 RelativeInterval { get; set; }
        /// <summary>
        /// Unterer Grenzwert der relativen Validierung
        /// </summary>
        [Obsolete("RelativeLowerLimit is obsolete. Validation is processed with workflows.")]
        public Decimal RelativeLowerLimit { get; set; }
        /// <summary>
        /// Oberer Grenzwert der relativen Validierung
        /// </summary>
        [Obsolete("RelativeUpperLimit is obsolete. Validation is processed with workflows.")]
        public Decimal RelativeUpperLimit { get; set; }

        // - Wert-Empfang --------------------------------------

        /// <summary>
        /// Auflösung der Datenabholung in Minuten (ganzzahliges Vielfaches der Periodenlänge der OBIS-Kennzahl).
        /// </summary>
        [Obsolete("ReceiveInterval is obsolete. Data requests are processed with workflows.")]
        public Int32 ReceiveInterval { get; set; }
        /// <summary>
        /// Zeitdauer der Meßwertaufbewahrung im Datenserver.
        /// </summary>
        [Obsolete("ArchiveDuration is obsolete. Maintenance is processed with workflows.")]
        public String ArchiveDuration { get; set; }
        /// <summary>
        /// Zeigt an, ob die Datenabholung aktiviert ist.
        /// </summary>
        [Obsolete("ReceiveEnabled is obsolete. Data requests are processed with workflows.")]
        public Boolean ReceiveEnabled { get; set; }
        /// <summary>
        /// Zeigt an, ob die Zählerstände aufsummiert werden müssen.
        /// </summary>
        [Obsolete("CreateCumulatedValues is obsolete. Creation of alternate values is processed with workflows.")]
        public Boolean CreateCumulatedValues { get; set; }
        /// <summary>
        /// OBIS-Kennzahl für kumulierte Werte
        /// </summary>
        [Obsolete("CumulatedObisCode is obsolete. Creation of cumulated values is processed with workflows.")]
        public String CumulatedObisCode { get; set; }
        /// <summary>
        /// Zeigt an, ob für die OBIS-Kennzahl Alternative Werte erzeugt werden müssen.
        /// </summary>
        [Obsolete("CreateAlternateValues is obsolete. Creation of cumulated values is processed with workflows.")]
        public Boolean CreateAlternateValues { get; set; }
        /// <summary>
        /// OBIS-Kennzahl für alternative Werte
        /// </summary>
        [Obsolete("LoadProfileObisCode is obsolete. Creation of alternate values is processed with workflows.")]
        public String LoadProfileObisCode { get; set; }
        /// <summary>
        /// Guid der Verteilplan-Messstelle
        /// </summary>
        public Guid PlanMeteringPointGuid { get; set; }
        /// <summary>
        /// Guid der Anlagen-Messstelle
        /// </summary>
        public Guid PlantMeteringPointGuid { get; set; }


        // - Export -------------------------------------

        /// <summary>
        /// Zeigt an, ob die Werte der OBIS-Kennzahl für den CSV-Export genutzt werden.
        /// </summary>
        [Obsolete("CsvExport is obsolete. CsvExport is processed with workflows.")]
        public Boolean CsvExport { get; set; }
        /// <summary>
        /// Zeigt an, ob die Werte der OBIS-Kennzahl für den MSCONS-Export genutzt werden.
        /// </summary>
        [Obsolete("MsconsExport is obsolete. MsconsExport is processed with workflows.")]
        public Boolean MsconsExport { get; set; }
        /// <summary>
        /// Das Intervall, in dem die Exportdateien generiert werden sollen.
        /// </summary>
        [Obsolete("ExportInterval is obsolete. Export is processed with workflows.")]
        public ExportIntervals ExportInterval { get; set; }
        /// <summary>
        /// Zeitpunkt des letzten Dateiexports in UniversalTime
        /// </summary>
        public DateTime LastExport { get; set; }
        /// <summary>
        /// Die Messwerte mit diesem oder einem besseren StatusCode werden exportiert.
        /// </summary>
        [Obsolete("MinimalStatus is obsolete. Creation of alternate values is processed with workflows.")]
        public Char MinimalStatus { get; set; }
        /// <summary>
        /// Der kleinste Messwert.
        /// </summary>
        public Decimal MinValue { get; set; }
        /// <summary>
        /// Der größte Messwert.
        /// </summary>
        public Decimal MaxValue { get; set; }
        /// <summary>
        /// Die Anzahl der vorliegenden Werte.
        /// </summary>
        public Int64 RecordCount { get; set; }
        /// <summary>
        /// Datum des ersten Messwerts in der Messstelle (UTC)
        /// </summary>
        public DateTime FirstDateUtc { get; set; }
        /// <summary>
        /// Datum des letzten Messwerts in der Messstelle (UTC)
        /// </summary>
        public DateTime LastDateUtc { get; set; }
        /// <summary>Marktlokation</summary>
        public Guid? MarketLocationGuid { get; set; }

        #region Methods

        /// <summary>
        /// Liefert die MeteringPointGuid des von diesem Objekt referenzierten MeteringPoints.
        /// </summary>
        /// <returns>Die gefundene MeteringPointGuid oder Guid.Empty</returns>
        public Guid GetValidMeteringPointGuid()
        {
            // Das Objekt kann auf eine Messstelle, eine Verteilplan-Messstelle oder eine Anlagen-Messstelle verweisen
            // Nach dieser Priorität wird die korrekte Guid geliefert
            if (!this.MeteringPointGuid.Equals(Guid.Empty))
                return this.MeteringPointGuid;
            // Checked only when MeteringPointGuid is empty. The order sets the priority when more
            // than one Guid has been set by hand.
            if (!this.PlanMeteringPointGuid.Equals(Guid.Empty))
                return this.PlanMeteringPointGuid;
            if (!this.PlantMeteringPointGuid.Equals(Guid.Empty))
                return this.PlantMeteringPointGuid;
            // All three empty means the object belongs to no metering point, for example one built
            // by the default constructor.
            return Guid.Empty;
        }

        /// <summary>
        /// Returns the <see cref="ObisCodeOfMeteringPoint"/> object as a string.
        /// </summary>
        /// <returns>The string value of this object.</returns>
        public override string ToString()
        {
            // The first and last date are only meaningful when values exist, so they are left out
            // for an empty series.
            if (RecordCount > 0)
                return $"{ObisCode} | Guid: {Guid} | MeteringPointGuid: {MeteringPointGuid} " +
                    $"FirstDateUtc={FirstDateUtc} LastDateUtc={LastDateUtc} RecordCount={RecordCount} [{nameof(ObisCodeOfMeteringPoint)}]";
            else
                return $"{ObisCode} | Guid: {Guid} | MeteringPointGuid: {MeteringPointGuid} [{nameof(ObisCodeOfMeteringPoint)}]";
        }

        #endregion

        /// <summary>
        /// Standardkonstruktor.
        /// </summary>
        public ObisCodeOfMeteringPoint()
        {
            // A fresh Guid for every instance, including the typed constructor that chains here.
            this.Guid = Guid.NewGuid();
            // Code fields start as the library's empty OBIS code instead of null, so string
            // operations on them don't fail.
            this.ObisCode = Obveza.Utility.Obis.ObisCode.Empty.Code;

#pragma warning disable CS0618 // Obsolete properties are still initialized.
            this.UseAbsoluteValidation = false;
            this.UseRelativeValidation = false;
            // The typed constructor turns this back to false, so only default-constructed objects
            // have receiving enabled.
            this.ReceiveEnabled = true;
            this.ReceiveInterval = 1;   // Liste wird mit Default 1 Minute zeitlich abgeholt.
            this.CreateAlternateValues = false;
            this.LoadProfileObisCode = Obveza.Utility.Obis.ObisCode.Empty.Code;
            this.CreateCumulatedValues = false;
            this.CumulatedObisCode = Obveza.Utility.Obis.ObisCode.Empty.Code;
            this.CsvExport = false;
            this.MsconsExport = false;
            this.ExportInterval = ExportIntervals.Monthly;
            // Start of the current local month converted to UTC. For example, a local time of 15
            // March 10:00 gives 1 March 00:00 local, and that is stored in UTC.
            this.LastExport = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).ToUniversalTime();
            // The status is stored as a character, not as a number.
            this.MinimalStatus = '1';
#pragma warning restore CS0618 // Obsolete properties are still initialized.

            this.MeteringPointGuid = System.Guid.Empty;
            this.PlanMeteringPointGuid = System.Guid.Empty;
            this.PlantMeteringPointGuid = System.Guid.Empty;
        }

        /// <summary>
        /// Konstruktor für eine Messstelle und eine OBIS-Kennzahl.
        /// </summary>
        /// <param name="mpb">MeteringPointBase-Objekt</param>
        /// <param name="obisCode">Die OBIS-Kennzahl</param>
        public ObisCodeOfMeteringPoint(MeteringPointBase mpb, ObisCode obisCode) : this()
        {
            // Every known source type sets exactly one of the three owner Guids. The default case
            // throws so that a new enum value can't pass unnoticed with no owner.
            switch (mpb.DataSourceType)
            {
                case DataSourceType.Unknown:
                case DataSourceType.EbusMaster:
                case DataSourceType.File:
                case DataSourceType.Mobile:
                case DataSourceType.Calculated:
                case DataSourceType.PerformanceIndicator:
                    this.MeteringPointGuid = mpb.Guid;
                    break;

                case DataSourceType.SystemDistributionPlan:
                    this.PlanMeteringPointGuid = mpb.Guid;
                    break;

                case DataSourceType.SystemDistributingPlant:
                    this.PlantMeteringPointGuid = mpb.Guid;
                    break;

                default:
                    throw new InvalidOperationException($"Unexpected DataSourceType {mpb.DataSourceType} in method ObisCodeOfMeteringPoint(MeteringPointBase, ObisCode)");
            }

            // A period length of 0 falls back to the default for the code's group A. This matters
            // because the divisions below would throw on 0.
            var defaultPeriod = obisCode.PeriodLength > 0 ? obisCode.PeriodLength : Obveza.Utility.Obis.ObisCode.GetDefaultPeriodLength((ObisGroupA)obisCode.GroupA);

            this.ReceiveEnabled = false;
            // The stored code is always the full form of the code, whatever form was passed in.
            this.ObisCode = Obveza.Utility.Obis.ObisCode.ToFullCode(obisCode.Code);
            this.ArchiveDuration = obisCode.GetDefaultArchiveDuration();
            // Periods per day. For example, a 15-minute period gives 1440 / 15 = 96. Integer
            // division cuts off any remainder, and a period over 1440 gives 0.
            this.ReceiveInterval = 1440 / defaultPeriod;
            this.AbsoluteInterval = 1440 / defaultPeriod;
            this.AbsoluteLowerLimit = decimal.Zero;
            this.AbsoluteUpperLimit = decimal.Zero;
            this.RelativeInterval = 1440 / defaultPeriod;
            this.RelativeLowerLimit = decimal.Zero;
            this.RelativeUpperLimit = decimal.Zero;

            // 1. Fall, ElectricityMeter
            Transformation tf1 = null;
            // Absolute and load-profile codes each look for a different kind of transformation. A
            // code of neither type gets no alternate values.
            if (obisCode.IsOfType(ObisCodeType.EnergyCounter))
                tf1 = Transformation.Find(obisCode.Code, TransformationType.EnergyCounterToLoadProfile);
            else if (obisCode.IsOfType(ObisCodeType.LoadProfile))
                tf1 = Transformation.Find(obisCode.Code, TransformationType.LoadProfileToCumulatedPeriodMax);

            if (tf1 != null)
            {
                var code = Obveza.Utility.Obis.ObisCode.FindCode(tf1.TargetCode);
                // A transformation whose target code is unknown is skipped, and
                // CreateAlternateValues stays false.
                if (code != null)
                {
                    this.CreateAlternateValues = true;
                    this.LoadProfileObisCode = code.Code;
                }
            }

            // 2. Fall, Gasmengenumwerter
            var tf2 = Transformation.Find(obisCode.Code, TransformationType.LoadProfileToCumulatedDayMax);

            if (tf2 != null)
            {
                var code = Obveza.Utility.Obis.ObisCode.FindCode(tf2.TargetCode);
                if (code != null)
                {
                    this.CreateCumulatedValues = true;
                    this.CumulatedObisCode = code.Code;
                }
            }
        }
    }
}

/*
 * Holds one meter's pair of readings (old and new value, each with a timestamp) with its digit
 * layout, factor and limits, and derives consumption figures and a status flag from them. A
 * reading counts as present only while its timestamp differs from the UtcNotSet marker, which the
 * constructor writes into all three timestamps. The calculation methods pass NumDigits,
 * NumDecimals, both values and Factor to LoadProfileValidator. CalculateIntervalConsumption scales
 * that result by elapsed time, and Validate combines these checks into StatusFlag, replacing it on
 * each call. Only members marked DataMember take part in data-contract serialization.
 */
using Obveza.Utility.MeteringCode;
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Obveza.VisualEnergy4.Definitions.Mobile
{
    [Serializable()]
    [DataContract()]
    public class EnergyMeter
    {
        public static readonly DateTime NotSet = new DateTime(2000, 1, 1);

        /// <summary>
        /// ToUniversalTime treats the unspecified-Kind NotSet as local time, so this marker is
        /// shifted by the machine's time-zone offset when the type initializes; at UTC+1 it lands
        /// one hour earlier. Timestamps are compared against this field, not against NotSet.
        /// </summary>
        public static readonly DateTime UtcNotSet = NotSet.ToUniversalTime();

        public EnergyMeter()
        {
            // ID holds the GUID as text, so this writes the string form of Guid.Empty into ID;
            // PlanID gets the same string.
            Guid = Guid.Empty;
            this.PlanID = Guid.Empty.ToString();
            ProgressFlag = 0;
            this.ValueOldTS = UtcNotSet;
            ValueNewTS = UtcNotSet;
            ExchangeTS = UtcNotSet;
        }

        #region [Properties]

        /// <summary>
        /// Multiplier applied to the per-period consumption at the end of
        /// CalculateIntervalConsumption.
        /// </summary>
        [DataMember]
        public int AbsoluteInterval { get; set; }

        [DataMember]
        public double AbsoluteLowerLimit { get; set; }

        [DataMember]
        public double AbsoluteUpperLimit { get; set; }

        public string Condition { get; set; }

        public string DataSourceXml
        {
            get;
            set;
        }

        public bool Enabled { get; set; }

        [DataMember]
        public string ExchangeNumber { get; set; }

        [DataMember]
        public DateTime ExchangeTS { get; set; }

        [DataMember]
        public double ExchangeValueStart { get; set; }

        /// <summary>
        /// Passed into consumption and formula calculation, but not into CalculateDifference.
        /// </summary>
        [DataMember]
        public double Factor { get; set; }

        /// <summary>
        /// Backed by ID: the getter parses the string on every read, so a null or malformed ID
        /// makes it throw, and the setter stores the standard string form.
        /// </summary>
        public Guid Guid
        {
            get { return new Guid(ID); }

            set { ID = value.ToString(); }
        }

        [DataMember]
        public string ID { get; set; }

        /// <summary>
        /// DateTime equality compares ticks only, so any timestamp other than the exact marker
        /// ticks counts as a present reading.
        /// </summary>
        public bool NewValueExists { get { return ValueNewTS != UtcNotSet; } }

        public bool OldValueExists { get { return ValueOldTS != UtcNotSet; } }

        [DataMember]
        public string InstallationPoint { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Notation { get; set; }

        [DataMember]
        public string Number { get; set; }

        [DataMember]
        public byte NumDecimals { get; set; }

        /// <summary>
        /// Total counter digits, NumDecimals of them after the point; together they set the range
        /// used by CalculateMaxValue and Validate.
        /// </summary>
        [DataMember]
        public byte NumDigits { get; set; }

        [DataMember]
        public string ObisCode { get; set; }

        [DataMember]
        public string ObisCodeName { get; set; }

        [DataMember]
        public string ObisCodeShortName { get; set; }

        public byte ObisGroupA { get; set; }

        [DataMember]
        public int OrderPosition { get; set; }

        /// <summary>
        /// Period length in minutes: CalculateIntervalConsumption divides elapsed minutes by it,
        /// and Validate requires at least this gap between the readings.
        /// </summary>
        [DataMember]
        public byte PeriodLength { get; set; }

        [DataMember]
        public string PlanID { get; set; }

        /// <summary>
        /// One higher than OrderPosition, e.g. OrderPosition 0 gives Position 1.
        /// </summary>
        public int Position { get { return this.OrderPosition + 1; } }

        [DataMember]
        public int ProgressFlag { get; set; }

        [DataMember]
        public string ProjectGUID { get; set; }

        [DataMember]
        public double RelativeAverage { get; set; }

        [DataMember]
        public int RelativeInterval { get; set; }

        [DataMember]
        public double RelativeLowerLimit { get; set; }

        [DataMember]
        public double RelativeUpperLimit { get; set; }

        [DataMember]
        public string SectorName { get; set; }

        [DataMember]
        public int StatusFlag { get; set; }

        [DataMember]
        public string StatusLog { get; set; }

        [DataMember]
        public string StatusOld { get; set; }

        [DataMember]
        public string Unit { get; set; }

        [DataMember]
        public bool UseAbsoluteValidation { get; set; }

        [DataMember]
        public bool UseRelativeValidation { get; set; }

        [DataMember]
        public double ValueNew { get; set; }

        [DataMember]
        public DateTime ValueNewTS { get; set; }

        [DataMember]
        public double ValueOld { get; set; }

        [DataMember]
        public DateTime ValueOldTS { get; set; }

        #endregion [Properties]

        #region [Methods]

        /// <summary>
        /// Converts the double fields to decimal and delegates with the same inputs as
        /// CreateCalculationFormula, so the number and the formula text agree.
        /// </summary>
        public decimal CalculateConsumption()
        {
            return LoadProfileValidator.CalculateConsumption(NumDigits,
                NumDecimals, (decimal)ValueOld, (decimal)ValueNew, (decimal)Factor, true);
        }

        public decimal CalculateDifference()
        {
            return LoadProfileValidator.CalculateDifference(NumDigits, NumDecimals,
                (decimal)ValueOld, (decimal)ValueNew, true);
        }

        public decimal CalculateIntervalConsumption()
        {
            // Without both readings or with a zero PeriodLength there is nothing to scale, and the
            // zero check also keeps the later division by PeriodLength from failing.
            if (!NewValueExists || !OldValueExists)
                return decimal.Zero;
            else if (PeriodLength == 0)
                return decimal.Zero;
            
            decimal consumption = this.CalculateConsumption();

            // Elapsed time between the readings; it is negative when the new timestamp is earlier
            // than the old one.
            var span = new TimeSpan(ValueNewTS.Ticks - ValueOldTS.Ticks);

            // Number of periods covered. Example: readings 60 minutes apart with PeriodLength 15
            // give x = 4; a consumption of 100 becomes 25 per period, and AbsoluteInterval 4
            // returns 100.
            decimal x = (decimal)span.TotalMinutes / (decimal)PeriodLength;

            decimal value = decimal.Zero;
            // x is zero when both timestamps are equal; the result is then zero instead of a
            // division by zero.
            if (x != decimal.Zero)
                value = consumption / x;

            return value * (decimal)AbsoluteInterval;
        }

        /// <summary>
        /// Largest value the counter can show: 10^(NumDigits - NumDecimals) - 10^-NumDecimals.
        /// Example: 6 digits with 2 decimals gives 10000 - 0.01 = 9999.99.
        /// </summary>
        public decimal CalculateMaxValue()
        {
            return Convert.ToDecimal((Math.Pow(10, (double)NumDigits - (double)NumDecimals) - Math.Pow(10, (double)-NumDecimals)));
        }


        /// <summary>
        /// Erstellt eine Kopie der aktuellen Instanz.
        /// </summary>
        public EnergyMeter Clone()
        {
            // Copies every settable property; Guid, NewValueExists, OldValueExists and Position
            // are computed, so copying ID, the timestamps and OrderPosition reproduces them.
            return new EnergyMeter()
            {
                AbsoluteInterval = this.AbsoluteInterval,
                AbsoluteLowerLimit = this.AbsoluteLowerLimit,
                AbsoluteUpperLimit = this.AbsoluteUpperLimit,
                Condition = this.Condition,
                DataSourceXml = this.DataSourceXml,
                Enabled = this.Enabled,
                ExchangeNumber = this.ExchangeNumber,
                ExchangeTS = this.ExchangeTS,
                ExchangeValueStart = this.ExchangeValueStart,
                Factor = this.Factor,
                ID = this.ID,
                InstallationPoint = this.InstallationPoint,
                Name = this.Name,
                Notation = this.Notation,
                Number = this.Number,
                NumDecimals = this.NumDecimals,
                NumDigits = this.NumDigits,
                ObisCode = this.ObisCode,
                ObisCodeName = this.ObisCodeName,
                ObisCodeShortName = this.ObisCodeShortName,
                ObisGroupA = this.ObisGroupA,
                OrderPosition = this.OrderPosition,
                PeriodLength = this.PeriodLength,
                PlanID = this.PlanID,
                ProgressFlag = this.ProgressFlag,
                ProjectGUID = this.ProjectGUID,
                RelativeAverage = this.RelativeAverage,
                RelativeInterval = this.RelativeInterval,
                RelativeLowerLimit = this.RelativeLowerLimit,
                RelativeUpperLimit = this.RelativeUpperLimit,
                SectorName = this.SectorName,
                StatusFlag = this.StatusFlag,
                StatusLog = this.StatusLog,
                StatusOld = this.StatusOld,
                Unit = this.Unit,
                UseAbsoluteValidation = this.UseAbsoluteValidation,
                UseRelativeValidation = this.UseRelativeValidation,
                ValueNew = this.ValueNew,
                ValueNewTS = this.ValueNewTS,
                ValueOld = this.ValueOld,
                ValueOldTS = this.ValueOldTS
            };
        }

        public string CreateCalculationFormula()
        {
            return LoadProfileValidator.CreateCalculationFormula(NumDigits, NumDecimals,
                (decimal)ValueOld, (decimal)ValueNew, (decimal)Factor, true);
        }

        public override string ToString()
        {
            return string.Format("Name={0}, SectorName={1}", Name, SectorName);
        }

        /// <summary>
        /// Perform meter reading validation for the current instance of <see cref=" EnergyMeter">energy meter</see>.
        /// The result will be stored in the property <see cref="StatusFlag"/>.
        /// </summary>
        public MeterReadingStatusFlag Validate()
        {
            decimal consumption = this.CalculateConsumption();

            // The old flag is kept so that only its BothReadingsMissed bit carries over; every
            // other bit from an earlier run is cleared by the reset.
            var flag = this.StatusFlag;
            this.StatusFlag = (int)MeterReadingStatusFlag.None;


            if ((flag & (int)MeterReadingStatusFlag.BothReadingsMissed) == (int)MeterReadingStatusFlag.BothReadingsMissed)
                this.StatusFlag = this.StatusFlag | (int)MeterReadingStatusFlag.BothReadingsMissed;

            // One outcome flag is added, the first that applies in this order: missing new value,
            // counter limit, timestamp gap, zero consumption, absolute limits, success. The
            // counter limit is one step past CalculateMaxValue: with 6 digits and 2 decimals,
            // 9999.99 passes and 10000 fails. With PeriodLength 15, a new reading only 10 minutes
            // after the old one fails the timestamp check.
            if (!this.NewValueExists)
                this.StatusFlag = this.StatusFlag | (int)MeterReadingStatusFlag.ValidatedErrorMissingValue;
            else if (this.ValueNew >= Math.Pow(10, (double)NumDigits - (double)NumDecimals))
                this.StatusFlag = this.StatusFlag | (int)MeterReadingStatusFlag.ValidatedErrorCounterLimitExceeded;
            else if ((this.NewValueExists && this.OldValueExists) && this.ValueNewTS < this.ValueOldTS.AddMinutes(this.PeriodLength))
                this.StatusFlag = this.StatusFlag | (int)MeterReadingStatusFlag.ValidatedErrorTimeStamp;
            else if (consumption == decimal.Zero)
            {
                // Reached only when the new reading exists, is within range and passes the
                // timestamp check; the consumption computed at the top is used only here.
                this.StatusFlag = this.StatusFlag | (int)MeterReadingStatusFlag.PreviousReadingMissed;
            }
            else if (this.UseAbsoluteValidation && this.OldValueExists)
            {
                // Limits are checked against the per-interval figure, not raw consumption, so
                // readings spanning several periods are scaled first; without an old reading this
                // branch is skipped and the result is success.
                decimal currentAbsConsumption = this.CalculateIntervalConsumption();

                // The limits are inclusive: a value equal to either limit counts as ValidatedSuccess.
                if (currentAbsConsumption < (decimal)this.AbsoluteLowerLimit)
                    this.StatusFlag = this.StatusFlag | (int)MeterReadingStatusFlag.ValidatedInvalidLowerLimitViolation;
                else if (currentAbsConsumption > (decimal)this.AbsoluteUpperLimit)
                    this.StatusFlag = this.StatusFlag | (int)MeterReadingStatusFlag.ValidatedInvalidUpperLimitViolation;
                else
                    this.StatusFlag = this.StatusFlag | (int)MeterReadingStatusFlag.ValidatedSuccess;
            }
            else
                this.StatusFlag = this.StatusFlag | (int)MeterReadingStatusFlag.ValidatedSuccess;

            // The returned value can combine BothReadingsMissed with the one outcome flag.
            return (MeterReadingStatusFlag)this.StatusFlag;
        }

        #endregion [Methods]
    }
}

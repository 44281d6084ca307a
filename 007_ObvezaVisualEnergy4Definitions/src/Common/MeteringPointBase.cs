/*
 * Defines the data shared by metering points: identification, number, OBIS group, the project,
 * location, plan and plant they belong to along with their names, the network operator, data
 * source type and condition. Derived types say through IsSytemMeteringPoint whether they are
 * system points. The class also builds each point's measurement table name and random
 * identification tails from one shared, locked Random.
 */
namespace Obveza.VisualEnergy4.Definitions.Common
{
    using Obveza.VisualEnergy4.Definitions.Base;
    using Obveza.VisualEnergy4.Definitions.Data;
    using Obveza.Utility.Obis;
    using System;
    using System.Globalization;
    using System.Xml.Serialization;

    /// <summary>
    /// Basis-Klasse für <see cref="MeteringPoint"/> und <see cref="SystemMeteringPoint"/>.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(MeteringPoint))]
    [XmlInclude(typeof(SystemMeteringPoint))]
    public abstract class MeteringPointBase : NamedObjectBase
    {
        public abstract bool IsSytemMeteringPoint();

        #region Properties

        public string Identification { get; set; }

        /// <summary>
        ///     Nachrichtenspezifische Nummer des Zählmediums.
        /// </summary>
        public string Number { get; set; }

        public ObisGroupA ObisGroupA { get; set; }

        public Guid ProjectID { get; set; }

        public Guid LocationID { get; set; }

        public Guid DistributionPlanID { get; set; }

        public Guid DistributingPlantID { get; set; }

        /// <summary>
        ///     Gibt die Verbindung von <see cref="MeteringPoint"></see> zu <see cref="Data.DataSourceBase" />
        ///     an.
        /// </summary>
        public DataSourceType DataSourceType { get; set; }

        /// <summary>
        ///     Zustand des Zählmediums (online, offline).
        /// </summary>
        public MeteringPointCondition Condition { get; set; }

        public Guid NetworkOperatorID { get; set; }

        public string NetworkOperatorName { get; set; }

        public string NetworkOperatorNumber { get; set; }

        public string LocationName { get; set; }

        public string DistributionPlanName { get; set; }

        public string DistributingPlantName { get; set; }
        #endregion

        #region Methods

        public override string ToString() =>  String.Format(CultureInfo.CurrentCulture, "{0} ({1})", this.Name, this.Identification);

        /// <summary>
        /// Builds the table name from the Guid in its default hyphenated form, so each metering
        /// point maps to its own table name.
        /// </summary>
        public string GetTableName() => $"datawarehouse_MeasureData_{this.Guid}";

        protected MeteringPointBase()
        {
        }

        /// <summary>
        /// One Random is shared by all calls, and each draw locks it because Random is not safe for
        /// concurrent use.
        /// </summary>
        private static readonly Random SharedRandom = new Random();

        /// <summary>
        /// Returns 20 minus the prefix length random characters, without the prefix itself, drawn
        /// from digits 0-9 and letters A-Y. Codes 58-64 fall between those ranges and are drawn
        /// again. With prefix "000000" the result has 14 characters; a prefix of 20 or more
        /// characters gives an empty string.
        /// </summary>
        public static string CreateNewIdentification(string prefix)
        {
            int len = 20 - prefix.Length;
            var random = SharedRandom;
            string result = "";

            while (result.Length < len)
            {
                int cval;
                lock (random) { cval = random.Next(48, 90); }
                if (cval <= 57 || cval >= 65)
                {
                    string chars = char.ConvertFromUtf32(cval);
                    result += chars;
                }
            }

            return result;
        }
        #endregion
    }
}

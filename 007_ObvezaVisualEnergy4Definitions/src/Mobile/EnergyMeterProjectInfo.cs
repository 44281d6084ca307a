/*
 * Data contract carrying a GUID string, location, medium, name and period length. It is serialized
 * under the contract name "Project", so changing that name changes what serializers read and
 * write.
 */
using System.Runtime.Serialization;

namespace Obveza.VisualEnergy4.Definitions.Mobile
{
    [DataContract(Name = "Project")]
    public class EnergyMeterProjectInfo
    {
        #region Konstruktoren
        public EnergyMeterProjectInfo()
            : base() { }
        #endregion Konstruktoren

        #region Eigenschaften
        [DataMember]
        public string GUID { get; set; }
        [DataMember]
        public string Location { get; set; }
        [DataMember]
        public string Medium { get; set; }
        [DataMember]
        public string Name { get; set; }
        /// <summary>
        /// A byte, so only 0 to 255 fit.
        /// </summary>
        [DataMember]
        public byte PeriodLength { get; set; }
        #endregion Eigenschaften
    }
}

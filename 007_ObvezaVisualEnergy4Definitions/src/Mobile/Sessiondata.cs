/*
 * Data contract bundling arrays of meters and projects with a user name. Both constructors leave
 * the arrays set, empty by default, and ToString reads their lengths.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Obveza.VisualEnergy4.Definitions.Mobile
{
    [DataContract]
    public class SessionData
    {
        #region Konstruktoren
        public SessionData()
            : base()
        {
            EnergyMeters = new EnergyMeter[0];
            Projects = new EnergyMeterProjectInfo[0];
        }

        /// <summary>
        /// The lists are copied into new arrays by ToArray, so later changes to the lists do not
        /// show here; a null list throws.
        /// </summary>
        public SessionData(List<EnergyMeter> energyMeters, List<EnergyMeterProjectInfo> projects)
            : this()
        {
            EnergyMeters = energyMeters.ToArray();
            Projects = projects.ToArray();
        }
        #endregion Konstruktoren

        #region Eigenschaften
        [DataMember]
        public EnergyMeter[] EnergyMeters { get; set; }
        [DataMember]
        public EnergyMeterProjectInfo[] Projects { get; set; }
        [DataMember]
        public string UserName { get; set; }
        #endregion Eigenschaften

        #region Methoden
        public override string ToString()
        {
            return string.Format("SessionData: Projects.Length={0}, EnergyMeters.Length={1}", Projects.Length, EnergyMeters.Length);
        }
        #endregion Methoden
    }
}

/*
 * Serializable data contract for a named sector with a user name and a distribution plan
 * reference. Both identifiers are stored and serialized as strings, and the Guid-typed properties
 * parse or format those strings on each access. The default constructor fills both with fresh
 * random GUIDs, so a new instance has parseable ids until other strings are assigned.
 */
using System;
using System.Runtime.Serialization;

namespace Obveza.VisualEnergy4.Definitions.Mobile
{
    [Serializable]
    [DataContract]
    public class ReadSector
    {
        #region Konstruktoren
        public ReadSector()
            : base()
        {
            Guid = Guid.NewGuid();
            DistributionPlanGuid = Guid.NewGuid();
        }

        /// <summary>
        /// The this() call first generates GUIDs, and the given strings then replace them, so the
        /// ids are whatever the caller passes.
        /// </summary>
        public ReadSector(string id, string distributionPlanId, string name, string userName)
            : this()
        {
            this.Id = id;
            this.DistributionPlanId = distributionPlanId;
            this.Name = name;
            this.UserName = userName;
        }
        #endregion Konstruktoren

        #region Eigenschaften
        public Guid DistributionPlanGuid
        {
            get
            {
                // Parses on every read, so a null or non-GUID string throws here rather than when
                // it is assigned.
                return new Guid(DistributionPlanId);
            }
            set
            {
                DistributionPlanId = value.ToString();
            }
        }
        [DataMember]
        public string DistributionPlanId { get; set; }
        public Guid Guid
        {
            get
            {
                return new Guid(Id);
            }
            set
            {
                Id = value.ToString();
            }
        }
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string UserName { get; set; }
        #endregion Eigenschaften
        
        #region Methoden
        public override string ToString()
        {
            return string.Format("Name={0}, UserName={1}", Name, UserName);
        }
        #endregion Methoden
    }
}

/*
 * A serializable data contract whose identity is the string ID. Only members marked DataMember are
 * serialized, so Guid and Position are computed from ID and Order.
 */
using System;
using System.Runtime.Serialization;

namespace Obveza.VisualEnergy4.Definitions.Mobile
{
    [Serializable]
    [DataContract]
    public class ReadOrder
    {
        public ReadOrder()
        {
            // Goes through the Guid setter, so ID becomes the string form of a new Guid.
            Guid = Guid.NewGuid();
        }

        #region Constructor

        public ReadOrder(string id, string meteringPointName, 
            string readSector, int order, string number, string installationPoint)
            : this()
        {
            // Because : this() runs first, the generated ID is replaced here by the id argument.
            ID = id;
            ReadSector = readSector;
            MeteringPointName = meteringPointName;
            Order = order;
            Number = number;
            InstallationPoint = installationPoint;
        }

        #endregion

        #region Properties

        public int Position
        {
            // For Order 0, Position is 1.
            get { return Order + 1; }
        }

        public Guid Guid
        {
            // new Guid(ID) throws if ID is null or is not a Guid string.
            get { return new Guid(ID); }
            set { ID = value.ToString(); }
        }

        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public string InstallationPoint { get; set; }

        [DataMember]
        public string MeteringPointName { get; set; }

        [DataMember]
        public string Number { get; set; }

        [DataMember]
        public int Order { get; set; }

        [DataMember]
        public string ReadSector { get; set; }

        #endregion

        #region Functions

        public override string ToString()
        {
            // For Order 2 this prints "name - sector.2", using Order rather than Position.
            return String.Format("{0} - {1}.{2}", MeteringPointName,
                ReadSector, Order);
        }

        #endregion
    }

}

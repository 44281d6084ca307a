using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Obveza.Utility.DotNet;

using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.ObjectData;
using Obveza.VisualEnergy4.Definitions.Security;
using Obveza.VisualEnergy4.Definitions.Validation;

namespace Obveza.VisualEnergy4.Definitions.Common
{
    /// <summary>
    /// A plan within a location, owning units whose ParentGuid must equal this plan's Guid.
    /// </summary>
    public class DistributionPlan : NamedObjectBase
    {
        private DistributingPlantCollection distributingPlants = new DistributingPlantCollection();

        private ObisGroupA obisGroupA = ObisGroupA.TotalConsumption;
        private Guid parentGuid = Guid.Empty;
        private DateTime dateChanged = DateTime.MinValue;
        private DateTime dateCreated = DateTime.MinValue;





        /// <summary>
        /// Gets and sets the object type
        /// </summary>
        public override ObjectType ObjectType
        {
            get { return Definitions.Base.ObjectType.DistributionPlan; }
        }


        /// <summary>
        /// Pushes a new Guid into every unit's ParentGuid so links survive id regeneration.
        /// </summary>
        public override Guid Guid
        {
            get
            {
                return base.Guid;
            }

            set
            {
                base.Guid = value;
                foreach (DistributingPlant distribution in this.distributingPlants)
                {
                    distribution.ParentGuid = value;
                }
            }
        }


        /// <summary>
        /// Gets or sets the points default OBIS Group A value
        /// </summary>
        public ObisGroupA ObisGroupA
        {
            get { return obisGroupA; }
            set { obisGroupA = value; }
        }







        /// <summary>
        /// Read-only view; units are added through AddDistributingPlant so the parent link is set.
        /// </summary>
        [XmlIgnore]
        public ReadOnlyCollection<DistributingPlant> DistributingPlants
        {
            get
            {
                return distributingPlants.AsReadOnly();
            }
        }

        /// <summary>
        /// Serializable form of the units; the setter adds each through AddDistributingPlant.
        /// </summary>
        [XmlArray("DistributingPlants")]
        public DistributingPlant[] DistributingPlantsXml
        {
            get
            {
                return distributingPlants.ToArray();
            }
            set
            {
                distributingPlants = new DistributingPlantCollection();
                if (value != null)
                {
                    foreach (DistributingPlant distributingPlant in value)
                    {
                        AddDistributingPlant(distributingPlant);
                    }
                }
            }
        }






        /// <summary>
        /// Gets or sets the parentGuid
        /// </summary>
        public Guid ParentGuid
        {
            get { return parentGuid; }
            set { parentGuid = value; }
        }



        /// <summary>
        /// Gets or sets the object permissions
        /// </summary>
        [XmlIgnore]
        public Dictionary<ObjectPermissions, string> ObjectRoles
        {
            get
            {
                // Roles are looked up on each read by type and current Guid.
                return SecurityManager.GetObjectRoles(this.ObjectType, this.Guid);
            }
        }

        /// <summary>
        /// Gets or sets the Date Changed
        /// </summary>
        public DateTime DateChanged
        {
            get
            {
                return dateChanged;
            }
            set
            {
                dateChanged = value;
            }
        }

        /// <summary>
        /// Gets or sets the Date Created
        /// </summary>
        public DateTime DateCreated
        {
            get
            {
                return dateCreated;
            }
            set
            {
                dateCreated = value;
            }
        }



        /// <summary>
        /// Gets or sets the system metering points to consider all feedings values
        /// </summary>
        public SystemMeteringPoint SumOfFeedings { get; set; }

        /// <summary>
        /// Gets or sets the system metering points to consider all internal feeding values
        /// </summary>
        public SystemMeteringPoint SumOfInternalFeedings { get; set; }

        /// <summary>
        /// Gets or sets the system metering points to consider all external feeding values
        /// </summary>
        public SystemMeteringPoint SumOfExternalFeedings { get; set; }

        /// <summary>
        /// Gets or sets the system metering points to consider all differences values
        /// </summary>
        public SystemMeteringPoint SumOfDifferences { get; set; }

        /// <summary>
        /// Gets or sets the system metering points to consider all consumptions values
        /// </summary>
        public SystemMeteringPoint SumOfConsumptions { get; set; }






        /// <summary>
        /// Gets and sets the user medium rate uid
        /// </summary>
        public Guid UserMediumId { get; set; }


        /// <summary>
        /// Gets and sets the cost center's id
        /// </summary>
        public Guid CostCenterId { get; set; }




        /// <summary>
        /// Gets and sets the assigned licences for this object
        /// </summary>
        public int AssignedLicences { get; set; }



        /// <summary>
        /// Outputs an empty group at the origin with the name as an XML comment; the overload
        /// ignores potentials and produces the same text.
        /// </summary>
        public string ToSvg()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<g transform=\"translate({0},{1})\">", 0, 0);

            sb.Append("<!--" + Name + "-->");
            sb.Append("</g>");
            return sb.ToString();
        }


        public string ToSvg(Dictionary<string, Potential> potentials)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<g transform=\"translate({0},{1})\">", 0, 0);

            sb.Append("<!--" + Name + "-->");
            sb.Append("</g>");
            return sb.ToString();
        }







        /// <summary>
        /// XML round-trip deep copy keeping the original Guid; unserialized members are lost, except
        /// the units' Color, which XmlSerializer writes empty and is copied over.
        /// </summary>
        public DistributionPlan Clone()
        {

            DistributionPlan clone = DistributionPlan.Deserialize(DistributionPlan.Serialize(this));
            for (int i = 0; i < distributingPlants.Count; i++)
            {
                clone.distributingPlants[i].Color = distributingPlants[i].Color;
            }
            return clone;

        }

        private static string Serialize(DistributionPlan item)
        {
            StringBuilder sb = new StringBuilder();


            // Invariant culture keeps the XML independent of thread culture.
            using (StringWriter sw = new StringWriter(sb, CultureInfo.InvariantCulture))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(DistributionPlan));
                serializer.Serialize(sw, item);
            }

            return sb.ToString();


        }



        private static DistributionPlan Deserialize(string xml)
        {
            DistributionPlan item = new DistributionPlan();

            XmlSerializer serializer = new XmlSerializer(typeof(DistributionPlan));

            using (StringReader sr = new StringReader(xml))
            {
                item = (DistributionPlan)serializer.Deserialize(sr);
            }


            return item;
        }




        /// <summary>
        /// The plan's Guid is set first so units get the new ParentGuid, then each unit gets a new
        /// id.
        /// </summary>
        internal void ChangeAllGuids()
        {
            this.Guid = Guid.NewGuid();

            this.distributingPlants.ChangeAllGuids();

        }



        /// <summary>
        /// Clone then renew every id below this plan, so the copy is independent of the source.
        /// </summary>
        public DistributionPlan Copy()
        {
            var copy = this.Clone();

            copy.ChangeAllGuids();

            return copy;
        }





        /// <summary>
        /// Sets the parent id before adding; null throws before the list changes and duplicates are
        /// allowed.
        /// </summary>
        public void AddDistributingPlant(DistributingPlant distributingPlant)
        {
            distributingPlant.ParentGuid = this.Guid;
            distributingPlants.Add(distributingPlant);
        }




        /// <summary>
        /// Replaces the five plan-level summary points with new ones bound to the given location;
        /// unlike the unit there is no outputs point here.
        /// </summary>
        public void CreateSystemMeteringPoints(Location location)
        {

            this.SumOfFeedings = new SystemMeteringPoint(location, this, SystemMeteringPoint.SystemMeteringPointType.SumOfFeedings);


            this.SumOfExternalFeedings = new SystemMeteringPoint(location, this, SystemMeteringPoint.SystemMeteringPointType.SumOfExternalFeedings);


            this.SumOfInternalFeedings = new SystemMeteringPoint(location, this, SystemMeteringPoint.SystemMeteringPointType.SumOfInternalFeedings);


            this.SumOfDifferences = new SystemMeteringPoint(location, this, SystemMeteringPoint.SystemMeteringPointType.SumOfDifferences);


            this.SumOfConsumptions = new SystemMeteringPoint(location, this, SystemMeteringPoint.SystemMeteringPointType.SumOfConsumptions);

        }






    }


}

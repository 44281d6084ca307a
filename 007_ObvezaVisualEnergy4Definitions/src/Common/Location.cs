using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml.Serialization;

using Obveza.Utility.DotNet;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.ObjectData;
using Obveza.VisualEnergy4.Definitions.Security;
using Obveza.VisualEnergy4.Definitions.Validation;
using Obveza.Utility.MeteringCode;


namespace Obveza.VisualEnergy4.Definitions.Common
{
    /// <summary>
    /// A site in a project, owning distribution plans whose ParentGuid must match this location's
    /// Guid.
    /// </summary>
    public class Location : NamedObjectBase
    {
        private DistributionPlanCollection distributionPlans = new DistributionPlanCollection();

        private Guid parentGuid = Guid.Empty;




        /// <summary>
        /// Gets and sets the object type
        /// </summary>
        public override ObjectType ObjectType
        {
            get { return Definitions.Base.ObjectType.Location; }
        }


        /// <summary>
        /// Propagates a new Guid to every plan's ParentGuid so the hierarchy links stay consistent
        /// after ChangeAllGuids.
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
                foreach (DistributionPlan distributionPlan in this.distributionPlans)
                {
                    distributionPlan.ParentGuid = value;
                }
            }
        }


        /// <summary>
        /// Gets or sets the locations address
        /// </summary>
        [XmlIgnore]
        public Address Address { get; set; }


        /// <summary>
        /// Gets or sets the main officer
        /// </summary>
        public User Officer { get; set; }








        /// <summary>
        /// Read-only view; plans must be added through AddDistributionPlan so their parent id is
        /// set.
        /// </summary>
        [XmlIgnore]
        public ReadOnlyCollection<DistributionPlan> DistributionPlans
        {
            get
            {
                return distributionPlans.AsReadOnly();
            }
        }





        /// <summary>
        /// Gets or sets the object permissions
        /// </summary>
        [XmlIgnore]
        public Dictionary<ObjectPermissions, string> ObjectRoles
        {
            get
            {
                return SecurityManager.GetObjectRoles(this.ObjectType, this.Guid);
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
        /// Gets or sets the Date Changed
        /// </summary>
        public DateTime DateChanged { get; set; }

        /// <summary>
        /// Gets or sets the Date Created
        /// </summary>
        public DateTime DateCreated { get; set; }



        /// <summary>
        /// Gets or sets the culture code e.g en-US
        /// </summary>
        public string Culture { get; set; }



        /// <summary>
        /// Gets or sets the server's time zone
        /// </summary>
        public string TimeZone { get; set; }




        /// <summary>
        /// Gets and sets the assigned licences for this object
        /// </summary>
        public int AssignedLicences { get; set; }









        public string ToSvg()
        {
            StringBuilder sb = new StringBuilder();
            // Emits an empty group at the origin holding only the name as a comment; the
            // potentials overload below produces the same output.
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
        /// Deep copy by XML round trip: only members XmlSerializer writes survive, and the Guid is
        /// kept unchanged; use Copy for fresh ids. The plans are cloned on their own, and the
        /// address, which XmlSerializer can't write, is shared with the source.
        /// </summary>
        public Location Clone()
        {

            Location clone = Location.Deserialize(Location.Serialize(this));
            clone.Address = this.Address;
            foreach (DistributionPlan distributionPlan in this.distributionPlans)
            {
                clone.AddDistributionPlan(distributionPlan.Clone());
            }
            return clone;

        }

        private static string Serialize(Location item)
        {
            StringBuilder sb = new StringBuilder();


            // Invariant culture keeps number and date text independent of the current thread
            // culture.
            using (StringWriter sw = new StringWriter(sb, CultureInfo.InvariantCulture))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Location));
                serializer.Serialize(sw, item);
            }

            return sb.ToString();


        }



        private static Location Deserialize(string xml)
        {
            Location item = new Location();

            XmlSerializer serializer = new XmlSerializer(typeof(Location));

            using (StringReader sr = new StringReader(xml))
            {
                item = (Location)serializer.Deserialize(sr);
            }


            return item;
        }




        /// <summary>
        /// Order matters: the new Guid is set first, which pushes it to the plans' ParentGuid, then
        /// each plan gets its own new id.
        /// </summary>
        internal void ChangeAllGuids()
        {
            this.Guid = Guid.NewGuid();

            this.distributionPlans.ChangeAllGuids();

        }



        /// <summary>
        /// Clone then regenerate ids, so the copy can be stored next to the source without id
        /// clashes.
        /// </summary>
        public Location Copy()
        {
            var copy = this.Clone();

            copy.ChangeAllGuids();

            return copy;
        }





        /// <summary>
        /// Sets the parent link before adding; duplicates are not checked.
        /// </summary>
        public void AddDistributionPlan(DistributionPlan distributionPlan)
        {
            distributionPlan.ParentGuid = this.Guid;
            distributionPlans.Add(distributionPlan);
        }






        /// <summary>
        /// Evaluates the locations timezone
        /// </summary>
        /// <returns></returns>
        public TimeZoneInfo GetTimeZoneInfo()

        {

            // Blank id falls back to the local zone; an unknown id throws rather than falling
            // back.
            if (!String.IsNullOrWhiteSpace(this.TimeZone))
                return TimeZoneInfo.FindSystemTimeZoneById(this.TimeZone);
            else return TimeZoneInfo.Local;

        }


    }




    /// <summary>
    /// List of locations that also carries its own random Guid, created per instance and
    /// independent of the contained items.
    /// </summary>
    public class LocationCollection : List<Location>, IObject
    {
        private Guid guid = System.Guid.NewGuid();


        /// <summary>
        /// Gets / sets the collection´s type
        /// </summary>
        public Definitions.Base.ObjectType ObjectType
        {
            get
            {
                return Definitions.Base.ObjectType.Locations;
            }
        }

        /// <summary>
        /// Gets / sets the collection´s unique id
        /// </summary>
        public Guid Guid
        {
            get
            {
                return this.guid;
            }
            set
            {
                this.guid = value;
            }
        }

        /// <summary>
        /// Gives every contained location, and through it every plan and unit below, a new Guid.
        /// </summary>
        internal void ChangeAllGuids()
        {
            foreach (Location location in this)
            {
                location.ChangeAllGuids();
            }
        }
    }
}

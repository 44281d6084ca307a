using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Security;
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Definitions.ObjectData;
using System.Xml.Serialization;
using Obveza.VisualEnergy4.Definitions.Validation;
using Obveza.Utility.DotNet;
using Obveza.VisualEnergy4.Definitions.Licencing;
using System.Dynamic;

namespace Obveza.VisualEnergy4.Definitions.Common
{
    /// <summary>
    /// Root of the hierarchy: a project owns its locations, and each location's ParentGuid is kept
    /// equal to this project's Guid.
    /// </summary>
    public class Project : NamedObjectBase
    {
        private LocationCollection locations = new LocationCollection();

        public Project() : base()
        {

            // Defaults for a new project: a five-day working week and a four-year evaluation
            // range; both are bytes, so values above 255 cannot be stored.
            this.WorkingDaysPerWeek = 5;


            // Culture and time zone are taken from the machine that creates the project, not from
            // the server that later evaluates it.
            Culture = System.Globalization.CultureInfo.CurrentCulture.Name;
            TimeZone = TimeZoneInfo.Local.Id;
            EvaluationYears = 4;


        }

        public override ObjectType ObjectType
        {
            get { return Definitions.Base.ObjectType.Project; }
        }

        /// <summary>
        /// Setting the Guid also rewrites ParentGuid on every location already added, so children
        /// never point to an old id after a reassignment.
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
                foreach (Location location in this.locations)
                {
                    location.ParentGuid = value;
                }
            }
        }




        /// <summary>
        /// Callers get a read-only view so that locations can only be added through AddLocation,
        /// which sets the parent link.
        /// </summary>
        public ReadOnlyCollection<Location> Locations
        {
            get
            {
                return locations.AsReadOnly();
            }
        }







        /// <summary>
        /// Gets the main officer
        /// </summary>
        public User Officer { get; set; }




        /// <summary>
        /// Gets or sets the object permissions
        /// </summary>
        public Dictionary<ObjectPermissions, string> ObjectRoles
        {
            get
            {
                // Roles are looked up on every read by object type and current Guid, so a changed
                // Guid yields a different role set.
                return SecurityManager.GetObjectRoles(this.ObjectType, this.Guid);
            }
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
        /// Gets or sets the project currency's guid
        /// </summary>
        public Guid CurrencyId { get; set; }


        /// <summary>
        /// Gets or sets the net working days per week
        /// </summary>
        public byte WorkingDaysPerWeek { get; set; }



        /// <summary>
        /// Gets and sets the assigned licences for this object
        /// </summary>
        public int AssignedLicences { get; set; }








        /// <summary>
        /// Stamps the parent id before adding; a null location throws here before the list is
        /// touched, and duplicates are not rejected.
        /// </summary>
        public void AddLocation(Location location)
        {
            location.ParentGuid = this.Guid;
            locations.Add(location);
        }






        /// <summary>
        /// Gets or sets the server's time zone
        /// </summary>
        public string TimeZone { get; set; }




        /// <summary>
        /// Gets or sets the evaluation time range
        /// </summary>
        public byte EvaluationYears { get; set; }




        /// <summary>
        /// Gets or sets the sorting numer
        /// </summary>
        public long Index { get; set; }



        /// <summary>
        /// Gets / sets the count of assigned empty metering point licences by the kpi module
        /// </summary>
        public int AssignedKpiLicences { get; set; }


        /// <summary>
        /// Gets the project timezone info
        /// </summary>
        /// <returns></returns>
        public TimeZoneInfo GetTimeZoneInfo()
        {
            // A null, empty or blank id falls back to the local time zone; an unknown id makes
            // FindSystemTimeZoneById throw instead of falling back.
            if (!String.IsNullOrWhiteSpace(this.TimeZone))
                return TimeZoneInfo.FindSystemTimeZoneById(this.TimeZone);
            else return TimeZoneInfo.Local;

        }



    }
}

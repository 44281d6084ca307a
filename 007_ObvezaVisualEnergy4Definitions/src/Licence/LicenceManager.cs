using System;
using System.Linq;

namespace Obveza.VisualEnergy4.Definitions.Licence
{
    /// <summary>
    /// The metering-point licences and feature flags of this installation, and how they are
    /// assigned to projects, locations and media. No licence source is installed, so every check
    /// answers "not licensed": no metering-point licences and every feature off.
    /// </summary>
    public class LicenceManager
    {
        public LicencedProject[] Projects { get; set; } = new LicencedProject[0];
        public LicencedLocation[] Locations { get; set; } = new LicencedLocation[0];
        public LicencedMedium[] Mediums { get; set; } = new LicencedMedium[0];

        public int AssignedLicences { get; set; }
        public int UsedLicences { get; set; }
        public int TotalLicences { get; set; }

        public bool CloudFeature { get; set; }
        public bool OpcFeature { get; set; }
        public bool AlarmManagementSystemFeature { get; set; }
        public bool HasVisualEnergyBaseLicence { get; set; }
        public bool Ve5Feature { get; set; }

        public LicencedLocation[] GetLocations(Guid projectId)
        {
            return Locations.Where(x => x.ParentId == projectId).ToArray();
        }

        public LicencedMedium[] GetMediums(Guid locationId)
        {
            return Mediums.Where(x => x.ParentId == locationId).ToArray();
        }

        public static int GetMeteringPointLicences()
        {
            return 0;
        }

        public static bool IsCloudFeatureActivated()
        {
            return false;
        }

        public static bool IsOpcFeatureActivated()
        {
            return false;
        }

        public static bool IsAlarmManagementSystemFeatureActivated()
        {
            return false;
        }

        public static bool IsVEBaseLicenceActivated()
        {
            return false;
        }

        public static bool IsVe5FeatureActivated()
        {
            return false;
        }
    }
}

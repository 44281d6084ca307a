using System;
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Definitions.Base;

namespace Obveza.VisualEnergy4.Definitions.Licence
{
    /// <summary>
    /// The metering-point licences assigned to one object.
    /// </summary>
    public class LicencedBase
    {
        public ObjectType ObjectType { get; set; }
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int AssignedLicences { get; set; }
    }

    public class LicencedProject : LicencedBase
    {
        public int AssignedLicencesOfChilds { get; set; }
    }

    public class LicencedLocation : LicencedBase
    {
        public Guid ParentId { get; set; }
        public int AssignedLicencesOfChilds { get; set; }
    }

    public class LicencedMedium : LicencedBase
    {
        public Guid ParentId { get; set; }
        public int UsedLicences { get; set; }
        public ObisGroupA ObisGroupA { get; set; }
    }
}

using System;

namespace Obveza.VisualEnergy4.Definitions.Reporting
{
    /// <summary>
    /// One day of a location's working-day calendar.
    /// </summary>
    public class WorkingDay
    {
        public Guid Guid { get; set; }
        public Guid ProjectGuid { get; set; }
        public Guid LocationGuid { get; set; }
        public short Year { get; set; }
        public byte Month { get; set; }
        public byte Day { get; set; }
        public bool IsWorkingDay { get; set; }
        public bool IsHoliday { get; set; }
        public string Description { get; set; }
        public string ChangedBy { get; set; }
        public DateTime Created { get; set; }
        public DateTime Changed { get; set; }
    }
}

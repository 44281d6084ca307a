/*
 * Plain data for a named entry with a TariffDay, start and end times, audit fields, its own Guid
 * and a TimeListId Guid.
 */
namespace Obveza.VisualEnergy4.Definitions.Tariff
{
    using System;

    public class TimeListItem
    {
        public DateTime Changed { get; set; }

        public string ChangedBy { get; set; }

        public DateTime Created { get; set; }

        public TariffDay Day { get; set; }

        public TimeSpan EndTime { get; set; }

        public bool EndTimeAtTextDay { get; set; }

        public Guid Guid { get; set; }

        public string Name { get; set; }

        public TimeSpan StartTime { get; set; }

        public Guid TimeListId { get; set; }

        /// <summary>
        /// Shows Name followed by the full type name from object.ToString.
        /// </summary>
        public override string ToString()
        {
            return $"{Name} [{base.ToString()}]";
        }
    }
}

namespace Obveza.VisualEnergy4.Definitions.LoadProfile
{
    using System;

    public class LoadProfileAssignment
    {
        public DateTime Changed { get; set; }

        public string ChangedBy { get; set; }

        public DateTime Created { get; set; }

        public decimal DaylyConsumption { get; set; }

        public LoadProfileDay Day { get; set; }

        public Guid Guid { get; set; }

        public Guid LoadProfileId { get; set; }

        public Guid LoadProfileModelId { get; set; }
    }
}

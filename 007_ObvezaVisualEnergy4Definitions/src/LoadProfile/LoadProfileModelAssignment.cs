namespace Obveza.VisualEnergy4.Definitions.LoadProfile
{
    using System;

    public class LoadProfileModelAssignment
    {
        public DateTime Changed { get; set; }

        public string ChangedBy { get; set; }

        public DateTime Created { get; set; }

        public DateTime EndDate { get; set; }

        public Guid Guid { get; set; }

        public Guid LoadProfileModelId { get; set; }

        public Guid MeteringPointId { get; set; }

        public DateTime StartDate { get; set; }
    }
}

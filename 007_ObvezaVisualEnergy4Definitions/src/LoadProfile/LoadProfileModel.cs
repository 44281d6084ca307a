namespace Obveza.VisualEnergy4.Definitions.LoadProfile
{
    using System;
    using Obveza.Utility.Obis;

    public class LoadProfileModel
    {
        public DateTime Changed { get; set; }

        public string ChangedBy { get; set; }

        public DateTime Created { get; set; }

        public Guid Guid { get; set; }

        public string Name { get; set; }

        public ObisCode ObisCode { get; set; }
    }
}

namespace Obveza.VisualEnergy4.Definitions.LoadProfile
{
    using System;
    using Obveza.Utility.Obis;

    public class LoadProfile
    {
        public DateTime Changed { get; set; }

        public string ChangedBy { get; set; }

        public DateTime Created { get; set; }

        public Guid Guid { get; set; }

        public string Name { get; set; }

        public ObisGroupA ObisGroupA { get; set; }

        public short PeriodLength { get; set; }

        public decimal[] Values { get; set; }
    }
}

namespace Obveza.VisualEnergy4.Definitions.Tariff
{
    using System;

    public class Tariff
    {
        public DateTime Changed { get; set; }

        public string ChangedBy { get; set; }

        public decimal Co2Weighting { get; set; }

        public DateTime Created { get; set; }

        public Guid Guid { get; set; }

        public string Name { get; set; }

        public decimal Price { get; set; }

        public string SourceObisCode { get; set; }

        public byte TariffIndex { get; set; }

        public Guid TariffModelId { get; set; }

        public string TargetObisCode { get; set; }

        public Guid TimeListId { get; set; }
    }
}

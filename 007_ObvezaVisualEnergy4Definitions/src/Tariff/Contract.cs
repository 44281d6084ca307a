namespace Obveza.VisualEnergy4.Definitions.Tariff
{
    using System;
    using Obveza.Utility.Obis;

    public class Contract
    {
        public DateTime Changed { get; set; }

        public string ChangedBy { get; set; }

        public DateTime Created { get; set; }

        public Guid EnergySupplierId { get; set; }

        public Guid Guid { get; set; }

        public decimal MeasurementPrice { get; set; }

        public string Name { get; set; }

        public ObisGroupA ObisGroupA { get; set; }

        public Guid TariffModelId { get; set; }
    }
}

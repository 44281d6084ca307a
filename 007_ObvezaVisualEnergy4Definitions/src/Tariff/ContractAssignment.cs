namespace Obveza.VisualEnergy4.Definitions.Tariff
{
    using System;

    public class ContractAssignment
    {
        public DateTime Changed { get; set; }

        public string ChangedBy { get; set; }

        public Guid ContractId { get; set; }

        public DateTime Created { get; set; }

        public DateTime EndDate { get; set; }

        public Guid Guid { get; set; }

        public Guid MeteringPointId { get; set; }

        public DateTime StartDate { get; set; }
    }
}

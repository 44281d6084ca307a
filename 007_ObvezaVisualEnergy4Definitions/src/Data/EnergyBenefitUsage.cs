using System;
using Obveza.Utility.Obis;

namespace Obveza.VisualEnergy4.Definitions.Data
{
    /// <summary>
    /// Flat row joining an energy benefit assignment with its metering point, plant, plan, location and
    /// project, so each usage carries its display names without further lookups.
    /// </summary>
    [Serializable]
    public class EnergyBenefitUsage
    {

        public Guid EnergyBenefitAssignmentId { get; set; }
        public Guid DistributingPlantId { get; set; }
        public string DistributingPlantName { get; set; }
        public Guid DistributionPlanId { get; set; }
        public string DistributionPlanName { get; set; }
        public bool IsSystemObject { get; set; }
        public Guid LocationId { get; set; }
        public string LocationName { get; set; }
        public Guid MeteringPointId { get; set; }
        public string MeteringPointIdentification { get; set; }
        public string MeteringPointName { get; set; }
        public string MeteringPointNumber { get; set; }
        public ObisGroupA ObisGroupA { get; set; }
        public Guid PaintObjectReferenceId { get; set; }
        public string PaintObjectReferenceName { get; set; }
        public string ProjectName { get; set; }
        /// <summary>
        /// Quantity taken over from the assignment.
        /// </summary>
        public decimal Quantity { get; set; }
        public Guid EnergyBenefitId { get; set; }
        public string EnergyBenefitName { get; set; }
        public string EnergyBenefitNumber { get; set; }
    }
}

using System;
using Obveza.VisualEnergy4.Definitions.Common;

namespace Obveza.VisualEnergy4.Definitions.Data
{
    [Serializable]
    public class EnergyBenefitAssignment : EnergyBenefit
    {
        /// <summary>
        /// Id of the energy benefit this assignment points to, kept beside the fields inherited from
        /// EnergyBenefit.
        /// </summary>
        public Guid EnergyBenefitId { get; set; }
        public Guid Guid { get; set; }
        public Guid MeteringPointId { get; set; }
        public decimal Quantity { get; set; }
    }
}

/*
 * Extends a cost center with the assignment's own identifier, the referenced cost center and
 * metering point, and the assigned quantity.
 */
using System;
using Obveza.VisualEnergy4.Definitions.Common;

namespace Obveza.VisualEnergy4.Definitions.Data
{
    [Serializable]
    public class CostCenterAssignment : CostCenter
    {
        public Guid CostCenterId { get; set; }
        public Guid Guid { get; set; }
        public Guid MeteringPointId { get; set; }
        public decimal Quantity { get; set; }
    }
}

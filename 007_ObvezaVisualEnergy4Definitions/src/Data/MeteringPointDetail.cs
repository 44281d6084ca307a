using Obveza.VisualEnergy4.Definitions.Common;

namespace Obveza.VisualEnergy4.Definitions.Data
{
    /// <summary>
    /// A metering point with the names of its plan, plant, network operator and drawing reference,
    /// and its place in the structure.
    /// </summary>
    public class MeteringPointDetail
    {
        public MeteringPointDetail(MeteringPointBase meteringPoint)
        {
            MeteringPoint = meteringPoint;
            StructureType = GetStructureType(meteringPoint);
        }

        public MeteringPointBase MeteringPoint { get; }

        public StructureTypes StructureType { get; set; }

        public string PlanName { get; set; }

        public string PlantName { get; set; }

        public string NetworkOperatorName { get; set; }

        public string NetworkOperatorNumber { get; set; }

        /// <summary>
        /// The Guid of the drawing reference as text.
        /// </summary>
        public string PaintObjectReferenceID { get; set; }

        public string PaintObjectReferenceName { get; set; }

        public int PaintObjectReferenceOrdinal { get; set; }

        /// <summary>
        /// System metering points are the balance; a real point's place follows from its drawing
        /// object (input, output, internal) and its connector.
        /// </summary>
        public static StructureTypes GetStructureType(MeteringPointBase meteringPointBase)
        {
            var meteringPoint = meteringPointBase as MeteringPoint;
            if (meteringPoint == null)
                return meteringPointBase is SystemMeteringPoint ? StructureTypes.Balance : StructureTypes.Unknown;

            switch (meteringPoint.PaintObjectType)
            {
                case PaintObjectType.Input:
                    switch (meteringPoint.ConnectorType)
                    {
                        case ConnectorType.Feeding: return StructureTypes.InputExternal;
                        case ConnectorType.Feeding_Internal: return StructureTypes.InputInternal;
                        case ConnectorType.Distribution: return StructureTypes.InputDistribution;
                        default: return StructureTypes.Unassigned;
                    }
                case PaintObjectType.Output:
                    switch (meteringPoint.ConnectorType)
                    {
                        case ConnectorType.Consumption: return StructureTypes.OutputConsumption;
                        case ConnectorType.Distribution: return StructureTypes.OutputDistribution;
                        default: return StructureTypes.Unassigned;
                    }
                case PaintObjectType.Internal:
                    return StructureTypes.Internal;
                default:
                    return StructureTypes.Unassigned;
            }
        }
    }
}

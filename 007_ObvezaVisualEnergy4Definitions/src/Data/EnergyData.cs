/*
 * Supporting types for energy data. A formula term packs a metering point id and an OBIS code into
 * one key. A grouping sorts a distributing plant's metering points by role and picks out its
 * system sum points. An internal raw reading carries a status and UTC timestamps. The two
 * key-parsing methods of the term expect the id first and the code second.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Definitions.Common;

namespace Obveza.VisualEnergy4.Definitions.Data
{
    public class FormulaTerm
    {
        public string Key { get; set; }
        public MeteringPointBase MeteringPointBase { get; set; }
        public ObisCode ObisCode { get; set; }
        public string ParameterName { get; set; }

        public string GetObisCode()
        {
            // Removes every brace, splits on semicolons while dropping empty parts, and takes the
            // second part, so key "{A;B}" yields "B". A key with fewer than two non-empty parts
            // throws IndexOutOfRangeException, and a null key throws NullReferenceException.
            return Key.Replace("{", "").Replace("}", "").Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[1];
        }

        public string GetMeteringPointId()
        {
            // Parses the same way as GetObisCode but takes the first part, so "{A;B}" yields "A".
            // An empty or separator-only key throws.
            return Key.Replace("{", "").Replace("}", "").Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[0];
        }
    }

    public class MeteringPointsOfDistributingPlant
    {
        public IEnumerable<MeteringPointBase> Inputs { get; private set; }
        public IEnumerable<MeteringPointBase> Outputs { get; private set; }
        public IEnumerable<MeteringPointBase> InternalFeedings { get; private set; }
        public IEnumerable<MeteringPointBase> ExternalFeedings { get; private set; }
        public IEnumerable<MeteringPointBase> Consumptions { get; private set; }
        public SystemMeteringPoint SumOfInputs { get; private set; }
        public SystemMeteringPoint SumOfInternalFeedings { get; private set; }
        public SystemMeteringPoint SumOfExternalFeedings { get; private set; }
        public SystemMeteringPoint SumOfOutputs { get; private set; }
        public SystemMeteringPoint SumOfConsumptions { get; private set; }
        public SystemMeteringPoint Difference { get; private set; }

        /// <summary>
        /// Each list is a deferred LINQ query over allMeteringPoints, so it is re-evaluated on
        /// every enumeration and reflects later changes to that source collection.
        /// </summary>
        public MeteringPointsOfDistributingPlant(IEnumerable<MeteringPoint> allMeteringPoints, IEnumerable<SystemMeteringPoint> systemMeteringPoints)
        {
            Inputs = allMeteringPoints.Where(item => item.PaintObjectType == PaintObjectType.Input).Cast<MeteringPointBase>();
            Outputs = allMeteringPoints.Where(item => item.PaintObjectType == PaintObjectType.Output).Cast<MeteringPointBase>();
            // Internal and external feedings are subsets of Inputs, and Consumptions is a subset
            // of Outputs, each narrowed further by ConnectorType.
            InternalFeedings = allMeteringPoints.Where(item => item.PaintObjectType == PaintObjectType.Input && item.ConnectorType == ConnectorType.Feeding_Internal).Cast<MeteringPointBase>();
            ExternalFeedings = allMeteringPoints.Where(item => item.PaintObjectType == PaintObjectType.Input && item.ConnectorType == ConnectorType.Feeding).Cast<MeteringPointBase>();
            Consumptions = allMeteringPoints.Where(item => item.PaintObjectType == PaintObjectType.Output && item.ConnectorType == ConnectorType.Consumption).Cast<MeteringPointBase>();
            // Each sum point is the first system point of the matching type, or null when there is
            // none, so callers must check before use.
            SumOfInputs = systemMeteringPoints.FirstOrDefault(x => x.MeteringPointType == SystemMeteringPoint.SystemMeteringPointType.SumOfInputs);
            SumOfInternalFeedings = systemMeteringPoints.FirstOrDefault(x => x.MeteringPointType == SystemMeteringPoint.SystemMeteringPointType.SumOfInternalFeedings);
            SumOfExternalFeedings = systemMeteringPoints.FirstOrDefault(x => x.MeteringPointType == SystemMeteringPoint.SystemMeteringPointType.SumOfExternalFeedings);
            SumOfOutputs = systemMeteringPoints.FirstOrDefault(x => x.MeteringPointType == SystemMeteringPoint.SystemMeteringPointType.SumOfOutputs);
            SumOfConsumptions = systemMeteringPoints.FirstOrDefault(x => x.MeteringPointType == SystemMeteringPoint.SystemMeteringPointType.SumOfConsumptions);
            Difference = systemMeteringPoints.FirstOrDefault(x => x.MeteringPointType == SystemMeteringPoint.SystemMeteringPointType.Difference);
        }
    }

    internal class RawValue
    {
        public string Key { get; set; }
        public char Status { get; set; }
        public DateTime TimeStampUtc { get; set; }
        public decimal Value { get; set; }
        public DateTime StartTimeStampUtc { get; set; }
    }
}

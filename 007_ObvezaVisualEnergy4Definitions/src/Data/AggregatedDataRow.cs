/*
 * Holds one aggregated measurement: its value, a status character, the count of combined entries,
 * and the interval's start and end in both local time and UTC.
 */
using System;
using Obveza.VisualEnergy4.Definitions.Base;

namespace Obveza.VisualEnergy4.Definitions.Data
{
    public class AggregatedDataRow
    {
        public int Count { get; set; }
        public DateTime EndOfMeasurement { get; set; }
        public DateTime EndOfMeasurementUtc { get; set; }
        public DateTime StartOfMeasurement { get; set; }
        public DateTime StartOfMeasurementUtc { get; set; }
        public char Status { get; set; }
        public decimal Value { get; set; }
    }
}

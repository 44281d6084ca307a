using System;

namespace Obveza.VisualEnergy4.Web.D3Chart
{
    /// <summary>
    /// A marked area of a chart: a value, a band between two values, a calendar or an event line,
    /// on the given days and rows.
    /// </summary>
    public class D3AreaMark
    {
        public Guid Guid { get; set; }
        public string Name { get; set; }
        public Guid ProjectGuid { get; set; }
        public Guid? LocationGuid { get; set; }
        public D3AreaMarkTypes Type { get; set; }
        public int[] Days { get; set; }
        public D3AreaMarkRow[] Rows { get; set; }
        public double? V { get; set; }
        public double? V2 { get; set; }
        public int? CalendarObjectType { get; set; }
        public Guid? CalendarGuid { get; set; }
        public byte? EventStorageLine { get; set; }
        public D3ObisCode ObisCode { get; set; }
        public string Color { get; set; }
        public bool DrawAsLine { get; set; }
        public DateTime Created { get; set; }
        public DateTime Changed { get; set; }
        public string ChangedBy { get; set; }
    }
}

using System;
using System.Globalization;
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Definitions.Base;

namespace Obveza.VisualEnergy4.Definitions.Reporting
{
    /// <summary>
    /// A report that is exported at an interval and sent to its recipients.
    /// </summary>
    public class StoredReportTask : NamedObjectBase
    {
        public enum StoredReportTaskInterval
        {
            Daily,
            Weekly,
            Monthly,
            Yearly
        }

        public override ObjectType ObjectType
        {
            get { return ObjectType.StoredReportTask; }
        }

        public Guid ProjectGuid { get; set; }
        public Guid ObjectGuid { get; set; }
        public ObjectType TargetObjectType { get; set; }
        public Guid UserMediumGuid { get; set; }
        public Guid StyleSheetGuid { get; set; }
        public int ReportType { get; set; }
        public ObisCode ObisCode { get; set; }
        public ObisGroupA ObisGroupA { get; set; }
        public StoredReportTaskInterval Interval { get; set; }
        public byte Day { get; set; }
        public string[] Recipients { get; set; } = new string[0];
        public CultureInfo Culture { get; set; } = CultureInfo.CurrentCulture;
        public CultureInfo UiCulture { get; set; } = CultureInfo.CurrentUICulture;
        public DateTime LastExport { get; set; } = DateTime.MinValue;
        public DateTime Created { get; set; }
        public DateTime Changed { get; set; }
        public string ChangedBy { get; set; }
    }
}

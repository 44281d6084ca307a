using System;

namespace Obveza.VisualEnergy4.Definitions.Export
{
    /// <summary>
    /// The export settings of a project's cost-center data, stored as XML.
    /// </summary>
    public class CostCenterExportSettings
    {
        public Guid ProjectGuid { get; set; }
    }
}

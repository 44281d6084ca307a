using System;

namespace Obveza.VisualEnergy4.Definitions.Export
{
    /// <summary>
    /// The export settings of a project's energy-benefit data, stored as XML.
    /// </summary>
    public class EnergyBenefitExportSettings
    {
        public Guid ProjectGuid { get; set; }
    }
}

/*
 * Per-project user medium entry with a name, an ordering value and an OBIS group A. It is linked
 * to its Project and holds DistributionPlan and ProjectObisOfUserMediumRules collections.
 */
using System;
using System.Collections.Generic;

namespace Obveza.VisualEnergy4.Definitions.Common
{
    public class ProjectUserMediums
    {
        public ProjectUserMediums()
        {
            // Both collections start as empty HashSets, so they are not null after construction
            // unless reassigned.
            DistributionPlans = new HashSet<DistributionPlan>();
            ObisRules = new HashSet<ProjectObisOfUserMediumRules>();
        }

        #region Properties
        public Guid Id { get; set; }
        public Guid ProjectId { get; set; } // Obligatory
        public string Name { get; set; }
        public int Ordinal { get; set; }
        public Obveza.Utility.Obis.ObisGroupA ObisGroupA { get; set; }

        public Project Project { get; set; }   // Navigation for foreign key ProjectId

        public ICollection<DistributionPlan> DistributionPlans { get; set; }
        public ICollection<ProjectObisOfUserMediumRules> ObisRules { get; set; }
        #endregion
    }
}

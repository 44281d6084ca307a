/*
 * Holds one action record of a project: title, numeric state and priority, assignee, start and
 * target dates, creator and changer audit fields, and optional Guid links to a location,
 * distribution plan, audit, target, chance and risk.
 */
using System;

namespace Obveza.VisualEnergy4.Definitions.Messaging
{
    public class Action
    {

        /// <summary>
        /// Each new instance gets a fresh random Guid, and code that loads stored data can
        /// overwrite it through the setter.
        /// </summary>
        public Action()
        {
            Guid = Guid.NewGuid();
        }

        public Guid Guid { get; set; }
        public long Number { get; set; }
        public string Title { get; set; }
        public int State { get; set; }
        public string Description { get; set; }
        public string AssignedTo { get; set; }
        public DateTime? StartDateUtc { get; set; }
        public DateTime? TargetDateUtc { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDateUtc { get; set; }
        public string ChangedBy { get; set; }
        public DateTime ChangedDateUtc { get; set; }
        public Guid ProjectGuid { get; set; }
        public Guid? LocationGuid { get; set; }
        public Guid? DistributionPlanGuid { get; set; }
        public int Priority { get; set; }
        public string PerformanceReview { get; set; }
        public string ChancesAndRisks { get; set; }
        public Guid? AuditGuid { get; set; }
        public Guid? TargetGuid { get; set; }
        public Guid? ChanceGuid { get; set; }
        public Guid? RiskGuid { get; set; }
        /// <summary>
        /// Because Progress is a byte, its type limits it to 0–255.
        /// </summary>
        public byte Progress { get; set; }
    }
}

/*
 * Holds one message record with its text, source, priority, counter, first and last dates,
 * acknowledgement state and audit fields, tied to a project and optionally to a location and
 * distribution plan.
 */
using System;

namespace Obveza.VisualEnergy4.Definitions.Messaging
{
    public class Message
    {

        /// <summary>
        /// A fresh random Guid is assigned here, and stored data can replace it through the setter.
        /// </summary>
        public Message()
        {
            Guid = Guid.NewGuid();
        }

        public Guid Guid { get; set; }
        public long Number { get; set; }
        public string MessageText { get; set; }
        public DateTime? FirstDateUtc { get; set; }
        public DateTime? LastDateUtc { get; set; }
        public int Counter { get; set; }
        public bool Acknowledged { get; set; }
        public string Source { get; set; }
        public string AcknowledgedBy { get; set; }
        public DateTime? AcknowledgedDateUtc { get; set; }
        public int Priority { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDateUtc { get; set; }
        public string ChangedBy { get; set; }
        public DateTime ChangedDateUtc { get; set; }
        public Guid ProjectGuid { get; set; }
        public Guid? LocationGuid { get; set; }
        public Guid? DistributionPlanGuid { get; set; }
    }
}

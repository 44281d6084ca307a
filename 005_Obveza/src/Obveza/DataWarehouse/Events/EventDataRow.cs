using System;

namespace Obveza.DataWarehouse.Events
{
    /// <summary>
    /// One stored event: when, how urgent, its state, what happened to which item and why.
    /// </summary>
    public class EventDataRow
    {
        public DateTime TimeStamp { get; set; }
        public EventPriority Priority { get; set; }
        public EventStatus Status { get; set; }
        public EventVerb Verb { get; set; }
        public EventArea Activator { get; set; }
        public EventArea Item { get; set; }
        public EventCause Cause { get; set; }
        public EventItemIDFormat ItemIDFormat { get; set; }
        public int DeviceEventID { get; set; }
        public string Source { get; set; }
        public string ItemID { get; set; }
        public string Hints { get; set; }
        public string Value { get; set; }
    }
}

namespace Obveza.DataWarehouse.Events
{
    // The event codes are stored as int and passed through unchanged; no code names a member.

    public enum EventPriority
    {
    }

    public enum EventStatus
    {
    }

    public enum EventVerb
    {
    }

    public enum EventArea
    {
    }

    public enum EventCause
    {
    }

    public enum EventItemIDFormat
    {
    }
}

namespace Obveza.VisualEnergy4.Definitions.Logging
{
    // The event names that callers pass as the priority of a log entry. An error is logged with
    // priority 99, as most callers write it.

    public enum LogEventsEnum
    {
        General = 99
    }

    public enum LogEvent
    {
        ExceptionCatched = 99
    }

    public enum LogEntries
    {
        ProjectManagerException = 99
    }

    public enum VisualEnergyLogEvents
    {
        SqlLibraryError = 99
    }

    public enum ErrorCode
    {
        GENERAL_EXCEPTION = 99
    }

    public enum ApplicationEvent
    {
        GenericApplicationError = 99
    }

    public enum Events
    {
        StorageManager = 99
    }

    public enum LogEvents
    {
        Information = 1
    }

    public static class OandlEvents
    {
        public const int App_Exception = 99;
    }

    /// <summary>
    /// The kind of a project log entry, with the values of <see cref="System.Diagnostics.TraceEventType"/>.
    /// </summary>
    public enum LogScopes
    {
        Fatal = 1,
        Warning = 4,
        Start = 256
    }
}

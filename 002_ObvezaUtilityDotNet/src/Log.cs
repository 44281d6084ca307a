using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Obveza.Utility.Obis")]

namespace Obveza.Utility.DotNet
{
    /// <summary>
    /// Log entries of the libraries below the domain model (the OBIS catalogue), which cannot use
    /// the domain model's Log. Internal, so that it never clashes with that Log where a file
    /// imports both namespaces.
    /// </summary>
    internal static class Log
    {
        /// <summary>
        /// Writes the entry to the program's trace listeners, once per category.
        /// </summary>
        public static void LogEntry(int priority, string message, TraceEventType severity, string title, int eventId,
            IDictionary<string, object> extendedProperties, params string[] categories)
        {
            foreach (var category in categories)
            {
                Trace.WriteLine($"{severity} [{priority}] {eventId} {title}: {message}", category);
            }
        }
    }
}

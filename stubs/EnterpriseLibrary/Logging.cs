// Stands in for the Enterprise Library Logging Application Block
// (Microsoft.Practices.EnterpriseLibrary.Logging and .Logging.Filters): the members that 007's Log
// calls. Entries are appended to one file as consecutive <LogEntry> elements without a root or an
// XML declaration, the layout that 007's Log.ReadFromFile reads.
//
// The program's config names the file, the categories and the priority filter:
//
//   <configSections>
//     <section name="loggingConfiguration" type="System.Configuration.NameValueSectionHandler" />
//   </configSections>
//   <loggingConfiguration>
//     <add key="fileName" value="VisualEnergy4.log" />       (relative to the program's folder)
//     <add key="categories" value="General, DataAccess" />   (missing: every category)
//     <add key="minimumPriority" value="0" />                (missing: 0)
//     <add key="enabled" value="false" />                    (missing: true)
//   </loggingConfiguration>
//
// Without the section or its fileName nothing is logged.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using Microsoft.Practices.EnterpriseLibrary.Logging.Filters;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    public class LogEntry
    {
        public int EventId { get; set; }
        public int Priority { get; set; }
        public string Message { get; set; }
        public TraceEventType Severity { get; set; } = TraceEventType.Information;
        public Guid ActivityId { get; set; }
        public string Title { get; set; }
        public ICollection<string> Categories { get; } = new List<string>();
        public IDictionary<string, object> ExtendedProperties { get; set; }
    }

    public static class Logger
    {
        private static readonly object FileLock = new object();

        private static NameValueCollection Settings
        {
            get { return ConfigurationManager.GetSection("loggingConfiguration") as NameValueCollection; }
        }

        public static bool IsLoggingEnabled()
        {
            var settings = Settings;
            return settings != null && !string.IsNullOrEmpty(settings["fileName"])
                && !"false".Equals(settings["enabled"], StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The configured priority filter under its name "Priority"; null for any other name.
        /// </summary>
        public static PriorityFilter GetFilter(string name)
        {
            var settings = Settings;
            if (name != PriorityFilter.FilterName || settings == null)
                return null;
            return new PriorityFilter(settings["minimumPriority"] == null ? 0 : int.Parse(settings["minimumPriority"]));
        }

        /// <summary>
        /// Logging on, priority at least the minimum, and one of the entry's categories configured.
        /// </summary>
        public static bool ShouldLog(LogEntry entry)
        {
            if (!IsLoggingEnabled() || entry.Priority < GetFilter(PriorityFilter.FilterName).MinimumPriority)
                return false;
            var categories = Settings["categories"];
            return categories == null
                || categories.Split(',').Select(c => c.Trim()).Intersect(entry.Categories).Any();
        }

        /// <summary>
        /// Appends the entry to the configured file if ShouldLog lets it pass.
        /// </summary>
        public static void Write(LogEntry entry)
        {
            if (!ShouldLog(entry))
                return;
            var process = Process.GetCurrentProcess();
            var timestamp = DateTime.Now;
            var category = string.Join(", ", entry.Categories);
            var properties = entry.ExtendedProperties == null ? string.Empty
                : string.Join("; ", entry.ExtendedProperties.Select(p => p.Key + " - " + p.Value));

            var text = new StringBuilder();
            var writerSettings = new XmlWriterSettings { ConformanceLevel = ConformanceLevel.Fragment, Indent = true };
            using (var writer = XmlWriter.Create(text, writerSettings))
            {
                writer.WriteStartElement("LogEntry");
                writer.WriteElementString("Timestamp", timestamp.ToString("o"));
                writer.WriteElementString("Message", entry.Message ?? string.Empty);
                writer.WriteElementString("Category", category);
                writer.WriteElementString("Priority", entry.Priority.ToString());
                writer.WriteElementString("EventID", entry.EventId.ToString());
                writer.WriteElementString("Severity", entry.Severity.ToString());
                writer.WriteElementString("Title", entry.Title ?? string.Empty);
                writer.WriteElementString("ActivityId", entry.ActivityId.ToString());
                writer.WriteElementString("MachineName", Environment.MachineName);
                writer.WriteElementString("AppDomain", AppDomain.CurrentDomain.FriendlyName);
                writer.WriteElementString("ProcessID", process.Id.ToString());
                writer.WriteElementString("ProcessName", process.ProcessName);
                writer.WriteElementString("Win32ThreadID", Thread.CurrentThread.ManagedThreadId.ToString());
                writer.WriteElementString("ExtendedProperties", properties);
                writer.WriteElementString("FormattedMessage", string.Format("{0:o} {1} [{2}] {3}: {4}",
                    timestamp, entry.Severity, category, entry.Title, entry.Message));
                writer.WriteEndElement();
            }
            text.AppendLine();

            var fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Settings["fileName"]);
            lock (FileLock)
            {
                using (var stream = new FileStream(fileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                using (var streamWriter = new StreamWriter(stream, new UTF8Encoding(false)))
                {
                    streamWriter.Write(text.ToString());
                }
            }
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Filters
{
    /// <summary>
    /// Lets entries pass whose priority is at least the minimum.
    /// </summary>
    public class PriorityFilter
    {
        internal const string FilterName = "Priority";

        public PriorityFilter(int minimumPriority)
        {
            MinimumPriority = minimumPriority;
        }

        public int MinimumPriority { get; private set; }
    }
}

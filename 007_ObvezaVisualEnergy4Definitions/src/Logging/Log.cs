/*
 * Writes log entries through the Enterprise Library static Logger and reads a log file back into a
 * LogDataSet. Every LogEntry overload ends in one of two seven-argument versions: one takes
 * category names and the other takes LogCategories flags. The shorter overloads fill in an empty
 * title, null extended properties or a random event id from the shared Random, as each needs. The
 * writing versions build a LogEntry, let Logger.ShouldLog apply the configured filters and only
 * then call Logger.Write, catching and dropping any exception so logging cannot break the caller.
 * ReadFromFile wraps the file text in one root element, parses it, and turns each LogEntry element
 * into a Messages row with a running ID and a severity image path.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Xml;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.Filters;
using System.IO;

namespace Obveza.VisualEnergy4.Definitions.Logging
{
    public static class Log
    {
        #region Konstanten
        /// <summary>
        /// Shared by every overload that is not given an event id. Next(0, 100000) yields 0 to
        /// 99999, so two entries can get the same id.
        /// </summary>
        private static readonly Random Random = new Random();
        #endregion Konstanten

        #region Typen
        /// <summary>
        /// Priorities by name; an error is logged with 99, as most callers write it.
        /// </summary>
        public enum Level
        {
            Error = 99
        }

        /// <summary>
        /// Category names of entries that have no <see cref="LogCategories"/> flag.
        /// </summary>
        public static class Category
        {
            /// <summary>
            /// A one-element array, so it can be passed directly as the categories of the
            /// string-array overloads, e.g. LogEntry(1, msg, Category.Validator,
            /// TraceEventType.Warning).
            /// </summary>
            public static readonly string[] Validator = { "Validator" };
        }
        #endregion Typen

        #region Methoden
        /// <summary>
        /// Passes on Logger.IsLoggingEnabled without building an entry, so callers can test it
        /// before preparing a message.
        /// </summary>
        public static bool LogEnabled
        {
            get
            {
                return (Logger.IsLoggingEnabled());
            }
        }

        /// <summary>
        /// Looks up the filter registered under the name "Priority". When none exists or it is not
        /// a PriorityFilter the result is 0; a filter with minimum 50 gives 50.
        /// </summary>
        public static int MinimumPriority
        {
            get
            {
                var priorityFilter = Logger.GetFilter("Priority") as PriorityFilter;
                if (priorityFilter != null)
                {
                    return priorityFilter.MinimumPriority;
                }
                return 0;
            }
        }

        /// <summary>
        /// True when priority is at least MinimumPriority: with minimum 50, priority 99 gives true
        /// and priority 10 gives false. Only the priority filter is consulted, so an entry that
        /// passes here may still be dropped by ShouldLog for its category or severity.
        /// </summary>
        public static bool IsPriorityLogged(int priority)
        {
            return (Log.MinimumPriority <= priority);
        }

        /// <summary>
        /// Core overload for category names. An empty array logs nothing, and a null array throws
        /// inside the try and is swallowed, so it also logs nothing. Each call gets a new
        /// ActivityId, the names are added in array order, and the entry is written only if
        /// ShouldLog passes it.
        /// </summary>
        public static void LogEntry(int priority,
            string message,
            string[] categories,
            TraceEventType severity,
            string title,
            int eventId,
            Dictionary<string, object> extendedProperties)
        {
            // Everything below runs inside a catch-all, so a failing filter, a failing listener or
            // a bad argument ends the call silently instead of reaching the caller.
            try
            {
                if (categories.Length == 0)
                {
                    return;
                }
                LogEntry logentry = new LogEntry();

                logentry.EventId = eventId;
                logentry.Priority = priority;
                logentry.Message = message;
                logentry.Severity = severity;
                logentry.ActivityId = Guid.NewGuid();
                logentry.Title = title;
                // Cleared before filling so the entry carries only the names passed in.
                logentry.Categories.Clear();
                logentry.ExtendedProperties = extendedProperties;

                foreach (string category in categories)
                {
                    logentry.Categories.Add(category);
                }

                if (Logger.ShouldLog(logentry)) // this is a check for should log
                {
                    Logger.Write(logentry);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Passes null extended properties and keeps the caller's event id.
        /// </summary>
        public static void LogEntry(int priority,
            string message,
            string[] categories,
            TraceEventType severity,
            string title,
            int eventId)
        {
            LogEntry(priority,
                message,
                categories,
                severity,
                title,
                eventId,
                null);
        }

        /// <summary>
        /// Adds a random event id from the shared Random and no extended properties.
        /// </summary>
        public static void LogEntry(int priority,
            string message,
            string[] categories,
            TraceEventType severity,
            string title)
        {
            try
            {
                int eventId = Random.Next(0, 100000);

                LogEntry(priority,
                    message,
                    categories,
                    severity,
                    title,
                    eventId);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Adds a random event id but keeps the caller's extended properties.
        /// </summary>
        public static void LogEntry(int priority,
            string message,
            string[] categories,
            TraceEventType severity,
            string title,
            Dictionary<string, object> extendedProperties)
        {
            try
            {
                int eventId = Random.Next(0, 100000);

                LogEntry(priority,
                    message,
                    categories,
                    severity,
                    title,
                    eventId,
                    extendedProperties);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Uses an empty title and a random event id.
        /// </summary>
        public static void LogEntry(int priority,
            string message,
            string[] categories,
            TraceEventType severity)
        {
            try
            {
                int eventId = Random.Next(0, 100000);

                LogEntry(priority,
                    message,
                    categories,
                    severity,
                    "",
                    eventId);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Core overload for LogCategories flags. None logs nothing, and each of the six checked
        /// flags that is set adds its name in a fixed order, so Trace | DataAccess gives
        /// "DataAccess", "Trace". A value with none of these six bits set still reaches ShouldLog,
        /// with an empty category list.
        /// </summary>
        public static void LogEntry(int priority,
            string message,
            LogCategories categories,
            TraceEventType severity,
            string title,
            int eventId,
            Dictionary<string, object> extendedProperties)
        {
            try
            {
                if (categories == LogCategories.None)
                {
                    return;
                }
                LogEntry logentry = new LogEntry();

                logentry.EventId = eventId;
                logentry.Priority = priority;
                logentry.Message = message;
                logentry.Severity = severity;
                logentry.ActivityId = Guid.NewGuid();
                logentry.Title = title;
                logentry.Categories.Clear();
                logentry.ExtendedProperties = extendedProperties;
                // A non-zero result of the AND means the bit is set. Each test is independent, so
                // one value can add several names.
                if ((categories & LogCategories.AutomationService) > 0) // add category
                {
                    logentry.Categories.Add("AutomationService");
                }
                if ((categories & LogCategories.CommunicationService) > 0) // add category
                {
                    logentry.Categories.Add("CommunicationService");
                }
                if ((categories & LogCategories.DataAccess) > 0) // add category
                {
                    logentry.Categories.Add("DataAccess");
                }
                if ((categories & LogCategories.General) > 0) // add category
                {
                    logentry.Categories.Add("General");
                }
                if ((categories & LogCategories.Trace) > 0) // add category
                {
                    logentry.Categories.Add("Trace");
                }
                if ((categories & LogCategories.Troubleshooting) > 0) // add category
                {
                    logentry.Categories.Add("Troubleshooting");
                }

                if (Logger.ShouldLog(logentry)) // check against filter as to whether this should be allowed in by category/priority/severity
                {
                    Logger.Write(logentry);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Repeats the None check of the core overload and passes null extended properties.
        /// </summary>
        public static void LogEntry(int priority,
            string message,
            LogCategories categories,
            TraceEventType severity,
            string title,
            int eventId)
        {
            try
            {
                if (categories == LogCategories.None)
                {
                    return;
                }
                LogEntry(priority,
                    message,
                    categories,
                    severity,
                    title,
                    eventId,
                    null);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Random event id and no extended properties.
        /// </summary>
        public static void LogEntry(int priority,
            string message,
            LogCategories categories,
            TraceEventType severity,
            string title)
        {
            try
            {
                int eventId = Random.Next(0, 100000);

                LogEntry(priority,
                    message,
                    categories,
                    severity,
                    title,
                    eventId);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Random event id, with the caller's extended properties kept.
        /// </summary>
        public static void LogEntry(int priority,
            string message,
            LogCategories categories,
            TraceEventType severity,
            string title,
            Dictionary<string, object> extendedProperties)
        {
            try
            {
                int eventId = Random.Next(0, 100000);

                LogEntry(priority,
                    message,
                    categories,
                    severity,
                    title,
                    eventId,
                    extendedProperties);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Logs an information entry.
        /// </summary>
        public static void LogEntry(int priority,
            string message,
            LogCategories categories)
        {
            // Goes through the four-argument overload below, so the entry also gets an empty title
            // and a random event id.
            LogEntry(priority, message, categories, TraceEventType.Information);
        }

        /// <summary>
        /// Empty title and random event id, then on to the six-argument overload, which adds null
        /// extended properties.
        /// </summary>
        public static void LogEntry(int priority,
            string message,
            LogCategories categories,
            TraceEventType severity)
        {
            try
            {
                int eventId = Random.Next(0, 100000);

                LogEntry(priority,
                    message,
                    categories,
                    severity,
                    "",
                    eventId);
            }
            catch
            {
            }
        }

        #region Logging Reader
        /// <summary>
        /// Reads a file of LogEntry XML elements that has no single root and returns one Messages
        /// row per element. The file is read whole into memory. File errors, malformed XML and
        /// unparsable numbers or dates are not caught and reach the caller. An empty file gives a
        /// LogDataSet with no rows.
        /// </summary>
        public static LogDataSet ReadFromFile(string filename)
        {
            LogDataSet logData = new LogDataSet();
            {
                // Row IDs are assigned 1, 2, 3 and so on in document order, not taken from the
                // file.
                int id = 1;

                // The file text lands between these tags, so it may hold several top-level
                // elements. It must not carry its own XML declaration, which would be invalid
                // inside the root.
                StringBuilder stringBuilder = new StringBuilder("<?xml version='1.0' encoding='utf-8'?>");
                stringBuilder.Append("<LogBook>");

                FileStream fileStream = null;
                StreamReader streamReader = null;
                try
                {
                    // FileShare.ReadWrite lets the file be read while another process still has it
                    // open for writing.
                    fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    streamReader = new StreamReader(fileStream);

                    stringBuilder.Append(streamReader.ReadToEnd());
                }
                finally
                {
                    // Runs in finally so both handles are released even when reading fails; the
                    // reader is disposed first.
                    if (streamReader != null)
                    {
                        streamReader.Dispose();
                    }
                    if (fileStream != null)
                    {
                        fileStream.Dispose();
                    }
                }

                stringBuilder.Append("</LogBook>");

                XmlDocument document = new XmlDocument();
                document.LoadXml(stringBuilder.ToString());
                if (document.DocumentElement != null)
                {
                    // The // axis finds LogEntry elements at any depth, so a LogEntry nested
                    // inside another would also become a row.
                    var xmlNodeList = document.DocumentElement.SelectNodes("//LogEntry");
                    if (xmlNodeList != null)
                    {
                        foreach (XmlNode xmlNode in xmlNodeList)
                        {
                            // Each Read helper returns a default when its child element is
                            // missing: an empty string, -1 for the ids, or DateTime.MinValue for
                            // the time stamp.
                            LogDataSet.MessagesRow row = logData.Messages.NewMessagesRow();
                            row.AppDomain = ReadAppDomain(xmlNode);
                            row.Category = ReadCategory(xmlNode);
                            row.EventId = ReadEventId(xmlNode);
                            row.ExtendedProperties = ReadExtendedProperties(xmlNode);
                            row.FormattedMessage = ReadFormattedMessage(xmlNode);
                            row.ID = id;
                            row.MachineName = ReadMachineName(xmlNode);
                            row.Message = ReadMessage(xmlNode);
                            row.Priority = ReadPriority(xmlNode);
                            row.ProcessId = ReadProcessId(xmlNode);
                            row.ProcessName = ReadProcessName(xmlNode);
                            row.Severity = ReadServerity(xmlNode);
                            row.TimeStamp = ReadTimeStamp(xmlNode);
                            row.Win32ThreadId = ReadWin32ThreadId(xmlNode);
                            row.Title = ReadTitle(xmlNode);

                            // Matches the severity text exactly and case-sensitively. "Critical"
                            // gets error.bmp, while "Information", "Verbose", an empty string or
                            // lower-case "warning" all fall to information.bmp.
                            switch (row.Severity)
                            {
                                case "Warning":
                                    {
                                        row.SeverityImageUrl = "Images/warning.bmp";
                                        break;
                                    }
                                case "Error":
                                case "Critical":
                                    {
                                        row.SeverityImageUrl = "Images/error.bmp";
                                        break;
                                    }
                                case "Stop":
                                    {
                                        row.SeverityImageUrl = "Images/stop.bmp";
                                        break;
                                    }
                                case "Start":
                                    {
                                        row.SeverityImageUrl = "Images/start.bmp";
                                        break;
                                    }
                                case "Resume":
                                    {
                                        row.SeverityImageUrl = "Images/continue.bmp";
                                        break;
                                    }
                                case "Suspend":
                                    {
                                        row.SeverityImageUrl = "Images/pause.bmp";
                                        break;
                                    }
                                default:
                                    {
                                        row.SeverityImageUrl = "Images/information.bmp";
                                        break;
                                    }
                            }
                            logData.Messages.AddMessagesRow(row);
                            // Incremented only after a row is added, so the IDs have no gaps.
                            ++id;
                        }
                    }
                }
            }
            return logData;
        }

        /// <summary>
        /// Like the other Read helpers, SelectSingleNode with a bare name looks only at direct
        /// children and takes the first match; InnerText joins all text below it.
        /// </summary>
        private static string ReadAppDomain(XmlNode parent)
        {
            var xmlNode = parent.SelectSingleNode("AppDomain");
            if (xmlNode != null)
            {
                return xmlNode.InnerText;
            }
            return String.Empty;
        }

        private static string ReadCategory(XmlNode parent)
        {
            var xmlNode = parent.SelectSingleNode("Category");
            if (xmlNode != null)
            {
                return xmlNode.InnerText;
            }
            return String.Empty;
        }

        /// <summary>
        /// A missing EventID gives -1. A present but non-numeric one throws FormatException from
        /// Int32.Parse, which ends the whole read.
        /// </summary>
        private static int ReadEventId(XmlNode parent)
        {
            var xmlNode = parent.SelectSingleNode("EventID");
            if (xmlNode != null)
            {
                return Int32.Parse(xmlNode.InnerText);
            }
            return -1;
        }

        private static string ReadExtendedProperties(XmlNode parent)
        {
            var xmlNode = parent.SelectSingleNode("ExtendedProperties");
            if (xmlNode != null)
            {
                return xmlNode.InnerText;
            }
            return String.Empty;
        }

        private static string ReadFormattedMessage(XmlNode parent)
        {
            var xmlNode = parent.SelectSingleNode("FormattedMessage");
            if (xmlNode != null)
            {
                return xmlNode.InnerText;
            }
            return String.Empty;
        }

        private static string ReadMachineName(XmlNode parent)
        {
            var xmlNode = parent.SelectSingleNode("MachineName");
            if (xmlNode != null)
            {
                return xmlNode.InnerText;
            }
            return String.Empty;
        }

        private static string ReadMessage(XmlNode parent)
        {
            var xmlNode = parent.SelectSingleNode("Message");
            if (xmlNode != null)
            {
                return xmlNode.InnerText;
            }
            return String.Empty;
        }

        /// <summary>
        /// Returned as text, so the priority keeps whatever form the file has rather than being
        /// parsed.
        /// </summary>
        private static string ReadPriority(XmlNode parent)
        {
            var xmlNode = parent.SelectSingleNode("Priority");
            if (xmlNode != null)
            {
                return xmlNode.InnerText;
            }
            return String.Empty;
        }

        /// <summary>
        /// Same as ReadEventId: -1 when missing, an exception when not a number.
        /// </summary>
        private static int ReadProcessId(XmlNode parent)
        {
            var xmlNode = parent.SelectSingleNode("ProcessID");
            if (xmlNode != null)
            {
                return Int32.Parse(xmlNode.InnerText);
            }
            return -1;
        }

        private static string ReadProcessName(XmlNode parent)
        {
            var xmlNode = parent.SelectSingleNode("ProcessName");
            if (xmlNode != null)
            {
                return xmlNode.InnerText;
            }
            return String.Empty;
        }

        private static string ReadServerity(XmlNode parent)
        {
            var xmlNode = parent.SelectSingleNode("Severity");
            if (xmlNode != null)
            {
                return xmlNode.InnerText;
            }
            return String.Empty;
        }

        /// <summary>
        /// DateTime.Parse uses the current culture, so the same text can parse differently, or
        /// fail, under other culture settings. A missing element gives DateTime.MinValue.
        /// </summary>
        private static DateTime ReadTimeStamp(XmlNode parent)
        {
            var xmlNode = parent.SelectSingleNode("Timestamp");
            if (xmlNode != null)
            {
                return DateTime.Parse(xmlNode.InnerText);
            }
            return DateTime.MinValue;
        }

        private static string ReadTitle(XmlNode parent)
        {
            var xmlNode = parent.SelectSingleNode("Title");
            if (xmlNode != null)
            {
                return xmlNode.InnerText;
            }
            return String.Empty;
        }

        /// <summary>
        /// -1 when missing, an exception when not an integer.
        /// </summary>
        private static int ReadWin32ThreadId(XmlNode parent)
        {
            var xmlNode = parent.SelectSingleNode("Win32ThreadID");
            if (xmlNode != null)
            {
                return Int32.Parse(xmlNode.InnerText);
            }
            return -1;
        }
        #endregion Logging Reader
        #endregion Methoden
    }
}

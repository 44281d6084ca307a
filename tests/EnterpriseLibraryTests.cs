using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Obveza.VisualEnergy4.Definitions.Logging;
using Xunit;

namespace Obveza.Tests
{
    /// <summary>
    /// 007's Log through the Enterprise Library stand-in (stubs/EnterpriseLibrary): entries written
    /// by Log and read back by its ReadFromFile.
    /// </summary>
    [Collection("Program database")]
    public class EnterpriseLibraryTests
    {
        #region Logging

        // tests/App.config names the file, the categories General and Trace, and minimum priority 1.
        private static readonly string LogFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EnterpriseLibraryTests.log");

        /// <summary>
        /// Under the test host, System.Web's first use (the membership tests) puts in a config system
        /// that reads machine.config only, no longer this assembly's App.config (a program of its own
        /// keeps its config). Makes that happen now, then puts the client config system back.
        /// </summary>
        internal static void UseAppConfig()
        {
            System.Web.Configuration.WebConfigurationManager.GetSection("system.web/machineKey");
            if (ConfigurationManager.GetSection("loggingConfiguration") != null)
                return;
            Type manager = typeof(ConfigurationManager);
            object client = Activator.CreateInstance(manager.Assembly.GetType("System.Configuration.ClientConfigurationSystem"), true);
            manager.GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, client);
        }

        private static List<LogDataSet.MessagesRow> ReadLog()
        {
            return Log.ReadFromFile(LogFile).Messages.Rows.Cast<LogDataSet.MessagesRow>().ToList();
        }

        [Fact]
        public void EntriesOfLogAreReadBackByReadFromFile()
        {
            UseAppConfig();
            File.Delete(LogFile);
            var properties = new Dictionary<string, object> { { "Project", 7 } };
            Log.LogEntry(2, "Zähler <3> & mehr", LogCategories.General | LogCategories.Trace | LogCategories.DataAccess, TraceEventType.Warning, "Import", 4711, properties);
            Log.LogEntry(1, "zweite", new[] { "Trace" }, TraceEventType.Critical, "Export", 4712);

            List<LogDataSet.MessagesRow> messages = ReadLog();
            Assert.Equal(2, messages.Count);
            LogDataSet.MessagesRow row = messages[0];
            Assert.Equal(1, row.ID);
            Assert.Equal("Zähler <3> & mehr", row.Message);
            Assert.Equal("DataAccess, General, Trace", row.Category);
            Assert.Equal("2", row.Priority);
            Assert.Equal(4711, row.EventId);
            Assert.Equal("Warning", row.Severity);
            Assert.Equal("Images/warning.bmp", row.SeverityImageUrl);
            Assert.Equal("Import", row.Title);
            Assert.Equal("Project - 7", row.ExtendedProperties);
            Assert.Equal(Process.GetCurrentProcess().Id, row.ProcessId);
            Assert.InRange(row.TimeStamp, DateTime.Now.AddMinutes(-1), DateTime.Now);
            Assert.Equal(new object[] { 2, "Trace", "Images/error.bmp" }, new object[] { messages[1].ID, messages[1].Category, messages[1].SeverityImageUrl });
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.Xml;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Security;
using Xunit;

namespace Obveza.Tests
{
    /// <summary>
    /// The Enterprise Library stand-in (stubs/EnterpriseLibrary): rules as SecurityManager writes
    /// them, and log entries in the layout that 007's Log.ReadFromFile reads.
    /// </summary>
    public class EnterpriseLibraryTests
    {
        #region Security

        private static bool Authorize(string rule, string user, params string[] roles)
        {
            var rules = new Dictionary<string, IAuthorizationRule> { { "Rule1", new AuthorizationRule("Rule1", rule) } };
            return new AuthorizationRuleProvider(rules).Authorize(new GenericPrincipal(new GenericIdentity(user), roles), "Rule1");
        }

        [Theory]
        [InlineData("I:\"anna\" OR R:\"Energy Data Reader\"", "Anna", "", true)]
        [InlineData("I:\"anna\" OR R:\"Energy Data Reader\"", "bert", "Energy Data Reader", true)]
        [InlineData("I:\"anna\" OR R:\"Energy Data Reader\"", "carl", "Energy Data", false)]
        [InlineData("(R:SysAdmin OR R:ProjectManager)", "dora", "ProjectManager", true)]
        [InlineData("(R:SysAdmin OR R:ProjectManager)", "SysAdmin", "", false)]
        public void RuleGrantsByIdentityOrRoleAndDeniesOthers(string rule, string user, string role, bool granted)
        {
            Assert.Equal(granted, Authorize(rule, user, role));
        }

        [Theory]
        [InlineData("R:\"open")]
        [InlineData("(R:a OR R:b")]
        [InlineData("R:a AND R:b")]
        [InlineData("X:a")]
        [InlineData("R:a OR")]
        public void BrokenRuleThrowsEvenWhenAnEarlierTermGrants(string rule)
        {
            Assert.Throws<FormatException>(() => Authorize(rule, "eva", "a"));
        }

        #endregion

        #region Logging

        // tests/App.config names the file, the categories General and Trace, and minimum priority 1.
        private static readonly string LogFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EnterpriseLibraryTests.log");

        private static LogEntry Entry(int priority, string category, string message)
        {
            var entry = new LogEntry { Priority = priority, Message = message, EventId = 4711, Severity = TraceEventType.Warning, Title = "Import" };
            entry.Categories.Add(category);
            return entry;
        }

        /// <summary>
        /// The file wrapped and parsed as Log.ReadFromFile does (007 is not in the build yet).
        /// </summary>
        private static XmlNodeList ReadLogEntries()
        {
            var document = new XmlDocument();
            document.LoadXml("<?xml version='1.0' encoding='utf-8'?><LogBook>" + File.ReadAllText(LogFile) + "</LogBook>");
            return document.DocumentElement.SelectNodes("//LogEntry");
        }

        [Fact]
        public void EntryIsWrittenInTheLayoutLogReadFromFileReads()
        {
            File.Delete(LogFile);
            var entry = Entry(2, "General", "Zähler <3> & mehr");
            entry.Categories.Add("Trace");
            entry.ExtendedProperties = new Dictionary<string, object> { { "Project", 7 } };
            Logger.Write(entry);
            Logger.Write(entry);

            var entries = ReadLogEntries();
            Assert.Equal(2, entries.Count);
            var node = entries[1];
            Assert.Equal("Zähler <3> & mehr", node.SelectSingleNode("Message").InnerText);
            Assert.Equal("General, Trace", node.SelectSingleNode("Category").InnerText);
            Assert.Equal("2", node.SelectSingleNode("Priority").InnerText);
            Assert.Equal(4711, int.Parse(node.SelectSingleNode("EventID").InnerText));
            Assert.Equal("Warning", node.SelectSingleNode("Severity").InnerText);
            Assert.Equal("Import", node.SelectSingleNode("Title").InnerText);
            Assert.Equal("Project - 7", node.SelectSingleNode("ExtendedProperties").InnerText);
            Assert.Equal(Process.GetCurrentProcess().Id, int.Parse(node.SelectSingleNode("ProcessID").InnerText));
            int.Parse(node.SelectSingleNode("Win32ThreadID").InnerText);
            Assert.InRange(DateTime.Parse(node.SelectSingleNode("Timestamp").InnerText), DateTime.Now.AddMinutes(-1), DateTime.Now);
        }

        [Fact]
        public void FilterTurnsAwayLowPrioritiesAndUnnamedCategories()
        {
            File.Delete(LogFile);
            Assert.True(Logger.IsLoggingEnabled());
            Assert.Equal(1, Logger.GetFilter("Priority").MinimumPriority);
            Assert.Null(Logger.GetFilter("Category"));

            var entries = new[] { Entry(0, "General", "too low"), Entry(5, "Database", "not named"), Entry(1, "Trace", "kept") };
            foreach (var entry in entries)
            {
                Logger.Write(entry);
            }

            Assert.Equal(new[] { false, false, true }, Array.ConvertAll(entries, Logger.ShouldLog));
            Assert.Equal("kept", ReadLogEntries()[0].SelectSingleNode("Message").InnerText);
            Assert.Single(ReadLogEntries());
        }

        #endregion
    }
}

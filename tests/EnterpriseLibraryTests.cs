using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Microsoft.Practices.EnterpriseLibrary.Security;
using Obveza.VisualEnergy4.Definitions.Logging;
using StandIn.SqlServer;
using Xunit;

namespace Obveza.Tests
{
    /// <summary>
    /// The Enterprise Library stand-in (stubs/EnterpriseLibrary): rules as SecurityManager writes
    /// them, log entries written by 007's Log and read back by its ReadFromFile, and the data calls
    /// in 005's forms against the database server stand-in.
    /// </summary>
    [Collection("Program database")]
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

        [Fact]
        public void FilterTurnsAwayLowPrioritiesAndUnnamedOrNoCategories()
        {
            UseAppConfig();
            File.Delete(LogFile);
            Assert.True(Log.LogEnabled);
            Assert.Equal(1, Log.MinimumPriority);
            Assert.False(Log.IsPriorityLogged(0));

            Log.LogEntry(0, "too low", LogCategories.General, TraceEventType.Information);
            Log.LogEntry(5, "not named", new[] { "Database" }, TraceEventType.Information);
            Log.LogEntry(5, "no category", new string[0], TraceEventType.Information);
            Log.LogEntry(5, "null categories", (string[])null, TraceEventType.Information);
            Log.LogEntry(5, "none", LogCategories.None, TraceEventType.Information);
            Log.LogEntry(1, "kept", LogCategories.Trace, TraceEventType.Information);

            Assert.Equal(new[] { "kept" }, ReadLog().Select(m => m.Message));
        }

        #endregion

        #region Data

        /// <summary>
        /// Runs the test against a stand-in started for it, given the connection string.
        /// </summary>
        private static void WithStandIn(Action<string> test)
        {
            string folder = Path.Combine(Path.GetTempPath(), "entlib-" + Guid.NewGuid().ToString("N"));
            try
            {
                using (var server = new SqlServerStandIn(0, folder, "ve4", "secret"))
                    test("Data Source=127.0.0.1," + server.Port + ";Initial Catalog=VE4;User ID=ve4;Password=secret");
            }
            finally
            {
                SqlConnection.ClearAllPools();
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ProcedureTakesInAndOutParametersAndItsReaderLetsOtherCommandsRun()
        {
            WithStandIn(connectionString =>
            {
                UseAppConfig();
                string program = ConfigurationManager.ConnectionStrings["VE4"].ConnectionString;
                SqlServerTests.PointAt("VE4", connectionString);
                Database db = DatabaseFactory.CreateDatabase("VE4");
                SqlServerTests.PointAt("VE4", program);
                var id = Guid.NewGuid();
                using (DbCommand command = db.GetStoredProcCommand("symbollib_PaintObjects_Update"))
                {
                    db.AddInParameter(command, "ID", DbType.Guid, id);
                    db.AddInParameter(command, "Name", DbType.String, "Zähler");
                    db.AddInParameter(command, "Parent", DbType.Guid);
                    db.AddInParameter(command, "@ObisGroupA", DbType.Byte, (byte)1);
                    db.ExecuteNonQuery(command);
                }
                foreach (var probe in new[] { id, Guid.NewGuid() })
                    using (DbCommand command = db.GetStoredProcCommand("symbollib_PaintObjects_Exists"))
                    {
                        db.AddInParameter(command, "ID", DbType.Guid, probe);
                        db.AddOutParameter(command, "paintObjectExists", DbType.Boolean, 0);
                        db.ExecuteNonQuery(command);
                        Assert.Equal(probe == id, (bool)db.GetParameterValue(command, "paintObjectExists"));
                    }
                using (DbCommand command = db.GetStoredProcCommand("symbollib_PaintObjects_Get"))
                {
                    db.AddInParameter(command, "ID", DbType.Guid, id);
                    using (IDataReader reader = db.ExecuteReader(command))
                    {
                        Assert.True(reader.Read());
                        Assert.Equal(id, db.ExecuteScalar(db.GetStoredProcCommand("symbollib_PaintObjects_GetAll")));
                        Assert.Equal("Zähler", reader["Name"]);
                        Assert.True(reader.IsDBNull(reader.GetOrdinal("Parent")));
                        Assert.False(reader.Read());
                    }
                }
            });
        }

        [Fact]
        public void TransactionRolledBackKeepsTheRowsAndCommittedDeletesThem()
        {
            WithStandIn(connectionString =>
            {
                var db = new SqlDatabase(connectionString);
                var type = Guid.NewGuid();
                using (DbCommand command = db.GetStoredProcCommand("symbollib_ObjectData_Defaults_Update"))
                {
                    db.AddInParameter(command, "ID", DbType.Guid, Guid.NewGuid());
                    db.AddInParameter(command, "ObjectDataTypeID", DbType.Guid, type);
                    db.AddInParameter(command, "Hersteller", DbType.String, "OBVEZA");
                    db.ExecuteNonQuery(command);
                }
                foreach (bool commit in new[] { false, true })
                {
                    using (DbConnection connection = db.CreateConnection())
                    {
                        connection.Open();
                        DbTransaction transaction = connection.BeginTransaction();
                        using (DbCommand command = db.GetStoredProcCommand("symbollib_ObjectData_Defaults_DeleteByObjectDataTypeID"))
                        {
                            db.AddInParameter(command, "ObjectDataTypeID", DbType.Guid, type);
                            db.ExecuteNonQuery(command, transaction);
                        }
                        if (commit)
                            transaction.Commit();
                        else
                            transaction.Rollback();
                    }
                    using (DbCommand command = db.GetStoredProcCommand("symbollib_ObjectData_Defaults_GetByObjectDataType"))
                    {
                        db.AddInParameter(command, "ObjectDataTypeID", DbType.Guid, type);
                        DataRowCollection rows = db.ExecuteDataSet(command).Tables["Table"].Rows;
                        Assert.Equal(commit ? 0 : 1, rows.Count);
                        if (!commit)
                            Assert.Equal("OBVEZA", rows[0]["Hersteller"]);
                    }
                }
            });
        }

        #endregion
    }
}

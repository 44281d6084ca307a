using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Web.Security;
using StandIn.SqlServer;
using Xunit;

namespace Obveza.Tests
{
    /// <summary>A database stand-in of a test's own, on a free port with a fresh data folder.</summary>
    sealed class OwnDatabase : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "sqlsrv-" + Guid.NewGuid().ToString("N"));
        private readonly SqlServerStandIn server;

        public OwnDatabase()
        {
            server = new SqlServerStandIn(0, folder, "ve4", "secret");
        }

        public string ConnectionString
        {
            get { return "Data Source=127.0.0.1," + server.Port + ";Initial Catalog=VE4;User ID=ve4;Password=secret"; }
        }

        public void Dispose()
        {
            server.Dispose();
            SqlConnection.ClearAllPools();
            Directory.Delete(folder, true);
        }
    }

    /// <summary>
    /// The database server stand-in, started in-process on a free port and reached through Mono's
    /// System.Data.SqlClient as the data layer reaches it.
    /// </summary>
    [Collection("LocalSqlServer")]
    public class SqlServerTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "sqlsrv-" + Guid.NewGuid().ToString("N"));
        private SqlServerStandIn server;

        public SqlServerTests()
        {
            server = new SqlServerStandIn(0, folder, "ve4", "secret");
        }

        public void Dispose()
        {
            server.Dispose();
            SqlConnection.ClearAllPools();
            Directory.Delete(folder, true);
        }

        private string ConnectionString(string catalog = "VE4", string password = "secret")
        {
            return "Data Source=127.0.0.1," + server.Port + ";Initial Catalog=" + catalog + ";User ID=ve4;Password=" + password;
        }

        private SqlCommand Procedure(SqlConnection connection, string name, params object[] parameters)
        {
            var cmd = new SqlCommand(name, connection) { CommandType = CommandType.StoredProcedure };
            for (int i = 0; i < parameters.Length; i += 2)
                cmd.Parameters.AddWithValue((string)parameters[i], parameters[i + 1] ?? DBNull.Value);
            return cmd;
        }

        private object Exec(string name, params object[] parameters)
        {
            using (var connection = new SqlConnection(ConnectionString()))
            {
                connection.Open();
                return Procedure(connection, name, parameters).ExecuteScalar();
            }
        }

        [Fact]
        public void VersionCheckReadsTheSeededVersion()
        {
            using (var connection = new SqlConnection(ConnectionString()))
            {
                connection.Open();
                using (var reader = Procedure(connection, "system_VersionInfo_GetAll").ExecuteReader())
                {
                    Assert.True(reader.Read());
                    Assert.Equal(2, (int)reader["Version"]);
                    Assert.Equal(153, (int)reader["Revision"]);
                }
            }
        }

        [Fact]
        public void StoredProcedureRoundTripOutlivesARestart()
        {
            var id = Guid.NewGuid();
            Exec("symbollib_Folders_Update", "ID", id, "Name", "Zähler", "Parent", null, "ObjectType", "Symbol");
            server.Dispose();
            SqlConnection.ClearAllPools();
            server = new SqlServerStandIn(0, folder, "ve4", "secret");
            using (var connection = new SqlConnection(ConnectionString()))
            {
                connection.Open();
                using (var reader = Procedure(connection, "symbollib_Folders_GetRootFolders", "FolderType", "Symbol").ExecuteReader())
                {
                    Assert.True(reader.Read());
                    Assert.Equal(id, (Guid)reader["ID"]);
                    Assert.Equal("Zähler", reader["Name"]);
                    Assert.True(reader.IsDBNull(reader.GetOrdinal("Parent")));
                    Assert.False(reader.Read());
                }
            }
        }

        [Fact]
        public void ExistsAnswersInItsOutputParameter()
        {
            var id = Guid.NewGuid();
            Exec("symbollib_Symbols_Update", "ID", id, "Name", "S", "ObisGroupA", (byte)1);
            using (var connection = new SqlConnection(ConnectionString()))
            {
                connection.Open();
                foreach (var probe in new[] { id, Guid.NewGuid() })
                {
                    var cmd = Procedure(connection, "symbollib_Symbols_Exists", "ID", probe);
                    var output = cmd.Parameters.Add("symbolExists", SqlDbType.Bit);
                    output.Direction = ParameterDirection.Output;
                    cmd.ExecuteNonQuery();
                    Assert.Equal(probe == id, (bool)output.Value);
                }
            }
        }

        [Fact]
        public void RollbackUndoesTheDeleteOfAReferencedDefaultFails()
        {
            var unused = Guid.NewGuid();
            var used = Guid.NewGuid();
            Exec("symbollib_ObjectData_Defaults_Update", "ID", unused, "ObjectDataTypeID", Guid.NewGuid(), "Zählernummer", "4711");
            Exec("symbollib_ObjectData_Defaults_Update", "ID", used, "ObjectDataTypeID", Guid.NewGuid());
            using (var connection = new SqlConnection(ConnectionString()))
            {
                connection.Open();
                Procedure(connection, "project_ObjectData_Update", "ID", Guid.NewGuid(), "ObjectDataDefaultID", used).ExecuteNonQuery();
                using (var tx = connection.BeginTransaction())
                {
                    var delete = Procedure(connection, "symbollib_ObjectData_Defaults_Delete", "ID", unused);
                    delete.Transaction = tx;
                    delete.ExecuteNonQuery();
                    delete.Parameters["ID"].Value = used;
                    Assert.Equal(547, Assert.Throws<SqlException>(() => delete.ExecuteNonQuery()).Number);
                    tx.Rollback();
                }
                using (var reader = Procedure(connection, "symbollib_ObjectData_Defaults_Get", "ID", unused).ExecuteReader())
                {
                    Assert.True(reader.Read());
                    Assert.Equal("4711", reader["Zählernummer"]);
                }
                using (var tx = connection.BeginTransaction())
                {
                    var delete = Procedure(connection, "symbollib_ObjectData_Defaults_Delete", "ID", unused);
                    delete.Transaction = tx;
                    delete.ExecuteNonQuery();
                    tx.Commit();
                }
            }
            Assert.Null(Exec("symbollib_ObjectData_Defaults_Get", "ID", unused));
        }

        [Fact]
        public void UnknownProcedureAndWrongLoginFailAsOnSqlServer()
        {
            Assert.Equal(2812, Assert.Throws<SqlException>(() => Exec("symbollib_Nothing_GetAll")).Number);
            using (var connection = new SqlConnection(ConnectionString()))
            {
                connection.Open();
                var text = new SqlCommand("SELECT * FROM symbollib_Folders WHERE ID = @id", connection);
                text.Parameters.AddWithValue("id", Guid.NewGuid());
                Assert.Equal(102, Assert.Throws<SqlException>(() => text.ExecuteReader()).Number);
            }
            using (var connection = new SqlConnection(ConnectionString(password: "wrong")))
                Assert.Equal(18456, Assert.Throws<SqlException>(() => connection.Open()).Number);
        }
    
        /// <summary>
        /// Sets a connection string of the config (read-only once loaded) to the given one.
        /// </summary>
        internal static void PointAt(string name, string connectionString)
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[name];
            typeof(ConfigurationElement).GetField("readOnly", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(settings, false);
            settings.ConnectionString = connectionString;
        }

        /// <summary>
        /// A provider as the program's config names it, on the LocalSqlServer connection string (which
        /// Mono's machine.config defines read-only) pointed at this test's stand-in.
        /// </summary>
        private T Provider<T>(T provider) where T : System.Configuration.Provider.ProviderBase
        {
            PointAt("LocalSqlServer", ConnectionString("LocalSqlServer"));
            provider.Initialize("SqlProvider", new NameValueCollection
            {
                { "connectionStringName", "LocalSqlServer" }, { "applicationName", "Obveza.VisualEnergy4.Application" },
                { "passwordFormat", "Hashed" }, { "minRequiredPasswordLength", "3" }, { "minRequiredNonalphanumericCharacters", "0" },
                { "requiresQuestionAndAnswer", "false" }, { "requiresUniqueEmail", "false" }, { "enablePasswordReset", "true" },
            });
            return provider;
        }

        [Fact]
        public void LoginChecksThePasswordAndTheRolesOfAStoredUser()
        {
            var membership = Provider(new SqlMembershipProvider());
            var roles = Provider(new SqlRoleProvider());
            MembershipCreateStatus status;
            membership.CreateUser("OBVEZA Support", "geheim", null, null, null, true, null, out status);
            Assert.Equal(MembershipCreateStatus.Success, status);
            membership.CreateUser("obveza support", "anders", null, null, null, true, null, out status);
            Assert.Equal(MembershipCreateStatus.DuplicateUserName, status);
            roles.CreateRole("SysAdmin");
            roles.CreateRole("ProjectManager");
            roles.AddUsersToRoles(new[] { "OBVEZA Support" }, new[] { "SysAdmin" });

            Assert.True(membership.ValidateUser("OBVEZA Support", "geheim"));
            Assert.False(membership.ValidateUser("OBVEZA Support", "falsch"));
            Assert.False(membership.ValidateUser("Niemand", "geheim"));
            Assert.Equal(new[] { "SysAdmin" }, roles.GetRolesForUser("OBVEZA Support"));
            Assert.True(roles.IsUserInRole("OBVEZA Support", "SysAdmin"));
            Assert.False(roles.IsUserInRole("OBVEZA Support", "ProjectManager"));
            Assert.Throws<System.Configuration.Provider.ProviderException>(() => roles.AddUsersToRoles(new[] { "OBVEZA Support" }, new[] { "SysAdmin" }));
        }

        [Fact]
        public void UserAdministrationUpdatesChangesPasswordsAndDeletes()
        {
            var membership = Provider(new SqlMembershipProvider());
            var roles = Provider(new SqlRoleProvider());
            MembershipCreateStatus status;
            membership.CreateUser("anna", "eins", "anna@example.org", "was is", "nix", true, null, out status);
            roles.CreateRole("ProjectManager");
            roles.AddUsersToRoles(new[] { "anna" }, new[] { "ProjectManager" });
            MembershipUser user = membership.GetUser("anna", false);
            user.Comment = "Projektleiterin";
            membership.UpdateUser(user);
            Assert.True(membership.ChangePassword("anna", "eins", "zwei"));
            Assert.True(membership.ValidateUser("anna", "zwei"));
            Assert.Equal("Projektleiterin", membership.GetUser("anna", false).Comment);
            int total;
            Assert.Equal(1, membership.GetAllUsers(0, 10, out total).Count);
            Assert.Throws<System.Configuration.Provider.ProviderException>(() => roles.DeleteRole("ProjectManager", true));

            Assert.True(membership.DeleteUser("anna", true));
            Assert.Null(membership.GetUser("anna", false));
            Assert.Empty(roles.GetUsersInRole("ProjectManager"));
            Assert.True(roles.DeleteRole("ProjectManager", true));
        }
    
        private List<Dictionary<string, object>> Rows(string name, params object[] parameters)
        {
            var rows = new List<Dictionary<string, object>>();
            using (var connection = new SqlConnection(ConnectionString()))
            {
                connection.Open();
                using (var reader = Procedure(connection, name, parameters).ExecuteReader())
                    while (reader.Read())
                    {
                        var row = new Dictionary<string, object>();
                        for (int i = 0; i < reader.FieldCount; i++)
                            row[reader.GetName(i)] = reader[i];
                        rows.Add(row);
                    }
            }
            return rows;
        }

        [Fact]
        public void LocalisationJoinsCitiesRegionsCountriesAndHolidays()
        {
            Guid de = Guid.NewGuid(), at = Guid.NewGuid(), bayern = Guid.NewGuid(), passau = Guid.NewGuid(), neujahr = Guid.NewGuid(), address = Guid.NewGuid();
            Exec("project_Localization_Countries_Update", "ID", de, "Name", "Deutschland", "ShortName", "DE", "PeriodLengthGas", (byte)60);
            Exec("project_Localization_Countries_Update", "ID", at, "Name", "Österreich", "ShortName", "AT");
            Exec("project_Localization_Regions_Update", "ID", bayern, "CountryID", at, "Name", "Bayern", "ShortName", "BY");
            Exec("symbollib_General_Move", "ID", bayern, "objectType", "Region", "NewParent", de);
            Exec("project_Localization_Cities_Update", "ID", passau, "RegionID", bayern, "Name", "Passau", "Zip", "94032");
            Exec("project_Addresses_Update", "ID", address, "CityID", passau, "Street", "Domplatz 1");
            Exec("project_Localization_Holidays_Update", "ID", neujahr, "Name", "Neujahr", "Date", new DateTime(2026, 1, 1));
            Exec("project_Localization_Countries_AddHoliday", "CountryID", de, "HolidayID", neujahr);

            Dictionary<string, object> row = Rows("project_Addresses_Get", "ID", address)[0];
            Assert.Equal("Passau|94032|Bayern|Deutschland|DE", string.Join("|", row["CityName"], row["Zip"], row["RegionName"], row["CountryName"], row["CountryShortName"]));
            Assert.Equal(de, (Guid)row["CountryID"]);
            Assert.Equal((byte)60, Rows("project_Localization_Countries_Get", "ID", de)[0]["PeriodLengthGas"]);
            Assert.Single(Rows("project_Localization_Holidays_GetByCountry", "CountryID", de));
            Assert.Empty(Rows("project_Localization_Holidays_GetByCountry", "CountryID", at));
            Exec("project_Localization_Countries_RemoveHoliday", "CountryID", de, "HolidayID", neujahr);
            Assert.Empty(Rows("project_Localization_Holidays_GetByCountry", "CountryID", de));
            Assert.Equal(50000, Assert.Throws<SqlException>(() => Exec("symbollib_General_Move", "ID", bayern, "objectType", "Planet", "NewParent", de)).Number);
        }

        [Fact]
        public void DataTypeMappingsComeWithTheirPropertiesInOrdinalOrder()
        {
            Guid type = Guid.NewGuid(), first = Guid.NewGuid(), second = Guid.NewGuid(), standard = Guid.NewGuid();
            Exec("symbollib_ObjectData_Properties_Update", "ID", first, "Name", "Hersteller", "DefaultValue", "OBVEZA", "IsSystemObject", false);
            Exec("symbollib_ObjectData_Properties_Update", "ID", second, "Name", "Baujahr", "IsSystemObject", false);
            Exec("symbollib_ObjectData_PropertyMappings_Add", "ID", Guid.NewGuid(), "ObjectDataTypeID", type, "ObjectDataPropertyID", second, "FieldName", "Baujahr", "Ordinal", 2, "Required", true, "IsSystemObject", false);
            Exec("symbollib_ObjectData_PropertyMappings_Add", "ID", Guid.NewGuid(), "ObjectDataTypeID", type, "ObjectDataPropertyID", first, "FieldName", "Hersteller", "Ordinal", 1, "Required", false, "IsSystemObject", true);
            Exec("symbollib_ObjectData_Defaults_Update", "ID", standard, "ObjectDataTypeID", type, "IsSystemObject", false, "Hersteller", "OBVEZA", "Baujahr", 2019);

            using (var connection = new SqlConnection(ConnectionString()))
            {
                connection.Open();
                using (var reader = Procedure(connection, "symbollib_ObjectData_PropertyMappings_GetByObjectDataTypeID", "ObjectDataTypeID", type).ExecuteReader())
                {
                    Assert.True(reader.Read());
                    Assert.Equal(first, (Guid)reader["ID"]);
                    Assert.True((bool)reader["MappingIsSystemObject"]);
                    // Another session answers while this reader is open (GetDefault reads its data type so).
                    Assert.Equal(standard, Exec("symbollib_ObjectData_Defaults_GetByObjectDataType", "ObjectDataTypeID", type));
                    Assert.Equal("OBVEZA", reader["DefaultValue"] as string);
                    Assert.True(reader.Read());
                    Assert.True((bool)reader["Required"]);
                    Assert.False(reader.Read());
                }
                using (var reader = Procedure(connection, "symbollib_ObjectData_Defaults_GetByObjectDataType", "ObjectDataTypeID", type).ExecuteReader())
                {
                    Assert.True(reader.Read());
                    Assert.Equal(2019, (int)reader["Baujahr"]);
                }
            }
        }

        [Fact]
        public void RegisteredServersNumberTheirMasterIndexes()
        {
            Assert.Equal(DBNull.Value, Exec("project_RegisteredServers_GetNextMasterIndex"));
            DateTime before = DateTime.Now.AddSeconds(-1);
            Exec("project_RegisteredServers_Update", "ID", Guid.NewGuid(), "MachineInstanceName", "ve4-server", "DisplayName", "Zentrale", "Port", 9080,
                "ProjectID", Guid.NewGuid(), "Timeout", 30, "RegistrationID", null, "MasterIndex", 4, "AutoUpdate", true);
            Assert.Equal(5, (int)Exec("project_RegisteredServers_GetNextMasterIndex"));
            Assert.Equal(1, (int)Exec("project_RegisteredServers_ValidateMasterIndex", "MasterIndex", 4));
            Assert.Equal(0, (int)Exec("project_RegisteredServers_ValidateMasterIndex", "MasterIndex", 5));
            Assert.Single(Rows("project_RegisteredServers_GetChanged", "Changed", before));
            Assert.Empty(Rows("project_RegisteredServers_GetChanged", "Changed", DateTime.Now.AddMinutes(1)));
        }
    }
}

using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using StandIn.SqlServer;
using Xunit;

namespace Obveza.Tests
{
    /// <summary>
    /// The database server stand-in, started in-process on a free port and reached through Mono's
    /// System.Data.SqlClient as the data layer reaches it.
    /// </summary>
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

        private int Exec(string name, params object[] parameters)
        {
            using (var connection = new SqlConnection(ConnectionString()))
            {
                connection.Open();
                return Procedure(connection, name, parameters).ExecuteNonQuery();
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
            }
        }

        [Fact]
        public void UnknownProcedureAndWrongLoginFailAsOnSqlServer()
        {
            Assert.Equal(2812, Assert.Throws<SqlException>(() => Exec("symbollib_Nothing_GetAll")).Number);
            using (var connection = new SqlConnection(ConnectionString(password: "wrong")))
                Assert.Equal(18456, Assert.Throws<SqlException>(() => connection.Open()).Number);
        }
    }
}

using System;
using System.Data.SqlClient;
using System.IO;
using StandIn.SqlServer;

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
}

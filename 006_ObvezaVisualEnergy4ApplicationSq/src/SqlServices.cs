using System.Data;
using System.Data.SqlClient;

namespace Obveza.VisualEnergy4.Application.SqlManagement
{
    /// <summary>
    /// Administration of the program's databases on a server.
    /// </summary>
    public static class SqlServices
    {
        /// <summary>
        /// Drops the database, logged in with the Windows account.
        /// </summary>
        public static void KillDatabase(string server, string database)
        {
            killDatabase(new SqlConnectionStringBuilder { DataSource = server, IntegratedSecurity = true }, database);
        }

        /// <summary>
        /// Drops the database, logged in with the SQL login.
        /// </summary>
        public static void KillDatabase(string server, string user, string password, string database)
        {
            killDatabase(new SqlConnectionStringBuilder { DataSource = server, UserID = user, Password = password }, database);
        }

        /// <summary>
        /// Closes the other sessions of the database and drops it, from master.
        /// </summary>
        private static void killDatabase(SqlConnectionStringBuilder builder, string database)
        {
            builder.InitialCatalog = "master";
            using (var connection = new SqlConnection(builder.ConnectionString))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandType = CommandType.Text;
                command.CommandText = "DECLARE @sql nvarchar(max) = N'ALTER DATABASE ' + QUOTENAME(@database) + N' SET SINGLE_USER WITH ROLLBACK IMMEDIATE; DROP DATABASE ' + QUOTENAME(@database); EXEC (@sql);";
                command.Parameters.Add("@database", SqlDbType.NVarChar, 128).Value = database;
                command.ExecuteNonQuery();
            }
        }
    }
}

/*
 * Compares the schema version stored in a database with the version this library is built for.
 * Each overload runs system_VersionInfo_GetAll and passes the version and revision it read back to
 * the caller through the ref parameters. It returns true only when both values match the
 * constants. The server-based overloads build a connection string and delegate to the
 * connection-string overload.
 */
namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    using System;
    using Microsoft.Practices.EnterpriseLibrary.Data;
    using System.Data.Common;
    using System.Data;
    using Obveza.VisualEnergy4.Definitions;
    using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
    using System.Data.SqlClient;

    public static class DatabaseVersion
    {
        #region Public Properties

        /// <summary>
        /// Const values are copied into calling code at compile time, so assemblies that reference
        /// this one must be rebuilt to see a change.
        /// </summary>
        public const int RequiredVersion = 2;

        public const int RequiredRevision = 153;

        #endregion

        #region Public Methods

        public static bool DoVersionControl(string connectionStringName, ref int currentVersion, ref int currentRevision)
        {
            try
            {
                Database sqlDatabase = DatabaseFactory.CreateDatabase(connectionStringName);

                using (DbCommand cmd = sqlDatabase.GetStoredProcCommand("system_VersionInfo_GetAll"))
                {
                    using (IDataReader rdr = sqlDatabase.ExecuteReader(cmd))
                    {
                        // When several rows come back, the last one wins. With no rows, the ref
                        // parameters keep whatever the caller passed in, and those values are
                        // compared.
                        while (rdr.Read())
                        {
                            currentVersion = (int)rdr["Version"];
                            currentRevision = (int)rdr["Revision"];
                        }
                    }
                    return ((currentVersion == RequiredVersion) & (currentRevision == RequiredRevision));
                }

            }
            catch (Exception)
            {
                // Errors such as connection failures or invalid casts reach the caller unchanged.
                throw;
            }
        }

        public static bool DoVersionControlWithConnectionString(string connectionString, ref int currentVersion, ref int currentRevision)
        {
            try
            {
                SqlDatabase sb = new SqlDatabase(connectionString);

                using (DbCommand cmd = sb.GetStoredProcCommand("system_VersionInfo_GetAll"))
                {
                    using (IDataReader rdr = sb.ExecuteReader(cmd))
                    {
                        while (rdr.Read())
                        {
                            currentVersion = (int)rdr["Version"];
                            currentRevision = (int)rdr["Revision"];
                        }
                    }

                    return ((currentVersion == RequiredVersion) & (currentRevision == RequiredRevision));
                }

            }
            catch (Exception)
            {
                throw;
            }
        }

        public static bool DoVersionControl(string server, string database, string userName, string password, ref int currentVersion, ref int currentRevision)
        {
            SqlConnectionStringBuilder sb = new SqlConnectionStringBuilder();
            sb.DataSource = server;
            sb.InitialCatalog = database;

            // Uses SQL Server authentication with the given login; the next overload uses
            // integrated security, meaning the Windows account of the running process.
            sb.UserID = userName;
            sb.Password = password;

            return DoVersionControlWithConnectionString(sb.ConnectionString, ref currentVersion, ref currentRevision);
        }

        public static bool DoVersionControl(string server, string database, ref int currentVersion, ref int currentRevision)
        {
            SqlConnectionStringBuilder sb = new SqlConnectionStringBuilder();
            sb.DataSource = server;
            sb.InitialCatalog = database;

            sb.IntegratedSecurity = true;

            return DoVersionControlWithConnectionString(sb.ConnectionString, ref currentVersion, ref currentRevision);
        }
        #endregion
    }
}

/*
 * Returns the database file information that the stored procedure sp_helpfile reports, taken from
 * the first result table. Two overloads build a connection string from server and database names,
 * one with Windows authentication and one with a SQL login. Both then call the connection-string
 * overload. Every exception is rethrown unchanged to the caller.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    public static class DbInfo
    {
        public static DataTable GetFileInfos(string connectionString)
        {
            try
            {
                SqlDatabase sqldb = new SqlDatabase(connectionString);
                using (System.Data.Common.DbCommand cmd = sqldb.GetStoredProcCommand("sp_helpfile"))
                {
                    // The DataSet is filled from the command and only Tables[0] is returned. The
                    // command is disposed when the using block ends.
                    return sqldb.ExecuteDataSet(cmd).Tables[0];
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static DataTable GetFileInfos(string server, string database)
        {
            try
            {
                // IntegratedSecurity connects as the current Windows identity, so no user ID or
                // password is set.
                SqlConnectionStringBuilder cs = new SqlConnectionStringBuilder
                {
                    DataSource = server,
                    InitialCatalog = database,
                    IntegratedSecurity = true
                };

                return GetFileInfos(cs.ConnectionString);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static DataTable GetFileInfos(string server, string database, string userName, string password)
        {
            try
            {
                // IntegratedSecurity is left at its default of false, so the given SQL login and
                // password are used.
                SqlConnectionStringBuilder cs = new SqlConnectionStringBuilder
                {
                    DataSource = server,
                    InitialCatalog = database,
                    UserID = userName,
                    Password = password
                };

                return GetFileInfos(cs.ConnectionString);
            }
            catch (Exception)
            {
                throw;
            }

        }
    }
}

/*
 * Opens the VE4 database for a user context and verifies that its schema version matches what this
 * library expects. The constructors fix who is calling: either an existing context, or a user name
 * and password handled by AppContext. They also fix where to connect: either a named configured
 * connection, which defaults to "VE4", or a server and database turned into a SQL login connection
 * string. initDatabase creates the Database object once, checks its version through a stored
 * procedure, and caches it.
 */
using System.Data.Common;
using Obveza.VisualEnergy4.Definitions;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Obveza.VisualEnergy4.Definitions.Logging;
using System;
using System.Data.SqlTypes;
using System.Data;
using System.Diagnostics;
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Definitions.Security;
using System.Security.Principal;
using Obveza.VisualEnergy4.Definitions.Base;
using System.Data.SqlClient;
using System.Data.Sql;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    public class AutomationManager
    {
        #region Private Fields

        private IAppContext appContext;

        private Database db;

        private const string defaultConnectionString = "VE4";

        /// <summary>
        /// Name of the configured connection, used only when no explicit connection string was
        /// built.
        /// </summary>
        private string connectionName = defaultConnectionString;

        /// <summary>
        /// Filled only by the server/database constructors; when it is non-empty, it takes
        /// precedence over connectionName in initDatabase.
        /// </summary>
        private string connectionString = string.Empty;

        private AutomationManager()
        {
            // private constructor
        }

        #endregion

        #region Construction

        public AutomationManager(IAppContext context)
        {
            this.appContext = context;
        }

        /// <summary>
        /// If a password is given, AppContext validates the user and throws
        /// IdentityNotMappedException on failure; a null password skips the check.
        /// </summary>
        public AutomationManager(string userName, string password)
        {
            this.appContext = AppContext.InitializeForUser(userName, password);
        }

        public AutomationManager(IAppContext context, string connectionName)
        {
            this.connectionName = connectionName;
            this.appContext = context;
        }

        public AutomationManager(string userName, string password, string connectionName)
        {
            this.connectionName = connectionName;
            this.appContext = AppContext.InitializeForUser(userName, password);
        }

        /// <summary>
        /// Builds a SQL Server login connection string for a fixed account instead of using
        /// integrated security. Because this string is non-empty, connectionName is ignored.
        /// </summary>
        public AutomationManager(AppContext appContext, string server, string database)
        {
            this.appContext = appContext;

            SqlConnectionStringBuilder sb = new SqlConnectionStringBuilder();
            sb.DataSource = server;
            sb.InitialCatalog = database;

            sb.UserID = "ve4Shell";
            sb.Password = "PLACEHOLDER_PASSWORD";

            this.connectionString = sb.ConnectionString;
        }

        public AutomationManager(string userName, string password, string server, string database)
        {
            this.appContext = AppContext.InitializeForUser(userName, password);

            SqlConnectionStringBuilder sb = new SqlConnectionStringBuilder();
            sb.DataSource = server;
            sb.InitialCatalog = database;

            sb.UserID = "ve4Shell";
            sb.Password = "PLACEHOLDER_PASSWORD";

            this.connectionString = sb.ConnectionString;
        }

        #endregion

        public string ConnectionName
        {
            get
            {
                return this.connectionName;
            }
            // Read only when the database is first created, so changing it after initDatabase has
            // cached a Database has no effect.
            set
            {
                this.connectionName = value;
            }
        }

        public string UserName
        {
            get
            {
                if (this.appContext == null)
                {
                    return "";
                }

                return this.appContext.UserName;
            }
        }

        #region Database/Connection

        /// <summary>
        /// Reads every row of system_VersionInfo_GetAll and keeps the values from the last row.
        /// With no rows, both values stay 0 and the check fails, because the required version is 2.
        /// The casts throw if the columns are not integers.
        /// </summary>
        private bool checkDatabaseVersion()
        {
            Database sqlDatabase = this.db;
            using (DbCommand cmd = sqlDatabase.GetStoredProcCommand("system_VersionInfo_GetAll"))
            {
                int version = 0;
                int revision = 0;
                using (IDataReader rdr = sqlDatabase.ExecuteReader(cmd))
                {
                    while (rdr.Read())
                    {
                        version = (int)rdr["Version"];
                        revision = (int)rdr["Revision"];
                    }
                }

                if ((version != DatabaseVersion.RequiredVersion) | (revision != DatabaseVersion.RequiredRevision))
                {
                    return false;
                }

                return true;
            }
        }

        private void initDatabase()
        {
            try
            {
                if (this.db == null)
                {
                    if (!String.IsNullOrEmpty(this.connectionString))
                    {
                        this.db = new SqlDatabase(this.connectionString);
                    }
                    else
                    {
                        this.db = DatabaseFactory.CreateDatabase(this.connectionName);
                    }

                    // The version check runs only when the Database is first created; after a
                    // success, db is cached and later calls skip both steps.
                    if (!this.checkDatabaseVersion())
                    {
                        throw new Exception(string.Format("The database for visual energy 4 has the wrong format! Expected: {0}.{1}", DatabaseVersion.RequiredVersion, DatabaseVersion.RequiredRevision));
                    }
                }
            }
            catch (Exception ex)
            {
                // Reset so that a failed creation or a version mismatch is not cached, letting the
                // next call start again. The error is logged under event id 99 and then rethrown
                // unchanged.
                this.db = null;

                Log.LogEntry(99, ex.ToString(), LogCategories.Database | LogCategories.SqlLibrary, System.Diagnostics.TraceEventType.Error);

                throw;
            }
        }

        #endregion
    }
}

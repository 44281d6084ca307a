/*
 * Calls the datawarehouse_TransferObisCode stored procedure to move a metering point from an
 * obsolete OBIS code to its replacement, passing both codes as six byte groups. Unlike the
 * ManagerBase-derived managers, it keeps its own connection settings: a connection string built
 * from a server and database takes precedence; otherwise the Enterprise Library database named by
 * ConnectionName (VE4 by default) is created from configuration. initDatabase creates that
 * database once, checks the schema version against 2.153 and clears it on failure.
 * TransferObisCode runs it before requiring an authenticated context, and errors are logged under
 * the Database category and rethrown.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Data.OleDb;

using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.Utility.Obis;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
	public class ObisCodeManager
	{

		#region Event related structures
		public delegate void MessageEventHandler(object sender, MessageEventArgs args);
		public delegate void ErrorEventHandler(object sender, ErrorEventArgs args);

		public event MessageEventHandler OnMessage;
		public event ErrorEventHandler OnError;

		/// <summary>
		/// Subclasses may override it; by default it tags each message with the source
		/// "ObisCodeManager" and does nothing without handlers.
		/// </summary>
		protected virtual void RaiseMessageEvent(String message, Guid operationID)
		{
			if (OnMessage != null)
			{
				OnMessage(this, new MessageEventArgs(message, "ObisCodeManager", operationID));
			}
		}

		protected virtual void RaiseErrorEvent(Exception ex, Guid operationID)
		{
			if (OnError != null)
			{
				OnError(this, new ErrorEventArgs(ex, operationID));
			}
		}
		#endregion


        #region member variables
        private const int ExpectedDatabaseVersion = 2;
        private const int ExpectedDatabaseRevision = 153;

        /// <summary>
        /// Configuration name handed to DatabaseFactory, used only while connectionString is empty.
        /// </summary>
        private string connectionName = "VE4";
		/// <summary>
		/// Filled only by the server/database constructors; when non-empty, it takes precedence
		/// over connectionName.
		/// </summary>
		private String connectionString = string.Empty;
        private Database db;
		private readonly IAppContext appContext;
		#endregion
        


		#region Constructors
        /// <summary>
        /// Private, so every instance must come from a constructor that supplies or builds a
        /// context.
        /// </summary>
        private ObisCodeManager()
        {
        }

        public ObisCodeManager(IAppContext context)
        {
            appContext = context;
        }

        /// <summary>
        /// Authenticates through AppContext.InitializeForUser; the database is still chosen through
        /// connectionName.
        /// </summary>
        public ObisCodeManager(String userName, String password)
        {
            appContext = AppContext.InitializeForUser(userName, password);
        }

        public ObisCodeManager(IAppContext context, String connectionName)
        {
            this.connectionName = connectionName;
            appContext = context;
        }

        public ObisCodeManager(String userName, String password, String connectionName)
        {
            this.connectionName = connectionName;            
            appContext = AppContext.InitializeForUser(userName, password);
        }

		public ObisCodeManager(AppContext appContext, String server, String database)
		{
			this.appContext = appContext;
			// Builds a SQL-login connection string from server and database; storing it in
			// connectionString makes initDatabase skip the named configuration entry.
			SqlConnectionStringBuilder sqlConnectionStringBuilder = new SqlConnectionStringBuilder();
			sqlConnectionStringBuilder.DataSource = server;
			sqlConnectionStringBuilder.InitialCatalog = database;

			sqlConnectionStringBuilder.UserID = "<db-user>";
			sqlConnectionStringBuilder.Password = "<db-password>";
			
			connectionString = sqlConnectionStringBuilder.ConnectionString;
		}

		public ObisCodeManager(String userName, String password, String server, String database)
		{
			this.appContext = AppContext.InitializeForUser(userName, password);
			SqlConnectionStringBuilder sqlConnectionStringBuilder = new SqlConnectionStringBuilder();
			sqlConnectionStringBuilder.DataSource = server;
			sqlConnectionStringBuilder.InitialCatalog = database;
			sqlConnectionStringBuilder.UserID = "<db-user>";
			sqlConnectionStringBuilder.Password = "<db-password>";

			connectionString = sqlConnectionStringBuilder.ConnectionString;
		}
		#endregion

		#region Properties
        public String ConnectionName
        {
            get { return connectionName; }
            // A new name set after the first database call has no effect, because initDatabase
            // reuses the cached db.
            set { connectionName = value; }
        }

        public String UserName
        {
            get
            {
                if (appContext == null)
                {
                    return "";
                }
                else
                {
                    return appContext.UserName;
                }
            }
        }
		#endregion
        #region private and internal methods
        private void initDatabase()
        {
            try
            {
                if (db == null)
                {
					if (!string.IsNullOrEmpty(connectionString))
					{
						db = new SqlDatabase(connectionString);
					}
					else
					{
						db = DatabaseFactory.CreateDatabase(connectionName);
					}
                    

                    // db is already assigned here, so the initDatabase call inside
                    // checkDatabaseVersion returns without recursing.
                    if (!checkDatabaseVersion())
                    {
                        throw new Exception(string.Format("The database for visual energy 4 has the wrong format! Expected: {0}.{1}",
						ExpectedDatabaseVersion, ExpectedDatabaseRevision));
                    }
                }
            }
            catch (Exception ex)
            {
                // Clearing db makes the next call rebuild the connection and repeat the version
                // check.
                db = null;
                Log.LogEntry(99, ex.ToString(), LogCategories.Database, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        private bool checkDatabaseVersion()
        {
            initDatabase();
            using (DbCommand command = db.GetStoredProcCommand("system_VersionInfo_GetAll"))
            {
			    // Sixty-second limit for the version query. The last row read wins, and an empty
			    // result leaves 0 and 0, which fails the check.
			    command.CommandTimeout=60;
                int version = 0;
                int revision = 0;

                using (IDataReader reader = db.ExecuteReader(command))
                {
                    while (reader.Read())
                    {
                        version = (int)reader["Version"];
                        revision = (int)reader["Revision"];
                    }
                }

                if ((version != ExpectedDatabaseVersion) || (revision != ExpectedDatabaseRevision))
                {
                    return false;
                }

            }
            return true;
        }

        #endregion

		#region functions to execute stored procedures

		/// <summary>
		/// Returns 0 without calling the database when ObisCode.FindCode cannot resolve either code
		/// in toc; otherwise returns the affected-row count reported for the procedure.
		/// </summary>
		public Int32 TransferObisCode(MeteringPoint mp, ObsoleteObisCode toc)
		{
			try
			{
				initDatabase();

				if (appContext != null)
				{
					ObisCode oldObiscode = ObisCode.FindCode(toc.OldCode);
					ObisCode newObiscode = ObisCode.FindCode(toc.NewCode);

					if (ObisCode.IsNullOrEmpty(oldObiscode) || ObisCode.IsNullOrEmpty(newObiscode))
					{
						return 0;
					}

					using (DbCommand command = db.GetStoredProcCommand("datawarehouse_TransferObisCode"))
					{
						// Each OBIS code is sent as its six groups A to F, one byte each, for the
						// old and the new code alike.
						db.AddInParameter(command, "guid", DbType.Guid, mp.Guid);
						db.AddInParameter(command, "oldA", DbType.Byte, oldObiscode.GroupA);
						db.AddInParameter(command, "oldB", DbType.Byte, oldObiscode.GroupB);
						db.AddInParameter(command, "oldC", DbType.Byte, oldObiscode.GroupC);
						db.AddInParameter(command, "oldD", DbType.Byte, oldObiscode.GroupD);
						db.AddInParameter(command, "oldE", DbType.Byte, oldObiscode.GroupE);
						db.AddInParameter(command, "oldF", DbType.Byte, oldObiscode.GroupF);
						db.AddInParameter(command, "newA", DbType.Byte, newObiscode.GroupA);
						db.AddInParameter(command, "newB", DbType.Byte, newObiscode.GroupB);
						db.AddInParameter(command, "newC", DbType.Byte, newObiscode.GroupC);
						db.AddInParameter(command, "newD", DbType.Byte, newObiscode.GroupD);
						db.AddInParameter(command, "newE", DbType.Byte, newObiscode.GroupE);
						db.AddInParameter(command, "newF", DbType.Byte, newObiscode.GroupF);
						return db.ExecuteNonQuery(command);
					}
				}
				else
				{
					throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
				}
			}
			catch (Exception ex)
			{
				// When initialization failed, the error was already logged inside initDatabase and
				// is logged again here before being rethrown.
				Log.LogEntry(99, ex.ToString(), LogCategories.Database, System.Diagnostics.TraceEventType.Error);
				throw ex;
			}
		}
		#endregion
	}
}

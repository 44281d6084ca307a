/*
 * Reads, inserts and deletes event records in a SQL Server database through stored procedures,
 * using an Enterprise Library Database object built lazily from the connection string inherited
 * from ManagerBase. Each public data method first calls initDatabase, which creates the database
 * object once and checks the schema version against 2.153 before any query runs; any failure there
 * throws and leaves the object unset, so the next call starts over. After that check each method
 * requires an AppContext, otherwise it throws a SecurityException. Failures are logged with entry
 * id 99 under the Database category and rethrown, and the class also exposes message, error and
 * cancel-query events.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Data.OleDb;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.DataWarehouse.Events;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    public class EventDataManager :
        ManagerBase
    {

        #region Event related structures

        /// <summary>
        /// Nested inside EventDataManager, so outside code names it
        /// EventDataManager.MessageEventArgs, a separate type from the namespace-level
        /// MessageEventArgs that ObisCodeManager uses.
        /// </summary>
        public class MessageEventArgs
            : EventArgs
        {
            /// <summary>
            /// Source defaults to an empty string and OperationID to Guid.Empty when they are not
            /// supplied.
            /// </summary>
            public MessageEventArgs(string message)
            {
                this.Message = message;
                this.Source = string.Empty;
                this.OperationID = Guid.Empty;
            }

            public MessageEventArgs(string message, string source)
            {
                this.Message = message;
                this.Source = source;
                this.OperationID = Guid.Empty;
            }


            public MessageEventArgs(string message, string source, Guid operationID)
            {
                this.Message = message;
                this.Source = source;
                this.OperationID = operationID;
            }

            public string Message
            {
                get;
                set;
            }

            public string Source
            {
                get;
                set;
            }

            public Guid OperationID
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Carries the exception and an optional operation id; the one-argument constructor sets
        /// OperationID to Guid.Empty.
        /// </summary>
        public class ErrorEventArgs
            : EventArgs
        {
            public ErrorEventArgs(Exception ex)
            {
                Exception = ex;
                OperationID = Guid.Empty;
            }

            public ErrorEventArgs(Exception ex, Guid operationID)
            {
                Exception = ex;
                OperationID = operationID;
            }

            public Exception Exception
            {
                get;
                set;
            }
            public Guid OperationID
            {
                get;
                set;
            }
        }

        public delegate void OnMessageEventHandler(object sender, MessageEventArgs args);
        public delegate void OnErrorEventHandler(object sender, ErrorEventArgs args);
        public delegate void OnOnQueryCancelEventHandler(object sender, CancelEventArgs args);
        public event OnMessageEventHandler OnMessage;
        public event OnErrorEventHandler OnError;
        public event OnOnQueryCancelEventHandler OnQueryCancel;

        #region Event Raising Functions
        /// <summary>
        /// Stamps every message with the source name "EventDataManager"; does nothing when no
        /// handler is attached.
        /// </summary>
        private void FireOnMessageEvent(string message, Guid operationID)
        {
            if (OnMessage != null)
            {
                OnMessage(this, new MessageEventArgs(message, "EventDataManager", operationID));
            }
        }

        private void FireOnErrorEvent(Exception ex, Guid operationID)
        {
            if (OnError != null)
            {
                OnError(this, new ErrorEventArgs(ex, operationID));
            }
        }

        /// <summary>
        /// Returns true only if a handler sets Cancel; with no handler attached the result is
        /// false. All handlers share one args object, so a later handler can overwrite an earlier
        /// handler's choice.
        /// </summary>
        private bool FireOnQueryCancelEvent()
        {
            CancelEventArgs args = new CancelEventArgs();
            args.Cancel = false;
            if (OnQueryCancel != null)
            {
                OnQueryCancel(this, args);
            }
            return args.Cancel;
        }

        #endregion

        #endregion

        #region Constructors
        public EventDataManager(IAppContext appContext) : base(appContext) { }

        /// <summary>
        /// Authenticates through AppContext.InitializeForUser, then takes the configured VE4
        /// connection string through ManagerBase.
        /// </summary>
        public EventDataManager(string userName, string password) : this(Obveza.VisualEnergy4.Application.SqlLibrary.AppContext.InitializeForUser(userName, password)) { }
        public EventDataManager(IAppContext appContext, String connectionString, bool dummy) : base (appContext, connectionString ) { }
        /// <summary>
        /// Passes on only the builder's connection string, so ManagerBase parses it into its own
        /// builder instead of keeping the caller's object.
        /// </summary>
        public EventDataManager(IAppContext appContext, SqlConnectionStringBuilder sqlConnectionStringBuilder) : this(appContext,  sqlConnectionStringBuilder.ConnectionString , false) { }
        #endregion

        #region public methods

       
      
        /// <summary>
        /// Created on first use by initDatabase and reset to null whenever initialization fails.
        /// </summary>
        private Database db;

        /// <summary>
        /// Together with the revision below, the version pair that system_VersionInfo_GetAll must
        /// report: 2.153.
        /// </summary>
        private const int ExpectedDatabaseVersion = 2;
        private const int ExpectedDatabaseRevision = 153;


        /// <summary>
        /// Returns every row from project_EventStorage_GetAll as an EventDataRow, in reader order;
        /// an empty result gives an empty collection.
        /// </summary>
        public EventDataRowCollection ReadData()
        {
            try
            {
                initDatabase();

                EventDataRowCollection retVal = new EventDataRowCollection();

                // Checked only after initDatabase, so a connection or version problem is raised
                // before the missing-user SecurityException.
                if (AppContext != null)
                {
                    using (DbCommand command = db.GetStoredProcCommand("project_EventStorage_GetAll"))
                    {
                        using (IDataReader reader = db.ExecuteReader(command))
                        {
                            while (reader.Read())
                            {
                               
                                // Non-string columns are cast directly, so a NULL in any of them
                                // throws InvalidCastException and aborts the whole read. The enum
                                // casts unbox the column value and succeed only when its type
                                // matches the enum's underlying type. The string columns go
                                // through ToString, which turns DBNull into an empty string.
                                DateTime timeStamp = (DateTime)reader["TimeStamp"];
                                EventPriority priority = (EventPriority)reader["Priority"];
                                EventStatus status = (EventStatus)reader["Status"];
                                EventVerb verb = (EventVerb)reader["Verb"];
                                EventArea activator = (EventArea)reader["Activator"];
                                EventArea item = (EventArea)reader["Item"];
                                EventCause cause = (EventCause)reader["Cause"];
                                EventItemIDFormat itemIDFormat = (EventItemIDFormat)reader["ItemIDFormat"];
                                int deviceEventID = (int)reader["DeviceEventID"];
                                string source = reader["Source"].ToString();
                                string itemID = reader["ItemID"].ToString();
                                string hints = reader["Hints"].ToString();
                                string value = reader["Value"].ToString();


                                EventDataRow ev = new EventDataRow();
                                ev.Activator = activator;
                                ev.Cause = cause;
                                ev.DeviceEventID = deviceEventID;
                                ev.Hints = hints ;
                                ev.Item = item ;
                                ev.ItemID = itemID;
                                ev.ItemIDFormat = itemIDFormat;
                                ev.Priority = priority;
                                ev.Source = source;
                                ev.Status = status;
                                ev.TimeStamp = timeStamp;
                                ev.Value = value;
                                ev.Verb = verb;

                                retVal.Add(ev);
                            }
                        }
                        return retVal;
                    }
                }
                else
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }
            }
            catch (Exception ex)
            {
                // Logs the full exception text before rethrowing; failures already logged inside
                // initDatabase are therefore logged twice.
                Log.LogEntry(99, ex.ToString(), LogCategories.Database, System.Diagnostics.TraceEventType.Error);
                throw ex;
            }
        }

        /// <summary>
        /// Inserts each row through project_EventStorage_Insert and returns how many executions
        /// reported exactly one affected row.
        /// </summary>
        public Int32 UpdateData(EventDataRowCollection rows)
        {
            try
            {
                initDatabase();

                if (AppContext != null)
                {
                   
                    // An empty collection logs an informational entry and returns 0 without
                    // running the procedure; a null collection throws here and is handled by the
                    // catch below.
                    if (rows.Count == 0)
                    {
                        Log.LogEntry(0, "Für die Aktion wurden keine Zeilen angegeben", LogCategories.General, System.Diagnostics.TraceEventType.Information);
                        return 0;
                    }
                    // One command is prepared with all fourteen parameters and reused for every
                    // row; only the values change inside the loop, and the 600-second timeout
                    // applies to each execution separately.
                    using (DbCommand command = db.GetStoredProcCommand("project_EventStorage_Insert"))
                    {
                        command.CommandTimeout = 600;
                        db.AddInParameter(command, "ID", DbType.Int64);
                        db.AddInParameter(command, "Activator", DbType.Int32);
                        db.AddInParameter(command, "Cause", DbType.Int32);
                        db.AddInParameter(command, "DeviceEventID", DbType.Int32);
                        db.AddInParameter(command, "Hints", DbType.String );
                        db.AddInParameter(command, "Item", DbType.Int32);
                        db.AddInParameter(command, "ItemID", DbType.String );
                        db.AddInParameter(command, "ItemIDFormat", DbType.Int32);
                        db.AddInParameter(command, "Priority", DbType.Int32);
                        db.AddInParameter(command, "Source", DbType.String );
                        db.AddInParameter(command, "Status", DbType.Int32);
                        db.AddInParameter(command, "TimeStamp", DbType.DateTime );
                        db.AddInParameter(command, "Value", DbType.String  );
                        db.AddInParameter(command, "Verb", DbType.Int32);

                        int recordsUpdated = 0;
   
                        foreach ( EventDataRow ev in rows )
                        {
                            // ID is always sent as 0; each enum field is converted to its int
                            // value to match the Int32 parameters.
                            db.SetParameterValue(command, "ID", 0 );
                            db.SetParameterValue(command, "Activator", (int) ev.Activator );
                            db.SetParameterValue(command, "Cause", (int) ev.Cause );
                            db.SetParameterValue(command, "DeviceEventID", ev.DeviceEventID );
                            db.SetParameterValue(command, "Hints", ev.Hints );
                            db.SetParameterValue(command, "Item", (int) ev.Item );
                            db.SetParameterValue(command, "ItemID", ev.ItemID );
                            db.SetParameterValue(command, "ItemIDFormat", (int) ev.ItemIDFormat );
                            db.SetParameterValue(command, "Priority", (int) ev.Priority );
                            db.SetParameterValue(command, "Source", ev.Source );
                            db.SetParameterValue(command, "Status", (int) ev.Status );
                            db.SetParameterValue(command, "TimeStamp", ev.TimeStamp );
                            db.SetParameterValue(command, "Value", ev.Value );
                            db.SetParameterValue(command, "Verb", (int) ev.Verb );

                                // Example: with three rows where the second execution reports 0
                                // affected rows, the method returns 2. No transaction wraps the
                                // loop, so an exception on a later row leaves the earlier
                                // executions already run.
                                if (db.ExecuteNonQuery(command) == 1)
                                    recordsUpdated++;
                        }
                        return recordsUpdated;
                    }
                    
                }
                else
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.Database, System.Diagnostics.TraceEventType.Error);
                throw ex;
            }
        }
        

        /// <summary>
        /// Passes minimalDate to project_EventStorage_DeleteByTimeStamp and returns the
        /// affected-row count from ExecuteNonQuery; the procedure decides which rows qualify.
        /// </summary>
        public int DeleteData(DateTime minimalDate)
        {
            try
            {
                initDatabase();

                if (AppContext != null)
                {

                    using (DbCommand command = db.GetStoredProcCommand("project_EventStorage_DeleteByTimeStamp"))
                    {
                        db.AddInParameter(command, "minimalDate", DbType.DateTime, minimalDate);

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

                Log.LogEntry(99, ex.ToString(), LogCategories.Database, System.Diagnostics.TraceEventType.Error);
                throw ex;
            }
        }

        
        #endregion



        #region private and internal methods
        /// <summary>
        /// Builds the database object at most once per successful initialization; while db is set,
        /// later calls return immediately.
        /// </summary>
        private void initDatabase()
        {
            try
            {
                if (db == null)
                {
                    if (String.IsNullOrEmpty(this.ConnectionString))
                    {
                        throw new Exception(string.Format("The connection string must be set before calling initDatabase()",
                        ExpectedDatabaseVersion, ExpectedDatabaseRevision));
                    }

                    // db must be assigned before the version check, because checkDatabaseVersion
                    // calls initDatabase again; the non-null db makes that inner call return at
                    // once instead of recursing.
                    db = new SqlDatabase(this.ConnectionString);

                    if (!checkDatabaseVersion())
                    {
                        throw new Exception(string.Format("The database for visual energy 4 has the wrong format! Expected: {0}.{1}", 
                            ExpectedDatabaseVersion, ExpectedDatabaseRevision)
                        );
                    }
                }
            }
            catch (Exception ex)
            {
                // Resetting db ensures an object whose setup or version check failed is never
                // reused, so the next public call retries from scratch. The bare throw keeps the
                // original stack trace.
                db = null;
                Log.LogEntry(99, ex.ToString(), LogCategories.Database, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Reads every row of system_VersionInfo_GetAll and keeps the values of the last row; with
        /// no rows both stay 0 and the check fails. Example: a row reporting 2 and 152 returns
        /// false, and initDatabase then throws with "Expected: 2.153".
        /// </summary>
        private bool checkDatabaseVersion()
        {
            initDatabase();
            using (DbCommand command = db.GetStoredProcCommand("system_VersionInfo_GetAll"))
            {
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

    }

}

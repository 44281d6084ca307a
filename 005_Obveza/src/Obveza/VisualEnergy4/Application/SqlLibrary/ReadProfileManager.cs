#region << using >> 

using System;

using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Threading;
using System.Xml;

using Microsoft.Practices.EnterpriseLibrary.Data;

using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

using Obveza.Utility.DotNet;
using Obveza.Utility.Obis;
using Obveza.Utility.MeteringCode;

using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Common;
using static Obveza.VisualEnergy4.Definitions.Constants;
using Obveza.VisualEnergy4.Definitions.Data;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Definitions.Obis;
using Obveza.VisualEnergy4.Definitions.Security;
using Obveza.VisualEnergy4.Definitions.Security.SecuredObjects;

#endregion

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    /// <summary>
    /// Using this class you can access the details of the database.
    /// In addition you can read data and/or read aggregated data.
    /// </summary>
    public class ReadProfileManager : ManagerBase
    {
        /// <summary>
        /// You can use an event hander to get informations about the objects that are currently queried from the database.
        /// </summary>
        /// <param name="sender">The object that fires the event</param>
        /// <param name="args">Additional informations about the event</param>
        public delegate void OnMessageEventHandler(object sender, MessageEventArgs args);

        /// <summary>
        /// You can use an event handler to get informations about errors that occur while reading the profile data from the database.
        /// </summary>
        /// <param name="sender">The object that fires the event</param>
        /// <param name="args">Additional informations about the event</param>
        public delegate void OnErrorEventHandler(object sender, ErrorEventArgs args);

        /// <summary>
        /// You can set the Cancel parameter of an OnUpdateExistanceQueryEventArg to true if you want to cancel the query
        /// </summary>
        /// <param name="sender">The object that fires the event</param>
        /// <param name="args">Additional informations about the event</param>
        public delegate void OnOnQueryCancelEventHandler(object sender, System.ComponentModel.CancelEventArgs args);

        /// <summary>
        /// Process-wide lock shared by every instance. UpdateData holds it across row rewriting,
        /// bulk copy, merge and drop, so only one UpdateData runs at a time in the process, even
        /// across different metering points.
        /// </summary>
        static object SyncRoot = new object();

        /// <summary>
        /// You can use an event hander to get informations about the objects that are currently queried from the database.
        /// </summary>
        public event OnMessageEventHandler OnMessage;

        /// <summary>
        /// You can use an event handler to get informations about errors that occur while reading the profile data from the database.
        /// </summary>
        public event OnErrorEventHandler OnError;

        /// <summary>
        /// You can set the Cancel parameter of an OnUpdateExistanceQueryEventArg to true if you want to cancel the query
        /// </summary>
        public event OnOnQueryCancelEventHandler OnQueryCancel;


        /// <summary>
        /// Use this static variables for validation and use it instead of hard coding 01/01/1753
        /// </summary>
        [Obsolete("'Obveza.VisualEnergy4.Application.SqlLibrary.ReadProfileManager.SQL_SMALLDATETIME_MIN' is obsolete. Use 'Obveza.VisualEnergy4.Definitions.Constants.SqlSmallDateTime.MinValue' instead!")]
        public static readonly DateTime SQL_SMALLDATETIME_MIN = SqlSmallDateTime.MinValue;


        /// <summary>
        /// Use this static variables for validation and use it instead of hard coding 01/01/2079
        /// </summary>
        [Obsolete("'Obveza.VisualEnergy4.Application.SqlLibrary.ReadProfileManager.SQL_SMALLDATETIME_MAX' is obsolete. Use 'Obveza.VisualEnergy4.Definitions.Constants.SqlSmallDateTime.MaxValue' instead!")]
        public static readonly DateTime SQL_SMALLDATETIME_MAX = SqlSmallDateTime.MaxValue;

        #region << private varibales >>

        /// <summary>
        /// Created lazily by initDatabase and reset to null when initialisation fails, so the next
        /// call tries again. Every public data method calls initDatabase before it uses this field.
        /// </summary>
        Database db;
        /// <summary>
        /// Supplies formula definitions, metering point metadata, time zones and cost center and
        /// energy benefit trees. It is set only by the constructors, and the formula, write and
        /// cost center paths read it without a null check.
        /// </summary>
        readonly ProjectManager projectManager;

        #endregion

        #region << event helper functions >>

        /// <summary>
        /// Raises OnMessage only when a handler is attached. The event is read twice without being
        /// copied, so a handler removed on another thread between the check and the call can throw.
        /// </summary>
        private void FireOnMessageEvent(string message, Guid operationID)
        {
            if (OnMessage != null)
            {
                OnMessage(this, new MessageEventArgs(message, "ReadProfileManager", operationID));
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
        /// Returns true only if a subscriber set Cancel. With no subscribers the result is always
        /// false.
        /// </summary>
        private bool FireOnQueryCancelEvent()
        {
            System.ComponentModel.CancelEventArgs args = new System.ComponentModel.CancelEventArgs();
            args.Cancel = false;

            if (OnQueryCancel != null)
            {
                OnQueryCancel(this, args);
            }

            return args.Cancel;
        }

        #endregion

        #region << constructor >>

        /// <summary>
        /// Create an instance using the supplied app context.
        /// </summary>
        /// <param name="appContext">The app context to be used for the session</param>
        /// <param name="projectManager">A project manager used for saving.</param>
        public ReadProfileManager(IAppContext appContext, ProjectManager projectManager)
            : base (appContext)
        {
            // The base constructor receives no connection string here, so initDatabase throws
            // unless ManagerBase provides one.
            this.projectManager = projectManager;
        }

        /// <summary>
        /// This constructor uses the visual energy 4 database it does not open the connection automatically! 
        /// </summary>
        /// <param name="userName">A valid visual energy 4 user name</param>
        /// <param name="password">The encrypted password</param>
        /// <param name="projectManager">A project manager used for saving.</param>
        public ReadProfileManager(string userName, string password, ProjectManager projectManager)
            : this(Obveza.VisualEnergy4.Application.SqlLibrary.AppContext.InitializeForUser(userName, password), projectManager)
        {
        }

        /// <summary>
        /// Initialize an instance of the manager for the specified user and with the specified connection string.
        /// </summary>
        /// <param name="appContext">The current app context instance</param>
        /// <param name="connectionString">The connection string</param>
        /// <param name="projectManager">A project manager used for saving.</param>
        public ReadProfileManager(IAppContext appContext, string connectionString, ProjectManager projectManager)
            : base(appContext, connectionString)
        {
            // The assignment itself cannot throw. The catch only logs and rethrows.
            try
            {
                this.projectManager = projectManager;
            }
            catch (Exception ex)
            {
                Log.LogEntry(3, ex.ToString(), LogCategories.Application, TraceEventType.Warning);
                throw;
            }
        }

        /// <summary>
        /// This constructor uses the visual energy 4 database it does not open the connection automatically! 
        /// </summary>
        /// <param name="appContext">The current app context instance</param>
        /// <param name="sqlConnectionStringBuilder">An instance of a SqlConnectionStringBuilder</param>
        /// <param name="projectManager">A project manager used for saving.</param>
        public ReadProfileManager(IAppContext appContext, SqlConnectionStringBuilder sqlConnectionStringBuilder, ProjectManager projectManager)
            : this(appContext, sqlConnectionStringBuilder.ConnectionString, projectManager)
        { }

        #endregion

        /// <summary>
        /// Read data of a metering point without a specific status.
        /// </summary>
        /// <param name="meteringPointGuid"></param>
        /// <param name="dataTableName"></param>
        /// <param name="obisCode"></param>
        /// <param name="firstDate"></param>
        /// <param name="lastDate"></param>
        /// <param name="sortByValue"></param>
        /// <param name="sortDescending"></param>
        /// <param name="fillGaps"></param>
        /// <param name="interpolate"></param>
        /// <param name="fillStart"></param>
        /// <param name="fillEnd"></param>
        /// <returns></returns>
        public DataTable ReadData(Guid meteringPointGuid, string dataTableName, ObisCode obisCode, DateTime firstDate, DateTime lastDate, bool sortByValue, bool sortDescending, bool fillGaps, bool interpolate, bool fillStart, bool fillEnd)
        {
            // Clamps both dates into the smalldatetime range so the procedure never sees an
            // out-of-range DateTime. If firstDate is after lastDate, they are passed through as
            // given.
            try
            {
                initDatabase();

                // A null AppContext means no authenticated user, and the method ends with a
                // SecurityException. The empty-table return below is reached only when the
                // procedure returns no result set.
                if (this.AppContext != null)
                {
                    {
                        if (firstDate < SqlSmallDateTime.MinValue)
                            firstDate = SqlSmallDateTime.MinValue;
                        if (lastDate < SqlSmallDateTime.MinValue)
                            lastDate = SqlSmallDateTime.MinValue;

                        if (firstDate > SqlSmallDateTime.MaxValue)
                            firstDate = SqlSmallDateTime.MaxValue;
                        if (lastDate > SqlSmallDateTime.MaxValue)
                            lastDate = SqlSmallDateTime.MaxValue;

                        // set the read command
                        string procedureName = "datawarehouse_MeasureData_ReadData";
                        using (DbCommand readCommand = db.GetStoredProcCommand(procedureName))
                        {
                            readCommand.CommandTimeout = 60;
                            db.AddInParameter(readCommand, "meteringPointID", DbType.Guid, meteringPointGuid);
                            db.AddInParameter(readCommand, "firstDate", DbType.DateTime, firstDate);
                            db.AddInParameter(readCommand, "lastDate", DbType.DateTime, lastDate);
                            db.AddInParameter(readCommand, "obisGroupA", DbType.Byte, obisCode.GroupA);
                            db.AddInParameter(readCommand, "obisGroupB", DbType.Byte, obisCode.GroupB);
                            db.AddInParameter(readCommand, "obisGroupC", DbType.Byte, obisCode.GroupC);
                            db.AddInParameter(readCommand, "obisGroupD", DbType.Byte, obisCode.GroupD);
                            db.AddInParameter(readCommand, "obisGroupE", DbType.Byte, obisCode.GroupE);
                            db.AddInParameter(readCommand, "obisGroupF", DbType.Byte, obisCode.GroupF);
                            db.AddInParameter(readCommand, "sortByValue", DbType.Boolean, sortByValue);
                            db.AddInParameter(readCommand, "sortDescending", DbType.Boolean, sortDescending);

                            DataSet ds = db.ExecuteDataSet(readCommand);
                            if (ds.Tables.Count > 0)
                            {
                                // set the table name and counter
                                var dt = ds.Tables[0];
                                // The caller's table name is applied so that later merges and
                                // formula lookups can tell the tables apart.
                                dt.TableName = dataTableName;

                                // The StartTimeStamp column is set to TimeStamp less the period length.
                                if (obisCode.IsOfType(ObisCodeType.LoadProfile) || obisCode.IsOfType(ObisCodeType.EnergyFeed))
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        // For interval (Block or Sum) codes the stored start time
                                        // is ignored and recomputed. Example: TimeStamp 10:15 with
                                        // PeriodLength 15 gives StartTimeStamp 10:00.
                                        dr["StartTimeStamp"] = ((DateTime)dr["TimeStamp"]).AddMinutes(-obisCode.PeriodLength);
                                    }
                                }

                                // the data now must be filled automatically if this is enabled
                                if (obisCode.CalculateData && (fillGaps | fillStart | fillEnd))
                                {
                                    // first normalise the start date to the start of the data range
                                    short periodLength = obisCode.PeriodLength;
                                    // Aligns firstDate to a period boundary before gap filling, so
                                    // generated timestamps fall on the same grid as the measured
                                    // ones.
                                    firstDate = LoadProfileValidator.NormaliseTimestampToUpperValue(firstDate, periodLength);

                                    // Replaces the table with a gap-filled copy. GroupA == 0 is
                                    // passed as a flag to the validator. The table name set above
                                    // depends on the validator keeping it.
                                    dt = LoadProfileValidator.CreateValidOrAlternateDataFromDataTable(periodLength, dt, obisCode.GroupA == 0, fillGaps, interpolate, fillStart, fillEnd, firstDate, lastDate);
                                }

                                // This return is inside the using block, so the command is
                                // disposed before the caller gets the table.
                                return dt;
                            }
                        }
                    }

                    return new DataTable(dataTableName);
                }

                throw new SecurityException(Properties.Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.DataExchange, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Read data for the specified parameters. The field names of the returned DataTable are the same as in the SaveData method. 
        /// </summary>
        /// <param name="meteringPointGuid">The same object you used for the SaveData method</param>
        /// <param name="dataTableName">The name of the returned datatable</param>
        /// <param name="obisCode">The obis code you used for the SaveData method</param>
        /// <param name="firstDate">The first date of the period to get back (LOCAL TIME!)</param>
        /// <param name="lastDate">The last date of the period to get back (LOCAL TIME!)</param>
        /// <param name="statusFlags">Array of characters representing the status to filter the data to be read.</param>
        /// <returns>A DataTable with the data</returns>
        public DataTable ReadData(Guid meteringPointGuid, string dataTableName, ObisCode obisCode, DateTime firstDate, DateTime lastDate, char[] statusFlags)
        {
            try
            {
                initDatabase();

                // Builds a quoted, comma-separated list, for example ['A','B'] gives 'A','B'. An
                // empty array gives an empty string, and a null array throws here, before the user
                // check.
                string status = "";
                foreach (char sv in statusFlags)
                {
                    if (!String.IsNullOrEmpty(status))
                        status += ",";
                    // Each flag is wrapped in single quotes because the procedure receives the
                    // list as one string. The format of that string must match what the procedure
                    // expects.
                    status += String.Format("'{0}'", sv);
                }

                if (this.AppContext != null)
                {
                    {
                        if (firstDate < SqlSmallDateTime.MinValue)
                            firstDate = SqlSmallDateTime.MinValue;
                        if (lastDate < SqlSmallDateTime.MinValue)
                            lastDate = SqlSmallDateTime.MinValue;

                        if (firstDate > SqlSmallDateTime.MaxValue)
                            firstDate = SqlSmallDateTime.MaxValue;
                        if (lastDate > SqlSmallDateTime.MaxValue)
                            lastDate = SqlSmallDateTime.MaxValue;

                        // set the read command
                        string procedureName = "datawarehouse_MeasureData_ReadDataByStatus";
                        using (DbCommand readCommand = db.GetStoredProcCommand(procedureName))
                        {
                            readCommand.CommandTimeout = 60;
                            db.AddInParameter(readCommand, "meteringPointID", DbType.Guid, meteringPointGuid);
                            db.AddInParameter(readCommand, "firstDate", DbType.DateTime, firstDate);
                            db.AddInParameter(readCommand, "lastDate", DbType.DateTime, lastDate);
                            db.AddInParameter(readCommand, "obisGroupA", DbType.Byte, obisCode.GroupA);
                            db.AddInParameter(readCommand, "obisGroupB", DbType.Byte, obisCode.GroupB);
                            db.AddInParameter(readCommand, "obisGroupC", DbType.Byte, obisCode.GroupC);
                            db.AddInParameter(readCommand, "obisGroupD", DbType.Byte, obisCode.GroupD);
                            db.AddInParameter(readCommand, "obisGroupE", DbType.Byte, obisCode.GroupE);
                            db.AddInParameter(readCommand, "obisGroupF", DbType.Byte, obisCode.GroupF);
                            db.AddInParameter(readCommand, "status", DbType.String, status);

                            DataSet ds = db.ExecuteDataSet(readCommand);
                            if (ds.Tables.Count > 0)
                            {
                                // set the table name and counter
                                DataTable dt = ds.Tables[0];
                                dt.TableName = dataTableName;

                                // The StartTimeStamp column is set to TimeStamp less the period length.
                                if (obisCode.IsOfType(ObisCodeType.LoadProfile) || obisCode.IsOfType(ObisCodeType.EnergyFeed))
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        dr["StartTimeStamp"] = ((DateTime)dr["TimeStamp"]).AddMinutes(-obisCode.PeriodLength);
                                    }
                                }
                                // Unlike the overload without status, this one never fills gaps,
                                // so the result holds only stored rows.
                                return dt;
                            }
                        }
                    }

                    return new DataTable(dataTableName);
                }

                throw new SecurityException(Properties.Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.DataExchange, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Read the maximum and minimum date for a specific meteringpoint and a corresponding OBIS code
        /// </summary>
        /// <param name="meteringPoint"></param>
        /// <param name="obisCode"></param>
        /// <param name="firstDate"></param>
        /// <param name="lastDate"></param>
        /// <returns></returns>
        public bool ReadDates(MeteringPointBase meteringPoint, ObisCode obisCode, out DateTime firstDate, out DateTime lastDate)
        {
            return ReadDates(meteringPoint.Guid, obisCode, out firstDate, out lastDate);
        }

        /// <summary>
        /// Read the maximum and minimum date for a specific meteringpoint and a corresponding OBIS code
        /// </summary>
        /// <param name="meteringPointGuid"></param>
        /// <param name="obisCode"></param>
        /// <param name="firstDate"></param>
        /// <param name="lastDate"></param>
        /// <returns></returns>
        public bool ReadDates(Guid meteringPointGuid, ObisCode obisCode, out DateTime firstDate, out DateTime lastDate)
        {
            try
            {
                initDatabase();

                if (this.AppContext != null)
                {
                    // set the read command
                    string procedureName = "datawarehouse_MeasureData_GetDates";
                    using (DbCommand readCommand = db.GetStoredProcCommand(procedureName))
                    {
                        readCommand.CommandTimeout = 60;
                        db.AddInParameter(readCommand, "meteringPointID", DbType.Guid, meteringPointGuid);
                        db.AddInParameter(readCommand, "obisGroupA", DbType.Byte, obisCode.GroupA);
                        db.AddInParameter(readCommand, "obisGroupB", DbType.Byte, obisCode.GroupB);
                        db.AddInParameter(readCommand, "obisGroupC", DbType.Byte, obisCode.GroupC);
                        db.AddInParameter(readCommand, "obisGroupD", DbType.Byte, obisCode.GroupD);
                        db.AddInParameter(readCommand, "obisGroupE", DbType.Byte, obisCode.GroupE);
                        db.AddInParameter(readCommand, "obisGroupF", DbType.Byte, obisCode.GroupF);

                        // If the series has no rows, both outputs stay at
                        // SqlSmallDateTime.MinValue and the method still returns true, so callers
                        // must compare against MinValue to detect "no data".
                        firstDate = SqlSmallDateTime.MinValue;
                        lastDate = SqlSmallDateTime.MinValue;

                        using (IDataReader reader = db.ExecuteReader(readCommand))
                        {
                            if (reader.Read())
                            {
                                if (!reader.IsDBNull(reader.GetOrdinal("MinDate")))
                                    firstDate = (DateTime)reader["MinDate"];
                                if (!reader.IsDBNull(reader.GetOrdinal("MaxDate")))
                                    lastDate = (DateTime)reader["MaxDate"];
                            }
                        }
                    }

                    // The method always returns true on success. Failures surface only as
                    // exceptions.
                    return true;
                }

                throw new SecurityException(Properties.Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.DataExchange, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Read the maximum and minimum date for a specific meteringpoint, a corresponding OBIS code and certain status
        /// </summary>
        /// <param name="meteringPointGuid"></param>
        /// <param name="obisCode"></param>
        /// <param name="statusFlags"></param>
        /// <param name="firstDate"></param>
        /// <param name="lastDate"></param>
        /// <returns></returns>
        public bool ReadDates(Guid meteringPointGuid, ObisCode obisCode, char[] statusFlags, out DateTime firstDate, out DateTime lastDate)
        {
            try
            {
                initDatabase();

                if (this.AppContext != null)
                {
                    string status = "";
                    foreach (char sv in statusFlags)
                    {
                        if (!String.IsNullOrEmpty(status))
                            status += ",";
                        status += String.Format("'{0}'", sv);
                    }

                    // set the read command
                    string procedureName = "datawarehouse_MeasureData_GetDatesByStatus";
                    using (DbCommand readCommand = db.GetStoredProcCommand(procedureName))
                    {
                        readCommand.CommandTimeout = 60;
                        db.AddInParameter(readCommand, "meteringPointID", DbType.Guid, meteringPointGuid);
                        db.AddInParameter(readCommand, "obisGroupA", DbType.Byte, obisCode.GroupA);
                        db.AddInParameter(readCommand, "obisGroupB", DbType.Byte, obisCode.GroupB);
                        db.AddInParameter(readCommand, "obisGroupC", DbType.Byte, obisCode.GroupC);
                        db.AddInParameter(readCommand, "obisGroupD", DbType.Byte, obisCode.GroupD);
                        db.AddInParameter(readCommand, "obisGroupE", DbType.Byte, obisCode.GroupE);
                        db.AddInParameter(readCommand, "obisGroupF", DbType.Byte, obisCode.GroupF);
                        db.AddInParameter(readCommand, "status", DbType.String, status);

                        firstDate = SqlSmallDateTime.MinValue;
                        lastDate = SqlSmallDateTime.MinValue;

                        using (IDataReader reader = db.ExecuteReader(readCommand))
                        {
                            if (reader.Read())
                            {
                                if (!reader.IsDBNull(reader.GetOrdinal("MinDate")))
                                    firstDate = (DateTime)reader["MinDate"];
                                if (!reader.IsDBNull(reader.GetOrdinal("MaxDate")))
                                    lastDate = (DateTime)reader["MaxDate"];
                            }
                        }
                    }

                    return true;
                }

                throw new SecurityException(Properties.Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.DataExchange, TraceEventType.Error);
                throw;
            }
        }

        public string[] ReadObisCodes(Guid meteringPointGuid)
        {
            // No documentation block. This overload reads obis codes over the full smalldatetime
            // range.
            return ReadObisCodes(meteringPointGuid, SqlSmallDateTime.MinValue, SqlSmallDateTime.MaxValue);
        }

        /// <summary>
        /// Read the different obis codes of a metering point from the database.
        /// </summary>
        /// <param name="meteringPoint">The metering point to use</param>
        /// <returns>An array of strings</returns>
        public string[] ReadObisCodes(MeteringPointBase meteringPoint)
        {
            return ReadObisCodes(meteringPoint.Guid, SqlSmallDateTime.MinValue, SqlSmallDateTime.MaxValue);
        }

        /// <summary>
        /// Read the different obis codes of a metering point from the database.
        /// </summary>
        /// <param name="meteringPoint">The metering point to use</param>
        /// <param name="firstDate">First date of read</param>
        /// <param name="lastDate">Last date of read</param>
        /// <returns>An array of strings</returns>
        public string[] ReadObisCodes(MeteringPointBase meteringPoint, DateTime firstDate, DateTime lastDate)
        {
            return ReadObisCodes(meteringPoint.Guid, firstDate, lastDate);
        }

        /// <summary>
        /// Read the different obis codes of a metering point from the database.
        /// </summary>
        /// <param name="meteringPointGuid">The metering point to use</param>
        /// <param name="firstDate">First date of read</param>
        /// <param name="lastDate">Last date of read</param>
        /// <returns>An array of strings</returns>
        public string[] ReadObisCodes(Guid meteringPointGuid, DateTime firstDate, DateTime lastDate)
        {
            try
            {
                initDatabase();

                if (this.AppContext != null)
                {
                    // validate dates
                    if (firstDate < SqlSmallDateTime.MinValue)
                        firstDate = SqlSmallDateTime.MinValue;
                    if (lastDate < SqlSmallDateTime.MinValue)
                        lastDate = SqlSmallDateTime.MinValue;

                    if (firstDate > SqlSmallDateTime.MaxValue)
                        firstDate = SqlSmallDateTime.MaxValue;
                    if (lastDate > SqlSmallDateTime.MaxValue)
                        lastDate = SqlSmallDateTime.MaxValue;

                    // set the read command
                    string procedureName = "datawarehouse_MeasureData_GetObisCodes";
                    using (DbCommand readCommand = db.GetStoredProcCommand(procedureName))
                    {
                        readCommand.CommandTimeout = 60;
                        db.AddInParameter(readCommand, "meteringPointID", DbType.Guid, meteringPointGuid);
                        db.AddInParameter(readCommand, "firstDate", DbType.DateTime, firstDate);
                        db.AddInParameter(readCommand, "lastDate", DbType.DateTime, lastDate);
                        List<string> list = new List<string>();
                        using (IDataReader reader = db.ExecuteReader(readCommand))
                        {
                            while (reader.Read())
                            {
                                // Returns the codes in the textual form the procedure produces.
                                // The list has no duplicate removal beyond what the procedure
                                // does.
                                list.Add(reader["obisCode"].ToString());
                            }
                        }

                        return list.ToArray();
                    }

                }

                throw new SecurityException(Properties.Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.DataExchange, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Read the aggregated values using the different aggregate function (MIN, MAX, AVG, SUM, COUNT)
        /// </summary>
        /// <param name="meteringPoint">The meteringPoint to use</param>
        /// <param name="obisCode">The obisCode to use</param>
        /// <param name="firstDate">The first date of the period to get back (LOCAL TIME!)</param>
        /// <param name="lastDate">The last date of the period to get back (LOCAL TIME!)</param>
        /// <param name="minValue">The min value of the selected period</param>
        /// <param name="maxValue">The max value of the selected period</param>
        /// <param name="avgValue">The avg value of the selected period</param>
        /// <param name="sumValue">The sum value of the selected period</param>
        /// <param name="recordCount">The count value of the selected period</param>
        /// <returns></returns>
        public bool ReadAggregateValues(MeteringPointBase meteringPoint, ObisCode obisCode, DateTime firstDate, DateTime lastDate, out decimal minValue, out decimal maxValue, out decimal avgValue, out decimal sumValue, out int recordCount)
        {
            return ReadAggregateValues(meteringPoint.Guid, obisCode, firstDate, lastDate, out minValue, out maxValue, out avgValue, out sumValue, out recordCount);
        }

        /// <summary>
        /// Read the aggregated values using the different aggregate function (MIN, MAX, AVG, SUM, COUNT)
        /// </summary>
        /// <param name="meteringPointGuid">The meteringPointGuid to use</param>
        /// <param name="obisCode">The obisCode to use</param>
        /// <param name="firstDate">The first date of the period to get back (LOCAL TIME!)</param>
        /// <param name="lastDate">The last date of the period to get back (LOCAL TIME!)</param>
        /// <param name="minValue">The min value of the selected period</param>
        /// <param name="maxValue">The max value of the selected period</param>
        /// <param name="avgValue">The avg value of the selected period</param>
        /// <param name="sumValue">The sum value of the selected period</param>
        /// <param name="recordCount">The count value of the selected period</param>
        /// <returns></returns>
        public bool ReadAggregateValues(Guid meteringPointGuid, ObisCode obisCode, DateTime firstDate, DateTime lastDate, out decimal minValue, out decimal maxValue, out decimal avgValue, out decimal sumValue, out int recordCount)
        {
            try
            {
                // Here the user check comes before initDatabase, unlike ReadData, so an
                // unauthenticated call never opens the database.
                if (this.AppContext != null)
                {
                    initDatabase();

                    // validate dates
                    if (firstDate < SqlSmallDateTime.MinValue)
                        firstDate = SqlSmallDateTime.MinValue;
                    if (lastDate < SqlSmallDateTime.MinValue)
                        lastDate = SqlSmallDateTime.MinValue;

                    if (firstDate > SqlSmallDateTime.MaxValue)
                        firstDate = SqlSmallDateTime.MaxValue;
                    if (lastDate > SqlSmallDateTime.MaxValue)
                        lastDate = SqlSmallDateTime.MaxValue;

                    // set the read command
                    string procedureName = "datawarehouse_MeasureData_GetAggregateValues";
                    using (DbCommand readCommand = db.GetStoredProcCommand(procedureName))
                    {
                        readCommand.CommandTimeout = 60;
                        db.AddInParameter(readCommand, "meteringPointID", DbType.Guid, meteringPointGuid);
                        db.AddInParameter(readCommand, "firstDate", DbType.DateTime, firstDate);
                        db.AddInParameter(readCommand, "lastDate", DbType.DateTime, lastDate);
                        db.AddInParameter(readCommand, "obisGroupA", DbType.Byte, obisCode.GroupA);
                        db.AddInParameter(readCommand, "obisGroupB", DbType.Byte, obisCode.GroupB);
                        db.AddInParameter(readCommand, "obisGroupC", DbType.Byte, obisCode.GroupC);
                        db.AddInParameter(readCommand, "obisGroupD", DbType.Byte, obisCode.GroupD);
                        db.AddInParameter(readCommand, "obisGroupE", DbType.Byte, obisCode.GroupE);
                        db.AddInParameter(readCommand, "obisGroupF", DbType.Byte, obisCode.GroupF);
                        using (IDataReader reader = db.ExecuteReader(readCommand))
                        {
                            // Every output is -1 when no row comes back or a column is NULL, so -1
                            // marks "no value". Do not read it as a measured figure.
                            recordCount = -1;
                            minValue = -1;
                            maxValue = -1;
                            avgValue = -1;
                            sumValue = -1;
                            if (reader.Read())
                            {
                                if (!reader.IsDBNull(reader.GetOrdinal("RecordCount")))
                                    recordCount = (int)reader["RecordCount"];
                                if (!reader.IsDBNull(reader.GetOrdinal("MinValue")))
                                    minValue = (decimal)reader["MinValue"];
                                if (!reader.IsDBNull(reader.GetOrdinal("MaxValue")))
                                    maxValue = (decimal)reader["MaxValue"];
                                if (!reader.IsDBNull(reader.GetOrdinal("AvgValue")))
                                    avgValue = (decimal)reader["AvgValue"];
                                if (!reader.IsDBNull(reader.GetOrdinal("SumValue")))
                                    sumValue = (decimal)reader["SumValue"];
                            }
                        }
                    }

                    return true;
                }

                throw new SecurityException(Properties.Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.DataExchange, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Read the timestamp for the first value the value of which equals the argument value. Only the metering point and obis code are 
        /// limited. The first and last date is used to narrow the search.
        /// </summary>
        /// <param name="meteringPointGuid">The metering point to check</param>
        /// <param name="obisCode">The obis code of the meteringpoint</param>
        /// <param name="firstDate">The first date if the period to check</param>
        /// <param name="lastDate">The last date of the period to check</param>
        /// <param name="value">The value to search for</param>
        /// <returns>The timestamp of the value found, or if no value was found SqlSmallDateTime.MinValue</returns>
        public DateTime ReadTimeStampOfValue(Guid meteringPointGuid, ObisCode obisCode, DateTime firstDate, DateTime lastDate, decimal value)
        {
            try
            {
                if (this.AppContext != null)
                {
                    initDatabase();

                    // validate dates
                    if (firstDate < SqlSmallDateTime.MinValue)
                        firstDate = SqlSmallDateTime.MinValue;
                    if (lastDate < SqlSmallDateTime.MinValue)
                        lastDate = SqlSmallDateTime.MinValue;

                    if (firstDate > SqlSmallDateTime.MaxValue)
                        firstDate = SqlSmallDateTime.MaxValue;
                    if (lastDate > SqlSmallDateTime.MaxValue)
                        lastDate = SqlSmallDateTime.MaxValue;

                    // set the read command
                    string procedureName = "datawarehouse_MeasureData_GetTimeStampOfValue";
                    using (DbCommand readCommand = db.GetStoredProcCommand(procedureName))
                    {
                        readCommand.CommandTimeout = 60;
                        db.AddInParameter(readCommand, "meteringPointID", DbType.Guid, meteringPointGuid);
                        db.AddInParameter(readCommand, "firstDate", DbType.DateTime, firstDate);
                        db.AddInParameter(readCommand, "lastDate", DbType.DateTime, lastDate);
                        db.AddInParameter(readCommand, "value", DbType.Decimal, value);
                        db.AddInParameter(readCommand, "obisGroupA", DbType.Byte, obisCode.GroupA);
                        db.AddInParameter(readCommand, "obisGroupB", DbType.Byte, obisCode.GroupB);
                        db.AddInParameter(readCommand, "obisGroupC", DbType.Byte, obisCode.GroupC);
                        db.AddInParameter(readCommand, "obisGroupD", DbType.Byte, obisCode.GroupD);
                        db.AddInParameter(readCommand, "obisGroupE", DbType.Byte, obisCode.GroupE);
                        db.AddInParameter(readCommand, "obisGroupF", DbType.Byte, obisCode.GroupF);
                        // MinValue is the "not found" result; it is also returned when the
                        // matching row has a NULL timestamp.
                        DateTime timeStamp = SqlSmallDateTime.MinValue;
                        using (IDataReader reader = db.ExecuteReader(readCommand))
                        {
                            if (reader.Read())
                            {
                                if (!reader.IsDBNull(reader.GetOrdinal("TimeStamp")))
                                    timeStamp = (DateTime)reader["TimeStamp"];
                            }
                        }

                        return timeStamp;
                    }

                }

                throw new SecurityException(Properties.Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.DataExchange, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Read the sum value using the SUM aggregate function
        /// </summary>
        /// <param name="meteringPointGuid">The meteringPointGuid to use</param>
        /// <param name="obisCode">The obisCode to use</param>
        /// <param name="firstDate">The first date of the period to get back (UTC)</param>
        /// <param name="lastDate">The last date of the period to get back (UTC)</param>
        /// <param name="sumValue">The sum value of the selected period</param>
        /// <param name="status">The status of the selected period</param>
        /// <returns></returns>
        public bool ReadSumValue(Guid meteringPointGuid, ObisCode obisCode, DateTime firstDate, DateTime lastDate, out decimal sumValue, out char status)
        {
            // Defaults validateStatus to true, which costs two extra queries (dates and count)
            // unless the status is already missing.
            return ReadSumValue(meteringPointGuid, obisCode, firstDate, lastDate, true, out sumValue, out status);
        }

        /// <summary>
        /// Read the sum value using the SUM aggregate function
        /// </summary>
        /// <param name="meteringPointGuid">The meteringPointGuid to use</param>
        /// <param name="obisCode">The obisCode to use</param>
        /// <param name="firstDate">The first date of the period to get back (UTC)</param>
        /// <param name="lastDate">The last date of the period to get back (UTC)</param>
        /// <param name="validateStatus">If true the returned status can be something else than the status aggregated in the database</param>
        /// <param name="sumValue">The sum value of the selected period</param>
        /// <param name="status">The status of the selected period</param>
        /// <returns></returns>
        public bool ReadSumValue(Guid meteringPointGuid, ObisCode obisCode, DateTime firstDate, DateTime lastDate, bool validateStatus, out decimal sumValue, out char status)
        {
            try
            {
                if (this.AppContext != null)
                {
                    initDatabase();

                    // validate dates
                    if (firstDate < SqlSmallDateTime.MinValue)
                        firstDate = SqlSmallDateTime.MinValue;
                    if (lastDate < SqlSmallDateTime.MinValue)
                        lastDate = SqlSmallDateTime.MinValue;

                    if (firstDate > SqlSmallDateTime.MaxValue)
                        firstDate = SqlSmallDateTime.MaxValue;
                    if (lastDate > SqlSmallDateTime.MaxValue)
                        lastDate = SqlSmallDateTime.MaxValue;

                    // set the read command
                    string procedureName = "datawarehouse_MeasureData_GetSumValue";
                    using (DbCommand readCommand = db.GetStoredProcCommand(procedureName))
                    {
                        readCommand.CommandTimeout = 60;
                        db.AddInParameter(readCommand, "meteringPointID", DbType.Guid, meteringPointGuid);
                        db.AddInParameter(readCommand, "firstDate", DbType.DateTime, firstDate);
                        db.AddInParameter(readCommand, "lastDate", DbType.DateTime, lastDate);
                        db.AddInParameter(readCommand, "obisGroupA", DbType.Byte, obisCode.GroupA);
                        db.AddInParameter(readCommand, "obisGroupB", DbType.Byte, obisCode.GroupB);
                        db.AddInParameter(readCommand, "obisGroupC", DbType.Byte, obisCode.GroupC);
                        db.AddInParameter(readCommand, "obisGroupD", DbType.Byte, obisCode.GroupD);
                        db.AddInParameter(readCommand, "obisGroupE", DbType.Byte, obisCode.GroupE);
                        db.AddInParameter(readCommand, "obisGroupF", DbType.Byte, obisCode.GroupF);
                        using (IDataReader reader = db.ExecuteReader(readCommand))
                        {
                            // The defaults mean "no data": value 0 and status missing. They are
                            // kept if the reader returns no row.
                            sumValue = 0;
                            status = StatusFlag.VE4_MISSING.Status;
                            if (reader.Read())
                            {
                                if (!reader.IsDBNull(reader.GetOrdinal("SumValue")))
                                    sumValue = (decimal)reader["SumValue"];
                                if (!reader.IsDBNull(reader.GetOrdinal("Status")))
                                    status = reader["Status"].ToString()[0];

                                // If the period is not in range of the timestamps the status is set to missing
                                // In this case, at least in MSSQL, the stored procedure returns with null values --> we have to read the 
                                // timestamps of the metering point anr re-validate the status!
                                if (validateStatus && status != StatusFlag.VE4_MISSING.Status)
                                {
                                    //  Get the timestamps of this metering poit and obis code from database and use it in validation
                                    DateTime mpFirstDate, mpLastDate;
                                    // The return value is ignored. If the series is empty, both
                                    // dates stay at MinValue, and ValidateTimeSpan then marks the
                                    // status missing because the last date falls before lastDate.
                                    ReadDates(meteringPointGuid, obisCode, out mpFirstDate, out mpLastDate);

                                    // Passes true, so ValidateTimeSpan also compares the record
                                    // count. It calls ReadRecordCount with validateStatus false,
                                    // which stops the recursion.
                                    status = ValidateTimeSpan(obisCode, meteringPointGuid, firstDate, lastDate, mpFirstDate, mpLastDate, status, true);
                                }
                            }
                        }
                    }

                    return true;
                }

                throw new SecurityException(Properties.Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.DataExchange, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Read the average value using the AVG aggregate function
        /// </summary>
        /// <param name="meteringPointGuid">The meteringPointGuid to use</param>
        /// <param name="obisCode">The obisCode to use</param>
        /// <param name="firstDate">The first date of the period to get back (UTC)</param>
        /// <param name="lastDate">The last date of the period to get back (UTC)</param>
        /// <param name="avgValue">The avg value of the selected period</param>
        /// <param name="status">The status of the selected period</param>
        /// <returns></returns>
        public bool ReadAvgValue(Guid meteringPointGuid, ObisCode obisCode, DateTime firstDate, DateTime lastDate, out decimal avgValue, out char status)
        {
            return ReadAvgValue(meteringPointGuid, obisCode, firstDate, lastDate, true, out avgValue, out status);
        }

        /// <summary>
        /// Read the average value using the AVG aggregate function
        /// </summary>
        /// <param name="meteringPointGuid">The meteringPointGuid to use</param>
        /// <param name="obisCode">The obisCode to use</param>
        /// <param name="firstDate">The first date of the period to get back (UTC)</param>
        /// <param name="lastDate">The last date of the period to get back (UTC)</param>
        /// <param name="validateStatus">If true the returned status can be something else than the status aggregated in the database</param>
        /// <param name="avgValue">The avg value of the selected period</param>
        /// <param name="status">The status of the selected period</param>
        /// <returns></returns>
        public bool ReadAvgValue(Guid meteringPointGuid, ObisCode obisCode, DateTime firstDate, DateTime lastDate, bool validateStatus, out decimal avgValue, out char status)
        {
            try
            {
                if (this.AppContext != null)
                {
                    initDatabase();

                    // validate dates
                    if (firstDate < SqlSmallDateTime.MinValue)
                        firstDate = SqlSmallDateTime.MinValue;
                    if (lastDate < SqlSmallDateTime.MinValue)
                        lastDate = SqlSmallDateTime.MinValue;

                    if (firstDate > SqlSmallDateTime.MaxValue)
                        firstDate = SqlSmallDateTime.MaxValue;
                    if (lastDate > SqlSmallDateTime.MaxValue)
                        lastDate = SqlSmallDateTime.MaxValue;

                    // set the read command
                    string procedureName = "datawarehouse_MeasureData_GetAvgValue";
                    using (DbCommand readCommand = db.GetStoredProcCommand(procedureName))
                    {
                        readCommand.CommandTimeout = 60;
                        db.AddInParameter(readCommand, "meteringPointID", DbType.Guid, meteringPointGuid);
                        db.AddInParameter(readCommand, "firstDate", DbType.DateTime, firstDate);
                        db.AddInParameter(readCommand, "lastDate", DbType.DateTime, lastDate);
                        db.AddInParameter(readCommand, "obisGroupA", DbType.Byte, obisCode.GroupA);
                        db.AddInParameter(readCommand, "obisGroupB", DbType.Byte, obisCode.GroupB);
                        db.AddInParameter(readCommand, "obisGroupC", DbType.Byte, obisCode.GroupC);
                        db.AddInParameter(readCommand, "obisGroupD", DbType.Byte, obisCode.GroupD);
                        db.AddInParameter(readCommand, "obisGroupE", DbType.Byte, obisCode.GroupE);
                        db.AddInParameter(readCommand, "obisGroupF", DbType.Byte, obisCode.GroupF);
                        using (IDataReader reader = db.ExecuteReader(readCommand))
                        {
                            avgValue = 0;
                            status = StatusFlag.VE4_MISSING.Status;
                            if (reader.Read())
                            {
                                if (!reader.IsDBNull(reader.GetOrdinal("AvgValue")))
                                    avgValue = (decimal)reader["AvgValue"];
                                if (!reader.IsDBNull(reader.GetOrdinal("Status")))
                                    status = reader["Status"].ToString()[0];

                                // If the period is not in range of the timestamps the status is set to missing
                                // In this case, at least in MSSQL, the stored procedure returns with null values --> we have to read the 
                                // timestamps of the metering point anr re-validate the status!
                                if (validateStatus && status != StatusFlag.VE4_MISSING.Status)
                                {
                                    //  Get the timestamps of this metering poit and obis code from database and use it in validation
                                    DateTime mpFirstDate, mpLastDate;
                                    ReadDates(meteringPointGuid, obisCode, out mpFirstDate, out mpLastDate);

                                    status = ValidateTimeSpan(obisCode, meteringPointGuid, firstDate, lastDate, mpFirstDate, mpLastDate, status, true);
                                }
                            }
                        }
                    }

                    return true;
                }

                throw new SecurityException(Properties.Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.DataExchange, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Read the minimum value using the MIN aggregate function
        /// </summary>
        /// <param name="meteringPointGuid">The meteringPointGuid to use</param>
        /// <param name="obisCode">The obisCode to use</param>
        /// <param name="firstDate">The first date of the period to get back (UTC)</param>
        /// <param name="lastDate">The last date of the period to get back (UTC)</param>
        /// <param name="minValue">The min value of the selected period</param>
        /// <param name="status">The status of the selected period</param>
        /// <returns></returns>
        public bool ReadMinValue(Guid meteringPointGuid, ObisCode obisCode, DateTime firstDate, DateTime lastDate, out decimal minValue, out char status)
        {
            return ReadMinValue(meteringPointGuid, obisCode, firstDate, lastDate, true, out minValue, out status);
        }

        /// <summary>
        /// Read the minimum value using the MIN aggregate function
        /// </summary>
        /// <param name="meteringPointGuid">The meteringPointGuid to use</param>
        /// <param name="obisCode">The obisCode to use</param>
        /// <param name="firstDate">The first date of the period to get back (UTC)</param>
        /// <param name="lastDate">The last date of the period to get back (UTC)</param>
        /// <param name="validateStatus">If true the returned status can be something else than the status aggregated in the database</param>
        /// <param name="minValue">The min value of the selected period</param>
        /// <param name="status">The status of the selected period</param>
        /// <returns></returns>
        public bool ReadMinValue(Guid meteringPointGuid, ObisCode obisCode, DateTime firstDate, DateTime lastDate, bool validateStatus, out decimal minValue, out char status)
        {
            try
            {
                if (this.AppContext != null)
                {
                    initDatabase();

                    // validate dates
                    if (firstDate < SqlSmallDateTime.MinValue)
                        firstDate = SqlSmallDateTime.MinValue;
                    if (lastDate < SqlSmallDateTime.MinValue)
                        lastDate = SqlSmallDateTime.MinValue;

                    if (firstDate > SqlSmallDateTime.MaxValue)
                        firstDate = SqlSmallDateTime.MaxValue;
                    if (lastDate > SqlSmallDateTime.MaxValue)
                        lastDate = SqlSmallDateTime.MaxValue;

                    // set the read command
                    string procedureName = "datawarehouse_MeasureData_GetMinValue";
                    using (DbCommand readCommand = db.GetStoredProcCommand(procedureName))
                    {
                        readCommand.CommandTimeout = 60;
                        db.AddInParameter(readCommand, "meteringPointID", DbType.Guid, meteringPointGuid);
                        db.AddInParameter(readCommand, "firstDate", DbType.DateTime, firstDate);
                        db.AddInParameter(readCommand, "lastDate", DbType.DateTime, lastDate);
                        db.AddInParameter(readCommand, "obisGroupA", DbType.Byte, obisCode.GroupA);
                        db.AddInParameter(readCommand, "obisGroupB", DbType.Byte, obisCode.GroupB);
                        db.AddInParameter(readCommand, "obisGroupC", DbType.Byte, obisCode.GroupC);
                        db.AddInParameter(readCommand, "obisGroupD", DbType.Byte, obisCode.GroupD);
                        db.AddInParameter(readCommand, "obisGroupE", DbType.Byte, obisCode.GroupE);
                        db.AddInParameter(readCommand, "obisGroupF", DbType.Byte, obisCode.GroupF);
                        using (IDataReader reader = db.ExecuteReader(readCommand))
                        {
                            minValue = 0;
                            status = StatusFlag.VE4_MISSING.Status;
                            if (reader.Read())
                            {
                                if (!reader.IsDBNull(reader.GetOrdinal("MinValue")))
                                    minValue = (decimal)reader["MinValue"];
                                if (!reader.IsDBNull(reader.GetOrdinal("Status")))
                                    status = reader["Status"].ToString()[0];

                                // If the period is not in range of the timestamps the status is set to missing
                                // In this case, at least in MSSQL, the stored procedure returns with null values --> we have to read the 
                                // timestamps of the metering point anr re-validate the status!
                                if (validateStatus && status != StatusFlag.VE4_MISSING.Status)
                                {
                                    //  Get the timestamps of this metering poit and obis code from database and use it in validation
                                    DateTime mpFirstDate, mpLastDate;
                                    ReadDates(meteringPointGuid, obisCode, out mpFirstDate, out mpLastDate);

                                    status = ValidateTimeSpan(obisCode, meteringPointGuid, firstDate, lastDate, mpFirstDate, mpLastDate, status, true);
                                }
                            }
                        }
                    }

                    return true;
                }

                throw new SecurityException(Properties.Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.DataExchange, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Read the maximum value using the MAX aggregate function
        /// </summary>
        /// <param name="meteringPointGuid">The meteringPointGuid to use</param>
        /// <param name="obisCode">The obisCode to use</param>
        /// <param name="firstDate">The first date of the period to get back (UTC)</param>
        /// <param name="lastDate">The last date of the period to get back (UTC)</param>
        /// <param name="maxValue">The max value of the selected period</param>
        /// <param name="status">The status of the selected period</param>
        /// <returns></returns>
        public bool ReadMaxValue(Guid meteringPointGuid, ObisCode obisCode, DateTime firstDate, DateTime lastDate, out decimal maxValue, out char status)
        {
            return ReadMaxValue(meteringPointGuid, obisCode, firstDate, lastDate, true, out maxValue, out status);
        }

        /// <summary>
        /// Read the maximum value using the MAX aggregate function
        /// </summary>
        /// <param name="meteringPointGuid">The meteringPointGuid to use</param>
        /// <param name="obisCode">The obisCode to use</param>
        /// <param name="firstDate">The first date of the period to get back (UTC)</param>
        /// <param name="lastDate">The last date of the period to get back (UTC)</param>
        /// <param name="validateStatus">If true the returned status can be something else than the status aggregated in the database</param>
        /// <param name="maxValue">The max value of the selected period</param>
        /// <param name="status">The status of the selected period</param>
        /// <returns></returns>
        public bool ReadMaxValue(Guid meteringPointGuid, ObisCode obisCode, DateTime firstDate, DateTime lastDate, bool validateStatus, out decimal maxValue, out char status)
        {
            try
            {
                if (this.AppContext != null)
                {
                    initDatabase();

                    // validate dates
                    if (firstDate < SqlSmallDateTime.MinValue)
                        firstDate = SqlSmallDateTime.MinValue;
                    if (lastDate < SqlSmallDateTime.MinValue)
                        lastDate = SqlSmallDateTime.MinValue;

                    if (firstDate > SqlSmallDateTime.MaxValue)
                        firstDate = SqlSmallDateTime.MaxValue;
                    if (lastDate > SqlSmallDateTime.MaxValue)
                        lastDate = SqlSmallDateTime.MaxValue;

                    // set the read command
                    string procedureName = "datawarehouse_MeasureData_GetMaxValue";
                    using (DbCommand readCommand = db.GetStoredProcCommand(procedureName))
                    {
                        readCommand.CommandTimeout = 60;
                        db.AddInParameter(readCommand, "meteringPointID", DbType.Guid, meteringPointGuid);
                        db.AddInParameter(readCommand, "firstDate", DbType.DateTime, firstDate);
                        db.AddInParameter(readCommand, "lastDate", DbType.DateTime, lastDate);
                        db.AddInParameter(readCommand, "obisGroupA", DbType.Byte, obisCode.GroupA);
                        db.AddInParameter(readCommand, "obisGroupB", DbType.Byte, obisCode.GroupB);
                        db.AddInParameter(readCommand, "obisGroupC", DbType.Byte, obisCode.GroupC);
                        db.AddInParameter(readCommand, "obisGroupD", DbType.Byte, obisCode.GroupD);
                        db.AddInParameter(readCommand, "obisGroupE", DbType.Byte, obisCode.GroupE);
                        db.AddInParameter(readCommand, "obisGroupF", DbType.Byte, obisCode.GroupF);
                        using (IDataReader reader = db.ExecuteReader(readCommand))
                        {
                            maxValue = 0;
                            status = StatusFlag.VE4_MISSING.Status;
                            if (reader.Read())
                            {
                                if (!reader.IsDBNull(reader.GetOrdinal("MaxValue")))
                                    maxValue = (decimal)reader["MaxValue"];
                                if (!reader.IsDBNull(reader.GetOrdinal("Status")))
                                    status = reader["Status"].ToString()[0];

                                // If the period is not in range of the timestamps the status is set to missing
                                // In this case, at least in MSSQL, the stored procedure returns with null values --> we have to read the 
                                // timestamps of the metering point anr re-validate the status!
                                if (validateStatus && status != StatusFlag.VE4_MISSING.Status)
                                {
                                    //  Get the timestamps of this metering poit and obis code from database and use it in validation
                                    DateTime mpFirstDate, mpLastDate;
                                    ReadDates(meteringPointGuid, obisCode, out mpFirstDate, out mpLastDate);

                                    status = ValidateTimeSpan(obisCode, meteringPointGuid, firstDate, lastDate, mpFirstDate, mpLastDate, status, true);
                                }
                            }
                        }
                    }

                    return true;
                }

                throw new SecurityException(Properties.Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.DataExchange, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Read the record count using the COUNT aggregate function
        /// </summary>
        /// <param name="meteringPointGuid">The meteringPointGuid to use</param>
        /// <param name="obisCode">The obisCode to use</param>
        /// <param name="firstDate">The first date of the period to get back (UTC)</param>
        /// <param name="lastDate">The last date of the period to get back (UTC)</param>
        /// <param name="recordCount">The count value of the selected period</param>
        /// <param name="status">The status of the selected period</param>
        /// <returns></returns>
        public bool ReadRecordCount(Guid meteringPointGuid, ObisCode obisCode, DateTime firstDate, DateTime lastDate, out int recordCount, out char status)
        {
            return ReadRecordCount(meteringPointGuid, obisCode, firstDate, lastDate, true, out recordCount, out status);
        }

        /// <summary>
        /// Read the record count using the COUNT aggregate function
        /// </summary>
        /// <param name="meteringPointGuid">The meteringPointGuid to use</param>
        /// <param name="obisCode">The obisCode to use</param>
        /// <param name="firstDate">The first date of the period to get back (UTC)</param>
        /// <param name="lastDate">The last date of the period to get back (UTC)</param>
        /// <param name="validateStatus">If true the returned status can be something else than the status aggregated in the database</param>
        /// <param name="recordCount">The count value of the selected period</param>
        /// <param name="status">The status of the selected period</param>
        /// <returns></returns>
        public bool ReadRecordCount(Guid meteringPointGuid, ObisCode obisCode, DateTime firstDate, DateTime lastDate, bool validateStatus, out int recordCount, out char status)
        {
            try
            {
                if (this.AppContext != null)
                {
                    initDatabase();

                    // validate dates
                    if (firstDate < SqlSmallDateTime.MinValue)
                        firstDate = SqlSmallDateTime.MinValue;
                    if (lastDate < SqlSmallDateTime.MinValue)
                        lastDate = SqlSmallDateTime.MinValue;

                    if (firstDate > SqlSmallDateTime.MaxValue)
                        firstDate = SqlSmallDateTime.MaxValue;
                    if (lastDate > SqlSmallDateTime.MaxValue)
                        lastDate = SqlSmallDateTime.MaxValue;

                    // set the read command
                    string procedureName = "datawarehouse_MeasureData_GetRecordCount";
                    using (DbCommand readCommand = db.GetStoredProcCommand(procedureName))
                    {
                        readCommand.CommandTimeout = 60;
                        db.AddInParameter(readCommand, "meteringPointID", DbType.Guid, meteringPointGuid);
                        db.AddInParameter(readCommand, "firstDate", DbType.DateTime, firstDate);
                        db.AddInParameter(readCommand, "lastDate", DbType.DateTime, lastDate);
                        db.AddInParameter(readCommand, "obisGroupA", DbType.Byte, obisCode.GroupA);
                        db.AddInParameter(readCommand, "obisGroupB", DbType.Byte, obisCode.GroupB);
                        db.AddInParameter(readCommand, "obisGroupC", DbType.Byte, obisCode.GroupC);
                        db.AddInParameter(readCommand, "obisGroupD", DbType.Byte, obisCode.GroupD);
                        db.AddInParameter(readCommand, "obisGroupE", DbType.Byte, obisCode.GroupE);
                        db.AddInParameter(readCommand, "obisGroupF", DbType.Byte, obisCode.GroupF);
                        using (IDataReader reader = db.ExecuteReader(readCommand))
                        {
                            recordCount = 0;
                            status = StatusFlag.VE4_MISSING.Status;
                            if (reader.Read())
                            {
                                if (!reader.IsDBNull(reader.GetOrdinal("RecordCount")))
                                    recordCount = (int)reader["RecordCount"];
                                if (!reader.IsDBNull(reader.GetOrdinal("Status")))
                                    status = reader["Status"].ToString()[0];

                                // If the period is not in range of the timestamps the status is set to missing
                                // In this case, at least in MSSQL, the stored procedure returns with null values --> we have to read the 
                                // timestamps of the metering point anr re-validate the status!
                                if (validateStatus && status != StatusFlag.VE4_MISSING.Status)
                                {
                                    //  Get the timestamps of this metering poit and obis code from database and use it in validation
                                    DateTime mpFirstDate, mpLastDate;
                                    ReadDates(meteringPointGuid, obisCode, out mpFirstDate, out mpLastDate);

                                    // Passes false here. With true, ValidateTimeSpan would call
                                    // ReadRecordCount again and double the queries.
                                    status = ValidateTimeSpan(obisCode, meteringPointGuid, firstDate, lastDate, mpFirstDate, mpLastDate, status, false);
                                }
                            }
                        }
                    }

                    return true;
                }

                throw new SecurityException(Properties.Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.DataExchange, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Read data for the specified plant. The field names of the returned DataTable are the same as in the SaveData method. 
        /// </summary>
        /// <param name="plantGuid">The plant to read the data for</param>
        /// <param name="obisCode">The obis code you used for the SaveData method</param>
        /// <param name="firstDate">The first date of the period to get back (LOCAL TIME!)</param>
        /// <param name="lastDate">The last date of the period to get back (LOCAL TIME!)</param>
        /// <returns>A DataTable with the data</returns>
        public DataSet ReadData(Guid plantGuid, ObisCode obisCode, DateTime firstDate, DateTime lastDate)
        {
            try
            {
                initDatabase();

                if (this.AppContext != null)
                {
                    {
                        if (firstDate < SqlSmallDateTime.MinValue)
                            firstDate = SqlSmallDateTime.MinValue;
                        if (lastDate < SqlSmallDateTime.MinValue)
                            lastDate = SqlSmallDateTime.MinValue;

                        if (firstDate > SqlSmallDateTime.MaxValue)
                            firstDate = SqlSmallDateTime.MaxValue;
                        if (lastDate > SqlSmallDateTime.MaxValue)
                            lastDate = SqlSmallDateTime.MaxValue;

                        // set the read command
                        string procedureName = ProjectManager.GetProcedureNameOfDistributingPlant(plantGuid);
                        using (DbCommand readCommand = db.GetStoredProcCommand(procedureName))
                        {
                            readCommand.CommandTimeout = 90;
                            db.AddInParameter(readCommand, "firstDate", DbType.DateTime, firstDate);
                            db.AddInParameter(readCommand, "lastDate", DbType.DateTime, lastDate);
                            db.AddInParameter(readCommand, "obisGroupA", DbType.Byte, obisCode.GroupA);
                            db.AddInParameter(readCommand, "obisGroupB", DbType.Byte, obisCode.GroupB);
                            db.AddInParameter(readCommand, "obisGroupC", DbType.Byte, obisCode.GroupC);
                            db.AddInParameter(readCommand, "obisGroupD", DbType.Byte, obisCode.GroupD);
                            db.AddInParameter(readCommand, "obisGroupE", DbType.Byte, obisCode.GroupE);
                            db.AddInParameter(readCommand, "obisGroupF", DbType.Byte, obisCode.GroupF);

                            DataSet ds = db.ExecuteDataSet(readCommand);

                            // set the table name and counter
                            ds.Tables[0].TableName = "SumOfInputs";
                            ds.Tables[1].TableName = "SumOfOutputs";
                            ds.Tables[2].TableName = "Difference";
                            ds.Tables[3].TableName = "SumOfFeedings";
                            ds.Tables[4].TableName = "SumOfExternalFeedings";
                            ds.Tables[5].TableName = "SumOfInternalFeedings";
                            ds.Tables[6].TableName = "SumOfConsumptions";
                            ds.Tables[7].TableName = "SumOfDistributions";
                            return ds;
                        }
                    }
                }

                throw new SecurityException(Properties.Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.DataExchange, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Read data for the specified distribution plan. The field names of the returned DataTable are the same as in the SaveData method. 
        /// </summary>
        /// <param name="planGuid">The distribution plan to read the data of</param>
        /// <param name="obisCode">The obis code you used for the SaveData method</param>
        /// <param name="firstDate">The first date of the period to get back (LOCAL TIME!)</param>
        /// <param name="lastDate">The last date of the period to get back (LOCAL TIME!)</param>
        /// <returns>A DataTable with the data</returns>
        public DataSet ReadDataOfDistributionPlan(Guid planGuid, ObisCode obisCode, DateTime firstDate, DateTime lastDate)
        {
            try
            {
                initDatabase();

                if (this.AppContext != null)
                {
                    {
                        if (firstDate < SqlSmallDateTime.MinValue)
                            firstDate = SqlSmallDateTime.MinValue;
                        if (lastDate < SqlSmallDateTime.MinValue)
                            lastDate = SqlSmallDateTime.MinValue;

                        if (firstDate > SqlSmallDateTime.MaxValue)
                            firstDate = SqlSmallDateTime.MaxValue;
                        if (lastDate > SqlSmallDateTime.MaxValue)
                            lastDate = SqlSmallDateTime.MaxValue;

                        // set the read command
                        string procedureName = ProjectManager.GetProcedureNameOfDistributionPlan(planGuid);
                        using (DbCommand readCommand = db.GetStoredProcCommand(procedureName))
                        {
                            readCommand.CommandTimeout = 90;
                            db.AddInParameter(readCommand, "firstDate", DbType.DateTime, firstDate);
                            db.AddInParameter(readCommand, "lastDate", DbType.DateTime, lastDate);
                            db.AddInParameter(readCommand, "obisGroupA", DbType.Byte, obisCode.GroupA);
                            db.AddInParameter(readCommand, "obisGroupB", DbType.Byte, obisCode.GroupB);
                            db.AddInParameter(readCommand, "obisGroupC", DbType.Byte, obisCode.GroupC);
                            db.AddInParameter(readCommand, "obisGroupD", DbType.Byte, obisCode.GroupD);
                            db.AddInParameter(readCommand, "obisGroupE", DbType.Byte, obisCode.GroupE);
                            db.AddInParameter(readCommand, "obisGroupF", DbType.Byte, obisCode.GroupF);

                            DataSet ds = db.ExecuteDataSet(readCommand);

                            // set the table name and counter
                            ds.Tables[0].TableName = "SumOfDifferences";
                            ds.Tables[1].TableName = "SumOfInternalFeedings";
                            ds.Tables[2].TableName = "SumOfExternalFeedings";
                            ds.Tables[3].TableName = "SumOfFeedings";
                            ds.Tables[4].TableName = "SumOfConsumptions";
                            return ds;
                        }
                    }
                }

                throw new SecurityException(Properties.Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.DataExchange, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Read data for the specified project, user medium and country. The field names of the returned DataTable are the same as in the SaveData method. 
        /// </summary>
        /// <param name="projectGuid">The user medium to read the data of</param>
        /// <param name="userMediumGuid">The user medium to read the data of</param>
        /// <param name="country">The country of the harmonised view</param>
        /// <param name="obisCode">The obis code you used for the SaveData method</param>
        /// <param name="firstDate">The first date of the period to get back (LOCAL TIME!)</param>
        /// <param name="lastDate">The last date of the period to get back (LOCAL TIME!)</param>
        /// <returns>A DataTable with the data</returns>
        public DataSet ReadDataOfProject(Guid projectGuid, Guid userMediumGuid, string country, ObisCode obisCode, DateTime firstDate, DateTime lastDate)
        {
            try
            {
                initDatabase();

                // Unlike the other readers, this one passes the dates to the procedure unclamped,
                // so values outside smalldatetime reach SQL Server as they are.
                if (this.AppContext != null)
                {
                    // set the read command
                    string procedureName = ProjectManager.GetProcedureNameOfProjectAndUserMedium(projectGuid, userMediumGuid, country);
                    using (DbCommand readCommand = db.GetStoredProcCommand(procedureName))
                    {
                        readCommand.CommandTimeout = 90;
                        db.AddInParameter(readCommand, "firstDate", DbType.DateTime, firstDate);
                        db.AddInParameter(readCommand, "lastDate", DbType.DateTime, lastDate);
                        db.AddInParameter(readCommand, "obisGroupA", DbType.Byte, obisCode.GroupA);
                        db.AddInParameter(readCommand, "obisGroupB", DbType.Byte, obisCode.GroupB);
                        db.AddInParameter(readCommand, "obisGroupC", DbType.Byte, obisCode.GroupC);
                        db.AddInParameter(readCommand, "obisGroupD", DbType.Byte, obisCode.GroupD);
                        db.AddInParameter(readCommand, "obisGroupE", DbType.Byte, obisCode.GroupE);
                        db.AddInParameter(readCommand, "obisGroupF", DbType.Byte, obisCode.GroupF);

                        DataSet ds = db.ExecuteDataSet(readCommand);

                        // set the table name and counter
                        ds.Tables[0].TableName = "SumOfDifferences";
                        ds.Tables[1].TableName = "SumOfInternalFeedings";
                        ds.Tables[2].TableName = "SumOfExternalFeedings";
                        ds.Tables[3].TableName = "SumOfFeedings";
                        ds.Tables[4].TableName = "SumOfConsumptions";
                        return ds;
                    }
                }

                throw new SecurityException(Properties.Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.DataExchange, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Creates data of a formula. 
        /// The formula parameters and the corresponding metering points are read using the project manager.
        /// </summary>
        /// <param name="formula">A formula id</param>
        /// <param name="firstDateUtc">First date of the data (UTC)</param>
        /// <param name="lastDateUtc">Last date of the data (UTC)</param>
        /// <param name="targetObisCode">Target obis code for the result</param>
        /// <returns></returns>
        public DataTable CreateFormulaData(string formula, DateTime firstDateUtc, DateTime lastDateUtc, ObisCode targetObisCode)
        {
            // Loads each term's series with gaps, start and end filled and interpolated, then
            // hands the tables to the overload that takes DataTable[]. There is no user check
            // here; ReadData throws SecurityException when AppContext is null.
            var dataTables = new List<DataTable>();

            FormulaDetails formulaDetails = projectManager.GetFormulaDetails(formula);

            // When there are no terms, the dates are passed on unclamped, and the overload builds
            // a timestamp grid from them.
            if (formulaDetails.Terms.Count > 0)
            {
                if (firstDateUtc < SqlSmallDateTime.MinValue)
                    firstDateUtc = SqlSmallDateTime.MinValue;
                if (lastDateUtc < SqlSmallDateTime.MinValue)
                    lastDateUtc = SqlSmallDateTime.MinValue;

                if (firstDateUtc > SqlSmallDateTime.MaxValue)
                    firstDateUtc = SqlSmallDateTime.MaxValue;
                if (lastDateUtc > SqlSmallDateTime.MaxValue)
                    lastDateUtc = SqlSmallDateTime.MaxValue;


                foreach (FormulaTerm term in formulaDetails.Terms)
                {
                    var table = ReadData(term.MeteringPointBase.Guid, term.MeteringPointBase.Name, term.ObisCode, firstDateUtc, lastDateUtc, false, false, true, true, true, true);
                    // The table is renamed to the term key because the overload finds each term's
                    // table by TableName == term.Key.
                    table.TableName = term.Key;
                    dataTables.Add(table);
                }
            }

            return CreateFormulaData(formula, dataTables.ToArray(), firstDateUtc, lastDateUtc, targetObisCode);
        }

        /// <summary>
        /// Creates data of a formula. 
        /// </summary>
        /// <param name="formula">A formula</param>
        /// <param name="dataTables">An array of data tables provided</param>
        /// <param name="firstDateUtc">First date of the data (UTC)</param>
        /// <param name="lastDateUtc">Last date of the data (UTC)</param>
        /// <param name="targetObisCode">Target obis code for the result</param>
        /// <returns></returns>
        public DataTable CreateFormulaData(string formula, DataTable[] dataTables, DateTime firstDateUtc, DateTime lastDateUtc, ObisCode targetObisCode)
        {
            // Rejects PeriodLength 0 or less. A zero step would make the grid loop below run
            // forever.
            if (targetObisCode.PeriodLength < 1)
                throw new ArgumentOutOfRangeException("targetObisCode", "Period length of OBIS code must be greater than 0!");

            FormulaDetails formulaDetails = projectManager.GetFormulaDetails(formula);

            var parser = new Jyc.Expr.Parser();
            var evaluator = new Jyc.Expr.Evaluator();
            var parameters = new Jyc.Expr.ParameterVariableHolder();
            // Exposes System.Math to the expression, so formulas can use functions such as
            // Math.Abs.
            parameters.Parameters["Math"] = new Jyc.Expr.Parameter(typeof(System.Math));
            parameters.Parameters["evaluater"] = new Jyc.Expr.Parameter(evaluator);

            var lstDates = new List<DateTime>();

            var dataViews = new Dictionary<string, DataView>();
            if (formulaDetails.Terms.Count > 0)
            {
                foreach (var term in formulaDetails.Terms)
                {
                    parameters.Parameters[term.ParameterName] = new Jyc.Expr.Parameter(typeof(double));
                    // Gives every parameter a starting value. The value is replaced for each
                    // timestamp in the loop below.
                    parameters.Parameters[term.ParameterName].Value = decimal.Zero;

                    // Throws NullReferenceException if no table has this term's key. Two terms
                    // that share a key share one view.
                    var dt = dataTables.FirstOrDefault(x => x.TableName == term.Key);
                    var dv = dt.DefaultView;
                    // Sorting by TimeStamp is what makes DataView.Find(dt) below search by
                    // timestamp.
                    dv.Sort = "TimeStamp";
                    if (!dataViews.ContainsKey(dt.TableName))
                        dataViews.Add(dt.TableName, dv);

                    foreach (DataRow dr in dt.Rows)
                    {
                        var ts = (DateTime)dr["TimeStamp"];
                        // Builds the union of all term timestamps, so a timestamp present in any
                        // term yields a result row. The Contains check makes this quadratic in the
                        // number of rows.
                        if (!lstDates.Contains(ts))
                            lstDates.Add(ts);
                    }
                }
            }
            else
            {
                // With no terms, a constant formula is evaluated on a regular grid. Example: 00:00
                // to 01:00 with a 15-minute period gives 5 timestamps, both ends included.
                while (firstDateUtc <= lastDateUtc)
                {
                    lstDates.Add(firstDateUtc);
                    // This changes the parameter firstDateUtc itself. Nothing below uses it again.
                    firstDateUtc = firstDateUtc.AddMinutes(targetObisCode.PeriodLength);
                }
            }

            evaluator.VariableHolder = parameters;
            var formulaResult = LoadProfileValidator.CreateDataTable();
            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // The parse runs under the invariant culture so that decimal points in the formula
                // are read the same way on every thread culture. The culture is restored after
                // parsing, and by the catch below if Parse throws.
                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                if (formulaDetails.CSharpFormula.StartsWith("+"))
                    formulaDetails.CSharpFormula = formulaDetails.CSharpFormula.Substring(1);
                var tree = parser.Parse(formulaDetails.CSharpFormula);
                Thread.CurrentThread.CurrentCulture = culture;

                foreach (var dt in lstDates)
                {
                    // Each row starts as OK and takes the worst status of all its terms, as
                    // StatusFlag.Max decides.
                    StatusFlag status = StatusFlag.VE4_OK;
                    foreach (var term in formulaDetails.Terms)
                    {
                        var dv = dataViews[term.Key];
                        int rowIndex = dv.Find(dt);

                        if (rowIndex >= 0)
                        {
                            var row = dv[rowIndex];
                            parameters.Parameters[term.ParameterName].Value = Convert.ToDouble((decimal)row["Value"]);

                            var statusRow = StatusFlag.FromChar(row["Status"].ToString()[0]);

                            status = StatusFlag.Max(status, statusRow);
                        }
                        else
                        {
                            // A missing term counts as 0 in the formula and makes the row's status
                            // missing.
                            parameters.Parameters[term.ParameterName].Value = 0;
                            status = StatusFlag.Max(status, StatusFlag.VE4_MISSING);
                        }
                    }


                    DataRow newRow = formulaResult.NewRow();
                    newRow["TimeStamp"] = dt;
                    newRow["StartTimeStamp"] = dt.AddMinutes(-targetObisCode.PeriodLength);
                    newRow["ObisGroupA"] = targetObisCode.GroupA;
                    newRow["ObisGroupB"] = targetObisCode.GroupB;
                    newRow["ObisGroupC"] = targetObisCode.GroupC;
                    newRow["ObisGroupD"] = targetObisCode.GroupD;
                    newRow["ObisGroupE"] = targetObisCode.GroupE;
                    newRow["ObisGroupF"] = targetObisCode.GroupF;

                    // NaN stays in place when Eval throws or returns null, so the finally block
                    // writes 0 with status invalid.
                    double resultValue = Double.NaN;
                    try
                    {
                        object objVal = evaluator.Eval(tree);
                        if (objVal != null) resultValue = Convert.ToDouble(objVal);
                    }
                    catch (Exception ex)
                    {
                        Log.LogEntry(1, "WRN ReadProfileManager.CreateFormulaData(...): " + ex.ToString(), LogCategories.DataExchange, TraceEventType.Warning);
                    }
                    finally
                    {
                        // This runs in finally, so a row is added even when evaluation fails.
                        // Every timestamp therefore gets exactly one result row.
                        if (Double.IsNaN(resultValue) || Double.IsInfinity(resultValue))
                        {
                            newRow["Value"] = decimal.Zero;
                            newRow["Status"] = StatusFlag.VE4_INVALID.Status;
                        }
                        else
                        {
                            // A finite double beyond the decimal range throws OverflowException
                            // here. The outer catch then ends the loop, and the rows added so far
                            // are returned.
                            newRow["Value"] = Convert.ToDecimal(resultValue);
                            newRow["Status"] = status.Status;
                        }

                        // Add to table
                        formulaResult.Rows.Add(newRow);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are not rethrown. The caller receives a partial or empty table, and the
                // error is reported only through OnError under a fresh operation id.
                Thread.CurrentThread.CurrentCulture = culture;
                Console.WriteLine("Exception:" + ex.GetType().Name + "->" + ex.Message);
                FireOnErrorEvent(ex, Guid.NewGuid());
            }

            return formulaResult;
        }

        /// <summary>
        /// A private copy of ValidateTimeSpan that takes the series bounds from the stored
        /// obis-code metadata and falls back to the database.
        /// </summary>
        private char validateTimeSpan(Guid meteringPointGuid, ObisCode obisCode, DateTime firstDateUTC, DateTime lastDateUTC, char status, bool validateRecordCount) 
        {
            DateTime mpFirstDate;
            DateTime mpLastDate;

            ObisCodeOfMeteringPoint obisCodeOfMp = projectManager.GetObisCodeOfMeteringPoint(meteringPointGuid, obisCode, true);
            if (obisCodeOfMp != null)
            {
                mpFirstDate = obisCodeOfMp.FirstDateUtc;
                mpLastDate = obisCodeOfMp.LastDateUtc;
            }
            else
            {
                ReadDates(meteringPointGuid, obisCode, out mpFirstDate, out mpLastDate);
            }

            short periodLength = obisCode.PeriodLength;

            //The start of this data row is within the period allowed for interpolation of FALLBACK etc.
            if (mpFirstDate > firstDateUTC.AddMinutes(periodLength))
            {
                status = StatusFlag.VE4_MISSING.Status;
            }

            //The end of this data row is within the period allowed for interpolation of FALLBACK etc.
            if (mpLastDate < lastDateUTC)
            {
                status = StatusFlag.VE4_MISSING.Status;
            }

            if (validateRecordCount)
            {
                // Only firstDateUTC is converted with ToUniversalTime. A value of Unspecified kind
                // is treated as local time, which can shift the span by the local offset.
                TimeSpan memorySpan = new TimeSpan(lastDateUTC.Ticks - firstDateUTC.ToUniversalTime().Ticks);
                // Counts both ends. Example: 00:00 to 01:00 with 15 minutes gives 60 / 15 + 1 = 5
                // expected rows. A PeriodLength of 0 makes the division infinite, and the cast to
                // int is then undefined.
                int expectedRecordCount = (int)(memorySpan.TotalMinutes / periodLength) + 1;
                int dbRecordCount;
                char dbStatus;
                // This overload validates the status, so the count check can trigger a further
                // date and count lookup.
                ReadRecordCount(meteringPointGuid, obisCode, firstDateUTC, lastDateUTC, out dbRecordCount, out dbStatus);

                if (dbRecordCount < expectedRecordCount)
                {
                    status = StatusFlag.VE4_MISSING.Status;
                }
            }
            

            return status;
        }

        /// <summary>
        /// Retries only on SQL Server error 1205 (deadlock victim), at most 5 attempts 100 ms
        /// apart, and then rethrows. Any other SqlException is rethrown at once.
        /// </summary>
        private int tryExecute(DbCommand command)
        {
            int maxRetryCounter = 0;
            int nonQueryReturnValue = 0;

            do
            {
                maxRetryCounter++;
                try
                {
                    nonQueryReturnValue = db.ExecuteNonQuery(command);
                }
                catch (SqlException sqlEx)
                {
                    if (sqlEx.Number == 1205)
                    {
                        // there is a possibility for deadlock. Process should try
                        // on deadlocks 
                        if (maxRetryCounter == 5)
                        {
                            throw;
                        }
                        else
                        {
                            // fire an information
                            if (OnMessage != null)
                            {
                                OnMessage(this, new MessageEventArgs(String.Format("{0}. Deadlock erkannt", maxRetryCounter), "ReadProfileManager.tryExecute"));
                            }
                            // wait and force process to try again
                            System.Threading.Thread.Sleep(100);
                            // continue jumps to the while condition, so the fifth failure is
                            // caught by the maxRetryCounter == 5 check before the loop can exit
                            // with a return value of 0.
                            continue;
                        }
                    }
                    else
                    {
                        throw;
                    }

                }

                // Success leaves the loop after the first attempt that does not throw.
                break;

            }
            while (maxRetryCounter < 5);
            return nonQueryReturnValue;
        }

        /// <summary>
        /// Use this function to check whether the application can handle the database. Should be called only internally!
        /// </summary>
        private void initDatabase()
        {
            try
            {
                if (db == null)
                {
                    if (String.IsNullOrEmpty(this.ConnectionString))
                    {
                        throw new Exception("The connection string must be set before calling initDatabase()");
                    }

                    // The field is assigned before the version check. That check calls
                    // initDatabase again, and the non-null field keeps that call from recursing.
                    db = new Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase(this.ConnectionString);

                    // Requires schema version 2.153 exactly. On a mismatch the catch below resets
                    // db to null, so every later call checks again and fails again.
                    if (!checkDatabaseVersion())
                        throw new Exception(string.Format("The database for visual energy 4 has the wrong format! Expected: {0}.{1}", DatabaseVersion.RequiredVersion, DatabaseVersion.RequiredRevision));
                }
            }
            catch (Exception exc)
            {
                db = null;
                Log.LogEntry(99, exc.ToString(), LogCategories.DataExchange, TraceEventType.Error);
                throw;
            }

        }

        private bool checkDatabaseVersion()
        {
            initDatabase();

            string procedureName = "system_VersionInfo_GetAll";
            using (DbCommand checkCommand = db.GetStoredProcCommand(procedureName))
            {
                checkCommand.CommandTimeout = 60;
                int versionMain = 0;
                int versionRevision = 0;
                using (IDataReader reader = db.ExecuteReader(checkCommand))
                {
                    // If the procedure returns several rows, the last one wins. No rows leaves
                    // 0.0, which counts as a mismatch.
                    while (reader.Read())
                    {
                        versionMain = (int)reader["Version"];
                        versionRevision = (int)reader["Revision"];
                    }
                }
                if (versionMain != DatabaseVersion.RequiredVersion || versionRevision != DatabaseVersion.RequiredRevision)
                {
                    return false;
                }
            }

            return true;
        }

        #region HierarchicalDataRow

        /// <summary>
        /// A flat result row. A cost center ("CC") or energy benefit ("EB") row holds the total of
        /// its own usages and all descendants. An "MP" row holds one weighted metering point
        /// assignment.
        /// </summary>
        public class HierarchicalDataRow
        {
            public string ID { get; set; }

            /// <summary>
            /// Type of the row:
            /// CC = Cost center
            /// MP = Meteringpoint
            /// </summary>
            public string Type { get; set; }

            public string Name { get; set; }

            public string Number { get; set; }

            public double Quantity { get; set; }

            public double Value { get; set; }

            public string Status { get; set; }

            public string TargetName { get; set; }

            public string TargetNumber { get; set; }

            public string MeteringPointID { get; set; }

            public string MeteringPointName { get; set; }

            public string MeteringPointNumber { get; set; }

            public string MeteringPointIdentification { get; set; }

            public bool AccessDenied { get; set; }

            public bool ChildAccessDenied { get; set; }

            public override string ToString()
            {
                // EB rows print like CC rows even though the Type doc lists only CC and MP.
                if (Type == "CC" || Type == "EB")
                    return string.Format("Type={0}, Name={1}, Value={2}, Status={3}, AccessDenied={4}, ChildAccessDenied={5}", Type, TargetName, Value, Status, AccessDenied, ChildAccessDenied);

                return string.Format("Type={0}, Name={1}, Value={2}, Status={3}, Quantity={4}", Type, TargetName, Value, Status, Quantity);
            }
        }

        #endregion


        #region CalculatedSeries
        /// <summary>
        /// A time series for a cost center, energy benefit or metering point assignment. Sources
        /// lists "name (share%)" labels of every contributing assignment.
        /// </summary>
        public class CalculatedSeries
        {
            public CalculatedSeries()
            {
                // Both lists are created here, so callers can add to them without null checks.
                Rows = new List<CalculatedDataRow>();
                Sources = new List<string>();
            }

            public string ID { get; set; }

            /// <summary>
            /// Type of the row:
            /// CC = Cost center
            /// MP = Meteringpoint
            /// </summary>
            public string Type { get; set; }

            public string Name { get; set; }

            public double Quantity { get; set; }

            public string MeteringPointID { get; set; }

            public bool AccessDenied { get; set; }

            public bool ChildAccessDenied { get; set; }

            public List<CalculatedDataRow> Rows { get; set; }

            public List<string> Sources { get; set; }

            public override string ToString()
            {
                if (Type == "CC" || Type == "EB")
                    return string.Format("Type={0}, Name={1}, Rows={2}, AccessDenied={3}, ChildAccessDenied={4}", Type, Name, Rows == null ? 0 : Rows.Count, AccessDenied, ChildAccessDenied);

                return string.Format("Type={0}, Name={1}, Rows={2}, Quantity={3}", Type, Name, Rows == null ? 0 : Rows.Count, Quantity);
            }
        }
        #endregion

        #region CalculatedDataRow
        /// <summary>
        /// One point of a calculated series. The interval fields are not set anywhere in this
        /// class.
        /// </summary>
        public class CalculatedDataRow
        {
            public DateTime TimeStamp { get; set; }

            public DateTime TimeStampUtc { get; set; }

            public double Value { get; set; }

            public string Status { get; set; }

            public int RecordCount { get; set; }

            public DateTime StartOfTimeViewInterval { get; set; }

            public DateTime EndOfTimeViewInterval { get; set; }

            public DateTime StartOfAggregationInterval { get; set; }

            public DateTime EndOfAggregationInterval { get; set; }

            public DateTime StartOfTimeViewIntervalUtc { get; set; }

            public DateTime EndOfTimeViewIntervalUtc { get; set; }

            public DateTime StartOfAggregationIntervalUtc { get; set; }

            public DateTime EndOfAggregationIntervalUtc { get; set; }

            public override string ToString()
            {
                return string.Format("TimeStamp={0}, TimeStampUtc={1}, Value={2}, Status={3}", TimeStamp, TimeStampUtc, Value, Status);
            }
        }
        #endregion

        /// <summary>
        /// Save the data provided in the dataTable. The dataTable has to have at least the following columns: TimeStamp (time of measurement), Value (The measured value, StartTimeStamp (MIN(interval) of data) optional) 
        /// and Status (the status of measured data)
        /// </summary>
        /// <param name="meteringPointGuid">The metering point the data belongs to</param>
        /// <param name="dataTable">The data table with the data to save</param>
        /// <param name="obisCode">The obis code to use for saving the data</param>
        /// <returns>The number of rows inserted</returns>
        public int UpdateData(Guid meteringPointGuid, DataTable dataTable, ObisCode obisCode)
        {
            // Upsert through a scratch table: drop any leftover table, create it, bulk copy, MERGE
            // on ID, drop it. The table name contains the metering point Guid, so concurrent calls
            // for the same point would collide. The static lock below guards every step from the
            // first drop on.
            try
            {
                initDatabase();

                if (this.AppContext != null)
                {
                    {
                        // An empty input returns 0 without touching the database. Otherwise the
                        // return value is the input row count, not the count of merged rows.
                        if (dataTable.Rows.Count == 0)
                        {
                            Log.LogEntry(0, "Für die Aktion wurden keine Zeilen angegeben", LogCategories.Application, TraceEventType.Information);
                            return 0;
                        }


                        // Schritt 1: Erstelle Temp.eTable
                        string strTmpTableName = string.Format("datawarehouse_TempTable_{0}", meteringPointGuid);
                        string strTableName = string.Format("datawarehouse_MeasureData_{0}", meteringPointGuid);

                        lock (SyncRoot)
                        {
                            // Irgendeine Temp.Table existiert noch – die killen wir:
                            string Sql = "IF EXISTS(SELECT type FROM sys.tables WHERE name='" + strTmpTableName + "' AND type='U') " +
                            "BEGIN " +
                            "DROP TABLE [" + strTmpTableName + "]; " +
                            "END";

                            using (DbCommand command = db.GetSqlStringCommand(Sql))
                            {
                                command.CommandTimeout = 30;
                                db.ExecuteNonQuery(command);
                            }

                            // Wegwerf Temp.Table anlegen:
                            Sql = "CREATE TABLE [dbo].[" + strTmpTableName + "](" +
                            "[ID] [bigint] NOT NULL," +
                            "[TimeStamp] [datetime] NOT NULL," +
                            "[Value] [decimal](19, 3) NOT NULL," +
                            "[Status] [char](1) NOT NULL," +
                            "[ObisGroupA] [tinyint] NOT NULL," +
                            "[ObisGroupB] [tinyint] NOT NULL," +
                            "[ObisGroupC] [tinyint] NOT NULL," +
                            "[ObisGroupD] [tinyint] NOT NULL," +
                            "[ObisGroupE] [tinyint] NOT NULL," +
                            "[ObisGroupF] [tinyint] NOT NULL," +
                            "[StartTimeStamp] [datetime] NULL" +
                            ") ON [PRIMARY];";

                            // The table layout must match the bulk-copy mappings and the MERGE
                            // columns. ID is NOT NULL, so every input row needs an ID even when the
                            // row will be inserted.
                            using (DbCommand command = db.GetSqlStringCommand(Sql))
                            {
                                // hier den Timeout hoch setzen, für spezialfälle
                                command.CommandTimeout = 600;
                                db.ExecuteNonQuery(command);
                            }

                            int rows = dataTable.Rows.Count;
                            for (int i = 0; i < rows; i++)
                            {
                                DataRow row = dataTable.Rows[i];
                                // Rounds to 3 places to match the decimal(19,3) column. Mutating
                                // the caller's table is intended; the same rows are then bulk
                                // copied.
                                row["Value"] = Math.Round((decimal)row["Value"], 3);
                                // Rows keep their own OBIS group values only when obisCode is
                                // Empty. Otherwise the code is stamped onto every row.
                                if (obisCode != ObisCode.Empty)
                                {
                                    row["ObisGroupA"] = obisCode.GroupA;
                                    row["ObisGroupB"] = obisCode.GroupB;
                                    row["ObisGroupC"] = obisCode.GroupC;
                                    row["ObisGroupD"] = obisCode.GroupD;
                                    row["ObisGroupE"] = obisCode.GroupE;
                                    row["ObisGroupF"] = obisCode.GroupF;
                                }
                            }

                            // Schritt 2: Bulk Copy
                            using (SqlBulkCopy bulkCopy = new SqlBulkCopy(this.ConnectionString, SqlBulkCopyOptions.KeepNulls | SqlBulkCopyOptions.FireTriggers))
                            {
                                // hier den Timeout hoch setzen, für spezialfälle
                                bulkCopy.BulkCopyTimeout = 600;
                                bulkCopy.DestinationTableName = "[" + strTmpTableName + "]";
                                bulkCopy.ColumnMappings.Add("ID", "ID");
                                bulkCopy.ColumnMappings.Add("TimeStamp", "TimeStamp");
                                bulkCopy.ColumnMappings.Add("Value", "Value");
                                bulkCopy.ColumnMappings.Add("Status", "Status");
                                bulkCopy.ColumnMappings.Add("ObisGroupA", "ObisGroupA");
                                bulkCopy.ColumnMappings.Add("ObisGroupB", "ObisGroupB");
                                bulkCopy.ColumnMappings.Add("ObisGroupC", "ObisGroupC");
                                bulkCopy.ColumnMappings.Add("ObisGroupD", "ObisGroupD");
                                bulkCopy.ColumnMappings.Add("ObisGroupE", "ObisGroupE");
                                bulkCopy.ColumnMappings.Add("ObisGroupF", "ObisGroupF");
                                bulkCopy.ColumnMappings.Add("StartTimeStamp", "StartTimeStamp");
                                bulkCopy.WriteToServer(dataTable);
                            }

                            // Schritt 3: Das Merge Statement 
                            Sql = "SET NOCOUNT ON;";
                            Sql += "MERGE [" + strTableName + "] AS target";
                            Sql += "    USING [" + strTmpTableName + "] as source";
                            // Matching is by ID only. A match updates only Value and Status, so a
                            // changed TimeStamp, OBIS code or StartTimeStamp on an existing row is
                            // ignored.
                            Sql += "        ON(target.ID = source.ID)";
                            Sql += "    WHEN MATCHED THEN";
                            Sql += "        UPDATE SET Value=source.Value, Status=source.Status";
                            Sql += "    WHEN NOT MATCHED THEN";
                            // ID is not inserted, so the target table assigns it. An ID in the
                            // input that does not exist in the target is inserted under a new ID.
                            Sql += "        INSERT(TimeStamp, Value, Status, ObisGroupA, ObisGroupB, ObisGroupC, ObisGroupD, ObisGroupE, ObisGroupF, StartTimeStamp) VALUES(source.TimeStamp, source.Value, source.Status, source.ObisGroupA, source.ObisGroupB, source.ObisGroupC, source.ObisGroupD, source.ObisGroupE, source.ObisGroupF, source.StartTimeStamp)";
                            Sql += ";";

                            using (DbCommand command = db.GetSqlStringCommand(Sql))
                            {
                                // hier den Timeout hoch setzen, für spezialfälle
                                command.CommandTimeout = 600;
                                db.ExecuteNonQuery(command);
                            }

                            // Schritt 5: Epiloge => Temp.Table killen
                            Sql = "DROP TABLE [" + strTmpTableName + "];";

                            using (DbCommand command = db.GetSqlStringCommand(Sql))
                            {
                                command.CommandTimeout = 60;
                                db.ExecuteNonQuery(command);
                            }

                            return rows;
                        }
                    }
                }

                throw new SecurityException(Properties.Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.DataExchange, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Bevor wir irgendwelchen Aggregationen zu Weiterberechnungen machen, überprüfen
        /// wir ob eine vollständige Datenreihe (minimale Länge, erster Wert, letzter Wert) existiert
        /// wir setzen ansonsten den Status auf StatusFlag.VE4_MISSING.Status.
        /// </summary>
        /// <param name="firstDate">Die von der GUI gefordert Startdatum</param>
        /// <param name="lastDate">Die von der GUI gefordert Enddatum</param>
        /// <param name="firstDateMPUTC"></param>
        /// <param name="lastDateMPUTC"></param>
        /// <param name="periodLength"></param>
        /// <param name="status"></param>
        /// <param name="validateRecordCount"></param>
        /// <returns></returns>
        public char ValidateTimeSpan(ObisCode obisCode, Guid meteringPointGuid, DateTime firstDateUTC, DateTime lastDateUTC, DateTime firstDateMPUTC, DateTime lastDateMPUTC, char status, bool validateRecordCount)
        {
            //Get the periodlength from the obiscode...
            short periodLength = obisCode.PeriodLength;

            //The start of this data row is within the period allowed for interpolation of FALLBACK etc.
            if (firstDateMPUTC > firstDateUTC.AddMinutes(periodLength))
            {
                status = StatusFlag.VE4_MISSING.Status;
            }

            //The end of this data row is within the period allowed for interpolation of FALLBACK etc.
            if (lastDateMPUTC < lastDateUTC)
            {
                status = StatusFlag.VE4_MISSING.Status;
            }

            if (validateRecordCount)
            {
                // Same arithmetic as validateTimeSpan. Example: 00:00 to 00:45 at 15 minutes gives
                // 4 expected rows.
                TimeSpan memorySpan = new TimeSpan(lastDateUTC.Ticks - firstDateUTC.ToUniversalTime().Ticks);
                int expectedRecordCount = (int)(memorySpan.TotalMinutes / periodLength) + 1;
                int dbRecordCount;
                char dbStatus;

                // Passes validateStatus false, which keeps ReadRecordCount from calling back into
                // this method.
                ReadRecordCount(meteringPointGuid, obisCode, firstDateUTC, lastDateUTC, false, out dbRecordCount, out dbStatus);

                if (dbRecordCount < expectedRecordCount)
                {
                    status = StatusFlag.VE4_MISSING.Status;
                }
            }

            return status;
        }

        /// <summary>
        /// Write data into the database. This method will first delete data in the specified time frame and then inser new data.
        /// </summary>
        /// <param name="meteringPointGuid">The metering point the data belongs to</param>
        /// <param name="dataTable">The data</param>
        /// <returns>A boolean - true if writing succeeded</returns>
        public bool WriteData(Guid meteringPointGuid, DataTable dataTable, ObisCode obisCode)
        {
            try
            {
                initDatabase();

                if (this.AppContext != null)
                {
                    // An empty table counts as success and deletes nothing.
                    if (dataTable.Rows.Count == 0)
                    {
                        Log.LogEntry(0, "Für den Transfer wurden keine Zeilen angegeben", LogCategories.Application, TraceEventType.Information);
                        return true;
                    }

                    // Compute returns DBNull when every StartTimeStamp is null or the column holds
                    // no values. The casts of Min and Max TimeStamp assume the column is never all
                    // null.
                    var currentFirstTimestampRaw = dataTable.Compute("Min(StartTimeStamp)", "");
                    var firstTimestamp = (DateTime)dataTable.Compute("Min(TimeStamp)", "");
                    var lastTimestamp = (DateTime)dataTable.Compute("Max(TimeStamp)", "");
                    // Truncates the first timestamp to whole seconds. Example: 10:15:00.700
                    // becomes 10:15:00.
                    firstTimestamp = firstTimestamp.AddTicks(-firstTimestamp.Ticks % TimeSpan.TicksPerSecond);

                    //we take the newly parsed values start time for deleting the old values - 
                    //regardless of whether it has moved into the future or the past
                    if (currentFirstTimestampRaw != null && !DBNull.Value.Equals(currentFirstTimestampRaw) && !obisCode.IsOfType(ObisCodeType.LoadProfile))
                    {
                        DateTime currentFirstTimestamp = (DateTime)currentFirstTimestampRaw;
                        firstTimestamp = (currentFirstTimestamp < firstTimestamp) ? currentFirstTimestamp.AddSeconds(1) : firstTimestamp;
                    }

                    // Registers the obis code for this metering point on first write. Which Guid
                    // is filled depends on the data source type. This happens outside the
                    // transaction below, so it stays even if the write rolls back.
                    ObisCodeOfMeteringPoint obisCodeOfMeteringPoint = projectManager.GetObisCodeOfMeteringPoint(meteringPointGuid, obisCode, false);
                    if (obisCodeOfMeteringPoint == null)
                    {
                        // mp is dereferenced without a null check, so an unknown metering point
                        // throws here.
                        MeteringPointBase mp = projectManager.GetMeteringPointBase(meteringPointGuid, true);
                        obisCodeOfMeteringPoint = new ObisCodeOfMeteringPoint()
                        {
                            ObisCode = obisCode.Code,
                            PlanMeteringPointGuid = Guid.Empty,
                            PlantMeteringPointGuid = Guid.Empty
                        };

                        if (mp.DataSourceType == DataSourceType.DistributionPlanOutput)
                        {
                            obisCodeOfMeteringPoint.PlanMeteringPointGuid = meteringPointGuid;
                        }
                        else if (mp.DataSourceType == DataSourceType.DistributingPlantOutput)
                        {
                            obisCodeOfMeteringPoint.PlantMeteringPointGuid = meteringPointGuid;
                        }
                        else
                        {
                            obisCodeOfMeteringPoint.MeteringPointGuid = meteringPointGuid;
                        }

                        projectManager.UpdateObisCodeOfMeteringPoint(obisCodeOfMeteringPoint);
                    }

                    Log.LogEntry(0, String.Format("Lösche Daten im Zeitraum von {0} bis {1}", firstTimestamp, lastTimestamp), LogCategories.Application, TraceEventType.Information);

                    // we have to use this way in order to be able to handle transactions (should be on one connection)
                    using (SqlConnection conn = new SqlConnection(this.ConnectionString))
                    {
                        conn.Open();
                        using (SqlTransaction transaction = conn.BeginTransaction())
                        {
                            try
                            {
                                using (SqlCommand deleteCommand = conn.CreateCommand())
                                {
                                    deleteCommand.Transaction = transaction;
                                    deleteCommand.CommandType = CommandType.StoredProcedure;
                                    deleteCommand.CommandText = "datawarehouse_MeasureData_DeleteData";
                                    deleteCommand.CommandTimeout = 120;
                                    // db.AddInParameter is used only as a parameter factory on a
                                    // plain SqlCommand. The command runs on conn, not through db.
                                    db.AddInParameter(deleteCommand, "meteringPointID", DbType.Guid, meteringPointGuid);
                                    db.AddInParameter(deleteCommand, "firstDate", DbType.DateTime, firstTimestamp);
                                    db.AddInParameter(deleteCommand, "lastDate", DbType.DateTime, lastTimestamp);
                                    db.AddInParameter(deleteCommand, "obisGroupA", DbType.Byte, obisCode.GroupA);
                                    db.AddInParameter(deleteCommand, "obisGroupB", DbType.Byte, obisCode.GroupB);
                                    db.AddInParameter(deleteCommand, "obisGroupC", DbType.Byte, obisCode.GroupC);
                                    db.AddInParameter(deleteCommand, "obisGroupD", DbType.Byte, obisCode.GroupD);
                                    db.AddInParameter(deleteCommand, "obisGroupE", DbType.Byte, obisCode.GroupE);
                                    db.AddInParameter(deleteCommand, "obisGroupF", DbType.Byte, obisCode.GroupF);
                                    int deleted = deleteCommand.ExecuteNonQuery();
                                    Log.LogEntry(0, String.Format("{0} Zeilen wurden gelöscht", deleted), LogCategories.Application, TraceEventType.Information);
                                }

                                // Same rounding and OBIS stamping as UpdateData, applied to the
                                // caller's table.
                                for (int i = 0; i < dataTable.Rows.Count; i++)
                                {
                                    DataRow row = dataTable.Rows[i];
                                    row["Value"] = Math.Round((decimal)row["Value"], 3);
                                    if (obisCode != ObisCode.Empty)
                                    {
                                        row["ObisGroupA"] = obisCode.GroupA;
                                        row["ObisGroupB"] = obisCode.GroupB;
                                        row["ObisGroupC"] = obisCode.GroupC;
                                        row["ObisGroupD"] = obisCode.GroupD;
                                        row["ObisGroupE"] = obisCode.GroupE;
                                        row["ObisGroupF"] = obisCode.GroupF;
                                    }
                                }

                                using (SqlBulkCopy bulkCopy = new SqlBulkCopy(conn, SqlBulkCopyOptions.KeepNulls | SqlBulkCopyOptions.FireTriggers, transaction))
                                {
                                    // hier den Timeout hoch setzen, für spezialfälle
                                    bulkCopy.BulkCopyTimeout = 600;
                                    // Unlike UpdateData, ID is not mapped, so the target assigns
                                    // new IDs to all rows.
                                    bulkCopy.DestinationTableName = String.Format("[datawarehouse_MeasureData_{0}]", meteringPointGuid);
                                    bulkCopy.ColumnMappings.Add("TimeStamp", "TimeStamp");
                                    bulkCopy.ColumnMappings.Add("Value", "Value");
                                    bulkCopy.ColumnMappings.Add("Status", "Status");
                                    bulkCopy.ColumnMappings.Add("ObisGroupA", "ObisGroupA");
                                    bulkCopy.ColumnMappings.Add("ObisGroupB", "ObisGroupB");
                                    bulkCopy.ColumnMappings.Add("ObisGroupC", "ObisGroupC");
                                    bulkCopy.ColumnMappings.Add("ObisGroupD", "ObisGroupD");
                                    bulkCopy.ColumnMappings.Add("ObisGroupE", "ObisGroupE");
                                    bulkCopy.ColumnMappings.Add("ObisGroupF", "ObisGroupF");
                                    bulkCopy.ColumnMappings.Add("StartTimeStamp", "StartTimeStamp");
                                    bulkCopy.WriteToServer(dataTable);
                                }

                                transaction.Commit();
                            }
                            catch (Exception ex)
                            {
                                // probably error in sql statement
                                try
                                {
                                    // try to rollback, gives an error if connection has been destroyed 
                                    if (transaction != null)
                                        transaction.Rollback();
                                }
                                catch (Exception exRb)
                                {
                                    Log.LogEntry(99, exRb.ToString(), LogCategories.DataExchange, TraceEventType.Error);
                                }
                                Log.LogEntry(99, ex.ToString(), LogCategories.DataExchange, TraceEventType.Error);
                                // The outer catch logs the same exception a second time.
                                throw;
                            }
                        }
                    }

                    return true;
                }

                throw new SecurityException(Properties.Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.DataExchange, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Builds one ROW element with invariant number formatting and sortable ("s") timestamps,
        /// so the XML reads the same under any culture.
        /// </summary>
        private static XmlElement createValueNode(XmlDocument doc, DataRow row, ObisCode obisCode)
        {
            byte obisGroupA = Convert.ToByte(row["ObisGroupA"]);
            byte obisGroupB = Convert.ToByte(row["ObisGroupB"]);
            byte obisGroupC = Convert.ToByte(row["ObisGroupC"]);
            byte obisGroupD = Convert.ToByte(row["ObisGroupD"]);
            byte obisGroupE = Convert.ToByte(row["ObisGroupE"]);
            byte obisGroupF = Convert.ToByte(row["ObisGroupF"]);

            DateTime timeStamp = (DateTime)row["TimeStamp"];
            decimal value = (decimal)row["Value"];
            string status = row["Status"].ToString();

            XmlElement rowElement = doc.CreateElement("ROW");

            XmlAttribute rowAttribute = null;

            rowAttribute = doc.CreateAttribute("TimeStamp");
            rowAttribute.Value = timeStamp.ToString("s");
            rowElement.Attributes.SetNamedItem(rowAttribute);

            rowAttribute = doc.CreateAttribute("Value");
            rowAttribute.Value = value.ToString(CultureInfo.InvariantCulture);
            rowElement.Attributes.SetNamedItem(rowAttribute);

            rowAttribute = doc.CreateAttribute("Status");
            rowAttribute.Value = status;
            rowElement.Attributes.SetNamedItem(rowAttribute);

            rowAttribute = doc.CreateAttribute("ObisGroupA");
            rowAttribute.Value = obisGroupA.ToString();
            rowElement.Attributes.SetNamedItem(rowAttribute);

            rowAttribute = doc.CreateAttribute("ObisGroupB");
            rowAttribute.Value = obisGroupB.ToString();
            rowElement.Attributes.SetNamedItem(rowAttribute);

            rowAttribute = doc.CreateAttribute("ObisGroupC");
            rowAttribute.Value = obisGroupC.ToString();
            rowElement.Attributes.SetNamedItem(rowAttribute);

            rowAttribute = doc.CreateAttribute("ObisGroupD");
            rowAttribute.Value = obisGroupD.ToString();
            rowElement.Attributes.SetNamedItem(rowAttribute);

            rowAttribute = doc.CreateAttribute("ObisGroupE");
            rowAttribute.Value = obisGroupE.ToString();
            rowElement.Attributes.SetNamedItem(rowAttribute);

            rowAttribute = doc.CreateAttribute("ObisGroupF");
            rowAttribute.Value = obisGroupF.ToString();
            rowElement.Attributes.SetNamedItem(rowAttribute);

            //only include start if we are capable of rendering this as useful
            if (!obisCode.IsOfType(ObisCodeType.LoadProfile)
                    && !obisCode.IsOfType(ObisCodeType.EnergyFeed)
                    && !row.IsNull("StartTimeStamp"))
            {
                DateTime startTimeStamp = (DateTime)row["StartTimeStamp"];
                rowAttribute = doc.CreateAttribute("StartTimeStamp");
                rowAttribute.Value = startTimeStamp.ToString("s");
                rowElement.Attributes.SetNamedItem(rowAttribute);
            }

            return rowElement;
        }

        #region << members >>

        #region << delete >>
        /// <summary>
        /// Delete data from the database. Note that the values needs to be specified and you cannot use NULL values here.
        /// You can use this to delete data from one time point or a range
        /// </summary>
        /// <param name="meteringPoint">The meteringPoint to delete data from</param>
        /// <param name="obisCode">The obisCode to use when deleting data</param>
        /// <param name="firstDate">The first date to delete data from (inclusive)</param>
        /// <param name="lastDate">The last date to delete data from (inclusive)</param>
        /// <returns>The number of rows deleted</returns>
        public int DeleteData(MeteringPointBase meteringPoint, ObisCode obisCode, DateTime firstDate, DateTime lastDate)
        {
            return DeleteData(meteringPoint.Guid, obisCode, firstDate, lastDate);

        }

        /// <summary>
        /// Delete data from the database. Note that the values needs to be specified and you cannot use NULL values here.
        /// You can use this to delete data from one time point or a range
        /// </summary>
        /// <param name="meteringPointGuid">The meteringPointGuid to delete data from</param>
        /// <param name="obisCode">The obisCode to use when deleting data</param>
        /// <param name="firstDate">The first date to delete data from (inclusive)</param>
        /// <param name="lastDate">The last date to delete data from (inclusive)</param>
        /// <returns>The number of rows deleted</returns>
        public int DeleteData(Guid meteringPointGuid, ObisCode obisCode, DateTime firstDate, DateTime lastDate)
        {
            // DeleteData checks the user after initDatabase, so a missing database fails before
            // the security check does.
            try
            {
                initDatabase();

                if (this.AppContext == null)
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);

                // Hands over the lazily created database. The static helper needs it passed in.
                return deleteData(db, meteringPointGuid, obisCode, firstDate, lastDate);
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.DataExchange, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Delete data from the database. 
        /// You can use this to delete all data with specific OBIS code
        /// </summary>
        /// <param name="obisCode">The obisCode to use when deleting data</param>
        /// <returns>The number of rows deleted</returns>
        public int DeleteData(ObisCode obisCode)
        {
            try
            {
                initDatabase();

                if (this.AppContext == null)
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                // set the read command
                using (DbCommand writeCommand = db.GetStoredProcCommand("datawarehouse_DeleteDataByObisCode"))
                {
                    writeCommand.CommandTimeout = 120;
                    db.AddInParameter(writeCommand, "ObisGroupA", DbType.Byte, obisCode.GroupA);
                    db.AddInParameter(writeCommand, "ObisGroupB", DbType.Byte, obisCode.GroupB);
                    db.AddInParameter(writeCommand, "ObisGroupC", DbType.Byte, obisCode.GroupC);
                    db.AddInParameter(writeCommand, "ObisGroupD", DbType.Byte, obisCode.GroupD);
                    db.AddInParameter(writeCommand, "ObisGroupE", DbType.Byte, obisCode.GroupE);
                    db.AddInParameter(writeCommand, "ObisGroupF", DbType.Byte, obisCode.GroupF);
                    // Runs through tryExecute, so deadlocks are retried up to 5 times.
                    return tryExecute(writeCommand);
                }
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.DataExchange, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Delete all data from the database. 
        /// </summary>
        /// <returns>The number of rows deleted</returns>
        public int DeleteData()
        {
            try
            {
                initDatabase();

                if (this.AppContext == null)
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                // set the read command
                using (DbCommand writeCommand = db.GetStoredProcCommand("datawarehouse_DeleteAllData"))
                {
                    writeCommand.CommandTimeout = 120;
                    // A fixed code is passed to the procedure as a guard parameter.
                    db.AddInParameter(writeCommand, "SecurityCode", DbType.Int64, 123456789);
                    return tryExecute(writeCommand);
                }
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.DataExchange, TraceEventType.Error);
                throw;
            }
        }

        private static int deleteData(Database db, Guid meteringPointGuid, ObisCode obisCode, DateTime firstDate, DateTime lastDate)
        {
            try
            {
                if (firstDate < SqlSmallDateTime.MinValue)
                    firstDate = SqlSmallDateTime.MinValue;
                if (lastDate < SqlSmallDateTime.MinValue)
                    lastDate = SqlSmallDateTime.MinValue;

                if (firstDate > SqlSmallDateTime.MaxValue)
                    firstDate = SqlSmallDateTime.MaxValue;
                if (lastDate > SqlSmallDateTime.MaxValue)
                    lastDate = SqlSmallDateTime.MaxValue;

                // set the read command
                string procedureName = "datawarehouse_MeasureData_DeleteData";

                using (DbCommand writeCommand = db.GetStoredProcCommand(procedureName))
                {
                    writeCommand.CommandTimeout = 120;
                    db.AddInParameter(writeCommand, "meteringPointID", DbType.Guid, meteringPointGuid);
                    db.AddInParameter(writeCommand, "firstDate", DbType.DateTime, firstDate);
                    db.AddInParameter(writeCommand, "lastDate", DbType.DateTime, lastDate);
                    db.AddInParameter(writeCommand, "obisGroupA", DbType.Byte, obisCode.GroupA);
                    db.AddInParameter(writeCommand, "obisGroupB", DbType.Byte, obisCode.GroupB);
                    db.AddInParameter(writeCommand, "obisGroupC", DbType.Byte, obisCode.GroupC);
                    db.AddInParameter(writeCommand, "obisGroupD", DbType.Byte, obisCode.GroupD);
                    db.AddInParameter(writeCommand, "obisGroupE", DbType.Byte, obisCode.GroupE);
                    db.AddInParameter(writeCommand, "obisGroupF", DbType.Byte, obisCode.GroupF);
                    // Unlike the public delete paths, no deadlock retry is made here.
                    return db.ExecuteNonQuery(writeCommand);
                }
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.DataExchange, TraceEventType.Error);
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Change data in the database. Note that the values needs to be specified and you cannot use NULL values here.
        /// You can use this to delete data from one time point or a range. If the changing would result in out of range
        /// value, the max or min value is used.
        /// </summary>
        /// <param name="meteringPoint">The meteringPoint to change data of</param>
        /// <param name="obisCode">The obisCode to use when changing data</param>
        /// <param name="firstDate">The first date to delete data from (inclusive)</param>
        /// <param name="lastDate">The last date to delete data from (inclusive)</param>
        /// <param name="factor">The factor to change the data by (i.e. value = value * factor) </param>
        /// <returns>The number of rows changed</returns>
        public int ChangeData(MeteringPointBase meteringPoint, ObisCode obisCode, DateTime firstDate, DateTime lastDate, decimal factor)
        {
            return ChangeData(meteringPoint.Guid, obisCode, firstDate, lastDate, factor);

        }

        /// <summary>
        /// Change data in the database. Note that the values needs to be specified and you cannot use NULL values here.
        /// You can use this to delete data from one time point or a range. If the changing would result in out of range
        /// value, the max or min value is used.
        /// </summary>
        /// <param name="meteringPointGuid">The meteringPointGuid to change data of</param>
        /// <param name="obisCode">The obisCode to use when changing data</param>
        /// <param name="firstDate">The first date to delete data from (inclusive)</param>
        /// <param name="lastDate">The last date to delete data from (inclusive)</param>
        /// <param name="factor">The factor to change the data by (i.e. value = value * factor) </param>
        /// <returns>The number of rows changed</returns>
        public int ChangeData(Guid meteringPointGuid, ObisCode obisCode, DateTime firstDate, DateTime lastDate, decimal factor)
        {
            try
            {
                initDatabase();

                if (this.AppContext != null)
                {
                    {
                        if (firstDate < SqlSmallDateTime.MinValue)
                            firstDate = SqlSmallDateTime.MinValue;
                        if (lastDate < SqlSmallDateTime.MinValue)
                            lastDate = SqlSmallDateTime.MinValue;

                        if (firstDate > SqlSmallDateTime.MaxValue)
                            firstDate = SqlSmallDateTime.MaxValue;
                        if (lastDate > SqlSmallDateTime.MaxValue)
                            lastDate = SqlSmallDateTime.MaxValue;

                        // set the read command
                        string procedureName = "datawarehouse_MeasureData_ChangeData";
                        using (DbCommand writeCommand = db.GetStoredProcCommand(procedureName))
                        {
                            // Rows are multiplied by factor inside the procedure. Clamping of
                            // out-of-range results is left to the procedure.
                            writeCommand.CommandTimeout = 120;
                            db.AddInParameter(writeCommand, "meteringPointID", DbType.Guid, meteringPointGuid);
                            db.AddInParameter(writeCommand, "firstDate", DbType.DateTime, firstDate);
                            db.AddInParameter(writeCommand, "lastDate", DbType.DateTime, lastDate);
                            db.AddInParameter(writeCommand, "obisGroupA", DbType.Byte, obisCode.GroupA);
                            db.AddInParameter(writeCommand, "obisGroupB", DbType.Byte, obisCode.GroupB);
                            db.AddInParameter(writeCommand, "obisGroupC", DbType.Byte, obisCode.GroupC);
                            db.AddInParameter(writeCommand, "obisGroupD", DbType.Byte, obisCode.GroupD);
                            db.AddInParameter(writeCommand, "obisGroupE", DbType.Byte, obisCode.GroupE);
                            db.AddInParameter(writeCommand, "obisGroupF", DbType.Byte, obisCode.GroupF);
                            db.AddInParameter(writeCommand, "factor", DbType.Decimal, factor);
                            return tryExecute(writeCommand);
                        }
                    }
                }

                throw new SecurityException(Properties.Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.DataExchange, TraceEventType.Error);
                throw;
            }
        }
        #endregion


        #region << Cost Center usage >>

        /// <summary>
        /// Calculate data as resulting from cost center usage
        /// </summary>
        /// <returns></returns>
        public List<HierarchicalDataRow> CalculateCostCenterValues(UserMedium userMedium, CostCenter costCenter, ObisCode obisCode, DateTime firstDate, DateTime lastDate)
        {
            // obisCode == null is only meaningful if ObisCode is a reference type or has an
            // overloaded ==.
            if (userMedium == null)
                throw new ArgumentNullException("userMedium", "ERR: Argument userMedium may not be null!");

            if (obisCode == null)
                throw new ArgumentNullException("obisCode", "ERR: Argument obisCode may not be null!");

            var items = new List<HierarchicalDataRow>();

            if (costCenter != null)
            {
                // Only the starting cost center is checked with MayRead. Descendants are read
                // regardless of rights, and their AccessDenied flag only marks the rows.
                var securedCostCenter = new SecuredCostCenter(this.AppContext, userMedium.ProjectGuid, costCenter);
                if (!securedCostCenter.MayRead)
                    throw new Exception(Properties.Resources.AccessDenied);


                // Adds one "MP" row per assignment of this cost center to items. The returned
                // aggregate is unused, so the starting cost center gets no total row of its own.
                var currentRow = getCostCenterUsageDataRow(projectManager, userMedium, items, costCenter, obisCode, firstDate, lastDate, true);

                var list = projectManager.GetChildCostCenters(userMedium.ProjectGuid, costCenter.Guid).OrderBy(x => x.Name);
                foreach (CostCenter childCostCenter in list)
                {
                    var childRow = getCostCenterDataRow(projectManager, userMedium, items, childCostCenter, obisCode, firstDate, lastDate);
                    // The child's descendants are added through recursion, and their usages are
                    // not listed separately.
                    items.Add(childRow);
                }
            }
            else
            {
                var list = projectManager.GetChildCostCenters(userMedium.ProjectGuid, Guid.Empty).OrderBy(x => x.Name);
                foreach (CostCenter childCostCenter in list)
                {
                    var childRow = getCostCenterDataRow(projectManager, userMedium, items, childCostCenter, obisCode, firstDate, lastDate);
                    items.Add(childRow);
                }

            }

            return items;
        }

        /// <summary>
        /// Recursive total for one cost center: its own usages plus those of all descendants. The
        /// status is the worst found. Every level reads the database, so deep trees cost one
        /// ReadSumValue per assignment per level.
        /// </summary>
        private HierarchicalDataRow getCostCenterDataRow(ProjectManager projectManager, UserMedium userMedium, List<HierarchicalDataRow> items, CostCenter costCenter, ObisCode obisCode, DateTime firstDate, DateTime lastDate)
        {
            var securedCostCenter = new SecuredCostCenter(this.AppContext, userMedium.ProjectGuid, costCenter);
            bool mayReadChilds = securedCostCenter.MayReadChilds;

            var row = new HierarchicalDataRow()
            {
                ID = costCenter.Guid.ToString(),
                Type = "CC",
                Name = costCenter.Name,
                Number = costCenter.Number,
                Quantity = 0,
                MeteringPointID = Guid.Empty.ToString(),
                Status = StatusFlag.VE4_OK.Status.ToString(),
                TargetName = costCenter.Name,
                TargetNumber = costCenter.Number,
                AccessDenied = !mayReadChilds
            };

            // addItem false keeps the per-assignment rows out of items at this level.
            var usageRow = getCostCenterUsageDataRow(projectManager, userMedium, items, costCenter, obisCode, firstDate, lastDate, false);
            row.Value = usageRow.Value;
            row.Status = StatusFlag.Max(StatusFlag.FromChar(row.Status[0]), StatusFlag.FromChar(usageRow.Status[0])).Status.ToString();

            var list = projectManager.GetChildCostCenters(userMedium.ProjectGuid, costCenter.Guid).OrderBy(x => x.Name);
            foreach (CostCenter childCostCenter in list)
            {
                var childRow = getCostCenterDataRow(projectManager, userMedium, items, childCostCenter, obisCode, firstDate, lastDate);
                // Denial propagates upward, so any denied descendant marks every ancestor's
                // ChildAccessDenied.
                row.ChildAccessDenied |= (childRow.AccessDenied || childRow.ChildAccessDenied);
                row.Value += childRow.Value;
                row.Status = StatusFlag.Max(StatusFlag.FromChar(row.Status[0]), StatusFlag.FromChar(childRow.Status[0])).Status.ToString();
            }

            return row;
        }

        private HierarchicalDataRow getCostCenterUsageDataRow(ProjectManager projectManager, UserMedium userMedium, List<HierarchicalDataRow> items, CostCenter costCenter, ObisCode obisCode, DateTime firstDate, DateTime lastDate, bool addItem)
        {
            HierarchicalDataRow result = new HierarchicalDataRow()
            {
                ID = costCenter.Guid.ToString(),
                Type = "CC",
                Name = costCenter.Name,
                Number = costCenter.Number,
                Value = 0,
                Status = StatusFlag.VE4_OK.Status.ToString(),
                TargetName = costCenter.Name,
                TargetNumber = costCenter.Number
            };

            // Sorting by metering point name decides the order of the MP rows added to items.
            var list = projectManager.GetCostCenterUsage(costCenter.Guid).OrderBy(x => x.MeteringPointName).ToArray();
            if (list.Length > 0)
            {
                foreach (CostCenterUsage usage in list)
                {
                    MeteringPointBase mp = projectManager.GetMeteringPointBase(usage.MeteringPointId, true);

                    //check if metering point was assignet to correct medium
                    UserMedium mpUserMedium = projectManager.GetUserMediumOfDistributionPlan(mp.DistributionPlanID);
                    // Skips assignments whose metering point belongs to another user medium, so
                    // the totals only mix one medium. A null plan medium throws here.
                    if (mpUserMedium.Guid != userMedium.Guid)
                        continue;

                    TimeZoneInfo timeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(projectManager.GetLocation(mp.LocationID, false).TimeZone);

                    decimal usageValue = decimal.Zero;
                    char usageStatus = StatusFlag.VE4_MISSING.Status;

                    ReadSumValue(
                        usage.MeteringPointId,
                        obisCode,
                        Extentions.ToUniversalTime(timeZoneInfo, firstDate.AddMinutes(obisCode.PeriodLength)),
                        Extentions.ToUniversalTime(timeZoneInfo, lastDate),
                        out usageValue, out usageStatus);

                    // Quantity is a percentage. Example: a sum of 200 at quantity 25 gives 50.
                    usageValue = usageValue * usage.Quantity / 100;

                    if (addItem)
                    {
                        HierarchicalDataRow child = new HierarchicalDataRow()
                        {
                            ID = usage.CostCenterAssignmentId.ToString(),
                            Type = "MP",
                            Name = usage.MeteringPointName,
                            Number = usage.MeteringPointNumber,
                            Quantity = Convert.ToDouble(usage.Quantity),
                            Value = Convert.ToDouble(usageValue),
                            Status = usageStatus.ToString(),
                            TargetName = costCenter.Name,
                            TargetNumber = costCenter.Number,
                            MeteringPointID = usage.MeteringPointId.ToString(),
                            MeteringPointName = usage.MeteringPointName,
                            MeteringPointNumber = usage.MeteringPointNumber,
                            MeteringPointIdentification = usage.MeteringPointIdentification,
                        };

                        items.Add(child);
                    }

                    result.Value += Convert.ToDouble(usageValue);
                    // The usage status defaults to missing when ReadSumValue finds no row, so any
                    // assignment without data marks the whole cost center missing.
                    result.Status = StatusFlag.Max(StatusFlag.FromChar(result.Status[0]), StatusFlag.FromChar(usageStatus)).Status.ToString();
                }
            }

            return result;
        }

        /// <summary>
        /// Calculate the usage values of all cost centers of the project of the user medium
        /// </summary>
        /// <returns></returns>
        public List<HierarchicalDataRow> CalculateCostCenterUsageValues(UserMedium userMedium, ObisCode obisCode, DateTime firstDate, DateTime lastDate)
        {
            if (userMedium == null)
                throw new ArgumentNullException("userMedium", "ERR: Argument userMedium may not be null!");

            if (obisCode == null)
                throw new ArgumentNullException("obisCode", "ERR: Argument obisCode may not be null!");

            // Flat list of every cost center in the project. Each contributes only its own
            // assignments, with no rollup of children.
            CostCenter[] costCenters = projectManager.GetCostCenters(userMedium.ProjectGuid);
            return calculateCostCenterUsageValues(costCenters, userMedium, obisCode, firstDate, lastDate);
        }

        /// <summary>
        /// Calculate the usage values of a cost center and all of its child cost centers
        /// </summary>
        /// <returns></returns>
        public List<HierarchicalDataRow> CalculateCostCenterUsageValues(UserMedium userMedium, CostCenter costCenter, ObisCode obisCode, DateTime firstDate, DateTime lastDate)
        {
            if (userMedium == null)
                throw new ArgumentNullException("userMedium", "ERR: Argument userMedium may not be null!");

            if (obisCode == null)
                throw new ArgumentNullException("obisCode", "ERR: Argument obisCode may not be null!");

            // A null costCenter is not checked here and throws inside getChildCostCentersDeep.
            var costCenters = new List<CostCenter>() { costCenter };
            var children = getChildCostCentersDeep(costCenter);
            costCenters.AddRange(children);

            return calculateCostCenterUsageValues(costCenters, userMedium, obisCode, firstDate, lastDate);
        }

        /// <summary>
        /// Depth-first list of all descendants, with no cycle detection. A cyclic hierarchy would
        /// recurse until the stack overflows.
        /// </summary>
        private IEnumerable<CostCenter> getChildCostCentersDeep(CostCenter costCenter)
        {
            var result = new List<CostCenter>();
            var children = projectManager.GetChildCostCenters(costCenter.ProjectGuid, costCenter.Guid).ToList();
            result.AddRange(children);

            foreach (CostCenter child in children)
            {
                result.AddRange(getChildCostCentersDeep(child));
            }

            return result;
        }

        private List<HierarchicalDataRow> calculateCostCenterUsageValues(IEnumerable<CostCenter> costCenters, UserMedium userMedium, ObisCode obisCode, DateTime firstDate, DateTime lastDate)
        {
            var items = new List<HierarchicalDataRow>();

            foreach (CostCenter costCenter in costCenters)
            {
                // The aggregate result is discarded; only the MP rows added to items are returned.
                getCostCenterUsageDataRow(projectManager, userMedium, items, costCenter, obisCode, firstDate, lastDate, true);
            }

            return items;
        }

        #endregion


        #region << Aggregate values >>

        /// <summary>
        /// Aggregate the data of a metering point, filling gaps, start and end
        /// </summary>
        /// <returns></returns>
        public AggregatedDataRow[] CalculateAggregateValues(Guid meteringPointGuid, AggregationInterval aggregationInterval, ObisCode obisCode, DateTime startOfMeasurement, DateTime endOfMeasurement, AggregateFunction aggregateFunction, CultureInfo cultureInfo)
        {
            return CalculateAggregateValues(meteringPointGuid, aggregationInterval, obisCode, startOfMeasurement, endOfMeasurement, aggregateFunction, cultureInfo, true, true, true);
        }

        /// <summary>
        /// Aggregate the data of a metering point. Gaps are interpolated if they are filled.
        /// </summary>
        /// <returns></returns>
        public AggregatedDataRow[] CalculateAggregateValues(Guid meteringPointGuid, AggregationInterval aggregationInterval, ObisCode obisCode, DateTime startOfMeasurement, DateTime endOfMeasurement, AggregateFunction aggregateFunction, CultureInfo cultureInfo, bool fillGaps, bool fillStart, bool fillEnd)
        {
            // fillGaps is passed twice, so interpolation follows fillGaps in this overload.
            return CalculateAggregateValues(meteringPointGuid, aggregationInterval, obisCode, startOfMeasurement, endOfMeasurement, aggregateFunction, cultureInfo, fillGaps, fillGaps, fillStart, fillEnd);
        }

        /// <summary>
        /// Aggregate the data of a metering point
        /// </summary>
        /// <returns></returns>
        public AggregatedDataRow[] CalculateAggregateValues(Guid meteringPointGuid, AggregationInterval aggregationInterval, ObisCode obisCode, DateTime startOfMeasurement, DateTime endOfMeasurement, AggregateFunction aggregateFunction, CultureInfo cultureInfo, bool fillGaps, bool interpolate, bool fillStart, bool fillEnd)
        {
            TimeZoneInfo timeZoneInfo = projectManager.GetTimeZoneInfoOfMeteringPoint(meteringPointGuid);

            TimeSpan period;
            short periodLength = obisCode.PeriodLength;
            // PeriodLength 0 marks a non-interval code. A one-second offset then stands in for the
            // period when moving the start.
            if (periodLength == 0)
                period = TimeSpan.FromSeconds(1);
            else
                period = TimeSpan.FromMinutes(periodLength);

            // The read starts one period after startOfMeasurement, so the first value covers the
            // interval that begins at the requested start.
            DataTable dataTable = ReadData(meteringPointGuid, "dt1", obisCode,
                Extentions.ToUniversalTime(timeZoneInfo, startOfMeasurement.Add(period)),
                Extentions.ToUniversalTime(timeZoneInfo, endOfMeasurement), false, false, fillGaps, interpolate, fillStart, fillEnd);

            if (aggregationInterval == AggregationInterval.None)
            {
                var rows = new List<AggregatedDataRow>();
                foreach (DataRow dr in dataTable.Rows)
                {
                    DateTime endUtc = dr.Field<DateTime>("TimeStamp");
                    DateTime startUtc = endUtc;
                    // A stored StartTimeStamp wins. Without one, interval codes subtract one
                    // period from the end, and point codes get a zero-length interval.
                    if (dr.IsNull("StartTimeStamp"))
                    {
                        if (obisCode.IsOfType(ObisCodeType.LoadProfile) || obisCode.IsOfType(ObisCodeType.EnergyFeed) || obisCode.IsOfType(ObisCodeType.Average))
                            startUtc = startUtc.AddMinutes(-periodLength);
                    }
                    else
                    {
                        startUtc = dr.Field<DateTime>("StartTimeStamp");
                    }

                    var row = new AggregatedDataRow()
                    {
                        Count = 1,
                        StartOfMeasurementUtc = startUtc,
                        StartOfMeasurement = TimeZoneInfo.ConvertTimeFromUtc(startUtc, timeZoneInfo),
                        EndOfMeasurementUtc = endUtc,
                        EndOfMeasurement = TimeZoneInfo.ConvertTimeFromUtc(endUtc, timeZoneInfo),
                        Status = dr.Field<string>("Status")[0],
                        Value = dr.Field<decimal>("Value")
                    };
                    rows.Add(row);
                }

                return rows.ToArray();
            }

            if (aggregateFunction == AggregateFunction.None)
                aggregateFunction = obisCode.Function;

            AggregatedDataRow[] result = DataManager.CalculateAggregateValues(dataTable, aggregationInterval, aggregateFunction, timeZoneInfo, cultureInfo, obisCode.PeriodLength);

            foreach (AggregatedDataRow row in result)
            {
                DateTime intervalStart = row.StartOfMeasurement;
                DateTime intervalStartUtc = TimeZoneInfo.ConvertTimeToUtc(intervalStart, timeZoneInfo);
                // The end is initialised from the start, not from EndOfMeasurement. Every interval
                // kind below recomputes it, and any other kind keeps it equal to the start.
                DateTime intervalEnd = row.StartOfMeasurement;
                DateTime intervalEndUtc = TimeZoneInfo.ConvertTimeToUtc(intervalEnd, timeZoneInfo);

                switch (aggregationInterval)
                {
                    case AggregationInterval.Hour:
                        intervalStart = new DateTime(intervalStart.Year, intervalStart.Month, intervalStart.Day, intervalStart.Hour, 0, 0);
                        intervalStartUtc = TimeZoneInfo.ConvertTimeToUtc(intervalStart, timeZoneInfo);
                        // An hour is computed in UTC and converted back, so hours at DST
                        // transitions stay 60 real minutes. The local end may then show the same
                        // hour or skip one.
                        intervalEndUtc = intervalStartUtc.AddHours(1);
                        intervalEnd = TimeZoneInfo.ConvertTimeFromUtc(intervalEndUtc, timeZoneInfo);
                        break;

                    case AggregationInterval.Day:
                        intervalStart = new DateTime(intervalStart.Year, intervalStart.Month, intervalStart.Day, 0, 0, 0);
                        // Day and larger intervals are computed in local time, so a DST day spans
                        // 23 or 25 UTC hours.
                        intervalEnd = intervalStart.AddDays(1);
                        intervalStartUtc = TimeZoneInfo.ConvertTimeToUtc(intervalStart, timeZoneInfo);
                        intervalEndUtc = TimeZoneInfo.ConvertTimeToUtc(intervalEnd, timeZoneInfo);
                        break;

                    case AggregationInterval.Week:
                        intervalStart = new DateTime(intervalStart.Year, intervalStart.Month, intervalStart.Day, 0, 0, 0);
                        // Steps back to the culture's first day of week. Example: a Wednesday with
                        // Monday-first goes back 2 days.
                        while (intervalStart.DayOfWeek != cultureInfo.DateTimeFormat.FirstDayOfWeek)
                            intervalStart = intervalStart.AddDays(-1);
                        intervalEnd = intervalStart.AddDays(7);
                        intervalStartUtc = TimeZoneInfo.ConvertTimeToUtc(intervalStart, timeZoneInfo);
                        intervalEndUtc = TimeZoneInfo.ConvertTimeToUtc(intervalEnd, timeZoneInfo);
                        break;

                    case AggregationInterval.Month:
                        intervalStart = new DateTime(intervalStart.Year, intervalStart.Month, 1, 0, 0, 0);
                        intervalEnd = intervalStart.AddMonths(1);
                        intervalStartUtc = TimeZoneInfo.ConvertTimeToUtc(intervalStart, timeZoneInfo);
                        intervalEndUtc = TimeZoneInfo.ConvertTimeToUtc(intervalEnd, timeZoneInfo);
                        break;

                    case AggregationInterval.Quarter:
                        // Example: May (month 5) maps to 4, giving April 1 to July 1.
                        int firstMonthOfQuarter = intervalStart.Month < 4 ? 1 : intervalStart.Month < 7 ? 4 : intervalStart.Month < 10 ? 7 : 10;
                        intervalStart = new DateTime(intervalStart.Year, firstMonthOfQuarter, 1, 0, 0, 0);
                        intervalEnd = intervalStart.AddMonths(3);
                        intervalStartUtc = TimeZoneInfo.ConvertTimeToUtc(intervalStart, timeZoneInfo);
                        intervalEndUtc = TimeZoneInfo.ConvertTimeToUtc(intervalEnd, timeZoneInfo);
                        break;

                    case AggregationInterval.Year:
                        intervalStart = new DateTime(intervalStart.Year, 1, 1, 0, 0, 0);
                        intervalEnd = intervalStart.AddYears(1);
                        intervalStartUtc = TimeZoneInfo.ConvertTimeToUtc(intervalStart, timeZoneInfo);
                        intervalEndUtc = TimeZoneInfo.ConvertTimeToUtc(intervalEnd, timeZoneInfo);
                        break;
                }

                // Only filled series are clipped. The row's start and end are widened to the full
                // interval but never past the requested bounds.
                if (obisCode.CalculateData && (fillGaps | fillStart | fillEnd))
                {
                    if (row.StartOfMeasurement > intervalStart)
                    {
                        // startOfMeasurement is local time, so it is stored as is and converted
                        // to UTC for the UTC value.
                        if (intervalStart < startOfMeasurement)
                        {
                            row.StartOfMeasurement = startOfMeasurement;
                            row.StartOfMeasurementUtc = Extentions.ToUniversalTime(timeZoneInfo, startOfMeasurement);
                        }
                        else
                        {
                            row.StartOfMeasurement = intervalStart;
                            row.StartOfMeasurementUtc = intervalStartUtc;
                        }
                    }

                    if (row.EndOfMeasurement < intervalEnd)
                    {
                        if (intervalEnd > endOfMeasurement)
                        {
                            row.EndOfMeasurement = endOfMeasurement;
                            row.EndOfMeasurementUtc = Extentions.ToUniversalTime(timeZoneInfo, endOfMeasurement);
                        }
                        else
                        {
                            row.EndOfMeasurement = intervalEnd;
                            row.EndOfMeasurementUtc = intervalEndUtc;
                        }
                    }
                }
            }

            return result;
        }

        #endregion


        #region << Cost Center Usage Utility  >>

        /// <summary>
        /// Aggregate date in a cost center
        /// </summary>
        /// <param name="userMedium"></param>
        /// <param name="costCenterGuid"></param>
        /// <param name="aggregationInterval"></param>
        /// <param name="obisCode"></param>
        /// <param name="startOfMeasurement"></param>
        /// <param name="endOfMeasurement"></param>
        /// <param name="aggregateFunction"></param>
        /// <param name="cultureInfo"></param>
        /// <param name="timeZoneInfo"></param>
        /// <returns></returns>
        public AggregatedDataRow[] CalculateCostCenterAggregateValues(UserMedium userMedium, Guid costCenterGuid, AggregationInterval aggregationInterval, ObisCode obisCode, DateTime startOfMeasurement, DateTime endOfMeasurement, AggregateFunction aggregateFunction, CultureInfo cultureInfo, TimeZoneInfo timeZoneInfo)
        {
            if (userMedium == null)
                throw new System.ArgumentNullException("userMedium", "ERR: The argument 'userMedium' may not be null!");

            // Collects every valid usage of the cost center and, recursively, of its children.
            // Empty means there is nothing to aggregate and throws.
            CostCenterUsage[] usages = GetCostCenterUsages(userMedium, costCenterGuid);

            if (usages.Length == 0)
                throw new System.InvalidOperationException(string.Format("ERR: No assignments found for medium '{0}'", userMedium.Name));

            DataTable dataTable = null;


            // -32768 is a "not set yet" marker. The period is taken once from obisCode, which is
            // the same for every usage.
            short periodLength = -32768;
            foreach (CostCenterUsage usage in usages)
            {
                MeteringPointBase meteringPoint = projectManager.GetMeteringPointBase(usage.MeteringPointId, true);
                if (meteringPoint == null)
                    throw new System.InvalidOperationException("ERR: Metering point not found or permission denied!");

                // Unlike the hierarchical methods, this one requires read rights on every metering
                // point's plan and fails completely on the first denial.
                var securedDistPlan = new SecuredDistributionPlan(this.AppContext, meteringPoint.ProjectID, meteringPoint.DistributionPlanID);
                if (!securedDistPlan.MayReadEnergyData)
                    throw new System.InvalidOperationException("ERR: Permission denied!");

                TimeZoneInfo spTimeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(projectManager.GetLocation(meteringPoint.LocationID, false).TimeZone);

                if (periodLength == -32768)
                {
                    periodLength = obisCode.PeriodLength;
                }

                DataTable meterDataTable = ReadData(meteringPoint.Guid, meteringPoint.Name, obisCode,
                    Extentions.ToUniversalTime(spTimeZoneInfo, startOfMeasurement.AddMinutes(periodLength)),
                    Extentions.ToUniversalTime(spTimeZoneInfo, endOfMeasurement), false, false, true, true, true, true);

                for (int i = 0; i < meterDataTable.Rows.Count; i++)
                {
                    DataRow dr = meterDataTable.Rows[i];
                    decimal val = (decimal)dr["Value"];
                    // Weights each row by its percentage before the merge. Rows are not summed by
                    // timestamp here; aggregation is left to DataManager.
                    val = val * usage.Quantity / 100;
                    dr.SetField("Value", val);
                }

                // Merge joins tables by primary key if one is defined, otherwise it appends the
                // rows. Tables from different metering points share column names, so the schemas
                // align.
                if (dataTable == null)
                    dataTable = meterDataTable;
                else
                    dataTable.Merge(meterDataTable);
            }

            if (aggregateFunction == AggregateFunction.None)
                aggregateFunction = obisCode.Function;

            // The result is aggregated in the timeZoneInfo passed by the caller, while every read
            // used the metering point's own zone.
            return DataManager.CalculateAggregateValues(dataTable, aggregationInterval, aggregateFunction, timeZoneInfo, cultureInfo, obisCode.PeriodLength);
        }

        /// <summary>
        /// Get all usages of a cost center, including all child costcenters if no cost center is specified.
        /// </summary>
        /// <param name="costCenterGuid"></param>
        /// <returns></returns>
        public CostCenterUsage[] GetCostCenterUsages(UserMedium userMedium, Guid costCenterGuid)
        {
            var usages = new List<CostCenterUsage>();

            // Guid.Empty means "root": no own usages are read, and all top-level cost centers are
            // walked.
            if (!costCenterGuid.Equals(Guid.Empty))
            {
                var costCenter = projectManager.GetCostCenter(costCenterGuid);
                if (costCenter == null)
                    throw new System.InvalidOperationException("ERR: Cost center not found or permission denied!");

                addValidCostCenterUsages(userMedium, costCenter, usages);
            }

            // With a given cost center, its usages come first, then those of its descendants
            // depth-first. Duplicates are possible if an assignment appears under several cost
            // centers.
            addCostCenterChildUsages(projectManager.GetChildCostCenters(userMedium.ProjectGuid, costCenterGuid), userMedium, usages);

            return usages.ToArray();
        }

        private void addValidCostCenterUsages(UserMedium userMedium, CostCenter costCenter, List<CostCenterUsage> usages)
        {
            foreach (CostCenterUsage usage in projectManager.GetCostCenterUsage(costCenter.Guid))
            {
                MeteringPointBase mp = projectManager.GetMeteringPointBase(usage.MeteringPointId, true);

                //check if metering point was assignet to correct medium
                UserMedium mpUserMedium = projectManager.GetUserMediumOfDistributionPlan(mp.DistributionPlanID);
                // Keeps only assignments of the requested user medium. The same rule is used by
                // the hierarchy methods.
                if (mpUserMedium.Guid != userMedium.Guid)
                    continue;

                usages.Add(usage);
            }
        }

        private void addCostCenterChildUsages(CostCenter[] costCenters, UserMedium userMedium, List<CostCenterUsage> usages)
        {
            foreach (CostCenter costCenter in costCenters)
            {
                addValidCostCenterUsages(userMedium, costCenter, usages);
                addCostCenterChildUsages(projectManager.GetChildCostCenters(costCenter.ProjectGuid, costCenter.Guid), userMedium, usages);
            }
        }

        #endregion

        #region << Cost Center Load Profiles  >>

        public List<CalculatedSeries> CalculateCostCenterLoadProfiles(UserMedium userMedium, CostCenter costCenter, ObisCode obisCode, DateTime firstDate, DateTime lastDate)
        {
            if (userMedium == null)
                throw new ArgumentNullException("userMedium", "ERR: Argument userMedium may not be null!");

            if (obisCode == null)
                throw new ArgumentNullException("obisCode", "ERR: Argument obisCode may not be null!");

            var items = new List<CalculatedSeries>();

            if (costCenter != null)
            {
                var securedCostCenter = new SecuredCostCenter(this.AppContext, userMedium.ProjectGuid, costCenter);
                if (!securedCostCenter.MayRead)
                    throw new Exception(Properties.Resources.AccessDenied);


                // The starting cost center's own assignments are added as MP series. The returned
                // summary is unused.
                var currentRow = getCostCenterUsageSeries(projectManager, userMedium, items, costCenter, obisCode, firstDate, lastDate, true);

                var list = projectManager.GetChildCostCenters(userMedium.ProjectGuid, costCenter.Guid).OrderBy(x => x.Name);
                foreach (CostCenter childCostCenter in list)
                {
                    var childRow = getCostCenterSeries(projectManager, userMedium, items, childCostCenter, obisCode, firstDate, lastDate);
                    items.Add(childRow);
                }
            }
            else
            {
                var list = projectManager.GetChildCostCenters(userMedium.ProjectGuid, Guid.Empty).OrderBy(x => x.Name);
                foreach (CostCenter childCostCenter in list)
                {
                    var childRow = getCostCenterSeries(projectManager, userMedium, items, childCostCenter, obisCode, firstDate, lastDate);
                    items.Add(childRow);
                }

            }

            return items;
        }

        private CalculatedSeries getCostCenterSeries(ProjectManager projectManager, UserMedium userMedium, List<CalculatedSeries> items, CostCenter costCenter, ObisCode obisCode, DateTime firstDate, DateTime lastDate)
        {
            var securedCostCenter = new SecuredCostCenter(this.AppContext, userMedium.ProjectGuid, costCenter);
            bool mayReadChilds = securedCostCenter.MayReadChilds;

            var series = new CalculatedSeries()
            {
                ID = costCenter.Guid.ToString(),
                Type = "CC",
                Name = string.IsNullOrEmpty(costCenter.Name) ? costCenter.Number : costCenter.Name,
                Quantity = 0,
                MeteringPointID = Guid.Empty.ToString(),
                AccessDenied = !mayReadChilds
            };

            // Keyed by UTC timestamp, so values from different metering points or children at the
            // same instant are summed and their statuses combined. The output order follows first
            // insertion, not time.
            var mapSeries = new Dictionary<DateTime, CalculatedDataRow>();

            var usageSeries = getCostCenterUsageSeries(projectManager, userMedium, items, costCenter, obisCode, firstDate, lastDate, false);
            // When the cost center has its own usages, its summed rows start the map before
            // children are added.
            if (usageSeries.Rows.Count > 0)
            {
                series.Sources.AddRange(usageSeries.Sources);

                foreach (CalculatedDataRow row in usageSeries.Rows)
                {
                    CalculatedDataRow sumRow = null;

                    if (!mapSeries.ContainsKey(row.TimeStampUtc))
                    {
                        sumRow = new CalculatedDataRow()
                        {
                            TimeStampUtc = row.TimeStampUtc,
                            TimeStamp = row.TimeStamp,
                            Value = row.Value,
                            Status = row.Status
                        };
                        mapSeries.Add(row.TimeStampUtc, sumRow);

                    }
                    else
                    {
                        sumRow = mapSeries[row.TimeStampUtc];
                        sumRow.Value += row.Value;
                        sumRow.Status = StatusFlag.Max(StatusFlag.FromChar(sumRow.Status[0]), StatusFlag.FromChar(row.Status[0])).Status.ToString();
                    }
                }
            }

            var list = projectManager.GetChildCostCenters(userMedium.ProjectGuid, costCenter.Guid).OrderBy(x => x.Name);
            foreach (CostCenter childCostCenter in list)
            {
                var childSeries = getCostCenterSeries(projectManager, userMedium, items, childCostCenter, obisCode, firstDate, lastDate);
                series.ChildAccessDenied |= (childSeries.AccessDenied || childSeries.ChildAccessDenied);


                series.Sources.AddRange(childSeries.Sources);


                foreach (CalculatedDataRow row in childSeries.Rows)
                {
                    CalculatedDataRow sumRow = null;

                    if (!mapSeries.ContainsKey(row.TimeStampUtc))
                    {
                        sumRow = new CalculatedDataRow()
                        {
                            TimeStampUtc = row.TimeStampUtc,
                            TimeStamp = row.TimeStamp,
                            Value = row.Value,
                            Status = row.Status
                        };
                        mapSeries.Add(row.TimeStampUtc, sumRow);

                    }
                    else
                    {
                        sumRow = mapSeries[row.TimeStampUtc];
                        sumRow.Value += row.Value;
                        sumRow.Status = StatusFlag.Max(StatusFlag.FromChar(sumRow.Status[0]), StatusFlag.FromChar(row.Status[0])).Status.ToString();
                    }
                }
            }

            // A timestamp missing in one source simply lacks that source's share. It does not mark
            // the point as missing.
            series.Rows = mapSeries.Values.ToList();

            return series;
        }

        private CalculatedSeries getCostCenterUsageSeries(ProjectManager projectManager, UserMedium userMedium, List<CalculatedSeries> items, CostCenter costCenter, ObisCode obisCode, DateTime firstDate, DateTime lastDate, bool addItem)
        {
            var series = new CalculatedSeries()
            {
                ID = costCenter.Guid.ToString(),
                Type = "CC",
                Name = costCenter.Name,
            };

            var mapSeries = new Dictionary<DateTime, CalculatedDataRow>();

            var list = projectManager.GetCostCenterUsage(costCenter.Guid).OrderBy(x => x.MeteringPointName).ToArray();
            if (list.Length > 0)
            {


                foreach (CostCenterUsage usage in list)
                {
                    MeteringPointBase mp = projectManager.GetMeteringPointBase(usage.MeteringPointId, true);

                    //check if metering point was assignet to correct medium
                    UserMedium mpUserMedium = projectManager.GetUserMediumOfDistributionPlan(mp.DistributionPlanID);
                    if (mpUserMedium.Guid != userMedium.Guid)
                        continue;

                    TimeZoneInfo timeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(projectManager.GetLocation(mp.LocationID, false).TimeZone);

                    // Example: quantity 25 shows as "Meter (25.00 %)"; the exact format follows
                    // the current culture.
                    string quantity = string.Format("{0} ({1:P2})", usage.MeteringPointName, (usage.Quantity / 100));
                    series.Sources.Add(quantity);

                    CalculatedSeries item = null;
                    if (addItem)
                    {
                        item = new CalculatedSeries()
                        {
                            ID = usage.CostCenterAssignmentId.ToString(),
                            Type = "MP",
                            Name = usage.MeteringPointName,
                            Quantity = Convert.ToDouble(usage.Quantity),
                            MeteringPointID = usage.MeteringPointId.ToString()
                        };
                        item.Sources.Add(quantity);

                        items.Add(item);
                    }

                    // Each assignment uses its metering point's own time zone for the read window
                    // and the local timestamps.
                    DataTable dt = ReadData(mp.Guid, mp.Name, obisCode,
                        Extentions.ToUniversalTime(timeZoneInfo, firstDate.AddMinutes(obisCode.PeriodLength)),
                        Extentions.ToUniversalTime(timeZoneInfo, lastDate), false, false, true, true, true, true);
                    foreach (DataRow dr in dt.Rows)
                    {
                        DateTime timeStampUTC = dr.Field<DateTime>("TimeStamp");
                        decimal value = dr.Field<decimal>("Value");
                        // Takes only the first character of Status and throws on a NULL or empty
                        // status.
                        char status = dr.Field<string>("Status")[0];

                        value = value * usage.Quantity / 100;

                        // With addItem true, rows go only to the MP item, and the returned series
                        // stays empty. With false, they are summed into mapSeries.
                        if (addItem)
                        {
                            CalculatedDataRow row = null;

                            row = new CalculatedDataRow()
                            {
                                TimeStampUtc = timeStampUTC,
                                TimeStamp = Extentions.FromUniversalTime(timeZoneInfo, timeStampUTC),
                                Value = Convert.ToDouble(value),
                                Status = status.ToString(),
                            };
                            item.Rows.Add(row);
                        }
                        else
                        {
                            // The new row is only stored when the timestamp is new. Otherwise the
                            // existing row is updated, and this one is discarded.
                            CalculatedDataRow sumRow = new CalculatedDataRow()
                            {
                                TimeStampUtc = timeStampUTC,
                                TimeStamp = Extentions.FromUniversalTime(timeZoneInfo, timeStampUTC),
                                Value = Convert.ToDouble(value),
                                Status = status.ToString(),
                            };

                            if (!mapSeries.ContainsKey(timeStampUTC))
                            {
                                mapSeries.Add(timeStampUTC, sumRow);
                            }
                            else
                            {
                                sumRow = mapSeries[timeStampUTC];
                                sumRow.Value += Convert.ToDouble(value);
                                sumRow.Status = StatusFlag.Max(StatusFlag.FromChar(sumRow.Status[0]), StatusFlag.FromChar(status)).Status.ToString();
                            }
                        }
                    }
                }
            }

            series.Rows = mapSeries.Values.ToList();

            return series;
        }

        #endregion

        #region << EnergyBenefit Usage >>

        /// <summary>
        /// Calculate data as resulting from energy benefit usage
        /// </summary>
        /// <returns></returns>
        public List<HierarchicalDataRow> CalculateEnergyBenefitValues(UserMedium userMedium, EnergyBenefit energyBenefit, ObisCode obisCode, DateTime firstDate, DateTime lastDate)
        {
            if (userMedium == null)
                throw new ArgumentNullException("userMedium", "ERR: Argument userMedium may not be null!");

            if (obisCode == null)
                throw new ArgumentNullException("obisCode", "ERR: Argument obisCode may not be null!");

            var items = new List<HierarchicalDataRow>();

            if (energyBenefit != null)
            {
                // Mirrors the cost center logic for energy benefits: only the root is checked with
                // MayRead, and descendants are only flagged.
                var securedEnergyBenefit = new SecuredEnergyBenefit(this.AppContext, userMedium.ProjectGuid, energyBenefit);
                if (!securedEnergyBenefit.MayRead)
                    throw new Exception(Properties.Resources.AccessDenied);


                // Only the MP rows for the starting energy benefit are kept; the aggregate is
                // unused.
                var currentRow = getEnergyBenefitUsageDataRow(projectManager, userMedium, items, energyBenefit, obisCode, firstDate, lastDate, true);

                var list = projectManager.GetChildEnergyBenefits(userMedium.ProjectGuid, energyBenefit.Guid).OrderBy(x => x.Name);
                foreach (EnergyBenefit childEnergyBenefit in list)
                {
                    var childRow = getEnergyBenefitDataRow(projectManager, userMedium, items, childEnergyBenefit, obisCode, firstDate, lastDate);
                    items.Add(childRow);
                }
            }
            else
            {
                var list = projectManager.GetChildEnergyBenefits(userMedium.ProjectGuid, Guid.Empty).OrderBy(x => x.Name);
                foreach (EnergyBenefit childEnergyBenefit in list)
                {
                    var childRow = getEnergyBenefitDataRow(projectManager, userMedium, items, childEnergyBenefit, obisCode, firstDate, lastDate);
                    items.Add(childRow);
                }

            }

            return items;
        }

        /// <summary>
        /// Recursive total of an energy benefit and its descendants, with the same costs and status
        /// rules as getCostCenterDataRow.
        /// </summary>
        private HierarchicalDataRow getEnergyBenefitDataRow(ProjectManager projectManager, UserMedium userMedium, List<HierarchicalDataRow> items, EnergyBenefit energyBenefit, ObisCode obisCode, DateTime firstDate, DateTime lastDate)
        {
            var securedEnergyBenefit = new SecuredEnergyBenefit(this.AppContext, userMedium.ProjectGuid, energyBenefit);
            bool mayReadChilds = securedEnergyBenefit.MayReadChilds;

            var row = new HierarchicalDataRow()
            {
                ID = energyBenefit.Guid.ToString(),
                Type = "EB",
                Name = energyBenefit.Name,
                Number = energyBenefit.Number,
                Quantity = 0,
                MeteringPointID = Guid.Empty.ToString(),
                Status = StatusFlag.VE4_OK.Status.ToString(),
                TargetName = energyBenefit.Name,
                TargetNumber = energyBenefit.Number,
                AccessDenied = !mayReadChilds
            };

            var usageRow = getEnergyBenefitUsageDataRow(projectManager, userMedium, items, energyBenefit, obisCode, firstDate, lastDate, false);
            row.Value = usageRow.Value;
            row.Status = StatusFlag.Max(StatusFlag.FromChar(row.Status[0]), StatusFlag.FromChar(usageRow.Status[0])).Status.ToString();

            var list = projectManager.GetChildEnergyBenefits(userMedium.ProjectGuid, energyBenefit.Guid).OrderBy(x => x.Name);
            foreach (EnergyBenefit childEnergyBenefit in list)
            {
                var childRow = getEnergyBenefitDataRow(projectManager, userMedium, items, childEnergyBenefit, obisCode, firstDate, lastDate);
                row.ChildAccessDenied |= (childRow.AccessDenied || childRow.ChildAccessDenied);
                row.Value += childRow.Value;
                row.Status = StatusFlag.Max(StatusFlag.FromChar(row.Status[0]), StatusFlag.FromChar(childRow.Status[0])).Status.ToString();
            }

            return row;
        }

        private HierarchicalDataRow getEnergyBenefitUsageDataRow(ProjectManager projectManager, UserMedium userMedium, List<HierarchicalDataRow> items, EnergyBenefit energyBenefit, ObisCode obisCode, DateTime firstDate, DateTime lastDate, bool addItem)
        {
            HierarchicalDataRow result = new HierarchicalDataRow()
            {
                ID = energyBenefit.Guid.ToString(),
                Type = "EB",
                Name = energyBenefit.Name,
                Number = energyBenefit.Number,
                Value = 0,
                Status = StatusFlag.VE4_OK.Status.ToString(),
                TargetName = energyBenefit.Name,
                TargetNumber = energyBenefit.Number
            };

            var list = projectManager.GetEnergyBenefitUsage(energyBenefit.Guid).OrderBy(x => x.MeteringPointName).ToArray();
            if (list.Length > 0)
            {
                foreach (EnergyBenefitUsage usage in list)
                {
                    MeteringPointBase mp = projectManager.GetMeteringPointBase(usage.MeteringPointId, true);

                    //check if metering point was assignet to correct medium
                    UserMedium mpUserMedium = projectManager.GetUserMediumOfDistributionPlan(mp.DistributionPlanID);
                    if (mpUserMedium.Guid != userMedium.Guid)
                        continue;

                    TimeZoneInfo timeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(projectManager.GetLocation(mp.LocationID, false).TimeZone);

                    decimal usageValue = decimal.Zero;
                    char usageStatus = StatusFlag.VE4_MISSING.Status;

                    // Same one-period shift and percentage weighting as for cost centers.
                    ReadSumValue(
                        usage.MeteringPointId,
                        obisCode,
                        Extentions.ToUniversalTime(timeZoneInfo, firstDate.AddMinutes(obisCode.PeriodLength)),
                        Extentions.ToUniversalTime(timeZoneInfo, lastDate),
                        out usageValue, out usageStatus);

                    usageValue = usageValue * usage.Quantity / 100;

                    if (addItem)
                    {
                        HierarchicalDataRow child = new HierarchicalDataRow()
                        {
                            ID = usage.EnergyBenefitAssignmentId.ToString(),
                            Type = "MP",
                            Name = usage.MeteringPointName,
                            Number = usage.MeteringPointNumber,
                            Quantity = Convert.ToDouble(usage.Quantity),
                            Value = Convert.ToDouble(usageValue),
                            Status = usageStatus.ToString(),
                            TargetName = energyBenefit.Name,
                            TargetNumber = energyBenefit.Number,
                            MeteringPointID = usage.MeteringPointId.ToString(),
                            MeteringPointName = usage.MeteringPointName,
                            MeteringPointNumber = usage.MeteringPointNumber,
                            MeteringPointIdentification = usage.MeteringPointIdentification,
                        };

                        items.Add(child);
                    }

                    result.Value += Convert.ToDouble(usageValue);
                    result.Status = StatusFlag.Max(StatusFlag.FromChar(result.Status[0]), StatusFlag.FromChar(usageStatus)).Status.ToString();
                }
            }

            return result;
        }

        /// <summary>
        /// Calculate the usage values of all energy benefits of the project of the user medium
        /// </summary>
        /// <returns></returns>
        public List<HierarchicalDataRow> CalculateEnergyBenefitUsageValues(UserMedium userMedium, ObisCode obisCode, DateTime firstDate, DateTime lastDate)
        {
            if (userMedium == null)
                throw new ArgumentNullException("userMedium", "ERR: Argument userMedium may not be null!");

            if (obisCode == null)
                throw new ArgumentNullException("obisCode", "ERR: Argument obisCode may not be null!");

            EnergyBenefit[] energyBenefits = projectManager.GetEnergyBenefits(userMedium.ProjectGuid);
            return calculateEnergyBenefitUsageValues(energyBenefits, userMedium, obisCode, firstDate, lastDate);
        }

        /// <summary>
        /// Calculate the usage values of an energy benefit and all of its child energy benefits
        /// </summary>
        /// <returns></returns>
        public List<HierarchicalDataRow> CalculateEnergyBenefitUsageValues(UserMedium userMedium, EnergyBenefit energyBenefit, ObisCode obisCode, DateTime firstDate, DateTime lastDate)
        {
            if (userMedium == null)
                throw new ArgumentNullException("userMedium", "ERR: Argument userMedium may not be null!");

            if (obisCode == null)
                throw new ArgumentNullException("obisCode", "ERR: Argument obisCode may not be null!");

            // A null energyBenefit is not checked and throws in getChildEnergyBenefitsDeep.
            var energyBenefits = new List<EnergyBenefit>() { energyBenefit };
            var children = getChildEnergyBenefitsDeep(energyBenefit);
            energyBenefits.AddRange(children);

            return calculateEnergyBenefitUsageValues(energyBenefits, userMedium, obisCode, firstDate, lastDate);
        }

        /// <summary>
        /// Depth-first list of descendants with no cycle detection.
        /// </summary>
        private IEnumerable<EnergyBenefit> getChildEnergyBenefitsDeep(EnergyBenefit energyBenefit)
        {
            var result = new List<EnergyBenefit>();
            var children = projectManager.GetChildEnergyBenefits(energyBenefit.ProjectGuid, energyBenefit.Guid).ToList();
            result.AddRange(children);

            foreach (EnergyBenefit child in children)
            {
                result.AddRange(getChildEnergyBenefitsDeep(child));
            }

            return result;
        }

        private List<HierarchicalDataRow> calculateEnergyBenefitUsageValues(IEnumerable<EnergyBenefit> energyBenefits, UserMedium userMedium, ObisCode obisCode, DateTime firstDate, DateTime lastDate)
        {
            var items = new List<HierarchicalDataRow>();

            foreach (EnergyBenefit energyBenefit in energyBenefits)
            {
                getEnergyBenefitUsageDataRow(projectManager, userMedium, items, energyBenefit, obisCode, firstDate, lastDate, true);
            }

            return items;
        }

        #endregion

        #region << EnergyBenefit Usage Utility  >>

        /// <summary>
        /// Aggregate date in a energy benefit
        /// </summary>
        /// <param name="userMedium"></param>
        /// <param name="energyBenefitGuid"></param>
        /// <param name="aggregationInterval"></param>
        /// <param name="obisCode"></param>
        /// <param name="startOfMeasurement"></param>
        /// <param name="endOfMeasurement"></param>
        /// <param name="aggregateFunction"></param>
        /// <param name="cultureInfo"></param>
        /// <param name="timeZoneInfo"></param>
        /// <returns></returns>
        public AggregatedDataRow[] CalculateEnergyBenefitAggregateValues(UserMedium userMedium, Guid energyBenefitGuid, AggregationInterval aggregationInterval, ObisCode obisCode, DateTime startOfMeasurement, DateTime endOfMeasurement, AggregateFunction aggregateFunction, CultureInfo cultureInfo, TimeZoneInfo timeZoneInfo)
        {
            if (userMedium == null)
                throw new System.ArgumentNullException("userMedium", "ERR: The argument 'userMedium' may not be null!");

            // Empty usage lists throw. Any metering point the user may not read aborts the whole
            // aggregation.
            EnergyBenefitUsage[] usages = GetEnergyBenefitUsages(userMedium, energyBenefitGuid);

            if (usages.Length == 0)
                throw new System.InvalidOperationException(string.Format("ERR: No assignments found for medium '{0}'", userMedium.Name));

            DataTable dataTable = null;


            // -32768 marks "not yet set". It is replaced by obisCode.PeriodLength on the first
            // usage.
            short periodLength = -32768;
            foreach (EnergyBenefitUsage usage in usages)
            {
                MeteringPointBase meteringPoint = projectManager.GetMeteringPointBase(usage.MeteringPointId, true);
                if (meteringPoint == null)
                    throw new System.InvalidOperationException("ERR: Metering point not found or permission denied!");

                var securedDistPlan = new SecuredDistributionPlan(this.AppContext, meteringPoint.ProjectID, meteringPoint.DistributionPlanID);
                if (!securedDistPlan.MayReadEnergyData)
                    throw new System.InvalidOperationException("ERR: Permission denied!");

                TimeZoneInfo spTimeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(projectManager.GetLocation(meteringPoint.LocationID, false).TimeZone);

                if (periodLength == -32768)
                {
                    periodLength = obisCode.PeriodLength;
                }

                DataTable meterDataTable = ReadData(meteringPoint.Guid, meteringPoint.Name, obisCode,
                    Extentions.ToUniversalTime(spTimeZoneInfo, startOfMeasurement.AddMinutes(periodLength)),
                    Extentions.ToUniversalTime(spTimeZoneInfo, endOfMeasurement), false, false, true, true, true, true);

                for (int i = 0; i < meterDataTable.Rows.Count; i++)
                {
                    DataRow dr = meterDataTable.Rows[i];
                    decimal val = (decimal)dr["Value"];
                    val = val * usage.Quantity / 100;
                    dr.SetField("Value", val);
                }

                if (dataTable == null)
                    dataTable = meterDataTable;
                else
                    dataTable.Merge(meterDataTable);
            }

            if (aggregateFunction == AggregateFunction.None)
                aggregateFunction = obisCode.Function;

            return DataManager.CalculateAggregateValues(dataTable, aggregationInterval, aggregateFunction, timeZoneInfo, cultureInfo, obisCode.PeriodLength);
        }


        /// <summary>
        /// Get all usages of a energy benefit, including all child energy benefits if no energy benefit is specified.
        /// </summary>
        /// <param name="energyBenefitGuid"></param>
        /// <returns></returns>
        public EnergyBenefitUsage[] GetEnergyBenefitUsages(UserMedium userMedium, Guid energyBenefitGuid)
        {
            var usages = new List<EnergyBenefitUsage>();

            // Guid.Empty walks all top-level energy benefits without reading own usages.
            if (!energyBenefitGuid.Equals(Guid.Empty))
            {
                var energyBenefit = projectManager.GetEnergyBenefit(energyBenefitGuid);
                if (energyBenefit == null)
                    throw new System.InvalidOperationException("ERR: Energy benefit not found or permission denied!");

                addValidEnergyBenefitUsages(userMedium, energyBenefit, usages);
            }

            addEnergyBenefitChildUsages(projectManager.GetChildEnergyBenefits(userMedium.ProjectGuid, energyBenefitGuid), userMedium, usages);

            return usages.ToArray();
        }

        private void addValidEnergyBenefitUsages(UserMedium userMedium, EnergyBenefit energyBenefit, List<EnergyBenefitUsage> usages)
        {
            foreach (EnergyBenefitUsage usage in projectManager.GetEnergyBenefitUsage(energyBenefit.Guid))
            {
                MeteringPointBase mp = projectManager.GetMeteringPointBase(usage.MeteringPointId, true);

                //check if metering point was assignet to correct medium
                UserMedium mpUserMedium = projectManager.GetUserMediumOfDistributionPlan(mp.DistributionPlanID);
                if (mpUserMedium.Guid != userMedium.Guid)
                    continue;

                usages.Add(usage);
            }
        }

        private void addEnergyBenefitChildUsages(EnergyBenefit[] energyBenefits, UserMedium userMedium, List<EnergyBenefitUsage> usages)
        {
            foreach (EnergyBenefit energyBenefit in energyBenefits)
            {
                addValidEnergyBenefitUsages(userMedium, energyBenefit, usages);
                addEnergyBenefitChildUsages(projectManager.GetChildEnergyBenefits(energyBenefit.ProjectGuid, energyBenefit.Guid), userMedium, usages);
            }
        }

        #endregion


        #region << Energy Benefit Load Profiles  >>

        /// <summary>
        /// Same structure as CalculateCostCenterLoadProfiles: MP series for the root, then one
        /// summed series per child subtree.
        /// </summary>
        public List<CalculatedSeries> CalculateEnergyBenefitLoadProfiles(UserMedium userMedium, EnergyBenefit energyBenefit, ObisCode obisCode, DateTime firstDate, DateTime lastDate)
        {
            if (userMedium == null)
                throw new ArgumentNullException("userMedium", "ERR: Argument userMedium may not be null!");

            if (obisCode == null)
                throw new ArgumentNullException("obisCode", "ERR: Argument obisCode may not be null!");

            var items = new List<CalculatedSeries>();

            if (energyBenefit != null)
            {
                var securedEnergyBenefit = new SecuredEnergyBenefit(this.AppContext, userMedium.ProjectGuid, energyBenefit);
                if (!securedEnergyBenefit.MayRead)
                    throw new Exception(Properties.Resources.AccessDenied);


                var currentRow = getEnergyBenefitUsageSeries(projectManager, userMedium, items, energyBenefit, obisCode, firstDate, lastDate, true);

                var list = projectManager.GetChildEnergyBenefits(userMedium.ProjectGuid, energyBenefit.Guid).OrderBy(x => x.Name);
                foreach (EnergyBenefit childEnergyBenefit in list)
                {
                    var childRow = getEnergyBenefitSeries(projectManager, userMedium, items, childEnergyBenefit, obisCode, firstDate, lastDate);
                    items.Add(childRow);
                }
            }
            else
            {
                var list = projectManager.GetChildEnergyBenefits(userMedium.ProjectGuid, Guid.Empty).OrderBy(x => x.Name);
                foreach (EnergyBenefit childEnergyBenefit in list)
                {
                    var childRow = getEnergyBenefitSeries(projectManager, userMedium, items, childEnergyBenefit, obisCode, firstDate, lastDate);
                    items.Add(childRow);
                }

            }

            return items;
        }

        private CalculatedSeries getEnergyBenefitSeries(ProjectManager projectManager, UserMedium userMedium, List<CalculatedSeries> items, EnergyBenefit energyBenefit, ObisCode obisCode, DateTime firstDate, DateTime lastDate)
        {
            var securedEnergyBenefit = new SecuredEnergyBenefit(this.AppContext, userMedium.ProjectGuid, energyBenefit);
            bool mayReadChilds = securedEnergyBenefit.MayReadChilds;

            var series = new CalculatedSeries()
            {
                ID = energyBenefit.Guid.ToString(),
                Type = "EB",
                Name = string.IsNullOrEmpty(energyBenefit.Name) ? energyBenefit.Number : energyBenefit.Name,
                Quantity = 0,
                MeteringPointID = Guid.Empty.ToString(),
                AccessDenied = !mayReadChilds
            };

            // UTC-keyed map that sums values and combines status across usages and children. The
            // output is in insertion order.
            var mapSeries = new Dictionary<DateTime, CalculatedDataRow>();

            var usageSeries = getEnergyBenefitUsageSeries(projectManager, userMedium, items, energyBenefit, obisCode, firstDate, lastDate, false);
            if (usageSeries.Rows.Count > 0)
            {
                series.Sources.AddRange(usageSeries.Sources);

                foreach (CalculatedDataRow row in usageSeries.Rows)
                {
                    CalculatedDataRow sumRow = null;

                    if (!mapSeries.ContainsKey(row.TimeStampUtc))
                    {
                        sumRow = new CalculatedDataRow()
                        {
                            TimeStampUtc = row.TimeStampUtc,
                            TimeStamp = row.TimeStamp,
                            Value = row.Value,
                            Status = row.Status
                        };
                        mapSeries.Add(row.TimeStampUtc, sumRow);

                    }
                    else
                    {
                        sumRow = mapSeries[row.TimeStampUtc];
                        sumRow.Value += row.Value;
                        sumRow.Status = StatusFlag.Max(StatusFlag.FromChar(sumRow.Status[0]), StatusFlag.FromChar(row.Status[0])).Status.ToString();
                    }
                }
            }

            var list = projectManager.GetChildEnergyBenefits(userMedium.ProjectGuid, energyBenefit.Guid).OrderBy(x => x.Name);
            foreach (EnergyBenefit childEnergyBenefit in list)
            {
                var childSeries = getEnergyBenefitSeries(projectManager, userMedium, items, childEnergyBenefit, obisCode, firstDate, lastDate);
                series.ChildAccessDenied |= (childSeries.AccessDenied || childSeries.ChildAccessDenied);

                series.Sources.AddRange(childSeries.Sources);


                foreach (CalculatedDataRow row in childSeries.Rows)
                {
                    CalculatedDataRow sumRow = null;

                    if (!mapSeries.ContainsKey(row.TimeStampUtc))
                    {
                        sumRow = new CalculatedDataRow()
                        {
                            TimeStampUtc = row.TimeStampUtc,
                            TimeStamp = row.TimeStamp,
                            Value = row.Value,
                            Status = row.Status
                        };
                        mapSeries.Add(row.TimeStampUtc, sumRow);

                    }
                    else
                    {
                        sumRow = mapSeries[row.TimeStampUtc];
                        sumRow.Value += row.Value;
                        sumRow.Status = StatusFlag.Max(StatusFlag.FromChar(sumRow.Status[0]), StatusFlag.FromChar(row.Status[0])).Status.ToString();
                    }
                }
            }

            series.Rows = mapSeries.Values.ToList();

            return series;
        }

        private CalculatedSeries getEnergyBenefitUsageSeries(ProjectManager projectManager, UserMedium userMedium, List<CalculatedSeries> items, EnergyBenefit energyBenefit, ObisCode obisCode, DateTime firstDate, DateTime lastDate, bool addItem)
        {
            var series = new CalculatedSeries()
            {
                ID = energyBenefit.Guid.ToString(),
                Type = "EB",
                Name = energyBenefit.Name,
            };

            var mapSeries = new Dictionary<DateTime, CalculatedDataRow>();

            var list = projectManager.GetEnergyBenefitUsage(energyBenefit.Guid).OrderBy(x => x.MeteringPointName).ToArray();
            if (list.Length > 0)
            {
                foreach (EnergyBenefitUsage usage in list)
                {
                    MeteringPointBase mp = projectManager.GetMeteringPointBase(usage.MeteringPointId, true);

                    //check if metering point was assignet to correct medium
                    UserMedium mpUserMedium = projectManager.GetUserMediumOfDistributionPlan(mp.DistributionPlanID);
                    if (mpUserMedium.Guid != userMedium.Guid)
                        continue;

                    TimeZoneInfo timeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(projectManager.GetLocation(mp.LocationID, false).TimeZone);

                    // The label shows the share as a percentage of the metering point name; it is
                    // formatted with the current culture.
                    string quantity = string.Format("{0} ({1:P2})", usage.MeteringPointName, (usage.Quantity / 100));
                    series.Sources.Add(quantity);

                    CalculatedSeries item = null;
                    if (addItem)
                    {
                        item = new CalculatedSeries()
                        {
                            ID = usage.EnergyBenefitAssignmentId.ToString(),
                            Type = "MP",
                            Name = usage.MeteringPointName,
                            Quantity = Convert.ToDouble(usage.Quantity),
                            MeteringPointID = usage.MeteringPointId.ToString()
                        };
                        item.Sources.Add(quantity);

                        items.Add(item);
                    }


                    DataTable dt = ReadData(mp.Guid, mp.Name, obisCode,
                        Extentions.ToUniversalTime(timeZoneInfo, firstDate.AddMinutes(obisCode.PeriodLength)),
                        Extentions.ToUniversalTime(timeZoneInfo, lastDate), false, false, true, true, true, true);
                    foreach (DataRow dr in dt.Rows)
                    {
                        DateTime timeStampUTC = dr.Field<DateTime>("TimeStamp");
                        decimal value = dr.Field<decimal>("Value");
                        char status = dr.Field<string>("Status")[0];

                        value = value * usage.Quantity / 100;

                        // With addItem true, the values are stored only on the MP item, and the
                        // returned series has no rows.
                        if (addItem)
                        {
                            CalculatedDataRow row = null;

                            row = new CalculatedDataRow()
                            {
                                TimeStampUtc = timeStampUTC,
                                TimeStamp = Extentions.FromUniversalTime(timeZoneInfo, timeStampUTC),
                                Value = Convert.ToDouble(value),
                                Status = status.ToString()
                            };
                            item.Rows.Add(row);
                        }
                        else
                        {
                            CalculatedDataRow sumRow = new CalculatedDataRow()
                            {
                                TimeStampUtc = timeStampUTC,
                                TimeStamp = Extentions.FromUniversalTime(timeZoneInfo, timeStampUTC),
                                Value = Convert.ToDouble(value),
                                Status = status.ToString()
                            };


                            if (!mapSeries.ContainsKey(timeStampUTC))
                            {
                                mapSeries.Add(timeStampUTC, sumRow);
                            }
                            else
                            {
                                sumRow = mapSeries[timeStampUTC];
                                sumRow.Value += Convert.ToDouble(value);
                                sumRow.Status = StatusFlag.Max(StatusFlag.FromChar(sumRow.Status[0]), StatusFlag.FromChar(status)).Status.ToString();
                            }
                        }
                    }
                }
            }

            series.Rows = mapSeries.Values.ToList();

            return series;
        }

        #endregion

    }
}

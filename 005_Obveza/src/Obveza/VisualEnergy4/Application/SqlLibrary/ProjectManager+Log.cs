/*
 * Stores, reads and deletes log entries through stored procedures. It also turns placeholders
 * inside a log message into object names, with optional HTML show links. Each database method
 * calls initDatabase before using the shared db field, then builds a stored-procedure command and
 * runs it. Every method except InsertLog also requires a non-null AppContext and throws a
 * SecurityException otherwise. Any failure is written through Log.LogEntry with id 99 in the
 * Database category and then rethrown. ExpandLogMessage finds placeholders with a regex,
 * classifies each one through getPlaceHolderType and passes it to a create...Replacement helper,
 * which looks the object up and returns the rewritten message.
 */
using Obveza.VisualEnergy4.Definitions.Logging;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Security;
using System.Text.RegularExpressions;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    partial class ProjectManager
    {
        /// <summary>
        /// Add a log entry
        /// </summary>
        /// <param name="operationID">OperationId</param>
        /// <param name="message">The entry message</param>
        /// <param name="timeStamp">The date and time of the operation</param>
        /// <param name="traceEventType">Trace event type of importance of this message</param>
        /// <param name="priority">Priority of the message</param>
        /// <param name="source">Class or method that produce this message</param>
        /// <param name="sourceType">The type of object which the message relates</param>
        /// <param name="sourceID">GUID of the object which the message relates</param>
        /// <returns>True if successfull </returns>
        public bool InsertLog(Guid operationID, string message, DateTime timeStamp,
            int traceEventType, int priority, string source, Definitions.Base.ObjectType sourceType, Guid sourceID)
        {
            // Returns true on success and never false, because any failure is logged and rethrown.
            // Unlike the other database methods here it does not check AppContext, so entries can
            // be written without an authenticated user.
            try
            {
                initDatabase();
                using (DbCommand cmd = db.GetStoredProcCommand("project_Log_Insert"))
                {
                    db.AddInParameter(cmd, "OperationID", DbType.Guid, operationID);
                    db.AddInParameter(cmd, "Message", DbType.String, message);
                    db.AddInParameter(cmd, "TimeStamp", DbType.DateTime, timeStamp);
                    db.AddInParameter(cmd, "TraceEventType", DbType.Int32, traceEventType);
                    db.AddInParameter(cmd, "Priority", DbType.Int32, priority);
                    db.AddInParameter(cmd, "Source", DbType.String, source);
                    // The ObjectType enum is stored as its integer value.
                    db.AddInParameter(cmd, "SourceType", DbType.Int32, (int)sourceType);
                    db.AddInParameter(cmd, "SourceId", DbType.Guid, sourceID);

                    ExecuteNonQuery(db, cmd);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Reports the failure to the application log, then rethrows with a bare throw so
                // the original exception and stack trace reach the caller. The same pattern closes
                // every database method in this file.
                Obveza.VisualEnergy4.Definitions.Logging.Log.LogEntry(99, ex.ToString(), LogCategories.Database, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Delete all log entries
        /// </summary>
        /// <returns>Number of deleted log entries</returns>
        public int DeleteLog()
        {
            try
            {
                // Deleting needs an authenticated context. The check runs before initDatabase, so
                // the database is not touched when it fails.
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();
                using (DbCommand cmd = db.GetStoredProcCommand("project_Log_DeleteAll"))
                {
                    // The value returned is whatever the ExecuteNonQuery helper reports for the
                    // procedure, which callers read as the count of removed entries.
                    return ExecuteNonQuery(db, cmd);
                }
            }
            catch (Exception ex)
            {
                Obveza.VisualEnergy4.Definitions.Logging.Log.LogEntry(99, ex.ToString(), LogCategories.Database, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Delete a log entry by ID
        /// </summary>
        /// <param name="id">The ID of log entry</param>
        /// <returns>Number of deleted log entries</returns>
        public int DeleteLog(long id)
        {
            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();
                using (DbCommand cmd = db.GetStoredProcCommand("project_Log_DeleteByID"))
                {
                    // The log entry id is a 64-bit integer.
                    db.AddInParameter(cmd, "ID", DbType.Int64, id);
                    return ExecuteNonQuery(db, cmd);
                }
            }
            catch (Exception ex)
            {
                Obveza.VisualEnergy4.Definitions.Logging.Log.LogEntry(99, ex.ToString(), LogCategories.Database, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Delete logs by operation ID
        /// </summary>
        /// <param name="operationID">Operaion ID</param>
        /// <returns>Number of deleted log entries</returns>
        public int DeleteLog(Guid operationID)
        {
            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();
                using (DbCommand cmd = db.GetStoredProcCommand("project_Log_DeleteByOperationID"))
                {
                    // Removes every entry written under this operation id, as grouped by
                    // InsertLog's OperationID.
                    db.AddInParameter(cmd, "OperationID", DbType.Guid, operationID);
                    return ExecuteNonQuery(db, cmd);
                }
            }
            catch (Exception ex)
            {
                Obveza.VisualEnergy4.Definitions.Logging.Log.LogEntry(99, ex.ToString(), LogCategories.Database, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Delete a log entry older than the given date
        /// </summary>
        /// <param name="minimalDate">Minimal Date</param>
        /// <returns>Number of deleted log entries</returns>
        public int DeleteLog(DateTime minimalDate)
        {
            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();
                using (DbCommand cmd = db.GetStoredProcCommand("project_Log_DeleteByTimeStamp"))
                {
                    // Which side of minimalDate counts as older, and whether an entry stamped
                    // exactly at it is removed, is decided inside the procedure.
                    db.AddInParameter(cmd, "minimalDate", DbType.DateTime, minimalDate);
                    return ExecuteNonQuery(db, cmd);
                } 
            }
            catch (Exception ex)
            {
                Obveza.VisualEnergy4.Definitions.Logging.Log.LogEntry(99, ex.ToString(), LogCategories.Database, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Returns all entries from the log table as DataTable
        /// </summary>
        /// <returns>All entries from the log table as DataTable</returns>
        public DataTable GetLog()
        {
            try
            {
                initDatabase();
                // Here initDatabase runs before the AppContext check, so database setup happens
                // even when the call is then refused.
                if (AppContext != null)
                {
                    using (DbCommand selectCommand = db.GetStoredProcCommand("project_Log_ReadData"))
                    {
                        DataSet ds = db.ExecuteDataSet(selectCommand);
                        // If the procedure returns no result set, an empty table with the same
                        // name is returned. Callers therefore always get a DataTable named
                        // Protokoll and never null.
                        if (ds.Tables.Count > 0)
                        {
                            ds.Tables[0].TableName = "Protokoll";
                            return (ds.Tables[0]);
                        }
                        else
                        {
                            return new DataTable("Protokoll");
                        }
                    }
                }
                else
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }
            }
            catch (Exception ex)
            {
                Obveza.VisualEnergy4.Definitions.Logging.Log.LogEntry(99, ex.ToString(), LogCategories.Database, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Returns the last records of log as DataTable
        /// </summary>
        /// <param name="maxRecords">Maximal number of records</param>
        /// <returns>Returns all entries from the log table as DataTable</returns>
        public DataTable GetLog(int maxRecords)
        {
            try
            {
                initDatabase();
                if (AppContext != null)
                {
                    using (DbCommand selectCommand = db.GetStoredProcCommand("project_Log_ReadDataPart"))
                    {
                        // maxRecords is passed as rowCount. Which rows count as the last ones, and
                        // how zero or a negative value is treated, is decided by the procedure.
                        db.AddInParameter(selectCommand, "rowCount", DbType.Int32, maxRecords);
                        DataSet ds = db.ExecuteDataSet(selectCommand);
                        if (ds.Tables.Count > 0)
                        {
                            ds.Tables[0].TableName = "Protokoll";
                            return (ds.Tables[0]);
                        }
                        else
                        {
                            return new DataTable("Protokoll");
                        }
                    }
                }
                else
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }
            }
            catch (Exception ex)
            {
                Obveza.VisualEnergy4.Definitions.Logging.Log.LogEntry(99, ex.ToString(), LogCategories.Database, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Returns the last records of administration log as DataTable
        /// </summary>
        /// <param name="maxRecords">Maximal number of records</param>
        /// <returns>Returns all entries from the log table as DataTable</returns>
        public DataTable GetAdminLog(int maxRecords)
        {
            try
            {
                initDatabase();
                if (AppContext != null)
                {
                    using (DbCommand selectCommand = db.GetStoredProcCommand("project_Log_ReadDataByTraceEventType"))
                    {
                        db.AddInParameter(selectCommand, "rowCount", DbType.Int32, maxRecords);
                        // The administration log is the subset stored with trace event type
                        // Critical. The enum value is sent as its integer, 1.
                        db.AddInParameter(selectCommand, "traceEventType", DbType.Int32, (int)TraceEventType.Critical);

                        DataSet ds = db.ExecuteDataSet(selectCommand);
                        if (ds.Tables.Count > 0)
                        {
                            ds.Tables[0].TableName = "Protokoll";
                            return ds.Tables[0];
                        }
                        else
                        {
                            return new DataTable("Protokoll");
                        }
                    }
                }
                else
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }
            }
            catch (Exception ex)
            {
                Obveza.VisualEnergy4.Definitions.Logging.Log.LogEntry(99, ex.ToString(), LogCategories.Database, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Returns some entries from the log table as DataTable
        /// </summary>
        /// <param name="types">Trace event types</param>
        /// <param name="minPriority">Min. priority</param>
        /// <param name="maxPriority">Max. priority</param>
        /// <param name="firstDateUtc">The dates of the log entries should be greater or equal than this date</param>
        /// <param name="lastDateUtc">The dates of the log entries should be lower or equal than this date</param>
        /// <returns>The matching entries from the log table as DataTable</returns>
        public DataTable GetLog(TraceEventType types, int minPriority, int maxPriority, DateTime firstDateUtc, DateTime lastDateUtc)
        {
            try
            {
                initDatabase();
                if (AppContext != null)
                {
                    using (DbCommand selectCommand = db.GetStoredProcCommand("project_Log_ReadDataEx"))
                    {
                        // types is the flags enum passed as its integer, so a combination such as
                        // Error | Warning arrives as 2 + 4 = 6. How it is matched against stored
                        // entries, and whether the priority and date bounds are inclusive, is up
                        // to the procedure.
                        db.AddInParameter(selectCommand, "@traceEventTypes", DbType.Int32, types);
                        db.AddInParameter(selectCommand, "@minPriority", DbType.Int32, minPriority);
                        db.AddInParameter(selectCommand, "@maxPriority", DbType.Int32, maxPriority);
                        db.AddInParameter(selectCommand, "@firstDateUtc", DbType.DateTime, firstDateUtc);
                        db.AddInParameter(selectCommand, "@lastDateUtc", DbType.DateTime, lastDateUtc);

                        DataSet ds = db.ExecuteDataSet(selectCommand);
                        if (ds.Tables.Count > 0)
                        {
                            // This overload names its table ServerLog rather than Protokoll, and
                            // so does its empty fallback.
                            ds.Tables[0].TableName = "ServerLog";
                            return (ds.Tables[0]);
                        }
                        else
                        {
                            return new DataTable("ServerLog");
                        }
                    }
                }
                else
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }
            }
            catch (Exception ex)
            {
                Obveza.VisualEnergy4.Definitions.Logging.Log.LogEntry(99, ex.ToString(), LogCategories.Database, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Reduces the log to the allowed records count, returns the cutted records count
        /// </summary>
        /// <returns>Records count</returns>
        public long LimitLog()
        {
            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();
                using (DbCommand cmd = db.GetStoredProcCommand("project_Log_LimitLog"))
                {
                    // The cast to long requires the procedure's scalar to be a 64-bit integer. Any
                    // other type throws InvalidCastException, and a null result throws
                    // NullReferenceException; both are logged and rethrown like other failures.
                    return (long)ExecuteScalar(db, cmd);
                }
            }
            catch (Exception ex)
            {
                Obveza.VisualEnergy4.Definitions.Logging.Log.LogEntry(99, ex.ToString(), LogCategories.Database, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Replaces each placeholder of the form ${TYPE:GUID}, optionally followed by :letters, and
        /// returns the rewritten text. The GUID may be dashed or 32 plain hex digits. Without a
        /// link helper the result stays plain text; with one it becomes HTML with encoded names and
        /// appended show links. Placeholders whose object cannot be found are left as they are.
        /// </summary>
        public string ExpandLogMessage(string message, ILogMessageLinkHelper linkhelper = null)
        {
            // The type part is matched as \w*, so any word characters pass here. Unsupported
            // prefixes are filtered out later by getPlaceHolderType. The trailing :letters suffix
            // is optional and is ignored by the helpers.
            string pattern = @"\$\{(\w*\:[A-Fa-f0-9]{8}-[A-Fa-f0-9]{4}-[A-Fa-f0-9]{4}-[A-Fa-f0-9]{4}-[A-Fa-f0-9]{12}\:?[A-Za-z]*)\}"
                + @"|\$\{(\w*\:[A-Fa-f0-9]{32}\:?[A-Za-z]*)\}"
                + @"|\$\{(\w*\:w*)\}";

            Regex regex = new Regex(pattern);
            // Matches are collected once against the incoming text. The loop then rewrites message
            // step by step, and each helper searches the current text for m.Value.
            MatchCollection matches = regex.Matches(message);
            foreach (Match m in matches)
            {
                // For ${LOC:<guid>} the inner text is LOC:<guid>, which splits into "LOC" and
                // "<guid>"; a suffix would become a third item. This is the same split as
                // getPlaceHolderItems, so for any recognised type items[1] is guaranteed to exist.
                string[] items = getPlaceHolderText(m.Value).Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // Placeholders classified as Unknown fall through the switch and stay in the
                // message unchanged.
                switch (getPlaceHolderType(m.Value))
                {
                    // Project, Location, DistributionPlan and DistributingPlant share one helper
                    // that differs only in the link script it requests.
                    case PlaceHolders.Project:
                        message = createObjectInfoReplacement(Definitions.Base.ObjectType.Project, message, m, items, linkhelper);
                        break;
                    case PlaceHolders.Location:
                        message = createObjectInfoReplacement(Definitions.Base.ObjectType.Location, message, m, items, linkhelper);
                        break;
                    case PlaceHolders.DistributionPlan:
                        message = createObjectInfoReplacement(Definitions.Base.ObjectType.DistributionPlan, message, m, items, linkhelper);
                        break;
                    case PlaceHolders.DistributingPlant:
                        message = createObjectInfoReplacement(Definitions.Base.ObjectType.DistributingPlant, message, m, items, linkhelper);
                        break;
                    case PlaceHolders.MeteringPoint:
                        message = createMeteringPointReplacement(message, m, items, linkhelper);
                        break;
                    case PlaceHolders.EbusMaster:
                        message = createEbusMasterReplacement(message, m, items, linkhelper);
                        break;
                    // A switch-group location placeholder is always removed from the text, even
                    // when no matching switch group is found.
                    case PlaceHolders.SwitchGroupLocation:
                        message = createSwitchGroupReplacement(message, m, items, linkhelper);
                        break;
                }
            }
            return message;
        }

        /// <summary>
        /// Looks up the object with GetInfo. If it is found, every occurrence of the placeholder
        /// text is replaced by the object's name; if not, the message is returned unchanged. With a
        /// link helper, a clickable [Show] span is appended to the end of the whole message, not at
        /// the placeholder's position. A message with two placeholders therefore ends with two
        /// links.
        /// </summary>
        private string createObjectInfoReplacement(Definitions.Base.ObjectType objectType, string message, Match m, string[] items, ILogMessageLinkHelper linkhelper)
        {
            string guid = items[1];
            // new Guid accepts both the dashed form and the 32-digit form that the regex allows.
            Definitions.Common.ObjectInfo oi = GetInfo(objectType, new Guid(guid));
            if (oi != null)
            {
                string ShowScript = "";
                // The name is HTML-encoded only when linkhelper is set, because only then is the
                // result HTML.
                string name = encodeForHtml(oi.Name, linkhelper);
                // The switch covers exactly the four types that ExpandLogMessage sends here. Any
                // other objectType would leave the message unchanged.
                switch (objectType)
                {
                    case Definitions.Base.ObjectType.Project:
                        if (linkhelper != null)
                        {
                            string style = "style=\"cursor:pointer;color:blue;text-decoration:underline;\"";
                            string script = linkhelper.GetProjectScript(oi.Guid, true);
                            ShowScript = string.Format(" <span onclick=\"{0}\"{1}>[Show]</span>", script, style);
                        }
                        // String.Replace swaps every occurrence of m.Value at once. A later match
                        // of the same placeholder finds nothing left to replace, but it still
                        // looks the object up and appends another link.
                        message = message.Replace(m.Value, name) + ShowScript;
                        break;
                    case Definitions.Base.ObjectType.Location:
                        if (linkhelper != null)
                        {
                            string style = "style=\"cursor:pointer;color:blue;text-decoration:underline;\"";
                            string script = linkhelper.GetLocationScript(oi.Guid, true);
                            ShowScript = string.Format(" <span onclick=\"{0}\"{1}>[Show]</span>", script, style);
                        }
                        message = message.Replace(m.Value, name) + ShowScript;
                        break;
                    case Definitions.Base.ObjectType.DistributionPlan:
                        if (linkhelper != null)
                        {
                            string style = "style=\"cursor:pointer;color:blue;text-decoration:underline;\"";
                            string script = linkhelper.GetDistributionPlanViewScript(oi.Guid, true);
                            ShowScript = string.Format(" <span onclick=\"{0}\"{1}>[Show]</span>", script, style);
                        }
                        message = message.Replace(m.Value, name) + ShowScript;
                        break;
                    case Definitions.Base.ObjectType.DistributingPlant:
                        if (linkhelper != null)
                        {
                            string style = "style=\"cursor:pointer;color:blue;text-decoration:underline;\"";
                            // The distributing plant script takes an extra argument, passed here
                            // as 1.
                            string script = linkhelper.GetDistributingPlantViewScript(oi.Guid, true, 1);
                            ShowScript = string.Format(" <span onclick=\"{0}\"{1}>[Show]</span>", script, style);
                        }
                        message = message.Replace(m.Value, name) + ShowScript;
                        break;
                }
            }

            return message;
        }

        /// <summary>
        /// Replaces the placeholder with "Name [Identification]", so a point named Feeder with
        /// identification 12 becomes "Feeder [12]", encoded when a helper is given. With a helper
        /// it also appends a [Show OBIS] link, whose script needs the point's distribution plan id
        /// as well as its GUID.
        /// </summary>
        private string createMeteringPointReplacement(string message, Match m, string[] items, ILogMessageLinkHelper linkhelper)
        {
            string guid = items[1];
            // If GetMeteringPointBase returns null, the placeholder stays in the message.
            Definitions.Common.MeteringPointBase oi = GetMeteringPointBase(new Guid(guid), true);
            if (oi != null)
            {
                string ShowScript = "";
                if (linkhelper != null)
                {
                    string style = "style=\"cursor:pointer;color:blue;text-decoration:underline;\"";
                    string script = linkhelper.GetMeteringPointObisCodesScript(oi.Guid, oi.DistributionPlanID, true);
                    ShowScript = string.Format(" <span onclick=\"{0}\"{1}>[Show OBIS]</span>", script, style);
                }
                string displayName = string.Format("{0} [{1}]", oi.Name, oi.Identification);
                message = message.Replace(m.Value, encodeForHtml(displayName, linkhelper)) + ShowScript;
            }
            return message;
        }

        /// <summary>
        /// Handles an SGLOC placeholder together with a separate ${SG:n} placeholder in the same
        /// message. The first ${SG:n} found is replaced by the name of switch group n at that
        /// location. Then the SGLOC placeholder itself is replaced by the bare GUID text from
        /// items[1].
        /// </summary>
        private string createSwitchGroupReplacement(string message, Match m, string[] items, ILogMessageLinkHelper linkhelper)
        {
            string sgLocGuid = items[1];
            // n must be one to three digits. byte.Parse throws OverflowException for values above
            // 255, for example ${SG:300}.
            Regex reSwitchGroups = new Regex(@"\$\{SG:([0-9]{1,3})\}");
            // Match returns only the first occurrence, so any further ${SG:n} placeholders stay in
            // the text.
            Match switchGroupMatch = reSwitchGroups.Match(message);
            // A failed match has Length 0, so the lookup runs only when an SG placeholder exists.
            if (switchGroupMatch.Length > 0)
            {
                // A new SwitchGroupManager is built for the location GUID on every call.
                var switchGroupManager = new Obveza.EbusMaster.SwitchGroups.SwitchGroupManager(new Guid(sgLocGuid));
                byte groupNumber = byte.Parse(switchGroupMatch.Groups[1].Value);
                string toName = switchGroupManager.GetSwitchGroup(groupNumber).Name;
                message = message.Replace(switchGroupMatch.Groups[0].Value, encodeForHtml(toName, linkhelper));
            }
            // This runs whether or not an SG placeholder was found, so the SGLOC placeholder never
            // remains in the output. The GUID is inserted without HTML encoding.
            message = message.Replace(m.Value, sgLocGuid);
            return message;
        }

        /// <summary>
        /// Looks up the registered server by GUID. If it is found, the placeholder becomes its
        /// encoded DisplayName, and with a helper a [Show multisys-BM] link is appended to the end
        /// of the message. If it is not found, the placeholder is left in place.
        /// </summary>
        private string createEbusMasterReplacement(string message, Match m, string[] items, ILogMessageLinkHelper linkHelper)
        {
            string guid = items[1];
            var renewal = GetRegisteredServer(new Guid(guid), true);
            if (renewal != null)
            {
                string ShowScript = "";
                if (linkHelper != null)
                {
                    string style = "style=\"cursor:pointer;color:blue;text-decoration:underline;\"";
                    string script = linkHelper.GetProjectEbusMasterScript(renewal.Guid, true);
                    ShowScript = string.Format(" <span onclick=\"{0}\"{1}>[Show multisys-BM]</span>", script, style);
                }
                message = message.Replace(m.Value, encodeForHtml(renewal.DisplayName, linkHelper)) + ShowScript;
            }

            return message;
        }

        //Hilfsmethoden

        /// <summary>
        /// A message expanded with a link helper is HTML, so names put into it are encoded there;
        /// without one the message is plain text and the name stays as it is.
        /// </summary>
        private static string encodeForHtml(string text, ILogMessageLinkHelper linkhelper)
        {
            return linkhelper != null ? System.Net.WebUtility.HtmlEncode(text) : text;
        }

        /// <summary>
        /// Classifies a raw match such as ${PRJ:&lt;guid&gt;} by its prefix. The comparison goes
        /// through ToUpper, so prj and Prj also map to Project. Text without the ${ } frame,
        /// without a colon, or with fewer than two non-empty colon-separated items is Unknown. That
        /// rule is what lets the replacement helpers read items[1] without a bounds check.
        /// </summary>
        private PlaceHolders getPlaceHolderType(string text)
        {
            if (!text.StartsWith("${") || !text.EndsWith("}"))
            {
                return PlaceHolders.Unknown;
            }

            string phText = getPlaceHolderText(text);
            if (!phText.Contains(":"))
            {
                return PlaceHolders.Unknown;
            }

            string[] items = getPlaceHolderItems(phText);
            // For example, ${PRJ:} splits into a single item and is rejected here.
            if (items.Length < 2)
                return PlaceHolders.Unknown;

            // Prefix to type: PRJ Project, LOC Location, DPN DistributionPlan, DPT
            // DistributingPlant, EBM EbusMaster, MP MeteringPoint, SGLOC SwitchGroupLocation.
            switch (items[0].ToUpper())
            {
                case "PRJ":
                    return PlaceHolders.Project;

                case "LOC":
                    return PlaceHolders.Location;

                case "DPN":
                    return PlaceHolders.DistributionPlan;

                case "DPT":
                    return PlaceHolders.DistributingPlant;

                case "EBM":
                    return PlaceHolders.EbusMaster;

                case "MP":
                    return PlaceHolders.MeteringPoint;

                case "SGLOC":
                    return PlaceHolders.SwitchGroupLocation;

                default:
                    return PlaceHolders.Unknown;
            }
        }

        private string getPlaceHolderText(string text)
        {
            // Strips the leading ${ and the trailing }. For ${MP:x}, which has length 7,
            // Substring(2, 4) gives MP:x. Text shorter than three characters throws
            // ArgumentOutOfRangeException, but regex matches are always longer.
            return text.Substring(2, text.Length - 3);
        }

        private string[] getPlaceHolderItems(string text)
        {
            // RemoveEmptyEntries drops empty parts, so a doubled colon as in PRJ::<guid> still
            // yields exactly two items.
            return text.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
        }
    }
}

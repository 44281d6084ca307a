/*
 * Reads and writes project actions, messages and links by calling stored procedures and mapping
 * their rows to and from the messaging and link definition objects. The get and delete methods
 * first require an authenticated AppContext. Every public method then calls initDatabase so that
 * the shared db field can build and run commands through ExecuteReader or ExecuteNonQuery. Static
 * read helpers turn the current reader row into an object, and list helpers collect all rows into
 * an array. Every method logs any exception with entry id 99 in the SqlLibrary category and
 * rethrows it, so one failure can be logged once by a helper and again by its caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Messaging;
using Obveza.VisualEnergy4.Definitions.Logging;
using Action = Obveza.VisualEnergy4.Definitions.Messaging.Action;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    /// <summary>
    /// Manages SQL Server VisualEnergy 4 Database projects.
    /// </summary>
    public partial class ProjectManager: ManagerBase
    {
        #region Actions

        /// <summary>
        /// Maps the current row of a reader, on which Read has already returned true, into a new
        /// Action. Required columns are cast directly, so a DBNull in any of them raises an
        /// InvalidCastException. Optional columns are tested with IsDBNull through GetOrdinal
        /// first, which also throws if the result set lacks the column.
        /// </summary>
        private static Action readAction(IDataReader dataReader)
        {
            try
            {
                Action action = new Action();
                // Unboxing to Guid only succeeds when the column holds a uniqueidentifier value.
                action.Guid = (Guid)dataReader["ID"];
                
                // Unboxing needs the exact boxed type, so this only works for a bigint column; an
                // int column would throw here.
                action.Number = (long)dataReader["Number"];
                // ToString on a DBNull gives an empty string, so Title is never null even if the
                // column allows nulls.
                action.Title = dataReader["Title"].ToString();
                // State is unboxed as int and must come from an int column.
                action.State = (int)dataReader["State"];
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("Description")))
                    action.Description = dataReader["Description"].ToString();
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("AssignedTo")))
                    action.AssignedTo = dataReader["AssignedTo"].ToString();
                if (!dataReader.IsDBNull( dataReader.GetOrdinal("StartDateUtc")))
                    action.StartDateUtc = (DateTime)dataReader["StartDateUtc"];
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("TargetDateUtc")))
                    action.TargetDateUtc = (DateTime)dataReader["TargetDateUtc"];

                // Audit columns are read without null checks; a null user name becomes an empty
                // string, but a null date throws.
                action.CreatedBy = dataReader["CreatedBy"].ToString();
                action.CreatedDateUtc = (DateTime)dataReader["CreatedDateUtc"];
                action.ChangedBy = dataReader["ChangedBy"].ToString();
                action.ChangedDateUtc = (DateTime)dataReader["ChangedDateUtc"];

                // The project id is treated as required, unlike the location and distribution plan
                // ids that follow.
                action.ProjectGuid = (Guid)dataReader["ProjectID"];
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("LocationID")))
                    action.LocationGuid = (Guid)dataReader["LocationID"];
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("DistributionPlanID")))
                    action.DistributionPlanGuid = (Guid)dataReader["DistributionPlanID"];

                action.Priority = (int)dataReader["Priority"];
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("PerformanceReview")))
                    action.PerformanceReview = dataReader["PerformanceReview"].ToString();
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("ChancesAndRisks")))
                    action.ChancesAndRisks = dataReader["ChancesAndRisks"].ToString();
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("AuditID")))
                    action.AuditGuid = (Guid)dataReader["AuditID"];
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("TargetID")))
                    action.TargetGuid = (Guid)dataReader["TargetID"];
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("ChanceID")))
                    action.ChanceGuid = (Guid)dataReader["ChanceID"];
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("RiskID")))
                    action.RiskGuid = (Guid)dataReader["RiskID"];
                // Progress is unboxed as byte, so the column must be a tinyint.
                action.Progress = (byte)dataReader["Progress"];  
                return action;
            }
            catch (Exception x)
            {
                // A bare throw keeps the original stack trace for the caller after the error is
                // logged.
                Log.LogEntry(99, x.ToString(), LogCategories.SqlLibrary, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Gets an action by its primary id.
        /// </summary>
        /// <param name="guid">The primary id of the action.</param>
        /// <returns>An action object.</returns>
        public Action GetAction(Guid guid)
        {
            // Returns the single action with the given id, or null when the procedure returns no
            // row.
            try
            {
                // The authentication check runs before the database is touched, and its
                // SecurityException is also logged by the catch below.
                if (AppContext == null) throw new System.Security.SecurityException(Obveza.VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);

                // initDatabase has to run before db is used, because every command below is built
                // from it.
                initDatabase();

                using (DbCommand selectCommand = db.GetStoredProcCommand("project_Messaging_Actions_Get"))
                {
                    db.AddInParameter(selectCommand, "ID", DbType.Guid, guid);
                    // The using blocks dispose the reader and the command even when the method
                    // returns from inside them.
                    using (IDataReader dataReader = ExecuteReader(db, selectCommand))
                    {
                        // Only the first row is mapped; any further rows the procedure returns are
                        // ignored.
                        if (dataReader.Read())
                        {
                            return readAction(dataReader);
                        }
                        else
                            return null;
                    }
                }
            }
            catch (Exception x)
            {
                Log.LogEntry(99, x.ToString(), LogCategories.SqlLibrary, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Updates an action object.
        /// </summary>
        /// <param name="action">The action to update.</param>
        /// <returns>True or false for success.</returns>
        public bool UpdateAction(Action action)
        {
            // This check sits outside the try block, so a null argument is thrown without being
            // logged.
            if (action == null) throw new ArgumentNullException("action");
            
            try 
            {
                // Unlike the get and delete methods, no AppContext check is made before writing.
                initDatabase();

                using (DbCommand updateCommand = db.GetStoredProcCommand("project_Messaging_Actions_Update"))
                {
                    // The id is sent even when it is Guid.Empty; the procedure receives the same
                    // parameter set in either case.
                    db.AddInParameter(updateCommand, "ID", DbType.Guid, action.Guid);
                    db.AddInParameter(updateCommand, "Title", DbType.String, action.Title);
                    db.AddInParameter(updateCommand, "State", DbType.Int32, action.State);
                    // Null and empty strings are both left off as parameters, so the stored
                    // procedure's handling of a missing argument decides what is stored for them.
                    if (!string.IsNullOrEmpty(action.Description))
                        db.AddInParameter(updateCommand, "Description", DbType.String, action.Description);
                    if (!string.IsNullOrEmpty(action.AssignedTo))
                        db.AddInParameter(updateCommand, "AssignedTo", DbType.String, action.AssignedTo);
                    // Nullable dates and ids are only added when they have a value, following the
                    // same rule as the strings.
                    if (action.StartDateUtc.HasValue)
                        db.AddInParameter(updateCommand, "StartDateUtc", DbType.DateTime, action.StartDateUtc);
                    if (action.TargetDateUtc.HasValue)
                        db.AddInParameter(updateCommand, "TargetDateUtc", DbType.DateTime, action.TargetDateUtc);
                    // The single user column takes CreatedBy when the id is Guid.Empty and
                    // ChangedBy otherwise; for example an action with an empty id, CreatedBy "a"
                    // and ChangedBy "b" sends "a".
                    db.AddInParameter(updateCommand, "CreatedOrChangedBy", DbType.String,
                        action.Guid.Equals(Guid.Empty) ? action.CreatedBy : action.ChangedBy);
                    db.AddInParameter(updateCommand, "ProjectID", DbType.Guid, action.ProjectGuid);
                    if (action.LocationGuid.HasValue)
                        db.AddInParameter(updateCommand, "LocationID", DbType.Guid, action.LocationGuid);
                    if (action.DistributionPlanGuid.HasValue)
                        db.AddInParameter(updateCommand, "DistributionPlanID", DbType.Guid, action.DistributionPlanGuid);
                    // Priority and Progress are value types and are always sent, so a default of
                    // zero is written like any other value.
                    db.AddInParameter(updateCommand, "Priority", DbType.Int32, action.Priority);
                    if (!string.IsNullOrEmpty(action.PerformanceReview))
                        db.AddInParameter(updateCommand, "PerformanceReview", DbType.String, action.PerformanceReview);
                    if (!string.IsNullOrEmpty(action.ChancesAndRisks))
                        db.AddInParameter(updateCommand, "ChancesAndRisks", DbType.String, action.ChancesAndRisks);
                    if (action.AuditGuid.HasValue)
                        db.AddInParameter(updateCommand, "AuditID", DbType.Guid, action.AuditGuid);
                    if (action.TargetGuid.HasValue)
                        db.AddInParameter(updateCommand, "TargetID", DbType.Guid, action.TargetGuid);
                    if (action.ChanceGuid.HasValue)
                        db.AddInParameter(updateCommand, "ChanceID", DbType.Guid, action.ChanceGuid);
                    if (action.RiskGuid.HasValue)
                        db.AddInParameter(updateCommand, "RiskID", DbType.Guid, action.RiskGuid);
                    db.AddInParameter(updateCommand, "Progress", DbType.Byte, action.Progress);
                    
                    // The affected row count is not examined; only an exception signals failure.
                    ExecuteNonQuery(db, updateCommand);
                }  
              
                // Reached only when the command ran without throwing, so false is never returned;
                // errors reach the caller as exceptions.
                return true;
            }
            catch (Exception x)
            {
                Log.LogEntry(99, x.ToString(), LogCategories.SqlLibrary, TraceEventType.Error);
                throw;
            }

        }

        /// <summary>
        /// Deletes an action.
        /// </summary>
        /// <param name="guid">The primary id of the action to delete.</param>
        /// <returns>True or False for success.</returns>
        public bool DeleteAction(Guid guid)
        {
            try
            {
                // A missing AppContext stops the delete before any database call is made.
                if (AppContext == null) throw new System.Security.SecurityException(Obveza.VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);

                initDatabase(); 

                using (DbCommand deleteCommand = db.GetStoredProcCommand("project_Messaging_Actions_Delete"))
                {
                    db.AddInParameter(deleteCommand, "ID", DbType.Guid, guid);
                    // The affected row count is ignored, so true is returned even when no action
                    // had this id.
                    ExecuteNonQuery(db, deleteCommand);
                    return true;
                }
            }
            catch (Exception x)
            {
                Log.LogEntry(99, x.ToString(), LogCategories.SqlLibrary, TraceEventType.Error);
                throw;
            }
        }
        #endregion

        #region Messages
        /// <summary>
        /// Gets all messages.
        /// </summary>
        /// <returns>A list of messages.</returns>
        public Message[] GetMessages()
        {
            // Returns every message the procedure yields, as an array that is empty rather than
            // null when there are none.
            try
            {
                if (AppContext == null) throw new System.Security.SecurityException(Obveza.VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);
                
                initDatabase();
                // The command stays open until readMessages has read all rows into an array, and
                // is disposed after that.
                using (DbCommand selectCommand = db.GetStoredProcCommand("project_Messaging_Messages_GetAll"))
                {
                    return readMessages(db, selectCommand);
                }
            }
            catch (Exception x)
            {
                Log.LogEntry(99, x.ToString(), LogCategories.SqlLibrary, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Gets all messages of a project.
        /// </summary>
        /// <param name="projectGuid">The project id.</param>
        /// <returns>A list of messages.</returns>
        public Message[] GetMessages(Guid projectGuid)
        {
            // Same as the parameterless overload, but restricted to one project through the
            // ProjectID parameter.
            try
            {
                if (AppContext == null) throw new System.Security.SecurityException(Obveza.VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);

                initDatabase();
                using (DbCommand selectCommand = db.GetStoredProcCommand("project_Messaging_Messages_GetByProject"))
                {

                    // The parameter has to be added before readMessages executes the command.
                    db.AddInParameter(selectCommand, "ProjectID", DbType.Guid, projectGuid);
                    return readMessages(db, selectCommand);
                }
            }
            catch (Exception x)
            {
                Log.LogEntry(99, x.ToString(), LogCategories.SqlLibrary, TraceEventType.Error);
                throw;
            }
        }

        

        /// <summary>
        /// Static helper shared by both GetMessages overloads: it runs the prepared command and
        /// maps each row with readMessage. A single row that fails to map aborts the whole read,
        /// unlike readLinks, which skips bad rows.
        /// </summary>
        private static Message[] readMessages(Microsoft.Practices.EnterpriseLibrary.Data.Database db, DbCommand selectCommand)
        {
            try
            {
                // Rows are gathered in a list because their count is unknown until the reader is
                // exhausted.
                var files = new List<Message>();
                using (IDataReader dataReader = ExecuteReader(db, selectCommand))
                {
                    while (dataReader.Read())
                    {
                        files.Add(readMessage(dataReader));
                    }
                }

                // With no rows the loop never runs, so an empty array is returned.
                return files.ToArray();
            }
            catch (Exception x)
            {
                Log.LogEntry(99, x.ToString(), LogCategories.SqlLibrary, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Maps the current reader row into a new Message; as in readAction, required columns are
        /// cast directly and optional ones are checked with IsDBNull first.
        /// </summary>
        private static Message readMessage(IDataReader dataReader)
        {
            try
            {
                Message message = new Message();
                message.Guid = (Guid)dataReader["ID"];                
                message.Number = (long)dataReader["Number"];
                // The column named Message fills the MessageText property.
                message.MessageText = dataReader["Message"].ToString();
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("FirstDateUtc")))
                    message.FirstDateUtc = (DateTime)dataReader["FirstDateUtc"];
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("LastDateUtc")))
                    message.LastDateUtc = (DateTime)dataReader["LastDateUtc"];
                // Counter must be an int column and Acknowledged a bit column for these unboxing
                // casts to succeed.
                message.Counter = (int)dataReader["Counter"];
                message.Acknowledged = (bool)dataReader["Acknowledged"];
                message.Number = (long)dataReader["Number"];
                message.Source = dataReader["Source"].ToString();
                // Acknowledgement user and date are optional and stay unset while the column is
                // null.
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("AcknowledgedBy")))
                    message.AcknowledgedBy = dataReader["AcknowledgedBy"].ToString();
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("AcknowledgedDateUtc")))
                    message.AcknowledgedDateUtc = (DateTime)dataReader["AcknowledgedDateUtc"];
                message.Priority = (int)dataReader["Priority"];

                message.CreatedBy = dataReader["CreatedBy"].ToString();
                message.CreatedDateUtc = (DateTime)dataReader["CreatedDateUtc"];
                message.ChangedBy = dataReader["ChangedBy"].ToString();
                message.ChangedDateUtc = (DateTime)dataReader["ChangedDateUtc"];

                // The project id is required; location and distribution plan ids are optional.
                message.ProjectGuid = (Guid)dataReader["ProjectID"];
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("LocationID")))
                    message.LocationGuid = (Guid)dataReader["LocationID"];
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("DistributionPlanID")))
                    message.DistributionPlanGuid = (Guid)dataReader["DistributionPlanID"];

                return message;
            }
            catch (Exception x)
            {
                Log.LogEntry(99, x.ToString(), LogCategories.SqlLibrary, TraceEventType.Error);
                throw;
            }
        }
        /// <summary>
        /// Gets a message by its primary id.
        /// </summary>
        /// <param name="guid">The primary id of the message.</param>
        /// <returns>A message object.</returns>
        public Message GetMessage(Guid guid)
        {
            // Returns the message with the given id, or null when no row comes back.
            try
            {
                if (AppContext == null) throw new System.Security.SecurityException(Obveza.VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);

                initDatabase();

                using (DbCommand selectCommand = db.GetStoredProcCommand("project_Messaging_Messages_Get"))
                {
                    db.AddInParameter(selectCommand, "ID", DbType.Guid, guid);
                    using (IDataReader dataReader = ExecuteReader(db, selectCommand))
                    {
                        // Only the first row is read, and it is passed to the same mapper the list
                        // methods use.
                        if (dataReader.Read())
                        {
                            return readMessage(dataReader);
                        }
                        else
                            return null;
                    }
                }
            }
            catch (Exception x)
            {
                Log.LogEntry(99, x.ToString(), LogCategories.SqlLibrary, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Updates a message object.
        /// </summary>
        /// <param name="message">The message to update.</param>
        /// <returns>True or false for success.</returns>
        public bool UpdateMessage(Message message)
        {
            // Thrown before the try block, so this error is not logged.
            if (message == null) throw new ArgumentNullException("message");
            
            try
            {
                // As with UpdateAction, no AppContext check is made before writing.
                initDatabase();

                using (DbCommand updateCommand = db.GetStoredProcCommand("project_Messaging_Messages_Update"))
                {
                    db.AddInParameter(updateCommand, "ID", DbType.Guid, message.Guid);
                    // MessageText and Source are always added, even when null, unlike the optional
                    // strings further down.
                    db.AddInParameter(updateCommand, "Message", DbType.String, message.MessageText);
                    if (message.FirstDateUtc.HasValue)
                        db.AddInParameter(updateCommand, "FirstDateUtc", DbType.DateTime, message.FirstDateUtc);
                    if (message.LastDateUtc.HasValue)
                        db.AddInParameter(updateCommand, "LastDateUtc", DbType.DateTime, message.LastDateUtc);
                    db.AddInParameter(updateCommand, "Counter", DbType.Int32, message.Counter);
                    db.AddInParameter(updateCommand, "Acknowledged", DbType.Boolean, message.Acknowledged);
                    db.AddInParameter(updateCommand, "Source", DbType.String, message.Source);

                    // An empty or null acknowledging user is left off, just as a missing
                    // acknowledgement date is.
                    if (!string.IsNullOrEmpty(message.AcknowledgedBy))
                        db.AddInParameter(updateCommand, "AcknowledgedBy", DbType.String, message.AcknowledgedBy);
                    if (message.AcknowledgedDateUtc.HasValue)
                        db.AddInParameter(updateCommand, "AcknowledgedDateUtc", DbType.DateTime, message.AcknowledgedDateUtc);
                    
                    db.AddInParameter(updateCommand, "Priority", DbType.Int32, message.Priority);
                    // Chooses CreatedBy for an id equal to Guid.Empty and ChangedBy otherwise, the
                    // same rule as UpdateAction.
                    db.AddInParameter(updateCommand, "CreatedOrChangedBy", DbType.String,
                        message.Guid.Equals(Guid.Empty) ? message.CreatedBy : message.ChangedBy);

                    db.AddInParameter(updateCommand, "ProjectID", DbType.Guid, message.ProjectGuid);

                    // Besides needing a value, Guid.Empty is also skipped here; for example
                    // LocationGuid set to Guid.Empty sends no LocationID, whereas UpdateAction
                    // would send it.
                    if (message.LocationGuid.HasValue && !Guid.Empty.Equals(message.LocationGuid.Value))
                        db.AddInParameter(updateCommand, "LocationID", DbType.Guid, message.LocationGuid);
                    if (message.DistributionPlanGuid.HasValue && !Guid.Empty.Equals(message.DistributionPlanGuid.Value))
                        db.AddInParameter(updateCommand, "DistributionPlanID", DbType.Guid, message.DistributionPlanGuid);                 


                    // Any database error propagates from here to the catch below; the returned row
                    // count is not used.
                    ExecuteNonQuery(db, updateCommand);
                }

                return true;
            }
            catch (Exception x)
            {
                Log.LogEntry(99, x.ToString(), LogCategories.SqlLibrary, TraceEventType.Error);
                throw;
            }

        }

        /// <summary>
        /// Deletes a message.
        /// </summary>
        /// <param name="guid">The primary id of the message to delete.</param>
        /// <returns>True or False for success.</returns>
        public bool DeleteMessage(Guid guid)
        {
            try
            {
                // Authentication is required before the delete runs.
                if (AppContext == null) throw new System.Security.SecurityException(Obveza.VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);

                initDatabase(); ;

                using (DbCommand deleteCommand = db.GetStoredProcCommand("project_Messaging_Messages_Delete"))
                {
                    db.AddInParameter(deleteCommand, "ID", DbType.Guid, guid);
                    // True is returned whether or not a message with this id existed.
                    ExecuteNonQuery(db, deleteCommand);
                    return true;
                }
            }
            catch (Exception x)
            {
                Log.LogEntry(99, x.ToString(), LogCategories.SqlLibrary, TraceEventType.Error);
                throw;
            }
        }

        #endregion

        #region Links

        /// <summary>
        /// Gets all links.
        /// </summary>
        /// <returns>A list of links.</returns>
        public Link[] GetLinks()
        {
            // Returns every link as an array, which is empty when no rows come back.
            try
            {
                if (AppContext == null) throw new System.Security.SecurityException(Obveza.VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);

                initDatabase();
                // The command is disposed once readLinks has returned.
                using (DbCommand selectCommand = db.GetStoredProcCommand("project_Links_GetAll"))
                {
                    return readLinks(db, selectCommand);
                }
            }
            catch (Exception x)
            {
                Log.LogEntry(99, x.ToString(), LogCategories.SqlLibrary, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Gets all links of a source object.
        /// </summary>
        /// <param name="sourceType">The type of the source object.</param>
        /// <param name="sourceGuid">The id of the source object.</param>
        /// <returns>A list of links.</returns>
        public Link[] GetLinks(Definitions.Base.ObjectType sourceType, Guid sourceGuid)
        {
            // Returns the links that start from the given source object.
            try
            {
                if (AppContext == null) throw new System.Security.SecurityException(Obveza.VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);

                initDatabase();
                using (DbCommand selectCommand = db.GetStoredProcCommand("project_Links_GetBySourceTypeAndSourceID"))
                {
                    // The enum is sent as its name through ToString, the same text form that
                    // readLink parses back with Enum.TryParse.
                    db.AddInParameter(selectCommand, "SourceType", DbType.String, sourceType.ToString());
                    db.AddInParameter(selectCommand, "SourceID", DbType.Guid, sourceGuid);
                    return readLinks(db, selectCommand);
                }
            }
            catch (Exception x)
            {
                Log.LogEntry(99, x.ToString(), LogCategories.SqlLibrary, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Gets all links to a target object.
        /// </summary>
        /// <param name="targetType">The type of the target object.</param>
        /// <param name="targetGuid">The id of the target object.</param>
        /// <returns>A list of links.</returns>
        public Link[] GetTargetLinks(Definitions.Base.ObjectType targetType, Guid targetGuid)
        {
            // Returns the links that point at the given target object, mirroring the source
            // overload.
            try
            {
                if (AppContext == null) throw new System.Security.SecurityException(Obveza.VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);

                initDatabase();
                using (DbCommand selectCommand = db.GetStoredProcCommand("project_Links_GetByTargetTypeAndTargetID"))
                {
                    // The target type is sent as its enum name, matching how UpdateLink stores it.
                    db.AddInParameter(selectCommand, "TargetType", DbType.String, targetType.ToString());
                    db.AddInParameter(selectCommand, "TargetID", DbType.Guid, targetGuid);
                    return readLinks(db, selectCommand);
                }
            }
            catch (Exception x)
            {
                Log.LogEntry(99, x.ToString(), LogCategories.SqlLibrary, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Runs the prepared command and maps every row with readLink. Each row has its own try
        /// block, so a row that cannot be mapped is logged and skipped, and the array can hold
        /// fewer links than there were rows.
        /// </summary>
        private static Link[] readLinks(Microsoft.Practices.EnterpriseLibrary.Data.Database db, DbCommand selectCommand)
        {
            try
            {
                var recList = new List<Link>();
                using (IDataReader dataReader = ExecuteReader(db, selectCommand))
                {
                    while (dataReader.Read())
                    {
                        // A failure inside readLink is logged there and rethrown, then logged
                        // again here, so each skipped row produces two log entries.
                        try
                        {
                            Link rec = readLink(dataReader);
                            recList.Add(rec);
                        }
                        catch (Exception x)
                        {
                            Log.LogEntry(99, x.ToString(), LogCategories.SqlLibrary, TraceEventType.Error);
                        }
                    }
                }

                // A failure in executing the command or reading the next row is not caught per row
                // and still reaches the outer catch.
                return recList.ToArray();
            }
            catch (Exception x)
            {
                Log.LogEntry(99, x.ToString(), LogCategories.SqlLibrary, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Converts the current row into a Link, first parsing both type columns into ObjectType
        /// values and throwing ArgumentOutOfRangeException with the bad text when either cannot be
        /// parsed.
        /// </summary>
        private static Link readLink(IDataReader dataReader)
        {
            try
            {

                // A null type column becomes an empty string, which fails to parse and raises the
                // exception below.
                string sourceTypeString = dataReader["SourceType"].ToString();
                string targetTypeString = dataReader["TargetType"].ToString();

                Definitions.Base.ObjectType sourceType;
                // This overload of Enum.TryParse is case-sensitive and also accepts numeric text,
                // so a digit string succeeds even when it matches no named value.
                if (!Enum.TryParse<Definitions.Base.ObjectType>(sourceTypeString, out sourceType))
                    throw new ArgumentOutOfRangeException("SourceType", "Invalid value '" + sourceTypeString + "' of column 'SourceType'");

                Definitions.Base.ObjectType targetType;
                if (!Enum.TryParse<Definitions.Base.ObjectType>(targetTypeString, out targetType))
                    throw new ArgumentOutOfRangeException("TargetType", "Invalid value '" + targetTypeString + "' of column 'TargetType'");

                // Comment becomes an empty string when the column is null; the ids are unboxed
                // directly and throw on null.
                Link ret = new Link()
                {
                    Guid = (Guid)dataReader["ID"],
                    Comment = dataReader["Comment"].ToString(),
                    SourceGuid = (Guid)dataReader["SourceID"],
                    SourceType = sourceType,
                    TargetGuid = (Guid)dataReader["TargetID"],
                    TargetType = targetType
                };

                return ret;
            }
            catch (Exception x)
            {
                Log.LogEntry(99, x.ToString(), LogCategories.SqlLibrary, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Gets a link by its primary id.
        /// </summary>
        /// <param name="guid">The primary id of the link.</param>
        /// <returns>A link object.</returns>
        public Link GetLink(Guid guid)
        {
            // Returns the link with the given id, or null when the procedure finds none.
            try
            {
                if (AppContext == null) throw new System.Security.SecurityException(Obveza.VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);

                initDatabase();

                using (DbCommand selectCommand = db.GetStoredProcCommand("project_Links_Get"))
                {
                    db.AddInParameter(selectCommand, "ID", DbType.Guid, guid);
                    using (IDataReader dataReader = ExecuteReader(db, selectCommand))
                    {
                        // A row whose type columns cannot be parsed throws here instead of being
                        // skipped as in readLinks.
                        if (dataReader.Read())
                        {
                            return readLink(dataReader);
                        }
                        else
                            return null;
                    }
                }
            }
            catch (Exception x)
            {
                Log.LogEntry(99, x.ToString(), LogCategories.SqlLibrary, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Updates a link object.
        /// </summary>
        /// <param name="link">The link to update.</param>
        /// <returns>True or false for success.</returns>
        public bool UpdateLink(Link link)
        {
            // Thrown outside the try block, so it is not logged.
            if (link == null) throw new ArgumentNullException("link");
            
            try
            {
                // No AppContext check is made, as in the other update methods.
                initDatabase();

                using (DbCommand updateCommand = db.GetStoredProcCommand("project_Links_Update"))
                {
                    db.AddInParameter(updateCommand, "ID", DbType.Guid, link.Guid);
                    db.AddInParameter(updateCommand, "SourceID", DbType.Guid, link.SourceGuid);
                    // Types are stored by enum name, which readLink relies on when it parses them
                    // back.
                    db.AddInParameter(updateCommand, "SourceType", DbType.String, link.SourceType.ToString());
                    db.AddInParameter(updateCommand, "TargetID", DbType.Guid, link.TargetGuid);
                    db.AddInParameter(updateCommand, "TargetType", DbType.String, link.TargetType.ToString());

                    // A null or empty comment is not sent, so the procedure's handling of a
                    // missing argument applies.
                    if (!string.IsNullOrEmpty(link.Comment))
                        db.AddInParameter(updateCommand, "Comment", DbType.String, link.Comment);
                    
                    ExecuteNonQuery(db, updateCommand);
                }

                // True only follows a completed ExecuteNonQuery; failures are thrown, not reported
                // as false.
                return true;
            }
            catch (Exception x)
            {
                Log.LogEntry(99, x.ToString(), LogCategories.SqlLibrary, TraceEventType.Error);
                throw;
            }

        }

        /// <summary>
        /// Deletes a link.
        /// </summary>
        /// <param name="guid">The primary id of the link to delete.</param>
        /// <returns>True or False for success.</returns>
        public bool DeleteLink(Guid guid)
        {
            try
            {
                // Authentication is required before the delete runs.
                if (AppContext == null) throw new System.Security.SecurityException(Obveza.VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);

                initDatabase(); ;

                using (DbCommand deleteCommand = db.GetStoredProcCommand("project_Links_Delete"))
                {
                    db.AddInParameter(deleteCommand, "ID", DbType.Guid, guid);
                    // True is returned even if no link had this id, since the row count is
                    // ignored.
                    ExecuteNonQuery(db, deleteCommand);
                    return true;
                }
            }
            catch (Exception x)
            {
                Log.LogEntry(99, x.ToString(), LogCategories.SqlLibrary, TraceEventType.Error);
                throw;
            }
        }
        
        /// <summary>
        /// Finds a link.
        /// </summary>
        /// <param name="sourceGuid">The guid of the source object.</param>
        /// <param name="sourceType">The type of the source object.</param>
        /// <param name="targetGuid">The guid of the target object.</param>
        /// <param name="targetType">The type of the target object.</param>
        /// <returns>The link found or null.</returns>
        public Link FindLink(Guid sourceGuid, Definitions.Base.ObjectType sourceType, 
            Guid targetGuid, Definitions.Base.ObjectType targetType)
        {
            // Looks up a link by its source and target ids and types, returning the first row
            // found or null.
            try
            {
                if (AppContext == null) throw new System.Security.SecurityException(Obveza.VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);

                initDatabase();

                // All four parameters are always sent, with the types given by enum name as
                // everywhere else.
                using (DbCommand selectCommand = db.GetStoredProcCommand("project_Links_FindLink"))
                {
                    db.AddInParameter(selectCommand, "SourceID", DbType.Guid, sourceGuid);
                    db.AddInParameter(selectCommand, "SourceType", DbType.String, sourceType.ToString());
                    db.AddInParameter(selectCommand, "TargetID", DbType.Guid, targetGuid);
                    db.AddInParameter(selectCommand, "TargetType", DbType.String, targetType.ToString());                    
                    
                    using (IDataReader dataReader = ExecuteReader(db, selectCommand))
                    {
                        // Only the first matching row is returned; any further matches are
                        // ignored.
                        if (dataReader.Read())
                        {
                            return readLink(dataReader);
                        }
                        else
                            return null;
                    }
                }
            }
            catch (Exception x)
            {
                Log.LogEntry(99, x.ToString(), LogCategories.SqlLibrary, TraceEventType.Error);
                throw;
            }
        }
        #endregion
    }
}

/*
 * Reads and updates the project-management database through named stored procedures run on an
 * Enterprise Library Database, and keeps per-instance lookup caches. Methods that reach the
 * database first call initDatabase. Apart from ItemExists and NameIsValid, they throw a
 * SecurityException when AppContext is null. Every command goes through one of the private Execute
 * wrappers, which feed a static text trace shared by all instances: BeginDBTrace opens it, each
 * command with its parameters, duration and any exception message is appended while it is open,
 * and EndDBTrace writes it to the log and closes it. Metering point lookups try the system
 * metering points of distribution plans, then those of distributing plants, then regular metering
 * points, and the Guid overload caches what it finds. TouchItem writes a changed time stamp and
 * can climb the parent chain through touchParentItems.
 */
using Obveza.Utility.MeteringCode;
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Definitions.Remoting;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    public partial class ProjectManager : ManagerBase, IEnergyMeterReadingDAL, ITariffDAL, IFileInfoDAL, ILoadProfileDAL, IExportSettingsDAL
    {
        /// <summary>
        /// Database handle used by every stored-procedure call below; each method that uses it
        /// calls initDatabase beforehand.
        /// </summary>
        private Microsoft.Practices.EnterpriseLibrary.Data.Database db;
        private SymbolLibManager symbolLibManager;
        private ReadProfileManager readProfileManager;
        /// <summary>
        /// Static, so one trace buffer is shared by every ProjectManager instance. Null means
        /// tracing is off; while non-null, the Execute wrappers and DBTraceText append to it.
        /// </summary>
        private static StringBuilder sbDBTrace = null;

        /// <summary>
        /// Concurrent map from Guid to a single byte value.
        /// </summary>
        private ConcurrentDictionary<Guid, byte> periodLengthCache = new ConcurrentDictionary<Guid, byte>();

        #region caches
        /// <summary>
        /// Plain Dictionary caches, unlike the ConcurrentDictionary ones, which offer no built-in
        /// protection for concurrent writers.
        /// </summary>
        private Dictionary<Guid, TimeZoneInfo> projectTimeZoneCache = new Dictionary<Guid, TimeZoneInfo>();

        private Dictionary<Guid, TimeZoneInfo> locationTimeZoneCache = new Dictionary<Guid, TimeZoneInfo>();

        /// <summary>
        /// Filled only by GetMeteringPointBase(Guid), with either a SystemMeteringPoint or a
        /// regular MeteringPoint under the same Guid key. Because it is filled with TryAdd, an
        /// existing entry is never replaced by a later load.
        /// </summary>
        private ConcurrentDictionary<Guid, MeteringPointBase> meteringPointCache = new ConcurrentDictionary<Guid, MeteringPointBase>();

        private Dictionary<Guid, PaintObjectReference[]> paintObjectReferencesOfMeteringPointCache = new Dictionary<Guid, PaintObjectReference[]>();

        private Dictionary<Guid, ObjectInfo> projectInfoCache = new Dictionary<Guid, ObjectInfo>();

        private Dictionary<Guid, ObjectInfo> locationInfoCache = new Dictionary<Guid, ObjectInfo>();

        private Dictionary<Guid, ObjectInfo> planInfoCache = new Dictionary<Guid, ObjectInfo>();

        private Dictionary<Guid, ObjectInfo> plantInfoCache = new Dictionary<Guid, ObjectInfo>();

        private Dictionary<Guid, ObjectInfo> paintObjectReferenceInfoCache = new Dictionary<Guid, ObjectInfo>();

        private Dictionary<Guid, ObjectInfo> symbolReferenceInfoCache = new Dictionary<Guid, ObjectInfo>();

        /// <summary>
        /// Nested caches: each outer Guid maps to its own Guid-to-ObjectInfo table.
        /// </summary>
        private Dictionary<Guid, Dictionary<Guid, ObjectInfo>> locationInfosCache = new Dictionary<Guid, Dictionary<Guid, ObjectInfo>>();

        private Dictionary<Guid, Dictionary<Guid, ObjectInfo>> planInfosCache = new Dictionary<Guid, Dictionary<Guid, ObjectInfo>>();

        private Dictionary<Guid, Dictionary<Guid, ObjectInfo>> plantInfosCache = new Dictionary<Guid, Dictionary<Guid, ObjectInfo>>();

        private Dictionary<Guid, Dictionary<Guid, ObjectInfo>> paintObjectReferenceInfosCache = new Dictionary<Guid, Dictionary<Guid, ObjectInfo>>();

        private Dictionary<Guid, RegisteredServer> registeredServersCache = new Dictionary<Guid, RegisteredServer>();

        /// <summary>
        /// Keyed by string rather than Guid, and concurrent like meteringPointCache.
        /// </summary>
        private ConcurrentDictionary<string, ObisCode> obisCodeCache = new ConcurrentDictionary<string, ObisCode>();
        #endregion

        /// <summary>
        /// Leaves the fields at their initializers; symbolLibManager and readProfileManager stay
        /// null.
        /// </summary>
        private ProjectManager()
        {
        }

        /// <summary>
        /// Both helper managers are built from the same context. readProfileManager also receives
        /// this instance, so it can call back into it.
        /// </summary>
        public ProjectManager(Obveza.VisualEnergy4.Definitions.IAppContext appContext)
            : base(appContext)
        {
            // Runs after the base constructor, so AppContext on the base is already set when the
            // next line reads it.
            this.symbolLibManager = new SymbolLibManager(appContext);
            this.readProfileManager = new ReadProfileManager(this.AppContext, this);
        }

        /// <summary>
        /// Used by Tools
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        public ProjectManager(String userName, String password)
            : this(Obveza.VisualEnergy4.Application.SqlLibrary.AppContext.InitializeForUser(userName, password))
        {
        }

        /// <summary>
        /// Initializes a new instance of the ProjectManager class.
        /// This constructor is not intended to be used for a ProjectManager instance in the local application
        /// </summary>
        /// <param name="connectionString">The connection string</param>
        public ProjectManager(Obveza.VisualEnergy4.Definitions.IAppContext appContext, String connectionString)
            : base(appContext, connectionString)
        {
            // The base constructor has already run with the connection string. Failures while
            // building the helper managers are logged as a priority-3 warning and then rethrown,
            // so the caller still gets the original exception.
            try
            {
                this.symbolLibManager = new SymbolLibManager(appContext, connectionString);
                this.readProfileManager = new ReadProfileManager(appContext, connectionString, this);
            }
            catch (Exception ex)
            {
                Log.LogEntry(3, ex.ToString(), LogCategories.ProjectManager, TraceEventType.Warning);
                throw;
            }
        }

        /// <summary>
        /// Passes the builder's ConnectionString on to the string overload. A null builder throws
        /// NullReferenceException before any base constructor runs.
        /// </summary>
        public ProjectManager(Obveza.VisualEnergy4.Definitions.IAppContext appContext, System.Data.SqlClient.SqlConnectionStringBuilder sqlConnectionStringBuilder)
            : this(appContext, sqlConnectionStringBuilder.ConnectionString)
        {
        }

        #region DB Tracing

        /// <summary>
        /// Opens a trace only when priority 1 is logged. A new StringBuilder replaces any buffer
        /// that is already open, so text collected since an earlier BeginDBTrace is dropped.
        /// Exceptions are swallowed so tracing cannot break the caller.
        /// </summary>
        public static void BeginDBTrace(string title = null)
        {
            try
            {
                // When priority 1 is not logged, an already open buffer is left untouched and
                // keeps collecting.
                if (!Log.IsPriorityLogged(1))
                {
                    return;
                }
                sbDBTrace = new StringBuilder();
                if (!string.IsNullOrEmpty(title))
                {
                    // An empty or null title adds no header; "Load" adds the line "=== Load ===".
                    sbDBTrace.AppendLine("=== " + title + " ===");
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Writes the collected trace under the Database category at the given priority and closes
        /// it. If that priority is not logged, the method returns before touching the buffer, so it
        /// stays open. For example, BeginDBTrace followed by EndDBTrace(2) with only priority 1
        /// logged keeps collecting until a later call closes it.
        /// </summary>
        public static void EndDBTrace(int priority = 1)
        {
            try
            {
                if (!Log.IsPriorityLogged(priority))
                {
                    return;
                }
                // Nothing is logged when no trace was opened, for example when BeginDBTrace
                // returned early.
                if (sbDBTrace != null)
                {
                    Log.LogEntry(priority, sbDBTrace.ToString(), LogCategories.Database, TraceEventType.Information);
                    sbDBTrace = null;
                }
            }
            catch
            { }

        }
        /// <summary>
        /// Marks text as a remark: "cache miss" is appended as "*** cache miss ***". It is written
        /// only while a trace is open.
        /// </summary>
        public static void DBTraceRemark(string text)
        {
            DBTraceText("*** " + text + " ***");
        }

        /// <summary>
        /// Writes only to the open trace buffer, never to the log directly, and does nothing while
        /// no trace is open.
        /// </summary>
        public static void DBTraceText(string text)
        {
            try
            {
                if (sbDBTrace != null)
                {
                    sbDBTrace.AppendLine(text);
                }
            }
            catch
            { }

        }

        /// <summary>
        /// Traces the command (if one is given) and returns a DurationChecker only while a trace is
        /// open. Otherwise it returns null, which EndDBCall treats as nothing to record.
        /// </summary>
        private static DurationChecker StartDBCall(System.Data.Common.DbCommand cmd = null)
        {
            try
            {
                if (cmd != null)
                {
                    // Runs even without an open trace, because TraceDbCommand also writes to the
                    // log when priority 0 is logged.
                    TraceDbCommand(cmd);
                }

                if (sbDBTrace != null)
                {
                    return new DurationChecker();
                }
            }
            catch
            { }
            return null;
        }

        /// <summary>
        /// Appends the checker's text after stopping it. A null checker, or a trace closed
        /// meanwhile, records nothing. A trace opened after StartDBCall also records nothing,
        /// because the checker is then null.
        /// </summary>
        private static void EndDBCall(DurationChecker checker)
        {
            try
            {
                if (sbDBTrace != null && checker != null)
                {
                    checker.Stop();
                    sbDBTrace.AppendLine(checker.ToString());
                }
            }
            catch
            { }
        }

        private static void TraceDbCommand(System.Data.Common.DbCommand cmd)
        {
            try
            {
                // Read once so that the same answer decides both whether the string is built at
                // all and whether it is logged.
                bool isLogged = Log.IsPriorityLogged(0);

                if (isLogged || sbDBTrace != null)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("Executing: '" + cmd.CommandText + "' (");
                    foreach (System.Data.Common.DbParameter item in cmd.Parameters)
                    {
                        // Parameter values are written as they are set on the command, including
                        // output parameters before execution.
                        sb.AppendFormat("{0}:'{1}' ; ", item.ParameterName.Replace("@", ""), item.Value);
                    }
                    sb.Append(")");
                    if (sbDBTrace != null)
                    {
                        sbDBTrace.AppendLine(sb.ToString());
                    }
                    if (isLogged)
                    {
                        Log.LogEntry(0, sb.ToString(), LogCategories.Database, TraceEventType.Information);
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Overload for raw command text. The trace buffer gets the text as is, while the log line
        /// gets the "Executing: " prefix.
        /// </summary>
        private static void TraceDbCommand(string cmd)
        {
            try
            {
                if (sbDBTrace != null)
                {
                    sbDBTrace.AppendLine(cmd);
                }

                if (Log.IsPriorityLogged(0))
                {
                    Log.LogEntry(0, "Executing: " + cmd, LogCategories.Database, TraceEventType.Information);
                }
            }
            catch
            { }

        }

        #endregion


        /// <summary>
        /// Executes a DB command with tracing. 
        /// Execute method is Database.ExecuteReader
        /// </summary>
        /// <param name="database"></param>
        /// <param name="cmd"></param>
        /// <returns></returns>
        private static System.Data.IDataReader ExecuteReader(Microsoft.Practices.EnterpriseLibrary.Data.Database database, System.Data.Common.DbCommand cmd)
        {
            // The command is traced before it runs, so the trace shows it even when execution
            // fails. The finally block records the duration on success and on failure alike.
            DurationChecker dc = StartDBCall(cmd);

            try
            {

                // The measured time covers only opening the reader. The rows are read by the
                // caller after this method returns, and the caller must dispose the reader.
                return database.ExecuteReader(cmd);
            }
            catch (Exception ex)
            {
                // Only the message goes into the trace; the exception itself is rethrown
                // unchanged.
                DBTraceText("Exception: " + ex.Message);
                throw;
            }
            finally
            {
                EndDBCall(dc);
            }
        }


        /// <summary>
        /// Executes a DB command with tracing. 
        /// Execute method is Database.ExecuteScalar
        /// </summary>
        /// <param name="database"></param>
        /// <param name="cmd"></param>
        /// <returns></returns>
        private static object ExecuteScalar(Microsoft.Practices.EnterpriseLibrary.Data.Database database, System.Data.Common.DbCommand cmd)
        {
            // Same trace, timing and rethrow pattern as ExecuteReader, returning the single scalar
            // value of the command.
            DurationChecker dc = StartDBCall(cmd);

            try
            {
                return database.ExecuteScalar(cmd);
            }
            catch (Exception ex)
            {
                DBTraceText("Exception: " + ex.Message);
                throw;
            }
            finally
            {
                EndDBCall(dc);
            }
        }

        /// <summary>
        /// Same pattern for commands whose results come back through output parameters or row
        /// counts; it returns the affected-row count from the provider.
        /// </summary>
        private static int ExecuteNonQuery(Microsoft.Practices.EnterpriseLibrary.Data.Database database, System.Data.Common.DbCommand cmd)
        {
            DurationChecker dc = StartDBCall(cmd);
            try
            {
                return database.ExecuteNonQuery(cmd);
            }
            catch (Exception ex)
            {
                DBTraceText("Exception: " + ex.Message);
                throw;
            }
            finally
            {
                EndDBCall(dc);
            }
        }

        /// <summary>
        /// Overload for a raw text or procedure name with no DbCommand. StartDBCall gets no
        /// command, and the text is traced separately because there are no parameters to format.
        /// </summary>
        private static int ExecuteNonQuery(Microsoft.Practices.EnterpriseLibrary.Data.Database database, System.Data.CommandType ct, string cmd)
        {
            DurationChecker dc = StartDBCall();
            try
            {
                // Inside the try, so the trace is written only after the checker has been created.
                TraceDbCommand(cmd);
                return database.ExecuteNonQuery(ct, cmd);
            }
            catch (Exception ex)
            {
                DBTraceText("Exception: " + ex.Message);
                throw;
            }
            finally
            {
                EndDBCall(dc);
            }
        }

        /// <summary>
        /// Checks if a project management database item exists
        /// </summary>
        /// <returns>The exists.</returns>
        /// <param name="objectType">Object type</param>
        /// <param name="guid">GUID</param>
        public bool ItemExists(ObjectType objectType, Guid guid)
        {
            try
            {
                this.initDatabase();

                // The object type travels as its enum member name, such as "Location". The answer
                // comes back in the objectExists output parameter rather than a result set, which
                // is why a non-query execution is enough.
                using (System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("project_General_Exists"))
                {
                    db.AddInParameter(cmd, "ID", System.Data.DbType.Guid, guid);
                    db.AddInParameter(cmd, "objectType", System.Data.DbType.String, objectType.ToString());
                    db.AddOutParameter(cmd, "objectExists", System.Data.DbType.Boolean, 0);

                    ExecuteNonQuery(db, cmd);

                    // Read only after execution has filled the output parameter. If the procedure
                    // leaves it as DBNull, the bool cast throws InvalidCastException.
                    return (bool)db.GetParameterValue(cmd, "objectExists");
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Checks if the name of a distributing plant is valid
        /// </summary>
        /// <returns><c>true</c>, if the name is valid, <c>false</c> otherwise.</returns>
        /// <param name="distributingPlant">Distributing plant</param>
        /// <param name="name">Name</param>
        public bool NameIsValid(DistributingPlant distributingPlant, string name)
        {
            try
            {
                this.initDatabase();

                // The plant's own Guid goes to ID, the DistributingPlant type name goes to
                // parentObjectType, and the plant's ParentGuid goes to parentID. A null
                // distributingPlant throws NullReferenceException here, after initDatabase has
                // already run.
                using (System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("project_General_NameIsValid"))
                {
                    db.AddInParameter(cmd, "ID", System.Data.DbType.Guid, distributingPlant.Guid);
                    db.AddInParameter(cmd, "parentObjectType", System.Data.DbType.String, ObjectType.DistributingPlant.ToString());
                    db.AddInParameter(cmd, "parentID", System.Data.DbType.Guid, distributingPlant.ParentGuid);
                    db.AddInParameter(cmd, "name", System.Data.DbType.String, name);
                    db.AddOutParameter(cmd, "nameIsValid", System.Data.DbType.Boolean, 0);

                    ExecuteNonQuery(db, cmd);

                    // Same output-parameter pattern as ItemExists; the cast fails the same way on
                    // DBNull.
                    return (bool)db.GetParameterValue(cmd, "nameIsValid");
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Checks if a metering point number is used
        /// </summary>
        /// <returns><c>true</c> if this metering point number exists, <c>false</c> otherwise</returns>
        /// <param name="identification">Identification.</param>
        public bool MeteringPointNumberExists(string identification, Guid guidOfExistingMeteringPoint)
        {
            try
            {
                // Unlike ItemExists and NameIsValid, this method refuses to run without an
                // application context.
                if (AppContext != null)
                {
                    this.initDatabase();

                    using (System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("project_MeteringPoints_Exists"))
                    {
                        db.AddInParameter(cmd, "Identification", System.Data.DbType.String, identification);
                        // Both the identification and the Guid are sent; how they combine into
                        // objectExists is decided by the procedure.
                        db.AddInParameter(cmd, "MeteringPointID", System.Data.DbType.Guid, guidOfExistingMeteringPoint);
                        db.AddOutParameter(cmd, "objectExists", System.Data.DbType.Boolean, 0);

                        ExecuteNonQuery(db, cmd);

                        return (bool)db.GetParameterValue(cmd, "objectExists");
                    }
                }
                else
                {
                    throw new System.Security.SecurityException(Obveza.VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Renames an item in the project management. Fails when name already exists.
        /// </summary>
        /// <param name="item">Item.</param>
        public bool RenameItem(NamedObjectBase item)
        {
            // Delegates with the item's own Guid, type and current name, so the name must already
            // be set on the item. A null item throws NullReferenceException.
            return this.RenameItem(item.Guid, item.ObjectType, item.Name);
        }

        /// <summary>
        /// Renames an item in the project management. Fails when name already exists.
        /// </summary>
        /// <param name="guid">Guid.</param>
        /// <param name="objectType">Object type.</param>
        /// <param name="name">Name.</param>
        public bool RenameItem(Guid guid, ObjectType objectType, string name)
        {
            try
            {
                if (AppContext != null)
                {
                    this.initDatabase();

                    // Rename is done by the procedure. Any rejection, such as a duplicate name,
                    // can only reach the caller as an exception, because the method returns true
                    // on every path that does not throw.
                    using (System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("project_General_Rename"))
                    {
                        db.AddInParameter(cmd, "ID", System.Data.DbType.Guid, guid);
                        db.AddInParameter(cmd, "objectType", System.Data.DbType.String, objectType.ToString());
                        db.AddInParameter(cmd, "Name", System.Data.DbType.String, name);

                        ExecuteNonQuery(db, cmd);
                    }

                    // The cached name changes only after the procedure has run without throwing,
                    // so a failed rename leaves the cache on the old name.
                    this.renameItemInCache(guid, objectType, name);

                    return true;
                }
                else
                {
                    throw new System.Security.SecurityException(Obveza.VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Updates the changed time stamp.
        /// </summary>
        /// <param name="guid">Guid.</param>
        /// <param name="objectType">Object type.</param>
        /// <param name="touchParents">Touches also the parent items.</param>
        public bool TouchItem(Guid guid, ObjectType objectType, bool touchParents)
        {
            // Uses local time from DateTime.Now as the changed stamp.
            return this.TouchItem(guid, objectType, touchParents, DateTime.Now);
        }

        /// <summary>
        /// Updates the changed time stamp.
        /// </summary>
        /// <param name="guid">Guid.</param>
        /// <param name="objectType">Object type.</param>
        /// <param name="touchParents">Touches also the parent items.</param>
        /// <param name="changed">Changed.</param>
        public bool TouchItem(Guid guid, ObjectType objectType, bool touchParents, DateTime changed)
        {
            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Obveza.VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);
                }

                this.initDatabase();

                // Only Location, DistributingPlant, DistributionPlan and MeteringPoint write a
                // stamp. Any other type skips the database write but still walks up to its parents
                // when touchParents is set.
                switch (objectType)
                {
                    case ObjectType.Location:
                    case ObjectType.DistributingPlant:
                    case ObjectType.DistributionPlan:
                    case ObjectType.MeteringPoint:

                        using (System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("project_General_SetChanged"))
                        {
                            db.AddInParameter(cmd, "ID", System.Data.DbType.Guid, guid);
                            db.AddInParameter(cmd, "objectType", System.Data.DbType.String, objectType.ToString());
                            db.AddInParameter(cmd, "Changed", System.Data.DbType.DateTime, changed);

                            // The ObjectInfo from GetInfo gets the new date before the command
                            // runs. If ExecuteNonQuery then throws, that in-memory date already
                            // differs from the database.
                            ObjectInfo objectInfo = this.GetInfo(objectType, guid);
                            if (objectInfo != null)
                            {
                                objectInfo.DateChanged = changed;
                            }

                            ExecuteNonQuery(db, cmd);
                        }

                        break;
                }

                // The parent walk starts after this item's own stamp has been written.
                if (touchParents)
                {
                    this.touchParentItems(guid, objectType, changed);
                }

                return true;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Updates the changed property of parent item with the specified changed date.
        /// </summary>
        /// <returns>Always true.</returns>
        /// <param name="guid">Guid.</param>
        /// <param name="objectType">Object type.</param>
        /// <param name="changed">Changed.</param>
        private bool touchParentItems(Guid guid, ObjectType objectType, DateTime changed)
        {
            // Walks one level up and lets TouchItem recurse with touchParents true, so the whole
            // chain is stamped with the same date. For example, MeteringPoint → DistributionPlan →
            // Location → a parent type not listed below stamps three items and then stops. The
            // walk also stops when GetInfo returns null or the parent type is None, so it relies
            // on parent links ending.
            ObjectInfo info = this.GetInfo(objectType, guid);
            if (info != null)
            {
                if (info.ParentObjectType != ObjectType.None)
                {
                    switch (info.ParentObjectType)
                    {
                        case ObjectType.Location:
                        case ObjectType.DistributingPlant:
                        case ObjectType.DistributionPlan:
                        case ObjectType.MeteringPoint:
                        // PaintObjectReference and SymbolReference parents are passed on but write
                        // no stamp in TouchItem; they only keep the climb going.
                        case ObjectType.PaintObjectReference:
                        case ObjectType.SymbolReference:
                            this.TouchItem(info.ParentGuid, info.ParentObjectType, true, changed);

                            break;
                    }
                }
            }

            return true;
        }


        /// <summary>
        /// Returns the MeteringPointBase for the specified GUID
        /// </summary>
        /// <param name="meteringPointGuid">The GUID of the searched metering point</param>
        /// <returns>The MeteringPointBase</returns>
        public MeteringPointBase GetMeteringPointBase(Guid meteringPointGuid, bool allowCache = true)
        {
            // Called outside the try, so an exception from initDatabase reaches the caller without
            // the priority-99 log entry written below.
            this.initDatabase();

            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Obveza.VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);
                }

                MeteringPointBase mpb;
                // With allowCache false the cache is not read, but results are still offered to
                // it. Because TryAdd keeps an existing entry, a fresh load does not replace an
                // older cached object.
                if (allowCache && this.meteringPointCache.TryGetValue(meteringPointGuid, out mpb))
                {
                    return mpb;
                }

                // The lookup order gives system metering points precedence. A Guid found under a
                // distribution plan is never looked up under a plant or as a regular metering
                // point.
                SystemMeteringPoint systemMeteringPoint = this.GetSystemMeteringPointOfDistributionPlan(meteringPointGuid);
                if (systemMeteringPoint is null)
                {
                    systemMeteringPoint = this.GetSystemMeteringPointOfDistributingPlant(meteringPointGuid);
                }

                if (systemMeteringPoint != null)
                {
                    this.meteringPointCache.TryAdd(meteringPointGuid, systemMeteringPoint);

                    return systemMeteringPoint;
                }

                var mp = this.getMeteringPoint(meteringPointGuid);
                if (mp != null)
                {
                    this.meteringPointCache.TryAdd(meteringPointGuid, mp);

                    return mp;
                }

                // A miss is not cached, so each later call for the same Guid queries the database
                // again.
                return null;
            }
            catch (Exception ex)
            {
                // Failures are logged as errors at priority 99 and rethrown, so callers see the
                // original exception.
                Log.LogEntry(99, ex.ToString(), LogCategories.ProjectManager | LogCategories.Exception, TraceEventType.Error);

                throw;
            }
        }

        /// <summary>
        /// Returns the MeteringPointBase for the specified metering point identification
        /// </summary>
        /// <param name="identification">The identification of the searched metering point</param>
        /// <returns>The MeteringPointBase</returns>
        public MeteringPointBase GetMeteringPointBase(string identification)
        {
            this.initDatabase();

            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Obveza.VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);
                }

                // A string in standard Guid form is treated as a Guid and goes through the cached
                // Guid lookup. Any other string is looked up as an identification, in the same
                // order, and those results are never cached.
                Guid guid = Guid.Empty;
                if (Guid.TryParse(identification, out guid))
                {
                    return this.GetMeteringPointBase(guid);
                }

                SystemMeteringPoint systemMeteringPoint = this.GetSystemMeteringPointOfDistributionPlan(identification);
                if (systemMeteringPoint != null)
                {
                    return systemMeteringPoint;
                }

                systemMeteringPoint = this.GetSystemMeteringPointOfDistributingPlant(identification);
                if (systemMeteringPoint != null)
                {
                    return systemMeteringPoint;
                }

                var mp = this.getMeteringPoint(identification);
                if (mp != null)
                {
                    return mp;
                }

                return null;
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.ProjectManager | LogCategories.Exception, TraceEventType.Error);

                throw;
            }
        }
        
        /// <summary>
        /// Returns the MeteringPoint object for the specified GUID
        /// </summary>
        /// <param name="meteringPointGuid">The GUID of the searched metering point</param>
        /// <returns>The MeteringPoint object</returns>
        public MeteringPoint GetMeteringPoint(Guid meteringPointGuid)
        {
            // Only regular metering points are returned; the cache and system metering points are
            // not consulted, so a Guid of a system metering point gives whatever getMeteringPoint
            // returns for it.
            this.initDatabase();

            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Obveza.VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);
                }

                return this.getMeteringPoint(meteringPointGuid);
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.ProjectManager | LogCategories.Exception, TraceEventType.Error);

                throw;
            }
        }

        /// <summary>
        /// Returns the MeteringPoint object for the specified metering point identification
        /// </summary>
        /// <param name="identification">The identification of the searched metering point</param>
        /// <returns>The MeteringPoint object</returns>
        public MeteringPoint GetMeteringPoint(string identification)
        {
            this.initDatabase();

            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Obveza.VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);
                }

                return this.getMeteringPoint(identification);
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.ProjectManager | LogCategories.Exception, TraceEventType.Error);

                throw;
            }
        }

        /// <summary>
        /// Gets all metering points
        /// </summary>
        /// <returns>Array of metering points</returns>
        public ReadOnlyCollection<MeteringPoint> GetMeteringPoints()
        {
            this.initDatabase();

            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Obveza.VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);
                }

                // The read-only wrapper stops callers from adding or removing metering points in
                // the returned collection.
                return this.getMeteringPoints().AsReadOnly();
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.ProjectManager | LogCategories.Exception, TraceEventType.Error);

                throw;
            }
        }

        /// <summary>
        /// Returns the metering points of the specified distributing plant GUID
        /// </summary>
        /// <param name="distributingPlantGuid">The GUID of the distributing plant</param>
        /// <param name="condition">Extra filter conditions of the selection</param>
        /// <returns>Array of found metering points</returns>
        public MeteringPoint[] GetMeteringPointsOfDistributingPlant(Guid distributingPlantGuid, MeteringPointCondition condition)
        {
            this.initDatabase();

            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Obveza.VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);
                }

                // Copies the helper's results into a new array, so callers get their own array.
                var retVal = new List<MeteringPoint>();
                retVal.AddRange(this.getMeteringPointsOfDistributingPlant(distributingPlantGuid, condition).ToArray());
                return retVal.ToArray();
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.ProjectManager | LogCategories.Exception, TraceEventType.Error);

                throw;
            }
        }

        /// <summary>
        /// Returns the metering points of the specified distributing plant GUID
        /// </summary>
        /// <param name="distributingPlantGuid">The GUID of the distributing plant</param>
        /// <param name="getSystemMeteringPoints">Also returns the system metering points</param>
        /// <returns>Array of found metering points</returns>
        public MeteringPointBase[] GetMeteringPointsOfDistributingPlant(Guid distributingPlantGuid, bool getSystemMeteringPoints)
        {
            this.initDatabase();

            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Obveza.VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);
                }

                var retVal = new List<MeteringPointBase>();
                // Regular metering points come first, then the plant's system metering points when
                // requested.
                retVal.AddRange(this.getMeteringPointsOfDistributingPlant(distributingPlantGuid).ToArray());
                if (getSystemMeteringPoints)
                {
                    retVal.AddRange(this.GetSystemMeteringPointsOfDistributingPlant(distributingPlantGuid).ToArray());
                }
                return retVal.ToArray();
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.ProjectManager | LogCategories.Exception, TraceEventType.Error);

                throw;
            }
        }

        /// <summary>
        /// Returns the metering points of the specified distribution plan GUID
        /// </summary>
        /// <param name="distributionPlanGuid">The GUID of the distribution plan</param>
        /// <param name="condition">Extra filter conditions of the selection</param>
        /// <returns>Array of found metering points</returns>
        public MeteringPoint[] GetMeteringPointsOfDistributionPlan(Guid distributionPlanGuid, MeteringPointCondition condition)
        {
            this.initDatabase();

            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Obveza.VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);
                }

                var retVal = new List<MeteringPoint>();
                retVal.AddRange(this.getMeteringPointsOfDistributionPlan(distributionPlanGuid, condition).ToArray());
                return retVal.ToArray();
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.ProjectManager | LogCategories.Exception, TraceEventType.Error);

                throw;
            }
        }

        /// <summary>
        /// Returns the metering points of the specified distribution plan GUID
        /// </summary>
        /// <param name="distributionPlanGuid">The GUID of the distribution plan</param>
        /// <returns>Array of found metering points</returns>
        public MeteringPointBase[] GetMeteringPointsOfDistributionPlan(Guid distributionPlanGuid, bool getSystemMeteringPoints, bool getDetails = false)
        {
            this.initDatabase();

            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Obveza.VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);
                }

                var retVal = new List<MeteringPointBase>();
                // getDetails is passed only to the regular lookup; the system metering points
                // appended afterwards are fetched without it.
                retVal.AddRange(this.getMeteringPointsOfDistributionPlan(distributionPlanGuid, getDetails).ToArray());
                if (getSystemMeteringPoints)
                {
                    retVal.AddRange(this.GetSystemMeteringPointsOfDistributionPlan(distributionPlanGuid).ToArray());
                }
                return retVal.ToArray();
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.ProjectManager | LogCategories.Exception, TraceEventType.Error);

                throw;
            }
        }

        /// <summary>
        /// Returns the metering points of the specified location GUID
        /// </summary>
        /// <param name="locationGuid">The GUID of the location</param>
        /// <param name="condition">Extra filter conditions of the selection</param>
        /// <returns>Array of found metering points</returns>
        public MeteringPoint[] GetMeteringPointsOfLocation(Guid locationGuid, MeteringPointCondition condition)
        {
            this.initDatabase();

            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Obveza.VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);
                }

                var retVal = new List<MeteringPoint>();
                // Same copy-to-new-array pattern as the plant and plan overloads, filtered by
                // condition.
                retVal.AddRange(this.getMeteringPointsOfLocation(locationGuid, condition).ToArray());
                return retVal.ToArray();
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.ProjectManager | LogCategories.Exception, TraceEventType.Error);

                throw;
            }
        }
    }
}

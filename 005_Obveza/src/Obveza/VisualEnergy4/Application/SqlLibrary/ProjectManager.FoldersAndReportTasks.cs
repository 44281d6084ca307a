/*
 * Reads and writes two kinds of records through stored procedures on the Enterprise Library
 * Database held in this.db: custom folders (distribution plan, chart and dashboard folders, which
 * share one table) and stored report tasks. Almost every database method follows the same order:
 * check that AppContext is set, otherwise throw SecurityException; call initDatabase; build a
 * stored procedure command and add its parameters; run it with the class's ExecuteNonQuery,
 * ExecuteReader or ExecuteScalar helpers; map any rows to objects. The folder methods log failures
 * under Errors and Database before rethrowing, while the report task methods rethrow without
 * logging. Optional values cross the database boundary as sentinels: Guid.Empty and
 * DateTime.MinValue are written as SQL NULL and read back as those same values. ValidateFormula
 * only parses text and touches neither the database nor AppContext.
 */
namespace Obveza.VisualEnergy4.Application.SqlLibrary {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Security;
    using System.Security.AccessControl;
    using System.Security.Principal;

    using Microsoft.Practices.EnterpriseLibrary.Data;

    using Obveza.Utility.Obis;

    using Obveza.VisualEnergy4.Definitions.Base;
    using Obveza.VisualEnergy4.Definitions.Common;
    using Obveza.VisualEnergy4.Definitions.Logging;
    using Obveza.VisualEnergy4.Definitions.Reporting;

    /// <summary>
    /// Datamanager class for the projects of the VisualEnergyManager.
    /// </summary>
    public partial class ProjectManager : ManagerBase, IEnergyMeterReadingDAL, ITariffDAL, IFileInfoDAL, ILoadProfileDAL, IExportSettingsDAL {

        #region Application-specific methods

        /// <summary>
        /// Writes every field of a distribution plan folder through the update procedure that all
        /// folder kinds share. The folder's grid Row and Column are included, and ChangedBy comes
        /// from the AppContext user name rather than from the folder. Returns true once the
        /// procedure runs; a failure is logged and rethrown, so false is never returned.
        /// </summary>
        public bool UpdateDistributionPlanFolder(DistributionPlanFolder folder) {
            // The null check runs before the try block, so this ArgumentNullException goes to the
            // caller without a log entry.
            if (folder == null) { throw (new ArgumentNullException("folder")); }
            try {
                // This check sits inside the try block, so a missing AppContext is logged under
                // Errors and Database before the SecurityException reaches the caller.
                if (this.AppContext == null) { throw new SecurityException(Properties.Resources.NoUserAuthenticated); }
                this.initDatabase();
                using (DbCommand updateCommand = this.db.GetStoredProcCommand("project_CustomFolders_Update")) {
                    this.db.AddInParameter(updateCommand, "ID", DbType.Guid, folder.Guid);
                    this.db.AddInParameter(updateCommand, "Name", DbType.String, folder.Name);
                    // A root folder carries Guid.Empty as its parent. Sending null stores SQL
                    // NULL, and the row readers turn NULL back into Guid.Empty, so the two forms
                    // round-trip.
                    if (folder.ParentFolderGuid == Guid.Empty) {
                        this.db.AddInParameter(updateCommand, "ParentFolderGuid", DbType.Guid, null);
                    }
                    else {
                        this.db.AddInParameter(updateCommand, "ParentFolderGuid", DbType.Guid, folder.ParentFolderGuid);
                    }
                    // Object types are stored as enum member names, for example "ChartFolder", and
                    // the readers restore them with Enum.Parse. Renaming an ObjectType member
                    // would make rows that are already stored fail to parse.
                    this.db.AddInParameter(updateCommand, "ParentObjectType", DbType.String, folder.ParentObjectType.ToString());
                    this.db.AddInParameter(updateCommand, "ParentObjectGuid", DbType.Guid, folder.ParentObjectGuid);
                    this.db.AddInParameter(updateCommand, "ChildObjectType", DbType.String, folder.ChildObjectType.ToString());
                    this.db.AddInParameter(updateCommand, "ImageName", DbType.String, folder.ImageName);
                    // Row and Column are sent as bytes, so each must fit 0 to 255.
                    // readCustomFolders reads them back from the TinyInt1 and TinyInt2 columns
                    // that the GetAll procedure returns.
                    this.db.AddInParameter(updateCommand, "Row", DbType.Byte, folder.Row);
                    this.db.AddInParameter(updateCommand, "Column", DbType.Byte, folder.Column);
                    this.db.AddInParameter(updateCommand, "UserName", DbType.String, this.AppContext.UserName);
                    ExecuteNonQuery(this.db, updateCommand);
                }
                return true;
            }
            catch (Exception ex) {
                Log.LogEntry((int)LogEventsEnum.General, ex.ToString(), LogCategories.Errors | LogCategories.Database, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Reads folder.Guid directly and forwards to the Guid overload. Every folder kind ends in
        /// DeleteCustomFolder and its single delete procedure.
        /// </summary>
        public bool DeleteDistributionPlanFolder(DistributionPlanFolder folder) {
            return this.DeleteDistributionPlanFolder(folder.Guid);
        }

        /// <summary>
        /// A distribution plan folder is deleted the same way as any other custom folder. The Guid
        /// alone identifies the row, so nothing about the folder kind is checked here.
        /// </summary>
        public bool DeleteDistributionPlanFolder(Guid folderGuid) {
            return this.DeleteCustomFolder(folderGuid);
        }

        /// <summary>
        /// Returns the top-level chart folders that belong to the given owning object. The
        /// ChildObjectType parameter narrows the shared folder table to chart folders. The result
        /// is an empty array when the procedure returns no rows.
        /// </summary>
        public ChartFolder[] GetChartRootFolders(Guid parentObjectGuid) {
            try {
                ChartFolder[] retVal = new ChartFolder[0];
                if (this.AppContext != null) {
                    this.initDatabase();
                    using (DbCommand selectCommand = this.db.GetStoredProcCommand("project_CustomFolders_GetRootFolders")) {
                        this.db.AddInParameter(selectCommand, "ParentObjectGuid", DbType.Guid, parentObjectGuid);
                        // The filter value is the enum name "ChartFolder", which matches the way
                        // UpdateChartFolder writes ChildObjectType.
                        this.db.AddInParameter(selectCommand, "ChildObjectType", DbType.String, ObjectType.ChartFolder.ToString());
                        retVal = readChartFolders(this.db, selectCommand);
                    }
                }
                else {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }
                return retVal;
            }
            catch (Exception ex) {
                Log.LogEntry((int)LogEventsEnum.General, ex.ToString(), LogCategories.Errors | LogCategories.Database, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Reads all the child folders of the specified chart folder.
        /// </summary>
        /// <param name="parentFolderguid">The guid of the parent folder</param>
        /// <returns>All child folders of the specified parent folder</returns>
        public ChartFolder[] GetChartChildFolders(Guid parentFolderguid) {
            try {
                // Adds one more logging layer around the internal reader. That reader and the
                // static row mapper each log before rethrowing as well, so a single database
                // failure can produce several log entries.
                return this.readChartFolders(parentFolderguid);
            } catch (Exception ex) {
                Log.LogEntry((int)LogEventsEnum.General, ex.ToString(), LogCategories.Errors | LogCategories.Database, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Reads all the data for the chart folder with the specified guid.
        /// </summary>
        /// <param name="folderGuid">The guid of the folder.</param>
        public ChartFolder GetChartFolder(Guid folderGuid) {
            try {
                if (this.AppContext != null) {
                    this.initDatabase();
                    // Looks up one folder by its ID through the shared mapper. Only the first
                    // mapped row is used, and null is returned when no row matches.
                    using (DbCommand selectCommand = this.db.GetStoredProcCommand("project_CustomFolders_Get")) {
                        this.db.AddInParameter(selectCommand, "ID", DbType.Guid, folderGuid);
                        ChartFolder[] chartFolders = readChartFolders(this.db, selectCommand);
                        if (chartFolders.Length > 0) {
                            return chartFolders[0];
                        }
                        return null;
                    }
                } else {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }
            }
            catch (Exception ex) {
                Log.LogEntry((int)LogEventsEnum.General, ex.ToString(), LogCategories.Errors | LogCategories.Database, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Maps every row of an already parameterized folder query to a ChartFolder. All three
        /// public chart queries use it. A missing column, a NULL in a non-nullable column or an
        /// unknown enum name throws and aborts the whole read, so callers never get a partial
        /// array. The reader is disposed by the using block before the array is built.
        /// </summary>
        private static ChartFolder[] readChartFolders(Database db, DbCommand selectCommand) {
            try {
                List<ChartFolder> chartFolders = new List<ChartFolder>();
                using (IDataReader dataReader = ExecuteReader(db, selectCommand)) {
                    while (dataReader.Read()) {
                        try {
                            ChartFolder chartFolder = new ChartFolder();
                            chartFolder.Guid = (Guid)dataReader["ID"];
                            chartFolder.Name = dataReader["Name"].ToString();
                            // A NULL parent becomes Guid.Empty. This mirrors the update methods,
                            // which send NULL for Guid.Empty.
                            if (!dataReader.IsDBNull(dataReader.GetOrdinal("ParentFolderGuid"))) {
                                chartFolder.ParentFolderGuid = (Guid)dataReader["ParentFolderGuid"];
                            } else {
                                chartFolder.ParentFolderGuid = Guid.Empty;
                            }
                            // Enum.Parse throws ArgumentException for any text that is not an
                            // ObjectType name or number. For example, "Project" parses only if
                            // ObjectType defines that member.
                            chartFolder.ParentObjectType = (ObjectType)Enum.Parse(typeof(ObjectType), dataReader["ParentObjectType"].ToString());
                            chartFolder.ParentObjectGuid = (Guid)dataReader["ParentObjectGuid"];
                            chartFolder.ChildObjectType = (ObjectType)Enum.Parse(typeof(ObjectType), dataReader["ChildObjectType"].ToString());
                            chartFolder.ImageName = dataReader["ImageName"].ToString();
                            // Changed and Created are unboxed directly. A NULL in either column
                            // arrives as DBNull, and the cast then throws InvalidCastException.
                            chartFolder.DateChanged = (DateTime)dataReader["Changed"];
                            chartFolder.DateCreated = (DateTime)dataReader["Created"];
                            chartFolder.ChangedBy = dataReader["ChangedBy"].ToString();
                            chartFolders.Add(chartFolder);
                        }
                        catch (Exception) {
                            throw;
                        }
                    }
                }
                return chartFolders.ToArray();
            }
            catch (Exception ex) {
                Log.LogEntry((int)LogEventsEnum.General, ex.ToString(), LogCategories.Errors | LogCategories.Database, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Reads all the child folders of the specified chart folder from the database.
        /// </summary>
        /// <param name="parentFolderguid">The guid of the parent folder</param>
        /// <returns>All child folders of the specified parent folder</returns>
        internal ChartFolder[] readChartFolders(Guid parentFolderguid) {
            try {
                ChartFolder[] retVal = new ChartFolder[0];
                if (this.AppContext != null) {
                    this.initDatabase();
                    // Only the parent Guid is sent and no ChildObjectType, so any filtering by
                    // folder kind is left to the procedure. Every returned row is mapped as a
                    // ChartFolder.
                    using (DbCommand dbcmd = this.db.GetStoredProcCommand("project_CustomFolders_GetChilds")) {
                        this.db.AddInParameter(dbcmd, "ParentFolderGuid", DbType.Guid, parentFolderguid);
                        retVal = readChartFolders(this.db, dbcmd);
                    }
                }
                else {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }
                return retVal;
            }
            catch (Exception ex) {
                Log.LogEntry((int)LogEventsEnum.General, ex.ToString(), LogCategories.Errors | LogCategories.Database, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Uses the same update procedure as UpdateDistributionPlanFolder. Chart folders have no
        /// grid position, so Row and Column are always sent as 0 and any stored position is
        /// overwritten.
        /// </summary>
        public bool UpdateChartFolder(ChartFolder folder) {
            if (folder == null) { throw (new ArgumentNullException("folder")); }
            try {
                if (this.AppContext == null) { throw new SecurityException(Properties.Resources.NoUserAuthenticated); }
                this.initDatabase();
                using (DbCommand updateCommand = this.db.GetStoredProcCommand("project_CustomFolders_Update")) {
                    this.db.AddInParameter(updateCommand, "ID", DbType.Guid, folder.Guid);
                    this.db.AddInParameter(updateCommand, "Name", DbType.String, folder.Name);
                    if (folder.ParentFolderGuid == Guid.Empty) {
                        this.db.AddInParameter(updateCommand, "ParentFolderGuid", DbType.Guid, null);
                    } else {
                        this.db.AddInParameter(updateCommand, "ParentFolderGuid", DbType.Guid, folder.ParentFolderGuid);
                    }
                    this.db.AddInParameter(updateCommand, "ParentObjectType", DbType.String, folder.ParentObjectType.ToString());
                    this.db.AddInParameter(updateCommand, "ParentObjectGuid", DbType.Guid, folder.ParentObjectGuid);
                    this.db.AddInParameter(updateCommand, "ChildObjectType", DbType.String, folder.ChildObjectType.ToString());
                    this.db.AddInParameter(updateCommand, "ImageName", DbType.String, folder.ImageName);
                    // These zeros are what readCustomFolders would find in TinyInt1 and TinyInt2
                    // for a chart folder row, but it reads those columns only for distribution
                    // plan folders.
                    this.db.AddInParameter(updateCommand, "Row", DbType.Byte, 0);
                    this.db.AddInParameter(updateCommand, "Column", DbType.Byte, 0);
                    this.db.AddInParameter(updateCommand, "UserName", DbType.String, this.AppContext.UserName);
                    ExecuteNonQuery(this.db, updateCommand);
                }
                return true;
            }
            catch (Exception ex) {
                Log.LogEntry((int)LogEventsEnum.General, ex.ToString(), LogCategories.Errors | LogCategories.Database, TraceEventType.Error);
                throw;
            }
        }

        public bool DeleteChartFolder(ChartFolder folder) {
            return this.DeleteChartFolder(folder.Guid);
        }

        public bool DeleteChartFolder(Guid folderGuid) {
            return this.DeleteCustomFolder(folderGuid);
        }

        /// <summary>
        /// Deletes a folder row by ID whatever its kind. It returns true whenever the procedure
        /// runs without throwing, because the affected row count is not examined.
        /// </summary>
        public bool DeleteCustomFolder(Guid folderGuid) {
            try {
                if (this.AppContext != null) {
                    this.initDatabase();
                    using (DbCommand deleteCommand = this.db.GetStoredProcCommand("project_CustomFolders_Delete")) {
                        this.db.AddInParameter(deleteCommand, "ID", DbType.Guid, folderGuid);
                        ExecuteNonQuery(this.db, deleteCommand);
                        return true;
                    }
                }
                else {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }
            }
            catch (Exception ex) {
                Log.LogEntry((int)LogEventsEnum.General, ex.ToString(), LogCategories.Errors | LogCategories.Database, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Loads the custom folders of all kinds in one query and creates the matching subtype for
        /// each row. The reader stays open until readCustomFolders has consumed it, and the using
        /// blocks then close it and dispose the command.
        /// </summary>
        public CustomFolder[] GetAllCustomFolders() {
            try {
                if (this.AppContext != null) {
                    this.initDatabase();
                    using (DbCommand selectCommand = this.db.GetStoredProcCommand("project_CustomFolders_GetAll")) {
                        using (IDataReader dataReader = ExecuteReader(this.db, selectCommand)) {
                            return readCustomFolders(dataReader);
                        }
                    }
                }
                else {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }
            }
            catch (Exception ex) {
                Log.LogEntry((int)LogEventsEnum.General, ex.ToString(), LogCategories.Errors | LogCategories.Database, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Builds typed folders from the rows of the reader; the caller must supply an unread
        /// reader and dispose it afterwards. The subtype is chosen from ChildObjectType, and the
        /// columns common to every kind are filled after the switch. For example, a row whose
        /// ChildObjectType is "DistributionPlanFolder" with TinyInt1 = 2 and TinyInt2 = 5 becomes a
        /// DistributionPlanFolder at Row 2, Column 5.
        /// </summary>
        private static CustomFolder[] readCustomFolders(IDataReader dataReader) {
            try {
                List<CustomFolder> chartFolders = new List<CustomFolder>();
                while (dataReader.Read()) {
                    try {
                        ObjectType childObjectType = (ObjectType)Enum.Parse(typeof(ObjectType), dataReader["ChildObjectType"].ToString());
                        CustomFolder customFolder = null;
                        switch (childObjectType) {
                            case ObjectType.DistributionPlanFolder:
                                // Unboxing to byte requires TinyInt1 and TinyInt2 to be non-NULL
                                // tinyint values. A NULL or an int column throws
                                // InvalidCastException.
                                customFolder = new DistributionPlanFolder() { 
                                    Row = (byte)dataReader["TinyInt1"],
                                    Column = (byte)dataReader["TinyInt2"]
                                };
                                break;
                            case ObjectType.ChartFolder:
                                customFolder = new ChartFolder();
                                break;
                            case ObjectType.DashboardFolder:
                                customFolder = new DashboardFolder() { };
                                break;
                            case ObjectType.DashboardItem:
                                // Dashboard items are not read as custom folders; ignore them here:
                                continue;
                            default:
                            // Any ObjectType value that is not a folder kind, for example a parent
                            // type stored here by mistake, aborts the whole read. That exception
                            // is logged by the outer catch and then rethrown.
                            throw new InvalidOperationException(String.Format("ChildObjectType '{0}' is not valid for custom folders.", childObjectType));
                        }
                        // These assignments run only for the three folder cases, because
                        // DashboardItem rows leave the loop iteration before reaching them.
                        customFolder.Guid = (Guid)dataReader["ID"];
                        customFolder.Name = dataReader["Name"].ToString();
                        // Restores a NULL parent to Guid.Empty, as the chart mapper does.
                        if (!dataReader.IsDBNull(dataReader.GetOrdinal("ParentFolderGuid"))) {
                            customFolder.ParentFolderGuid = (Guid)dataReader["ParentFolderGuid"];
                        } else {
                            customFolder.ParentFolderGuid = Guid.Empty;
                        }
                        customFolder.ParentObjectType = (ObjectType)Enum.Parse(typeof(ObjectType), dataReader["ParentObjectType"].ToString());
                        customFolder.ParentObjectGuid = (Guid)dataReader["ParentObjectGuid"];
                        customFolder.ChildObjectType = (ObjectType)Enum.Parse(typeof(ObjectType), dataReader["ChildObjectType"].ToString());
                        customFolder.ImageName = dataReader["ImageName"].ToString();
                        customFolder.DateChanged = (DateTime)dataReader["Changed"];
                        customFolder.DateCreated = (DateTime)dataReader["Created"];
                        customFolder.ChangedBy = dataReader["ChangedBy"].ToString();
                        chartFolders.Add(customFolder);
                    }
                    catch (Exception) {
                        throw;
                    }
                }
                return chartFolders.ToArray();
            }
            catch (Exception ex) {
                Log.LogEntry((int)LogEventsEnum.General, ex.ToString(), LogCategories.Errors | LogCategories.Database, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Gets the StoredReportTask change date.
        /// </summary>
        /// <param name="guid">The guid of the task.</param>
        /// <returns>The change date of the specified task or DateTime.MinValue</returns>
        public DateTime GetStoredReportTaskChangeDate(Guid guid) {
            try {
                if (this.AppContext != null) {
                    this.initDatabase();
                    using (DbCommand dbcmd = this.db.GetStoredProcCommand("project_StoredReportTasks_GetChanged")) {
                        this.db.AddInParameter(dbcmd, "ID", DbType.Guid, guid);
                        // The helper's scalar result is the first column of the first row. A null
                        // result is turned into DateTime.MinValue, the same sentinel the task code
                        // uses for a missing LastExport. Any non-null value must be a DateTime,
                        // otherwise the cast below throws.
                        var reader = ExecuteScalar(this.db, dbcmd);

                        if (reader != null) {
                            return (DateTime)reader;
                        } else {
                            return DateTime.MinValue;
                        }
                    }
                }
                else {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }
            } catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Reads the task with the specified guid.
        /// </summary>
        /// <param name="guid">The guid of the task to read.</param>
        /// <returns>The task or an empty task, if no task was found</returns>
        public StoredReportTask GetStoredReportTask(Guid guid) {
            // Unlike the folder methods, this method and the other report task methods rethrow
            // without writing a log entry.
            try {
                if (this.AppContext != null) {
                    this.initDatabase();
                    using (DbCommand dbcmd = this.db.GetStoredProcCommand("project_StoredReportTasks_Get")) {

                        this.db.AddInParameter(dbcmd, "ID", DbType.Guid, guid);
                        // This empty task is returned unchanged when no row matches, so callers
                        // get an empty task rather than null and must check its fields.
                        StoredReportTask storedReportTask = new StoredReportTask();
                        using (IDataReader dataReader = ExecuteReader(this.db, dbcmd)) {
                            // Only the first row is mapped; any further rows are ignored.
                            if (dataReader.Read()) {
                                storedReportTask = this.readStoredReportTask(dataReader);
                            }
                        }
                        return storedReportTask;
                    }
                }
                else {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }
            }
            catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Converts the datareader values to a StoredReportTask
        /// </summary>
        /// <param name="dataReader">The datareader containing all data</param>
        private StoredReportTask readStoredReportTask(IDataReader dataReader) {
            // Maps the row the reader currently points at, so the caller must already have called
            // Read and got true. A NULL in any column that is cast directly (ID, ObjectID,
            // ObjectType, ReportType, Changed, Created, ProjectID, UserMediumID) throws
            // InvalidCastException.
            StoredReportTask storedReportTask = new StoredReportTask();
            storedReportTask.Guid = (Guid)dataReader["ID"];
            storedReportTask.ObjectGuid = (Guid)dataReader["ObjectID"];
            // For tasks, the object type is stored as an int, whereas folder rows store enum
            // names. UpdateStoredReportTask writes it back as an int, so the two stay consistent.
            storedReportTask.TargetObjectType = (ObjectType)(int)dataReader["ObjectType"];
            storedReportTask.ReportType = (int)dataReader["ReportType"];
            // The OBIS code is stored as text and handed to getObisCode. UpdateStoredReportTask
            // writes ObisCode.Code into the same column.
            storedReportTask.ObisCode = this.getObisCode(dataReader["ObisCode"].ToString());
            // The boxed value is unboxed as byte first and then widened to int. Unboxing a boxed
            // byte straight to int would throw, so this column must be tinyint.
            storedReportTask.ObisGroupA = (ObisGroupA)(int)(byte)dataReader["ObisGroupA"];
            // The interval is stored as text. Enum.Parse accepts either a member name or a numeric
            // string and throws on anything else.
            storedReportTask.Interval = (StoredReportTask.StoredReportTaskInterval)Enum.Parse(typeof(StoredReportTask.StoredReportTaskInterval), dataReader["Interval"].ToString());
            storedReportTask.Name = dataReader["Name"].ToString();
            storedReportTask.Changed = (DateTime)dataReader["Changed"];
            storedReportTask.Created = (DateTime)dataReader["Created"];
            storedReportTask.ChangedBy = dataReader["ChangedBy"].ToString();
            storedReportTask.ProjectGuid = (Guid)dataReader["ProjectID"];
            // A NULL Recipients column yields an empty array rather than null. Otherwise the text
            // is split on ';' with empty entries removed, so "a;;b;" becomes the two entries "a"
            // and "b".
            if (dataReader.IsDBNull(dataReader.GetOrdinal("Recipients"))) {
                storedReportTask.Recipients = new string[0];
            } else {
                string[] recipients = dataReader["Recipients"].ToString().Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                storedReportTask.Recipients = recipients;
            }
            // When Culture or UICulture is NULL, the property keeps whatever value the new task
            // already has. An unknown culture name makes the CultureInfo constructor throw.
            if (!dataReader.IsDBNull(dataReader.GetOrdinal("Culture"))) {
                storedReportTask.Culture = new CultureInfo(dataReader["Culture"].ToString());
            }
            if (!dataReader.IsDBNull(dataReader.GetOrdinal("UICulture"))) {
                storedReportTask.UiCulture = new CultureInfo(dataReader["UICulture"].ToString());
            }
            storedReportTask.UserMediumGuid = (Guid)dataReader["UserMediumID"];
            // A NULL LastExport becomes DateTime.MinValue, which UpdateStoredReportTask turns back
            // into NULL.
            if (!dataReader.IsDBNull(dataReader.GetOrdinal("LastExport"))) {
                storedReportTask.LastExport = (DateTime)dataReader["LastExport"];
            } else {
                storedReportTask.LastExport = DateTime.MinValue;
            }
            // Day is a tinyint, and NULL maps to 0. UpdateStoredReportTask always writes the byte,
            // so a stored NULL becomes 0 after the next update.
            if (!dataReader.IsDBNull(dataReader.GetOrdinal("Day"))) {
                storedReportTask.Day = (byte)dataReader["Day"];
            } else {
                storedReportTask.Day = 0;
            }
            // A NULL StyleSheetID leaves the guid the new task already has. On update, Guid.Empty
            // is written as NULL.
            if (!dataReader.IsDBNull(dataReader.GetOrdinal("StyleSheetID"))) {
                storedReportTask.StyleSheetGuid = (Guid)dataReader["StyleSheetID"];
            }
            return storedReportTask;
        }

        /// <summary>
        /// Reads the tasks of the specified project.
        /// </summary>
        /// <param name="project">The project of which to read all tasks.</param>
        /// <returns>An array of stored report tasks or an empty array, if no tasks were found.</returns>
        public StoredReportTask[] GetStoredReportTasks(Project project) {
            // Reads project.Guid directly and forwards to the Guid overload.
            return this.GetStoredReportTasks(project.Guid);
        }

        /// <summary>
        /// Reads the tasks with the specified Project guid.
        /// </summary>
        /// <param name="projectGuid">The guid of the project of which to read all tasks.</param>
        /// <returns>An array of stored report tasks or an empty array, if no tasks were found.</returns>
        public StoredReportTask[] GetStoredReportTasks(Guid projectGuid) {
            try {
                if (this.AppContext != null) {
                    this.initDatabase();
                    using (DbCommand dbcmd = this.db.GetStoredProcCommand("project_StoredReportTasks_GetByProjectID")) {
                        // Every task whose ProjectID matches is returned, in the order the
                        // procedure yields them. The result is an empty array when there are none.
                        this.db.AddInParameter(dbcmd, "ProjectID", DbType.Guid, projectGuid);
                        List<StoredReportTask> storedReportTasks = new List<StoredReportTask>();
                        using (IDataReader dataReader = ExecuteReader(this.db, dbcmd)) {
                            while (dataReader.Read()) {
                                StoredReportTask storedReportTask = this.readStoredReportTask(dataReader);
                                if (storedReportTask != null) {
                                    storedReportTasks.Add(storedReportTask);
                                }
                            }
                        }
                        return storedReportTasks.ToArray();
                    }
                }
                else {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }
            }
            catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Updates the values within the model by the values of the specified storedReportTask
        /// </summary>
        /// <param name="storedReportTask">The storedReportTask with the new values</param>
        public bool UpdateStoredReportTask(StoredReportTask storedReportTask) {
            // Writes every field of the task through one update procedure and returns true once it
            // runs. Each parameter's encoding matches how readStoredReportTask decodes the same
            // column, so a task read and then written back keeps its values.
            try {
                if (this.AppContext != null) {
                    this.initDatabase();
                    using (DbCommand dbcmd = this.db.GetStoredProcCommand("project_StoredReportTasks_Update")) {
                        this.db.AddInParameter(dbcmd, "ID", DbType.Guid, storedReportTask.Guid);
                        this.db.AddInParameter(dbcmd, "ObjectID", DbType.Guid, storedReportTask.ObjectGuid);
                        // ObjectType is sent as an int and ObisGroupA as a byte, matching the
                        // casts in readStoredReportTask.
                        this.db.AddInParameter(dbcmd, "ObjectType", DbType.Int32, (int)storedReportTask.TargetObjectType);
                        this.db.AddInParameter(dbcmd, "ReportType", DbType.Int32, storedReportTask.ReportType);
                        this.db.AddInParameter(dbcmd, "ObisGroupA", DbType.Byte, (byte)storedReportTask.ObisGroupA);
                        this.db.AddInParameter(dbcmd, "ObisCode", DbType.String, storedReportTask.ObisCode.Code);
                        // The enum value is passed with DbType.String, and the reader parses this
                        // column back with Enum.Parse.
                        this.db.AddInParameter(dbcmd, "Interval", DbType.String, storedReportTask.Interval);
                        this.db.AddInParameter(dbcmd, "Name", DbType.String, storedReportTask.Name);
                        // An empty or null ChangedBy falls back to the current AppContext user
                        // name. Otherwise the caller's value is stored unchanged.
                        if (String.IsNullOrEmpty(storedReportTask.ChangedBy)) {
                            this.db.AddInParameter(dbcmd, "ChangedBy", DbType.String, this.AppContext.UserName);
                        } else {
                            this.db.AddInParameter(dbcmd, "ChangedBy", DbType.String, storedReportTask.ChangedBy);
                        }
                        this.db.AddInParameter(dbcmd, "ProjectID", DbType.Guid, storedReportTask.ProjectGuid);
                        // The recipients are joined with ';' so the reader's split restores the
                        // list. An entry that itself contains ';' would come back as two entries.
                        string recipients = String.Join(";", storedReportTask.Recipients);
                        this.db.AddInParameter(dbcmd, "Recipients", DbType.String, recipients);
                        // Only each culture's Name is stored, for example "de-DE". The reader
                        // rebuilds the CultureInfo from that name.
                        this.db.AddInParameter(dbcmd, "Culture", DbType.String, storedReportTask.Culture.Name);
                        this.db.AddInParameter(dbcmd, "UICulture", DbType.String, storedReportTask.UiCulture.Name);
                        this.db.AddInParameter(dbcmd, "UserMediumID", DbType.Guid, storedReportTask.UserMediumGuid);
                        // The MinValue sentinel is stored as NULL, meaning the task has not been
                        // exported yet.
                        if (storedReportTask.LastExport == DateTime.MinValue) {
                            this.db.AddInParameter(dbcmd, "LastExport", DbType.DateTime, null);
                        } else {
                            this.db.AddInParameter(dbcmd, "LastExport", DbType.DateTime, storedReportTask.LastExport);
                        }
                        this.db.AddInParameter(dbcmd, "Day", DbType.Byte, storedReportTask.Day);
                        // Guid.Empty is stored as NULL, meaning the task has no style sheet.
                        if (storedReportTask.StyleSheetGuid == Guid.Empty) {
                            this.db.AddInParameter(dbcmd, "StyleSheetID", DbType.Guid, null);
                        } else {
                            this.db.AddInParameter(dbcmd, "StyleSheetID", DbType.Guid, storedReportTask.StyleSheetGuid);
                        }
                        ExecuteNonQuery(this.db, dbcmd);
                    }
                    return true;
                }
                else {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }
            }
            catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Deletes the StoredReportTask with the specified guid.
        /// </summary>
        /// <param name="guid">The guid of the task.</param>
        /// <returns>True, if the task was deleted.</returns>
        public bool DeleteStoredReportTask(Guid guid) {
            try {
                if (this.AppContext != null) {
                    this.initDatabase();
                    // Deletes the task by ID. It returns true whenever the procedure runs without
                    // throwing, because the affected row count is not checked.
                    using (DbCommand dbcmd = this.db.GetStoredProcCommand("project_StoredReportTasks_Delete")) {
                        this.db.AddInParameter(dbcmd, "ID", DbType.Guid, guid);
                        ExecuteNonQuery(this.db, dbcmd);
                        return true;
                    }
                }
                else {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }
            }
            catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Returns true when the parser accepts the text and false when it raises its own
        /// ParserException. Any other exception reaches the caller. No database call or AppContext
        /// check is involved.
        /// </summary>
        public bool ValidateFormula(string formula) {
            var parser = new Jyc.Expr.Parser();
            try {
                parser.Parse(formula);
                return true;
            } catch (Jyc.Expr.ParserException) {
                return false;
            }
            catch (Exception) {
                throw;
            }
        }

        #endregion
    }
}

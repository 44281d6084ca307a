/*
 * Reads and writes dashboard folders, dashboards with outdated thumbnails, and four kinds of load
 * profile records (profiles, profile models, day assignments and metering point model assignments)
 * through named stored procedures. Each public method, directly or through an overload, follows
 * the same path: it refuses to work without an AppContext, calls initDatabase so that this.db is
 * ready, builds a stored procedure command, binds parameters and runs it with ExecuteNonQuery or
 * ExecuteReader. Read methods turn rows into objects through one private mapper per load profile
 * type, shared by the single-item and list queries, so column names and value formats live in one
 * place. Write methods store enums and value lists as text that those mappers parse back, so both
 * sides must keep the same format. Update and delete methods return true or throw; none of them
 * returns false.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Application.SqlLibrary.Properties;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Definitions.Security;
using System.Globalization;
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Definitions.LoadProfile;
using System.Text;
using Obveza.VisualEnergy4.Definitions.Common;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    /// <summary>
    /// Provides database default functionality.
    /// </summary>
    public partial class ProjectManager : ManagerBase, IEnergyMeterReadingDAL, ITariffDAL, IFileInfoDAL, ILoadProfileDAL, IExportSettingsDAL
    {
        #region Dashboard folders

        /// <summary>
        /// Delegates to the Guid overload, so only folder.Guid is used; a null folder throws
        /// NullReferenceException here, before the overload's try block, so that failure is not
        /// logged.
        /// </summary>
        public bool DeleteDashboardFolder(DashboardFolder folder)
        {
            return this.DeleteDashboardFolder(folder.Guid);
        }

        /// <summary>
        /// Delete a dashboard folder with the specified id.
        /// </summary>
        /// <param name="guid">The id of the dashboard folder.</param>
        /// <returns>true for success; otherwise a exception is thrown.</returns>
        public bool DeleteDashboardFolder(Guid guid)
        {
            // Every failure inside this try, including the SecurityException for a missing
            // AppContext, is written to the Database log category and then rethrown with its
            // original stack.
            try
            {
                if (this.AppContext != null)
                {
                    // initDatabase must run before this.db is touched; every method in this class
                    // calls it after the context check and before building a command.
                    initDatabase();

                    // The using block disposes the command even when the procedure throws.
                    using (DbCommand cmd = this.db.GetStoredProcCommand("project_CustomFolders_Delete"))
                    {

                        this.db.AddInParameter(cmd, "ID", DbType.Guid, guid);

                        // The result of ExecuteNonQuery is not inspected, so true only means the
                        // procedure ran without raising an error.
                        ExecuteNonQuery(this.db, cmd);
                        return true;
                    }
                }
                else
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                Log.LogEntry((int)ErrorCode.GENERAL_EXCEPTION, ex.ToString(), LogCategories.Database);
                throw;
            }
        }

        public DashboardFolder GetDashboardFolder(Guid folderGuid)
        {
            try
            {
                if (this.AppContext != null)
                {
                    initDatabase();

                    using (DbCommand cmd = this.db.GetStoredProcCommand("project_CustomFolders_Get"))
                    {
                        this.db.AddInParameter(cmd, "ID", DbType.Guid, folderGuid);

                        // readDashboardFolders maps all result rows; only the first folder is
                        // returned, and an empty result gives null rather than an exception.
                        DashboardFolder[] folders = readDashboardFolders(db, cmd);
                        return (folders.Length != 0) ? folders[0] : null;
                    }
                }
                else
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                Log.LogEntry((int)ErrorCode.GENERAL_EXCEPTION, ex.ToString(), LogCategories.Database);
                throw;
            }
        }

        // Get all folders of project.
        public DashboardFolder[] GetAllDashboardFolders(Guid ProjectID)
        {
            try
            {
                if (this.AppContext != null)
                {
                    initDatabase();

                    using (DbCommand cmd = this.db.GetStoredProcCommand("project_CustomFolders_GetProjectObjectTypeFolders"))
                    {
                        this.db.AddInParameter(cmd, "ProjectGuid", DbType.Guid, ProjectID);
                        // ChildObjectType is always bound to ObjectType.Document, so callers
                        // cannot ask this method for folders of another child type.
                        this.db.AddInParameter(cmd, "ChildObjectType", DbType.String, ObjectType.Document);

                        return readDashboardFolders(db, cmd);
                    }
                }
                else
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                Log.LogEntry((int)ErrorCode.GENERAL_EXCEPTION, ex.ToString(), LogCategories.Database);
                throw;
            }
        }

        #endregion

        #region Dashboard thumbnails

        /// <summary>
        /// Get all dashboards with outdated thumbnails. Returns for each dashboard the guid and culture needed to update the thumbnail.
        /// </summary>
        public KeyValuePair<Guid, string>[] GetDashboardsWithOutdatedThumbnails()
        {
            try
            {
                if (this.AppContext != null)
                {
                    initDatabase();

                    // Pairs are kept in reader order and duplicates are not removed, so one ID
                    // appears as many times as the procedure returns it.
                    using (DbCommand cmd = this.db.GetStoredProcCommand("project_Documents_GetOutdatedThumbnails"))
                    {
                        List<KeyValuePair<Guid, string>> list = new List<KeyValuePair<Guid, string>>();

                        using (IDataReader dataReader = ExecuteReader(this.db, cmd))
                        {
                            while (dataReader.Read())
                            {
                                // Both columns are cast directly, so a NULL ID or Culture throws
                                // InvalidCastException, which is logged and rethrown; no partial
                                // list is returned.
                                var guid = (Guid)dataReader["ID"];
                                var culture = (string)dataReader["Culture"];

                                list.Add(new KeyValuePair<Guid, string>(guid, culture));
                            }
                        }

                        // The reader is already disposed here, and a result with no rows gives an
                        // empty array, not null.
                        return list.ToArray();
                    }
                }
                else
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                Log.LogEntry((int)ErrorCode.GENERAL_EXCEPTION, ex.ToString(), LogCategories.Database);
                throw;
            }
        }

        #endregion Dashboard thumbnails

        #region LoadProfiles 

        public bool UpdateLoadProfile(LoadProfile loadProfile)
        {
            // The null check sits outside the try block, so an ArgumentNullException reaches the
            // caller without a log entry.
            if (loadProfile == null)
            {
                throw new ArgumentNullException("loadProfile");
            }

            try
            {
                // Unlike the dashboard methods, the context check is written as an early throw,
                // but it is still inside the try, so a missing context is logged like any other
                // failure.
                if (this.AppContext == null)
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }
                initDatabase();

                using (DbCommand cmd = this.db.GetStoredProcCommand("project_LoadProfiles_Update"))
                {
                    this.db.AddInParameter(cmd, "ID", DbType.Guid, loadProfile.Guid);
                    this.db.AddInParameter(cmd, "Name", DbType.String, loadProfile.Name);
                    // ObisGroupA is stored as its enum ToString text, and getLoadProfile turns it
                    // back with Enum.Parse; renaming an enum member therefore makes rows written
                    // under the old name unreadable.
                    this.db.AddInParameter(cmd, "ObisGroupA", DbType.String, loadProfile.ObisGroupA.ToString());
                    // ChangedBy comes from the current user in AppContext, not from the object's
                    // own ChangedBy; Created and Changed are not sent at all.
                    this.db.AddInParameter(cmd, "ChangedBy", DbType.String, this.AppContext.UserName);
                    // Bound as Int16 to match the GetInt16 call that reads the column back in
                    // getLoadProfile.
                    this.db.AddInParameter(cmd, "PeriodLength", DbType.Int16, loadProfile.PeriodLength);

                    // The values are joined into one semicolon-separated string in invariant
                    // culture; for example 1.5, 2 and 0.25 become 1.5;2;0.25, so a culture that
                    // writes a comma as decimal separator cannot change the stored text. An empty
                    // Values array gives an empty string, which getLoadProfile reads back as an
                    // empty array.
                    StringBuilder sb = new StringBuilder();
                    // A null Values array throws here inside the try, so that failure is logged
                    // and rethrown.
                    foreach (decimal value in loadProfile.Values)
                    {
                        if (sb.Length > 0)
                            sb.Append(";");
                        string v = value.ToString(CultureInfo.InvariantCulture);
                        sb.Append(v);
                    }
                    this.db.AddInParameter(cmd, "Values", DbType.String, sb.ToString());

                    ExecuteNonQuery(this.db, cmd);
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.LogEntry((int)ErrorCode.GENERAL_EXCEPTION, ex.ToString(), LogCategories.Database);
                throw;
            }
        }

        public bool DeleteLoadProfile(Guid guid)
        {
            try
            {
                if (this.AppContext == null)
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }

                initDatabase();

                using (DbCommand cmd = this.db.GetStoredProcCommand("project_LoadProfiles_Delete"))
                {
                    this.db.AddInParameter(cmd, "ID", DbType.Guid, guid);
                    // Only the profile row with this ID is targeted; assignments that refer to it
                    // through LoadProfileID are not touched by this method.
                    ExecuteNonQuery(this.db, cmd);
                }

                return true;
            }
            catch (Exception ex)
            {
                Log.LogEntry((int)ErrorCode.GENERAL_EXCEPTION, ex.ToString(), LogCategories.Database);
                throw;
            }
        }

        public LoadProfile GetLoadProfile(Guid guid)
        {
            try
            {
                if (this.AppContext == null)
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }
                initDatabase();

                using (DbCommand cmd = this.db.GetStoredProcCommand("project_LoadProfiles_Get"))
                {
                    this.db.AddInParameter(cmd, "ID", DbType.Guid, guid);

                    LoadProfile loadProfile = null;

                    using (IDataReader dataReader = ExecuteReader(this.db, cmd))
                    {
                        // Only the first row is mapped; when the procedure returns no row the
                        // method returns null.
                        if (dataReader.Read())
                        {
                            loadProfile = this.getLoadProfile(dataReader);
                        }
                    }

                    return loadProfile;
                }
            }
            catch (Exception ex)
            {
                // Unlike the update and delete methods, failures in the read methods of this
                // region are rethrown without a log entry.
                throw;
            }
        }

        /// <summary>
        /// Maps the reader's current row to a LoadProfile; the caller must already have called Read
        /// and owns the reader. GetLoadProfile, GetLoadProfiles and GetLoadProfilesOfObisGroupA all
        /// use it, so a column change needs a change here only.
        /// </summary>
        private LoadProfile getLoadProfile(IDataReader dataReader)
        {
            try
            {
                LoadProfile item = new LoadProfile();
                // ID, Created and Changed are cast directly and throw InvalidCastException on
                // NULL, while Name and ChangedBy go through ToString, which turns a NULL into an
                // empty string.
                item.Guid = (System.Guid)dataReader["ID"];
                item.Name = dataReader["Name"].ToString();
                item.Created = (System.DateTime)dataReader["Created"];
                item.Changed = (System.DateTime)dataReader["Changed"];
                item.ChangedBy = dataReader["ChangedBy"].ToString();

                List<decimal> values = new List<decimal>();
                // Reverses the format written by UpdateLoadProfile. Splitting on ';' with
                // RemoveEmptyEntries turns an empty string into no values and skips empty pieces,
                // so 1.5;;2 yields 1.5 and 2; a piece that is not an invariant-culture decimal
                // throws FormatException.
                foreach (string valueString in dataReader["Values"].ToString().Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
                {
                    values.Add(decimal.Parse(valueString, CultureInfo.InvariantCulture));
                }
                item.Values = values.ToArray();

                // Expects the member name that UpdateLoadProfile wrote; text that matches no
                // member throws ArgumentException and aborts the whole read.
                item.ObisGroupA = (ObisGroupA)Enum.Parse(
                    typeof(ObisGroupA),
                    dataReader["ObisGroupA"].ToString());

                // GetInt16 reads the column as a 16-bit integer, matching the Int16 parameter used
                // when writing; a NULL in this column throws.
                item.PeriodLength = dataReader.GetInt16(dataReader.GetOrdinal("PeriodLength"));

                return item;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public LoadProfile[] GetLoadProfiles()
        {
            try
            {
                if (this.AppContext == null)
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }

                initDatabase();

                using (DbCommand cmd = this.db.GetStoredProcCommand("project_LoadProfiles_GetAll"))
                {
                    List<LoadProfile> list = new List<LoadProfile>();

                    using (IDataReader dataReader = ExecuteReader(this.db, cmd))
                    {
                        // Every row goes through getLoadProfile, and one unreadable row aborts the
                        // whole call, so callers get either every profile or an exception.
                        while (dataReader.Read())
                        {
                            LoadProfile loadProfile = this.getLoadProfile(dataReader);
                            list.Add(loadProfile);
                        }
                    }

                    return list.ToArray();
                }
            }
            catch (Exception )
            {
                throw;
            }
        }

        public LoadProfile[] GetLoadProfilesOfObisGroupA(ObisGroupA obisGroupA)
        {
            try
            {
                if (this.AppContext == null)
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }
                initDatabase();

                using (DbCommand cmd = this.db.GetStoredProcCommand("project_LoadProfiles_GetByObisGroupA"))
                {
                    // The enum value itself is bound here, while UpdateLoadProfile stores
                    // ObisGroupA.ToString(); both must end up as the same text for the filter to
                    // match stored rows.
                    this.db.AddInParameter(cmd, "ObisGroupA", DbType.String, obisGroupA);

                    List<LoadProfile> list = new List<LoadProfile>();

                    using (IDataReader dataReader = ExecuteReader(this.db, cmd))
                    {
                        while (dataReader.Read())
                        {
                            LoadProfile loadProfile = this.getLoadProfile(dataReader);
                            list.Add(loadProfile);
                        }
                    }

                    return list.ToArray();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public bool UpdateLoadProfileModel(LoadProfileModel loadProfileModel)
        {
            if (loadProfileModel == null)
            {
                throw new ArgumentNullException("loadProfileModel");
            }

            try
            {
                if (this.AppContext == null)
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }
                initDatabase();

                using (DbCommand cmd = this.db.GetStoredProcCommand("project_LoadProfileModels_Update"))
                {
                    this.db.AddInParameter(cmd, "ID", DbType.Guid, loadProfileModel.Guid);
                    this.db.AddInParameter(cmd, "Name", DbType.String, loadProfileModel.Name);
                    // Only the ObisCode's Code text is stored; getLoadProfileModel passes that
                    // text to getObisCode to rebuild the value.
                    this.db.AddInParameter(cmd, "ObisCode", DbType.String, loadProfileModel.ObisCode.Code);
                    this.db.AddInParameter(cmd, "ChangedBy", DbType.String, this.AppContext.UserName);

                    ExecuteNonQuery(this.db, cmd);
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.LogEntry((int)ErrorCode.GENERAL_EXCEPTION, ex.ToString(), LogCategories.Database);
                throw;
            }
        }
        public bool DeleteLoadProfileModel(Guid guid)
        {
            try
            {
                if (this.AppContext == null)
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }

                initDatabase();

                using (DbCommand cmd = this.db.GetStoredProcCommand("project_LoadProfileModels_Delete"))
                {
                    // Only the model row with this ID is targeted; day assignments and metering
                    // point assignments that refer to it through LoadProfileModelID are not
                    // touched by this method.
                    this.db.AddInParameter(cmd, "ID", DbType.Guid, guid);
                    ExecuteNonQuery(this.db, cmd);
                }

                return true;
            }
            catch (Exception ex)
            {
                Log.LogEntry((int)ErrorCode.GENERAL_EXCEPTION, ex.ToString(), LogCategories.Database);
                throw;
            }
        }
        public LoadProfileModel GetLoadProfileModel(Guid guid)
        {
            try
            {
                if (this.AppContext == null)
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }
                initDatabase();

                using (DbCommand cmd = this.db.GetStoredProcCommand("project_LoadProfileModels_Get"))
                {
                    this.db.AddInParameter(cmd, "ID", DbType.Guid, guid);

                    LoadProfileModel loadProfileModel = null;

                    using (IDataReader dataReader = ExecuteReader(this.db, cmd))
                    {
                        if (dataReader.Read())
                        {
                            // Returns null when no row matches the ID; a second row, if any, is
                            // ignored.
                            loadProfileModel = this.getLoadProfileModel(dataReader);
                        }
                    }
                    return loadProfileModel;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Mapper shared by GetLoadProfileModel and GetLoadProfileModels; the caller must have
        /// advanced the reader to a row. ID, Created and Changed throw on NULL, while Name and
        /// ChangedBy become empty strings.
        /// </summary>
        private LoadProfileModel getLoadProfileModel(IDataReader dataReader)
        {
            try
            {
                var item = new LoadProfileModel
                {
                    Guid = (System.Guid)dataReader["ID"],
                    Name = dataReader["Name"].ToString(),
                    Created = (System.DateTime)dataReader["Created"],
                    Changed = (System.DateTime)dataReader["Changed"],
                    ChangedBy = dataReader["ChangedBy"].ToString(),
                    ObisCode = getObisCode(dataReader["ObisCode"].ToString())
                };

                return item;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public LoadProfileModel[] GetLoadProfileModels()
        {
            try
            {
                if (this.AppContext == null)
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }
                initDatabase();

                using (DbCommand cmd = this.db.GetStoredProcCommand("project_LoadProfileModels_GetAll"))
                {
                    List<LoadProfileModel> list = new List<LoadProfileModel>();

                    using (IDataReader dataReader = ExecuteReader(this.db, cmd))
                    {
                        while (dataReader.Read())
                        {
                            LoadProfileModel loadProfileModel = this.getLoadProfileModel(dataReader);
                            list.Add(loadProfileModel);
                        }
                    }

                    return list.ToArray();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public bool UpdateLoadProfileAssignment(LoadProfileAssignment loadProfileAssignment)
        {
            if (loadProfileAssignment == null)
            {
                throw new ArgumentNullException("loadProfileAssignment");
            }

            try
            {
                if (this.AppContext == null)
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }
                initDatabase();

                using (DbCommand cmd = this.db.GetStoredProcCommand("project_LoadProfileAssignments_Update"))
                {
                    this.db.AddInParameter(cmd, "ID", DbType.Guid, loadProfileAssignment.Guid);
                    // Day is stored as its enum name and read back with Enum.Parse in
                    // getLoadProfileAssignment, so the two conversions must stay in step.
                    this.db.AddInParameter(cmd, "Day", DbType.String, loadProfileAssignment.Day.ToString());
                    // Both IDs are sent as given; this method does not check that the referenced
                    // load profile and load profile model exist.
                    this.db.AddInParameter(cmd, "LoadProfileID", DbType.Guid, loadProfileAssignment.LoadProfileId);
                    this.db.AddInParameter(cmd, "LoadProfileModelID", DbType.Guid, loadProfileAssignment.LoadProfileModelId);
                    // DaylyConsumption is bound as Decimal and read back by a direct decimal cast,
                    // so the column must never hold NULL.
                    this.db.AddInParameter(cmd, "DaylyConsumption", DbType.Decimal, loadProfileAssignment.DaylyConsumption);
                    this.db.AddInParameter(cmd, "ChangedBy", DbType.String, this.AppContext.UserName);

                    ExecuteNonQuery(this.db, cmd);
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.LogEntry((int)ErrorCode.GENERAL_EXCEPTION, ex.ToString(), LogCategories.Database);
                throw;
            }
        }
        public bool DeleteLoadProfileAssignment(Guid guid)
        {
            try
            {
                if (this.AppContext == null)
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }

                initDatabase();

                using (DbCommand cmd = this.db.GetStoredProcCommand("project_LoadProfileAssignments_Delete"))
                {
                    this.db.AddInParameter(cmd, "ID", DbType.Guid, guid);
                    ExecuteNonQuery(this.db, cmd);
                }

                return true;
            }
            catch (Exception ex)
            {
                Log.LogEntry((int)ErrorCode.GENERAL_EXCEPTION, ex.ToString(), LogCategories.Database);
                throw;
            }
        }
        public LoadProfileAssignment GetLoadProfileAssignment(Guid guid)
        {
            try
            {
                if (this.AppContext == null)
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }
                initDatabase();

                using (DbCommand cmd = this.db.GetStoredProcCommand("project_LoadProfileAssignments_Get"))
                {
                    this.db.AddInParameter(cmd, "ID", DbType.Guid, guid);

                    LoadProfileAssignment loadProfileAssignment = null;

                    using (IDataReader dataReader = ExecuteReader(this.db, cmd))
                    {
                        if (dataReader.Read())
                        {
                            // Returns null when no row matches the ID; only the first row is
                            // mapped.
                            loadProfileAssignment = this.getLoadProfileAssignment(dataReader);
                        }
                    }
                    return loadProfileAssignment;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Mapper shared by GetLoadProfileAssignment, GetLoadProfileAssignments and
        /// GetLoadProfileAssignmentsOfModel; the caller must have advanced the reader to a row.
        /// </summary>
        private LoadProfileAssignment getLoadProfileAssignment(IDataReader dataReader)
        {
            try
            {
                // Every ID, date and decimal column is cast directly, so a NULL in any of them
                // throws InvalidCastException, and a Day text that matches no LoadProfileDay
                // member throws ArgumentException from Enum.Parse.
                var item = new LoadProfileAssignment
                {
                    Guid = (System.Guid)dataReader["ID"],
                    Day = (LoadProfileDay)Enum.Parse(
                        typeof(LoadProfileDay),
                        dataReader["Day"].ToString()),
                    LoadProfileId = (System.Guid)dataReader["LoadProfileID"],
                    LoadProfileModelId = (System.Guid)dataReader["LoadProfileModelID"],
                    DaylyConsumption = (System.Decimal)dataReader["DaylyConsumption"],
                    Created = (System.DateTime)dataReader["Created"],
                    Changed = (System.DateTime)dataReader["Changed"],
                    ChangedBy = dataReader["ChangedBy"].ToString()
                };

                return item;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public LoadProfileAssignment[] GetLoadProfileAssignments()
        {
            try
            {
                if (this.AppContext == null)
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }
                initDatabase();

                using (DbCommand cmd = this.db.GetStoredProcCommand("project_LoadProfileAssignments_GetAll"))
                {
                    List<LoadProfileAssignment> list = new List<LoadProfileAssignment>();

                    using (IDataReader dataReader = ExecuteReader(this.db, cmd))
                    {
                        while (dataReader.Read())
                        {
                            LoadProfileAssignment assignment = this.getLoadProfileAssignment(dataReader);
                            list.Add(assignment);
                        }
                    }

                    return list.ToArray();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        public LoadProfileAssignment[] GetLoadProfileAssignmentsOfModel(Guid listGuid)
        {
            try
            {
                if (this.AppContext == null)
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }
                initDatabase();

                using (DbCommand cmd = this.db.GetStoredProcCommand("project_LoadProfileAssignments_GetByModelID"))
                {
                    // Despite its name, listGuid is the load profile model ID; it filters
                    // assignments on LoadProfileModelID, and no matching rows give an empty array.
                    this.db.AddInParameter(cmd, "LoadProfileModelID", DbType.Guid, listGuid);

                    List<LoadProfileAssignment> list = new List<LoadProfileAssignment>();

                    using (IDataReader dataReader = ExecuteReader(this.db, cmd))
                    {
                        while (dataReader.Read())
                        {
                            LoadProfileAssignment assignment = this.getLoadProfileAssignment(dataReader);
                            list.Add(assignment);
                        }
                    }

                    return list.ToArray();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public bool UpdateLoadProfileModelAssignment(LoadProfileModelAssignment loadProfileListAssignment)
        {
            if (loadProfileListAssignment == null)
            {
                throw new ArgumentNullException("loadProfileListAssignment");
            }

            try
            {
                if (this.AppContext == null)
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }
                initDatabase();

                using (DbCommand cmd = this.db.GetStoredProcCommand("project_LoadProfileModelAssignments_Update"))
                {
                    this.db.AddInParameter(cmd, "ID", DbType.Guid, loadProfileListAssignment.Guid);
                    // StartDate and EndDate are sent as given; this method does not compare them
                    // or check that the range is valid.
                    this.db.AddInParameter(cmd, "StartDate", DbType.DateTime, loadProfileListAssignment.StartDate);
                    this.db.AddInParameter(cmd, "EndDate", DbType.DateTime, loadProfileListAssignment.EndDate);
                    // The metering point and model IDs are bound without checking that the
                    // referenced rows exist.
                    this.db.AddInParameter(cmd, "MeteringPointID", DbType.Guid, loadProfileListAssignment.MeteringPointId);
                    this.db.AddInParameter(cmd, "LoadProfileModelID", DbType.Guid, loadProfileListAssignment.LoadProfileModelId);
                    this.db.AddInParameter(cmd, "ChangedBy", DbType.String, this.AppContext.UserName);

                    ExecuteNonQuery(this.db, cmd);
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.LogEntry((int)ErrorCode.GENERAL_EXCEPTION, ex.ToString(), LogCategories.Database);
                throw;
            }
        }
        public bool DeleteLoadProfileModelAssignment(Guid guid)
        {
            try
            {
                if (this.AppContext == null)
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }

                initDatabase();

                using (DbCommand cmd = this.db.GetStoredProcCommand("project_LoadProfileModelAssignments_Delete"))
                {
                    this.db.AddInParameter(cmd, "ID", DbType.Guid, guid);
                    ExecuteNonQuery(this.db, cmd);
                }

                return true;
            }
            catch (Exception ex)
            {
                Log.LogEntry((int)ErrorCode.GENERAL_EXCEPTION, ex.ToString(), LogCategories.Database);
                throw;
            }
        }
        public LoadProfileModelAssignment GetLoadProfileModelAssignment(Guid guid)
        {
            try
            {
                if (this.AppContext == null)
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }
                initDatabase();

                using (DbCommand cmd = this.db.GetStoredProcCommand("project_LoadProfileModelAssignments_Get"))
                {
                    this.db.AddInParameter(cmd, "ID", DbType.Guid, guid);

                    LoadProfileModelAssignment loadProfileListAssignment = null;

                    using (IDataReader dataReader = ExecuteReader(this.db, cmd))
                    {
                        if (dataReader.Read())
                        {
                            loadProfileListAssignment = this.getLoadProfileModelAssignment(dataReader);
                        }
                    }
                    return loadProfileListAssignment;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Mapper shared by GetLoadProfileModelAssignment, GetLoadProfileModelAssignments and
        /// GetLoadProfileModelAssignmentsOfMeteringPoint. Every column except ChangedBy is cast
        /// directly, so a NULL date or ID throws InvalidCastException instead of giving a default.
        /// </summary>
        private LoadProfileModelAssignment getLoadProfileModelAssignment(IDataReader dataReader)
        {
            try
            {
                var item = new LoadProfileModelAssignment
                {
                    Guid = (System.Guid)dataReader["ID"],
                    StartDate = (System.DateTime)dataReader["StartDate"],
                    EndDate = (System.DateTime)dataReader["EndDate"],
                    MeteringPointId = (System.Guid)dataReader["MeteringPointID"],
                    LoadProfileModelId = (System.Guid)dataReader["LoadProfileModelID"],
                    Created = (System.DateTime)dataReader["Created"],
                    Changed = (System.DateTime)dataReader["Changed"],
                    ChangedBy = dataReader["ChangedBy"].ToString()
                };

                return item;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public LoadProfileModelAssignment[] GetLoadProfileModelAssignments()
        {
            try
            {
                if (this.AppContext == null)
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }
                initDatabase();

                using (DbCommand cmd = this.db.GetStoredProcCommand("project_LoadProfileModelAssignments_GetAll"))
                {
                    List<LoadProfileModelAssignment> list = new List<LoadProfileModelAssignment>();

                    using (IDataReader dataReader = ExecuteReader(this.db, cmd))
                    {
                        while (dataReader.Read())
                        {
                            LoadProfileModelAssignment modelAssignment = this.getLoadProfileModelAssignment(dataReader);
                            list.Add(modelAssignment);
                        }
                    }

                    return list.ToArray();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public LoadProfileModelAssignment[] GetLoadProfileModelAssignmentsOfMeteringPoint(Guid meteringpointID)
        {
            try
            {
                if (this.AppContext == null)
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }
                initDatabase();

                using (DbCommand cmd = this.db.GetStoredProcCommand("project_LoadProfileModelAssignments_GetByMeteringPointID"))
                {
                    // Filters on the metering point ID; rows are returned in the order the
                    // procedure yields them, and a result with no rows gives an empty array, not
                    // null.
                    this.db.AddInParameter(cmd, "MeteringpointID", DbType.Guid, meteringpointID);

                    List<LoadProfileModelAssignment> list = new List<LoadProfileModelAssignment>();

                    using (IDataReader dataReader = ExecuteReader(this.db, cmd))
                    {
                        while (dataReader.Read())
                        {
                            LoadProfileModelAssignment modelAssignment = this.getLoadProfileModelAssignment(dataReader);
                            list.Add(modelAssignment);
                        }
                    }

                    return list.ToArray();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion
    }
}

/*
 * Reads and writes the stored documents and project folder items that back dashboard pages,
 * pictures and project data, along with related info rows. There are two parallel read paths:
 * documents come from project_Documents through stored procedures and readGenericDocuments, while
 * folder items come from project_FolderItems through SQL text and readGenericProjectFolderItems,
 * and are then turned into DashboardPage or DashboardProjectData objects. A dashboard kind is
 * mapped to content type LIKE patterns: ZIP queries both custompage/page% and custompage/zippage%,
 * Picture queries custompage/pic% and ProjectData queries custompage/pdata%. Every method calls
 * initDatabase before touching db. The public readers and writers also require a non-null
 * AppContext, and they log any failure before rethrowing it; the private info helpers instead
 * swallow errors and return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;
using System.Data.SqlTypes;
using System.IO;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Configuration.Provider;

using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Reporting;
using Obveza.VisualEnergy4.Definitions.Common;
using System.Resources;
using System.Security;


namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    public partial class ProjectManager: ManagerBase, IEnergyMeterReadingDAL, ITariffDAL, IFileInfoDAL, ILoadProfileDAL, IExportSettingsDAL
    {            
        /// <summary>
        /// Deletes every info row attached to one object, matching on its ID and the enum name of
        /// its type. It does not check AppContext. Any exception, including one from initDatabase,
        /// becomes a false return, so callers must check the result to see a failure.
        /// </summary>
        private bool deleteInfos(Guid objectGuid, ObjectType objectType)
        {
            try
            {
                // initDatabase has to run before the db field is copied, because the command below
                // is built from that field.
                initDatabase();
                Database db = this.db;

                using (DbCommand cmd = db.GetStoredProcCommand("project_Infos_DeleteByObjectTypeAndObjectID"))
                {
                    db.AddInParameter(cmd, "ObjectID", DbType.Guid, objectGuid);
                    // The type is stored as its enum name, in the same form updateInfo writes, so
                    // rows written there match this delete filter.
                    db.AddInParameter(cmd, "ObjectType", DbType.String, objectType.ToString());
                    ExecuteNonQuery(db, cmd);
                }
                return true;
            }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// Writes every field of an Info through project_Infos_Update, keyed by item.Guid. It
        /// reports any failure as false rather than throwing.
        /// </summary>
        private bool updateInfo(Info item)
        {
            try
            {
                initDatabase();
                Database db = this.db;

                using (DbCommand cmd = db.GetStoredProcCommand("project_Infos_Update"))
                {
                    db.AddInParameter(cmd, "ID", DbType.Guid, item.Guid);
                    db.AddInParameter(cmd, "ChangedBy", DbType.String, item.ChangedBy);
                    db.AddInParameter(cmd, "Description", DbType.String, item.Description);
                    db.AddInParameter(cmd, "Name", DbType.String, item.Name);
                    db.AddInParameter(cmd, "ObjectID", DbType.Guid, item.ObjectGuid);
                    db.AddInParameter(cmd, "ObjectType", DbType.String, item.TargetObjectType.ToString());
                    // Workspace is sent as a single byte.
                    db.AddInParameter(cmd, "Workspace", DbType.Byte, item.Workspace);
                    db.AddInParameter(cmd, "ContentType", DbType.String, item.ContentType);
                    db.AddInParameter(cmd, "FileName", DbType.String, item.FileName);

                    // If reading ImageData or adding the parameter throws, Image is added again
                    // with a null value so the update can still run, just without image data.
                    try { db.AddInParameter(cmd, "Image", DbType.Binary, item.ImageData); }
                    catch (Exception) { db.AddInParameter(cmd, "Image", DbType.Binary, null); }

                    ExecuteNonQuery(db, cmd);
                }
                return true;
            }
            catch (Exception ) { return false; }
        }

        /// <summary>
        /// For each zip dashboard document owned by username, the stored FileName is parsed as a
        /// FilenameJSONStructure, its userkey is replaced with newuserkey, and the result is
        /// written back. A failure on one row is ignored so the remaining rows still get updated. A
        /// failure outside the loop is written to the log instead of being thrown to the caller.
        /// </summary>
        public void OnUserPasswordChanged(string username,string olduserkey,string newuserkey)
        {
            try
            {
                initDatabase();
                // The pattern matches only content types beginning with custompage/zippage;
                // documents stored as custompage/page are left untouched.
                using (DbCommand cmd = db.GetSqlStringCommand("SELECT [ID],[FileName] FROM [project_Documents] WHERE [ContentType] like 'custompage/zippage%' AND [Owner]=@username"))
                {
                    db.AddInParameter(cmd, "username", DbType.String, username);
                    using (IDataReader dr = ExecuteReader(db, cmd))
                    {
                        while (dr.Read())
                        {
                            // A FileName that cannot be parsed or rewritten skips only this row.
                            try
                            {
                                Guid ID = (Guid)dr["ID"];
                                string filename = (string)dr["FileName"];
                                DashboardPage.FilenameJSONStructure filenameObj = DashboardPage.FilenameJSONStructure.FromString(filename);
                                // Only userkey is changed; every other field is serialized back as
                                // FromString read it.
                                filenameObj.userkey = newuserkey;
                                filename = filenameObj.ToString();
                                using (DbCommand updatecmd = db.GetSqlStringCommand("UPDATE [dbo].[project_Documents] SET [FileName]=@filename,[Changed]=@changed WHERE [ID]=@id"))
                                {
                                    db.AddInParameter(updatecmd, "id", DbType.Guid, ID);
                                    // Changed is stamped with local time, while the failure log
                                    // below uses UTC.
                                    db.AddInParameter(updatecmd, "changed", DbType.DateTime, DateTime.Now);
                                    db.AddInParameter(updatecmd, "filename", DbType.String, filename);
                                    ExecuteNonQuery(db, updatecmd);
                                }
                            }
                            catch 
                            {}
                        }
                    }
                    
                }
            }
            catch (Exception ex)
            {
                // Writes one log row with a fresh id, the message, the UTC time and the System
                // category.
                InsertLog(Guid.NewGuid(), "Error updating dashboards after password change: " + ex.Message, DateTime.UtcNow, (byte)LogCategories.System, 100, "System");
            }
        }

        #region StoredDocument - Dashboard Page
        /// <summary>
        /// Loads one dashboard page from project_Documents by its ID. loadContent decides whether
        /// the reader also maps the stored content.
        /// </summary>
        public DashboardPage GetDashboardPage(Guid guid, bool loadContent)
        {
            return getGenericDocument<DashboardPage>(guid, loadContent);
        }

        /// <summary>
        /// Shared single-document loader. It throws SecurityException when AppContext is null.
        /// Otherwise it runs project_Documents_Get for the ID and maps only the first row through
        /// readGenericDocument&lt;T&gt;. It returns null when no row exists. Every exception,
        /// including the SecurityException, is logged and then rethrown unchanged.
        /// </summary>
        private T getGenericDocument<T>(Guid guid, bool loadContent) where T:StoredDocument
        {
            try
            {
                if (AppContext != null)
                {
                    initDatabase();
                    using (DbCommand cmd = db.GetStoredProcCommand("project_Documents_Get"))
                    {
                        db.AddInParameter(cmd, "ID", DbType.Guid, guid);

                        using (IDataReader dr = ExecuteReader(db, cmd))
                        {
                            if (dr.Read())
                            {
                                // The inner catch rethrows unchanged; the outer catch does the
                                // logging.
                                try { return readGenericDocument<T>(dr, loadContent); }
                                catch (Exception) { throw; }
                            }
                            else return null;
                        }
                    }

                }
                else
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
            }
            catch (Exception x)
            {
                Log.LogEntry((int)LogEvent.ExceptionCatched, x.ToString(), LogCategories.Application, TraceEventType.Error);
                throw;
            }
        }

        #endregion

        #region Stored-Document
        /// <summary>
        /// Without a loadContent argument the content is loaded.
        /// </summary>
        public StoredDocument GetStoredDocument(Guid guid, bool loadContent = true)
        {
            return getGenericDocument<StoredDocument>(guid, loadContent);
        }

        /// <summary>
        /// Lets callers pick the StoredDocument subtype the reader should build.
        /// </summary>
        public T GetStoredDocument<T>(Guid guid, bool loadContent) where T:StoredDocument
        {
            return getGenericDocument<T>(guid, loadContent);
        }

        /// <summary>
        /// Lists documents attached to one object. validateObjectTypeForStoredDocument runs before
        /// the AppContext check, so a rejected type fails even without a user. Each supported type
        /// has its own stored procedure and parameter name. Project, Location, DistributionPlan and
        /// DistributingPlant also send LoadChilds. MeteringPoint, PaintObjectReference and
        /// SymbolReference do not, so loadChilds has no effect for them.
        /// </summary>
        private T[] getGenericDocuments<T>(ObjectType objectType, Guid guid, bool loadData, bool loadChilds) where T:StoredDocument
        {
            try
            {
                validateObjectTypeForStoredDocument(objectType);

                if (AppContext != null)
                {
                    initDatabase();

                    // Declared outside the switch so the finally block can dispose it. It stays
                    // null if the default case throws before any command is created.
                    DbCommand cmd = null;
                    try
                    {
                        switch (objectType)
                        {
                            case ObjectType.Project:
                                cmd = db.GetStoredProcCommand("project_Documents_GetByProjectID");
                                db.AddInParameter(cmd, "ProjectID", DbType.Guid, guid);
                                db.AddInParameter(cmd, "LoadData", DbType.Boolean, loadData);
                                db.AddInParameter(cmd, "LoadChilds", DbType.Boolean, loadChilds);
                                break;
                            case ObjectType.Location:
                                cmd = db.GetStoredProcCommand("project_Documents_GetByLocationID");
                                db.AddInParameter(cmd, "LocationID", DbType.Guid, guid);
                                db.AddInParameter(cmd, "LoadData", DbType.Boolean, loadData);
                                db.AddInParameter(cmd, "LoadChilds", DbType.Boolean, loadChilds);
                                break;
                            case ObjectType.DistributionPlan:
                                cmd = db.GetStoredProcCommand("project_Documents_GetByDistributionPlanID");
                                db.AddInParameter(cmd, "DistributionPlanID", DbType.Guid, guid);
                                db.AddInParameter(cmd, "LoadData", DbType.Boolean, loadData);
                                db.AddInParameter(cmd, "LoadChilds", DbType.Boolean, loadChilds);
                                break;
                            case ObjectType.DistributingPlant:
                                cmd = db.GetStoredProcCommand("project_Documents_GetByDistributingPlantID");
                                db.AddInParameter(cmd, "DistributingPlantID", DbType.Guid, guid);
                                db.AddInParameter(cmd, "LoadData", DbType.Boolean, loadData);
                                db.AddInParameter(cmd, "LoadChilds", DbType.Boolean, loadChilds);
                                break;
                            case ObjectType.MeteringPoint:
                                cmd = db.GetStoredProcCommand("project_Documents_GetByMeteringPointID");
                                db.AddInParameter(cmd, "MeteringPointID", DbType.Guid, guid);
                                db.AddInParameter(cmd, "LoadData", DbType.Boolean, loadData);
                                break;
                            case ObjectType.PaintObjectReference:
                                cmd = db.GetStoredProcCommand("project_Documents_GetByPaintObjectReferenceID");
                                db.AddInParameter(cmd, "PaintObjectReferenceID", DbType.Guid, guid);
                                db.AddInParameter(cmd, "LoadData", DbType.Boolean, loadData);
                                break;
                            case ObjectType.SymbolReference:
                                cmd = db.GetStoredProcCommand("project_Documents_GetBySymbolReferenceID");
                                db.AddInParameter(cmd, "SymbolReferenceID", DbType.Guid, guid);
                                db.AddInParameter(cmd, "LoadData", DbType.Boolean, loadData);
                                break;
                            default:
                                // Any type outside the seven listed cases ends here and is logged
                                // and rethrown like any other failure.
                                throw new ArgumentOutOfRangeException("objectType", String.Format("Invalid value for parameter objectType: '{0}'! Valid values are:'Project','Location','DistributionPlan','DistributingPlant','MeteringPoint','PaintObjectReference','SymbolReference'", objectType.ToString()));
                        }
                        // loadData is handed to the reader too, so mapping matches what the
                        // procedure was asked to return.
                        return readGenericDocuments<T>(db, cmd, loadData);
                    }
                    finally
                    {
                        if (cmd != null)
                            cmd.Dispose();
                    }

                }
                else
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
            }
            catch (Exception x)
            {
                Log.LogEntry((int)LogEvent.ExceptionCatched, x.ToString(), LogCategories.Application, TraceEventType.Error);
                throw;
            }
        }

        public StoredDocument[] GetStoredDocuments(ObjectType objectType, Guid guid, bool loadData, bool loadChilds)
        {
            return getGenericDocuments<StoredDocument>(objectType, guid, loadData, loadChilds);
        }

        #endregion

        #region DashboardPage
        /// <summary>
        /// With no parent folder the project-wide query runs, so pages from every folder are
        /// returned.
        /// </summary>
        public DashboardPage[] GetDashboardPages(Guid projectGuid, bool loadData)
        {
            return getGenericDashboardDocuments<DashboardPage>(DashboardDocumentTypes.ZIP, projectGuid, null, loadData);
        }
        /// <summary>
        /// A null parentFolderID means every folder. Guid.Empty is passed on and becomes a database
        /// null in getGenericDocumentsByContentType.
        /// </summary>
        public DashboardPage[] GetDashboardPages(Guid projectGuid, Guid? parentFolderID, bool loadData)
        {
            return getGenericDashboardDocuments<DashboardPage>(DashboardDocumentTypes.ZIP, projectGuid, parentFolderID, loadData);
        }
        #endregion

        #region ProjectDataDashboardPage
        /// <summary>
        /// Runs two queries. It first lists all project data documents without their data and takes
        /// the first whose Name equals name exactly, using a case-sensitive == comparison. It then
        /// reloads that one document by Guid with its content. It returns null when no name
        /// matches.
        /// </summary>
        public DashboardProjectData GetDashboardProjectData(Guid projectGuid, string name)
        {
            var res = getGenericDashboardDocuments<DashboardProjectData>(DashboardDocumentTypes.ProjectData, projectGuid, null, false).FirstOrDefault(d => d.Name == name);
            if (res != null)
                return getGenericDocument<DashboardProjectData>(res.Guid, true);
            return null;
        }
        #endregion

        #region Dashboard
        /// <summary>
        /// Whatever the requested type, the results are built as DashboardProjectData.
        /// </summary>
        public DashboardProjectData[] GetDashboardDocuments(DashboardDocumentTypes type,Guid projectGuid, bool loadData)
        {
            return getGenericDashboardDocuments<DashboardProjectData>(type, projectGuid, null, loadData);
        }

        /// <summary>
        /// Maps a dashboard kind to one or two content type queries. For ZIP it runs two queries
        /// and joins them, custompage/page% results first and custompage/zippage% results after. No
        /// content type can match both prefixes, so a row appears at most once. An unknown kind
        /// throws ArgumentOutOfRangeException, which is logged and rethrown.
        /// </summary>
        private T[] getGenericDashboardDocuments<T>(DashboardDocumentTypes customPageType,Guid projectGuid,Guid? parentFolderID, bool loadData) where T: StoredDocument
        {
            try
            {
                switch (customPageType)
                {
                    case DashboardDocumentTypes.ZIP:
                        var zipPages = new List<T>(getGenericDocumentsByContentType<T>(projectGuid, parentFolderID, "custompage/page%", loadData));
                        zipPages.AddRange(getGenericDocumentsByContentType<T>(projectGuid, parentFolderID, "custompage/zippage%", loadData));
                        return zipPages.ToArray();
                    case DashboardDocumentTypes.Picture:
                        return getGenericDocumentsByContentType<T>(projectGuid,parentFolderID, "custompage/pic%", loadData);
                    case DashboardDocumentTypes.ProjectData:
                        return getGenericDocumentsByContentType<T>(projectGuid,parentFolderID, "custompage/pdata%", loadData);
                    default:
                        throw new ArgumentOutOfRangeException("objectType", String.Format("Invalid value for parameter customPageType: '{0}'", customPageType.ToString()));
                }
            }
            catch (Exception x)
            {
                Log.LogEntry((int)LogEvent.ExceptionCatched, x.ToString(), LogCategories.Application, TraceEventType.Error);
                throw;
            }
        }
        #endregion

        #region Generic document by content type.

        /// <summary>
        /// Chooses between two stored procedures. A null parentFolderID runs the project-wide
        /// content type query. Any other value runs the folder query. contentTypeQuery is a LIKE
        /// pattern whose % suffix matches any rest of the content type.
        /// </summary>
        private T[] getGenericDocumentsByContentType<T>(Guid projectGuid, Guid? parentFolderID, string contentTypeQuery, bool loadData) where T : StoredDocument
        {
            try
            {
                if (AppContext != null)
                {
                    initDatabase();

                    if (parentFolderID == null)
                    {
                        using (DbCommand cmd = db.GetStoredProcCommand("project_Documents_GetByProjectIDAndContentType"))
                        {
                            db.AddInParameter(cmd, "ProjectID", DbType.Guid, projectGuid);
                            db.AddInParameter(cmd, "LoadData", DbType.Boolean, loadData);
                            db.AddInParameter(cmd, "ContentTypeQuery", DbType.String, contentTypeQuery);
                            return readGenericDocuments<T>(db, cmd, loadData);
                        }
                    }
                    else
                    {
                        using (DbCommand cmd = db.GetStoredProcCommand("project_Documents_GetByFolder"))
                        {
                            db.AddInParameter(cmd, "ProjectID", DbType.Guid, projectGuid);
                            db.AddInParameter(cmd, "LoadData", DbType.Boolean, loadData);
                            db.AddInParameter(cmd, "ContentTypeQuery", DbType.String, contentTypeQuery);
                            // Guid.Empty is sent as a database null, for example when the caller
                            // asks for items without a parent folder, rather than being sent as a
                            // guid value.
                            Guid? folderID = parentFolderID == Guid.Empty ? null : parentFolderID;
                            db.AddInParameter(cmd, "ParentFolderID", DbType.Guid, folderID);

                            return readGenericDocuments<T>(db, cmd, loadData);
                        }
                    }
                }
                else
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
            }
            catch (Exception x)
            {
                Log.LogEntry((int)LogEvent.ExceptionCatched, x.ToString(), LogCategories.Application, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Get the dashboard project data described by the project guid and its name.
        /// </summary>
        /// <param name="projectGuid"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public DashboardProjectData GetVe5DashboardProjectData(Guid projectGuid, string name)
        {
            // The first query lists folder items without data only to find the first exact,
            // case-sensitive Name match.
            var folderItem = getGenericVe5DashboardFolderItems<ProjectFolderItems>(DashboardDocumentTypes.ProjectData, projectGuid, null, false).FirstOrDefault(d => d.Name == name);
            if (folderItem != null)
            {
                // The wrapper supplies the Guid used to reload the item with its content. The
                // returned object is built from the reloaded item, not from folderItem.
                var res = new DashboardProjectData(folderItem);
                if (res != null)
                    return new DashboardProjectData(getGenericProjectFolderItem<ProjectFolderItems>(res.Guid, true));
            }
            return null;
        }

        /// <summary>
        /// Get a dashboard page for the given guid.
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="loadContent"></param>
        /// <returns></returns>
        public DashboardPage GetVe5DashboardPage(Guid guid, bool loadContent)
        {
           // Reads from project_FolderItems, not project_Documents.
           var folderItem = getGenericProjectFolderItem<ProjectFolderItems>(guid, loadContent);
            if (folderItem == null)
            {
                return null;
            }
            // The conversion uses the current UserName.
            return DashboardPage.CreateFromProjectFolderItem(folderItem, UserName);
           
        }
        /// <summary>
        /// Returns an array of dashboard pages for the project id and the parent folder id
        /// </summary>
        /// <param name="projectGuid"></param>
        /// <param name="parentFolderID"></param>
        /// <param name="loadData"></param>
        /// <returns></returns>
        public DashboardPage[] GetVe5DashboardPages(Guid projectGuid, Guid? parentFolderID, bool loadData)
        {
            // A null parentFolderID lists the whole project, while Guid.Empty lists only root
            // items. The order from the query helper is kept, with page items before zippage
            // items.
            var vePages = getGenericVe5DashboardFolderItems<ProjectFolderItems>(DashboardDocumentTypes.ZIP, projectGuid, parentFolderID, loadData);

            //convert VE5 Project Folder Item objects into VE4 dashboard pages
            var pages = new List<DashboardPage>();

            foreach (ProjectFolderItems item in vePages)
            {
                // Each folder item becomes a DashboardPage built for the current UserName.
                pages.Add(DashboardPage.CreateFromProjectFolderItem(item, UserName));
            }
          
            return pages.ToArray();
        }

        #region Project Folder Items
        /// <summary>
        /// Get the Project folder items for different Visual Energy 5 content types including custompage/page, custompage/zippage, custompage/pic and custompage/pdata
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="customPageType"></param>
        /// <param name="projectGuid"></param>
        /// <param name="parentFolderID"></param>
        /// <param name="loadData"></param>
        /// <returns></returns>
        private T[] getGenericVe5DashboardFolderItems<T>(DashboardDocumentTypes customPageType, Guid projectGuid, Guid? parentFolderID, bool loadData) where T: ProjectFolderItems
        {
            try
            {
                switch (customPageType)
                {
                    case DashboardDocumentTypes.ZIP:
                        var zipPages = new List<T>(getGenericProjectFolderItemsByContentType<T>(projectGuid, parentFolderID, "custompage/page%", loadData));
                        zipPages.AddRange(getGenericProjectFolderItemsByContentType<T>(projectGuid, parentFolderID, "custompage/zippage%", loadData));
                        return zipPages.ToArray();
                    case DashboardDocumentTypes.Picture:
                        return getGenericProjectFolderItemsByContentType<T>(projectGuid, parentFolderID, "custompage/pic%", loadData);
                    case DashboardDocumentTypes.ProjectData:
                        return getGenericProjectFolderItemsByContentType<T>(projectGuid, parentFolderID, "custompage/pdata%", loadData);
                    default:
                        throw new ArgumentOutOfRangeException("objectType", String.Format("Invalid value for parameter customPageType: '{0}'", customPageType.ToString()));
                }
            }
            catch (Exception x)
            {
                Log.LogEntry((int)LogEvent.ExceptionCatched, x.ToString(), LogCategories.Application, TraceEventType.Error);
                throw;
            }
        }
        /// <summary>
        /// Returns Project Folder Items based on the folder id (parent) and the file name (filename).
        /// </summary>
        /// <param name="Id"></param>
        /// <param name="filename"></param>
        /// <returns></returns>
        public List<ProjectFolderItems> GetProjectFolderItemsByFolderIdAndFileName(Guid Id, string filename)
        {
            try
            {
                // A user-facing * wildcard becomes the SQL LIKE wildcard; for example,
                // "report*.zip" becomes "report%.zip". Other LIKE characters such as _ pass
                // through and also act as wildcards. A null filename throws here, and that
                // exception is logged and rethrown.
                filename = filename.Replace('*', '%');
                var arrayItems = new List<ProjectFolderItems>();

                if (AppContext != null)
                {
                    initDatabase();

                    // The match uses =, so rows whose ParentFolderID is null can never be
                    // returned. Root items are not reachable through this method.
                    using (DbCommand cmd = db.GetSqlStringCommand("SELECT * FROM project_FolderItems WHERE ParentFolderID=@folderId AND filename like @fileName"))
                    {
                        db.AddInParameter(cmd, "folderId", DbType.Guid, Id);
                        db.AddInParameter(cmd, "fileName", DbType.String, filename);
                        using (IDataReader dr = ExecuteReader(db, cmd))
                        {
                            while (dr.Read())
                            {
                                try
                                {
                                    // Data is always loaded here, whatever the caller needs.
                                    var folderItem = readGenericProjectFolderItem<ProjectFolderItems>(dr, true);
                                    arrayItems.Add(folderItem);
                                }
                                catch (Exception) { throw; }
                            }
                        }
                    }
                    // When nothing matches, the list is empty rather than null.
                    return arrayItems;
                }
                else
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
            }
            catch (Exception x)
            {
                Log.LogEntry((int)LogEvent.ExceptionCatched, x.ToString(), LogCategories.Application, TraceEventType.Error);
                throw;
            }
        }
        /// <summary>
        /// Returns Generic Project Folder Items based on the project id, parent folder id (folderGuid) and content type query.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="projectGuid"></param>
        /// <param name="parentFolderID"></param>
        /// <param name="contentTypeQuery"></param>
        /// <param name="loadData"></param>
        /// <returns></returns>
        private T[] getGenericProjectFolderItemsByContentType<T>(Guid projectGuid, Guid? parentFolderID, string contentTypeQuery, bool loadData) where T : ProjectFolderItems
        {
            try
            {
                if (AppContext != null)
                {
                    initDatabase();

                    // A null parentFolderID means every folder in the project. The folder query
                    // also matches a database null; when Guid.Empty is passed it turns into null
                    // and that query returns the items at the root.
                    if (parentFolderID == null)
                    {
                        // The query always returns every column. loadData only reaches the reader,
                        // which decides how much to map.
                        using (DbCommand cmd = db.GetSqlStringCommand("SELECT * FROM [project_FolderItems] WHERE [ProjectID] = @ProjectID AND  [ContentType] like @ContentTypeQuery"))
                        {
                            db.AddInParameter(cmd, "ProjectID", DbType.Guid, projectGuid);
                            db.AddInParameter(cmd, "ContentTypeQuery", DbType.String, contentTypeQuery);
                            return readGenericProjectFolderItems<T>(db, cmd, loadData);
                        }
                    }
                    else
                    {
                        // SQL = never matches NULL, so the IS NULL pair is what lets a null
                        // parameter select root rows.
                        using (DbCommand cmd = db.GetSqlStringCommand("SELECT * FROM [project_FolderItems] WHERE [ProjectID] = @ProjectID AND  [ContentType] like @ContentTypeQuery AND ([ParentFolderID] = @ParentFolderID OR ([ParentFolderID] IS NULL AND @ParentFolderID IS NULL))"))
                        {
                            db.AddInParameter(cmd, "ProjectID", DbType.Guid, projectGuid);
                            db.AddInParameter(cmd, "ContentTypeQuery", DbType.String, contentTypeQuery);
                            if (parentFolderID == null || parentFolderID == Guid.Empty)
                            {
                                db.AddInParameter(cmd, "ParentFolderID", DbType.Guid, null);
                            }
                            else
                                db.AddInParameter(cmd, "ParentFolderID", DbType.Guid, parentFolderID);

                            return readGenericProjectFolderItems<T>(db, cmd, loadData);
                        }
                    }
                }
                else
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
            }
            catch (Exception x)
            {
                Log.LogEntry((int)LogEvent.ExceptionCatched, x.ToString(), LogCategories.Application, TraceEventType.Error);
                throw;
            }
        }
        /// <summary>
        /// Used to save a project folder item as a custom page (for dashboards) or other document folder item (e.g. jpg).
        /// </summary>
        /// <param name="folderItem"></param>
        /// <returns></returns>
        public bool UpdateProjectFolderItem(ProjectFolderItems folderItem)
        {
            try
            {
                if (AppContext != null)
                {
                    initDatabase();
                    using (DbCommand cmd = db.GetStoredProcCommand("project_FolderItems_Update"))
                    {
                        // When Id is Guid.Empty a new guid is generated, but only the procedure
                        // receives it; folderItem.Id itself is not changed.
                        db.AddInParameter(cmd, "ID", DbType.Guid, Guid.Empty.Equals(folderItem.Id) ? Guid.NewGuid() : folderItem.Id);
                        db.AddInParameter(cmd, "Name", DbType.String, folderItem.Name);
                        // When FileName is null, empty or the literal text "null", the name is
                        // derived from Name instead. Each invalid file name character is replaced
                        // with an underscore; for example, "Sales/Q1" splits at '/' into "Sales"
                        // and "Q1" and is joined back as "Sales_Q1". The invalid character set
                        // comes from Path.GetInvalidFileNameChars, so it depends on the platform.
                        // A null Name then throws.
                        if (folderItem.FileName == null || folderItem.FileName == "null" || folderItem.FileName == "")
                        {
                            db.AddInParameter(cmd, "FileName", DbType.String, string.Join("_", folderItem.Name.Split(Path.GetInvalidFileNameChars())));
                        }
                        else
                        {
                            db.AddInParameter(cmd, "FileName", DbType.String, string.Join("_",folderItem.FileName.Split(Path.GetInvalidFileNameChars())));
                        }
                        // Description falls back to an empty string when null.
                        db.AddInParameter(cmd, "Description", DbType.String, folderItem.Description != null ? folderItem.Description : "");
                        db.AddInParameter(cmd, "Data", DbType.Binary, folderItem.Data);
                        db.AddInParameter(cmd, "Text", DbType.String, folderItem.Text);
                        // Size is taken from Data.Length, so Data must not be null; if it is, the
                        // exception is logged and rethrown.
                        db.AddInParameter(cmd, "Size", DbType.Int32, folderItem.Data.Length);
                        db.AddInParameter(cmd, "Owner", DbType.String, folderItem.Owner!=null?folderItem.Owner:"");
                        // ChangedBy falls back to "System" when it is null or empty, and Owner
                        // falls back to an empty string.
                        db.AddInParameter(cmd, "ChangedBy", DbType.String, (folderItem.ChangedBy != null && folderItem.ChangedBy != "") ? folderItem.ChangedBy : "System");
                        db.AddInParameter(cmd, "ProjectID", DbType.Guid, folderItem.ProjectId);
                        db.AddInParameter(cmd, "ContentType", DbType.String, folderItem.ContentType);
                        db.AddInParameter(cmd, "ParentFolderID", DbType.Guid, folderItem.ParentFolderId);

                        ExecuteNonQuery(db, cmd);
                    }
                    // Success is reported as true, while failures throw, unlike the info helpers,
                    // which return false.
                    return true;
                }
                else
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
            }
            catch (Exception x)
            {
                Log.LogEntry((int)LogEvent.ExceptionCatched, x.ToString(), LogCategories.Application, TraceEventType.Error);
                throw;
            }
        }
        /// <summary>
        /// Deletes the item from the project folder items
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool DeleteProjectFolderItemById(Guid id)
        {
            try
            {
                if (AppContext != null)
                {
                    initDatabase();

                    using (DbCommand cmd = db.GetStoredProcCommand("project_FolderItems_Delete"))
                    {
                        db.AddInParameter(cmd, "ID", DbType.Guid, id);

                        ExecuteNonQuery(db, cmd);
                    }
                    // The count of affected rows is not examined, so deleting an ID that does not
                    // exist still returns true.
                    return true;
                }
                else
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
            }
            catch (Exception x)
            {
                Log.LogEntry((int)LogEvent.ExceptionCatched, x.ToString(), LogCategories.Application, TraceEventType.Error);
                throw;
            }
        }
        #endregion
        #endregion 

        #region Project folder items

        /// <summary>
        /// Without a loadContent argument the item's content is loaded.
        /// </summary>
        public ProjectFolderItems GetProjectFolderItem(Guid guid, bool loadContent = true)
        {
            return getGenericProjectFolderItem<ProjectFolderItems>(guid, loadContent);
        }

        /// <summary>
        /// Lets callers pick the ProjectFolderItems subtype the reader should build.
        /// </summary>
        public T GetProjectFolderItem<T>(Guid guid, bool loadContent) where T:ProjectFolderItems
        {
            return getGenericProjectFolderItem<T>(guid, loadContent);
        }

        #endregion
    }
}

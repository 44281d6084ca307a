/*
 * Stores, reads and deletes stored documents and dashboard folders through named stored procedures
 * on the shared `db` handle. An update first resolves the chain of ancestors of the document's
 * target object with `GetInfo` or `GetMeteringPoint` and rewrites the item's hierarchy GUIDs. It
 * then adds one parameter per column, sending `Guid.Empty`, empty keys and missing values as NULL.
 * Reading goes through `readGenericDocument<T>`, which maps one data-reader row onto any
 * `StoredDocument` subtype; `readGenericDocuments` loops over rows, and a shared static
 * `readDashboardFolders` maps folder rows for both the root and the child queries. Every public
 * method except `DeleteStoredDocument(Guid)` requires a non-null `AppContext` and calls
 * `initDatabase` before touching `db`. Most failures are logged with event id 99 and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Reporting;
using Obveza.VisualEnergy4.Definitions.Logging;
using System.Linq;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    public partial class ProjectManager : ManagerBase, IEnergyMeterReadingDAL, ITariffDAL, IFileInfoDAL, ILoadProfileDAL, IExportSettingsDAL
    {
        #region IStoredDocuments-Members

        /// <summary>
        /// Returns true only after `project_Documents_Update` has run. Any exception, including the
        /// missing-user case, is logged and rethrown, so callers never see false from this method.
        /// </summary>
        public bool UpdateStoredDocument(StoredDocument item)
        {
            try
            {
                // Runs before the `AppContext` check, so anything it throws is caught and logged
                // by the outer catch like any other failure.
                validateObjectTypeForStoredDocument(item.TargetObjectType);

                //Update
                if (this.AppContext != null)
                {
                    // Must run before any use of `db` below and before the `GetInfo` lookups.
                    initDatabase();
                    // One local per hierarchy level; a level the switch does not resolve stays
                    // null and is later written to the item as `Guid.Empty`.
                    ObjectInfo project = null;
                    ObjectInfo location = null;
                    ObjectInfo distri = null;
                    ObjectInfo splant = null;
                    ObjectInfo ebene = null;
                    ObjectInfo shape = null;
                    MeteringPoint meter = null;
                    // Each case starts at the target and climbs the hierarchy through
                    // `ParentGuid`. For a `SymbolReference` that takes six lookups: shape, paint
                    // object reference, distributing plant, distribution plan, location, project.
                    // If a lookup returns null, the next `ParentGuid` access throws, and the outer
                    // catch logs and rethrows. An `ObjectType` with no case here falls through
                    // with every local still null.
                    switch (item.TargetObjectType)
                    {
                        case ObjectType.Project:
                            // Only the project level is resolved, from the `ProjectGuid` already
                            // on the item.
                            project = GetInfo(ObjectType.Project, item.ProjectGuid);
                            break;
                        case ObjectType.Location:
                            // The item's own `LocationGuid` selects the row, and that row's
                            // `ParentGuid` yields the project.
                            location = GetInfo(item.TargetObjectType, item.LocationGuid);
                            project = GetInfo(ObjectType.Project, location.ParentGuid);
                            break;
                        case ObjectType.DistributionPlan:
                            distri = GetInfo(item.TargetObjectType, item.DistributionPlanGuid);
                            location = GetInfo(ObjectType.Location, distri.ParentGuid);
                            project = GetInfo(ObjectType.Project, location.ParentGuid);
                            break;
                        case ObjectType.DistributingPlant:
                            splant = GetInfo(item.TargetObjectType, item.DistributingPlantGuid);
                            distri = GetInfo(ObjectType.DistributionPlan, splant.ParentGuid);
                            location = GetInfo(ObjectType.Location, distri.ParentGuid);
                            project = GetInfo(ObjectType.Project, location.ParentGuid);
                            break;
                        case ObjectType.PaintObjectReference:
                            ebene = GetInfo(item.TargetObjectType, item.PaintObjectReferenceGuid);
                            splant = GetInfo(ObjectType.DistributingPlant, ebene.ParentGuid);
                            distri = GetInfo(ObjectType.DistributionPlan, splant.ParentGuid);
                            location = GetInfo(ObjectType.Location, distri.ParentGuid);
                            project = GetInfo(ObjectType.Project, location.ParentGuid);
                            break;
                        case ObjectType.SymbolReference:
                            shape = GetInfo(item.TargetObjectType, item.SymbolReferenceGuid);
                            ebene = GetInfo(ObjectType.PaintObjectReference, shape.ParentGuid);
                            splant = GetInfo(ObjectType.DistributingPlant, ebene.ParentGuid);
                            distri = GetInfo(ObjectType.DistributionPlan, splant.ParentGuid);
                            location = GetInfo(ObjectType.Location, distri.ParentGuid);
                            project = GetInfo(ObjectType.Project, location.ParentGuid);
                            break;
                        case ObjectType.MeteringPoint:
                            // A metering point carries its ancestor IDs directly, so they are
                            // looked up without walking `ParentGuid`. No paint object or symbol
                            // level is resolved, so both become `Guid.Empty`.
                            meter = GetMeteringPoint(item.MeteringPointGuid);
                            splant = GetInfo(ObjectType.DistributingPlant, meter.DistributingPlantID);
                            distri = GetInfo(ObjectType.DistributionPlan, meter.DistributionPlanID);
                            location = GetInfo(ObjectType.Location, meter.LocationID);
                            project = GetInfo(ObjectType.Project, meter.ProjectID);
                            break;
                        case ObjectType.TemplateDocument:
                            //template ist unabhängig von einem project
                            break;
                    }

                    // Every hierarchy GUID on the item is overwritten from the resolved objects,
                    // except that a template, which has no project, keeps its ProjectGuid.
                    // Levels below the target become Guid.Empty. Example: a DistributionPlan
                    // target sets ProjectGuid, LocationGuid and DistributionPlanGuid, and leaves
                    // DistributingPlant, PaintObjectReference, SymbolReference and MeteringPoint
                    // empty.
                    item.ProjectGuid = project != null ? project.Guid : item.ProjectGuid;
                    item.LocationGuid = location != null ? location.Guid : Guid.Empty;
                    item.DistributionPlanGuid = distri != null ? distri.Guid : Guid.Empty;
                    item.DistributingPlantGuid = splant != null ? splant.Guid : Guid.Empty;
                    item.PaintObjectReferenceGuid = ebene != null ? ebene.Guid : Guid.Empty;
                    item.SymbolReferenceGuid = shape != null ? shape.Guid : Guid.Empty;
                    item.MeteringPointGuid = meter != null ? meter.Guid : Guid.Empty;

                    // The command is disposed by the using block. Parameters are bound by name, so
                    // their order here does not matter to the procedure.
                    using (DbCommand cmdStoredDoc = db.GetStoredProcCommand("project_Documents_Update"))
                    {
                        db.AddInParameter(cmdStoredDoc, "ID", DbType.Guid, item.Guid);
                        db.AddInParameter(cmdStoredDoc, "Name", DbType.String, item.Name);
                        db.AddInParameter(cmdStoredDoc, "FileName", DbType.String, item.FileName);
                        db.AddInParameter(cmdStoredDoc, "Description", DbType.String, item.Description);
                        db.AddInParameter(cmdStoredDoc, "WorkSpace", DbType.String, item.WorkSpace);
                        // If evaluating `item.Data` or adding the parameter throws, the exception
                        // is swallowed and Image is sent as NULL, so the update still runs.
                        try
                        {
                            db.AddInParameter(cmdStoredDoc, "Image", DbType.Binary, item.Data);
                        }
                        catch (Exception)
                        {
                            db.AddInParameter(cmdStoredDoc, "Image", DbType.Binary, null);
                        }

                        db.AddInParameter(cmdStoredDoc, "Owner", DbType.String, item.Owner);
                        db.AddInParameter(cmdStoredDoc, "ReadRule", DbType.String, item.ReadRule);
                        db.AddInParameter(cmdStoredDoc, "ChangedBy", DbType.String, item.ChangedBy);
                        db.AddInParameter(cmdStoredDoc, "ContentType", DbType.String, item.ContentType);
                        // Stored as the enum member name; `readGenericDocument` turns it back with
                        // a case-sensitive `Enum.Parse`.
                        db.AddInParameter(cmdStoredDoc, "TargetObjectType", DbType.String, item.TargetObjectType.ToString());
                        db.AddInParameter(cmdStoredDoc, "ProjectID", DbType.Guid, item.ProjectGuid); // Project ist required. Project cannot be empty guid.
                        // For each optional hierarchy level, `Guid.Empty` is sent as NULL. On
                        // reading, a NULL column leaves the matching property unassigned, so the
                        // value round-trips.
                        if (!item.LocationGuid.Equals(Guid.Empty))
                        {
                            db.AddInParameter(cmdStoredDoc, "LocationID", DbType.Guid, item.LocationGuid);
                        }
                        else
                        {
                            db.AddInParameter(cmdStoredDoc, "LocationID", DbType.Guid, null);
                        }
                        if (!item.DistributionPlanGuid.Equals(Guid.Empty))
                        {
                            db.AddInParameter(cmdStoredDoc, "DistributionPlanID", DbType.Guid, item.DistributionPlanGuid);
                        }
                        else
                        {
                            db.AddInParameter(cmdStoredDoc, "DistributionPlanID", DbType.Guid, null);
                        }
                        if (!item.DistributingPlantGuid.Equals(Guid.Empty))
                        {
                            db.AddInParameter(cmdStoredDoc, "DistributingPlantID", DbType.Guid, item.DistributingPlantGuid);
                        }
                        else
                        {
                            db.AddInParameter(cmdStoredDoc, "DistributingPlantID", DbType.Guid, null);
                        }
                        if (!item.MeteringPointGuid.Equals(Guid.Empty))
                        {
                            db.AddInParameter(cmdStoredDoc, "MeteringPointID", DbType.Guid, item.MeteringPointGuid);
                        }
                        else
                        {
                            db.AddInParameter(cmdStoredDoc, "MeteringPointID", DbType.Guid, null);
                        }

                        if (!item.PaintObjectReferenceGuid.Equals(Guid.Empty))
                        {
                            db.AddInParameter(cmdStoredDoc, "PaintObjectReferenceID", DbType.Guid, item.PaintObjectReferenceGuid);
                        }
                        else
                        {
                            db.AddInParameter(cmdStoredDoc, "PaintObjectReferenceID", DbType.Guid, null);
                        }

                        if (!item.SymbolReferenceGuid.Equals(Guid.Empty))
                        {
                            db.AddInParameter(cmdStoredDoc, "SymbolReferenceID", DbType.Guid, item.SymbolReferenceGuid);
                        }
                        else
                        {
                            db.AddInParameter(cmdStoredDoc, "SymbolReferenceID", DbType.Guid, null);
                        }

                        // A null key and an empty key are both stored as NULL, so the two cannot
                        // be told apart later.
                        if (!string.IsNullOrEmpty(item.Key))
                        {
                            db.AddInParameter(cmdStoredDoc, "Key", DbType.String, item.Key);
                        }
                        else
                        {
                            db.AddInParameter(cmdStoredDoc, "Key", DbType.String, null); ;
                        }

                        db.AddInParameter(cmdStoredDoc, "EditRule", DbType.String, item.EditRule);
                        // `Guid.Empty` means no parent folder and is stored as NULL.
                        if (item.ParentFolderID == Guid.Empty)
                        {
                            db.AddInParameter(cmdStoredDoc, "ParentFolderID", DbType.Guid, null);
                        }
                        else
                        {
                            db.AddInParameter(cmdStoredDoc, "ParentFolderID", DbType.Guid, item.ParentFolderID);
                        }

                        // Preview image
                        try
                        {
                            // Same fallback as Image: any exception while adding the preview sends
                            // NULL instead.
                            db.AddInParameter(cmdStoredDoc, "PreviewImage", DbType.Binary, item.PreviewImage);
                        }
                        catch (Exception)
                        {
                            db.AddInParameter(cmdStoredDoc, "PreviewImage", DbType.Binary, null);
                        }

                        // `PreviewImageProcessed` is a nullable `DateTime`; only a value that is
                        // present is passed, otherwise NULL.
                        if (item.PreviewImageProcessed != null)
                        {
                            db.AddInParameter(cmdStoredDoc, "PreviewImageProcessed", DbType.DateTime, item.PreviewImageProcessed.Value);
                        }
                        else
                        {
                            db.AddInParameter(cmdStoredDoc, "PreviewImageProcessed", DbType.DateTime, null);
                        }


                        //execute
                        ExecuteNonQuery(db, cmdStoredDoc);
                    }

                    // Reached only after `ExecuteNonQuery` returned without throwing.
                    return true;

                }
                else
                {
                    // Thrown inside the try, so the missing-user case is also logged by the catch
                    // below before it reaches the caller.
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }

            }
            catch (Exception exception)
            {
                // Logs the full exception text, including the stack trace, under the combined
                // Application and SQLServer categories. The bare `throw` rethrows the original
                // exception with its stack intact.
                Log.LogEntry(99, exception.ToString(), (Obveza.VisualEnergy4.Definitions.Logging.LogCategories)(LogCategories.Application | LogCategories.SQLServer), System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Unlike the key overload, this does not check `AppContext`. It reports any failure,
        /// including database errors, by returning false without logging instead of throwing.
        /// </summary>
        public bool DeleteStoredDocument(Guid guid)
        {
            try
            {
                initDatabase();
                // A local alias of the `db` field, which `initDatabase` has just prepared.
                Database db = this.db;
                using (DbCommand cmdDel = db.GetStoredProcCommand("project_Documents_Delete"))
                {
                    db.AddInParameter(cmdDel, "ID", DbType.Guid, guid);
                    ExecuteNonQuery(db, cmdDel);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Typed shortcut over `readGenericDocuments` for plain `StoredDocument` rows.
        /// </summary>
        private static StoredDocument[] readStoredDocuments(Database db, DbCommand selectCommand, bool loadData)
        {
            return readGenericDocuments<StoredDocument>(db, selectCommand, loadData);
        }

        /// <summary>
        /// Executes the select and maps every row through `readGenericDocument&lt;T&gt;`. A row
        /// that fails to map aborts the whole read, because the inner catch only rethrows; the
        /// outer catch logs and rethrows. A query that returns no rows gives an empty array.
        /// </summary>
        private static T[] readGenericDocuments<T>(Database db, DbCommand selectCommand, bool loadData) where T : StoredDocument
        {
            try
            {
                List<T> documents = new List<T>();

                // The using block closes the reader even when a row mapping throws.
                using (IDataReader dataReader = ExecuteReader(db, selectCommand))
                {
                    while (dataReader.Read())
                    {
                        try
                        {
                            T doc = readGenericDocument<T>(dataReader, loadData);
                            documents.Add(doc);
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                    }
                }

                return documents.ToArray();

            }
            catch (Exception exception)
            {
                Log.LogEntry(99, exception.ToString(), (Obveza.VisualEnergy4.Definitions.Logging.LogCategories)(LogCategories.Application | LogCategories.SQLServer), System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Typed shortcut for a single `StoredDocument` row, used by `GetStoredDocument`.
        /// </summary>
        private static StoredDocument readStoredDocument(IDataReader dataReader, bool loadData)
        {
            return readGenericDocument<StoredDocument>(dataReader, loadData);
        }

        /// <summary>
        /// Maps a dashboard page with the same column layout as a stored document.
        /// </summary>
        private static DashboardPage readDashboardPage(IDataReader dataReader, bool loadData)
        {
            return readGenericDocument<DashboardPage>(dataReader, loadData);
        }

        /// <summary>
        /// Maps the current reader row onto a new `T`. ID, Created, Changed and ProjectID are cast
        /// directly, so a NULL in any of them throws `InvalidCastException`. Text columns read
        /// through `ToString` become an empty string when NULL, because `DBNull` converts to "".
        /// Other nullable columns are assigned only when not NULL.
        /// </summary>
        private static T readGenericDocument<T>(IDataReader dataReader, bool loadData) where T : StoredDocument
        {
            // Requires a public parameterless constructor on `T`; this is what lets
            // `DashboardPage` reuse the same mapping.
            T doc = Activator.CreateInstance<T>();

            doc.Guid = (Guid)dataReader["ID"];
            doc.Name = dataReader["Name"].ToString();
            doc.FileName = dataReader["FileName"].ToString();
            doc.Description = dataReader["Description"].ToString();
            // Parsed ignoring case; a name that matches no `WorkSpaces` member throws
            // `ArgumentException`.
            doc.WorkSpace = (WorkSpaces)Enum.Parse(typeof(WorkSpaces), dataReader["WorkSpace"].ToString(), true);
            // The Image blob is read only when `loadData` is true; otherwise `Data` stays
            // unassigned. A failing cast is logged with its message only, `Data` stays unset, and
            // the row is still returned.
            if (loadData && !dataReader.IsDBNull(dataReader.GetOrdinal("Image")))
            {
                try
                {
                    doc.Data = (byte[])dataReader["Image"];
                }
                catch (Exception exception)
                {
                    Log.LogEntry(99, exception.Message, (Obveza.VisualEnergy4.Definitions.Logging.LogCategories)LogCategories.SQLServer, System.Diagnostics.TraceEventType.Error);
                }
            }
            // Owner and ReadRule keep the defaults of `T` when the column is NULL.
            if (!dataReader.IsDBNull(dataReader.GetOrdinal("Owner")))
            {
                doc.Owner = dataReader["Owner"].ToString();
            }
            if (!dataReader.IsDBNull(dataReader.GetOrdinal("ReadRule")))
            {
                doc.ReadRule = dataReader["ReadRule"].ToString();
            }
            doc.Created = (DateTime)dataReader["Created"];
            doc.Changed = (DateTime)dataReader["Changed"];
            doc.ChangedBy = dataReader["ChangedBy"].ToString();
            doc.ContentType = dataReader["ContentType"].ToString();
            // Case-sensitive parse, unlike WorkSpace above, so the stored text must match the
            // member name exactly.
            doc.TargetObjectType = (ObjectType)Enum.Parse(typeof(ObjectType), dataReader["TargetObjectType"].ToString());
            // Project ID is required
            doc.ProjectGuid = (Guid)dataReader["ProjectID"];
            // ParentFolderID is the only column guarded with `HasColumn`, so result sets without
            // it still map. The other optional columns are looked up with `GetOrdinal`, which
            // throws if the column is absent.
            if (dataReader.HasColumn("ParentFolderID") && !dataReader.IsDBNull(dataReader.GetOrdinal("ParentFolderID")))
            {
                doc.ParentFolderID = (Guid)dataReader["ParentFolderID"];
            }
            if (!dataReader.IsDBNull(dataReader.GetOrdinal("LocationID")))
            {
                doc.LocationGuid = (Guid)dataReader["LocationID"];
            }
            if (!dataReader.IsDBNull(dataReader.GetOrdinal("DistributionPlanID")))
            {
                doc.DistributionPlanGuid = (Guid)dataReader["DistributionPlanID"];
            }
            if (!dataReader.IsDBNull(dataReader.GetOrdinal("DistributingPlantID")))
            {
                doc.DistributingPlantGuid = (Guid)dataReader["DistributingPlantID"];
            }
            if (!dataReader.IsDBNull(dataReader.GetOrdinal("MeteringPointID")))
            {
                doc.MeteringPointGuid = (Guid)dataReader["MeteringPointID"];
            }
            if (!dataReader.IsDBNull(dataReader.GetOrdinal("PaintObjectReferenceID")))
            {
                doc.PaintObjectReferenceGuid = (Guid)dataReader["PaintObjectReferenceID"];
            }
            if (!dataReader.IsDBNull(dataReader.GetOrdinal("SymbolReferenceID")))
            {
                doc.SymbolReferenceGuid = (Guid)dataReader["SymbolReferenceID"];
            }
            // Key and EditRule stay at their defaults when NULL. An empty key was written as NULL
            // by the update, so it also reads back unassigned.
            if (!dataReader.IsDBNull(dataReader.GetOrdinal("Key")))
            {
                doc.Key = dataReader["Key"].ToString();
            }
            if (!dataReader.IsDBNull(dataReader.GetOrdinal("EditRule")))
            {
                doc.EditRule = dataReader["EditRule"].ToString();
            }

            // The preview image is read whether or not `loadData` is set, unlike the main Image
            // blob.
            if (!dataReader.IsDBNull(dataReader.GetOrdinal("PreviewImage")))
            {
                doc.PreviewImage = (byte[])dataReader["PreviewImage"];
            }
            if (!dataReader.IsDBNull(dataReader.GetOrdinal("PreviewImageProcessed")))
            {
                doc.PreviewImageProcessed = (DateTime)dataReader["PreviewImageProcessed"];
            }

            return doc;
        }

        /// <summary>
        ///Get special stored document. Use key filed for this.
        /// </summary>
        /// <param name="key">Special key</param>
        /// <returns>One special stored document are returned if found.</returns>
        public StoredDocument GetStoredDocument(string key)
        {
            try
            {
                // Without an authenticated context a `SecurityException` is thrown. The catch
                // below rethrows it unlogged.
                if (this.AppContext != null)
                {
                    initDatabase();
                    using (DbCommand selectCommand = db.GetStoredProcCommand("project_Documents_GetByKey"))
                    {
                        db.AddInParameter(selectCommand, "Key", DbType.String, key);

                        // When no row matches the key, this freshly constructed empty document is
                        // returned rather than null. Callers must tell a miss from a hit by its
                        // contents.
                        StoredDocument doc = new StoredDocument();
                        using (IDataReader dataReader = ExecuteReader(db, selectCommand))
                        {
                            // Only the first row is mapped; any further rows with the same key are
                            // ignored.
                            if (dataReader.Read())
                            {
                                // `loadData` is true, so the Image blob is included.
                                doc = readStoredDocument(dataReader, true);
                            }
                        }
                        return doc;
                    }
                }
                else
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }
            }
            catch (Exception)
            {
                // Rethrows without logging, unlike the update and dashboard methods.
                throw;
            }
        }

        /// <summary>
        /// Returns true once `project_Documents_DeleteByKey` has executed. The procedure's effect
        /// is not inspected, so true is also returned when no row has that key.
        /// </summary>
        public bool DeleteStoredDocument(string key)
        {
            try
            {
                if (this.AppContext != null)
                {
                    initDatabase();
                    using (DbCommand cmdDel = db.GetStoredProcCommand("project_Documents_DeleteByKey"))
                    {
                        db.AddInParameter(cmdDel, "Key", DbType.String, key);
                        ExecuteNonQuery(db, cmdDel);

                        return true;
                    }
                }
                else
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region Dashboard Methods
        /// <summary>
        /// Returns the top-level folders under one parent object, limited to folders whose child
        /// type is `ObjectType.Report`.
        /// </summary>
        public DashboardFolder[] GetDashboardRootFolders(Guid parentObjectGuid)
        {
            try
            {
                // Starts as an empty array, which is returned unchanged only when the query yields
                // no rows.
                var folders = new DashboardFolder[] { };
                if (this.AppContext != null)
                {
                    initDatabase();
                    using (DbCommand cmdSelect = db.GetStoredProcCommand("project_CustomFolders_GetRootFolders"))
                    {
                        db.AddInParameter(cmdSelect, "ParentObjectGuid", DbType.Guid, parentObjectGuid);
                        db.AddInParameter(cmdSelect, "ChildObjectType", DbType.String, ObjectType.Report.ToString());
                        folders = readDashboardFolders(db, cmdSelect);
                    }
                }
                else
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }
                return folders;
            }
            catch (Exception exception)
            {
                Log.LogEntry(99, exception.ToString(), Obveza.VisualEnergy4.Definitions.Logging.LogCategories.Application | Obveza.VisualEnergy4.Definitions.Logging.LogCategories.SQLServer, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Maps folder rows for both the root and the child queries. As in `readGenericDocuments`,
        /// one bad row aborts the whole read, and the failure is logged and rethrown.
        /// </summary>
        private static DashboardFolder[] readDashboardFolders(Database db, DbCommand selectCommand)
        {
            try
            {
                var folders = new List<DashboardFolder>();

                using (IDataReader dataReader = ExecuteReader(db, selectCommand))
                {
                    while (dataReader.Read())
                    {
                        try
                        {
                            var folder = new DashboardFolder();
                            folder.Guid = (Guid)dataReader["ID"];
                            folder.Name = dataReader["Name"].ToString();
                            // A NULL parent folder becomes `Guid.Empty`, the same convention
                            // `UpdateDashboardFolder` turns back into NULL.
                            if (!dataReader.IsDBNull(dataReader.GetOrdinal("ParentFolderGuid")))
                            {
                                folder.ParentFolderGuid = (Guid)dataReader["ParentFolderGuid"];
                            }
                            else
                            {
                                folder.ParentFolderGuid = Guid.Empty;
                            }
                            // Case-sensitive parse; text that names no `ObjectType` throws and
                            // aborts the read.
                            folder.ParentObjectType = (ObjectType)Enum.Parse(typeof(ObjectType), dataReader["ParentObjectType"].ToString());
                            folder.ParentObjectGuid = (Guid)dataReader["ParentObjectGuid"];
                            folder.ChildObjectType = (ObjectType)Enum.Parse(typeof(ObjectType), dataReader["ChildObjectType"].ToString());
                            folder.ImageName = dataReader["ImageName"].ToString();
                            folder.DateChanged = (DateTime)dataReader["Changed"];
                            folder.DateCreated = (DateTime)dataReader["Created"];
                            folder.ChangedBy = dataReader["ChangedBy"].ToString();

                            folders.Add(folder);
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                    }
                }

                return folders.ToArray();

            }
            catch (Exception exception)
            {
                Log.LogEntry(99, exception.ToString(), Obveza.VisualEnergy4.Definitions.Logging.LogCategories.Application | Obveza.VisualEnergy4.Definitions.Logging.LogCategories.SQLServer, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Delegates to the internal overload. A failure there is logged there and then logged
        /// again here before being rethrown.
        /// </summary>
        public DashboardFolder[] GetDashboardChildFolders(Guid parentFolderguid)
        {
            try
            {
                var folders = this.readDashboardFolders(parentFolderguid);

                return folders;
            }
            catch (Exception exception)
            {
                Log.LogEntry(99, exception.ToString(), Obveza.VisualEnergy4.Definitions.Logging.LogCategories.Application | Obveza.VisualEnergy4.Definitions.Logging.LogCategories.SQLServer, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Instance overload keyed by parent folder; it does the `AppContext` and database checks,
        /// then reuses the static row mapper.
        /// </summary>
        internal DashboardFolder[] readDashboardFolders(Guid parentFolderguid)
        {
            try
            {
                var folders = new DashboardFolder[] { };
                if (this.AppContext != null)
                {
                    initDatabase();
                    using (DbCommand cmdSelect = db.GetStoredProcCommand("project_CustomFolders_GetChilds"))
                    {
                        db.AddInParameter(cmdSelect, "ParentFolderGuid", DbType.Guid, parentFolderguid);
                        folders = readDashboardFolders(db, cmdSelect);
                    }
                }
                else
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }
                return folders;
            }
            catch (Exception exception)
            {
                Log.LogEntry(99, exception.ToString(), Obveza.VisualEnergy4.Definitions.Logging.LogCategories.Application | Obveza.VisualEnergy4.Definitions.Logging.LogCategories.SQLServer, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// The null check sits outside the try, so an `ArgumentNullException` reaches the caller
        /// without being logged.
        /// </summary>
        public bool UpdateDashboardFolder(DashboardFolder folder)
        {
            if (folder == null)
            {
                throw new ArgumentNullException(nameof(folder));
            }

            try
            {
                if (this.AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();
                using (DbCommand cmdUpdate = db.GetStoredProcCommand("project_CustomFolders_Update"))
                {
                    db.AddInParameter(cmdUpdate, "ID", DbType.Guid, folder.Guid);
                    db.AddInParameter(cmdUpdate, "Name", DbType.String, folder.Name);
                    // `Guid.Empty` is stored as NULL, matching how `readDashboardFolders` reads it
                    // back.
                    if (folder.ParentFolderGuid == Guid.Empty)
                    {
                        db.AddInParameter(cmdUpdate, "ParentFolderGuid", DbType.Guid, null);
                    }
                    else
                    {
                        db.AddInParameter(cmdUpdate, "ParentFolderGuid", DbType.Guid, folder.ParentFolderGuid);
                    }
                    db.AddInParameter(cmdUpdate, "ParentObjectType", DbType.String, folder.ParentObjectType.ToString());
                    db.AddInParameter(cmdUpdate, "ParentObjectGuid", DbType.Guid, folder.ParentObjectGuid);
                    db.AddInParameter(cmdUpdate, "ChildObjectType", DbType.String, folder.ChildObjectType.ToString());
                    db.AddInParameter(cmdUpdate, "ImageName", DbType.String, folder.ImageName);
                    // Row and Column are sent as 0 on every update, whatever the folder holds.
                    db.AddInParameter(cmdUpdate, "Row", DbType.Byte, 0);
                    db.AddInParameter(cmdUpdate, "Column", DbType.Byte, 0);
                    // The current user name comes from `AppContext` rather than from the folder's
                    // `ChangedBy` value.
                    db.AddInParameter(cmdUpdate, "UserName", DbType.String, this.AppContext.UserName);

                    ExecuteNonQuery(db, cmdUpdate);
                }


                // Reached only after the update procedure ran without throwing; failures are
                // logged and rethrown rather than returned as false.
                return true;
            }
            catch (Exception exception)
            {
                Log.LogEntry(99, exception.ToString(), Obveza.VisualEnergy4.Definitions.Logging.LogCategories.Application | Obveza.VisualEnergy4.Definitions.Logging.LogCategories.SQLServer, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }
        #endregion
    }
}

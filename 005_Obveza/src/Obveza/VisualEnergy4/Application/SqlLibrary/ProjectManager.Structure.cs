/*
 * Reads the project structure (projects, locations, distribution plans, distributing plants and
 * their paint object references) through stored procedures and builds domain objects from each
 * result row. Most public readers call initDatabase and refuse to run without an AppContext,
 * throwing SecurityException in that case. Permission checks branch on AppContext.IsVe5User. One
 * path asks a PermissionsContext for a numeric permission level; the other builds a
 * SecuredLocation or SecuredDistributionPlan and reads MayRead. Single-object getters check
 * permission after reading their row, while GetProjects filters IDs with ReadSecuredProject and
 * re-reads each permitted project through GetProject. Paint object references need the SvgManager
 * symbol libraries to be populated first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Security;
using System.Collections.ObjectModel;
using Obveza.VisualEnergy4.Application.SqlLibrary.Properties;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Definitions.Svg;
using Microsoft.Practices.EnterpriseLibrary.Data;

using Obveza.Utility.Obis;
using Ve5.Web.Shared.Security;
using Obveza.VisualEnergy4.Definitions.Security.SecuredObjects;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    public partial class ProjectManager : ManagerBase, IEnergyMeterReadingDAL, ITariffDAL, IFileInfoDAL,
        ILoadProfileDAL, IExportSettingsDAL
    {
        /// <summary>
        /// Returns if permissions for location are satisfied for the current Application.AppUserContext
        /// </summary>
        public bool ReadSecuredLocation(Guid projectGuid, Guid locationGuid, Permissions permission = Permissions.Settings)
        {
            // Ve5 users are authorized by the level PermissionsContext returns for the named user
            // and the requested permission; all other users go through the SecuredLocation object.
            if (AppContext.IsVe5User)
            {
                //new Ve5 Security Context 
                PermissionsContext psc = new PermissionsContext();
                int lp = (int)psc.GetLocationPermission(AppContext.UserName, permission, projectGuid, locationGuid, PermissionsContext.AuthorizingObject.User );
                // The enum result is compared through its int value, so a level of 0 (or below)
                // returns false and any positive level such as 1 returns true.
                return lp > 0;
            }
            else
            {
                //old ve4 Security Context
                var securedLoc = new SecuredLocation(AppContext, projectGuid, locationGuid); // a new instance has to be created each time the ObjectOperations are changed!
                // For other users MayRead alone decides; when it is false, control falls through
                // to the final return false.
                if (securedLoc.MayRead)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns if permissions for distribution plan are satisfied for the current Application.AppUserContext
        /// </summary>
        public bool ReadSecuredDistributionPlan(Guid projectGuid, Guid locationGuid, Guid mediumGuid, Permissions permission = Permissions.Settings)
        {
            // The passed projectGuid is replaced by the location's ParentGuid, which is why
            // callers such as GetDistributionPlan can pass Guid.Empty. If no ObjectInfo exists for
            // the location, false is returned without consulting either security context.
            var locInfo = GetInfo(ObjectType.Location, locationGuid); // because we need the location's ObjectInfo's parentGuid!
            if (locInfo != null)
            {
                projectGuid = locInfo.ParentGuid;
                if (AppContext.IsVe5User)
                {
                    //new Ve5 Security Context 
                    PermissionsContext psc = new PermissionsContext();
                    // Unlike the location check, this asks for the medium level, identified by
                    // project, location and medium together.
                    int mp = (int)psc.GetMediumPermission(AppContext.UserName, permission, projectGuid, locationGuid, mediumGuid, PermissionsContext.AuthorizingObject.User);
                    return mp > 0;
                }
                else
                {                    
                    // The non-Ve5 path identifies the plan only by project and medium guid;
                    // locationGuid serves here just to find the project.
                    var securedPlan = new SecuredDistributionPlan(AppContext, projectGuid, mediumGuid); // a new instance has to be created each time the ObjectOperations are changed!
                    if (securedPlan.MayRead)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the plant object infos of all childs of the given parent
        /// </summary>
        public PlantObjectInfo[] GetPlantObjectInfos(Guid parentGuid)
        {
            // initDatabase runs before the try block, so an exception it raises skips the logging
            // catch below.
            initDatabase();
            try
            {
                if (AppContext == null)
                    throw new SecurityException(Resources.NoUserAuthenticated);
                // Lists the children of parentGuid that have the DistributingPlant object type;
                // the type is sent as the enum's name text.
                using (var cmd = db.GetStoredProcCommand("project_General_GetChildInfos"))
                {
                    db.AddInParameter(cmd, "parentID", DbType.Guid, parentGuid);
                    db.AddInParameter(cmd, "childObjectType", DbType.String, ObjectType.DistributingPlant.ToString());

                    List<PlantObjectInfo> plantObjects = new List<PlantObjectInfo>();
                    using (var reader = ExecuteReader(db, cmd))
                    {
                        while (reader.Read())
                        {
                            Guid guid = (Guid)reader["ID"];
                            string name = reader["Name"].ToString();
                            // ParentObjectType is parsed by name, so a stored value that is not an
                            // ObjectType member makes Enum.Parse throw, and the exception is
                            // logged and rethrown.
                            ObjectType parentOt = (ObjectType)Enum.Parse(typeof(ObjectType), reader["ParentObjectType"].ToString());
                            // A NULL ParentFolderID is represented as Guid.Empty rather than left
                            // unset.
                            Guid parentFolderId = Guid.Empty;
                            if (!reader.IsDBNull(reader.GetOrdinal("ParentFolderID")))
                                parentFolderId = (Guid)reader["ParentFolderID"];
                            // Object type and parent type are fixed to DistributingPlant and
                            // DistributionPlan, and the parent guid is the argument, not a column
                            // value.
                            PlantObjectInfo info = new PlantObjectInfo(ObjectType.DistributingPlant, name, guid, parentGuid, ObjectType.DistributionPlan, parentFolderId);
                            // Changed and Created are optional columns; NULL leaves the info's
                            // default dates in place.
                            if (!reader.IsDBNull(reader.GetOrdinal("Changed")))
                                info.DateChanged = (DateTime)reader["Changed"];
                            if (!reader.IsDBNull(reader.GetOrdinal("Created")))
                                info.DateCreated = (DateTime)reader["Created"];
                            plantObjects.Add(info);
                        }
                    }
                    return plantObjects.ToArray();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged with event id 99 under ProjectManagerError, and the bare throw
                // rethrows the original exception with its stack trace intact.
                Log.LogEntry(99, ex.ToString(), LogCategories.ProjectManagerError, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Convenience overload that reads ObjectType and Guid directly, so objectInfo must not be
        /// null.
        /// </summary>
        public ObisGroupA GetObisGroupA(ObjectInfo objectInfo)
        {
            return GetObisGroupA(objectInfo.ObjectType, objectInfo.Guid);
        }

        public ObisGroupA GetObisGroupA(ObjectType objectType, Guid guid)
        {
            initDatabase();
            try
            {
                if (AppContext == null)
                    throw new SecurityException(Resources.NoUserAuthenticated);
                // Only distributing plants and distribution plans have an ObisGroupA procedure;
                // any other type throws InvalidOperationException, which is logged and rethrown
                // like other errors.
                switch (objectType)
                {
                    case ObjectType.DistributingPlant:
                        using (var cmd = db.GetStoredProcCommand("project_DistributingPlants_GetObisGroupA"))
                        {
                            db.AddInParameter(cmd, "ID", DbType.Guid, guid);
                            // If the procedure returns no row, the enum's default (zero) value is
                            // returned instead of an error, so a missing object cannot be told
                            // apart from a stored zero value.
                            ObisGroupA obisA = default(ObisGroupA);
                            using (var reader = ExecuteReader(db, cmd))
                            {
                                if (reader.Read())
                                {
                                    // Enum.Parse accepts a member name or a numeric string here;
                                    // anything else throws.
                                    obisA = (ObisGroupA)Enum.Parse(typeof(ObisGroupA), reader["ObisGroupA"].ToString());
                                }
                            }
                            return obisA;
                        }
                    case ObjectType.DistributionPlan:
                        using (var cmd = db.GetStoredProcCommand("project_DistributionPlans_GetObisGroupA"))
                        {
                            db.AddInParameter(cmd, "ID", DbType.Guid, guid);
                            ObisGroupA obis = default(ObisGroupA);
                            using (var reader = ExecuteReader(db, cmd))
                            {
                                if (reader.Read())
                                {
                                    obis = (ObisGroupA)Enum.Parse(typeof(ObisGroupA), reader["ObisGroupA"].ToString());
                                }
                            }
                            return obis;
                        }
                    default:
                        throw new InvalidOperationException($"Für den Objekttypen '{objectType.ToString()}' kann keine ObisGroupA abgerufen werden!");
                }
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.ProjectManagerError, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Returns a project by guid and handles permissions
        /// </summary>
        public Project GetProject(Guid guid, bool getChilds)
        {
            try
            {
                initDatabase();
                if (AppContext == null)
                    throw new SecurityException(Resources.NoUserAuthenticated);
                // Permission is checked before the query runs, whereas GetLocation and
                // GetDistributionPlan check only after their row has been read.
                if (!ReadSecuredProject(guid, Permissions.Settings))
                    throw new SecurityException(Resources.NoPermission);

                using (var cmd = db.GetStoredProcCommand("project_Projects_Get"))
                {
                    db.AddInParameter(cmd, "ID", DbType.Guid, guid);
                    Project project = null;
                    using (var reader = ExecuteReader(db, cmd))
                    {
                        if (reader.Read())
                        {
                            project = getProject(reader);
                            // With getChilds, locations are attached through the Project-taking
                            // getLocations overload while this reader is still open.
                            if (getChilds)
                                    getLocations( project, true);
                        }
                    }
                    // Null when no row matches the guid.
                    return project;
                }
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.ProjectManagerError, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Helpermethod which creates a project from dataReader - without database call
        /// </summary>
        private Project getProject(IDataReader dataReader)
        {
            // Maps the reader's current row, so the caller must already have called Read. Columns
            // without an IsDBNull check (Changed, Created, WorkingDaysPerWeek, AssignedLicences,
            // EvaluationYears, Index, AssignedKpiLicences) are unboxed directly, so a NULL or a
            // differently typed column throws InvalidCastException.
            Project project = new Project();
            project.Guid = (Guid)dataReader["ID"];
            project.Name =  dataReader["Name"].ToString();
            if (!dataReader.IsDBNull(dataReader.GetOrdinal("UserName")))
                project.Officer = getUser(dataReader["UserName"].ToString());
            project.DateChanged = (DateTime)dataReader["Changed"];
            project.DateCreated = (DateTime)dataReader["Created"];
            project.Culture = dataReader["Culture"].ToString();
            if (!dataReader.IsDBNull(dataReader.GetOrdinal("CurrencyID")))
                project.CurrencyId = new Guid(dataReader["CurrencyID"].ToString());
            project.WorkingDaysPerWeek = (byte)dataReader["WorkingDaysPerWeek"];
            project.AssignedLicences = (int)dataReader["AssignedLicences"];
            // A NULL time zone falls back to the local time zone id of the machine running this
            // code, so TimeZone is always set after mapping.
            if (!dataReader.IsDBNull(dataReader.GetOrdinal("TimeZone")))
                project.TimeZone = dataReader["TimeZone"].ToString();
            else
                project.TimeZone = TimeZoneInfo.Local.Id;
            project.EvaluationYears = (byte)dataReader["EvaluationYears"];
            project.Index = (long)dataReader["Index"];
            project.AssignedKpiLicences = (int)dataReader["AssignedKpiLicences"];
            return project;
        }

        /// <summary>
        /// Returns a project by guid with its childs and handles permissions
        /// </summary>
        public Project GetProject(Guid guid)
        {
            return GetProject(guid, true);
        }

        /// <summary>
        /// Returns a distributing plant by guid
        /// </summary>
        public DistributingPlant GetDistributingPlant(Guid guid, bool getChilds)
        {
            try
            {
                initDatabase();
                if (AppContext == null)
                    throw new SecurityException(Resources.NoUserAuthenticated);
                // References are fetched before the plant's own query so they can be handed to
                // getDistributingPlant; without getChilds, an empty array is passed instead.
                var refs = getChilds ? GetPaintObjectReferences(guid, true) : new PaintObjectReference[] { };
                using (var cmd = db.GetStoredProcCommand("project_DistributingPlants_Get"))
                {
                    db.AddInParameter(cmd, "ID", DbType.Guid, guid);
                    DistributingPlant distributingPlant = null;
                    using (var reader = ExecuteReader(db, cmd))
                    {
                        if (reader.Read())
                            distributingPlant = getDistributingPlant(reader, getChilds, refs);
                    }
                    return distributingPlant;
                }
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.ProjectManagerError, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Returns a media distribution of medium and handles permissions
        /// </summary>
        public DistributionPlan GetDistributionPlan(Guid guid, bool getChilds)
        {
            try
            {
                initDatabase();
                if (AppContext == null)
                    throw new SecurityException(Resources.NoUserAuthenticated);
                using (var cmd = db.GetStoredProcCommand("project_DistributionPlans_Get"))
                {
                    db.AddInParameter(cmd, "ID", DbType.Guid, guid);
                    DistributionPlan plan = null;
                    using (var reader = ExecuteReader(db, cmd))
                    {
                        if (reader.Read())
                        {
                            // The permission check needs the plan's location, which is the
                            // ParentGuid of the plan's ObjectInfo; the project guid is passed as
                            // Guid.Empty because ReadSecuredDistributionPlan derives it from that
                            // location.
                            var planInfo = GetInfo(ObjectType.DistributionPlan, guid); // because we need the plan's ObjectInfo's parentGuid!
                            var locInfo = GetInfo(ObjectType.Location, planInfo.ParentGuid);
                            // Because the check follows Read, a missing plan returns null without
                            // any permission check, while a plan that exists but is denied throws
                            // SecurityException.
                            if (!ReadSecuredDistributionPlan(Guid.Empty, planInfo.ParentGuid, guid, Permissions.Settings))
                                throw new SecurityException(Resources.NoPermission);
                            plan = getDistributionPlan(reader, getChilds);
                        }
                    }
                    return plan;
                }
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.ProjectManagerError, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Returns a media distribution of medium with its childs and handles permissions
        /// </summary>
        public DistributionPlan GetDistributionPlan(Guid guid)
        {
            return GetDistributionPlan(guid, true);
        }

        /// <summary>
        /// Returns a location by guid and handles permissions
        /// </summary>
        public Location GetLocation(Guid guid, bool getChilds)
        {
            try
            {
                initDatabase();
                if (AppContext == null)
                    throw new SecurityException(Resources.NoUserAuthenticated);
                using (var cmd = db.GetStoredProcCommand("project_Locations_Get"))
                {
                    db.AddInParameter(cmd, "ID", DbType.Guid, guid);
                    Location location = null;
                    using (var reader = ExecuteReader(db, cmd))
                    {
                        if (reader.Read())
                        {
                            // The location row carries its own ProjectID, which the permission
                            // check uses. As with plans, a missing row yields null without a
                            // check.
                            Guid projectId = (Guid) reader["ProjectID"];
                            if (!ReadSecuredLocation(projectId, guid, Permissions.Settings))
                                throw new SecurityException(Resources.NoPermission);
                            location = getLocation(reader, getChilds);
                        }
                    }
                    return location;
                }
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.ProjectManagerError, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Returns a location by guid with its childs and handles permissions
        /// </summary>
        public Location GetLocation(Guid guid)
        {
            return GetLocation(guid, true);
        }

        /// <summary>
        /// Returns only the projects the current user may read with Permissions.Settings, wrapped
        /// read-only.
        /// </summary>
        public ReadOnlyCollection<Project> GetProjects(bool getChilds)
        {
            try
            {
                initDatabase();
                if (AppContext == null)
                    throw new SecurityException(Resources.NoUserAuthenticated);
                // The outer read only supplies IDs. Each permitted project is loaded again through
                // GetProject, which repeats the permission check and opens a second reader while
                // this one is still open.
                using (var cmd = db.GetStoredProcCommand("project_Projects_GetAll"))
                {
                    List<Project> projects = new List<Project>();
                    using (var reader = ExecuteReader(db, cmd))
                    {
                        while (reader.Read())
                        {
                            Guid projectGuid = (Guid) reader["ID"];
                            bool permitted = ReadSecuredProject(projectGuid, Permissions.Settings);
                            // Projects without permission are skipped silently, instead of raising
                            // the SecurityException that GetProject would throw.
                            if (!permitted) continue;

                            Project project = GetProject(projectGuid, getChilds);
                            if (project != null) projects.Add(project);
                        }
                    }
                    return projects.AsReadOnly();
                }
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.ProjectManagerError, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Returns all permitted projects with their childs
        /// </summary>
        public ReadOnlyCollection<Project> GetProjects()
        {
            return GetProjects(true);
        }

        /// <summary>
        /// Every row from the procedure is mapped, with no per-location ReadSecuredLocation call as
        /// GetLocation makes.
        /// </summary>
        public IEnumerable<Location> GetLocations(bool getChilds)
        {
            try
            {
                if (AppContext == null)
                    throw new SecurityException(Resources.NoUserAuthenticated);
                initDatabase();
                using (var cmd = db.GetStoredProcCommand("project_Locations_GetAllEx"))
                {
                    List<Location> locations = new List<Location>();
                    using (var reader = ExecuteReader(db, cmd))
                    {
                        while (reader.Read())
                        {
                            Location location = getLocation(reader, getChilds);
                            locations.Add(location);
                        }
                    }
                    return locations;
                }
            }
            catch (Exception)
            {
                // Exceptions pass through unlogged here, unlike in the single-object getters
                // above.
                throw;
            }
        }

        /// <summary>
        /// Maps every plan row without calling ReadSecuredDistributionPlan; the AppContext test is
        /// the only gate.
        /// </summary>
        public IEnumerable<DistributionPlan> GetDistributionPlans(bool getChilds)
        {
            try
            {
                if (AppContext == null)
                    throw new SecurityException(Resources.NoUserAuthenticated);
                initDatabase();
                using (var cmd = db.GetStoredProcCommand("project_DistributionPlans_GetAllEx"))
                {
                    List<DistributionPlan> plans = new List<DistributionPlan>();
                    using (var reader = ExecuteReader(db, cmd))
                    {
                        while (reader.Read())
                        {
                            DistributionPlan plan = getDistributionPlan(reader, getChilds);
                            plans.Add(plan);
                        }
                    }
                    return plans;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// With validatePermissions false, every plant is added. Otherwise each plant's parent plan
        /// is loaded to find its location and checked with Permissions.Plants. Each added plant
        /// writes a log entry through InsertLog.
        /// </summary>
        public IEnumerable<DistributingPlant> GetDistributingPlants(bool getChilds, bool validatePermissions=true)
        {
            try
            {
                if (AppContext == null)
                    throw new SecurityException(Resources.NoUserAuthenticated);
                initDatabase();
                // References for all plants are loaded once up front and passed to every
                // getDistributingPlant call, instead of one query per plant.
                var refs = getChilds ? GetPaintObjectReferences(getChilds) : new PaintObjectReference[] { };
                using (var cmd = db.GetStoredProcCommand("project_DistributingPlants_GetAllEx"))
                {
                    List<DistributingPlant> plants = new List<DistributingPlant>();
                    using (var reader = ExecuteReader(db, cmd))
                    {
                        while (reader.Read())
                        {
                            DistributingPlant plant = getDistributingPlant(reader, getChilds, refs);
                            if (!validatePermissions)
                            {
                                InsertLog(Guid.Empty, "Distribution '" + plant.Name + "' loaded",DateTime.UtcNow,
                                    16, 1, "Projectmanager");
                                plants.Add(plant);
                            }
                            else
                            {
                                // GetDistributionPlan checks Permissions.Settings on the plan
                                // itself and throws SecurityException when denied; that exception
                                // leaves this loop and aborts the whole enumeration before the
                                // Plants check runs.
                                var plan = GetDistributionPlan(plant.ParentGuid, false);
                                // plan.ParentGuid is the location, and the project guid is left
                                // empty because ReadSecuredDistributionPlan derives it from that
                                // location.
                                var permitted = ReadSecuredDistributionPlan(Guid.Empty, plan.ParentGuid, plant.ParentGuid, Permissions.Plants);
                                if (permitted == true)
                                {
                                    InsertLog(Guid.Empty, "Distribution '" + plant.Name + "' loaded (with permissions)", 
                                        DateTime.UtcNow,
                                        16, 1, "Projectmanager");
                                    plants.Add(plant);
                                }

                            }
                        }
                    }
                    return plants;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Delegates to the private getDistributingPlants for the plants of one plan.
        /// </summary>
        public IEnumerable<DistributingPlant> GetDistributingPlants(Guid planGuid, bool getChilds)
        {
            return getDistributingPlants(planGuid, getChilds);
        }

        public IEnumerable<DistributingPlant> GetDistributingPlants(DateTime utcChanged, bool getChilds)
        {
            try
            {
                if (AppContext == null)
                    throw new SecurityException(Resources.NoUserAuthenticated);
                initDatabase();
                // As in the unfiltered overload, references for all plants are loaded once when
                // getChilds is set, and no per-plant permission check follows.
                var refs = getChilds ? GetPaintObjectReferences(getChilds) : new PaintObjectReference[] { };
                using (var cmd = db.GetStoredProcCommand("project_DistributingPlants_GetChanged"))
                {
                    // ToLocalTime converts the UTC argument to the local time of the machine
                    // running this code before sending it. For example, 12:00 UTC becomes 14:00 on
                    // a UTC+2 machine. A value of Kind Local is returned unchanged, and
                    // Unspecified is treated as UTC.
                    db.AddInParameter(cmd, "Changed", DbType.DateTime, utcChanged.ToLocalTime());
                    List<DistributingPlant> plants = new List<DistributingPlant>();
                    using (var reader = ExecuteReader(db, cmd))
                    {
                        while (reader.Read())
                        {
                            DistributingPlant plant = getDistributingPlant(reader, getChilds, refs);
                            plants.Add(plant);
                        }
                    }
                    return plants;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        #region PaintObjectReference

        /// <summary>
        /// Loads the references drawn on one distributing plant; GetDistributingPlant uses this
        /// overload for its children.
        /// </summary>
        public IEnumerable<PaintObjectReference> GetPaintObjectReferences(Guid distributingPlantGuid, bool getChilds)
        {
            try
            {
                if (AppContext == null)
                    throw new SecurityException(Resources.NoUserAuthenticated);
                initDatabase();
                using (var cmd = db.GetStoredProcCommand("project_PaintObjectReferences_GetByDistributingPlantID"))
                {
                    db.AddInParameter(cmd, "DistributingPlantID", DbType.Guid, distributingPlantGuid);
                    List<PaintObjectReference> paintObjectReferences = new List<PaintObjectReference>();
                    using (var reader = ExecuteReader(db, cmd))
                    {
                        while (reader.Read())
                        {
                            // These library checks run inside the loop, so with no rows they never
                            // run and an empty list is returned even if the libraries are unset.
                            if (SvgManager.SymbolLibPaintObjects == null || SvgManager.SymbolLibPaintObjects.Count() < 1)
                            {
                                throw new InvalidOperationException("SvgManager.SymbolLibPaintObjects must be set before calling ProjectManager.GetPaintObjectReferences(Guid)");
                            }
                            if (SvgManager.SymbolLibSymbols == null || SvgManager.SymbolLibSymbols.Count() < 1)
                            {
                                throw new InvalidOperationException("SvgManager.SymbolLibSymbols must be set before calling ProjectManager.GetPaintObjectReferences(Guid)");
                            }
                            if (SvgManager.SymbolLibDefaults == null || SvgManager.SymbolLibDefaults.Count() < 1)
                            {
                                throw new InvalidOperationException("SvgManager.SymbolLibDefaults must be set before calling ProjectManager.GetPaintObjectReferences(Guid)");
                            }
                            // Each row is mapped only after all three SvgManager libraries are
                            // confirmed non-empty.
                            PaintObjectReference reference = getPaintObjectReference(reader, getChilds);
                            paintObjectReferences.Add(reference);
                        }
                    }
                    return paintObjectReferences;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public IEnumerable<PaintObjectReference> GetPaintObjectReferences(bool getChilds)
        {
            try
            {
                if (AppContext == null)
                    throw new SecurityException(Resources.NoUserAuthenticated);
                initDatabase();
                // Here the three library checks run before any query, so an unset library fails
                // even when no references exist.
                if (SvgManager.SymbolLibPaintObjects == null || SvgManager.SymbolLibPaintObjects.Count() < 1)
                {
                    throw new InvalidOperationException("SvgManager.SymbolLibPaintObjects must be set before calling ProjectManager.GetPaintObjectReferences()");
                }
                if (SvgManager.SymbolLibSymbols == null || SvgManager.SymbolLibSymbols.Count() < 1)
                {
                    throw new InvalidOperationException("SvgManager.SymbolLibSymbols must be set before calling ProjectManager.GetPaintObjectReferences()");
                }
                if (SvgManager.SymbolLibDefaults == null || SvgManager.SymbolLibDefaults.Count() < 1)
                {
                    throw new InvalidOperationException("SvgManager.SymbolLibDefaults must be set before calling ProjectManager.GetPaintObjectReferences()");
                }
                // Loads the references of every plant in one call; both all-plants overloads of
                // GetDistributingPlants hand this list to each getDistributingPlant.
                using (var cmd = db.GetStoredProcCommand("project_PaintObjectReferences_GetAllEx"))
                {
                    List<PaintObjectReference> paintObjectReferences = new List<PaintObjectReference>();
                    using (var reader = ExecuteReader(db, cmd))
                    {
                        while (reader.Read())
                        {
                            PaintObjectReference reference = getPaintObjectReference(reader, getChilds);
                            paintObjectReferences.Add(reference);
                        }
                    }
                    return paintObjectReferences;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        /// <summary>
        /// Delegates to the private getLocations; GetProject instead uses the overload that takes
        /// the Project object.
        /// </summary>
        public LocationCollection GetLocations(Guid projectGuid, bool getChilds)
        {
            return getLocations(projectGuid, getChilds);
        }

        public DataTable GetDistributingPlantComponents(Guid distributingPlantID)
        {
            try
            {
                initDatabase();
                using (var cmd = db.GetStoredProcCommand("project_DistributingPlants_GetComponents"))
                {
                    db.AddInParameter(cmd, "DistributingPlantID", DbType.Guid, distributingPlantID);
                    // Returns the first table of the data set as it is, with no row mapping and no
                    // AppContext check.
                    return db.ExecuteDataSet(cmd).Tables[0];
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

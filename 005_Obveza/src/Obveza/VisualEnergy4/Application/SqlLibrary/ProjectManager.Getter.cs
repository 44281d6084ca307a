/*
 * Reads metering points for the project manager's data layer. Each public getter calls
 * initDatabase, rejects a call with no AppContext by throwing a SecurityException, builds a List
 * and returns it as an array. Any exception is logged with event id 99 at Error level and then
 * rethrown. The private helpers do the database work: they pick a stored procedure from the object
 * type and data source, bind one id or identification parameter, and turn each reader row into a
 * metering point. Combined getters append regular metering points first and system metering points
 * after them, so callers see that order in the array.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Security;

using Microsoft.Practices.EnterpriseLibrary.Data;

using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Data;
using Obveza.VisualEnergy4.Web.D3Chart;


namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    public partial class ProjectManager
        : ManagerBase,IEnergyMeterReadingDAL,ITariffDAL,IFileInfoDAL,ILoadProfileDAL
           , IExportSettingsDAL
    {
        #region Methoden


        #region MeteringPoint Methoden

        #region GetMeteringPointsOfLocation

        /// <summary>
        /// Returns the regular metering points of a location and, if getSystemMeteringPoints is
        /// true, its system metering points appended after them; the system ones come from both
        /// distribution plans and distributing plants.
        /// </summary>
        public MeteringPointBase[] GetMeteringPointsOfLocation(Guid locationGuid, bool getSystemMeteringPoints)
        {               
            // initDatabase runs before the try here, so a failure in it reaches the caller without
            // being logged by this method.
            initDatabase();

            try
            {
                // An absent AppContext means no authenticated user, and the call is refused before
                // any query runs; the SecurityException is logged by the catch below like any
                // other error.
                if ( this.AppContext == null ) 
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                List<MeteringPointBase> mpList = new List<MeteringPointBase>();

                // The regular points are added first, so in the returned array they always come
                // before any system points.
                mpList.AddRange(this.getMeteringPointsOfLocation(locationGuid).ToArray());

                // The nested call goes through the public GetSystemMeteringPointsOfLocation, which
                // repeats the authentication check and has its own catch, so an error raised there
                // is logged twice: once inside it and once here.
                if (getSystemMeteringPoints)
                {
                    mpList.AddRange(GetSystemMeteringPointsOfLocation(locationGuid).ToArray());
                }

                // An empty list gives an empty array, not null.
                return mpList.ToArray();
            }
            catch ( Exception ex ) 
            {
                // The bare throw rethrows the same exception with its original stack trace after
                // logging; the caller still sees the failure.
                Log.LogEntry(99, ex.ToString(), LogCategories.Default, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        #endregion

        #region GetMeteringPointsOfProject


        /// <summary>
        /// Returns only regular metering points of a project, filtered by the given condition; the
        /// condition is handed to the private overload, which does the filtering.
        /// </summary>
        public MeteringPoint[] GetMeteringPointsOfProject(Guid projectGuid, MeteringPointCondition condition)
        {
            initDatabase();

            try
            {
                if (this.AppContext == null)
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                List<MeteringPoint> mpList = new List<MeteringPoint>();

                // The result is copied into a list and then into a new array, so the caller gets
                // an array it can change without touching the helper's collection.
                mpList.AddRange(this.getMeteringPointsOfProject(projectGuid, condition).ToArray());

                return mpList.ToArray();

            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.Default, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Like GetMeteringPointsOfLocation, but for a project: regular points first, then, if
        /// requested, the system points of the project's distribution plans and distributing
        /// plants.
        /// </summary>
        public MeteringPointBase[] GetMeteringPointsOfProject(Guid projectGuid, bool getSystemMeteringPoints)
        {
            initDatabase();

            try
            {
                if (this.AppContext == null)
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                List<MeteringPointBase> mpList = new List<MeteringPointBase>();

                // This overload of getMeteringPointsOfProject takes no condition, unlike the call
                // in the method above.
                mpList.AddRange(this.getMeteringPointsOfProject(projectGuid).ToArray());

                if (getSystemMeteringPoints)
                {
                    // Goes through the public getter, so its check and logging run a second time
                    // for this call.
                    mpList.AddRange(GetSystemMeteringPointsOfProject(projectGuid).ToArray());
                }

                return mpList.ToArray();

            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.Default, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        #endregion

        #region SystemMeteringPoints

        /// <summary>
        /// Returns only the system metering points stored for distributing plants under this
        /// distributing plant; the helper accepts no other data source for a distributing plant.
        /// </summary>
        public SystemMeteringPoint[] GetSystemMeteringPointsOfDistributingPlant(Guid distributingPlantGuid)
        {
            try
            {
                initDatabase();

                if (this.AppContext == null)
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                List<SystemMeteringPoint> mpList = new List<SystemMeteringPoint>();

                // ObjectType.DistributingPlant with DataSourceType.DistributingPlant selects
                // system_MeteringPoints_Of_DistributingPlants_GetByDistributingPlantID with the
                // parameter DistributingPlantID.
                mpList.AddRange(this.getSystemMeteringPointsOfObjectType(ObjectType.DistributingPlant, distributingPlantGuid, DataSourceType.DistributingPlant));

                return mpList.ToArray();
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.Default, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Collects the system metering points of a distribution plan from two sources: points
        /// belonging to the plan itself and points belonging to the distributing plants under it.
        /// </summary>
        public SystemMeteringPoint[] GetSystemMeteringPointsOfDistributionPlan(Guid distributionPlanGuid)
        {
            try
            {
                initDatabase();

                if (this.AppContext == null)
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                List<SystemMeteringPoint> mpList = new List<SystemMeteringPoint>();

                // The two queries run one after the other on the same Guid; distribution plan
                // points come first in the array, then distributing plant points.
                mpList.AddRange(this.getSystemMeteringPointsOfObjectType(ObjectType.DistributionPlan, distributionPlanGuid, DataSourceType.DistributionPlan));
                mpList.AddRange(this.getSystemMeteringPointsOfObjectType(ObjectType.DistributionPlan, distributionPlanGuid, DataSourceType.DistributingPlant));

                return mpList.ToArray();
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.Default, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Gathers a location's system metering points from both sources with the same two-step
        /// pattern; GetMeteringPointsOfLocation and GetMeteringPointsOfUserMedium call this method.
        /// </summary>
        public SystemMeteringPoint[] GetSystemMeteringPointsOfLocation(Guid locationGuid)
        {
            try
            {
                initDatabase();

                if (this.AppContext == null)
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                List<SystemMeteringPoint> mpList = new List<SystemMeteringPoint>();

                // The Guid is bound to the parameter LocationID. Example: the first call runs
                // system_MeteringPoints_Of_DistributionPlans_GetByLocationID, the second
                // system_MeteringPoints_Of_DistributingPlants_GetByLocationID.
                mpList.AddRange(this.getSystemMeteringPointsOfObjectType(ObjectType.Location, locationGuid, DataSourceType.DistributionPlan));
                mpList.AddRange(this.getSystemMeteringPointsOfObjectType(ObjectType.Location, locationGuid, DataSourceType.DistributingPlant));

                return mpList.ToArray();

            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.Default, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Gathers a project's system metering points from distribution plans and from distributing
        /// plants; GetMeteringPointsOfProject calls this when system points are requested.
        /// </summary>
        public SystemMeteringPoint[] GetSystemMeteringPointsOfProject(Guid projectGuid)
        {
            try
            {
                initDatabase();

                if (this.AppContext == null)
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                List<SystemMeteringPoint> mpList = new List<SystemMeteringPoint>();

                // Example: the first call runs
                // system_MeteringPoints_Of_DistributionPlans_GetByProjectID with ProjectID set to
                // projectGuid, and the second runs the DistributingPlants variant with the same
                // id; the results are concatenated in that order.
                mpList.AddRange(this.getSystemMeteringPointsOfObjectType(ObjectType.Project, projectGuid, DataSourceType.DistributionPlan));
                mpList.AddRange(this.getSystemMeteringPointsOfObjectType(ObjectType.Project, projectGuid, DataSourceType.DistributingPlant));

                return mpList.ToArray();

            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.Default, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Looks up one distributing-plant system metering point by its own id and returns null
        /// when no row is found.
        /// </summary>
        public SystemMeteringPoint GetSystemMeteringPointOfDistributingPlant(Guid meteringPointGuid)
        {
            try
            {
                initDatabase();

                if (this.AppContext == null)
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                // The helper reads only the first row, so if several rows came back, all but the
                // first would be ignored.
                return this.getSystemMeteringPointOfObjectType(meteringPointGuid, DataSourceType.DistributingPlant);
                
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.Default, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Same lookup by id for a distribution-plan system metering point; null when nothing
        /// matches.
        /// </summary>
        public SystemMeteringPoint GetSystemMeteringPointOfDistributionPlan(Guid meteringPointGuid)
        {
            try
            {
                initDatabase();

                if (this.AppContext == null)
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                return this.getSystemMeteringPointOfObjectType(meteringPointGuid, DataSourceType.DistributionPlan);

            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.Default, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Looks up a distributing-plant system metering point by its identification string rather
        /// than its Guid; null when no row matches.
        /// </summary>
        public SystemMeteringPoint GetSystemMeteringPointOfDistributingPlant(string identification)
        {
            try
            {
                initDatabase();

                if (this.AppContext == null)
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                // The string overload of the helper binds the value as DbType.String to the
                // parameter Identification.
                return this.getSystemMeteringPointOfObjectType(identification, DataSourceType.DistributingPlant);

            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.Default, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Looks up a distribution-plan system metering point by identification; null when no row
        /// matches.
        /// </summary>
        public SystemMeteringPoint GetSystemMeteringPointOfDistributionPlan(string identification)
        {
            try
            {
                initDatabase();

                if (this.AppContext == null)
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                return this.getSystemMeteringPointOfObjectType(identification, DataSourceType.DistributionPlan);

            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.Default, System.Diagnostics.TraceEventType.Error);
                throw;
            }

        }

        #endregion

        #region GetMeteringPointsOfUserMedium

        /// <summary>
        /// Returns the regular and, if requested, the system metering points of the given location;
        /// the result is built only from locationGuid, just as in GetMeteringPointsOfLocation.
        /// </summary>
        public MeteringPointBase[] GetMeteringPointsOfUserMedium(Guid locationGuid, Guid userMediumGuid, bool getSystemMeteringPoints)
        {
            initDatabase();

            try
            {
                if (this.AppContext == null)
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                List<MeteringPointBase> mpList = new List<MeteringPointBase>();

                // The same calls as in GetMeteringPointsOfLocation, so both methods return the
                // same points for the same location and flag.
                mpList.AddRange(this.getMeteringPointsOfLocation(locationGuid).ToArray());

                if (getSystemMeteringPoints)
                {
                    mpList.AddRange(GetSystemMeteringPointsOfLocation(locationGuid).ToArray());
                }

                return mpList.ToArray();
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.Default, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        #endregion

        #region Angeschlossene Zählpunkt

        /// <summary>
        /// Walks the paint object references of a distributing plant and collects the metering
        /// points of the references they link to, when those points have the requested condition.
        /// Each collected point is tagged with the paint object type and connector type of the
        /// reference that links to it.
        /// </summary>
        public MeteringPoint[] GetReferencedMeteringPointsOfDistributingPlant(Guid distributingPlantGuid, MeteringPointCondition condition)
        {

            initDatabase();

            try
            {
                if (this.AppContext == null)
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                List<MeteringPoint> mplist = new List<MeteringPoint>();

                // Alle PaintObjectReferences des ausgewählten Verteilplans holen
                foreach (PaintObjectReference paintReference in getPaintObjectReferences(distributingPlantGuid, false))
                {
                    // A reference that has its own metering point with the requested condition is
                    // skipped, and so is its link; only references without such a point go on.
                    if (paintReference.HasMeteringPoint && paintReference.MeteringPoint != null && paintReference.MeteringPoint.Condition == condition)
                    {
                        continue;
                    }
                    else if (paintReference.LinkedItemGuid == Guid.Empty)
                    {
                        // A reference without a linked item has nothing to follow.
                        continue;
                    }
                    {
                        // The linked reference is loaded through the public
                        // GetPaintObjectReference. A null result, or one with no metering point,
                        // adds nothing.
                        PaintObjectReference po = GetPaintObjectReference(paintReference.LinkedItemGuid, false);

                        // The condition is checked again on the linked metering point, so only
                        // points of the requested condition reach the result.
                        if (po != null && po.MeteringPoint != null && po.MeteringPoint.Condition == condition)
                        {
                            // The type values come from the referencing paint object, not the
                            // linked one. They are written onto the linked reference's metering
                            // point object before that object is added to the list.
                            po.MeteringPoint.PaintObjectType = paintReference.Type;
                            po.MeteringPoint.ConnectorType = paintReference.ConnectorType;

                            mplist.Add(po.MeteringPoint);
                        }
                    }
                }

                // If no reference qualifies, an empty array is returned.
                return mplist.ToArray();

            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.Default, System.Diagnostics.TraceEventType.Error);
                throw;
            }

        }

        /// <summary>
        /// Finds the distributing plant of the paint object reference that the metering point's own
        /// reference links to. Returns Guid.Empty when no such row exists.
        /// </summary>
        public Guid GetReferencedDistributingPlantGuidOfMeteringPoint(Guid meteringPointGuid)
        {
            initDatabase();

            try
            {
                if (this.AppContext == null)
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();

                Guid result = Guid.Empty;

                // The inner SELECT finds the LinkedItem of the reference carrying this metering
                // point, and the outer SELECT reads the DistributingPlantID of that linked
                // reference. The comparison with = expects the inner query to give at most one
                // row.
                using (DbCommand dbcmd = db.GetSqlStringCommand("SELECT DistributingPlantID " +
                                                                "FROM project_PaintObjectReferences " +
                                                                "WHERE ID=(SELECT LinkedItem FROM project_PaintObjectReferences WHERE MeteringPointID=@mpid)"))
                {
                    db.AddInParameter(dbcmd, "mpid", DbType.Guid, meteringPointGuid);

                    using (IDataReader reader = ExecuteReader(db, dbcmd))
                    {
                        // Only the first row is read; with no row, result stays Guid.Empty.
                        if (reader.Read())
                        {
                            // A direct cast is used, so the column must hold a non-null
                            // uniqueidentifier; a DBNull value would throw an InvalidCastException
                            // and end up in the catch below.
                            result = (Guid)reader["DistributingPlantID"];
                        }
                    }

                    return result;
                }

            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.Default, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        #endregion

        #region Internal Methoden

        #region SystemMeteringPoints

        /// <summary>
        /// Maps an object type and a data source to a stored procedure and its parameter name, runs
        /// it with the given Guid and reads every row into a SystemMeteringPoint. Despite its name,
        /// projectGuid is the id of whatever objectType says: project, location, distribution plan
        /// or distributing plant.
        /// </summary>
        private SystemMeteringPoint[] getSystemMeteringPointsOfObjectType(ObjectType objectType, Guid projectGuid, DataSourceType dataSourceType)
        {

            string paramString = "";

            string storedProcedureName = "";

            // Param string setzen
            switch (objectType)
            {
                // For each object type, paramString must match the parameter name the chosen
                // stored procedure declares, because the Guid is bound by that name.
                case ObjectType.Project:

                    paramString = "ProjectID";

                    // The inner switch chooses the procedure by data source. An unsupported data
                    // source throws before any command is built.
                    switch (dataSourceType)
                    {

                        case DataSourceType.DistributionPlan:

                        storedProcedureName = "system_MeteringPoints_Of_DistributionPlans_GetByProjectID";

                        break;

                        case DataSourceType.DistributingPlant:

                        storedProcedureName = "system_MeteringPoints_Of_DistributingPlants_GetByProjectID";

                            break;

                        default:
                            throw new InvalidOperationException("Der Aufruf der Methode ProjectManager.getSystemMeteringPointsOfProject(ObjectType,Guid,DataSourceType) ist mit dem Parameter dataSourceType='" + dataSourceType.ToString() + "' ungültig!");                            

                    }


                    break;

                case ObjectType.Location:

                    paramString = "LocationID";

                    switch (dataSourceType)
                    {

                        case DataSourceType.DistributionPlan:

                            storedProcedureName = "system_MeteringPoints_Of_DistributionPlans_GetByLocationID";

                            break;

                        case DataSourceType.DistributingPlant:

                            storedProcedureName = "system_MeteringPoints_Of_DistributingPlants_GetByLocationID";

                            break;

                        default:
                            throw new InvalidOperationException("Der Aufruf der Methode ProjectManager.getSystemMeteringPointsOfProject(ObjectType,Guid,DataSourceType) ist mit dem Parameter dataSourceType='" + dataSourceType.ToString() + "' ungültig!");  

                    }

                    break;

                case ObjectType.DistributionPlan:

                    paramString = "DistributionPlanID";

                    switch (dataSourceType)
                    {

                        case DataSourceType.DistributionPlan:

                            storedProcedureName = "system_MeteringPoints_Of_DistributionPlans_GetByDistributionPlanID";

                            break;

                        case DataSourceType.DistributingPlant:

                            storedProcedureName = "system_MeteringPoints_Of_DistributingPlants_GetByDistributionPlanID";

                            break;

                        default:
                            throw new InvalidOperationException("Der Aufruf der Methode ProjectManager.getSystemMeteringPointsOfProject(ObjectType,Guid,DataSourceType) ist mit dem Parameter dataSourceType='" + dataSourceType.ToString() + "' ungültig!");  

                    }

                    break;

                // A distributing plant has no distribution-plan data source here, so
                // ObjectType.DistributingPlant with DataSourceType.DistributionPlan falls into the
                // default and throws InvalidOperationException.
                case ObjectType.DistributingPlant:

                    paramString = "DistributingPlantID";

                    switch (dataSourceType)
                    {

                        case DataSourceType.DistributingPlant:

                            storedProcedureName = "system_MeteringPoints_Of_DistributingPlants_GetByDistributingPlantID";

                            break;

                        default:
                            throw new InvalidOperationException("Der Aufruf der Methode ProjectManager.getSystemMeteringPointsOfProject(ObjectType,Guid,DataSourceType) ist mit dem Parameter dataSourceType='" + dataSourceType.ToString() + "' ungültig!");  


                    }

                    break;

            }

            // The list grows with one entry per reader row, so no rows give an empty array.
            List<SystemMeteringPoint> result = new List<SystemMeteringPoint>();

            // The command and the reader are disposed by their using blocks even when a row fails
            // to convert.
            using (DbCommand dbcmd = db.GetStoredProcCommand(storedProcedureName))
            {
                // One Guid parameter is bound. Example: ObjectType.Location binds locationGuid to
                // LocationID.
                db.AddInParameter(dbcmd, paramString, DbType.Guid, projectGuid);

                using (IDataReader reader = ExecuteReader(db, dbcmd))
                {
                    while (reader.Read())
                    {
                        SystemMeteringPoint mp = null;

                        // The row reader matches the data source, because distribution-plan and
                        // distributing-plant procedures are read by different row readers.
                        switch (dataSourceType)
                        {
                            case DataSourceType.DistributionPlan:

                                mp = getDistributionPlanMeteringPoint(reader);
                                break;

                            case DataSourceType.DistributingPlant:

                                mp = getDistributingPlantMeteringPoint(reader);
                                break;

                            default:
                                throw new InvalidOperationException("Der Aufruf der Methode ProjectManager.getSystemMeteringPointsOfProject(Guid,DataSourceType) ist mit dem Parameter dataSourceType='" + dataSourceType.ToString() + "' ungültig!");  


                        }

                        // Whatever the row reader returns is added as is, without a null check.
                        result.Add(mp);
                    }
                }

                return result.ToArray();
            }

        }

        /// <summary>
        /// Finds a single system metering point by its identification in the distribution-plan or
        /// distributing-plant tables, returning the first matching row or null.
        /// </summary>
        private SystemMeteringPoint getSystemMeteringPointOfObjectType(string identification, DataSourceType dataSourceType)
        {

            // StoredProcedureName suchen
            string storedProcedureName = "";

            // Only the two known data sources map to a procedure; any other value throws before
            // the database is touched.
            switch ( dataSourceType ) 
            {
                case DataSourceType.DistributionPlan:

                    storedProcedureName = "system_MeteringPoints_Of_DistributionPlans_GetByIdentification";
                    break;

                case DataSourceType.DistributingPlant:

                    storedProcedureName = "system_MeteringPoints_Of_DistributingPlants_GetByIdentification";
                    break;

                default:

                    throw new InvalidOperationException("Der Aufruf der Methode ProjectManager.getSystemMeteringPointOfObjectType(Guid,DataSourceType) ist mit dem Parameter dataSourceType='" + dataSourceType.ToString() + "' ungültig!");                   

            }

            // Unlike the public getters, this helper does not call initDatabase itself, so db must
            // already be set up by the caller.
            using (DbCommand dbcmd = db.GetStoredProcCommand(storedProcedureName))
            {
                // The identification is passed as a string parameter; the comparison itself
                // happens in the stored procedure.
                db.AddInParameter(dbcmd, "Identification", DbType.String, identification);


                using (IDataReader reader = ExecuteReader(db, dbcmd))
                {
                    // Returning from inside the using blocks still disposes the reader and the
                    // command.
                    if (reader.Read())
                    {
                        switch ( dataSourceType ) 
                        {
                            case DataSourceType.DistributionPlan:

                                return getDistributionPlanMeteringPoint(reader);

                            case DataSourceType.DistributingPlant:

                                return getDistributingPlantMeteringPoint(reader);

                            default:

                                throw new InvalidOperationException("Der Aufruf der Methode ProjectManager.getSystemMeteringPointsOfProject(Guid,DataSourceType) ist mit dem Parameter dataSourceType='" + dataSourceType.ToString() + "' ungültig!");                   

                        }
                    }
                }

                // Reached only when the procedure returns no rows.
                return null;
            }

        }

        /// <summary>
        /// Finds a single system metering point by its Guid, using the _Get procedure of the
        /// matching data source, and returns the first row or null.
        /// </summary>
        private SystemMeteringPoint getSystemMeteringPointOfObjectType(Guid meteringPointGuid, DataSourceType dataSourceType)
        {

            // StoredProcedureName suchen
            string storedProcedureName = "";

            switch (dataSourceType)
            {
                case DataSourceType.DistributionPlan:

                    storedProcedureName = "system_MeteringPoints_Of_DistributionPlans_Get";
                    break;

                case DataSourceType.DistributingPlant:

                    storedProcedureName = "system_MeteringPoints_Of_DistributingPlants_Get";
                    break;

                default:

                    throw new InvalidOperationException("Der Aufruf der Methode ProjectManager.getSystemMeteringPointOfObjectType(Guid,DataSourceType) ist mit dem Parameter dataSourceType='" + dataSourceType.ToString() + "' ungültig!");

            }

            using (DbCommand dbcmd = db.GetStoredProcCommand(storedProcedureName))
            {
                // The Guid is bound to the parameter ID.
                db.AddInParameter(dbcmd, "ID", DbType.Guid, meteringPointGuid);


                using (IDataReader reader = ExecuteReader(db, dbcmd))
                {
                    if (reader.Read())
                    {
                        switch (dataSourceType)
                        {
                            case DataSourceType.DistributionPlan:

                                return getDistributionPlanMeteringPoint(reader);

                            case DataSourceType.DistributingPlant:

                                return getDistributingPlantMeteringPoint(reader);

                            default:

                                throw new InvalidOperationException("Der Aufruf der Methode ProjectManager.getSystemMeteringPointsOfProject(Guid,DataSourceType) ist mit dem Parameter dataSourceType='" + dataSourceType.ToString() + "' ungültig!");

                        }
                    }
                }

                // Reached only when no row matched the id.
                return null;
            }

        }

        #endregion

        #region ConnectorType

        /// <summary>
        /// Reads the connector type stored for a paint object reference; if no row is found,
        /// ConnectorType.Default is returned.
        /// </summary>
        public ConnectorType GetConnectorType(Guid guid)
        {
            initDatabase();

            try
            {
                if (this.AppContext == null)
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                using (DbCommand dbcmd = db.GetStoredProcCommand("project_PaintObjectReferences_GetConnectorType"))
                {
                    db.AddInParameter(dbcmd, "ID", DbType.Guid, guid);

                    // Default is preset, so a missing reference gives this value instead of an
                    // error.
                    ConnectorType type = ConnectorType.Default;

                    using (IDataReader reader = ExecuteReader(db, dbcmd))
                    {
                        if (reader.Read())
                        {

                            // The column value is turned into text and parsed by Enum.Parse, which
                            // accepts a member name or a numeric string. Any other text throws
                            // ArgumentException, which is logged and rethrown.
                            type = (ConnectorType)Enum.Parse(typeof(ConnectorType), reader["ConnectorType"].ToString());

                        }
                    }

                    // Returned after the reader is closed, so the connection is released before
                    // the caller gets the value.
                    return type;
                }

            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.Default, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        #endregion

        #region Get MeteringPoints


        /// <summary>
        /// Gibt alle Zählpasse zurück
        /// </summary>

        private MeteringPointCollection getMeteringPoints()
        {
            // This try has a catch that only rethrows, with no logging, so errors reach the caller
            // unchanged.
            try
            {
                if ( this.AppContext == null )
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }
                
                // Here the authentication check comes before initDatabase, the reverse of the
                // public getters; with no AppContext the database is not touched.
                initDatabase();

                using (DbCommand dbcmd = db.GetStoredProcCommand("project_MeteringPoints_GetAll"))
                {
                    MeteringPointCollection meteringPoints = new MeteringPointCollection();
                    using (IDataReader reader = ExecuteReader(db, dbcmd))
                    {
                        while ( reader.Read() )
                        {
                            // Each row is turned into a metering point by getMeteringPoint; the
                            // collection keeps the procedure's row order.
                            meteringPoints.Add(this.getMeteringPoint(reader, false));
                        }
                    }

                    return meteringPoints;
                }
            }
            catch (Exception)
            {
                // The bare throw keeps the original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Gibt die Zählpasse eines eines Verteilplans zurück
        /// </summary>

        private MeteringPointCollection getMeteringPointsOfDistributingPlant(Guid distributingPlantGuid, MeteringPointCondition condition)
        {
            // Reads a distributing plant's regular metering points for one condition.
            try
            {
                if (this.AppContext == null)
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();

                using (DbCommand dbcmd = db.GetStoredProcCommand("project_MeteringPoints_GetByDistributingPlantID"))
                {
                    db.AddInParameter(dbcmd, "DistributingPlantID", DbType.Guid, distributingPlantGuid);
                    // The condition is sent as the name of the enum member, so the stored
                    // procedure receives text matching the enum's member names, not a number.
                    db.AddInParameter(dbcmd, "Condition", DbType.String, condition.ToString());

                    MeteringPointCollection meteringPoints = new MeteringPointCollection();
                    using (IDataReader reader = ExecuteReader(db, dbcmd))
                    {
                        while (reader.Read())
                        {
                            meteringPoints.Add(this.getMeteringPoint(reader, false));
                        }
                    }

                    return meteringPoints;
                }
            }
            catch (Exception)
            {
                // The exception is rethrown without logging; the caller decides whether to log it.
                throw;
            }
        }

        #endregion

        #endregion

        #endregion

        #endregion
    }
}

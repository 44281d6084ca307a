/*
 * Builds SQL Server stored procedures that collect metering data for a project, a distribution
 * plan or a distributing plant, and holds store methods that write projects, locations,
 * maintenances and addresses through update stored procedures. Each procedure is made by filling a
 * resource SQL template with names and table names of metering points, executing the text with no
 * timeout and granting execute to project_BasicAccess. The public CreateProceduresOf... overloads
 * resolve a Guid to an ObjectInfo, run a drop step and then the matching create step, and log any
 * exception instead of rethrowing it. Per-child collect fragments are concatenated into the
 * template's %COLLECT_DATA_TEMPLATES% placeholder. The store methods need an AppContext, refresh
 * timezone caches under syncRoot and end by updating the object cache.
 */
using Obveza.VisualEnergy4.Definitions;
using System;
using System.Dynamic;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data;
using System.Security.Cryptography;
using System.Collections.ObjectModel;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Licence;
using Obveza.VisualEnergy4.Definitions.Obis;
using Obveza.VisualEnergy4.Application.SqlLibrary.Properties;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    public partial class ProjectManager : ManagerBase, IEnergyMeterReadingDAL, ITariffDAL, IFileInfoDAL, ILoadProfileDAL, IExportSettingsDAL
    {
        #region Hilfsfunktionen

        /// <summary>
        /// Any exception from the drop is caught and ignored, for instance when the procedure does
        /// not exist yet, so CreateProceduresOfDistributingPlant can go on to the create step on a
        /// first run.
        /// </summary>
        private void dropProceduresOfDistributingPlant(ObjectInfo plantInfo)
        {
            try
            {
                string prcName = GetProcedureNameOfDistributingPlant(plantInfo.Guid);
                // The name derived from the plant Guid is the same one the create and GRANT steps
                // use, so drop, create and grant always address the same procedure.
                ExecuteNonQuery(this.db, CommandType.Text, string.Format("DROP PROCEDURE [{0}];", prcName));
            }
            catch (Exception ex)
            {
            }
        }

        #endregion

        #region IProjectManager Members

        /// <summary>
        /// Guid overload: looks up the project's ObjectInfo and delegates; errors in lookup or
        /// creation are logged as SqlLibraryError under ObjectPersistence and not rethrown, so the
        /// caller gets no sign of failure.
        /// </summary>
        public void CreateProceduresOfProject(Guid projectGuid)
        {
            try
            {
                ObjectInfo projectInfo = GetInfo(ObjectType.Project, projectGuid);
                CreateProceduresOfProject(projectInfo);
            }
            catch (Exception ex)
            {
                Log.LogEntry((int)VisualEnergyLogEvents.SqlLibraryError, ex.ToString(), LogCategories.ObjectPersistence, System.Diagnostics.TraceEventType.Error);
            }
        }

        /// <summary>
        /// The drop runs before the create; if the create then throws, the error is only logged and
        /// the project is left without the procedures that were dropped.
        /// </summary>
        public void CreateProceduresOfProject(ObjectInfo projectInfo)
        {
            try
            {
                dropProceduresOfProject(projectInfo);
                createProcedure_QueryData_Of_Project(projectInfo);
            }
            catch (Exception ex)
            {
                Log.LogEntry((int)VisualEnergyLogEvents.SqlLibraryError, ex.ToString(), LogCategories.ObjectPersistence, System.Diagnostics.TraceEventType.Error);
            }
        }

        /// <summary>
        /// Same pattern as the project overload: resolves the plan's ObjectInfo, delegates, and
        /// logs instead of throwing.
        /// </summary>
        public void CreateProceduresOfDistributionPlan(Guid distributionPlanGuid)
        {
            try
            {
                ObjectInfo planInfo = GetInfo(ObjectType.DistributionPlan, distributionPlanGuid);
                CreateProceduresOfDistributionPlan(planInfo);
            }
            catch (Exception ex)
            {
                Log.LogEntry((int)VisualEnergyLogEvents.SqlLibraryError, ex.ToString(), LogCategories.ObjectPersistence, System.Diagnostics.TraceEventType.Error);
            }
        }

        /// <summary>
        /// Drop first, then create; a failing create is logged and leaves the plan without its
        /// procedure.
        /// </summary>
        public void CreateProceduresOfDistributionPlan(ObjectInfo planInfo)
        {
            try
            {
                dropProceduresOfDistributionPlan(planInfo);
                createProcedure_QueryData_Of_DistributionPlan(planInfo);
            }
            catch (Exception ex)
            {
                Log.LogEntry((int)VisualEnergyLogEvents.SqlLibraryError, ex.ToString(), LogCategories.ObjectPersistence, System.Diagnostics.TraceEventType.Error);
            }
        }

        /// <summary>
        /// Resolves the distributing plant's ObjectInfo and delegates; errors are logged, not
        /// rethrown.
        /// </summary>
        public void CreateProceduresOfDistributingPlant(Guid distributingPlantGuid)
        {
            try
            {
                ObjectInfo plantInfo = GetInfo(ObjectType.DistributingPlant, distributingPlantGuid);
                CreateProceduresOfDistributingPlant(plantInfo);
            }
            catch (Exception ex)
            {
                Log.LogEntry((int)VisualEnergyLogEvents.SqlLibraryError, ex.ToString(), LogCategories.ObjectPersistence, System.Diagnostics.TraceEventType.Error);
            }
        }

        /// <summary>
        /// The drop swallows its own errors, so only failures of the create step reach this catch
        /// and the log.
        /// </summary>
        public void CreateProceduresOfDistributingPlant(ObjectInfo plantInfo)
        {
            try
            {
                dropProceduresOfDistributingPlant(plantInfo);
                createProcedure_QueryData_Of_DistributingPlant(plantInfo);
            }
            catch (Exception ex)
            {
                Log.LogEntry((int)VisualEnergyLogEvents.SqlLibraryError, ex.ToString(), LogCategories.ObjectPersistence, System.Diagnostics.TraceEventType.Error);
            }
        }

        /// <summary>
        /// Erstellen  der Prozedur pro Projekt und Energieart die alle Verteilermessungen pro Standort sammelt.
        /// </summary>
        private void createProcedure_QueryData_Of_Project(ObjectInfo projectInfo)
        {
            // Locations are grouped by the short name of their country (address, city, region,
            // country); the country key goes into the procedure name, so one procedure is made per
            // country and user medium, e.g. locations in two countries with three user mediums
            // give up to six procedures.
            var locationsByCountry = getLocations(projectInfo.Guid, false).GroupBy(item => item.Address.City.Region.Country.ShortName);

            foreach (var locations in locationsByCountry)
            {
                // GetUserMediums is queried again for every country group, so each group iterates
                // the full list of the project's mediums.
                foreach (UserMedium energyType in GetUserMediums(projectInfo.Guid))
                {
                    string prcName = GetProcedureNameOfProjectAndUserMedium(projectInfo.Guid, energyType.Guid, locations.Key);

                    List<ObjectInfo> planInfos = new List<ObjectInfo>();
                    foreach (Location location in locations)
                    {
                        // Each location adds at most one distribution plan for this medium;
                        // locations without a plan for it are left out.
                        var distributionPlanInfo = GetDistributionPlanInfoByUserMediumID(location.Guid, energyType.Guid);

                        if (distributionPlanInfo != null)
                        {
                            planInfos.Add(distributionPlanInfo);
                        }
                    }

                    // With no plan for a country and medium, no procedure is created for that
                    // pair.
                    if (planInfos.Count >= 1)
                    {
                        // The collect fragments arrive with their own %OBJECT_TYPE% and
                        // %OBJECT_NAME% already replaced, so the outer replacements below only
                        // reach the placeholders of the location template itself.
                        StringBuilder sbPrc = new StringBuilder(Resources.QUERY_DATA_OF_LOCATION_TEMPLATE);
                        StringBuilder collectSql = createCollectDataSql(planInfos.ToArray());
                        sbPrc = sbPrc.Replace("%COLLECT_DATA_TEMPLATES%", collectSql.ToString());
                        sbPrc = sbPrc.Replace("%PROCEDURE_NAME%", prcName);
                        sbPrc = sbPrc.Replace("%OBJECT_NAME%", projectInfo.Name);
                        sbPrc = sbPrc.Replace("%OBJECT_TYPE%", "Projekt");

                        using (DbCommand cmd = this.db.GetSqlStringCommand(sbPrc.ToString()))
                        {
                            // A CommandTimeout of 0 means no time limit in ADO.NET, so a large
                            // generated script is not cut off by the default timeout.
                            cmd.CommandTimeout = 0;
                            ExecuteNonQuery(this.db, cmd);
                        }

                        // The GRANT runs only after the create succeeded, letting members of
                        // project_BasicAccess execute the new procedure.
                        ExecuteNonQuery(this.db, CommandType.Text, "GRANT EXECUTE ON [" + prcName + "] TO [project_BasicAccess];");
                    }
                }
            }

        }
        /// <summary>
        /// Erstellen  der Prozedur pro Verteilungsstruktur und Energieart die alle Verteilermessungen pro Standort sammelt.
        /// </summary>
        private void createProcedure_QueryData_Of_DistributionPlan(ObjectInfo planInfo)
        {

            // Uses the same location template as the project level, but with one fragment per
            // distributing plant of this plan.
            string prcName = GetProcedureNameOfDistributionPlan(planInfo.Guid);

            StringBuilder sbPrc = new StringBuilder(Resources.QUERY_DATA_OF_LOCATION_TEMPLATE);
            StringBuilder collectSql = createCollectDataSqlOfDistributionPlan(planInfo);
            sbPrc = sbPrc.Replace("%COLLECT_DATA_TEMPLATES%", collectSql.ToString());
            sbPrc = sbPrc.Replace("%PROCEDURE_NAME%", prcName);
            sbPrc = sbPrc.Replace("%OBJECT_NAME%", planInfo.Name);
            sbPrc = sbPrc.Replace("%OBJECT_TYPE%", "Verteilungsstruktur");


            using (DbCommand cmd = this.db.GetSqlStringCommand(sbPrc.ToString()))
            {
                cmd.CommandTimeout = 0;
                ExecuteNonQuery(this.db, cmd);
            }

            ExecuteNonQuery(this.db, CommandType.Text, "GRANT EXECUTE ON [" + prcName + "] TO [project_BasicAccess];");
        }

        /// <summary>
        /// Erstellen  der Prozedur pro Verteilung, die alle Verteilermessungen pro Verteilung sammelt.
        /// </summary>
        private void createProcedure_QueryData_Of_DistributingPlant(ObjectInfo plantInfo)
        {

            string prcName = GetProcedureNameOfDistributingPlant(plantInfo.Guid);

            // Uses the distributing-plant template, whose fragments are one per metering point
            // rather than per system metering point.
            StringBuilder sbPrc = new StringBuilder(Resources.QUERY_DATA_OF_DISTRIBUTINGPLANT_TEMPLATE);
            StringBuilder collectSql = createCollectDataSqlOfDistributingPlant(plantInfo);
            sbPrc = sbPrc.Replace("%COLLECT_DATA_TEMPLATES%", collectSql.ToString());
            sbPrc = sbPrc.Replace("%PROCEDURE_NAME%", prcName);
            sbPrc = sbPrc.Replace("%OBJECT_NAME%", plantInfo.Name);
            sbPrc = sbPrc.Replace("%OBJECT_TYPE%", "Verteilung");

            using (DbCommand cmd = this.db.GetSqlStringCommand(sbPrc.ToString()))
            {
                cmd.CommandTimeout = 0;
                ExecuteNonQuery(this.db, cmd);
            }

            ExecuteNonQuery(this.db, CommandType.Text, "GRANT EXECUTE ON [" + prcName + "] TO [project_BasicAccess];");
        }

        /// <summary>
        /// Erstellen eines SQL Statements in welchem alle Verteilerverbräuche pro Projekt summiert werden.
        /// Diese Summe muss gleich der Summe aller Standorte im Projekt sein.
        /// </summary>
        private StringBuilder createCollectDataSql(ObjectInfo[] planInfos)
        {

            // Fragments for all plans are appended in the order of planInfos, with no separator
            // added between them.
            StringBuilder sbMPs = new StringBuilder();

            foreach (ObjectInfo dPlanInfo in planInfos)
            {

                // Only system metering points whose data source is external are considered at
                // project level.
                SystemMeteringPoint[] symMPs = GetSystemMeteringPointsOfDistributionPlan(dPlanInfo.Guid).Where(x => x.DataSourceType == DataSourceType.externalDataSource).ToArray();

                // FirstOrDefault picks the first point of each of the four types; if a plan has
                // several of one type, later ones are not used.
                SystemMeteringPoint feedingInternal = symMPs.FirstOrDefault(x => x.MeteringPointType == SystemMeteringPoint.SystemMeteringPointType.SumOfInternalFeedings);
                SystemMeteringPoint feeding = symMPs.FirstOrDefault(x => x.MeteringPointType == SystemMeteringPoint.SystemMeteringPointType.SumOfExternalFeedings);
                SystemMeteringPoint consumption = symMPs.FirstOrDefault(x => x.MeteringPointType == SystemMeteringPoint.SystemMeteringPointType.SumOfConsumptions);
                SystemMeteringPoint difference = symMPs.FirstOrDefault(x => x.MeteringPointType == SystemMeteringPoint.SystemMeteringPointType.Difference);


                // Each plan fills its own copy of the distributing-plant collect template with the
                // names and table names of its four system points.
                StringBuilder sbMP = new StringBuilder(Resources.COLLECT_DATA_OF_DISTRIBUTINGPLANT_TEMPLATE);

                sbMP = sbMP.Replace("%OBJECT_TYPE%", "Verteilungsstruktur");
                sbMP = sbMP.Replace("%OBJECT_NAME%", dPlanInfo.Name);

                sbMP = sbMP.Replace("%FEEDING_INTERNAL_MP_NAME%", feedingInternal.Name);
                sbMP = sbMP.Replace("%FEEDING_INTERNAL_TABLE_NAME%", feedingInternal.GetTableName());

                sbMP = sbMP.Replace("%FEEDING_MP_NAME%", feeding.Name);
                sbMP = sbMP.Replace("%FEEDING_TABLE_NAME%", feeding.GetTableName());

                sbMP = sbMP.Replace("%CONSUMPTION_MP_NAME%", consumption.Name);
                sbMP = sbMP.Replace("%CONSUMPTION_TABLE_NAME%", consumption.GetTableName());

                sbMP = sbMP.Replace("%DIFFERENCE_MP_NAME%", difference.Name);
                sbMP = sbMP.Replace("%DIFFERENCE_TABLE_NAME%", difference.GetTableName());

                sbMPs.Append(sbMP);
            }

            return sbMPs;
        }

        /// <summary>
        /// Erstellen eines SQL Statements in welchem alle Verteilerverbräuche pro Verteilungsstruktur gesammelt werden.
        /// </summary>
        private StringBuilder createCollectDataSqlOfDistributionPlan(ObjectInfo distributionPlan)
        {

            StringBuilder sbMPs = new StringBuilder();
            // GetChildInfos returns a dictionary keyed by Guid; fragments follow the enumeration
            // order of its Values.
            Dictionary<Guid, ObjectInfo> plantInfos = GetChildInfos(ObjectType.DistributingPlant, distributionPlan.Guid);

            foreach (ObjectInfo plantInfo in plantInfos.Values)
            {

                // Unlike the project level, no filter on the data source type is applied to the
                // plant's system metering points.
                SystemMeteringPoint[] symMPs = GetSystemMeteringPointsOfDistributingPlant(plantInfo.Guid);
                SystemMeteringPoint feedingInternal = symMPs.FirstOrDefault(x => x.MeteringPointType == SystemMeteringPoint.SystemMeteringPointType.SumOfInternalFeedings);
                SystemMeteringPoint feeding = symMPs.FirstOrDefault(x => x.MeteringPointType == SystemMeteringPoint.SystemMeteringPointType.SumOfExternalFeedings);
                SystemMeteringPoint consumption = symMPs.FirstOrDefault(x => x.MeteringPointType == SystemMeteringPoint.SystemMeteringPointType.SumOfConsumptions);
                SystemMeteringPoint difference = symMPs.FirstOrDefault(x => x.MeteringPointType == SystemMeteringPoint.SystemMeteringPointType.Difference);

                // The object type is set to "Verteilung" here, while the project level sets
                // "Verteilungsstruktur" for the same template.
                StringBuilder sbMP = new StringBuilder(Resources.COLLECT_DATA_OF_DISTRIBUTINGPLANT_TEMPLATE);
                sbMP = sbMP.Replace("%OBJECT_TYPE%", "Verteilung");
                sbMP = sbMP.Replace("%OBJECT_NAME%", plantInfo.Name);

                sbMP = sbMP.Replace("%FEEDING_INTERNAL_MP_NAME%", feedingInternal.Name);
                sbMP = sbMP.Replace("%FEEDING_INTERNAL_TABLE_NAME%", feedingInternal.GetTableName());

                sbMP = sbMP.Replace("%FEEDING_MP_NAME%", feeding.Name);
                sbMP = sbMP.Replace("%FEEDING_TABLE_NAME%", feeding.GetTableName());

                sbMP = sbMP.Replace("%CONSUMPTION_MP_NAME%", consumption.Name);
                sbMP = sbMP.Replace("%CONSUMPTION_TABLE_NAME%", consumption.GetTableName());

                sbMP = sbMP.Replace("%DIFFERENCE_MP_NAME%", difference.Name);
                sbMP = sbMP.Replace("%DIFFERENCE_TABLE_NAME%", difference.GetTableName());

                sbMPs.Append(sbMP);
            }

            return sbMPs;
        }

        /// <summary>
        /// Erstellen eines SQL Statements in welchem alle Messungen einer Verteilung gesammelt werden.
        /// </summary>
        private StringBuilder createCollectDataSqlOfDistributingPlant(ObjectInfo distributingPlant)
        {

            StringBuilder sbMPs = new StringBuilder();
            // First pass: metering points of the plant that match
            // MeteringPointCondition.FederalBuiltIn, each with its own paint object type and
            // connector type.
            foreach (MeteringPoint meteringPoint in this.GetMeteringPointsOfDistributingPlant(distributingPlant.Guid, MeteringPointCondition.FederalBuiltIn))
            {

                sbMPs.Append(createCollectDataSql(meteringPoint, meteringPoint.PaintObjectType, meteringPoint.ConnectorType));
            }

            // Second pass: references with their own metering point are skipped; a reference
            // without one that links to another reference uses that linked reference's metering
            // point, but its own Type and ConnectorType, so sign and connector come from the local
            // symbol.
            foreach (PaintObjectReference poRef in getPaintObjectReferences(distributingPlant.Guid, false))
            {
                if (!poRef.HasMeteringPoint || poRef.MeteringPoint == null)
                {
                    if (poRef.LinkedItemGuid != Guid.Empty)
                    {
                        PaintObjectReference linkRef = this.GetPaintObjectReference(poRef.LinkedItemGuid, false);
                        if (linkRef != null && linkRef.MeteringPoint != null)
                        {
                            sbMPs.Append(createCollectDataSql(linkRef.MeteringPoint, poRef.Type, poRef.ConnectorType));
                        }
                    }
                }
            }

            return sbMPs;
        }

        /// <summary>
        /// A point whose paint object type is Ebus gets the sign "-", any other gets "+"; paint
        /// object and connector types are written as their enum member names.
        /// </summary>
        private StringBuilder createCollectDataSql(MeteringPoint meteringPoint, PaintObjectType paintObjectType, ConnectorType connectorType)
        {
            StringBuilder sbMP = new StringBuilder(Resources.COLLECT_DATA_OF_METERINGPOINT_TEMPLATE);
            return sbMP.Replace("%MP_NAME%", meteringPoint.Name)
                    .Replace("%MP_TABLENAME%", meteringPoint.GetTableName())
                    .Replace("%PAINTOBJECTTYPE%", paintObjectType.ToString())
                    .Replace("%SIGN%", paintObjectType == PaintObjectType.Ebus ? "-" : "+")
                    .Replace("%CONNECTORTYPE%", connectorType.ToString());
        }

        /// <summary>
        /// Sums the counts returned by storeLocation; the catch rethrows the same exception, so the
        /// first failing location ends the loop and nothing here undoes locations written before
        /// it.
        /// </summary>
        private int storeLocations(ReadOnlyCollection<Location> locations, bool storeChilds)
        {
            try
            {
                int result = 0;
                foreach (Location location in locations)
                {
                    result += storeLocation(location, storeChilds);
                }
                return result;
            }
            catch (Exception)
            {
                throw;
            }
        }

        private int storeLocation(Location location, bool storeChilds)
        {
            try
            {
                // AppContext is needed because ChangedBy takes its UserName; without it a
                // SecurityException is thrown before any database work.
                if (this.AppContext == null) throw new SecurityException(Resources.NoUserAuthenticated);

                // initDatabase runs before this.db is used to build the command.
                initDatabase();
                int result = 0;
                using (DbCommand cmd = this.db.GetStoredProcCommand("project_Locations_Update"))
                {
                    this.db.AddInParameter(cmd, "ID", DbType.Guid, location.Guid);
                    this.db.AddInParameter(cmd, "Name", DbType.String, location.Name);
                    this.db.AddInParameter(cmd, "ProjectID", DbType.Guid, location.ParentGuid);
                    this.db.AddInParameter(cmd, "AddressID", DbType.Guid, location.Address.Guid);
                    // The officer is optional; an empty string is sent instead of null when none
                    // is set.
                    if (location.Officer != null)
                    {
                        this.db.AddInParameter(cmd, "UserName", DbType.String, location.Officer.Name);
                    }
                    else
                    {
                        this.db.AddInParameter(cmd, "UserName", DbType.String, "");
                    }
                    this.db.AddInParameter(cmd, "ChangedBy", DbType.String, this.AppContext.UserName);
                    this.db.AddInParameter(cmd, "Culture", DbType.String, location.Culture);
                    this.db.AddInParameter(cmd, "TimeZone", DbType.String, location.TimeZone);
                    this.db.AddInParameter(cmd, "AssignedLicences", DbType.Int32, location.AssignedLicences);
                    // The address is written before the location row is executed; its return value
                    // is not added to result.
                    storeAdress(location.Address);
                    result += ExecuteNonQuery(this.db, cmd);
                }
                // Roles are created after the location row, then child distribution plans are
                // stored only when storeChilds is true, adding their counts to result.
                createRoles(location.Officer, location.ObjectRoles);
                if (storeChilds)
                {
                    result += storeDistributionPlans(location.DistributionPlans, storeChilds);
                }
                try {

                    // Under syncRoot the cached time zone of the location is removed and loaded
                    // again, so later reads get the saved zone; a failure in this refresh is
                    // ignored and does not fail the store.
                    lock (syncRoot)
                    {
                        if (locationTimeZoneCache.ContainsKey(location.Guid))
                            locationTimeZoneCache.Remove(location.Guid);
                        // initiales füllen des Timezone-cache
                        GetTimeZoneInfoOfLocation(location.Guid);
                    }
                } catch (Exception ex) { }

                // The object cache is updated last, after the row, roles, children and time zone
                // cache.
                updateObjectCache(location);

                return result;
            }
            catch (Exception ex)
            {
                // Every exception, including the SecurityException above, is wrapped in a plain
                // Exception; callers must inspect InnerException to see the cause.
                throw new Exception("Fehler beim Speichern eines Standorts: ProjectManager.storeLocation(...)", ex);
            }
        }

        private int storeProject(Project project, bool storeChilds)
        {
            try
            {
                if (this.AppContext == null) throw new SecurityException(Resources.NoUserAuthenticated);

                //Prüfen ob der Cloudmodus aktiv ist. Bei gesetztem Cloudmodus muss eine Projektliste bereitgestellt werden.
                //Im non-Cloud Modus darf nur ein einziges Projekt verwendet werden
                LicenceManager licenceManager = this.GetLicenceManager();
                // Without the cloud feature only the first project listed in the licence may be
                // stored; any other Guid throws InvalidOperationException. If the licence lists no
                // projects the check passes.
                if (!licenceManager.CloudFeature && licenceManager.Projects.Length > 0 && licenceManager.Projects[0].Id != project.Guid)
                {
                    throw new InvalidOperationException(Resources.CreationOfAdditionalProjectWithoutCloudFeatureNotPossible);
                }

                initDatabase();
                int result = 0;
                using (DbCommand cmd = this.db.GetStoredProcCommand("project_Projects_Update"))
                {
                    this.db.AddInParameter(cmd, "ID", DbType.Guid, project.Guid);
                    this.db.AddInParameter(cmd, "Name", DbType.String, project.Name);
                    if (project.Officer != null)
                    {
                        this.db.AddInParameter(cmd, "UserName", DbType.String, project.Officer.Name);
                    }
                    else
                    {
                        this.db.AddInParameter(cmd, "UserName", DbType.String, "");
                    }
                    this.db.AddInParameter(cmd, "ChangedBy", DbType.String, this.AppContext.UserName);
                    this.db.AddInParameter(cmd, "Culture", DbType.String, project.Culture);
                    // An empty currency Guid is sent as a null parameter rather than the all-zero
                    // Guid.
                    if (project.CurrencyId.Equals(Guid.Empty))
                    {
                        this.db.AddInParameter(cmd, "CurrencyID", DbType.Guid, null);
                    }
                    else
                    {
                        this.db.AddInParameter(cmd, "CurrencyID", DbType.Guid, project.CurrencyId);
                    }
                    // WorkingDaysPerWeek, like EvaluationYears below, is sent as DbType.Byte,
                    // whose range is 0 to 255.
                    this.db.AddInParameter(cmd, "WorkingDaysPerWeek", DbType.Byte, project.WorkingDaysPerWeek);
                    this.db.AddInParameter(cmd, "AssignedLicences", DbType.Int32, project.AssignedLicences);
                    // A null or empty time zone is sent as null, not as an empty string.
                    if (string.IsNullOrEmpty(project.TimeZone))
                    {
                        this.db.AddInParameter(cmd, "TimeZone", DbType.String, null);
                    }
                    else
                    {
                        this.db.AddInParameter(cmd, "TimeZone", DbType.String, project.TimeZone);
                    }
                    this.db.AddInParameter(cmd, "EvaluationYears", DbType.Byte, project.EvaluationYears);
                    result += ExecuteNonQuery(this.db, cmd);
                }
                // Roles are created after the project row; child locations follow only when
                // storeChilds is true, each storing its address, roles and, recursively, its
                // plans.
                createRoles(project.Officer, project.ObjectRoles);
                if (storeChilds)
                {
                    result += storeLocations(project.Locations, storeChilds);
                }

                // Same cache refresh as for locations, on projectTimeZoneCache; failures are
                // ignored so a stored project is not reported as failed.
                try { 
                    lock (syncRoot) {
                        if (projectTimeZoneCache.ContainsKey(project.Guid))
                            projectTimeZoneCache.Remove(project.Guid);

                        // initiales füllen des Timezone caches
                        GetTimeZoneInfoOfProject(project.Guid);
                    }
                } catch (Exception ex) { }


                updateObjectCache(project);

                return result;
            }
            catch (Exception)
            {
                // Rethrows unchanged, so unlike storeLocation callers see the original exception
                // type, e.g. SecurityException or InvalidOperationException.
                throw;
            }
        }

        /// <summary>
        /// Stores a single maintenance without child objects or cache updates and returns the count
        /// from ExecuteNonQuery directly.
        /// </summary>
        private int storeMaintenance(Maintenance maintenance)
        {
            try
            {
                if (this.AppContext == null) throw new SecurityException(Resources.NoUserAuthenticated);

                initDatabase();
                using (DbCommand cmd = this.db.GetStoredProcCommand("project_Maintenances_Update"))
                {
                    this.db.AddInParameter(cmd, "ID", DbType.Guid, maintenance.Guid);
                    this.db.AddInParameter(cmd, "Name", DbType.String, maintenance.Name);
                    // MaintenanceType is sent as its enum member name, not its numeric value.
                    this.db.AddInParameter(cmd, "MaintenanceType", DbType.String, maintenance.MaintenanceType.ToString());
                    this.db.AddInParameter(cmd, "StateDataPoint", DbType.String, maintenance.StateDataPoint);
                    this.db.AddInParameter(cmd, "TriggerPeriod", DbType.String, maintenance.TriggerPeriod);
                    this.db.AddInParameter(cmd, "ChangedBy", DbType.String, this.AppContext.UserName);

                    return ExecuteNonQuery(this.db, cmd);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Needs an AppContext like the other store methods; maps the boolean result of
        /// UpdateAddress to 1 or 0 so it can be summed with row counts.
        /// </summary>
        private int storeAdress(Address address)
        {
            try
            {
                if (this.AppContext == null) throw new SecurityException(Resources.NoUserAuthenticated);

                return symbolLibManager.UpdateAddress(address) ? 1 : 0;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}

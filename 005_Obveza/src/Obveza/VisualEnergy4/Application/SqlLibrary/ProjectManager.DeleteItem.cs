/*
 * Deletes project data objects, together with the rows that depend on them, through stored
 * procedures. The public DeleteItem(IObject) branches on the object's ObjectType and walks down
 * the hierarchy: project, then locations, then distribution plans, then distributing plants, then
 * metering points. For each item it removes or detaches the dependent records first, then calls
 * the private DeleteItem(ObjectType, Guid). That private overload evicts cache entries and runs
 * project_General_Delete. Collection types recurse element by element and add up the returned
 * counts, and each method logs any exception before rethrowing it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Security.Cryptography;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Data;
using Obveza.VisualEnergy4.Definitions.Remoting;
using Obveza.VisualEnergy4.Definitions.Reporting;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Tariff;
using Obveza.VisualEnergy4.Definitions.Obis;
using Obveza.VisualEnergy4.Definitions.LoadProfile;
using Obveza.VisualEnergy4.Definitions.Mobile;
using Obveza.VisualEnergy4.Web.D3Chart;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Obveza.VisualEnergy4.Definitions.Logging;
using System.Diagnostics;
using System.Collections.Concurrent;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    /// <summary>
    /// Implements all project specific features.
    /// </summary>
    public partial class ProjectManager : ManagerBase, IEnergyMeterReadingDAL, ITariffDAL, IFileInfoDAL, ILoadProfileDAL, IExportSettingsDAL
    {
        #region Public Methods

        /// <summary>
        /// Deletes one item.
        /// </summary>
        /// <param name="objectType">Is the type of the item.</param>
        /// <param name="guid">Is the Guid of the item.</param>
        /// <returns>Returns the number of items that were deleted.</returns>
        int DeleteItem(ObjectType objectType, Guid guid)
        {
            // Runs in three steps: validate, evict the item from the in-memory caches, then run
            // the general delete procedure. Any exception, including the validation ones, is
            // logged with id 99 and rethrown.
            try
            {
                // Guid is a value type, so an all-empty id is the null case here and is rejected
                // before any cache or database work happens.
                if (guid.Equals(Guid.Empty))
                    throw new ArgumentNullException("guid");

                // With no AppContext the else branch throws a SecurityException, so nothing is
                // evicted or deleted.
                if (this.AppContext != null)
                {
                    // The database object is set up before the stored procedure command below uses
                    // db.
                    initDatabase();

                    // Removes cached data specific to the type before the general cache removal
                    // and the database delete.
                    switch (objectType)
                    {
                        // For a distributing plant, looks up its info to find the parent
                        // distribution plan and touches that plan. Any failure is swallowed so the
                        // delete still goes ahead, and a null info simply skips the touch.
                        case ObjectType.DistributingPlant:
                            try
                            {
                                ObjectInfo objInfo;

                                objInfo = this.GetInfo(ObjectType.DistributingPlant, guid);

                                if (objInfo != null)
                                    this.TouchItem(objInfo.ParentGuid, ObjectType.DistributionPlan, true);
                            }
                            catch { }
                            break;

                        case ObjectType.MeteringPoint:
                            // meteringPointCache uses TryRemove with an out value, so a missing
                            // key just returns false. The removed value is discarded.
                            MeteringPointBase x;

                            meteringPointCache.TryRemove(guid, out x);
                            break;

                        case ObjectType.Location:
                            try
                            {
                                // The check and the removal happen together inside the syncRoot
                                // lock. Any exception is swallowed, so the cache cleanup cannot
                                // block the delete.
                                lock (syncRoot)
                                {
                                    if (this.locationTimeZoneCache.ContainsKey(guid))
                                        this.locationTimeZoneCache.Remove(guid);
                                }
                            }
                            catch { }
                            break;

                        case ObjectType.Project:
                            try
                            {
                                // Same locked removal as for locations, but on the project time
                                // zone cache.
                                lock (syncRoot)
                                {
                                    if (this.projectTimeZoneCache.ContainsKey(guid))
                                        this.projectTimeZoneCache.Remove(guid);
                                }
                            }
                            catch { }
                            break;

                        default:
                            break;
                    }

                    // Called for every object type, including the default case. The entries are
                    // already gone even if the stored procedure below then fails.
                    removeItemFromCache(guid, objectType);

                    // One generic procedure covers all types, chosen by the enum name as a string.
                    // For example, ObjectType.Location is passed as "Location" together with the
                    // item's Guid.
                    using (DbCommand dbCommand = db.GetStoredProcCommand("project_General_Delete"))
                    {
                        db.AddInParameter(dbCommand, "objectType", DbType.String, objectType.ToString());
                        db.AddInParameter(dbCommand, "ID", DbType.Guid, guid);

                        // The ExecuteNonQuery result is what the public overload adds to its
                        // running count.
                        return ExecuteNonQuery(db, dbCommand);
                    }
                }
                else
                    throw new System.Security.SecurityException(VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);
            }
            catch(Exception er)
            {
                Log.LogEntry(99, er.ToString(), LogCategories.General, TraceEventType.Error);
                // A bare throw keeps the original stack trace for the caller after logging.
                throw;
            }
        }

        /// <summary>
        /// Deletes one item.
        /// </summary>
        /// <param name="iObject">Is the project.</param>
        /// <returns>Returns the number of items that were deleted.</returns>
        public int DeleteItem(IObject iObject)
        {
            // Collects only the counts returned by DeleteItem calls. Dependent records removed by
            // the other Delete helpers below are not added to it.
            int cnt = 0;

            try
            {
                if (iObject == null)
                    throw new ArgumentNullException("iObject");

                // The database is set up here even though the private overload checks AppContext
                // itself before its own work.
                this.initDatabase();

                // Dispatches on the ObjectType property, not the runtime type. Types without a
                // case fall to default, so nothing is deleted and 0 is returned.
                switch (iObject.ObjectType)
                {
                    // Leaf types such as addresses, timetables, holidays, calendars and
                    // maintenances need no dependent cleanup here and go straight to the private
                    // overload.
                    case ObjectType.Address:
                        Address address = iObject as Address;

                        cnt += DeleteItem(ObjectType.Address, address.Guid);

                        break;

                    case ObjectType.Timetable:
                        Timetable timetable = iObject as Timetable;

                        cnt += this.DeleteItem(ObjectType.Timetable, timetable.Guid);

                        break;

                    // DeleteItem(item) has one argument, so it resolves to this public overload
                    // again, and each timetable goes through the Timetable case.
                    case ObjectType.Timetables:
                        var timetables = iObject as TimetableCollection;

                        foreach (Timetable item in timetables)
                            cnt += DeleteItem(item);

                        break;

                    case ObjectType.Holiday:
                        var holiday = iObject as Holiday;

                        cnt += this.DeleteItem(ObjectType.Holiday, holiday.Guid);

                        break;

                    case ObjectType.HolidayCalendar:
                        var hc = iObject as HolidayCalendar;

                        cnt += DeleteItem(ObjectType.HolidayCalendar, hc.Guid);

                        break;

                    case ObjectType.Maintenance:
                        var maintenance = iObject as Maintenance;

                        cnt += DeleteItem(ObjectType.Maintenance, maintenance.Guid);

                        break;

                    case ObjectType.Maintenances:
                        var maintenances = iObject as MaintenanceCollection;

                        foreach (Maintenance item in maintenances)
                            cnt += DeleteItem(item);

                        break;

                    // The project's locations are wrapped in a LocationCollection, so the call
                    // dispatches through the Locations case, which deletes each location and
                    // everything below it. Only after that are the project-level records removed.
                    case ObjectType.Project:
                        Project project = iObject as Project;
                        LocationCollection locations = new LocationCollection();
                        locations.AddRange(project.Locations);

                        cnt += this.DeleteItem(locations);

                        this.dropProceduresOfProject(project.Guid);

                        this.DeleteWorkingDays(project.Guid, ObjectType.Project);

                        // Cost centers, energy benefits, servers, report tasks, user mediums,
                        // style sheets and area marks are each looked up by project Guid and
                        // deleted one by one. Their counts are not added to cnt.
                        foreach (CostCenter cc in this.GetCostCenters(project.Guid))
                            this.DeleteCostCenter(cc.Guid);

                        foreach (EnergyBenefit eb in this.GetEnergyBenefits(project.Guid))
                            this.DeleteEnergyBenefit(eb.Guid);

                        foreach (RegisteredServer rs in this.GetRegisteredServers(project.Guid))
                            this.DeleteRegisteredServer(rs.Guid);

                        foreach (StoredReportTask srt in GetStoredReportTasks(project.Guid))
                            this.DeleteStoredReportTask(srt.Guid);

                        foreach (UserMedium um in GetUserMediums(project.Guid))
                            this.DeleteUserMedium(um.Guid);

                        foreach (StyleSheet ss in GetStyleSheetsOfProject(project.Guid))
                            this.DeleteStyleSheet(ss.Guid);

                        foreach (D3AreaMark dam in GetAreaMarksOfProject(project.Guid))
                            this.DeleteAreaMark(dam.Guid);

                        // Network operators are deleted through symbolLibManager rather than
                        // through this manager.
                        foreach (NetworkOperator item in this.GetNetworkOperators(project.Guid))
                            this.symbolLibManager.DeleteNetworkOperator(item.Guid);

                        // The project row itself is deleted only after every dependent listed
                        // above has been removed.
                        cnt += this.DeleteItem(ObjectType.Project, project.Guid);

                        // Roles are taken from the passed object's ObjectRoles as held in memory,
                        // and are deleted after the project row.
                        this.deleteRoles(project.ObjectRoles);

                        break;

                    // The order is: distribution plans first, then working days, metering points
                    // and area marks, then the location row, and the roles last.
                    case ObjectType.Location:
                        Location location = iObject as Location;
                        DistributionPlanCollection distributionPlans = new DistributionPlanCollection();

                        distributionPlans.AddRange(location.DistributionPlans);

                        cnt += this.DeleteItem(distributionPlans);

                        this.DeleteWorkingDays(location.Guid, ObjectType.Location);

                        // Each metering point goes through the MeteringPoint case, so its
                        // assignments, charts and documents are removed before its row.
                        foreach (MeteringPoint item in this.GetMeteringPointsOfLocation(location.Guid, true))
                            cnt += this.DeleteItem(item);

                        foreach (D3AreaMark dam in this.GetAreaMarksOfLocation(location.Guid))
                            this.DeleteAreaMark(dam.Guid);

                        cnt += this.DeleteItem(ObjectType.Location, location.Guid);

                        this.deleteRoles(location.ObjectRoles);

                        break;

                    case ObjectType.Locations:
                        // Reuses the locations variable declared in the Project case; all switch
                        // sections share one scope.
                        locations = iObject as LocationCollection;

                        foreach (Location item in locations)
                            cnt += DeleteItem(item);

                        break;

                    case ObjectType.DistributingPlant:
                        var distributingPlant = iObject as DistributingPlant;

                        // The plant's paint object references are deleted through their collection
                        // case. Each one first clears its link to a linked item.
                        cnt += DeleteItem(distributingPlant.PaintObjectReferences);

                        // Touches the parent plan here, and the private overload touches it again
                        // through GetInfo. Both attempts swallow their failures.
                        try { this.TouchItem(distributingPlant.ParentGuid, ObjectType.DistributionPlan, true); }
                        catch { }

                        #region Delete gathered ids for foreign key constraint
                        // Gathers only the summary points that are set. For example, if just
                        // SumOfInputs and Difference are non-null, the list holds two Guids.
                        List<Guid> ids = new List<Guid>();

                        if (distributingPlant.SumOfInputs != null)
                            ids.Add(distributingPlant.SumOfInputs.Guid);
                        if (distributingPlant.SumOfOutputs != null)
                            ids.Add(distributingPlant.SumOfOutputs.Guid);
                        if (distributingPlant.SumOfExternalFeedings != null)
                            ids.Add(distributingPlant.SumOfExternalFeedings.Guid);
                        if (distributingPlant.SumOfInternalFeedings != null)
                            ids.Add(distributingPlant.SumOfInternalFeedings.Guid);
                        if (distributingPlant.SumOfConsumptions != null)
                            ids.Add(distributingPlant.SumOfConsumptions.Guid);

                        if (distributingPlant.Difference != null)
                            ids.Add(distributingPlant.Difference.Guid);

                        // For each summary point, its cost-center, energy-benefit, OBIS-code and
                        // contract assignments are removed. The points themselves are not deleted
                        // in this loop.
                        foreach (Guid id in ids)
                        {
                            foreach (CostCenterAssignment cca in GetCostCenterAssignments(id))
                                this.DeleteCostCenterAssignment(cca);

                            foreach (EnergyBenefitAssignment eba in GetEnergyBenefitAssignments(id))
                                this.DeleteEnergyBenefitAssignment(eba);

                            foreach (ObisCodeOfMeteringPoint oc in this.GetObisCodesOfMeteringPoint(id, false))
                                this.DeleteObisCodeOfMeteringPoint(oc);

                            foreach (ContractAssignment ca in this.GetContractAssignmentsOfMeteringPoint(id))
                                this.DeleteContractAssignment(ca.Guid);
                        }
                        #endregion

                        // System metering points of the plant are deleted once their assignments
                        // above are gone.
                        this.DeleteSystemMeteringPointsOfDistributingPlant(distributingPlant.Guid);

                        // The remaining metering points are detached rather than deleted. Each one
                        // becomes a NET paint object with an Arrow connector and an empty
                        // DistributingPlantID, and is stored again.
                        foreach (MeteringPoint mp in GetMeteringPointsOfDistributingPlant(distributingPlant.Guid, false))
                        {
                            mp.PaintObjectType = PaintObjectType.NET;
                            mp.ConnectorType = ConnectorType.Arrow;
                            mp.DistributingPlantID = Guid.Empty;
                            this.StoreItem(mp, false);
                        }

                        // The plant's procedures are dropped before its row is deleted.
                        this.dropProceduresOfDistributingPlant(distributingPlant.Guid);
                        cnt += DeleteItem(ObjectType.DistributingPlant, distributingPlant.Guid);

                        break;

                    case ObjectType.DistributingPlants:
                        var distributingPlants = iObject as DistributingPlantCollection;

                        foreach (DistributingPlant item in distributingPlants)
                            cnt += this.DeleteItem(item);

                        break;

                    // Plants are deleted first, so their own metering points have already been
                    // detached. Then the plan's procedures are dropped and its metering points are
                    // deleted with full cleanup.
                    case ObjectType.DistributionPlan:
                        var distributionPlan = iObject as DistributionPlan;
                        distributingPlants = new DistributingPlantCollection();

                        distributingPlants.AddRange(distributionPlan.DistributingPlants);

                        cnt += this.DeleteItem(distributingPlants);

                        this.dropProceduresOfDistributionPlan(distributionPlan.Guid);

                        foreach (MeteringPoint mp in GetMeteringPointsOfDistributionPlan(distributionPlan.Guid, false, false))
                            cnt += this.DeleteItem(mp);

                        #region Delete gathered ids for foreign key constraint
                        // Reuses ids from the DistributingPlant case. For the plan's summary
                        // points, only OBIS codes and contract assignments are removed;
                        // cost-center and energy-benefit assignments are left alone.
                        ids = new List<Guid>();

                        if (distributionPlan.SumOfFeedings != null)
                            ids.Add(distributionPlan.SumOfFeedings.Guid);
                        if (distributionPlan.SumOfExternalFeedings != null)
                            ids.Add(distributionPlan.SumOfExternalFeedings.Guid);
                        if (distributionPlan.SumOfInternalFeedings != null)
                            ids.Add(distributionPlan.SumOfInternalFeedings.Guid);
                        if (distributionPlan.SumOfConsumptions != null)
                            ids.Add(distributionPlan.SumOfConsumptions.Guid);

                        if (distributionPlan.SumOfDifferences != null)
                            ids.Add(distributionPlan.SumOfDifferences.Guid);

                        foreach (Guid id in ids)
                        {
                            foreach (ObisCodeOfMeteringPoint oc in this.GetObisCodesOfMeteringPoint(id, false))
                                this.DeleteObisCodeOfMeteringPoint(oc);

                            foreach (ContractAssignment ca in this.GetContractAssignmentsOfMeteringPoint(id))
                                this.DeleteContractAssignment(ca.Guid);
                        }
                        #endregion
                        // System metering points of the plan are deleted after the summary points'
                        // assignments.
                        this.DeleteSystemMeteringPointsOfDistributionPlan(distributionPlan.Guid);

                        #region DistributionPlanFolders
                        // Each root folder's subtree is removed bottom-up through
                        // deleteChildFolders before the root folder itself.
                        foreach (DistributionPlanFolder folder in GetDistributionPlanRootFolders(distributionPlan.Guid))
                        {
                            deleteChildFolders(folder);
                            this.DeleteDistributionPlanFolder(folder);
                        }
                        #endregion
                        // Market locations and read sectors of the plan are deleted before the
                        // plan row.
                        foreach (MarketLocation item in GetMarketLocationsOfDistributionPlan(distributionPlan.Guid))
                            this.DeleteMarketLocation(item.Guid);

                        foreach (ReadSector rs in this.GetReadSectors(distributionPlan.Guid))
                            this.DeleteReadSector(rs.Guid);

                        cnt += this.DeleteItem(ObjectType.DistributionPlan, distributionPlan.Guid);

                        // Roles are again taken from the in-memory object and deleted after the
                        // row.
                        this.deleteRoles(distributionPlan.ObjectRoles);

                        break;

                    case ObjectType.DistributionPlans:
                        distributionPlans = iObject as DistributionPlanCollection;

                        foreach (DistributionPlan item in distributionPlans)
                            cnt += this.DeleteItem(item);

                        break;

                    case ObjectType.MeteringPoint:
                        var meteringPoint = iObject as MeteringPoint;


                        // Every assignment that refers to the metering point is removed before its
                        // row: cost centers, energy benefits, OBIS codes, contracts and load
                        // profile models.
                        foreach (CostCenterAssignment cca in GetCostCenterAssignments(meteringPoint.Guid))
                            this.DeleteCostCenterAssignment(cca);

                        foreach (EnergyBenefitAssignment eba in GetEnergyBenefitAssignments(meteringPoint.Guid))
                            this.DeleteEnergyBenefitAssignment(eba);

                        foreach (ObisCodeOfMeteringPoint oc in this.GetObisCodesOfMeteringPoint(meteringPoint.Guid, false))
                            this.DeleteObisCodeOfMeteringPoint(oc);

                        foreach (ContractAssignment ca in this.GetContractAssignmentsOfMeteringPoint(meteringPoint.Guid))
                            this.DeleteContractAssignment(ca.Guid);

                        foreach (LoadProfileModelAssignment lpma in this.GetLoadProfileModelAssignmentsOfMeteringPoint(meteringPoint.Guid))
                            this.DeleteLoadProfileModelAssignment(lpma.Guid);

                        // A chart collection exists for some metering points but not all, hence
                        // the null check before deleting it.
                        var chartCollection = this.GetChartCollectionForObject(meteringPoint.ObjectType, meteringPoint.Guid);

                        if (chartCollection != null)
                            this.DeleteChartCollection(chartCollection.Guid);

                        // Paint object references that point at this metering point are kept but
                        // unlinked: MeteringPoint is set to null and the reference is stored
                        // again.
                        foreach (PaintObjectReference pbr in this.GetPaintObjectReferencesOfMeteringPoint(meteringPoint.Guid, false))
                        {
                            pbr.MeteringPoint = null;
                            this.StoreItem(pbr, false);
                        }

                        // Stored documents attached to the metering point are deleted before its
                        // row.
                        foreach (StoredDocument sd in this.GetStoredDocuments(ObjectType.MeteringPoint, meteringPoint.Guid, false, false))
                            this.DeleteStoredDocument(sd.Guid);

                        cnt += this.DeleteItem(ObjectType.MeteringPoint, meteringPoint.Guid);

                        break;

                    case ObjectType.MeteringPoints:
                        var meteringPoints = iObject as MeteringPointCollection;

                        foreach (MeteringPoint item in meteringPoints)
                            cnt += this.DeleteItem(item);

                        break;

                    case ObjectType.PaintObject:
                        var paintObject = iObject as PaintObject;

                        cnt += this.DeleteItem(ObjectType.PaintObject, paintObject.Guid);
                        break;

                    case ObjectType.PaintObjects:
                        var paintObjectCollection = iObject as PaintObjectCollection;

                        foreach (PaintObject item in paintObjectCollection)
                            cnt += this.DeleteItem(item);

                        break;

                    case ObjectType.PaintObjectReference:
                        var paintObjectReference = iObject as PaintObjectReference;
                        // A reference whose LinkedItemGuid is empty has no linked item to clear.
                        // Otherwise UpdateLinkedItem is called with Guid.Empty before the
                        // reference row is deleted.
                        Guid emptyGuid = Guid.Empty;

                        if (!emptyGuid.Equals(paintObjectReference.LinkedItemGuid))
                            this.UpdateLinkedItem(paintObjectReference.LinkedItemGuid, Guid.Empty);

                        cnt += this.DeleteItem(ObjectType.PaintObjectReference, paintObjectReference.Guid);

                        break;

                    case ObjectType.PaintObjectReferenceCollection:
                        var paintObjectReferences = iObject as PaintObjectReferenceCollection;

                        foreach (PaintObjectReference item in paintObjectReferences)
                            cnt += this.DeleteItem(item);

                        break;

                    default:
                        break;
                }
            }
            catch (Exception er)
            {
                Log.LogEntry(99, er.ToString(), LogCategories.General, TraceEventType.Error);
                throw;
            }

            // The count is 0 for types handled by default, and for empty collections.
            return cnt;
        }

        /// <summary>
        /// Deletes the subtree depth-first, leaves before parents. For example, with root A holding
        /// B holding C, it deletes C, then B, and the caller deletes A. The recursion depth equals
        /// the folder nesting depth.
        /// </summary>
        private void deleteChildFolders(DistributionPlanFolder folder)
        {
            foreach (DistributionPlanFolder dpf in this.GetDistributionPlanChildFolders(folder.Guid))
            {
                deleteChildFolders(dpf);
                this.DeleteDistributionPlanFolder(dpf);
            }
        }

        /// <summary>
        /// Deletes all the MeteringPoints that a distributed in a DistributingPlant and are system generated.
        /// Those system generated MeteringPoints are a result of the optimization.
        /// </summary>
        /// <param name="distributingPlantGuid">Is the Guid of the distributing plant.</param>
        /// <returns>Returns the number of MeteringPoints that were deleted.</returns>
        public int DeleteSystemMeteringPointsOfDistributingPlant(Guid distributingPlantGuid)
        {
            // Unlike the private DeleteItem, this method sets up the database before checking
            // AppContext. Its exceptions are logged with id 99 and rethrown.
            try
            {
                this.initDatabase();

                if (this.AppContext == null)
                    throw new System.Security.SecurityException(VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);

                // The procedure selects the points by the distributing plant's id.
                using (DbCommand dbCommand = this.db.GetStoredProcCommand("system_MeteringPoints_Of_DistributingPlants_DeleteByDistributingPlantID"))
                {
                    this.db.AddInParameter(dbCommand, "DistributingPlantID", DbType.Guid, distributingPlantGuid);

                    // The result is kept so the cache can be cleaned before it is returned.
                    var result = ExecuteNonQuery(db, dbCommand);

                    try
                    {
                        // Evicts every cached metering point whose DistributingPlantID matches,
                        // not only the system-generated ones. Errors here are swallowed so the
                        // database result is still returned.
                        foreach (var item in meteringPointCache.Values.Where(o => o.DistributingPlantID == distributingPlantGuid))
                        {
                            MeteringPointBase dummy;
                            meteringPointCache.TryRemove(item.Guid, out dummy);
                        }
                    }
                    catch { }

                    return result;
                }
            }
            catch (Exception er)
            {
                Log.LogEntry(99, er.ToString(), LogCategories.General, TraceEventType.Error);
                throw;
            }
        }

        #endregion
    }
    
}

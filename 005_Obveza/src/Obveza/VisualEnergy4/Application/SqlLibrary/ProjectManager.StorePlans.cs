/*
 * Persists the distribution hierarchy through stored procedures and keeps the in-memory caches in
 * step with what was written. storeDistributionPlans walks the plans it is given and calls
 * storeDistributionPlan for each. That method writes the plan row, ensures its five summary system
 * metering points exist, stores them, writes roles and refreshes the object cache. When
 * storeChilds is true it descends into storeDistributingPlants and storeDistributingPlant, which
 * do the same for each plant with six system points and then synchronise its paint object
 * references. Every store method needs an authenticated AppContext and calls initDatabase before
 * touching db. The remaining helpers build the names of per-object generated query procedures and
 * drop them, ignoring every failure.
 */
using System;
using System.Collections.Concurrent;
using System.Data.Common;
using System.Data.SqlClient;
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Definitions.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Linq;
using System.Collections.ObjectModel;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Obis;
using System.Drawing;
using System.Data;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    public partial class ProjectManager : ManagerBase, IEnergyMeterReadingDAL, ITariffDAL, IFileInfoDAL, ILoadProfileDAL, IExportSettingsDAL
    {
        /// <summary>
        /// Stores the metering point in the database and updates the object cache.
        /// </summary>
        /// <param name="meteringPoint">The metering point to store.</param>
        /// <returns>Returns the rows affected by last SQL-statement.</returns>
        private int storeMeteringPoint(MeteringPoint meteringPoint, bool storeChilds)
        {
            // The catch only rethrows, so callers receive the original exception and stack trace,
            // and nothing after the failing step runs, including the cache update.
            try
            {
                // Without an authenticated context nothing is written, and AppContext.UserName is
                // needed below as the ChangedBy value.
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                // db is only usable after initDatabase, so it must run before the stored procedure
                // command is built.
                initDatabase();

                using (DbCommand cmd = db.GetStoredProcCommand("project_MeteringPoints_Update"))
                {
                    db.AddInParameter(cmd, "ID", DbType.Guid, meteringPoint.Guid);
                    db.AddInParameter(cmd, "Name", DbType.String, meteringPoint.Name);
                    // The identification is stored upper-cased, so identifications differing only
                    // in letter case end up identical in the database; a null Identification
                    // throws here before anything is executed.
                    db.AddInParameter(cmd, "Identification", DbType.String, meteringPoint.Identification.ToUpper());
                    db.AddInParameter(cmd, "ChangedBy", DbType.String, AppContext.UserName);
                    db.AddInParameter(cmd, "Condition", DbType.String, meteringPoint.Condition.ToString());

                    // System metering points carry no network operator, so the column is written
                    // as NULL rather than the point's NetworkOperatorID.
                    if (meteringPoint.DataSourceType == VisualEnergy4.Definitions.Data.DataSourceType.System)
                    {
                        db.AddInParameter(cmd, "NetworkOperatorID", DbType.Guid, null);
                    }
                    else
                    {
                        db.AddInParameter(cmd, "NetworkOperatorID", DbType.Guid, meteringPoint.NetworkOperatorID);
                    }

                    db.AddInParameter(cmd, "ObisGroupA", DbType.Byte, (byte)meteringPoint.ObisGroupA);
                    db.AddInParameter(cmd, "Number", DbType.String, meteringPoint.Number);
                    db.AddInParameter(cmd, "InstallationPoint", DbType.String, meteringPoint.InstallationPoint);
                    db.AddInParameter(cmd, "PaintObjectType", DbType.String, meteringPoint.PaintObjectType.ToString());
                    db.AddInParameter(cmd, "ConnectorType", DbType.String, meteringPoint.ConnectorType.ToString());
                    db.AddInParameter(cmd, "NumDigits", DbType.Byte, meteringPoint.NumDigits);
                    db.AddInParameter(cmd, "NumDecimals", DbType.Byte, meteringPoint.NumDecimals);
                    db.AddInParameter(cmd, "Factor", DbType.Decimal, meteringPoint.Factor);
                    // Guid.Empty is the in-memory marker for "not set" and is translated to a
                    // database NULL; the same mapping is applied to DeviceID, LocationID,
                    // DistributingPlantID and ReadSectorID below.
                    if (meteringPoint.RegisteredServerID.Equals(Guid.Empty))
                    {
                        db.AddInParameter(cmd, "RegisteredServerID", DbType.Guid, null);
                    }
                    else
                    {
                        db.AddInParameter(cmd, "RegisteredServerID", DbType.Guid, meteringPoint.RegisteredServerID);
                    }
                    db.AddInParameter(cmd, "RegisteredServerPort", DbType.Int32, meteringPoint.RegisteredServerPort);
                    if (meteringPoint.DeviceID.Equals(Guid.Empty))
                    {
                        db.AddInParameter(cmd, "DeviceID", DbType.Guid, null);
                    }
                    else
                    {
                        db.AddInParameter(cmd, "DeviceID", DbType.Guid, meteringPoint.DeviceID);
                    }

                    // The two data source cases fill the hierarchy keys differently: a System
                    // point gets no distribution plan and passes its LocationID and ProjectID
                    // through as they are, while any other point is tied to a distribution plan
                    // and has missing location and project keys derived from it.
                    if (meteringPoint.DataSourceType == VisualEnergy4.Definitions.Data.DataSourceType.System)
                    {
                        db.AddInParameter(cmd, "DistributionPlanID", DbType.Guid, null);

                        if (meteringPoint.LocationID.Equals(Guid.Empty))
                        {
                            db.AddInParameter(cmd, "LocationID", DbType.Guid, null);
                        }
                        else
                        {
                            db.AddInParameter(cmd, "LocationID", DbType.Guid, meteringPoint.LocationID);
                        }
                        db.AddInParameter(cmd, "ProjectID", DbType.Guid, meteringPoint.ProjectID);
                    }
                    else
                    {
                        db.AddInParameter(cmd, "DistributionPlanID", DbType.Guid, meteringPoint.DistributionPlanID);

                        // The derived IDs are written back onto the metering point object itself,
                        // so the caller's instance and the cached entry both hold the filled-in
                        // keys after the call.
                        if (meteringPoint.LocationID.Equals(Guid.Empty))
                        {
                            // Walks up the hierarchy by ParentGuid: the plan's parent is taken as
                            // the location, and the location's parent as the project. For example,
                            // a point in plan P, whose parent is location L under project R, gets
                            // LocationID = L and ProjectID = R.
                            ObjectInfo distributionPlanInfo = GetInfo(ObjectType.DistributionPlan, meteringPoint.DistributionPlanID);
                            ObjectInfo locationInfo = GetInfo(ObjectType.Location, distributionPlanInfo.ParentGuid);
                            meteringPoint.LocationID = locationInfo.Guid;
                            meteringPoint.ProjectID = locationInfo.ParentGuid;
                        }
                        else if (meteringPoint.ProjectID.Equals(Guid.Empty))
                        {
                            ObjectInfo locationInfo = GetInfo(ObjectType.Location, meteringPoint.LocationID);
                            meteringPoint.ProjectID = locationInfo.ParentGuid;
                        }

                        db.AddInParameter(cmd, "ProjectID", DbType.Guid, meteringPoint.ProjectID);
                        db.AddInParameter(cmd, "LocationID", DbType.Guid, meteringPoint.LocationID);
                    }

                    if (meteringPoint.DistributingPlantID.Equals(Guid.Empty))
                    {
                        db.AddInParameter(cmd, "DistributingPlantID", DbType.Guid, null);
                    }
                    else
                    {
                        db.AddInParameter(cmd, "DistributingPlantID", DbType.Guid, meteringPoint.DistributingPlantID);
                    }
                    if (meteringPoint.ReadSectorID.Equals(Guid.Empty))
                    {
                        db.AddInParameter(cmd, "ReadSectorID", DbType.Guid, null);
                    }
                    else
                    {
                        db.AddInParameter(cmd, "ReadSectorID", DbType.Guid, meteringPoint.ReadSectorID);
                    }
                    db.AddInParameter(cmd, "ReadOrder", DbType.Int16, meteringPoint.ReadOrder);
                    db.AddInParameter(cmd, "DataSourceType", DbType.String, meteringPoint.DataSourceType.ToString());

                    // Performance indicator properties are only persisted for System points; for
                    // all other points the column is explicitly cleared with NULL.
                    if (meteringPoint.DataSourceType == VisualEnergy4.Definitions.Data.DataSourceType.System)
                    {
                        db.AddInParameter(cmd, "PerformanceIndicatorProperties", DbType.String, meteringPoint.PerformanceIndicatorProperties);
                    }
                    else
                    {
                        db.AddInParameter(cmd, "PerformanceIndicatorProperties", DbType.String, null);
                    }

                    // The returned count is the rows affected by this one stored procedure call,
                    // and it becomes the method's result.
                    int c = ExecuteNonQuery(db, cmd);

                    // The cache is updated only after the database call returned without throwing;
                    // the update lambda returns the same instance, so the stored object replaces
                    // any previous entry under the same Guid.
                    meteringPointCache.AddOrUpdate(meteringPoint.Guid,
                        meteringPoint,
                        (key, oldValue) => meteringPoint);
                    return c;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Stores the metering point in the database and updates the object cache.
        /// </summary>
        /// <param name="meteringPoint">The metering point to store.</param> 
        private int storeMeteringPoint(SystemMeteringPoint meteringPoint)
        {
            // Declared outside the try because the command is created inside one of two branches
            // and must still be disposed in the finally block.
            DbCommand cmd = null;
            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();

                // The location supplies the country short name and zip code that go into the
                // identification.
                Location location = GetLocation(meteringPoint.LocationID, false);

                // A point belonging to a distributing plant uses the "100000" prefix and the
                // distributing plant procedure with DistributingPlantID; every other point uses
                // "000000" and the distribution plan procedure with DistributionPlanID. The same
                // prefixes are used by storeDistributionPlan and storeDistributingPlant when
                // refreshing identifications.
                if (meteringPoint.DataSourceType == VisualEnergy4.Definitions.Data.DataSourceType.DistributingPlant)
                {
                    // Any exception while rebuilding the identification, including a null location
                    // or a missing part of its address chain, is swallowed; the point keeps its
                    // previous identification and is still stored.
                    try
                    {
                        meteringPoint.UpdateIdentification("100000", location.Address.City.Region.Country.ShortName, location.Address.City.Zip);
                    }
                    catch { }

                    cmd = db.GetStoredProcCommand("system_MeteringPoints_Of_DistributingPlants_Update");

                    db.AddInParameter(cmd, "DistributingPlantID", DbType.Guid, meteringPoint.DistributingPlantID);
                }
                else
                {
                    try
                    {
                        meteringPoint.UpdateIdentification("000000", location.Address.City.Region.Country.ShortName, location.Address.City.Zip);
                    }
                    catch { }

                    cmd = db.GetStoredProcCommand("system_MeteringPoints_Of_DistributionPlans_Update");

                    db.AddInParameter(cmd, "DistributionPlanID", DbType.Guid, meteringPoint.DistributionPlanID);
                }

                db.AddInParameter(cmd, "ID", DbType.Guid, meteringPoint.Guid);
                // The point type enum is cast to a byte, so the database holds its numeric value
                // rather than its name.
                db.AddInParameter(cmd, "Type", DbType.Byte, (byte)meteringPoint.MeteringPointType);
                db.AddInParameter(cmd, "Name", DbType.String, meteringPoint.Name);
                db.AddInParameter(cmd, "Identification", DbType.String, meteringPoint.Identification.ToUpper());
                db.AddInParameter(cmd, "ObisGroupA", DbType.Byte, (byte)meteringPoint.ObisGroupA);
                db.AddInParameter(cmd, "Number", DbType.String, meteringPoint.Number);
                db.AddInParameter(cmd, "Formula", DbType.String, meteringPoint.Formula);
                db.AddInParameter(cmd, "CSharpFormula", DbType.String, meteringPoint.CSharpFormula);
                db.AddInParameter(cmd, "HumanReadableFormula", DbType.String, meteringPoint.HumanReadableFormula);

                // The row count of this single stored procedure call is what callers receive.
                int c = ExecuteNonQuery(db, cmd);

                // As with ordinary metering points, the cache is only refreshed after a successful
                // write, and the same instance replaces any cached entry.
                meteringPointCache.AddOrUpdate(meteringPoint.Guid,
                    meteringPoint,
                    (key, oldValue) => meteringPoint);
                return c;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // The command is disposed whether the store succeeded or threw; it stays null only
                // if the authentication check or initDatabase failed first.
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
        }

        /// <summary>
        /// Stores the distribution plans in the database and updates the object cache.
        /// </summary>
        /// <param name="distributionPlans">The distribution plans to store.</param>
        /// <param name="storeChilds">True if decendant objects in hierarchy should be stored; otherwise false.</param>
        /// <returns>Returns the rows affected by all last SQL-statements.</returns>
        private int storeDistributionPlans(ReadOnlyCollection<DistributionPlan> distributionPlans, bool storeChilds)
        {
            try
            {
                // The result is the sum of each plan's count; an empty collection returns 0, and
                // the first plan that throws stops the loop, so later plans are not stored.
                int c = 0;
                foreach (DistributionPlan distributionPlan in distributionPlans)
                {
                    c += storeDistributionPlan(distributionPlan, storeChilds);
                }
                return c;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Stores the distribution plan in the database and updates the object cache.
        /// </summary>
        /// <param name="distributionPlan">The distribution plan to store.</param>
        /// <param name="storeChilds">True if decendant objects in hierarchy should be stored; otherwise false.</param>
        /// <returns>Returns the rows affected by all last SQL-statements.</returns>
        private int storeDistributionPlan(DistributionPlan distributionPlan, bool storeChilds)
        {
            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();

                // The plan's name is always overwritten with the name of its user medium before
                // being written, so a name set directly on the plan does not survive a store.
                UserMedium userMedium = getUserMedium(distributionPlan.UserMediumId);
                distributionPlan.Name = userMedium.Name;

                using (DbCommand cmd = db.GetStoredProcCommand("project_DistributionPlans_Update"))
                {
                    db.AddInParameter(cmd, "ID", DbType.Guid, distributionPlan.Guid);
                    db.AddInParameter(cmd, "Name", DbType.String, distributionPlan.Name);
                    db.AddInParameter(cmd, "LocationID", DbType.Guid, distributionPlan.ParentGuid);
                    db.AddInParameter(cmd, "ObisGroupA", DbType.Byte, (byte)distributionPlan.ObisGroupA);
                    db.AddInParameter(cmd, "ChangedBy", DbType.String, AppContext.UserName);

                    // The plan's ParentGuid is used as the location key; the location is needed
                    // both to construct missing system points and to rebuild their
                    // identifications.
                    Location location = GetLocation(distributionPlan.ParentGuid, false);

                    // Each summary point is created lazily the first time the plan is stored; on
                    // later stores the existing point keeps its Guid but gets its name and
                    // identification recomputed, so changes to the plan or the location's address
                    // carry over.
                    if (distributionPlan.SumOfFeedings == null)
                    {
                        distributionPlan.SumOfFeedings = new SystemMeteringPoint(location, distributionPlan, SystemMeteringPoint.SystemMeteringPointType.SumOfFeedings);
                    }
                    else
                    {
                        distributionPlan.SumOfFeedings.UpdateName(distributionPlan);
                        distributionPlan.SumOfFeedings.UpdateIdentification("000000", location.Address.City.Region.Country.ShortName, location.Address.City.Zip);
                    }
                    
                    if (distributionPlan.SumOfExternalFeedings == null)
                    {
                        distributionPlan.SumOfExternalFeedings = new SystemMeteringPoint(location, distributionPlan, SystemMeteringPoint.SystemMeteringPointType.SumOfExternalFeedings);
                    }
                    else
                    {
                        distributionPlan.SumOfExternalFeedings.UpdateName(distributionPlan);
                        distributionPlan.SumOfExternalFeedings.UpdateIdentification("000000", location.Address.City.Region.Country.ShortName, location.Address.City.Zip);
                    }

                    if (distributionPlan.SumOfInternalFeedings == null)
                    {
                        distributionPlan.SumOfInternalFeedings = new SystemMeteringPoint(location, distributionPlan, SystemMeteringPoint.SystemMeteringPointType.SumOfInternalFeedings);
                    }
                    else
                    {
                        distributionPlan.SumOfInternalFeedings.UpdateName(distributionPlan);
                        distributionPlan.SumOfInternalFeedings.UpdateIdentification("000000", location.Address.City.Region.Country.ShortName, location.Address.City.Zip);
                    }
                    if (distributionPlan.SumOfDifferences == null)
                    {
                        distributionPlan.SumOfDifferences = new SystemMeteringPoint(location, distributionPlan, SystemMeteringPoint.SystemMeteringPointType.SumOfDifferences);
                    }
                    else
                    {
                        distributionPlan.SumOfDifferences.UpdateName(distributionPlan);
                        distributionPlan.SumOfDifferences.UpdateIdentification("000000", location.Address.City.Region.Country.ShortName, location.Address.City.Zip);
                    }

                    if (distributionPlan.SumOfConsumptions == null)
                    {
                        distributionPlan.SumOfConsumptions = new SystemMeteringPoint(location, distributionPlan, SystemMeteringPoint.SystemMeteringPointType.SumOfConsumptions);
                    }
                    else
                    {
                        distributionPlan.SumOfConsumptions.UpdateName(distributionPlan);
                        distributionPlan.SumOfConsumptions.UpdateIdentification("000000", location.Address.City.Region.Country.ShortName, location.Address.City.Zip);
                    }

                    // CostCenterID follows the Guid.Empty-to-NULL rule, while UserMediumID is
                    // always passed as it is.
                    db.AddInParameter(cmd, "UserMediumID", DbType.Guid, distributionPlan.UserMediumId);
                    if (distributionPlan.CostCenterId.Equals(Guid.Empty))
                    {
                        db.AddInParameter(cmd, "CostCenterID", DbType.Guid, null);
                    }
                    else
                    {
                        db.AddInParameter(cmd, "CostCenterID", DbType.Guid, distributionPlan.CostCenterId);
                    }
                    db.AddInParameter(cmd, "AssignedLicences", DbType.Int32, distributionPlan.AssignedLicences);  

                    // The plan row is written before its system metering points, and only this
                    // call's count goes into c.
                    int c = ExecuteNonQuery(db, cmd);

                    // The counts returned by these five calls are discarded, so the method's
                    // result does not include rows written for the system points.
                    storeMeteringPoint(distributionPlan.SumOfFeedings);
                    storeMeteringPoint(distributionPlan.SumOfExternalFeedings);
                    storeMeteringPoint(distributionPlan.SumOfInternalFeedings);                    
                    storeMeteringPoint(distributionPlan.SumOfDifferences);
                    storeMeteringPoint(distributionPlan.SumOfConsumptions);

                    // The plan's roles are written after the plan and its points, with null as the
                    // first argument.
                    createRoles(null, distributionPlan.ObjectRoles);

                    // The object cache is refreshed only after the plan row and its system points
                    // were written without an exception.
                    updateObjectCache(distributionPlan);

                    // With storeChilds, each distributing plant of the plan is stored as well, and
                    // their counts are added to c; they in turn pass storeChilds on to their paint
                    // object references.
                    if (storeChilds)
                    {
                        // Children are stored after the plan row, so storeDistributingPlant can
                        // find this plan through GetDistributionPlan when it looks up its parent.
                        c += storeDistributingPlants(distributionPlan.DistributingPlants, storeChilds);
                    }


                    return c;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Stores the distributing plants in the database and updates the object cache.
        /// </summary>
        /// <param name="distributingPlants">The distributing plants to store.</param>
        /// <param name="storeChilds">True if decendant objects in hierarchy should be stored; otherwise false.</param>
        /// <returns>Returns the rows affected by all last SQL-statements.</returns>
        private int storeDistributingPlants(ReadOnlyCollection<DistributingPlant> distributingPlants, bool storeChilds)
        {
            try
            {
                // Same pattern as the plan collection: counts are summed, an empty collection
                // yields 0, and the first exception ends the loop.
                int c = 0;
                foreach (DistributingPlant distributingPlant in distributingPlants)
                {
                    c += storeDistributingPlant(distributingPlant, storeChilds);
                }
                return c;
            }
            catch (Exception)
            {
                throw;
            }
        }
        
        /// <summary>
        /// Stores the distributing plant in the database and updates the object cache.
        /// </summary>
        /// <param name="distributingPlant">The distributing plant to store.</param>
        /// <param name="storeChilds">True if decendant objects in hierarchy should be stored; otherwise false.</param>
        /// <returns>Returns the rows affected by last SQL-statement.</returns>
        private int storeDistributingPlant(DistributingPlant distributingPlant, bool storeChilds)
        {
            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();

                // The plant's ParentGuid must resolve to an existing distribution plan; otherwise
                // the store is aborted before any database write.
                DistributionPlan distributionPlan = GetDistributionPlan(distributingPlant.ParentGuid, false);
                if (distributionPlan == null)
                {
                    throw new InvalidOperationException("Distribution plan could not be found!");
                }

                // A plant always takes its OBIS group A from its distribution plan, overwriting
                // whatever value it held.
                distributingPlant.ObisGroupA = distributionPlan.ObisGroupA;

                // The location is found through the plan's ParentGuid, one level above the plant.
                Location location = GetLocation(distributionPlan.ParentGuid, false);
                if (location == null)
                {
                    throw new InvalidOperationException("Location could not be found!");
                }

                VisualEnergy4.Definitions.Common.Region region = symbolLibManager.GetRegion(location.Address.City.RegionId);
                VisualEnergy4.Definitions.Common.Country country = symbolLibManager.GetCountry(region.CountryId);

                using (DbCommand cmd = db.GetStoredProcCommand("project_DistributingPlants_Update"))
                {
                    db.AddInParameter(cmd, "ID", DbType.Guid, distributingPlant.Guid);
                    db.AddInParameter(cmd, "Name", DbType.String, distributingPlant.Name);
                    db.AddInParameter(cmd, "DistributionPlanID", DbType.Guid, distributingPlant.ParentGuid);
                    db.AddInParameter(cmd, "ChangedBy", DbType.String, AppContext.UserName);
                    // A plant without an officer is stored with an empty user name rather than
                    // NULL.
                    if (distributingPlant.Officer != null)
                    {
                        db.AddInParameter(cmd, "UserName", DbType.String, distributingPlant.Officer.Name);
                    }
                    else
                    {
                        db.AddInParameter(cmd, "UserName", DbType.String, "");
                    }
                    db.AddInParameter(cmd, "Location", DbType.String, distributingPlant.Location);
                    db.AddInParameter(cmd, "Manufacturer", DbType.String, distributingPlant.Manufacturer);

                    // The colour is stored as its packed 32-bit ARGB value.
                    db.AddInParameter(cmd, "BackColorArgb", DbType.Int32, distributingPlant.Color.ToArgb());
                    // If reading ImageData throws, the plant is still stored, with a NULL image.
                    try
                    {
                        db.AddInParameter(cmd, "Image", DbType.Binary, distributingPlant.ImageData);
                    }
                    catch (Exception)
                    {
                        db.AddInParameter(cmd, "Image", DbType.Binary, null);
                    }

                    db.AddInParameter(cmd, "ObisGroupA", DbType.Byte, (byte)distributingPlant.ObisGroupA);
                    db.AddInParameter(cmd, "Row", DbType.Byte, distributingPlant.Row);
                    db.AddInParameter(cmd, "Column", DbType.Byte, distributingPlant.Column);

                    // Six system points are ensured for every plant in the same way as for plans:
                    // created when missing, otherwise renamed and given a fresh identification
                    // with the "100000" prefix.
                    if (distributingPlant.SumOfInputs == null)
                    {
                        distributingPlant.SumOfInputs = new SystemMeteringPoint(location, distributingPlant, SystemMeteringPoint.SystemMeteringPointType.SumOfInputs);
                    }
                    else
                    {
                        distributingPlant.SumOfInputs.UpdateName(distributingPlant);
                        distributingPlant.SumOfInputs.UpdateIdentification("100000", location.Address.City.Region.Country.ShortName, location.Address.City.Zip);
                    }


                    if (distributingPlant.SumOfExternalFeedings == null)
                    {
                        distributingPlant.SumOfExternalFeedings = new SystemMeteringPoint(location, distributingPlant, SystemMeteringPoint.SystemMeteringPointType.SumOfExternalFeedings);
                    }
                    else
                    {
                        distributingPlant.SumOfExternalFeedings.UpdateName(distributingPlant);
                        distributingPlant.SumOfExternalFeedings.UpdateIdentification("100000", location.Address.City.Region.Country.ShortName, location.Address.City.Zip);
                    }
                    
                    if (distributingPlant.SumOfInternalFeedings == null)
                    {
                        distributingPlant.SumOfInternalFeedings = new SystemMeteringPoint(location, distributingPlant, SystemMeteringPoint.SystemMeteringPointType.SumOfInternalFeedings);
                    }
                    else
                    {
                        distributingPlant.SumOfInternalFeedings.UpdateName(distributingPlant);
                        distributingPlant.SumOfInternalFeedings.UpdateIdentification("100000", location.Address.City.Region.Country.ShortName, location.Address.City.Zip);
                    }
                    if (distributingPlant.SumOfOutputs == null)
                    {
                        distributingPlant.SumOfOutputs = new SystemMeteringPoint(location, distributingPlant, SystemMeteringPoint.SystemMeteringPointType.SumOfOutputs);
                    }
                    else
                    {
                        distributingPlant.SumOfOutputs.UpdateName(distributingPlant);
                        distributingPlant.SumOfOutputs.UpdateIdentification("100000", location.Address.City.Region.Country.ShortName, location.Address.City.Zip);
                    }
                    // Difference is only created when missing; an existing Difference point is
                    // passed on to storeMeteringPoint as it is.
                    if (distributingPlant.Difference == null)
                    {
                        distributingPlant.Difference = new SystemMeteringPoint(location, distributingPlant, SystemMeteringPoint.SystemMeteringPointType.Difference);
                    }

                    if (distributingPlant.SumOfConsumptions == null)
                    {
                        distributingPlant.SumOfConsumptions = new SystemMeteringPoint(location, distributingPlant, SystemMeteringPoint.SystemMeteringPointType.SumOfConsumptions);
                    }
                    else
                    {
                        distributingPlant.SumOfConsumptions.UpdateName(distributingPlant);
                        distributingPlant.SumOfConsumptions.UpdateIdentification("100000", location.Address.City.Region.Country.ShortName, location.Address.City.Zip);
                    }

                    // The consumption sum point is pinned to the plant's location on every store,
                    // whether it was just created or already existed.
                    distributingPlant.SumOfConsumptions.LocationID = location.Guid;

                    // A plant outside any folder has Guid.Empty as ParentFolderGuid, which is
                    // written as NULL.
                    if (distributingPlant.ParentFolderGuid.Equals(Guid.Empty))
                    {
                        db.AddInParameter(cmd, "ParentFolderID", DbType.Guid, null);
                    }
                    else
                    {
                        db.AddInParameter(cmd, "ParentFolderID", DbType.Guid, distributingPlant.ParentFolderGuid);
                    }

                    // Only this plant row counts toward the result; the six system point stores
                    // below do not add to c.
                    int c = ExecuteNonQuery(db, cmd);

                    // Each of these calls picks its stored procedure from the point's
                    // DataSourceType, as shown in the SystemMeteringPoint overload of
                    // storeMeteringPoint.
                    storeMeteringPoint(distributingPlant.SumOfInputs);
                    storeMeteringPoint(distributingPlant.SumOfExternalFeedings);
                    storeMeteringPoint(distributingPlant.SumOfInternalFeedings);
                    storeMeteringPoint(distributingPlant.SumOfOutputs);
                    storeMeteringPoint(distributingPlant.Difference);
                    storeMeteringPoint(distributingPlant.SumOfConsumptions);

                    // The object cache is refreshed only after the plant row and all six system
                    // points were written.
                    updateObjectCache(distributingPlant);

                    if (storeChilds)
                    {
                        // References that exist in the database but are no longer in the plant's
                        // collection are deleted first, then the current collection is stored. For
                        // example, with A and B stored and B and C in memory, A is deleted and B
                        // and C are written.
                        foreach (PaintObjectReference oldPaintObjectReference in getPaintObjectReferences(distributingPlant.Guid, false))
                        {
                            if (!distributingPlant.PaintObjectReferences.Exists(oldPaintObjectReference.Guid))
                            {
                                using (DbCommand cmd2 = db.GetStoredProcCommand("project_PaintObjectReferences_Delete"))
                                {
                                    db.AddInParameter(cmd2, "ID", DbType.Guid, oldPaintObjectReference.Guid);
                                    ExecuteNonQuery(db, cmd2);
                                }
                            }
                        }

                        // Only the reference store count is added to c; the deletions above do not
                        // count toward the result.
                        c += storePaintObjectReferences(distributingPlant.PaintObjectReferences, distributingPlant, storeChilds);
                    }

                    return c;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds the name of a generated procedure for one project, user medium and country. For
        /// example, a country short name of "de" gives
        /// "project_Projects_&lt;project&gt;_&lt;medium&gt;_QueryData_DE", where each Guid appears
        /// in its default hyphenated form.
        /// </summary>
        internal static string GetProcedureNameOfProjectAndUserMedium(Guid projectGuid, Guid userMediumGuid, string countryShortName)
        {
            return string.Format("project_Projects_{0}_{1}_QueryData_{2}", projectGuid, userMediumGuid, countryShortName.ToUpper());
        }

        /// <summary>
        /// Dropping is best-effort: if the project info cannot be resolved, or anything else
        /// throws, the exception is swallowed and the caller continues.
        /// </summary>
        private void dropProceduresOfProject(Guid projectGuid)
        {
            try
            {
                ObjectInfo projectInfo = GetInfo(ObjectType.Project, projectGuid);
                dropProceduresOfProject(projectInfo);
            }
            catch { }
        }

        private void dropProceduresOfProject(ObjectInfo projectInfo)
        {
            try
            {
                // Locations are grouped by country short name because the procedure name includes
                // the country, so each distinct country yields one procedure per user medium.
                var locations = getLocations(projectInfo.Guid, false);

                foreach (var groupedLocations in locations.GroupBy(item => item.Address.City.Region.Country.ShortName))
                {
                    // The user mediums are fetched again for every country group, and each
                    // combination is tried on its own.
                    var userMediums = GetUserMediums(projectInfo.Guid);

                    foreach (UserMedium userMedium in userMediums)
                    {
                        // A failed DROP, for example when that procedure does not exist, is
                        // ignored so the remaining combinations are still attempted.
                        try
                        {
                            string procName = GetProcedureNameOfProjectAndUserMedium(projectInfo.Guid, userMedium.Guid, groupedLocations.Key);
                            // The name is bracket-quoted with every "]" doubled, which is the
                            // T-SQL escaping rule for a bracketed identifier.
                            ExecuteNonQuery(db, System.Data.CommandType.Text, string.Format("DROP PROCEDURE [{0}];", procName.Replace("]", "]]")));
                        }
                        catch { }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// A distribution plan has a single generated procedure, whose name is formed only from the
        /// plan's Guid.
        /// </summary>
        internal static string GetProcedureNameOfDistributionPlan(Guid planGuid)
        {
            return string.Format("project_DistributionPlans_{0}_QueryData", planGuid);
        }

        /// <summary>
        /// Any failure, including a plan that cannot be resolved, is swallowed, so callers never
        /// see an exception from this drop.
        /// </summary>
        private void dropProceduresOfDistributionPlan(Guid planGuid)
        {
            try
            {
                ObjectInfo planInfo = GetInfo(ObjectType.DistributionPlan, planGuid);
                dropProceduresOfDistributionPlan(planInfo);
            }
            catch { }
        }

        private void dropProceduresOfDistributionPlan(ObjectInfo planInfo)
        {
            try
            {
                string procName = GetProcedureNameOfDistributionPlan(planInfo.Guid);
                // The DROP runs as plain text SQL; if the procedure does not exist or the
                // statement fails, the error is ignored.
                ExecuteNonQuery(db, System.Data.CommandType.Text, string.Format("DROP PROCEDURE [{0}];", procName));
            }
            catch { }
        }

        /// <summary>
        /// Distributing plants follow the same naming scheme as plans, with one generated procedure
        /// per plant Guid.
        /// </summary>
        internal static string GetProcedureNameOfDistributingPlant(Guid plantGuid)
        {
            return string.Format("project_DistributingPlants_{0}_QueryData", plantGuid);
        }

        /// <summary>
        /// Resolves the plant's info and hands it to the ObjectInfo overload; any failure along the
        /// way is swallowed, as for plans and projects.
        /// </summary>
        private void dropProceduresOfDistributingPlant(Guid plantGuid)
        {
            try
            {
                ObjectInfo planInfo = GetInfo(ObjectType.DistributingPlant, plantGuid);
                dropProceduresOfDistributingPlant(planInfo);
            }
            catch { }
        }
    }
}

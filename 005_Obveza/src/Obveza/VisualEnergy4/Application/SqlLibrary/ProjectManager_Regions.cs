using System;
using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Data;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Application.SqlLibrary.Properties;
using Obveza.VisualEnergy4.Definitions.Security;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    public partial class ProjectManager
    {
        /// <summary>
        /// Gets a collection of countries
        /// </summary>
        /// <returns>A collection of countries</returns>
        public ReadOnlyCollection<Country> GetCountries()
        {
            // Every lookup in this file follows the same pattern: authenticate, then delegate to
            // symbolLibManager. The catch only rethrows, so exceptions reach the caller unchanged
            // and are not logged here.
            try
            {
                // Without an authenticated context, the call is refused before any lookup happens.
                if(AppContext == null)
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }

                return symbolLibManager.GetCountries();
            }
            catch(Exception) { throw; }
        }

        /// <summary>
        /// Gets a collection of regions
        /// </summary>
        /// <param name="countryID">The country identifier.</param>
        /// <returns>A collection of regions</returns>
        public ReadOnlyCollection<Region> GetRegions(Guid countryID)
        {
            try
            {
                if(AppContext == null)
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }

                return symbolLibManager.GetRegions(countryID);
            }
            catch(Exception) { throw; }
        }

        /// <summary>
        /// Gets a collection of cities
        /// </summary>
        /// <param name="regionID">The region identifier.</param>
        /// <returns>A collection of cities</returns>
        public ReadOnlyCollection<City> GetCities(Guid regionID)
        {
            try
            {
                if(AppContext == null)
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }

                return symbolLibManager.GetCities(regionID);
            }
            catch(Exception) { throw; }
        }

        /// <summary>
        /// Gets a collection of cities by zip code.
        /// </summary>
        /// <param name="zip">The zip code.</param>
        /// <returns>A collection of cities</returns>
        public City[] GetCitiesByZip(String zip)
        {
            try
            {
                if(AppContext == null)
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }

                // The zip string is passed through as given. This method does no trimming or null
                // handling of its own.
                return symbolLibManager.GetCitiesByZip(zip);
            }
            catch(Exception) { throw; }
        }

        /// <summary>
        /// Gets a collection of network operators
        /// </summary>
        /// <returns>A collection of network operators</returns>
        public ReadOnlyCollection<NetworkOperator> GetNetworkOperators(Guid projectId)
        {
            try
            {
                if(AppContext == null)
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }

                // Unlike the other lookups, operators are scoped to a project, so the project id
                // is forwarded.
                return symbolLibManager.GetNetworkOperators(projectId);
            }
            catch(Exception) { throw; }
        }

        /// <summary>
        /// Gets a collection of energy suppliers
        /// </summary>
        /// <returns></returns>
        public ReadOnlyCollection<EnergySupplier> GetEnergySuppliers()
        {
            try
            {
                if(AppContext == null)
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }

                return symbolLibManager.GetEnergySuppliers();
            }
            catch(Exception) { throw; }
        }




        #region holidays
        /// <summary>
        /// Gets a collection of holidays of the given <paramref name="country"/>.
        /// </summary>
        /// <param name="country"></param>
        /// <returns></returns>
        public ReadOnlyCollection<Holiday> GetHolidays(Country country)
        {
            try
            {
                if(AppContext == null)
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }

                // The country is dereferenced for its Guid, so a null country throws before the
                // lookup.
                return symbolLibManager.GetHolidaysOfCountry(country.Guid);
            }
            catch(Exception) { throw; }
        }

        /// <summary>
        /// Gets a collection of holidays of the given <paramref name="region"/>
        /// </summary>
        /// <param name="region"></param>
        /// <returns></returns>
        public ReadOnlyCollection<Holiday> GetHolidays(Region region)
        {
            try
            {
                if(AppContext == null)
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }

                // The region is dereferenced for its Guid, so a null region throws before the
                // lookup.
                return symbolLibManager.GetHolidaysOfRegion(region.Guid);
            }
            catch(Exception) { throw; }
        }

        /// <summary>
        /// Gets a collection of holidays of the given <paramref name="city"/>
        /// </summary>
        /// <param name="city"></param>
        /// <returns></returns>
        public ReadOnlyCollection<Holiday> GetHolidays(City city)
        {
            try
            {
                if(AppContext == null)
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }

                // The city is dereferenced for its Guid, so a null city throws before the lookup.
                return symbolLibManager.GetHolidaysOfCity(city.Guid);
            }
            catch(Exception) { throw; }
        }
        #endregion 

        #region moveItem
        /// <summary>
        /// Moves a <see cref="Location"/> to another parent.
        /// </summary>
        /// <param name="location"></param>
        /// <returns>true if the location has been moved.</returns>
        public bool MoveItem(Location location, ObjectBase newParent)
        {
            // Only the item is checked for null. newParent is dereferenced directly on the next
            // check.
            if(location == null)
                throw new ArgumentNullException("location");

            // A location may only be moved under a project. Any other parent type is rejected
            // before the database is touched.
            if(newParent.ObjectType != ObjectType.Project)
                throw new ArgumentOutOfRangeException("location");

            return moveItem(location, newParent);
        }

        /// <summary>
        /// Moves a <see cref="DistributionPlan"/> to another parent.
        /// </summary>
        /// <param name="distributionPlan"></param>
        /// <returns>true if the distributionPlan has been moved.</returns>
        public bool MoveItem(DistributionPlan distributionPlan, ObjectBase newParent)
        {
            if(distributionPlan == null)
                throw new ArgumentNullException("distributionPlan");

            // A distribution plan may only be moved under a location.
            if(newParent.ObjectType != ObjectType.Location)
                throw new ArgumentOutOfRangeException("distributionPlan");

            return moveItem(distributionPlan, newParent);
        }

        /// <summary>
        /// Moves a <see cref="DistributingPlant"/> to another parent.
        /// </summary>
        /// <param name="distributingPlant"></param>
        /// <returns>true if the distributingPlant has been moved.</returns>
        public bool MoveItem(DistributingPlant distributingPlant, ObjectBase newParent)
        {
            if(distributingPlant == null)
                throw new ArgumentNullException("distributingPlant");

            // A plant may hang either directly under a plan or under another plant. Both are
            // accepted, and moveItem sends the matching foreign key.
            if(newParent.ObjectType != ObjectType.DistributingPlant && newParent.ObjectType != ObjectType.DistributionPlan)
                throw new ArgumentOutOfRangeException("distributingPlant");

            return moveItem(distributingPlant, newParent);
        }

        /// <summary>
        /// Shared worker for the public MoveItem overloads. It returns false only for item types
        /// with no move procedure; database errors propagate as exceptions.
        /// </summary>
        private bool moveItem(ObjectBase item, ObjectBase newParent)
        {
            DbCommand cmd = null;
            try
            {
                // Authentication is checked before initDatabase, the reverse of
                // DeleteSystemMeteringPointsOfDistributionPlan.
                if(AppContext == null)
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }

                initDatabase();

                switch(item.ObjectType)
                {
                    case ObjectType.Location:
                        cmd = db.GetStoredProcCommand("project_Locations_Move");
                        db.AddInParameter(cmd, "ID", DbType.Guid, item.Guid);
                        db.AddInParameter(cmd, "ProjectID", DbType.Guid, newParent.Guid);
                        break;
                    case ObjectType.DistributingPlant:
                        cmd = db.GetStoredProcCommand("project_DistributingPlants_Move");
                        db.AddInParameter(cmd, "ID", DbType.Guid, item.Guid);
                        // Exactly one of the two parent ids is real. The other is sent as
                        // Guid.Empty, e.g. a plan parent gives DistributionPlanID = plan.Guid and
                        // ParentDistributingPlantID = Guid.Empty.
                        db.AddInParameter(cmd, "DistributionPlanID", DbType.Guid, newParent.ObjectType == ObjectType.DistributionPlan ? newParent.Guid : Guid.Empty);
                        db.AddInParameter(cmd, "ParentDistributingPlantID", DbType.Guid, newParent.ObjectType == ObjectType.DistributingPlant ? newParent.Guid : Guid.Empty);
                        break;
                    case ObjectType.DistributionPlan:
                        cmd = db.GetStoredProcCommand("project_DistributionPlans_Move");
                        db.AddInParameter(cmd, "ID", DbType.Guid, item.Guid);
                        db.AddInParameter(cmd, "LocationID", DbType.Guid, newParent.Guid);
                        break;
                    default:
                        // Unsupported types leave cmd null. The finally block then skips Dispose.
                        return false;
                }

                // The affected row count is ignored, so true means only that the procedure ran
                // without throwing.
                ExecuteNonQuery(db, cmd);

                // As on delete, the item leaves the info caches and its old parent's child list;
                // the new parent's child list is dropped, so the next read lists the item there.
                removeItemFromCache(item.Guid, item.ObjectType);
                lock(syncRoot)
                {
                    locationInfosCache.Remove(newParent.Guid);
                    planInfosCache.Remove(newParent.Guid);
                    plantInfosCache.Remove(newParent.Guid);
                }

                return true;
            }
            catch(Exception) { throw; }
            finally
            {
                // The command is created inside the switch rather than in a using block, so it is
                // disposed here on every path.
                if(cmd != null) cmd.Dispose();
            }
        }
        #endregion
    }
}

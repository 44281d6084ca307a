/*
 * Clears and invalidates the manager's in-memory caches. ResetCache empties every cache listed
 * here, some through their own public reset methods, and clears the guid-keyed info dictionaries
 * under syncRoot. The updateObjectCache overloads drop a single object's info entry together with
 * the cached child list of its parent, so the next read reloads both. renameItemInCache instead
 * patches the Name in place wherever the guid is cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Security;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data.Common;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    public partial class ProjectManager
    {
        /// <summary>
        /// Reset all cached values
        /// </summary>
        public void ResetCache()
        {
            // These caches are cleared outside syncRoot, through the same reset methods callers
            // can use individually.
            ResetPeriodLengthCache();
            ResetMeteringPointCache();
            paintObjectReferencesOfMeteringPointCache.Clear();

            // The info caches are also changed under syncRoot by moveItem and the methods below,
            // so clearing them takes the same lock.
            lock(syncRoot)
            {
                locationTimeZoneCache.Clear();
                projectTimeZoneCache.Clear();
                projectInfoCache.Clear();
                locationInfoCache.Clear();
                planInfoCache.Clear();
                plantInfoCache.Clear();
                paintObjectReferenceInfoCache.Clear();
                symbolReferenceInfoCache.Clear();
                // These plural caches map a parent guid to its children's infos, e.g.
                // locationInfosCache is keyed by the project guid given as a location's
                // ParentGuid.
                locationInfosCache.Clear();
                planInfosCache.Clear();
                plantInfosCache.Clear();
                paintObjectReferenceInfosCache.Clear();
            }

            ResetRegisteredServerCache();

            obisCodeCache.Clear();


        }

        public void ResetPeriodLengthCache()
        {
            periodLengthCache.Clear();
        }

        public void ResetMeteringPointCache()
        {
            meteringPointCache.Clear();
        }

        public void ResetRegisteredServerCache()
        {
            registeredServersCache.Clear();
        }

        /// <summary>
        /// Clears only the single-location infos; the per-project lists in locationInfosCache stay
        /// cached.
        /// </summary>
        public void ResetLocationInfoCache()
        {
            lock(syncRoot)
            {
                locationInfoCache.Clear();
            }
        }

        /// <summary>
        /// A project has no cached parent list, so only its own info entry is dropped.
        /// </summary>
        private void updateObjectCache(Project project)
        {
            lock(syncRoot)
            {
                if(projectInfoCache.ContainsKey(project.Guid))
                {
                    projectInfoCache.Remove(project.Guid);
                }
            }
        }

        private void updateObjectCache(Location location)
        {
            lock(syncRoot)
            {
                if(locationInfoCache.ContainsKey(location.Guid))
                {
                    locationInfoCache.Remove(location.Guid);
                }
                // Dropping the parent's list makes the next listing of that project reload, so a
                // new or changed location appears there.
                if(locationInfosCache.ContainsKey(location.ParentGuid))
                {
                    locationInfosCache.Remove(location.ParentGuid);
                }
            }
        }

        private void updateObjectCache(DistributionPlan distributionPlan)
        {
            lock(syncRoot)
            {
                if(planInfoCache.ContainsKey(distributionPlan.Guid))
                {
                    planInfoCache.Remove(distributionPlan.Guid);
                }
                if(planInfosCache.ContainsKey(distributionPlan.ParentGuid))
                {
                    planInfosCache.Remove(distributionPlan.ParentGuid);
                }
            }
        }

        private void updateObjectCache(DistributingPlant distributingPlant)
        {
            lock(syncRoot)
            {
                if(plantInfoCache.ContainsKey(distributingPlant.Guid))
                {
                    plantInfoCache.Remove(distributingPlant.Guid);
                }
                if(plantInfosCache.ContainsKey(distributingPlant.ParentGuid))
                {
                    plantInfosCache.Remove(distributingPlant.ParentGuid);
                }
            }
        }

        private void updateObjectCache(PaintObjectReference paintObjectReference)
        {
            lock(syncRoot)
            {
                if(paintObjectReferenceInfoCache.ContainsKey(paintObjectReference.Guid))
                {
                    paintObjectReferenceInfoCache.Remove(paintObjectReference.Guid);
                }
                // Paint object references are grouped by DistributingPlantGuid rather than
                // ParentGuid, so that key is the one removed.
                if(paintObjectReferenceInfosCache.ContainsKey(paintObjectReference.DistributingPlantGuid))
                {
                    paintObjectReferenceInfosCache.Remove(paintObjectReference.DistributingPlantGuid);
                }
            }
        }

        /// <summary>
        /// Symbol references have only the single-entry cache and no parent list to invalidate.
        /// </summary>
        private void updateObjectCache(SymbolReference symbolReference)
        {
            lock(syncRoot)
            {
                if(symbolReferenceInfoCache.ContainsKey(symbolReference.Guid))
                {
                    symbolReferenceInfoCache.Remove(symbolReference.Guid);
                }
            }
        }

        /// <summary>
        /// Unlike updateObjectCache, this keeps the entries and rewrites Name, checking every cache
        /// because a guid can be stored both singly and in a parent's child list.
        /// </summary>
        private void renameItemInCache(Guid guid, Definitions.Base.ObjectType objectType, string name)
        {
            lock(syncRoot)
            {
                if(projectInfoCache.ContainsKey(guid))
                {
                    projectInfoCache[guid].Name = name;
                }
                if(locationInfoCache.ContainsKey(guid))
                {
                    locationInfoCache[guid].Name = name;
                }
                // Any followed by FirstOrDefault renames only the first match; a plan cached under
                // location A's list is renamed there, and planInfoCache is updated separately
                // below.
                if(locationInfosCache.SelectMany(x => x.Value.Values).Any(x => x.Guid == guid))
                {
                    locationInfosCache.SelectMany(x => x.Value.Values).FirstOrDefault(x => x.Guid == guid).Name = name;
                }
                if(planInfoCache.ContainsKey(guid))
                {
                    planInfoCache[guid].Name = name;
                }
                if(planInfosCache.SelectMany(x => x.Value.Values).Any(x => x.Guid == guid))
                {
                    planInfosCache.SelectMany(x => x.Value.Values).FirstOrDefault(x => x.Guid == guid).Name = name;
                }
                if(plantInfoCache.ContainsKey(guid))
                {
                    plantInfoCache[guid].Name = name;
                }
                if(plantInfosCache.SelectMany(x => x.Value.Values).Any(x => x.Guid == guid))
                {
                    plantInfosCache.SelectMany(x => x.Value.Values).FirstOrDefault(x => x.Guid == guid).Name = name;
                }
                if(paintObjectReferenceInfoCache.ContainsKey(guid))
                {
                    paintObjectReferenceInfoCache[guid].Name = name;
                }
                if(paintObjectReferenceInfosCache.SelectMany(x => x.Value.Values).Any(x => x.Guid == guid))
                {
                    paintObjectReferenceInfosCache.SelectMany(x => x.Value.Values).FirstOrDefault(x => x.Guid == guid).Name = name;
                }
                if(symbolReferenceInfoCache.ContainsKey(guid))
                {
                    // Missing guids are left alone; renaming an uncached item changes nothing
                    // here.
                    symbolReferenceInfoCache[guid].Name = name;
                }
            }
        }
    }
}

/*
 * Deletes the system metering points of one distribution plan through a stored procedure and then
 * evicts the matching entries from the in-memory metering point cache. The method first needs a
 * working database (initDatabase) and an authenticated AppContext, then runs the delete and
 * returns the affected row count. Any failure outside the cache cleanup is logged and rethrown to
 * the caller.
 */
using System;
using System.Linq;
using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Data;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Application.SqlLibrary.Properties;
using Obveza.VisualEnergy4.Definitions.Security;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    public partial class ProjectManager
    {

        /// <summary>
        /// Deletes the system metering points of distribution plan.
        /// </summary>
        /// <param name="distributionPlanGuid">The distribution plan unique identifier.</param>
        /// <returns>Number of delete rows</returns>
        public int DeleteSystemMeteringPointsOfDistributionPlan(Guid distributionPlanGuid)
        {
            try
            {
                // Creates db on first use and checks the schema version; it throws when the
                // connection string is empty or the version does not match, so nothing below runs
                // against a wrong schema.
                initDatabase();
                if(AppContext == null)
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }

                using(DbCommand cmd = db.GetStoredProcCommand("system_MeteringPoints_Of_DistributionPlans_DeleteByDistributionPlanID"))
                {
                    db.AddInParameter(cmd, "DistributionPlanID", DbType.Guid, distributionPlanGuid);

                    // The returned count comes straight from the stored procedure, so it is 0 when
                    // the plan has no system metering points.
                    int rowsAffected = ExecuteNonQuery(db, cmd);

                    #region clean the object cache   
                    // A failure while cleaning the cache is swallowed, so a delete that already
                    // ran in the database still returns its row count.
                    try
                    {
                        // Only entries of this plan that report IsSytemMeteringPoint are evicted;
                        // other metering points of the plan stay cached.
                        foreach(var mp in meteringPointCache.Values.Where(mp => mp.DistributionPlanID == distributionPlanGuid && mp.IsSytemMeteringPoint()))
                        {
                            MeteringPointBase tmpMP;
                            meteringPointCache.TryRemove(mp.Guid, out tmpMP);
                        }
                    }
                    catch
                    {
                    }
                    #endregion

                    return rowsAffected;
                }
            }
            catch(Exception ex)
            {
                // Security, database and version errors are all logged before the original
                // exception is rethrown.
                Log.LogEntry(99, ex.ToString(), LogCategories.RemoteSystemMonitoring, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }
    }
}

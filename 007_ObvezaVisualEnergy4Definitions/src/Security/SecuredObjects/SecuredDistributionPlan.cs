/*
 * Turns the permission flags SecuredBase computes for one distribution plan into yes/no answers
 * for specific actions. The constructors only forward to the base with
 * ObjectType.DistributionPlan, so every flag is fixed at construction, and each May property is a
 * plain OR of flags. Network flags govern bus devices and paint objects, energy-data flags govern
 * energy values and reports, and the project-manager flag covers market locations. No property
 * here consults IsSa, so the sysadmin flag alone grants nothing on a plan.
 */
using System;
using Obveza.VisualEnergy4.Definitions.Base;

namespace Obveza.VisualEnergy4.Definitions.Security.SecuredObjects
{
    public class SecuredDistributionPlan : SecuredBase
    {
        /// <summary>
        /// Goes through a generic principal, so IsSystemIdentity is false for plans built this way.
        /// </summary>
        public SecuredDistributionPlan(string userName, Guid projectGuid, Guid distributionPlanGuid)
            : base(ObjectType.DistributionPlan, userName, projectGuid, distributionPlanGuid)
        {
        }

        public SecuredDistributionPlan(IAppContext appContext, Guid projectGuid, Guid distributionPlanGuid)
            : base(ObjectType.DistributionPlan, appContext, projectGuid, distributionPlanGuid)
        {
        }

        /// <summary>
        /// With a roles array, IsPublic is derived from the other flags instead of from an any-role
        /// query.
        /// </summary>
        public SecuredDistributionPlan(string userName, string[] rolesOfUser, Guid projectGuid,
            Guid distributionPlanGuid)
            : base(ObjectType.DistributionPlan, userName, rolesOfUser, projectGuid, distributionPlanGuid)
        {
        }

        #region BusDevices/PaintObjects/Charts

        public bool MayReadBusDevices => IsNwm || IsNww || IsNwr;

        public bool MayEditBusDevices => IsNwm;

        public bool MayReadPaintObjects => IsNwm || IsNww || IsNwr;

        /// <summary>
        /// Network readers may see paint objects but only managers and writers may change them.
        /// </summary>
        public bool MayEditPaintObjects => IsNwm || IsNww;
        public bool MayReadCharts => IsEdm || IsEdr || IsNwm || IsNww || IsNwr;

        public bool MayEditCharts => IsEdm || IsNwm;
        #endregion

        #region MeteringPointObisCodes

        public bool MayAddMeteringPoints => IsNwm;
        public bool MayEditMeteringPoints => IsPm || IsNwm;
        public bool MayEditMeteringPointObisCodes => IsPm || IsNwm;

        #endregion

        #region ManipulateReadSectors

        public bool MayAddReadSector => IsPm || IsNwm;

        public bool MayEditReadSectors => IsPm || IsNwm || IsEdm;

        public bool MayDeleteReadSector => IsPm || IsNwm;

        public bool MayRequestData => IsPm || IsNwm || IsEdm;

        #endregion

        #region ManipulateEnergyData

        /// <summary>
        /// IsSystemIdentity lets an authenticated Windows caller read values without holding any
        /// role.
        /// </summary>
        public bool MayReadEnergyData => IsEdm || IsEdr || IsSystemIdentity;

        public bool MayEditEnergyData => IsNwm || IsEdm;

        /// <summary>
        /// Network writers are not enough; only project or network managers qualify.
        /// </summary>
        public bool MayEdit => IsPm || IsNwm;

        public bool MayCalculateValues => IsEdm;

        #endregion

        #region VeDataReports

        public bool MayCreateEnergyDataReports => IsPm || IsEdm;
        public bool MayViewEnergyDataReports => IsEdm || IsEdr;
        public bool MayDeleteEnergyDataReport => IsEdm;
        #endregion

        #region DistributionPlanConfigurationReport

        public bool MayViewConfigurationReports => IsPm || IsNwm;
        #endregion

        #region DistributionPlanMeteringPointList

        /// <summary>
        /// Open to every network and energy-data flag, but not to the project-manager flag alone.
        /// </summary>
        public bool MayViewMeteringPointsList => IsNwm || IsNww || IsNwr || IsEdm || IsEdr;

        #endregion

        #region PlantSchematic

        public bool MayViewPlantSvg => IsNwm || IsNww || IsNwr;

        #endregion

        /// <summary>
        /// Lesen von der DP erlaubt?
        /// </summary>
        public bool MayRead => IsPublic || IsPm || IsSystemIdentity;
        /// <summary>
        /// Exposes the internal ObjectGuid under the plan's name.
        /// </summary>
        public Guid DistributionPlanGuid => ObjectGuid;
        public bool MayEditContracts => IsEdm;
        public bool MayEditMarketLocations => IsPm;
        public bool MayAddMarketLocations => IsPm;
    }
}

/*
 * Gives permissions on a project as a whole. The project guid is passed as both project and object
 * guid, so every flag is evaluated against the project itself. Secured locations, each with
 * optional secured plans, are used only by the acquisition and evaluation tree properties. Those
 * grant the view when a matching flag is held on the project, on any location, or on any plan of
 * those locations. Unlike the plan and location classes, several properties also admit sysadmins.
 */
using System;
using System.Linq;
using Obveza.VisualEnergy4.Definitions.Base;

namespace Obveza.VisualEnergy4.Definitions.Security.SecuredObjects
{
    public class SecuredProject : SecuredBase
    {
        public SecuredProject(string userName, Guid projectGuid)
            : base(ObjectType.Project, userName, projectGuid, projectGuid)
        {
            // Starts empty because the tree properties call Any on this array without a null
            // check.
            SecuredLocations = new SecuredLocation[0];
        }

        public SecuredProject(IAppContext appContext, Guid projectGuid)
            : base(ObjectType.Project, appContext, projectGuid, projectGuid)
        {
            SecuredLocations = new SecuredLocation[0];
        }

        /// <summary>
        /// Chains to compute the flags first, then replaces the empty array with the one supplied.
        /// </summary>
        public SecuredProject(IAppContext appContext, Guid projectGuid, SecuredLocation[] securedLocations)
            : this(appContext, projectGuid)
        {
            SecuredLocations = securedLocations;
        }

        public SecuredProject(string userName, string[] rolesOfUser, Guid projectGuid)
            : base(ObjectType.Project, userName, rolesOfUser, projectGuid, projectGuid)
        {
            SecuredLocations = new SecuredLocation[0];
        }

        public SecuredProject(string userName, string[] rolesOfUser, Guid projectGuid,
            SecuredLocation[] securedLocations)
            : base(ObjectType.Project, userName, rolesOfUser, projectGuid, projectGuid)
        {
            SecuredLocations = securedLocations;
        }

        /// <summary>
        /// Example for the acquisition tree: with no network flag on the project but IsNwr on
        /// location L, the tree is visible. The same holds if only a plan under L has IsNwr. A
        /// location whose plan array is null counts as having none.
        /// </summary>
        public SecuredLocation[] SecuredLocations { get; private set; }

        #region Calculations

        public bool MayCalculateValues => IsEdm;

        #endregion

        #region Datenauswertung/Reports

        public bool MayReadCharts => IsEdm || IsEdr;
        public bool MayEditCharts => IsEdm;
        /// <summary>
        /// Energy-data readers may create reports here, whereas on a distribution plan only project
        /// and energy-data managers may.
        /// </summary>
        public bool MayCreateEnergyDataReports => IsPm || IsEdm || IsEdr;
        public bool MayViewEnergyDataReports => IsEdm || IsEdr;

        #endregion

        #region Switches

        /// <summary>
        ///     Netzwerkknoten zuweisen
        /// </summary>
        public bool MayAssignMeteringPointToBusDevice => IsPm || IsNwm;

        #endregion

        #region Berechtigungen

        /// <summary>
        ///     Projekt Berechtigungen verwalten
        /// </summary>
        public bool MayEditPermissions => IsSa || IsPm;

        public bool MayEditProjectUsers => IsSa || IsPm;

        #endregion

        #region eBusMaster

        /// <summary>
        ///     Datenanforderung for DP & Project
        /// </summary>
        public bool MayRequestEbusMasterData => IsSa || IsPm || IsNwm;

        /// <summary>
        /// Network writers may view eBus masters, but only sysadmins and project managers may edit
        /// them.
        /// </summary>
        public bool MayViewEbusMasters => IsSa || IsPm || IsNwm || IsNww;

        /// <summary>
        ///     EBusMaster zum Projekt hinzufügen und bearbeiten
        /// </summary>
        public bool MayEditEbusMasters => IsSa || IsPm;

        #endregion

        #region Stylesheets

        /// <summary>
        ///     Projekteigene Stylesheets
        /// </summary>
        public bool MayEditStyleSheets => IsSa || IsPm;

        #endregion

        /// <summary>
        /// Exposes the internal project-manager flag publicly.
        /// </summary>
        public bool IsProjectManager => IsPm;

        #region ProjectStammdaten

        public bool MayDelete => IsPm;
        /// <summary>
        /// As on locations, an authenticated Windows identity may edit but not delete.
        /// </summary>
        public bool MayEdit => IsPm || IsSystemIdentity;
        public bool MayAddLocation => IsPm;
        public bool MayEditDistributionPlanFolders => IsPm || IsNwm;
        public bool MayEditLicence => IsPm;
        public bool MayEditUserMediums => IsPm;
        public bool MayManageUsers => IsSa || IsPm;
        public bool MayEditStoredReportTasks => IsPm;
        public bool MayReadWorkingDayCalendar => IsEdm || IsEdr || IsNwm || IsNww || IsNwr;
        public bool MayEditWorkingDayCalendar => IsEdm || IsNwm;

        #region ManageMasterData

        public bool MayManageAddresses => IsPm;
        public bool MayManageEnergySuppliers => IsPm;
        public bool MayManageLocalizationData => IsPm;
        public bool MayManageNetworkOperators => IsPm;
        public bool MayManageSlp => IsPm;
        public bool MayEditAreaMarks => IsEdm;
        /// <summary>
        /// SecuredCostCenter applies the same energy-data-manager test to add cost centers at the
        /// root.
        /// </summary>
        public bool MayEditCostCenters => IsEdm;
        public bool MayEditEnergyBenefits => IsEdm;

        #endregion

        #region Datenanforderung

        /// <summary>
        ///     Datenanforderung View
        /// </summary>
        public bool MayViewAquisitionTree =>
            IsNwm || IsNww || IsNwr
            || SecuredLocations.Any(
                x => x.IsNwm || x.IsNww || x.IsNwr || (x.SecuredDistributionPlans?.Any(v => v.IsNwm || v.IsNww || v.IsNwr) ?? false));

        /// <summary>
        ///     Datenauswertung View
        /// </summary>
        public bool MayViewEvaluationTree =>
            IsEdm || IsEdr
            || SecuredLocations.Any(
                x => x.IsEdm || x.IsEdr || (x.SecuredDistributionPlans?.Any(v => v.IsEdm || v.IsEdr) ?? false));

        #endregion

        #endregion

        #region DataWorkFlows

        public bool MayManageAssignedWorkflows => IsPm;

        #endregion

        /// <summary>
        /// Here project managers suffice for schedules and triggers, whereas SecuredGlobal requires
        /// a sysadmin.
        /// </summary>
        public bool MayManageSchedules => IsPm;
        public bool MayManageTriggers => IsPm;

        /// <summary>
        /// Lesen vom Project erlaubt?
        /// </summary>
        public bool MayRead => IsPublic || IsSa || IsSystemIdentity;
        /// <summary>
        /// Publishes the internal base ProjectGuid.
        /// </summary>
        public Guid ProjectGuid => base.ProjectGuid;
    }
}

/*
 * Gives the permission view of one location within a project. Flags are computed by SecuredBase
 * with ObjectType.Location. The object can optionally carry already-secured distribution plans,
 * which SecuredProject inspects when deciding whether its trees are visible. The May properties OR
 * the flags: the project-manager flag covers master data and deletion, network flags cover
 * protocols and switch groups, and energy-data flags cover charts and calculations.
 */
using System;
using Obveza.VisualEnergy4.Definitions.Base;

namespace Obveza.VisualEnergy4.Definitions.Security.SecuredObjects
{
    public class SecuredLocation : SecuredBase
    {
        public SecuredLocation(IAppContext appContext, Guid projectGuid, Guid locationGuid)
            : base(ObjectType.Location, appContext, projectGuid, locationGuid)
        {
            // Null means no plans were supplied. SecuredProject's tree checks treat null as having
            // no plans.
            SecuredDistributionPlans = null;
        }

        /// <summary>
        /// Chains to the three-argument constructor so the flags are computed before the plans are
        /// stored.
        /// </summary>
        public SecuredLocation(IAppContext appContext, Guid projectGuid, Guid locationGuid,
            SecuredDistributionPlan[] securedDistributionPlans)
            : this(appContext, projectGuid, locationGuid)
        {
            SecuredDistributionPlans = securedDistributionPlans;
        }

        public SecuredLocation(string userName, string[] rolesOfUser, Guid projectGuid, Guid locationGuid)
            : base(ObjectType.Location, userName, rolesOfUser, projectGuid, locationGuid)
        {
            SecuredDistributionPlans = null;
        }

        /// <summary>
        /// Unlike the app-context pair, this calls the base directly instead of chaining to the
        /// four-argument constructor.
        /// </summary>
        public SecuredLocation(string userName, string[] rolesOfUser, Guid projectGuid, Guid locationGuid,
            SecuredDistributionPlan[] securedDistributionPlans)
            : base(ObjectType.Location, userName, rolesOfUser, projectGuid, locationGuid)
        {
            SecuredDistributionPlans = securedDistributionPlans;
        }

        #region Calculations

        public bool MayCalculateValues => IsEdm;

        #endregion

        #region Stammdaten

        public bool MayDelete => IsPm;

        /// <summary>
        /// IsSystemIdentity lets an authenticated Windows caller edit without roles, but it does
        /// not allow deletion.
        /// </summary>
        public bool MayEdit => IsPm || IsSystemIdentity;

        public Guid LocationGuid => ObjectGuid;

        public bool MayAddDistributionPlan => IsPm || IsNwm;

        #endregion

        /// <summary>
        ///     Berechtigte Kundenstationen
        /// </summary>
        public SecuredDistributionPlan[] SecuredDistributionPlans { get; private set; }

        /// <summary>
        ///     Lesen von der Kundenstation erlaubt?
        /// </summary>
        public bool MayRead => IsPublic || IsPm || IsSystemIdentity;

        #region Protokolle

        /// <summary>
        ///     Protokoll-Liste darf der Benutzer ansehen
        /// </summary>
        public bool MayViewProtocols => IsNwm;

        /// <summary>
        ///     Protokoll löschen
        /// </summary>
        public bool MayDeleteProtocol => IsNwm;

        #endregion

        /// <summary>
        ///     Schaltgruppen aus dem BRectiv laden und anzeigen
        /// </summary>
        public bool MayEditSwitchGroups => IsNwm || IsNww;

        /// <summary>
        ///     Schaltgruppen aus dem BRectiv lesen und anzeigen
        /// </summary>
        public bool MayReadSwitchGroups => IsNwm || IsNww || IsNwr;

        /// <summary>
        /// Only network managers qualify here, whereas a distribution plan also admits project
        /// managers.
        /// </summary>
        public bool MayViewConfigurationReports => IsNwm;

        /// <summary>
        ///     Arbeits-Tageskalender bearbeiten
        /// </summary>
        public bool MayEditWorkingDayCalendar => IsEdm || IsNwm;

        /// <summary>
        ///     Arbeits-Tageskalender ansehen
        /// </summary>
        public bool MayReadWorkingDayCalendar => IsEdm || IsEdr || IsNwm || IsNww || IsNwr;

        #region Charts

        /// <summary>
        /// Charts at location level are governed by energy-data flags only, unlike distribution
        /// plans, which also admit network flags.
        /// </summary>
        public bool MayEditCharts => IsEdm;

        public bool MayReadCharts => IsEdm || IsEdr;

        #endregion
    }
}

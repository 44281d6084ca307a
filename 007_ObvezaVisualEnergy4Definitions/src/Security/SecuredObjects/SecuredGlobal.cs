/*
 * Grants permissions for activities not tied to any project or object. It uses the base
 * constructor that takes only an app context, so only IsSa and IsSystemIdentity are ever set.
 * Almost every property is IsSa, and project creation is also open to authenticated Windows
 * identities.
 */
namespace Obveza.VisualEnergy4.Definitions.Security.SecuredObjects
{
    /// <summary>
    ///     zugriffsberechtigungen für globale Aktivitäten
    /// </summary>
    public class SecuredGlobal : SecuredBase
    {
        /// <summary>
        /// No per-object lookup runs, so the project and network flags remain false.
        /// </summary>
        public SecuredGlobal(IAppContext appContext) : base(appContext)
        {
        }

        public bool MayAddDefault => IsSa;

        public bool MayAddProject => IsSa || IsSystemIdentity;

        public bool MayDeleteDefault => IsSa;

        public bool MayDeleteProject => IsSa;

        public bool MayDeleteServerLog => IsSa;

        public bool MayEditAutomationServerSettings => IsSa;

        public bool MayEditContracts => IsSa;

        public bool MayEditDefault => IsSa;

        public bool MayEditDeviceClasses => IsSa;

        public bool MayEditObisCodes => IsSa;

        public bool MayEditPermissions => IsSa;

        public bool MayManageSymbolLib => IsSa;

        public bool MayManageUsers => IsSa;

        public bool MayMoveEbusMasterLocation => IsSa;

        public bool MayReadServerLog => IsSa;

        public bool MayViewComponents => IsSa;

        public bool MayManageLicences => IsSa;

        public bool MayViewLoginAtttempts => IsSa;

        public bool MayManageSchedules => IsSa;

        public bool MayManageTriggers => IsSa;
    }
}

/*
 * Works out, once and during construction, which permission flags a user holds on one secured
 * object, identified by its type, project guid and object guid. Every constructor first reaches
 * the internal app-context constructor, which sets AppContext, IsSa and IsSystemIdentity before
 * the object fields are assigned. The app-context and user-name constructors then ask
 * SecurityManager for each flag. The roles-array constructor instead loads the object's role names
 * and matches them against the supplied roles itself. Subclasses combine the flags in their May
 * properties, and the static helpers evaluate authorization-rule expressions for a user name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Web.Security;
using Obveza.VisualEnergy4.Definitions.Base;
using Microsoft.Practices.EnterpriseLibrary.Security;

namespace Obveza.VisualEnergy4.Definitions.Security.SecuredObjects
{
    public abstract class SecuredBase
    {
        /// <summary>
        /// Maps each permission to the role name that grants it on this object. Within this class
        /// it is assigned only by the constructor that takes a roles array.
        /// </summary>
        internal Dictionary<ObjectPermissions, string> ObjectRoles { get; set; }

        internal bool IsEdm { get; set; }
        internal bool IsEdr { get; set; }
        internal bool IsNwm { get; set; }
        internal bool IsNwr { get; set; }
        internal bool IsNww { get; set; }
        internal bool IsPm { get; set; }
        internal bool IsPublic { get; set; }
        internal bool IsSa { get; set; }
        /// <summary>
        /// True only when the context principal is a Windows principal whose identity is
        /// authenticated, not guest and not anonymous.
        /// </summary>
        internal bool IsSystemIdentity { get; set; }
        private readonly ObjectType _securedObjectType;

        protected SecuredBase(ObjectType securedObjectType, IAppContext appContext, Guid projectGuid, Guid objectGuid)
            : this(appContext)
        {
            _securedObjectType = securedObjectType;
            ProjectGuid = projectGuid;
            ObjectGuid = objectGuid;
            // Must come after ProjectGuid and ObjectGuid are set, because every lookup in
            // setPermissions uses them.
            setPermissions();
        }

        protected SecuredBase(ObjectType securedObjectType, string userName, Guid projectGuid, Guid objectGuid)
            : this(userName)
        {
            _securedObjectType = securedObjectType;
            ProjectGuid = projectGuid;
            ObjectGuid = objectGuid;
            setPermissions();
        }

        protected SecuredBase(ObjectType securedObjectType, string userName, string[] rolesOfUser, Guid projectGuid, Guid objectGuid)
            : this(userName)
        {
            _securedObjectType = securedObjectType;
            ProjectGuid = projectGuid;
            ObjectGuid = objectGuid;
            // Loaded before setPermissions(rolesOfUser), which indexes it for every flag.
            ObjectRoles = SecurityManager.GetObjectRoles(_securedObjectType, ObjectGuid);
            setPermissions(rolesOfUser);
        }

        #region constructor

        internal SecuredBase(IAppContext appContext )
        {
            _securedObjectType = ObjectType.Unknown;
            AppContext = appContext;
            ObjectGuid = Guid.Empty;
            // The roles-array path later overwrites this from the supplied roles.
            IsSa = SecurityManager.IsUserSysAdmin(AppContext.UserName);
            // A generic principal, such as the one InternalAppContext.InitializeForUser creates,
            // fails this test, so user-name constructors leave IsSystemIdentity false.
            if (appContext.User is WindowsPrincipal principal && principal.Identity is WindowsIdentity wi)
            {
                this.IsSystemIdentity = wi.IsAuthenticated && !wi.IsGuest && !wi.IsAnonymous;
            }
        }

        internal SecuredBase(string userName)
            : this(InternalAppContext.InitializeForUser(userName))
        {
        }

        #endregion

        public IAppContext AppContext { get; private set; }

        internal Guid ObjectGuid { get; private set; }
        internal Guid ProjectGuid { get; private set; }

        /// <summary>
        /// Appends one token per set flag, in a fixed order. For example, a sysadmin who is also
        /// project manager yields "User=&lt;name&gt; SA" followed by the ProjectManager short name.
        /// </summary>
        public override string ToString()
        {
            var perm = string.Format("User={0}", AppContext.UserName);
            if (IsSa)
                perm += " SA";

            if (IsPublic)
                perm += " " + SecurityManager.GetInternalPermissionShortName(ObjectPermissions.Public);
            if (IsPm)
                perm += " " + SecurityManager.GetInternalPermissionShortName(ObjectPermissions.ProjectManager);
            if (IsNwm)
                perm += " " + SecurityManager.GetInternalPermissionShortName(ObjectPermissions.NetworkManager);
            if (IsNww)
                perm += " " + SecurityManager.GetInternalPermissionShortName(ObjectPermissions.NetworkWriter);
            if (IsNwr)
                perm += " " + SecurityManager.GetInternalPermissionShortName(ObjectPermissions.NetworkReader);
            if (IsEdm)
                perm += " " + SecurityManager.GetInternalPermissionShortName(ObjectPermissions.EnergyDataManager);
            if (IsEdr)
                perm += " " + SecurityManager.GetInternalPermissionShortName(ObjectPermissions.EnergyDataReader);
            return perm;
        }

        /// <summary>
        /// A null or empty rule denies at once. Otherwise the rule expression is wrapped as the
        /// single rule "Rule1" and evaluated by the Enterprise Library provider against the user's
        /// membership roles.
        /// </summary>
        internal static bool Authorize(string userName, string rule)
        {
            if (string.IsNullOrEmpty(rule))
                return false;
            var principal = CreatePrincipal(userName);
            var authorizationRuleProvider = new AuthorizationRuleProvider(CreateRules(rule));

            var authorized = authorizationRuleProvider.Authorize(principal, "Rule1");
            if (authorized)
                return true;
            return false;
        }

        internal static IPrincipal CreatePrincipal(string userName)
        {
            // Only the name of this identity is used. The principal wraps a second identity, and
            // its roles come from the System.Web.Security Roles provider rather than from
            // SecurityManager.
            var identity = new GenericIdentity(userName, Membership.Provider.Name);
            var wi = new GenericIdentity(identity.Name);

            return new GenericPrincipal(wi, Roles.GetRolesForUser(userName));
        }

        internal static Dictionary<string, IAuthorizationRule> CreateRules(string rule)
        {
            // The key and the rule name must match the name that Authorize evaluates.
            return new Dictionary<string, IAuthorizationRule> {{"Rule1", new AuthorizationRule("Rule1", rule)}};
        }

        #region private Methods

        private void setPermissions()
        {
            // The project-manager flag is always checked against the enclosing project. The other
            // flags are checked against the secured object itself.
            IsPm = SecurityManager.IsProjectManager(AppContext.UserName, ObjectType.Project, ProjectGuid);
            IsPublic = SecurityManager.IsInAnyRole(AppContext.UserName, _securedObjectType, ObjectGuid);
            IsEdm = SecurityManager.IsEnergyDataManager(AppContext.UserName, _securedObjectType, ObjectGuid);
            IsEdr = SecurityManager.IsEnergyDataReader(AppContext.UserName, _securedObjectType, ObjectGuid);
            IsNwm = SecurityManager.IsNetworkManager(AppContext.UserName, _securedObjectType, ObjectGuid);
            IsNww = SecurityManager.IsNetworkWriter(AppContext.UserName, _securedObjectType, ObjectGuid);
            IsNwr = SecurityManager.IsNetworkReader(AppContext.UserName, _securedObjectType, ObjectGuid);
        }

        private void setPermissions(string[] rolesOfUser)
        {
            // Ordinal, case-sensitive match on the literal role name.
            IsSa = rolesOfUser.Any(x => x.Equals("SysAdmin"));
            var pmRole = "";
            // For a project, its own role map holds the project-manager role. For other objects,
            // the enclosing project's map is loaded.
            if (_securedObjectType == ObjectType.Project)
                pmRole = ObjectRoles[ObjectPermissions.ProjectManager];
            else
            {
                var _projectRoles = SecurityManager.GetObjectRoles(ObjectType.Project, ProjectGuid);
                pmRole = _projectRoles[ObjectPermissions.ProjectManager];
            }

            IsPm = rolesOfUser.Any(x => x.Equals(pmRole));
            // Each flag needs the permission to be mapped for the object and the user to hold that
            // exact role name. Example: with ObjectRoles {NetworkReader: "R1"} and roles ["R1"],
            // only IsNwr becomes true, and IsPublic follows from it.
            IsEdm = ObjectRoles.ContainsKey(ObjectPermissions.EnergyDataManager) &&
                    rolesOfUser.Any(x => x.Equals(ObjectRoles[ObjectPermissions.EnergyDataManager]));
            IsEdr = ObjectRoles.ContainsKey(ObjectPermissions.EnergyDataReader) &&
                    rolesOfUser.Any(x => x.Equals(ObjectRoles[ObjectPermissions.EnergyDataReader]));
            IsNwm = ObjectRoles.ContainsKey(ObjectPermissions.NetworkManager) &&
                    rolesOfUser.Any(x => x.Equals(ObjectRoles[ObjectPermissions.NetworkManager]));
            IsNww = ObjectRoles.ContainsKey(ObjectPermissions.NetworkWriter) &&
                    rolesOfUser.Any(x => x.Equals(ObjectRoles[ObjectPermissions.NetworkWriter]));
            IsNwr = ObjectRoles.ContainsKey(ObjectPermissions.NetworkReader) &&
                    rolesOfUser.Any(x => x.Equals(ObjectRoles[ObjectPermissions.NetworkReader]));
            // In this path IsPublic is derived from the flags, whereas setPermissions() asks
            // SecurityManager.IsInAnyRole.
            IsPublic = IsPm || IsEdm || IsEdr || IsNwm || IsNww || IsNwr;
        }

        #endregion

    }
}

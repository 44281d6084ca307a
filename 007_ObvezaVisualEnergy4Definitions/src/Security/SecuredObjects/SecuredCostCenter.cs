/*
 * Decides what a user may do with one cost center of a project. The only role-based flag is
 * energy-data manager on the project, obtained from SecurityManager or by matching a supplied role
 * array against the project's role names. The app-context constructor also records whether the
 * caller is an authenticated Windows identity. Ownership compares the user name with the cost
 * center's Owner without regard to case. Reading falls back to evaluating the cost center's rule
 * expression through SecuredBase.Authorize.
 */
using System;
using System.Security.Principal;
using System.Linq;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Data;

namespace Obveza.VisualEnergy4.Definitions.Security.SecuredObjects
{
    public class SecuredCostCenter
    {
        public SecuredCostCenter(string userName, Guid projectGuid, CostCenter costCenter)
        {
            IsEdm = SecurityManager.IsEnergyDataManager(userName, ObjectType.Project, projectGuid);
            UserName = userName;
            ProjectGuid = projectGuid;
            CostCenter = costCenter;
        }

        public SecuredCostCenter(IAppContext appContext, Guid projectGuid, CostCenter costCenter) :
            this(appContext.UserName, projectGuid, costCenter)
        {
            if (appContext.User is WindowsPrincipal principal && principal.Identity is WindowsIdentity wi)
            {
                this.IsSystemIdentity = wi.IsAuthenticated && !wi.IsGuest && !wi.IsAnonymous;
            }

        }
        /// <summary>
        /// Does not chain to the other constructors, so IsSystemIdentity stays false here.
        /// </summary>
        public SecuredCostCenter(string userName, string[] rolesOfUser, Guid projectGuid, CostCenter costCenter)
        {
            {
                var projectRoles = SecurityManager.GetObjectRoles(ObjectType.Project, projectGuid);
                // Requires the permission to be mapped for the project and an exact,
                // case-sensitive role-name match.
                IsEdm = projectRoles.ContainsKey(ObjectPermissions.EnergyDataManager) &&
                        rolesOfUser.Any(x => x.Equals(projectRoles[ObjectPermissions.EnergyDataManager]));
            }
            {
                UserName = userName;
                ProjectGuid = projectGuid;
                CostCenter = costCenter;
            }
        }

        internal bool IsEdm { get; private set; }
        internal bool IsSystemIdentity { get; private set; }

        /// <summary>
        /// A null cost center counts as owned, while MayEdit returns false for it. An ownerless one
        /// belongs to energy-data managers.
        /// </summary>
        public bool IsOwner
        {
            get
            {
                if (CostCenter == null) return true;
                if (string.IsNullOrEmpty(CostCenter.Owner)) return IsEdm;
                if (UserName.ToLower() == CostCenter.Owner.ToLower()) return true;
                return false;
            }
        }

        public bool MayAddToRoot => IsEdm;

        /// <summary>
        /// Deleting needs exactly the same rights as editing.
        /// </summary>
        public bool MayDelete => MayEdit;

        public bool MayEdit
        {
            get
            {
                // Owner names are compared without regard to case; an ownerless centre is editable
                // only by energy-data managers.
                if (CostCenter == null) return false;
                if (string.IsNullOrEmpty(CostCenter.Owner)) return IsEdm;
                return UserName.ToLower().Equals(CostCenter.Owner.ToLower());
            }
        }

        public bool MayEditExportSettings => MayAddToRoot;

        /// <summary>
        /// Checks in order: owner, no rule (readable by anyone), Windows identity, then rule
        /// evaluation. Example: Owner "bob", user "alice", empty Rule gives true.
        /// </summary>
        public bool MayRead
        {
            get
            {
                if (CostCenter == null) return false;
                if (IsOwner) return true;
                if (string.IsNullOrEmpty(CostCenter.Rule)) return true;
                if (this.IsSystemIdentity) return true;
                return SecuredBase.Authorize(UserName, CostCenter.Rule);
            }
        }

        public bool MayReadChilds
        {
            get
            {
                // With no cost center, the result depends only on IsEdm.
                if (CostCenter == null) return IsEdm;
                return MayRead;
            }
        }

        /// <summary>
        /// MayAddToRoot, MayEditExportSettings and MayEditWorkflows all reduce to IsEdm.
        /// </summary>
        public bool MayEditWorkflows => MayAddToRoot;

        public CostCenter CostCenter { get; private set; }
        public Guid ProjectGuid { get; private set; }
        public string UserName { get; private set; }
    }
}

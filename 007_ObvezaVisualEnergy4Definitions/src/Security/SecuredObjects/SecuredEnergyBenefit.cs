/*
 * Works out what a user may do with one energy benefit of a project. Each constructor decides
 * whether the user is the project's energy data manager, and the app-context one also marks an
 * authenticated, non-guest, non-anonymous Windows identity as a system identity. The permission
 * properties are computed from those flags, the benefit's owner and its read rule. Delete follows
 * edit, and the add, export-settings and workflow rights all follow the manager flag.
 */
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Data;
using System;
using System.Linq;

namespace Obveza.VisualEnergy4.Definitions.Security.SecuredObjects
{
    public class SecuredEnergyBenefit
    {
        /// <summary>
        /// Is user the EDM of the project?
        /// </summary>
        internal bool IsEdm { get; private set; }
        internal bool IsSystemIdentity { get; private set; }



        public SecuredEnergyBenefit(string userName, Guid projectGuid, EnergyBenefit energyBenefit)
        {
            
            this.IsEdm = SecurityManager.IsEnergyDataManager(userName, ObjectType.Project, projectGuid);

            this.UserName = userName;
            this.ProjectGuid = projectGuid;
            this.EnergyBenefit = energyBenefit;
        }
        /// <summary>
        /// Runs the name-based constructor first, then sets IsSystemIdentity, which otherwise stays
        /// false; principals that aren't Windows principals never get it.
        /// </summary>
        public SecuredEnergyBenefit(IAppContext appContext, Guid projectGuid, EnergyBenefit energyBenefit) : this(appContext.UserName,projectGuid,energyBenefit) 
        {
            if(appContext.User is System.Security.Principal.WindowsPrincipal)
            {
                if(((System.Security.Principal.WindowsPrincipal)appContext.User).Identity is System.Security.Principal.WindowsIdentity)
                {
                    System.Security.Principal.WindowsIdentity identity = (System.Security.Principal.WindowsIdentity)((System.Security.Principal.WindowsPrincipal)appContext.User).Identity;
                    this.IsSystemIdentity = identity.IsAuthenticated && !identity.IsGuest && !identity.IsAnonymous;
                }
            }
            
        }
        /// <summary>
        /// Decides the manager flag from roles instead of the user name. The project's roles must
        /// have an EnergyDataManager entry, and the user's role list must contain that exact value,
        /// compared case-sensitively.
        /// </summary>
        public SecuredEnergyBenefit(string userName, string[] rolesOfUser, Guid projectGuid, EnergyBenefit energyBenefit)
        {
            var projectRoles = SecurityManager.GetObjectRoles(ObjectType.Project, projectGuid);
            this.IsEdm = projectRoles.ContainsKey(ObjectPermissions.EnergyDataManager) && rolesOfUser.Any(x => x.Equals(projectRoles[ObjectPermissions.EnergyDataManager]));

            this.UserName = userName;
            this.ProjectGuid = projectGuid;
            this.EnergyBenefit = energyBenefit;
        }

        /// <summary>
        /// With no benefit the user counts as owner; with no owner set, only the manager does;
        /// otherwise the names must match ignoring case.
        /// </summary>
        public bool IsOwner
        {
            get
            {
                if (this.EnergyBenefit == null) return true;
                if (string.IsNullOrEmpty(this.EnergyBenefit.Owner)) return this.IsEdm;
                if (this.UserName.ToLower() == this.EnergyBenefit.Owner.ToLower()) return true;
                return false;
            }
        }

        public bool MayAddToRoot
        {
            get
            {
                return this.IsEdm;
            }
        }
        public bool MayDelete
        {
            get
            {
                return this.MayEdit;
            }
        }
        /// <summary>
        /// Unlike IsOwner, a missing benefit denies editing.
        /// </summary>
        public bool MayEdit
        {
            get
            {
                if (this.EnergyBenefit == null) return false;
                if (string.IsNullOrEmpty(this.EnergyBenefit.Owner)) return this.IsEdm;
                // Reached only when the owner is set; names are compared without regard to case.
                return this.UserName.ToLower().Equals(this.EnergyBenefit.Owner.ToLower());
            }
        }
        public bool MayEditExportSettings
        {
            get
            {
                return this.MayAddToRoot;
            }
        }
        /// <summary>
        /// The user may read this Energy Benefit. Checking using the current userName
        /// </summary>
        public bool MayRead
        {

            // Order matters: owners and benefits without a rule pass before the system-identity
            // check, and only the remaining cases are checked against the rule by
            // SecuredBase.Authorize.
            get
            {
                if (this.EnergyBenefit == null) return false;
                if (this.IsOwner) return true;

                if (string.IsNullOrEmpty(this.EnergyBenefit.Rule)) return true;
                if (this.IsSystemIdentity) return true;
                return global::Obveza.VisualEnergy4.Definitions.Security.SecuredObjects.SecuredBase.Authorize(this.UserName, this.EnergyBenefit.Rule);

                
            }
        }
        /// <summary>
        /// Get If Subfolders or objects in the folder are readable for user
        /// </summary>
        public bool MayReadChilds
        {
            // With no benefit, child access falls to the manager flag, where MayRead alone would
            // deny it.
            get
            {
                if (this.EnergyBenefit == null) return this.IsEdm;
                return this.MayRead;
            }
        }
        public bool MayEditWorkflows
        {
            get
            {
                return this.MayAddToRoot;
            }
        }

        public EnergyBenefit EnergyBenefit { get; private set; }
        public Guid ProjectGuid { get; private set; }
        public string UserName { get; private set; }







    }
}

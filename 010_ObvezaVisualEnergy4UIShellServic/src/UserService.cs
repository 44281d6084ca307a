/*
 * Wraps the static SecurityManager as a service for the shell, so callers can look up, create,
 * delete and save users and their role memberships through one instance. Most members forward
 * their arguments straight to the matching SecurityManager call and return its result unchanged,
 * and exceptions from those calls reach the caller. saveItem holds the only logic of its own: it
 * makes the stored roles of a user match the roles on the object passed in.
 */
using System;
using System.Linq;

using Microsoft.Practices.CompositeUI;

using Obveza.VisualEnergy4.Definitions.Security;
using Obveza.VisualEnergy4.Definitions;

namespace Obveza.VisualEnergy4.UI.Shell.Services
{
    [Service]
    public class UserService
    {
        /// <summary>
        /// Holds the context last passed to ChangeLogin and stays null until that method is called.
        /// </summary>
        private IAppContext appContext;

        public UserService()
        {

        }

        public string ProviderName
        {
            get { return SecurityManager.ProviderName; }
        }

        public Definitions.Security.User getUser(string userName)
        {
            return SecurityManager.GetUser(userName);
        }

        public System.Collections.ObjectModel.ReadOnlyCollection<Definitions.Security.User> getAllUsers()
        {
            return SecurityManager.GetAllUsers();
        }

        public string[] getAllRoles()
        {
            return SecurityManager.GetAllRoles();
        }

        public string[] getRolesForUser(string userName)
        {
            return SecurityManager.GetRolesForUser(userName);
        }

        public bool isDefaultRole(string roleName)
        {
            return SecurityManager.IsDefaultRole(roleName);
        }

        public bool isUserInRole(string userName, string roleName)
        {
            return SecurityManager.IsUserInRole(userName, roleName);
        }

        public string GetRoleName(string roleName)
        {
            return SecurityManager.GetRoleName(roleName);
        }

        /// <summary>
        /// Writes the user record first, then brings the stored role set in line with user.Roles.
        /// Roles that are stored but missing from user.Roles are removed, and then roles in
        /// user.Roles that the user does not yet hold are added. For example, stored roles {A, B}
        /// with user.Roles {B, C} removes A, adds C and leaves B untouched.
        /// </summary>
        public void saveItem(Definitions.Security.User user)
        {
            try
            {
                SecurityManager.UpdateUser(user);

                //check the user's existing roles against the assigned ones and
                //remove those not assigned
                foreach (string role in getRolesForUser(user.Name))
                {
                    // The stored roles are read once before this loop starts, so removals made
                    // inside it do not change the array being walked.
                    if (!user.Roles.Contains(role))
                    {
                        removeUserFromRole(user.Name, role);
                    }
                }

                // Runs after the removals, and the isUserInRole check skips roles the user already
                // holds, so no role is added twice.
                foreach (string role in user.Roles)
                {
                    //Now check if the role is existing
                    if (!isUserInRole(user.Name, role))
                    {
                        //User does not exist in that role - add reference
                        addUserToRole(user.Name, role);
                    }
                }
            }
            catch (Exception )
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the user object that SecurityManager.CreateUser produces.
        /// </summary>
        public Obveza.VisualEnergy4.Definitions.Security.User createUser(string userName, string userEmail, string password, string comment)
        {
            try
            {
                return SecurityManager.CreateUser(userName, userEmail, password, comment);
            }
            catch (Exception )
            {
                throw;
            }
        }

        public void addUserToRole(string userName, string roleName)
        {
            try
            {
                SecurityManager.AddUserToRole(userName, roleName);
            }
            catch(Exception )
            {
                throw;
            }
        }

        public void removeUserFromRole(string userName, string roleName)
        {
            try
            {
                SecurityManager.RemoveUserFromRole(userName, roleName);
            }
            catch (Exception )
            {
                throw;
            }
        }

        public bool deleteUser(string userName)
        {
            try
            {
                // Passes back the boolean result of SecurityManager.DeleteUser unchanged.
                return SecurityManager.DeleteUser(userName);
            }
            catch
            {
                throw;
            }

        }

        public void ChangeLogin(IAppContext appContext)
        {
            // The parameter shadows the field, so the this qualifier is needed to store it, and
            // any earlier context is replaced.
            this.appContext = appContext;
        }

    }
}

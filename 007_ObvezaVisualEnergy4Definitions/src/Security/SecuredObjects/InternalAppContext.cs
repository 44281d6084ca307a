/*
 * Builds an application context from a user name alone. It wraps the name in a generic principal
 * that carries the roles SecurityManager reports, and exposes the name, the principal and a role
 * list.
 */
using System.Security.Principal;

namespace Obveza.VisualEnergy4.Definitions.Security.SecuredObjects
{
    internal class InternalAppContext : IAppContext
    {
        public string UserName => User != null ? User.Identity.Name : "";
        public IPrincipal User { get; protected set; }

        /// <summary>
        /// Queried again from SecurityManager on each access rather than read from the principal
        /// built in InitializeForUser.
        /// </summary>
        public string[] Roles => SecurityManager.GetRolesForUser(UserName);

        public static IAppContext InitializeForUser(string userName)
        {
            var identity = new GenericIdentity(userName);
            var principal = new GenericPrincipal(identity, SecurityManager.GetRolesForUser(identity.Name));
            return new InternalAppContext {User = principal};
        }

        public bool IsVe5User => false;
    }
}

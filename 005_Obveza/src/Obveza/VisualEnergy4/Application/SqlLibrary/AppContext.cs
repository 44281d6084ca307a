/*
 * Holds the identity of a caller: a principal, a flag for the Ve5 login path, and role names
 * looked up on demand. Instances are created only through the static Initialize methods. Each of
 * these checks the caller in its own way before it returns a context: an optional password check,
 * Windows account checks, or a Ve5 key check. Roles are not taken from the stored principal. They
 * are fetched from SecurityManager by user name every time they are read, so both Roles and
 * ToString trigger that lookup.
 */
using System;
using System.Text;
using System.Security.Principal;
using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Security;
using Ve5.Web.Shared.Security;
using Ve5.Web.Shared;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    public class AppContext : IAppContext
    {
        private IAppContext parent;

        private IPrincipal user;

        private bool isVe5User;

        private AppContext()
        {
            // private constructor
        }

        #region IAppContext Members

        public IAppContext Parent
        {
            get
            {
                return this.parent;
            }
            protected set
            {
                this.parent = value;
            }
        }

        public IPrincipal User
        {
            get
            {
                return this.user;
            }
            protected set
            {
                this.user = value;
            }
        }

        /// <summary>
        /// The roles are looked up by name on every access, so they reflect the current assignments
        /// rather than the roles the principal was built with. With no user set, the lookup gets an
        /// empty name.
        /// </summary>
        public string[] Roles
        {
            get
            {
                return SecurityManager.GetRolesForUser(this.UserName);
            }
        }

        /// <summary>
        /// Returns an empty string rather than null when no principal is set.
        /// </summary>
        public string UserName
        {
            get
            {
                if (this.User != null)
                {
                    return this.User.Identity.Name;
                }
                else
                {
                    return "";
                }
            }
        }

        public bool IsVe5User
        {
            get
            {
                return this.isVe5User;
            }
            protected set
            {
                this.isVe5User = value;
            }
        }

        #endregion IAppContext Members

        #region Initialization

        /// <summary>
        /// Builds a generic principal whose roles come from SecurityManager for the given name,
        /// then hands it to the principal overload. Passing no password skips validation.
        /// </summary>
        static public IAppContext InitializeForUser(string userName, string password = null)
        {
            System.Security.Principal.IIdentity ident = new GenericIdentity(userName);
            System.Security.Principal.IPrincipal user = new System.Security.Principal.GenericPrincipal(ident, SecurityManager.GetRolesForUser(ident.Name));

            return InitializeForUser(user, password);
        }

        static public IAppContext InitializeForUser(System.Security.Principal.IPrincipal user, string password)
        {
            if (user == null)
            {
                throw new ArgumentNullException("user");
            }

            // Validation runs only when a password is supplied; with a null password the principal
            // is accepted as given.
            if (password != null)
            {
                if (!SecurityManager.ValidateUser(user.Identity.Name, password))
                {
                    throw new IdentityNotMappedException(string.Format("Der Benutzer '{0}' konnte nicht validiert werden!", user.Identity.Name));
                }
            }

            AppContext me = new AppContext();
            me.User = user;

            return me;
        }

        static public IAppContext InitializeForWindowsWindowsPrincipal(WindowsPrincipal principal)
        {
            if (principal == null)
            {
                throw new ArgumentNullException("principal");
            }

            System.Security.Principal.WindowsIdentity id = principal.Identity as System.Security.Principal.WindowsIdentity;

            // The account is rejected in this order: not authenticated, then guest, then
            // anonymous. The first check that fails decides the message.
            if (!id.IsAuthenticated)
            {
                throw new System.Security.SecurityException(string.Format("Der Benutzer '{0}' konnte nicht autentifiziert werden! Der Zugriff wird verweigert!", principal.Identity.Name));
            }

            if (id.IsGuest)
            {
                throw new System.Security.SecurityException(string.Format("Das Benutzerkonto '{0}' wurde als Gast-Konto identifiziert! Der Zugriff wird verweigert!", principal.Identity.Name));
            }

            if (id.IsAnonymous)
            {
                throw new System.Security.SecurityException(string.Format("Das Benutzerkonto '{0}' wurde als anonymes Konto identifiziert! Der Zugriff wird verweigert!", principal.Identity.Name));
            }

            return new AppContext { User = principal };
        }

        /// <summary>
        /// Checks the name and key through PermissionsContext. On success it creates a principal
        /// with no roles of its own and marks the context as a Ve5 user. The Roles property still
        /// queries SecurityManager by name.
        /// </summary>
        static public IAppContext InitializeForVe5Principal(string username, string userKey)
        {
            // check if the user is allowed
            PermissionsContext p = new PermissionsContext();

            if (!p.CheckAuthentification(username, userKey))
            {
                throw new System.Security.SecurityException(string.Format("Der Benutzer '{0}' konnte nicht autentifiziert werden! Der Zugriff wird verweigert!", p.GetVe5UserName(username)));
            }

            GenericIdentity genId = new GenericIdentity(username);
            var p1 = new System.Security.Principal.GenericPrincipal(genId, new string[0]);

            return new AppContext { User = p1, IsVe5User = true };
        }

        #endregion

        /// <summary>
        /// Renders the user name followed by the display names of only those roles that
        /// SecurityManager counts as default roles. For example, user "u1" with roles A (default),
        /// B (not default) and C (default) gives "u1 (name of A, name of C)". With no default
        /// roles, only the name is returned.
        /// </summary>
        public override string ToString()
        {
            StringBuilder resultBuilder = new StringBuilder();

            resultBuilder.Append(this.user.Identity.Name);

            // now add the roles
            StringBuilder rolesBuilder = new StringBuilder();

            foreach (string role in this.Roles)
            {
                if (SecurityManager.IsDefaultRole(role))
                {
                    if (rolesBuilder.Length > 0)
                    {
                        rolesBuilder.Append(", ");
                    }

                    rolesBuilder.Append(SecurityManager.GetRoleName(role));
                }
            }

            if (rolesBuilder.Length > 0)
            {
                resultBuilder.Append(" (" + rolesBuilder.ToString() + ")");
            }

            return resultBuilder.ToString();
        }
    }
}

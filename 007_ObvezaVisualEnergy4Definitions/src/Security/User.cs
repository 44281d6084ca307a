/*
 * Holds an editable user record copied from a MembershipUser, with each operation delegated to
 * SecurityManager by user name. Update reconciles role membership with the Roles list, then saves
 * the remaining user data. Roles is not filled by either constructor, so it must be assigned
 * before Update is called.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web.Security;
using Obveza.VisualEnergy4.Definitions.Base;

namespace Obveza.VisualEnergy4.Definitions.Security
{
    public class User : ObjectBase
    {
        public User()
        {
        }

        /// <summary>
        /// Null comment and email become empty strings, so ToString falls back to the name alone.
        /// </summary>
        internal User(MembershipUser user)
        {
            MembershipUser = user;
            Comment = user.Comment ?? "";
            Email = user.Email ?? "";
            Name = user.UserName;
        }

        public MembershipUser MembershipUser { get; set; }
        public override ObjectType ObjectType => ObjectType.User;

        public string Name { get; set; }
        public string Email { get; set; }
        public string Comment { get; set; }

        public List<string> Roles { get; set; }

        /// <summary>
        /// Returns the name followed by the email in parentheses, or the name alone when the email
        /// is empty.
        /// </summary>
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(Email))
                return string.Format(CultureInfo.CurrentCulture, "{0} ({1})", Name, Email);
            return Name;
        }

        public bool IsSystemUser()
        {
            return SecurityManager.IsSystemUser(Name);
        }

        public bool Update()
        {
            try
            {
                // ermittle alle Role, die es gibt
                var allRoles = SecurityManager.GetAllRoles();
                // Only roles SecurityManager knows are considered. Example: with roles {A,B,C},
                // Roles [A] and a current membership of B, the user is added to A and removed from
                // B, and C is left alone. Entries in Roles that are not known to SecurityManager
                // are ignored.
                foreach (var role in allRoles)
                    if (Roles.Contains(role))
                    {
                        if (!SecurityManager.IsUserInRole(Name, role))
                            SecurityManager.AddUserToRole(Name, role);
                    }
                    else
                    {
                        if (SecurityManager.IsUserInRole(Name, role))
                            SecurityManager.RemoveUserFromRole(Name, role);
                    }
                // Runs only after all role calls succeed. An exception from any call is rethrown,
                // and role changes already made remain.
                return SecurityManager.UpdateUser(this);
            }
            catch
            {
                throw;
            }
        }

        public bool Delete()
        {
            try
            {
                // Deletes by name only; the other fields are not used.
                return SecurityManager.DeleteUser(Name);
            }
            catch
            {
                throw;
            }
        }

        public bool ChangePassword(string oldPassword, string newPassword)
        {
            return SecurityManager.ChangePassword(Name, oldPassword, newPassword);
        }
    }
}

namespace Ve5.Web.Shared.Security
{
    /// <summary>
    /// Stores data about global permissions and access level concerning project locations and measurings for given user roles.
    /// </summary>
    public class GlobalAuthorization
    {
        /// <summary>
        /// ID in authorization table
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Role to whom this right applies
        /// </summary>
        public string RoleId { get; set; }

        /// <summary>
        /// Building or Measuring
        /// </summary>
        public AccessLevel AccessLevel { get; set; }

        /// <summary>
        /// CRUD operations
        /// </summary>
        public GlobalPermissions Permission { get; set; }
        
        /// <summary>
        /// Virtual so that Entity Framework proxies can load the role lazily. Unlike Authorization,
        /// this record has no target and uses GlobalPermissions.
        /// </summary>
        public virtual AspNetRole Role { get; set; }
    }
}

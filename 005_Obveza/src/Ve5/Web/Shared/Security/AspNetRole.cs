using System.Collections.Generic;

namespace Ve5.Web.Shared.Security
{
    /// <summary>
    /// A role of the identity tables, with the permissions granted to it.
    /// </summary>
    public class AspNetRole
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string NormalizedName { get; set; }
        public virtual ICollection<AspNetUserRoles> AspNetUserRoles { get; set; } = new HashSet<AspNetUserRoles>();
        public virtual ICollection<GlobalAuthorization> GlobalAuthorizations { get; set; } = new HashSet<GlobalAuthorization>();
        public virtual ICollection<Authorization> Authorizations { get; set; } = new HashSet<Authorization>();
    }
}

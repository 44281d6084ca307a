using System.Collections.Generic;

namespace Ve5.Web.Shared.Security
{
    /// <summary>
    /// A user of the identity tables.
    /// </summary>
    public class AspNetUser
    {
        public string Id { get; set; }
        public string UserName { get; set; }
        public string NormalizedUserName { get; set; }
        public string Email { get; set; }
        public string NormalizedEmail { get; set; }
        public string SecurityStamp { get; set; }
        public virtual ICollection<AspNetUserRoles> AspNetUserRoles { get; set; } = new HashSet<AspNetUserRoles>();
        public virtual ICollection<AspNetUserClaims> AspNetUserClaims { get; set; } = new HashSet<AspNetUserClaims>();
        public virtual ICollection<AspNetUserProjects> AspNetUserProjects { get; set; } = new HashSet<AspNetUserProjects>();
    }
}

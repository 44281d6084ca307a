namespace Ve5.Web.Shared.Security
{
    /// <summary>
    /// Links one user to one role.
    /// </summary>
    public class AspNetUserRoles
    {
        public string UserId { get; set; }
        public string RoleId { get; set; }
        public virtual AspNetUser User { get; set; }
        public virtual AspNetRole Role { get; set; }
    }
}

namespace Ve5.Web.Shared.Security
{
    /// <summary>
    /// A claim of a user.
    /// </summary>
    public class AspNetUserClaims
    {
        public int Id { get; set; }
        public string UserId { get; set; }
        public virtual AspNetUser User { get; set; }
    }
}

/*
 * Defines the claim type URI strings for a favorite and a UI culture, shared as static readonly
 * fields.
 */
namespace Ve5.Web.Shared.Security
{
    public static class ClaimTypes
    {
        public static readonly string Favorite = "http://schemas.obveza.de/ws/2019/07/ve5/claims/favorite";
        public static readonly string UiCulture = "http://schemas.obveza.de/ws/2019/07/ve5/claims/uiculture";
    }
}

// Stands in for the ASP.NET membership and role schema (aspnet_* procedures) that Mono's
// SqlMembershipProvider and SqlRoleProvider call, over five tables of the LocalSqlServer catalog.
namespace StandIn.SqlServer
{
    static partial class Procedures
    {
        static void AspNet()
        {
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Ve5.Web.Shared.Security;
using Xunit;

namespace Obveza.Tests
{
    /// <summary>
    /// 005's Ve5 permission classes: PermissionsContext on Entity Framework 6 against the database
    /// stand-in (a fresh VE4 catalog per test), with users, roles and grants stored through the
    /// context as the VE5 web application stores them.
    /// </summary>
    public class PermissionsContextTests : IDisposable
    {
        private readonly OwnDatabase database = new OwnDatabase();
        private readonly Guid project = Guid.NewGuid(), location = Guid.NewGuid(), medium = Guid.NewGuid();

        public void Dispose()
        {
            database.Dispose();
        }

        /// <summary>Roles admin (global administration), pm and em (the project templates); anna in admin and pm, ben in em.</summary>
        private void StoreUsersAndRoles()
        {
            using (var context = new PermissionsContext(database.ConnectionString))
            {
                foreach (string role in new[] { "admin", "pm", "em" })
                    context.AspNetRoles.Add(new AspNetRole { Id = role, Name = role.ToUpperInvariant(), NormalizedName = role.ToUpperInvariant() });
                context.AspNetUsers.Add(new AspNetUser { Id = "u-anna", UserName = "anna", NormalizedUserName = "ANNA", SecurityStamp = "stamp-a" });
                context.AspNetUsers.Add(new AspNetUser { Id = "u-ben", UserName = "ben", NormalizedUserName = "BEN", Email = "ben@example.org", SecurityStamp = "stamp-b" });
                context.AspNetUserRoles.Add(new AspNetUserRoles { UserId = "u-anna", RoleId = "admin" });
                context.AspNetUserRoles.Add(new AspNetUserRoles { UserId = "u-anna", RoleId = "pm" });
                context.AspNetUserRoles.Add(new AspNetUserRoles { UserId = "u-ben", RoleId = "em" });
                context.GlobalAuthorizations.Add(new GlobalAuthorization { RoleId = "admin", AccessLevel = AccessLevel.Full, Permission = GlobalPermissions.Administration });
                context.Authorizations.AddRange(PermissionTemplate.GetTemplateAuthorizations(PermissionTemplate.Templates.Projectmanager, project, "pm"));
                context.Authorizations.AddRange(PermissionTemplate.GetTemplateAuthorizations(PermissionTemplate.Templates.Energymanager, project, "em"));
                context.AspNetUserProjects.Add(new AspNetUserProjects { UserId = "u-ben", ProjectId = project });
                context.SaveChanges();
            }
        }

        [Fact]
        public void AUserGetsTheGrantsOfItsRoles()
        {
            StoreUsersAndRoles();
            var permissions = new PermissionsContext(database.ConnectionString);

            Assert.True(permissions.CheckAuthentification("u-anna", "stamp-a"));
            Assert.False(permissions.CheckAuthentification("u-anna", "stamp-b"));
            Assert.Equal("u-ben", permissions.GetVe5UserId("BEN"));
            Assert.Equal(new[] { "admin", "pm" }, permissions.GetAspNetUserRoles("U-ANNA").Select(r => r.RoleId).OrderBy(r => r));

            Assert.Equal(AccessLevel.Full, permissions.GetGlobalPermission("u-anna", GlobalPermissions.Administration));
            Assert.Equal(AccessLevel.None, permissions.GetGlobalPermission("u-ben", GlobalPermissions.Administration));
            Assert.Equal(AccessLevel.Full, permissions.GetProjectPermission("u-anna", Permissions.Settings, project));
            Assert.Equal(AccessLevel.Read, permissions.GetProjectPermission("u-ben", Permissions.Settings, project));
            Assert.Equal(AccessLevel.None, permissions.GetProjectPermission("u-ben", Permissions.Settings, Guid.NewGuid()));
            // Locations and mediums are granted for every one of the project ("*").
            Assert.Equal(AccessLevel.Edit, permissions.GetLocationPermission("u-ben", Permissions.MarketLocations, project, location));
            Assert.Equal(AccessLevel.Edit, permissions.GetMediumPermission("u-ben", Permissions.MeteringPoints, project, location, medium));
            Assert.Equal(AccessLevel.Full, permissions.GetMediumPermission("pm", Permissions.MeteringPoints, project, location, medium, PermissionsContext.AuthorizingObject.Role));
        }

        [Fact]
        public void RulesOfAnObjectAddToTheProjectGrants()
        {
            StoreUsersAndRoles();
            var permissions = new PermissionsContext(database.ConnectionString);
            string onlyAnna = AccessRule.Combine(new[] { "u-anna" }, new string[0]), pmRole = AccessRule.Combine(new string[0], new[] { "pm" });

            Assert.True(permissions.CheckProjectFolderPermission("u-anna", pmRole));
            Assert.False(permissions.CheckProjectFolderPermission("u-ben", pmRole));
            Assert.False(permissions.CheckProjectFolderPermission("u-ben", ""));

            // Ben edits cost centers by his role's grant; deleting one needs the rule to name him.
            Dictionary<AccessLevel, bool> costCenter = permissions.GetObjectPermissions(Obveza.VisualEnergy4.Definitions.Base.ObjectType.CostCenter, project, "u-ben", "", "", onlyAnna);
            Assert.Equal((true, true, false), (costCenter[AccessLevel.Read], costCenter[AccessLevel.Edit], costCenter[AccessLevel.Full]));
            // Empty edit and delete rules add nothing to his grant.
            costCenter = permissions.GetObjectPermissions(Obveza.VisualEnergy4.Definitions.Base.ObjectType.CostCenter, project, "u-ben", "", "", "");
            Assert.Equal((true, true, false), (costCenter[AccessLevel.Read], costCenter[AccessLevel.Edit], costCenter[AccessLevel.Full]));
        }
    }
}

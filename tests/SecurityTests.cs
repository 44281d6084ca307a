using System;
using System.Linq;
using System.Web.Security;
using Obveza.VisualEnergy4.Definitions.Security;
using Obveza.VisualEnergy4.Definitions.Security.SecuredObjects;
using Xunit;

namespace Obveza.Tests
{
    /// <summary>
    /// 007: users and roles through SecurityManager, on Mono's membership and role providers as
    /// the program's config names them, against the database stand-in.
    /// </summary>
    [Collection("Program database")]
    public class SecurityTests
    {
        public SecurityTests()
        {
            Assert.NotNull(ProgramDatabase.Login());
        }

        [Fact]
        public void UsersAreCreatedGivenRolesValidatedAndDeleted()
        {
            SecurityManager.CreateDefaultRoles();
            SecurityManager.CreateUser("berta", "berta@example.org", "eins");
            SecurityManager.AddUserToProjectManagerRole("berta");

            Assert.True(SecurityManager.IsUserProjectManager("berta"));
            Assert.False(SecurityManager.IsUserSysAdmin("berta"));
            Assert.Contains("berta", SecurityManager.GetAllUsers().Select(u => u.Name));
            Assert.True(SecurityManager.ValidateUser("berta", "eins"));
            Assert.True(SecurityManager.ChangePassword("berta", "eins", "zwei"));
            Assert.False(SecurityManager.ValidateUser("berta", "eins"));

            Assert.True(SecurityManager.DeleteUser("berta"));
            Assert.Null(SecurityManager.GetUser("berta"));
        }

        [Fact]
        public void RulesGrantByUserOrRoleAndABrokenRuleThrows()
        {
            SecurityManager.CreateDefaultRoles();
            SecurityManager.CreateUser("dora", "dora@example.org", "eins");
            SecurityManager.AddUserToProjectManagerRole("dora");

            Assert.True(SecuredWithRule.MayUseChart("dora", "(R:SysAdmin OR R:ProjectManager)"));
            Assert.True(SecuredWithRule.MayUseChart("dora", "I:\"dora\" OR R:\"Energy Data Reader\""));
            Assert.False(SecuredWithRule.MayUseChart("dora", "R:SysAdmin OR I:\"anna\""));
            Assert.Throws<FormatException>(() => SecuredWithRule.MayUseChart("dora", "(R:ProjectManager OR R:SysAdmin"));
        }

        [Fact]
        public void ATakenNameAndASystemUserAreRefused()
        {
            SecurityManager.CreateUser("carla", "carla@example.org", "eins");
            var duplicate = Assert.Throws<MembershipCreateUserException>(() => SecurityManager.CreateUser("carla", "carla@example.org", "zwei"));
            Assert.Equal("Der Benutzername \"carla\" ist bereits vergeben.", duplicate.Message);
            Assert.Throws<Exception>(() => SecurityManager.DeleteUser(SecurityManager.DefaultUsers[0]));
        }
    }
}

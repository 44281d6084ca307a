using System;
using System.Linq;
using System.Web.Security;
using Obveza.VisualEnergy4.Definitions.Security;
using Xunit;

namespace Obveza.Tests
{
    /// <summary>
    /// The tests that change or use the LocalSqlServer connection string run one at a time.
    /// </summary>
    [CollectionDefinition("LocalSqlServer", DisableParallelization = true)]
    public class LocalSqlServerCollection
    {
    }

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
        public void ATakenNameAndASystemUserAreRefused()
        {
            SecurityManager.CreateUser("carla", "carla@example.org", "eins");
            var duplicate = Assert.Throws<MembershipCreateUserException>(() => SecurityManager.CreateUser("carla", "carla@example.org", "zwei"));
            Assert.Equal("Der Benutzername \"carla\" ist bereits vergeben.", duplicate.Message);
            Assert.Throws<Exception>(() => SecurityManager.DeleteUser(SecurityManager.DefaultUsers[0]));
        }
    }
}

using System;
using System.IO;
using System.Linq;
using System.Web.Security;
using Obveza.VisualEnergy4.Definitions.Security;
using Obveza.VisualEnergy4.Definitions.Security.SecuredObjects;
using StandIn.SqlServer;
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

        /// <summary>
        /// Runs the action in an app domain of its own that reads the program's config in the folder
        /// as a run of the program does; answers what the action put into the domain's data.
        /// Mono's web configuration finds an exe's config by its entry assembly, which such a domain
        /// has not, so there the config is the application's web.config.
        /// </summary>
        private static object InAProgramRun(string folder, CrossAppDomainDelegate action)
        {
            AppDomain run = AppDomain.CreateDomain("run", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = Path.Combine(folder, "web.config") });
            run.SetData(".:!MonoAspNetHostedApp!:.", "yes");
            run.SetData(".appPath", folder + "/");
            run.SetData(".appVPath", "/");
            try
            {
                run.DoCallBack(action);
                return run.GetData("answer");
            }
            finally
            {
                AppDomain.Unload(run);
            }
        }

        [Fact]
        public void ADefaultUserLogsInAgainAfterARestart()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ve4-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                using (var server = new SqlServerStandIn(0, Path.Combine(folder, "data"), "ve4", "ve4"))
                {
                    string config = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Obveza.VisualEnergy4.UI.Shell.exe.config"));
                    File.WriteAllText(Path.Combine(folder, "web.config"), config.Replace("127.0.0.1,14330", "127.0.0.1," + server.Port));
                    InAProgramRun(folder, ShellDriver.EnsureDefaultUsers);

                    Assert.Equal(true, InAProgramRun(folder, () => AppDomain.CurrentDomain.SetData("answer", SecurityManager.ValidateUser(ShellDriver.Support, ShellDriver.SupportPassword))));
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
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

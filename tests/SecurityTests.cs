using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.Configuration;
using System.Web.Security;
using Obveza.VisualEnergy4.Definitions.Security;
using StandIn.SqlServer;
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
    [Collection("LocalSqlServer")]
    public class SecurityTests
    {
        // Mono's Membership and Roles read system.web from the entry program's config, and the test
        // host is not ours: the providers are set up as the shell's App.config names them, on one
        // stand-in for the whole process.
        internal static readonly Lazy<SqlServerStandIn> Server = new Lazy<SqlServerStandIn>(() =>
        {
            var folder = Path.Combine(Path.GetTempPath(), "security-" + Guid.NewGuid().ToString("N"));
            var server = new SqlServerStandIn(0, folder, "ve4", "secret");
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => { server.Dispose(); Directory.Delete(folder, true); };
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings["LocalSqlServer"];
            typeof(ConfigurationElement).GetField("readOnly", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(settings, false);
            settings.ConnectionString = "Data Source=127.0.0.1," + server.Port + ";Initial Catalog=LocalSqlServer;User ID=ve4;Password=secret";

            var config = new NameValueCollection
            {
                { "connectionStringName", "LocalSqlServer" }, { "applicationName", "Obveza.VisualEnergy4.Application" },
                { "passwordFormat", "Hashed" }, { "minRequiredPasswordLength", "3" }, { "minRequiredNonalphanumericCharacters", "0" },
                { "requiresQuestionAndAnswer", "false" }, { "requiresUniqueEmail", "false" }, { "enablePasswordReset", "true" },
            };
            var membership = new SqlMembershipProvider();
            membership.Initialize("SqlProvider", new NameValueCollection(config));
            var membershipProviders = new MembershipProviderCollection { membership };
            SetStatic(typeof(Membership), "providers", membershipProviders);
            SetStatic(typeof(Membership), "provider", membership);
            var roles = new SqlRoleProvider();
            roles.Initialize("SqlProvider", new NameValueCollection(config));
            var roleProviders = new RoleProviderCollection { roles };
            SetStatic(typeof(Roles), "providersCollection", roleProviders);
            SetStatic(typeof(Roles), "config", new RoleManagerSection { Enabled = true, DefaultProvider = "SqlProvider" });
            return server;
        });

        private static void SetStatic(Type type, string field, object value)
        {
            type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
        }

        public SecurityTests()
        {
            Assert.NotNull(Server.Value);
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

using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Web.Configuration;
using System.Web.Security;
using Microsoft.Practices.CompositeUI;
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Application.SqlLibrary;
using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Remoting;
using Obveza.VisualEnergy4.Definitions.Security;
using Obveza.VisualEnergy4.UI.Shell.Services;
using StandIn.SqlServer;
using Xunit;

namespace Obveza.Tests
{
    /// <summary>
    /// The program's database for the tests of the shell parts: one stand-in for the test run, the
    /// config's VE4 and ProgramUsers connection strings pointed at it, and a login as the shell's
    /// login menu makes it.
    /// </summary>
    static class ProgramDatabase
    {
        private static readonly Lazy<SqlServerStandIn> server = new Lazy<SqlServerStandIn>(() =>
        {
            string folder = Path.Combine(Path.GetTempPath(), "ve4-" + Guid.NewGuid().ToString("N"));
            var s = new SqlServerStandIn(0, folder, "ve4", "ve4");
            AppDomain.CurrentDomain.ProcessExit += (o, e) => { s.Dispose(); Directory.Delete(folder, true); };
            UseTestConfig(s.Port);
            return s;
        });

        /// <summary>
        /// In the test runner's AppDomain, which has no entry assembly, Mono's web configuration
        /// reads the machine config only, and the first use of System.Web's configuration hides the
        /// test config from ConfigurationManager for good. That use is made here, as the test
        /// assembly loads, and the test config put back, before any test reads it.
        /// </summary>
        [ModuleInitializer]
        internal static void KeepTestConfig()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Membership).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Roles).TypeHandle);
            Type client = typeof(ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigurationSystem");
            typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Activator.CreateInstance(client, true));
        }

        /// <summary>
        /// The test config's connection strings get the stand-in's port, and Membership and Roles
        /// the providers of its sections, as the program gets them from its App.config.
        /// </summary>
        private static void UseTestConfig(int port)
        {
            foreach (string name in new[] { "VE4", "ProgramUsers" })
            {
                ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[name];
                typeof(ConfigurationElement).GetField("readOnly", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(settings, false);
                settings.ConnectionString = settings.ConnectionString.Replace("127.0.0.1,1;", "127.0.0.1," + port + ";");
            }

            const BindingFlags field = BindingFlags.NonPublic | BindingFlags.Static;
            var membership = (MembershipSection)ConfigurationManager.GetSection("system.web/membership");
            var providers = new MembershipProviderCollection();
            ProvidersHelper.InstantiateProviders(membership.Providers, providers, typeof(MembershipProvider));
            typeof(Membership).GetField("providers", field).SetValue(null, providers);
            typeof(Membership).GetField("provider", field).SetValue(null, providers[membership.DefaultProvider]);
            typeof(Roles).GetField("config", field).SetValue(null, ConfigurationManager.GetSection("system.web/roleManager"));
        }

        /// <summary>A new user, logged in with its password as MainForm's login does.</summary>
        public static IAppContext Login()
        {
            _ = server.Value;
            string name = "anwender-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            SecurityManager.CreateUser(name, name + "@example.org", "geheim", null);
            return Obveza.VisualEnergy4.Application.SqlLibrary.AppContext.InitializeForUser(new GenericPrincipal(new GenericIdentity(name), SecurityManager.GetRolesForUser(name)), "geheim");
        }

        /// <summary>A service as the shell registers it, logged in.</summary>
        public static T Service<T>(IAppContext login)
        {
            T service = new WorkItem().Services.AddNew<T>();
            typeof(T).GetMethod("ChangeLogin").Invoke(service, new object[] { login });
            return service;
        }
    }

    /// <summary>
    /// Tests on the program's database run apart from the others: they change the process's
    /// configuration once and write to the log file that the logging tests read.
    /// </summary>
    [CollectionDefinition("Program database", DisableParallelization = true)]
    public class ProgramDatabaseCollection
    {
    }

    /// <summary>The shell services (010) over the database stand-in, as the shell registers them and hands them the login.</summary>
    [Collection("Program database")]
    public class ShellServicesTests
    {
        [Fact]
        public void SymbolLibraryServiceStoresFoldersByKindAndNetworkOperators()
        {
            var service = ProgramDatabase.Service<SymbolLibService>(ProgramDatabase.Login());
            var folder = new Folder { Name = "Zähler", FolderObjectType = ObjectType.PaintObject };
            Assert.True(service.UpdateFolder(folder));
            Assert.Contains(service.GetRootFolders(ObjectType.PaintObject), f => f.Guid == folder.Guid);
            Assert.DoesNotContain(service.GetRootFolders(ObjectType.Symbol), f => f.Guid == folder.Guid);

            string number = "NB" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Assert.True(service.UpdateNetworkOperator(new NetworkOperator(Guid.NewGuid(), "Stadtwerke Passau") { Number = number }));
            Assert.Equal("Stadtwerke Passau", service.GetNetworkOperator(number).Name);
        }

        [Fact]
        public void RegisteredServersAreListedByProjectAndAutomationService()
        {
            IAppContext login = ProgramDatabase.Login();
            var server = new RegisteredServer("ve4-kommunikation", "Zentrale", 9000) { Guid = Guid.NewGuid() };
            new ProjectManager(login).UpdateRegisteredServer(server);

            Assert.Contains(ProgramDatabase.Service<ProjectService>(login).GetRegisteredServers(), s => s.Guid == server.Guid && s.DisplayName == "Zentrale");
            Assert.Contains(ProgramDatabase.Service<AutomationService>(login).GetAutomationServers(), s => s.Guid == server.Guid && s.Port == 9000);
        }

        [Fact]
        public void APlantInfoOfTheTreeMovesToAnotherPlan()
        {
            // Projects are made by a system administrator, as the default users' OBVEZA Support.
            ProgramDatabase.Login();
            ShellDriver.EnsureDefaultUsers();
            IAppContext login = Obveza.VisualEnergy4.Application.SqlLibrary.AppContext.InitializeForUser(
                new GenericPrincipal(new GenericIdentity(ShellDriver.Support), SecurityManager.GetRolesForUser(ShellDriver.Support)), ShellDriver.SupportPassword);
            Project project = ProjectManagerTests.NewProject(new ProjectManager(login), new SymbolLibManager(login));
            var first = project.Locations.Single().DistributionPlans.Single();
            var plant = first.DistributingPlants.Single();
            var service = ProgramDatabase.Service<ProjectService>(login);
            var second = new DistributionPlan { ObisGroupA = ObisGroupA.Electricity, UserMediumId = first.UserMediumId, ParentGuid = first.ParentGuid };
            Assert.True(service.SaveDistributionPlan(second));
            ObjectInfo info = service.getChildInfos(ObjectType.DistributingPlant, first.Guid).Values.Single();
            Assert.True(service.MoveItem(info, service.getInfo(ObjectType.DistributionPlan, second.Guid)));
            Assert.Equal(new[] { "Hauptverteilung" }, service.getChildInfos(ObjectType.DistributingPlant, second.Guid).Values.Select(i => i.Name));
        }

        [Fact]
        public void UserServiceMakesTheStoredRolesMatchTheUsersRoles()
        {
            var service = ProgramDatabase.Service<UserService>(ProgramDatabase.Login());
            string[] roles = { "Leser-" + Guid.NewGuid().ToString("N"), "Planer-" + Guid.NewGuid().ToString("N") };
            foreach (string role in roles)
                SecurityManager.CreateRole(role);
            User user = service.createUser("bert-" + Guid.NewGuid().ToString("N").Substring(0, 8), "bert@example.org", "geheim", "Planung");

            user.Roles = roles.ToList();
            service.saveItem(user);
            Assert.Equal(roles.OrderBy(r => r), service.getRolesForUser(user.Name).OrderBy(r => r));
            user.Roles = new[] { roles[1] }.ToList();
            service.saveItem(user);
            Assert.Equal(new[] { roles[1] }, service.getRolesForUser(user.Name));
            Assert.Equal("Planung", service.getUser(user.Name).Comment);

            Assert.True(service.deleteUser(user.Name));
            Assert.Null(service.getUser(user.Name));
        }

        [Fact]
        public void ProjectsAreReadWithTheServicesOwnLoginOnly()
        {
            ProjectService service = new WorkItem().Services.AddNew<ProjectService>();
            Assert.Throws<ArgumentNullException>(() => service.getProjects(ProgramDatabase.Login()));
        }
    }
}

namespace System.Runtime.CompilerServices
{
    /// <summary>The attribute C# 9 looks for to run a method as the assembly loads (net48 lacks it).</summary>
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

using System;
using System.Configuration;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Web.Configuration;
using Obveza.VisualEnergy4.Deployment;
using Xunit;

namespace Obveza.Tests
{
    /// <summary>
    /// 008: the installer's configuration jobs, each on a config file that the test writes.
    /// </summary>
    [Collection("Console")]
    public class DeploymentTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly TextWriter oldOut = Console.Out;
        private readonly StringWriter log = new StringWriter();
        private readonly InstallContext context = new InstallContext(null, new[] { "LogToConsole=true" });
        private readonly ConfigurationFile file = new ConfigurationFile();
        private string configPath;
        private System.Configuration.Configuration config;

        public DeploymentTests()
        {
            Directory.CreateDirectory(folder);
            Console.SetOut(log);
        }

        public void Dispose()
        {
            Console.SetOut(oldOut);
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Writes app.exe.config with the given content and opens it. The web sections go into it as well:
        /// outside ASP.NET, Mono's OpenWebConfiguration opens the running program's own config instead.
        /// </summary>
        private void OpenExe(string content)
        {
            string exe = Path.Combine(folder, "app.exe");
            File.WriteAllText(exe, "");
            configPath = exe + ".config";
            File.WriteAllText(configPath, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration>" + content + "</configuration>");
            config = file.OpenExeConfiguration(exe);
        }

        private XElement Saved()
        {
            file.Save(ConfigurationSaveMode.Modified, false, context);
            return XDocument.Load(configPath).Root;
        }

        private static string Attribute(XElement root, string path, string name)
        {
            return root.XPathSelectElement(path)?.Attribute(name)?.Value;
        }

        // Mono writes neither profile groups nor provider parameters into the file: those are read from the open configuration.
        private ProfileSection Profile()
        {
            return (ProfileSection)config.GetSection("system.web/profile");
        }

        private string[] ProfileGroups()
        {
            return Profile().PropertySettings.GroupSettings.Cast<ProfileGroupSettings>().Select(g => g.Name).OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }

        [Fact]
        public void ConnectionStringsAreReplacedAndPasswordsHiddenInTheLog()
        {
            OpenExe("<connectionStrings><add name=\"Alt\" connectionString=\"Data Source=alt\" /></connectionStrings>");
            file.SetConnectionStrings(context, "Data Source=127.0.0.1,1433;User ID=ve;Password=geheim1;", "Data Source=sec;Pwd=geheim2", null, "Data Source=obis");
            file.SetConnectionString(context, "OBIS", "Data Source=obis2;Password=geheim3");
            XElement root = Saved();

            var added = root.XPathSelectElements("connectionStrings/add").ToDictionary(e => e.Attribute("name").Value, e => e.Attribute("connectionString").Value);
            Assert.Equal(new[] { "VE4", "LocalSqlServer", "OBIS" }, added.Keys);
            Assert.Equal("Data Source=obis2;Password=geheim3", added["OBIS"]);
            Assert.Equal("System.Data.SqlClient", Attribute(root, "connectionStrings/add[@name='VE4']", "providerName"));
            Assert.Contains("'VE4' added: Data Source=127.0.0.1,1433;User ID=ve;Password=****;", log.ToString());
            Assert.DoesNotContain("geheim", log.ToString());
        }

        [Fact]
        public void SavingKeepsTheConnectionStringsWhereDataProtectionIsMissing()
        {
            OpenExe("<connectionStrings><add name=\"VE4\" connectionString=\"Data Source=a;Password=geheim\" /></connectionStrings>");
            XElement root = Saved();
            if (Type.GetType("Mono.Runtime") == null)
            {
                Assert.NotNull(root.XPathSelectElement("connectionStrings/EncryptedData"));
                return;
            }
            Assert.Equal("Data Source=a;Password=geheim", Attribute(root, "connectionStrings/add[@name='VE4']", "connectionString"));
            Assert.Contains("Connection strings saved unencrypted", log.ToString());
        }

        [Fact]
        public void AppSettingsAreAddedReadSetAndDeleted()
        {
            OpenExe("<appSettings><add key=\"Alt\" value=\"1\" /></appSettings>");
            file.AddAppSetting(context, "Neu", "a");
            file.SetAppSetting(context, "Neu", "b");
            Assert.Equal("b", file.GetAppSettingValue(context, "Neu"));
            file.DeleteAppSetting(context, "Alt");
            Assert.False(file.AppSettingExists(context, "Alt"));
            XElement root = Saved();
            Assert.Equal(new[] { "Neu=b" }, root.XPathSelectElements("appSettings/add").Select(e => e.Attribute("key").Value + "=" + e.Attribute("value").Value));

            // A missing key is logged and thrown.
            Assert.ThrowsAny<Exception>(() => file.SetAppSetting(context, "Fehlt", "x"));
            Assert.Contains("Error in method SetAppSetting", log.ToString());
        }

        [Fact]
        public void WebSectionsForMachineKeyCompilationAndAuthenticationAreSet()
        {
            OpenExe("<system.web><compilation debug=\"true\" /><authentication mode=\"Windows\" /></system.web>");
            file.SetMachineKeySection(context);
            file.SetCompilationSection(context, "/tmp/ve4");
            file.SetAuthenticationSection(context);
            XElement root = Saved();

            Assert.Equal("VALIDATION_KEY_PLACEHOLDER", Attribute(root, "system.web/machineKey", "validationKey"));
            Assert.Equal("AES", Attribute(root, "system.web/machineKey", "decryption"));
            Assert.Equal("false", Attribute(root, "system.web/compilation", "debug"), true);
            Assert.Equal("/tmp/ve4", Attribute(root, "system.web/compilation", "tempDirectory"));
            Assert.Equal("Forms", Attribute(root, "system.web/authentication", "mode"));
            Assert.Equal(".ASPXAUTH_VE4", Attribute(root, "system.web/authentication/forms", "name"));
            Assert.Equal("~/Login.aspx", Attribute(root, "system.web/authentication/forms", "loginUrl"));
        }

        [Fact]
        public void ProfileGroupsAreAddedAndRemoved()
        {
            OpenExe("<system.web><profile><properties><group name=\"MobileDevice\"><add name=\"Model\" /></group></properties></profile></system.web>");
            file.SetProfileSectionVisualEnergy(context);
            Assert.Equal(new[] { "MobileDevice", "Notification", "RecentTimeSpan", "Startup", "UserPreferences" }, ProfileGroups());
            Assert.Equal("System.Int64", Profile().PropertySettings.GroupSettings["RecentTimeSpan"].PropertySettings["FirstTime"].Type);

            file.SetProfileSectionBusmaster(context);
            Assert.Equal(new[] { "Preferences", "UserPreferences" }, ProfileGroups());
        }

        [Fact]
        public void ProvidersAndCookieFollowTheVirtualDirectory()
        {
            OpenExe("<system.web><authentication mode=\"Forms\" /><membership /><roleManager /><profile><properties><group name=\"Alt\"><add name=\"X\" /></group></properties></profile></system.web>");
            file.UpdateSettingsDependingOnVirtualDirectory(context, "Default Web Site", "Test");
            XElement root = Saved();

            Assert.Equal(".ASPXAUTH_VE4_test", Attribute(root, "system.web/authentication/forms", "name"));
            var providers = new[] { ((MembershipSection)config.GetSection("system.web/membership")).Providers, ((RoleManagerSection)config.GetSection("system.web/roleManager")).Providers, Profile().Providers };
            foreach (ProviderSettingsCollection provider in providers)
            {
                Assert.Equal("LocalSqlServer", provider["SqlProvider"].Parameters["connectionStringName"]);
                Assert.Equal("Obveza.VisualEnergy4.Application.TEST", provider["SqlProvider"].Parameters["applicationName"]);
            }
            Assert.Equal("SqlProvider", Attribute(root, "system.web/roleManager", "defaultProvider"));
            Assert.Equal("System.Web.Security.SqlMembershipProvider", Attribute(root, "system.web/membership/providers/add[@name='SqlProvider']", "type"));
            Assert.Equal(new[] { "Preferences", "RecentTimeSpan", "ScreenLayout", "Startup" }, ProfileGroups());

            // The program's own directories take no suffix.
            file.UpdateSettingsDependingOnVirtualDirectory(context, "Default Web Site", "VE4Web");
            Assert.Equal(".ASPXAUTH_VE4", Attribute(Saved(), "system.web/authentication/forms", "name"));
            Assert.Equal("Obveza.VisualEnergy4.Application", providers[0]["SqlProvider"].Parameters["applicationName"]);
        }

        [Fact]
        public void MailSettingsAreSet()
        {
            OpenExe("");
            file.UpdateMailSettings(context, "smtp.example.org", "587", "ve4@example.org");
            XElement root = Saved();
            Assert.Equal("ve4@example.org", Attribute(root, "system.net/mailSettings/smtp", "from"));
            Assert.Equal("smtp.example.org", Attribute(root, "system.net/mailSettings/smtp/network", "host"));
            Assert.Equal("587", Attribute(root, "system.net/mailSettings/smtp/network", "port"));

            // A port that is no number gives 25.
            file.UpdateMailSettings(context, "smtp.example.org", "fünfundzwanzig", "ve4@example.org");
            Assert.Equal("25", Attribute(Saved(), "system.net/mailSettings/smtp/network", "port"));
        }

        [Fact]
        public void JsonLengthIsRaised()
        {
            OpenExe("");
            file.SetSystemWebExtensionsSection(context);
            Assert.Equal("4194304", Attribute(Saved(), "system.web.extensions/scripting/webServices/jsonSerialization", "maxJsonLength"));
        }

        [Fact]
        public void M2MServiceAndClientAreConfigured()
        {
            OpenExe("");
            file.SetM2MWcfServiceSection(context);
            file.SetM2MWcfClientSection(context);
            XElement root = Saved();

            Assert.Equal("M2MServerBehavior", Attribute(root, "system.serviceModel/services/service[@name='Obveza.EbusMaster.M2M.Management.VE4_M2M_Msmg']", "behaviorConfiguration"));
            XElement service = root.XPathSelectElement("system.serviceModel/services/service/endpoint[@name='M2M_TCP']");
            XElement client = root.XPathSelectElement("system.serviceModel/client/endpoint[@name='LOCALHOST']");
            foreach (XElement endpoint in new[] { service, client })
            {
                Assert.Equal("net.tcp://localhost:9022/M2MManagement", endpoint.Attribute("address").Value, true);
                Assert.Equal("Obveza.EbusMaster.M2M.Management.IM2MWcfService", endpoint.Attribute("contract").Value);
                Assert.Equal("M2MTCP", endpoint.Attribute("bindingConfiguration").Value);
            }
            Assert.Equal("None", Attribute(root, "system.serviceModel/bindings/netTcpBinding/binding[@name='M2MTCP']/security", "mode"));
            Assert.NotNull(root.XPathSelectElement("system.serviceModel/behaviors/serviceBehaviors/behavior[@name='M2MServerBehavior']"));
        }

        private const string Services = "Obveza.VisualEnergy4.UI.Web.DHTMLSuite.Services.";

        private static string[] BindingsOfEndpoints(XElement root, string service)
        {
            return root.XPathSelectElements("system.serviceModel/services/service[@name='" + service + "']/endpoint").Select(e => e.Attribute("bindingConfiguration").Value).OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }

        [Fact]
        public void WebServiceEndpointsFollowHttpAndHttps()
        {
            OpenExe("<system.serviceModel><services><service name=\"DataService\" /><service name=\"" + Services + "ExcelDataService\" />"
                + "<service name=\"" + Services + "AuthorizationService\" /><service name=\"" + Services + "MobileService\" /></services></system.serviceModel>");
            file.SetServiceModelConfig(context, true, false);
            XElement root = Saved();
            Assert.Equal(new[] { "WSHttpBinding_IExcelWcfService", "WebHttpBinding_IExcelWcfService" }, BindingsOfEndpoints(root, Services + "ExcelWcfService"));
            Assert.NotNull(root.XPathSelectElement("system.serviceModel/bindings/wsHttpBinding/binding[@name='WSHttpBinding_IExcelWcfService_SSL']"));
            Assert.Equal(new[] { "WebHttpBinding_DataService" }, BindingsOfEndpoints(root, "DataService"));

            file.SetServiceModelConfig(context, false, true);
            root = Saved();
            Assert.Equal(new[] { "WSHttpBinding_IExcelWcfService_SSL", "WebHttpBinding_IExcelWcfService_SSL" }, BindingsOfEndpoints(root, Services + "ExcelWcfService"));
            Assert.Equal(new[] { "BasicHttpBinding_IAuthorizationService_SSL" }, BindingsOfEndpoints(root, Services + "AuthorizationService"));
        }

        [Fact]
        public void WebServiceConfigNeedsAllServices()
        {
            OpenExe("<system.serviceModel><services><service name=\"DataService\" /></services></system.serviceModel>");
            Assert.ThrowsAny<Exception>(() => file.SetServiceModelConfig(context, true, true));
            Assert.Contains("Config section for service 'MobileService' not found!", log.ToString());
        }

        [Fact]
        public void BusMasterEndpointsAreEnabledAndDisabledOnTheServicesThatExist()
        {
            OpenExe("<system.serviceModel><services><service name=\"AuthorizationService\" /></services></system.serviceModel>");
            file.EnableEndpointsBmWeb(context);
            file.EnableSslEndpointsBmWeb(context);
            Assert.Equal(new[] { "HTTPS_AuthorizationService", "HTTP_AuthorizationService" }, BindingsOfEndpoints(Saved(), "AuthorizationService"));
            Assert.Contains("Config section for service 'Service' not found!", log.ToString());

            file.DisableEndpointsBmWeb(context);
            Assert.Equal(new[] { "HTTPS_AuthorizationService" }, BindingsOfEndpoints(Saved(), "AuthorizationService"));
            file.DisableSslEndpointsBmWeb(context);
            Assert.Empty(BindingsOfEndpoints(Saved(), "AuthorizationService"));
        }

        [Fact]
        public void BindingRedirectsReplaceTheRuntimeSection()
        {
            configPath = Path.Combine(folder, "web.config");
            File.WriteAllText(configPath, "<configuration><runtime><gcServer enabled=\"true\" /></runtime></configuration>");
            ConfigurationFile.SetAssemblyBindingsVe4Web(context, configPath);
            XElement runtime = XDocument.Load(configPath).Root.Element("runtime");
            Assert.Equal(new[] { "assemblyBinding" }, runtime.Elements().Select(e => e.Name.LocalName));
            XElement cors = runtime.Descendants().Single(e => e.Name.LocalName == "assemblyIdentity" && e.Attribute("name").Value == "System.Web.Cors").Parent;
            Assert.Equal("5.2.7.0", cors.Elements().Single(e => e.Name.LocalName == "bindingRedirect").Attribute("newVersion").Value);

            ConfigurationFile.SetAssemblyBindingsVe4As(context, configPath);
            Assert.Equal(7, XDocument.Load(configPath).Descendants().Count(e => e.Name.LocalName == "dependentAssembly"));

            File.WriteAllText(configPath, "<configuration />");
            Assert.Throws<ConfigurationErrorsException>(() => ConfigurationFile.SetAssemblyBindingsVe4As(context, configPath));
        }
    }
}

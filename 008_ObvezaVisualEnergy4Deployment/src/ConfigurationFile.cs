/*
 * Edits .NET application and ASP.NET web configuration files during an install. One of the two
 * Open methods loads a Configuration object into the shared field c, the instance setters change
 * sections of that in-memory object, and Save writes it back after trying to protect the
 * connectionStrings section. Each setter logs its changes to the InstallContext, and on failure it
 * also writes an event log entry and rethrows. The service-model setters create missing WCF
 * bindings, behaviors, services and endpoints by name, and add or remove endpoints to match flags,
 * so repeated runs leave one copy of each. The two static methods leave c alone and rewrite the
 * runtime assembly-binding redirects of a file directly through XmlDocument.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Configuration;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Configuration;
using System.Web.Security;
using Obveza.VisualEnergy4.Deployment;
using System.Xml;

namespace Obveza.VisualEnergy4.Deployment
{
    /// <summary>
    /// Instances hold state: c stays null until OpenExeConfiguration or OpenWebConfiguration runs,
    /// so every other instance method must follow one of those calls. Edits made through the
    /// setters reach disk only when Save is called on the same instance.
    /// </summary>
    public class ConfigurationFile
    {
        #region Variables

        /// <summary>
        /// The Configuration being edited, set by the Open methods and read by every other instance
        /// method. Opening again replaces the reference, so any edits made to the earlier object
        /// and not yet saved are no longer reachable through this instance.
        /// </summary>
        private System.Configuration.Configuration c;

        /// <summary>
        /// Used as the event log source in the catch blocks of the instance methods, so every entry
        /// written by one object carries the same source name.
        /// </summary>
        private string className = "";

        #endregion Variables

        #region Constructors

        public ConfigurationFile()
        {
            // GetType() reports the most derived runtime type, so an instance of a subclass logs
            // under the subclass name rather than ConfigurationFile.
            className = this.GetType().Name;
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Opens the configuration file into the class.
        /// </summary>
        /// <param name="exePath">Path to a *.exe file to read *.config from</param>
        /// <returns>Configuration object</returns>
        public System.Configuration.Configuration OpenExeConfiguration(string exePath)
        {
            // The result is kept in c as well as returned, so the instance setters work on the
            // same object the caller receives. For an executable path the framework reads the
            // .exe.config that sits beside that executable.
            c = System.Configuration.ConfigurationManager.OpenExeConfiguration(exePath);
            return c;
        }

        /// <summary>
        /// Opens the configuration file into the class.
        /// </summary>
        /// <param name="assemblyPath">Path to the assembly ie 'c:\inetpub\wwwroot\www\bin\Obveza.VisualEnergy.UI.Web.dll'</param>
        /// <returns>Configuration object</returns>
        public System.Configuration.Configuration OpenWebConfiguration(string assemblyPath)
        {
            // Steps from the assembly up to the folder above its own. For C:\site\bin\App.dll,
            // GetDirectoryName gives C:\site\bin, combining with ".." gives C:\site\bin\.., and
            // GetFullPath normalises that to C:\site, the folder whose web.config is opened.
            string path = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(assemblyPath), ".."));
            WebConfigurationFileMap webConfigurationFileMap = new WebConfigurationFileMap();
            // The true argument marks the mapped folder as an application root, and registering it
            // under "/" lets OpenMappedWebConfiguration at path "/" open the web.config of that
            // folder from the file system alone.
            VirtualDirectoryMapping virtualDirectoryMapping = new VirtualDirectoryMapping(path, true);
            webConfigurationFileMap.VirtualDirectories.Add("/", virtualDirectoryMapping);
            c = WebConfigurationManager.OpenMappedWebConfiguration(webConfigurationFileMap, "/");
            return c;
        }

        /// <summary>
        /// Saves the configuration file with encryption of the connectionStrings section
        /// </summary>
        public void Save(System.Configuration.ConfigurationSaveMode mode, bool forceSaveAll, System.Configuration.Install.InstallContext context)
        {
            // Protection is attempted inside a try so that any failure, expected or not, is only
            // logged. Neither catch rethrows, so c.Save below still runs and writes the section in
            // whatever state it reached.
            try
            {
                // Windows' data protection API: Mono lacks it and throws NotSupportedException here, before the section is loaded
                ProtectedConfiguration.Providers["DataProtectionConfigurationProvider"].Encrypt(new XmlDocument().CreateElement("connectionStrings"));

                // encrypt connection strings
                ConfigurationSection connStrings = c.GetSection("connectionStrings");
                // Skips a section that is absent, locked against change at this level, or already
                // protected, so a second Save leaves an encrypted section as it is.
                if ((connStrings != null) && (!connStrings.SectionInformation.IsLocked) && (!connStrings.SectionInformation.IsProtected))
                {
                    // The provider named here uses the Windows data protection API, whose
                    // machine-level protection ties the encrypted text to the machine that
                    // protected it. A file copied to another server cannot be decrypted there.
                    connStrings.SectionInformation.ProtectSection("DataProtectionConfigurationProvider");
                    // ForceSave makes the protected section be written out even when the chosen
                    // save mode alone would not treat it as modified.
                    connStrings.SectionInformation.ForceSave = true;
                }
            }
            catch (NotSupportedException ex)
            {
                // This branch is reached through the probe encryption above. The install
                // continues, and the connection strings reach disk unprotected.
                context.LogMessage("    WARNING: Connection strings saved unencrypted: " + ex.Message);
            }
            catch (Exception ex)
            {
                // Any other failure is only logged to the install log here. Unlike the other
                // methods, no event log entry is written and nothing is rethrown.
                string errorMessage = string.Format("Error in method {0}: {1}", MethodBase.GetCurrentMethod().Name, ex.Message);
                context.LogMessage(errorMessage);
            }

            // Runs whatever happened above. Exceptions from writing the file are not caught in
            // this method and reach the caller directly.
            c.Save(mode, forceSaveAll);
        }

        /// <summary>
        /// Clears the connection strings stettings
        /// </summary>
        public void ClearConnectionStrings(System.Configuration.Install.InstallContext context)
        {
            // Empties the connection string collection in memory. SetConnectionStrings calls this
            // first, so the adds that follow start from an empty collection.
            try
            {
                c.ConnectionStrings.ConnectionStrings.Clear();
                context.LogMessage("    CHANGED: Connection strings cleared");
            }
            catch (Exception ex)
            {
                // The failure pattern shared by most methods here: log the method name and message
                // to the install log, write the same text to the Windows event log under
                // className, then rethrow with a bare throw so the original exception and stack
                // reach the installer.
                string errorMessage = string.Format("Error in method {0}: {1}", MethodBase.GetCurrentMethod().Name, ex.Message);
                context.LogMessage(errorMessage);
                System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                throw;
            }
        }

        /// <summary>
        /// Adds a new entry whose provider is always System.Data.SqlClient. SetConnectionStrings is
        /// the caller shown, and it clears the collection before adding.
        /// </summary>
        public void AddConnectionString(System.Configuration.Install.InstallContext context, string name, string connectionString)
        {
            try
            {
                // add connection string setting
                ConnectionStringSettings connStr = new ConnectionStringSettings(name, connectionString, "System.Data.SqlClient");
                c.ConnectionStrings.ConnectionStrings.Add(connStr);
                // The value goes through hidePassword before logging, so a Password or Pwd part of
                // the string is masked in the install log.
                context.LogMessage("    CHANGED: Connection string '" + name + "' added: " + hidePassword(connectionString));
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format("Error in method {0}: {1}", MethodBase.GetCurrentMethod().Name, ex.Message);
                context.LogMessage(errorMessage);
                System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                throw;
            }
        }

        /// <summary>
        /// Sets the value of a connection string
        /// </summary>
        /// <param name="name">Name of the connection string</param>
        /// <param name="connectionString">Value of the connection string</param>
        public void SetConnectionString(System.Configuration.Install.InstallContext context, string name, string connectionString)
        {
            try
            {
                // set value on connection setting
                ConnectionStringSettings connStr = c.ConnectionStrings.ConnectionStrings[name];
                // The name must already exist. The indexer returns null for an unknown name, the
                // assignment then throws, and the catch logs and rethrows that exception.
                connStr.ConnectionString = connectionString;
                // The provider is reset to SqlClient even if the existing entry named a different
                // provider.
                connStr.ProviderName = "System.Data.SqlClient";
                context.LogMessage("    CHANGED: Connection string '" + name + "' set: " + hidePassword(connectionString));
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format("Error in method {0}: {1}", MethodBase.GetCurrentMethod().Name, ex.Message);
                context.LogMessage(errorMessage);
                System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                throw;
            }
        }

        public void AddAppSetting(System.Configuration.Install.InstallContext context, string key, string value)
        {
            try
            {
                // add application setting
                c.AppSettings.Settings.Add(key, value);
                // Only the key is logged. The value is left out of the install log.
                context.LogMessage("    CHANGED: AppSetting '" + key + "' added");
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format("Error in method {0}: {1}", MethodBase.GetCurrentMethod().Name, ex.Message);
                context.LogMessage(errorMessage);
                System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                throw;
            }
        }

        public bool AppSettingExists(System.Configuration.Install.InstallContext context, string key)
        {
            try
            {
                // The indexer yields null for an absent key, so this returns false instead of
                // throwing. A caller can use it to choose between AddAppSetting and SetAppSetting.
                return c.AppSettings.Settings[key] != null;
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format("Error in method {0}: {1}", MethodBase.GetCurrentMethod().Name, ex.Message);
                context.LogMessage(errorMessage);
                System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                throw;
            }
        }

        public string GetAppSettingValue(System.Configuration.Install.InstallContext context, string key)
        {
            try
            {
                // An absent key makes the indexer return null, and reading .Value then throws.
                // Check with AppSettingExists first when the key may be missing.
                return c.AppSettings.Settings[key].Value;
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format("Error in method {0}: {1}", MethodBase.GetCurrentMethod().Name, ex.Message);
                context.LogMessage(errorMessage);
                System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                throw;
            }
        }

        public void SetAppSetting(System.Configuration.Install.InstallContext context, string key, string value)
        {
            try
            {
                // Changes an existing entry only; an absent key throws here and is rethrown after
                // logging. As with AddAppSetting, the new value is not written to the log.
                c.AppSettings.Settings[key].Value = value;
                context.LogMessage("    CHANGED: AppSetting '" + key + "' set");
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format("Error in method {0}: {1}", MethodBase.GetCurrentMethod().Name, ex.Message);
                context.LogMessage(errorMessage);
                System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                throw;
            }
        }

        public void DeleteAppSetting(System.Configuration.Install.InstallContext context, string key)
        {
            try
            {
                System.Configuration.KeyValueConfigurationElement appSetting = c.AppSettings.Settings[key];
                // Removes the entry by key, and only the key name is logged.
                c.AppSettings.Settings.Remove(key);
                context.LogMessage("    Changed: AppSetting '" + key + "' deleted");
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format("Error in method {0}: {1}", MethodBase.GetCurrentMethod().Name, ex.Message);
                context.LogMessage(errorMessage);
                System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                throw;
            }
        }

        /// <summary>
        /// Sets machineKey to SHA1 validation and AES decryption, creating the section under
        /// system.web when it is absent. The key attributes receive the fixed strings below, not
        /// generated keys.
        /// </summary>
        public void SetMachineKeySection(System.Configuration.Install.InstallContext context)
        {
            try
            {
                context.LogMessage("    BEGIN: Update of section 'system.web/machineKey'");

                // The cast is a direct cast, so a section registered under this path with another
                // type throws InvalidCastException, which the catch logs and rethrows.
                MachineKeySection machineKeyElement = (MachineKeySection)c.GetSection("system.web/machineKey");

                if (machineKeyElement == null)
                {
                    // not found - create it
                    machineKeyElement = new MachineKeySection();
                    // The new section is attached to the system.web group of c, so it is written
                    // out with the file on the next Save.
                    c.GetSectionGroup("system.web").Sections.Add("machineKey", machineKeyElement);
                }

                machineKeyElement.Validation = MachineKeyValidation.SHA1;
                // the keys go in as plain values: Mono's key setters reject the placeholders, which are no hex keys
                machineKeyElement.ElementInformation.Properties["validationKey"].Value = "VALIDATION_KEY_PLACEHOLDER";
                machineKeyElement.Decryption = "AES";
                machineKeyElement.ElementInformation.Properties["decryptionKey"].Value = "DECRYPTION_KEY_PLACEHOLDER";
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format("Error in method {0}: {1}", MethodBase.GetCurrentMethod().Name, ex.Message);
                context.LogMessage(errorMessage);
                System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                throw;
            }
            finally
            {
                // The END line is logged whether the update succeeded or threw, so every BEGIN in
                // the install log gets a matching END.
                context.LogMessage("    END: Update of section 'system.web/machineKey'");
            }
        }

        /// <summary>
        /// Turns off debug compilation and, when a directory is given, sets tempDirectory. A
        /// missing compilation section is reported in the log but does not fail the install.
        /// </summary>
        public void SetCompilationSection(System.Configuration.Install.InstallContext context, string tempDirectory)
        {
            try
            {
                // Nested try: an InvalidOperationException while reading or changing the section
                // is logged with its full text and swallowed, so the install goes on. Any other
                // exception reaches the outer catch and is rethrown.
                try
                {
                    context.LogMessage("    BEGIN: Update of section 'system.web/compilation'");

                    System.Web.Configuration.CompilationSection cs = c.GetSection("system.web/compilation") as CompilationSection;
                    if (cs != null)
                    {
                        // Debug is switched off only when it is on, so a CHANGED line appears in
                        // the log only when something actually changes.
                        if (cs.Debug == true)
                        {
                            context.LogMessage("       CHANGED: debug='false'");
                            cs.Debug = false;
                        }

                        // A null or empty tempDirectory leaves the existing setting untouched.
                        if (!String.IsNullOrEmpty(tempDirectory))
                        {
                            context.LogMessage("       CHANGED: tempDirectory='" + tempDirectory + "'");
                            cs.TempDirectory = tempDirectory;
                        }
                    }
                    else
                    {
                        context.LogMessage("    ERROR: CompilationSection not found!");
                    }
                }
                catch (InvalidOperationException ioEx)
                {
                    context.LogMessage("    ERROR: An error occured:\r\n\r\n" + ioEx.ToString());
                }
                finally
                {
                    context.LogMessage("    END: Update of section 'system.web/compilation'");
                }
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format("Error in method {0}: {1}", MethodBase.GetCurrentMethod().Name, ex.Message);
                context.LogMessage(errorMessage);
                System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                throw;
            }
        }

        public void SetAuthenticationSection(System.Configuration.Install.InstallContext context)
        {
            try
            {
                context.LogMessage("    BEGIN: Update of section 'system.web/authentication'");

                AuthenticationSection authenticationElement = (AuthenticationSection)c.GetSection("system.web/authentication");
                if (authenticationElement == null)
                {
                    // not found - create it
                    authenticationElement = new AuthenticationSection();
                    c.GetSectionGroup("system.web").Sections.Add("authentication", authenticationElement);
                }

                // Sets forms authentication with ~/Login.aspx as both login and default page, a
                // ten-minute timeout renewed on activity, and cookie protection All, which covers
                // both validation and encryption of the cookie.
                authenticationElement.Mode = System.Web.Configuration.AuthenticationMode.Forms;
                authenticationElement.Forms.DefaultUrl = "~/Login.aspx";
                // UpdateSettingsDependingOnVirtualDirectory later appends a suffix to this cookie
                // name. Running this method after that one puts the bare name back.
                authenticationElement.Forms.Name = ".ASPXAUTH_VE4";
                authenticationElement.Forms.LoginUrl = "~/Login.aspx";
                authenticationElement.Forms.SlidingExpiration = true;
                authenticationElement.Forms.Timeout = TimeSpan.FromMinutes(10);
                authenticationElement.Forms.Protection = FormsProtectionEnum.All;
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format("Error in method {0}: {1}", MethodBase.GetCurrentMethod().Name, ex.Message);
                context.LogMessage(errorMessage);
                System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                throw;
            }
            finally
            {
                context.LogMessage("    END: Update of section 'system.web/authentication'");
            }
        }

        public void SetProfileSectionBusmaster(System.Configuration.Install.InstallContext context)
        {
            try
            {
                context.LogMessage("    BEGIN: Update of section 'system.web/profile'");

                // The as-cast yields null when the section is absent or of another type. In that
                // case nothing changes, and only the BEGIN and END lines are logged.
                System.Web.Configuration.ProfileSection ps = c.GetSection("system.web/profile") as System.Web.Configuration.ProfileSection;
                if (ps != null)
                {
                    ProfileGroupSettings pgs = ps.PropertySettings.GroupSettings["Preferences"];

                    // An existing Preferences group is kept as it is, even if its properties
                    // differ from the defaults added below.
                    if (pgs == null)
                    {
                        context.LogMessage("       CHANGE: creating ProfileGroup 'Preferences' with default settings.");

                        pgs = new ProfileGroupSettings("Preferences");
                        ps.PropertySettings.GroupSettings.Add(pgs);

                        pgs.PropertySettings.Add(new ProfilePropertySettings("Culture") { DefaultValue = "en-US", Type = "System.String" });
                        pgs.PropertySettings.Add(new ProfilePropertySettings("UICulture") { DefaultValue = "en-US", Type = "System.String" });
                        pgs.PropertySettings.Add(new ProfilePropertySettings("SearchPattern") { DefaultValue = "", Type = "System.String" });
                        pgs.PropertySettings.Add(new ProfilePropertySettings("SearchFlags") { DefaultValue = "Busdevices", Type = "System.String" });
                    }

                    // Removes four of the groups that SetProfileSectionVisualEnergy creates (all
                    // but UserPreferences), so the two methods produce different profile layouts.
                    // Each removal is guarded, so an absent group is skipped.
                    if (ps.PropertySettings.GroupSettings["Startup"] != null)
                    {
                        context.LogMessage("       CHANGE: deleting ProfileGroup 'Startup'.");
                        ps.PropertySettings.GroupSettings.Remove("Startup");
                    }

                    if (ps.PropertySettings.GroupSettings["RecentTimeSpan"] != null)
                    {
                        context.LogMessage("       CHANGE: deleting ProfileGroup 'RecentTimeSpan'.");
                        ps.PropertySettings.GroupSettings.Remove("RecentTimeSpan");
                    }

                    if (ps.PropertySettings.GroupSettings["Notification"] != null)
                    {
                        context.LogMessage("       CHANGE: deleting ProfileGroup 'Notification'.");
                        ps.PropertySettings.GroupSettings.Remove("Notification");
                    }

                    if (ps.PropertySettings.GroupSettings["MobileDevice"] != null)
                    {
                        context.LogMessage("       CHANGE: deleting ProfileGroup 'MobileDevice'.");
                        ps.PropertySettings.GroupSettings.Remove("MobileDevice");
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format("Error in method {0}: {1}", MethodBase.GetCurrentMethod().Name, ex.Message);
                context.LogMessage(errorMessage);
                System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                throw;
            }
            finally
            {
                context.LogMessage("    END: Update of section 'system.web/profile'");
            }
        }

        /// <summary>
        /// Adds five profile groups with typed default properties. Each group is created only when
        /// absent, and an existing group or any other group stays untouched, so reruns add nothing.
        /// </summary>
        public void SetProfileSectionVisualEnergy(System.Configuration.Install.InstallContext context)
        {
            try
            {
                context.LogMessage("    BEGIN: Update of section 'system.web/profile'");

                System.Web.Configuration.ProfileSection ps = c.GetSection("system.web/profile") as System.Web.Configuration.ProfileSection;
                if (ps != null)
                {
                    ProfileGroupSettings pgs = ps.PropertySettings.GroupSettings["Startup"];
                    // add or update ProfileGroupSettings element 'Startup'
                    if (pgs == null)
                    {
                        context.LogMessage("       CHANGE: creating ProfileGroup 'Startup' with default settings.");

                        pgs = new ProfileGroupSettings("Startup");
                        ps.PropertySettings.GroupSettings.Add(pgs);

                        // Guid.Empty.ToString() gives the hyphenated text form of the empty GUID.
                        // The Id properties are stored with type System.String, not System.Guid.
                        pgs.PropertySettings.Add(new ProfilePropertySettings("DefaultDistributingPlantId") { DefaultValue = Guid.Empty.ToString(), Type = "System.String" });
                        pgs.PropertySettings.Add(new ProfilePropertySettings("DefaultDistributionPlanId") { DefaultValue = Guid.Empty.ToString(), Type = "System.String" });
                        pgs.PropertySettings.Add(new ProfilePropertySettings("DefaultLocationId") { DefaultValue = Guid.Empty.ToString(), Type = "System.String" });
                        pgs.PropertySettings.Add(new ProfilePropertySettings("DefaultProjectId") { DefaultValue = Guid.Empty.ToString(), Type = "System.String" });
                        pgs.PropertySettings.Add(new ProfilePropertySettings("TempChartId") { DefaultValue = Guid.Empty.ToString(), Type = "System.String" });
                    }

                    ProfileGroupSettings pgs2 = ps.PropertySettings.GroupSettings["UserPreferences"];
                    
                    // add ProfileGroupSettings element 'UserPreferences'
                    if (pgs2 == null)
                    {
                        context.LogMessage("       CHANGE: creating ProfileGroup 'UserPreferences' with default settings.");

                        pgs2 = new ProfileGroupSettings("UserPreferences");
                        ps.PropertySettings.GroupSettings.Add(pgs2);

                        pgs2.PropertySettings.Add(new ProfilePropertySettings("Culture") { DefaultValue = "en-US", Type = "System.String" });
                        pgs2.PropertySettings.Add(new ProfilePropertySettings("UICulture") { DefaultValue = "en-US", Type = "System.String" });
                        pgs2.PropertySettings.Add(new ProfilePropertySettings("SearchPattern") { DefaultValue = "", Type = "System.String" });
                        pgs2.PropertySettings.Add(new ProfilePropertySettings("SearchFlags") { DefaultValue = "Busdevices", Type = "System.String" });
                    }

                    // add or update ProfileGroupSettings element 'RecentTimeSpan'
                    ProfileGroupSettings pgs3 = ps.PropertySettings.GroupSettings["RecentTimeSpan"];
                    if (pgs3 == null)
                    {
                        context.LogMessage("       CHANGE: creating ProfileGroup 'RecentTimeSpan' with default settings.");

                        pgs3 = new ProfileGroupSettings("RecentTimeSpan");
                        ps.PropertySettings.GroupSettings.Add(pgs3);

                        // {0:d} formats today's date with the short date pattern of the installing
                        // process's current culture, so the stored default text depends on that
                        // culture. The time properties default to 0.
                        pgs3.PropertySettings.Add(new ProfilePropertySettings("FirstDate") { DefaultValue = string.Format("{0:d}", DateTime.Now.Date), Type = "System.DateTime" });
                        pgs3.PropertySettings.Add(new ProfilePropertySettings("FirstTime") { DefaultValue = "0", Type = "System.Int64" });
                        pgs3.PropertySettings.Add(new ProfilePropertySettings("LastDate") { DefaultValue = string.Format("{0:d}", DateTime.Now.Date), Type = "System.DateTime" });
                        pgs3.PropertySettings.Add(new ProfilePropertySettings("LastTime") { DefaultValue = "0", Type = "System.Int64" });
                    }

                    // add or update ProfileGroupSettings element 'Notification'
                    ProfileGroupSettings pgs4 = ps.PropertySettings.GroupSettings["Notification"];
                    if (pgs4 == null)
                    {
                        context.LogMessage("       CHANGE: creating ProfileGroup 'Notification' with default settings.");

                        pgs4 = new ProfileGroupSettings("Notification");
                        ps.PropertySettings.GroupSettings.Add(pgs4);

                        pgs4.PropertySettings.Add(new ProfilePropertySettings("NotifyOnNewAction") { DefaultValue = "false", Type = "System.Boolean" });
                        pgs4.PropertySettings.Add(new ProfilePropertySettings("NotifyOnNewMessage") { DefaultValue = "false", Type = "System.Boolean" });
                        pgs4.PropertySettings.Add(new ProfilePropertySettings("DisplayMessages") { DefaultValue = "false", Type = "System.Boolean" });
                    }

                    // add or update ProfileGroupSettings element 'MobileDevice'
                    ProfileGroupSettings pgs5 = ps.PropertySettings.GroupSettings["MobileDevice"];
                    if (pgs5 == null)
                    {
                        context.LogMessage("       CHANGE: creating ProfileGroup 'MobileDevice' with default settings.");

                        pgs5 = new ProfileGroupSettings("MobileDevice");
                        ps.PropertySettings.GroupSettings.Add(pgs5);

                        pgs5.PropertySettings.Add(new ProfilePropertySettings("Connected") { DefaultValue = "false", Type = "System.Boolean" });
                        pgs5.PropertySettings.Add(new ProfilePropertySettings("ReadingState") { DefaultValue = "0", Type = "System.Int64" });
                        pgs5.PropertySettings.Add(new ProfilePropertySettings("Model") { DefaultValue = "", Type = "System.String" });
                        pgs5.PropertySettings.Add(new ProfilePropertySettings("AndroidVersion") { DefaultValue = "", Type = "System.String" });
                        pgs5.PropertySettings.Add(new ProfilePropertySettings("VersionCode") { DefaultValue = "0", Type = "System.Int32" });
                        pgs5.PropertySettings.Add(new ProfilePropertySettings("VersionName") { DefaultValue = "", Type = "System.String" });
                        pgs5.PropertySettings.Add(new ProfilePropertySettings("SerialNumber") { DefaultValue = "", Type = "System.String" });
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format("Error in method {0}: {1}", MethodBase.GetCurrentMethod().Name, ex.Message);
                context.LogMessage(errorMessage);
                System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                throw;
            }
            finally
            {
                context.LogMessage("    END: Update of section 'system.web/profile'");
            }
        }

        /// <summary>
        /// Rewrites the forms cookie name and the SQL role, membership and profile providers,
        /// scoping them by a suffix taken from the virtual directory name. The profile part also
        /// rebuilds the whole set of profile groups.
        /// </summary>
        public void UpdateSettingsDependingOnVirtualDirectory(System.Configuration.Install.InstallContext context, string webSite, string virtualDirectory)
        {
            try
            {
                context.LogMessage("    Site               = " + webSite);
                context.LogMessage("    Virtual Directory  = " + virtualDirectory);

                // Derives two suffixes. For "Test", upperCaseStr is ".TEST" and lowerCaseStr is
                // "_test", giving the cookie .ASPXAUTH_VE4_test and the application name
                // Obveza.VisualEnergy4.Application.TEST. With ?. a null directory yields "." and
                // "_" here, which the next check clears.
                string upperCaseStr = "." + virtualDirectory?.ToUpper();
                string lowerCaseStr = "_" + virtualDirectory?.ToLower();

                // Null, empty, ve4web and obveza, compared case-insensitively through ToLower, get
                // no suffix. Those installs share the unsuffixed cookie name and provider
                // applicationName, which the SQL providers use to separate the users, roles and
                // profiles of different applications in one database.
                if (string.IsNullOrEmpty(virtualDirectory) || virtualDirectory.ToLower().Equals("ve4web") || virtualDirectory.ToLower().Equals("obveza"))
                {
                    upperCaseStr = "";
                    lowerCaseStr = "";
                }

                try
                {
                    // Set Authentication #################################################
                    AuthenticationSection authSect = c.GetSection("system.web/authentication") as AuthenticationSection;
                    if (authSect != null)
                    {
                        // Overwrites the cookie name set by SetAuthenticationSection with the
                        // suffixed form. A missing section is only logged, and the method carries
                        // on with the role manager.
                        authSect.Forms.Name = ".ASPXAUTH_VE4" + lowerCaseStr;
                    }
                    else
                    {
                        context.LogMessage("ERROR: AuthenticationSection not found!");
                    }
                    // ####################################################################


                    // Set Role Manager #################################################
                    RoleManagerSection roleManSect = c.GetSection("system.web/roleManager") as RoleManagerSection;
                    if (roleManSect != null)
                    {
                        // The providers are cleared before the single SqlProvider is added, so
                        // reruns do not duplicate it, and any other role provider configured in
                        // the file is dropped.
                        roleManSect.Providers.Clear();
                        ProviderSettings roleprovSettings = new ProviderSettings("SqlProvider", "System.Web.Security.SqlRoleProvider");
                        // LocalSqlServer is the name SetConnectionStrings gives to the securityDB
                        // connection string, so the role, membership and profile providers
                        // configured here all read that database.
                        roleprovSettings.Parameters.Add("connectionStringName", "LocalSqlServer");
                        roleprovSettings.Parameters.Add("applicationName", "Obveza.VisualEnergy4.Application" + upperCaseStr);
                        roleManSect.DefaultProvider = "SqlProvider";
                        roleManSect.Enabled = true;
                        // With role caching in a cookie turned off, the cookie name, timeout, path
                        // and protection set next are stored but only take effect if caching is
                        // enabled later.
                        roleManSect.CacheRolesInCookie = false;
                        roleManSect.CookieName = ".ASPROLES";
                        roleManSect.CookieTimeout = TimeSpan.FromMinutes(30);
                        roleManSect.CookiePath = "/";
                        roleManSect.CookieRequireSSL = false;
                        roleManSect.CookieSlidingExpiration = true;
                        roleManSect.CookieProtection = CookieProtection.All;
                        roleManSect.Providers.Add(roleprovSettings);
                    }
                    else
                    {
                        context.LogMessage("ERROR: RoleManagerSection not found!");
                    }
                    // ####################################################################


                    // Set Membership ###################################################
                    MembershipSection memberSect = c.GetSection("system.web/membership") as MembershipSection;
                    if (memberSect != null)
                    {
                        // Same clear-then-add pattern as the role manager. The provider parameters
                        // are plain strings that the membership provider reads when it
                        // initialises.
                        memberSect.Providers.Clear();
                        ProviderSettings memberProvSettings = new ProviderSettings("SqlProvider", "System.Web.Security.SqlMembershipProvider");
                        memberProvSettings.Parameters.Add("connectionStringName", "LocalSqlServer");
                        memberProvSettings.Parameters.Add("applicationName", "Obveza.VisualEnergy4.Application" + upperCaseStr);
                        memberProvSettings.Parameters.Add("enablePasswordRetrieval", "false");
                        memberProvSettings.Parameters.Add("enablePasswordReset", "true");
                        memberProvSettings.Parameters.Add("requiresQuestionAndAnswer", "false");
                        memberProvSettings.Parameters.Add("requiresUniqueEmail", "false");
                        memberProvSettings.Parameters.Add("passwordFormat", "Hashed");
                        memberProvSettings.Parameters.Add("minRequiredPasswordLength", "3");
                        memberProvSettings.Parameters.Add("minRequiredNonalphanumericCharacters", "0");
                        memberSect.DefaultProvider = "SqlProvider";
                        // Users count as online for one hour after their last recorded activity.
                        memberSect.UserIsOnlineTimeWindow = TimeSpan.FromHours(1);
                        memberSect.Providers.Add(memberProvSettings);
                    }
                    else
                    {
                        context.LogMessage("ERROR: MembershipSection not found!");
                    }
                    // ####################################################################


                    // Set Profile ######################################################
                    ProfileSection profSect = c.GetSection("system.web/profile") as ProfileSection;
                    if (profSect != null)
                    {
                        profSect.Providers.Clear();
                        ProviderSettings profProvSettings = new ProviderSettings("SqlProvider", "System.Web.Profile.SqlProfileProvider");
                        profProvSettings.Parameters.Add("connectionStringName", "LocalSqlServer");
                        profProvSettings.Parameters.Add("applicationName", "Obveza.VisualEnergy4.Application" + upperCaseStr);

                        // Clears every profile group and top-level property, then rebuilds
                        // ScreenLayout, Startup, RecentTimeSpan and Preferences. Groups added by
                        // either SetProfileSection method are lost if this runs after them.
                        profSect.PropertySettings.GroupSettings.Clear();
                        profSect.PropertySettings.Clear();

                        // ScreenLayout ########################################
                        ProfileGroupSettings pgsScrlayout = new ProfileGroupSettings("ScreenLayout");
                        profSect.PropertySettings.GroupSettings.Add(pgsScrlayout);

                        pgsScrlayout.PropertySettings.Add(new ProfilePropertySettings("Width"));
                        pgsScrlayout.PropertySettings["Width"].Type = "System.Int32";
                        // Defaults are stored as strings and converted by the profile system to
                        // the declared Type when a profile is read.
                        pgsScrlayout.PropertySettings["Width"].DefaultValue = "1024";

                        pgsScrlayout.PropertySettings.Add(new ProfilePropertySettings("Height"));
                        pgsScrlayout.PropertySettings["Height"].Type = "System.Int32";
                        pgsScrlayout.PropertySettings["Height"].DefaultValue = "768";
                        // #####################################################

                        // Startup #############################################
                        ProfileGroupSettings pgsStartup = new ProfileGroupSettings("Startup");
                        profSect.PropertySettings.GroupSettings.Add(pgsStartup);
                        pgsStartup.PropertySettings.Add(new ProfilePropertySettings("Page"));
                        pgsStartup.PropertySettings["Page"].Type = "System.String";
                        pgsStartup.PropertySettings["Page"].DefaultValue = "MemberPages/Default.aspx";

                        pgsStartup.PropertySettings.Add(new ProfilePropertySettings("DefaultProjectId"));
                        pgsStartup.PropertySettings["DefaultProjectId"].Type = "System.String";
                        pgsStartup.PropertySettings["DefaultProjectId"].DefaultValue = "00000000-0000-0000-0000-000000000000";
                        // #####################################################

                        // RecentTimeSpan ######################################
                        ProfileGroupSettings pgsRecentTimeSpan = new ProfileGroupSettings("RecentTimeSpan");
                        profSect.PropertySettings.GroupSettings.Add(pgsRecentTimeSpan);
                        pgsRecentTimeSpan.PropertySettings.Add(new ProfilePropertySettings("FirstDate"));
                        pgsRecentTimeSpan.PropertySettings["FirstDate"].Type = "System.DateTime";
                        // FirstDate is the first day of the month two months back, and LastDate
                        // below is the first day of last month. Run during the fifth month, they
                        // become the first of the third and of the fourth month; in the first
                        // month, AddMonths rolls back into the previous year. ToShortDateString
                        // uses the current culture's pattern.
                        pgsRecentTimeSpan.PropertySettings["FirstDate"].DefaultValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(-2).ToShortDateString();

                        pgsRecentTimeSpan.PropertySettings.Add(new ProfilePropertySettings("FirstTime"));
                        pgsRecentTimeSpan.PropertySettings["FirstTime"].Type = "System.Int64";
                        pgsRecentTimeSpan.PropertySettings["FirstTime"].DefaultValue = "900000";

                        pgsRecentTimeSpan.PropertySettings.Add(new ProfilePropertySettings("LastDate"));
                        pgsRecentTimeSpan.PropertySettings["LastDate"].Type = "System.DateTime";
                        pgsRecentTimeSpan.PropertySettings["LastDate"].DefaultValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(-1).ToShortDateString();

                        pgsRecentTimeSpan.PropertySettings.Add(new ProfilePropertySettings("LastTime"));
                        pgsRecentTimeSpan.PropertySettings["LastTime"].Type = "System.Int64";
                        pgsRecentTimeSpan.PropertySettings["LastTime"].DefaultValue = 0.ToString();
                        // #####################################################

                        // Preferences #########################################
                        ProfileGroupSettings pgsPreferences = new ProfileGroupSettings("Preferences");
                        profSect.PropertySettings.GroupSettings.Add(pgsPreferences);

                        pgsPreferences.PropertySettings.Add(new ProfilePropertySettings("Culture"));
                        pgsPreferences.PropertySettings["Culture"].Type = "System.String";
                        // Both cultures default to the current culture name of the installing
                        // process, whereas the SetProfileSection methods hard-code en-US.
                        pgsPreferences.PropertySettings["Culture"].DefaultValue = CultureInfo.CurrentCulture.Name;

                        pgsPreferences.PropertySettings.Add(new ProfilePropertySettings("UICulture"));
                        pgsPreferences.PropertySettings["UICulture"].Type = "System.String";
                        pgsPreferences.PropertySettings["UICulture"].DefaultValue = CultureInfo.CurrentCulture.Name;
                        //  #####################################################

                        profSect.DefaultProvider = "SqlProvider";
                        profSect.Providers.Add(profProvSettings);
                    }
                    else
                    {
                        context.LogMessage("ERROR: ProfileSection not found!");
                    }
                    //  ##################################################################
                }
                catch (InvalidOperationException ioEx)
                {
                    string errorMessage = string.Format("Error in method {0}: {1}", MethodBase.GetCurrentMethod().Name, ioEx.Message);
                    context.LogMessage(errorMessage);
                    System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                    throw;
                }
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format("Error in method {0}: {1}", MethodBase.GetCurrentMethod().Name, ex.Message);
                context.LogMessage(errorMessage);
                System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                throw;
            }
        }

        /// <summary>
        /// Points SMTP delivery in system.net/mailSettings at the given host, port and sender
        /// address.
        /// </summary>
        public void UpdateMailSettings(System.Configuration.Install.InstallContext context, string mailClientHost, string mailClientPort, string mailClientSender)
        {
            try
            {
                context.LogMessage("    BEGIN: Update of section 'system.net/mailSettings'");

                // TryParse sets port to 0 when parsing fails, so port is reset to 25. "587" gives
                // 587, while null, empty or "abc" give 25.
                int port = 25;
                if (!int.TryParse(mailClientPort, out port))
                {
                    port = 25;
                }

                try
                {
                    // The pattern match binds mailElement only when the group exists and is a
                    // MailSettingsSectionGroup. Otherwise nothing changes and no message is
                    // logged.
                    if (c.GetSectionGroup("system.net/mailSettings") is MailSettingsSectionGroup mailElement)
                    {
                        mailElement.Smtp.Network.Port = port;
                        mailElement.Smtp.Network.Host = mailClientHost;
                        // Host and sender are written as given, including null or empty values.
                        mailElement.Smtp.From = mailClientSender;
                    }
                }
                catch (InvalidOperationException ioEx)
                {
                    string errorMessage = string.Format("Error in method {0}: {1}", MethodBase.GetCurrentMethod().Name, ioEx.Message);
                    context.LogMessage(errorMessage);
                    System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                    throw;
                }
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format("Error in method {0}: {1}", MethodBase.GetCurrentMethod().Name, ex.Message);
                context.LogMessage(errorMessage);
                System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                throw;
            }
            finally
            {
                context.LogMessage("    END: update of section system.net/mailSettings");
            }
        }

        public void SetConnectionStrings(System.Configuration.Install.InstallContext context, string projectDB, string securityDB, string importDB, string obisDB)
        {
            // The lock on this serialises concurrent calls on the same instance, so two
            // clear-and-add sequences cannot interleave. The other methods of the instance take no
            // lock.
            lock (this)
            {
                // Order: clear, then VE4, LocalSqlServer, optional VE3, then OBIS. If any step
                // throws, that step rethrows and the earlier changes stay in c; nothing reaches
                // disk until Save.
                ClearConnectionStrings(context);
                AddConnectionString(context, "VE4", projectDB);
                AddConnectionString(context, "LocalSqlServer", securityDB);

                // VE3 is written only for a non-empty importDB. Null or empty leaves that entry
                // out entirely.
                if (!string.IsNullOrEmpty(importDB))
                {
                    AddConnectionString(context, "VE3", importDB);
                }

                AddConnectionString(context, "OBIS", obisDB);
            }
        }

        public void SetSystemWebExtensionsSection(System.Configuration.Install.InstallContext context)
        {
            try
            {
                context.LogMessage("    BEGIN: Update of section 'system.web.extensions'");

                // The path walks the nested group system.web.extensions/scripting/webServices.
                // When the section is absent it is created under that group, which must already
                // exist for the Add below to succeed.
                ScriptingJsonSerializationSection jsonSer = c.GetSection("system.web.extensions/scripting/webServices/jsonSerialization") as ScriptingJsonSerializationSection;
                if (jsonSer == null)
                {
                    context.LogMessage("       CHANGE: creating section 'system.web.extensions'");

                    jsonSer = new ScriptingJsonSerializationSection();
                    c.GetSectionGroup("system.web.extensions/scripting/webServices").Sections.Add("jsonSerialization", jsonSer);
                }

                jsonSer.MaxJsonLength = 4194304;
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format("Error in method {0}: {1}", MethodBase.GetCurrentMethod().Name, ex.Message);
                context.LogMessage(errorMessage);
                System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                throw;
            }
            finally
            {
                context.LogMessage("    END: Update of section 'system.web.extensions'");
            }
        }

        /// <summary>
        /// Sets up the server side of the M2M net.tcp channel. The binding, the behavior and the
        /// service are each created only when absent, and existing ones keep their settings.
        /// </summary>
        public void SetM2MWcfServiceSection(System.Configuration.Install.InstallContext context)
        {
            try
            {
                context.LogMessage("    BEGIN: Update of section 'system.serviceModel/services'");
                // This name must match the BindingConfiguration of the endpoint created below;
                // otherwise the endpoint would refer to a binding configuration the file does not
                // contain.
                string netTcpBindingName = "M2MTCP";
                string serviceName = "Obveza.EbusMaster.M2M.Management.VE4_M2M_Msmg";
                string behaviorName = "M2MServerBehavior";
                string endPointName = "M2M_TCP";

                // make sure the needed bindings exist
                setM2MWcfBindingsSection(netTcpBindingName);


                // A found behavior is kept as is. A new one gets throttling of ten concurrent
                // calls, sessions and instances, an object-graph limit of int.MaxValue, HTTP
                // metadata, exception details in faults, and no principal permission checks.
                BehaviorsSection behaviorsSection = c.GetSection("system.serviceModel/behaviors") as BehaviorsSection;
                if (behaviorsSection != null)
                {
                    context.LogMessage("       CHANGE: verifying section 'system.serviceModel/behaviors'");

                    // look for configured behavior
                    ServiceBehaviorElement serviceBehavior = null;
                    // The loop stops at the first element whose Name matches. The comparison uses
                    // ==, so the case must match exactly.
                    foreach (ServiceBehaviorElement conSe in behaviorsSection.ServiceBehaviors)
                    {
                        if (conSe.Name == behaviorName)
                        {
                            serviceBehavior = conSe;
                            break;
                        }
                    }

                    // create behavior if not configured
                    if (serviceBehavior == null)
                    {
                        context.LogMessage("       CHANGE: creating service behavior element '" + serviceBehavior + "'");

                        serviceBehavior = new ServiceBehaviorElement() { Name = behaviorName };
                        behaviorsSection.ServiceBehaviors.Add(serviceBehavior);

                        ServiceThrottlingElement throttle = new ServiceThrottlingElement()
                        {
                            MaxConcurrentCalls = 10,
                            MaxConcurrentSessions = 10,
                            MaxConcurrentInstances = 10
                        };
                        serviceBehavior.Add(throttle);

                        DataContractSerializerElement dataContractSerializer = new DataContractSerializerElement() { MaxItemsInObjectGraph = int.MaxValue };
                        serviceBehavior.Add(dataContractSerializer);

                        ServiceMetadataPublishingElement serviceMetadata = new ServiceMetadataPublishingElement() { HttpGetEnabled = true };
                        serviceBehavior.Add(serviceMetadata);

                        ServiceDebugElement serviceDebug = new ServiceDebugElement() { IncludeExceptionDetailInFaults = true };
                        serviceBehavior.Add(serviceDebug);

                        ServiceAuthorizationElement serviceAuthorization = new ServiceAuthorizationElement() { PrincipalPermissionMode = PrincipalPermissionMode.None };
                        serviceBehavior.Add(serviceAuthorization);
                    }
                }

                // Same lookup for the service. A new service refers to behaviorName and gets one
                // net.tcp endpoint on LOCALHOST port 9022 using the M2MTCP binding configuration;
                // an existing service keeps its own endpoints.
                ServicesSection servicesSection = c.GetSection("system.serviceModel/services") as ServicesSection;
                if (servicesSection != null)
                {
                    context.LogMessage("       CHANGE: verifying section 'system.serviceModel/services'");

                    // look for configured service
                    ServiceElement serviceElement = null;
                    foreach (ServiceElement conSe in servicesSection.Services)
                    {
                        if (conSe.Name == serviceName)
                        {
                            serviceElement = conSe;
                            break;
                        }
                    }

                    // create service if not configured
                    if (serviceElement == null)
                    {
                        context.LogMessage("       CHANGE: creating service element '" + serviceName + "'");

                        serviceElement = new ServiceElement() { Name = serviceName, BehaviorConfiguration = behaviorName };
                        servicesSection.Services.Add(serviceElement);

                        ServiceEndpointElement endpoint = new ServiceEndpointElement()
                        {
                            Address = new Uri("net.tcp://LOCALHOST:9022/M2MManagement"),
                            Contract = "Obveza.EbusMaster.M2M.Management.IM2MWcfService",
                            Name = endPointName,
                            Binding = "netTcpBinding",
                            BindingConfiguration = netTcpBindingName
                        };
                        serviceElement.Endpoints.Add(endpoint);
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format("Error in method {0}: {1}", MethodBase.GetCurrentMethod().Name, ex.Message);
                context.LogMessage(errorMessage);
                System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                throw;
            }
            finally
            {
                context.LogMessage("    END: Update of section 'system.serviceModel'");
            }
        }

        /// <summary>
        /// Writes the client side of the M2M channel, reusing the same binding setup as the service
        /// method.
        /// </summary>
        public void SetM2MWcfClientSection(System.Configuration.Install.InstallContext context)
        {
            try
            {
                context.LogMessage("    BEGIN: Update of section 'system.serviceModel/client'");
                string netTcpBindingName = "M2MTCP";
                string channelName = "LOCALHOST";

                // Ensures the M2MTCP binding exists in this file too, so the client endpoint's
                // BindingConfiguration resolves even when the file has no service section.
                setM2MWcfBindingsSection(netTcpBindingName);

                System.ServiceModel.Configuration.ClientSection channelSection = c.GetSection("system.serviceModel/client") as System.ServiceModel.Configuration.ClientSection;
                if (channelSection != null)
                {
                    context.LogMessage("       CHANGE: verifying section 'system.serviceModel/client'");

                    // The endpoint is looked up by the Name LOCALHOST only. An existing entry with
                    // that name is kept even if its address or contract differ.
                    ChannelEndpointElement conCe = null;
                    foreach (ChannelEndpointElement co in channelSection.Endpoints)
                    {
                        if (co.Name == channelName)
                        {
                            conCe = co;
                            break;
                        }
                    }

                    // create channel if not configured
                    if (conCe == null)
                    {
                        context.LogMessage("       CHANGE: creating channel endpoint element '" + channelName + "'");

                        // Address and contract match the service endpoint created in
                        // SetM2MWcfServiceSection, so a client file and a service file written by
                        // these two methods point at the same net.tcp URI.
                        conCe = new ChannelEndpointElement()
                        {
                            Address = new Uri("net.tcp://LOCALHOST:9022/M2MManagement"),
                            Contract = "Obveza.EbusMaster.M2M.Management.IM2MWcfService",
                            Name = channelName,
                            Binding = "netTcpBinding",
                            BindingConfiguration = netTcpBindingName
                        };

                        channelSection.Endpoints.Add(conCe);
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format("Error in method {0}: {1}", MethodBase.GetCurrentMethod().Name, ex.Message);
                context.LogMessage(errorMessage);
                System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                throw;
            }
            finally
            {
                context.LogMessage("    END: Update of section 'system.serviceModel'");
            }
        }

        /// <summary>
        /// Configures the web services in four stages: create ExcelWcfService with its bindings if
        /// absent, check that all five services exist, add or remove HTTP and HTTPS endpoints to
        /// match the flags, then set the metadata and debug options of five behaviors.
        /// </summary>
        public void SetServiceModelConfig(System.Configuration.Install.InstallContext context, bool enableHttpEndpoints, bool enableHttpsEndpoints)
        {
            try
            {
                context.LogMessage("    BEGIN: Setting service model configuration (VE)");
                // The services section is used without a null check, so the file must contain it.
                // ContainsKey looks services up by their full configured name.
                ServicesSection servicesSection = c.GetSection("system.serviceModel/services") as ServicesSection;
                // ExcelWcfService is the only service created here when absent. The other four
                // services checked further down must already be configured in the file.
                if (!servicesSection.Services.ContainsKey("Obveza.VisualEnergy4.UI.Web.DHTMLSuite.Services.ExcelWcfService"))
                {
                    string errorMessage = string.Format("Configuration of service 'ExcelWcfService' is missing, setting default configuration.");
                    context.LogMessage(errorMessage);
                    System.Diagnostics.EventLog.WriteEntry(className, errorMessage);

                    // Four binding configurations are added when absent: webHttp and wsHttp, each
                    // as a plain variant and an _SSL variant. Existing bindings with those names
                    // are left unchanged.
                    BindingsSection bindingSection = c.GetSection("system.serviceModel/bindings") as BindingsSection;

                    // JSON over Http
                    WebHttpBindingCollectionElement httpCollection = (WebHttpBindingCollectionElement)bindingSection["webHttpBinding"];
                    if (!httpCollection.ContainsKey("WebHttpBinding_IExcelWcfService"))
                    {
                        context.LogMessage("        ADD: webHttpBinding 'WebHttpBinding_IExcelWcfService'");
                        WebHttpBindingElement webBinding = new WebHttpBindingElement("WebHttpBinding_IExcelWcfService");
                        webBinding.Security.Mode = WebHttpSecurityMode.None;
                        httpCollection.Bindings.Add(webBinding);
                    }

                    // JSON over Https
                    if (!httpCollection.ContainsKey("WebHttpBinding_IExcelWcfService_SSL"))
                    {
                        context.LogMessage("        ADD: webHttpBinding 'WebHttpBinding_IExcelWcfService_SSL'");
                        WebHttpBindingElement webBinding = new WebHttpBindingElement("WebHttpBinding_IExcelWcfService_SSL");
                        webBinding.Security.Mode = WebHttpSecurityMode.Transport;
                        webBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
                        httpCollection.Bindings.Add(webBinding);
                    }

                    // Soap over Http
                    if (!bindingSection.WSHttpBinding.Bindings.ContainsKey("WSHttpBinding_IExcelWcfService"))
                    {
                        context.LogMessage("        ADD: wsHttpBinding 'WSHttpBinding_IExcelWcfService'");
                        // Both wsHttp variants share the same timeouts, UTF-8 text encoding and
                        // size limits, and both turn reliable sessions off. They differ only in
                        // their security settings.
                        WSHttpBindingElement wsBinding = new WSHttpBindingElement("WSHttpBinding_IExcelWcfService")
                        {
                            CloseTimeout = TimeSpan.FromMinutes(1),
                            OpenTimeout = TimeSpan.FromMinutes(1),
                            ReceiveTimeout = TimeSpan.FromMinutes(10),
                            SendTimeout = TimeSpan.FromMinutes(1),
                            BypassProxyOnLocal = false,
                            HostNameComparisonMode = HostNameComparisonMode.StrongWildcard,
                            MaxBufferPoolSize = 671088640,
                            MaxReceivedMessageSize = 671088640,
                            MessageEncoding = WSMessageEncoding.Text,
                            TextEncoding = Encoding.UTF8,
                            UseDefaultWebProxy = true,
                            AllowCookies = false
                        };

                        // update well supported properties
                        wsBinding.ReaderQuotas.MaxDepth = 671088640;
                        wsBinding.ReaderQuotas.MaxStringContentLength = 671088640;
                        wsBinding.ReaderQuotas.MaxArrayLength = 671088640;
                        wsBinding.ReaderQuotas.MaxBytesPerRead = 671088640;
                        wsBinding.ReaderQuotas.MaxNameTableCharCount = 671088640;
                        wsBinding.ReliableSession.Ordered = true;
                        wsBinding.ReliableSession.InactivityTimeout = TimeSpan.FromMinutes(10);
                        wsBinding.ReliableSession.Enabled = false;
                        // The plain SOAP variant has security mode None. The _SSL variant below
                        // uses transport security with no client credential type.
                        wsBinding.Security.Mode = SecurityMode.None;

                        bindingSection.WSHttpBinding.Bindings.Add(wsBinding);
                    }

                    // Soap over Https
                    if (!bindingSection.WSHttpBinding.Bindings.ContainsKey("WSHttpBinding_IExcelWcfService_SSL"))
                    {
                        context.LogMessage("        ADD: wsHttpBinding 'WSHttpBinding_IExcelWcfService_SSL'");
                        WSHttpBindingElement wsBinding = new WSHttpBindingElement("WSHttpBinding_IExcelWcfService_SSL")
                        {
                            CloseTimeout = TimeSpan.FromMinutes(1),
                            OpenTimeout = TimeSpan.FromMinutes(1),
                            ReceiveTimeout = TimeSpan.FromMinutes(10),
                            SendTimeout = TimeSpan.FromMinutes(1),
                            BypassProxyOnLocal = false,
                            HostNameComparisonMode = HostNameComparisonMode.StrongWildcard,
                            MaxBufferPoolSize = 671088640,
                            MaxReceivedMessageSize = 671088640,
                            MessageEncoding = WSMessageEncoding.Text,
                            TextEncoding = Encoding.UTF8,
                            UseDefaultWebProxy = true,
                            AllowCookies = false
                        };

                        // update well supported properties
                        wsBinding.ReaderQuotas.MaxDepth = 671088640;
                        wsBinding.ReaderQuotas.MaxStringContentLength = 671088640;
                        wsBinding.ReaderQuotas.MaxArrayLength = 671088640;
                        wsBinding.ReaderQuotas.MaxBytesPerRead = 671088640;
                        wsBinding.ReaderQuotas.MaxNameTableCharCount = 671088640;
                        wsBinding.ReliableSession.Ordered = true;
                        wsBinding.ReliableSession.InactivityTimeout = TimeSpan.FromMinutes(10);
                        wsBinding.ReliableSession.Enabled = false;
                        wsBinding.Security.Mode = SecurityMode.Transport;
                        wsBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;

                        bindingSection.WSHttpBinding.Bindings.Add(wsBinding);
                    }

                    context.LogMessage("        ADD: Service 'ExcelWcfService'");
                    ServiceElement service = new ServiceElement()
                    {
                        Name = "Obveza.VisualEnergy4.UI.Web.DHTMLSuite.Services.ExcelWcfService",
                        BehaviorConfiguration = "Obveza.VisualEnergy4.UI.Web.DHTMLSuite.Services.ExcelWcfServiceBehavior"
                    };

                    // The new service gets two endpoints here: SOAP at the empty relative address
                    // and JSON at /json. When enableHttpEndpoints is false, the removal branch
                    // further down takes both out again in the same call, because they use the
                    // plain, non-SSL binding configurations.
                    servicesSection.Services.Add(service);

                    // Soap over Http
                    service.Endpoints.Add(new ServiceEndpointElement()
                    {
                        Address = new Uri("", UriKind.Relative),
                        Binding = "wsHttpBinding",
                        BindingConfiguration = "WSHttpBinding_IExcelWcfService",
                        Contract = "Obveza.VisualEnergy4.UI.Web.DHTMLSuite.Services.IExcelWcfService"
                    });

                    context.LogMessage("        ADD: Endpoint 'WSHttpBinding_IExcelWcfService'");

                    // JSON over Http
                    service.Endpoints.Add(new ServiceEndpointElement()
                    {
                        Address = new Uri("/json", UriKind.Relative),
                        Binding = "webHttpBinding",
                        BindingConfiguration = "WebHttpBinding_IExcelWcfService",
                        BehaviorConfiguration = "DataServiceAspNetAjaxBehavior",
                        Contract = "Obveza.VisualEnergy4.UI.Web.DHTMLSuite.Services.IExcelWcfService"
                    });

                    context.LogMessage("        ADD: Endpoint 'WSHttpBinding_IExcelWcfService'");
                    } 

                // validation of configuration sections
                bool throwException = false;
                // throwException collects the result of all five checks, so each absent service is
                // logged before a single exception stops the method. DataService is keyed by its
                // short name, the others by full type names.
                if (!servicesSection.Services.ContainsKey("DataService"))
                {
                    throwException = true;
                    string errorMessage = string.Format("Error in method {0}: Config section for service 'DataService' not found!", MethodBase.GetCurrentMethod().Name);
                    context.LogMessage(errorMessage);
                    System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                }

                if (!servicesSection.Services.ContainsKey("Obveza.VisualEnergy4.UI.Web.DHTMLSuite.Services.ExcelDataService"))
                {
                    throwException = true;
                    string errorMessage = string.Format("Error in method {0}: Config section for service 'ExcelDataService' not found!", MethodBase.GetCurrentMethod().Name);
                    context.LogMessage(errorMessage);
                    System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                }

                if (!servicesSection.Services.ContainsKey("Obveza.VisualEnergy4.UI.Web.DHTMLSuite.Services.ExcelWcfService"))
                {
                    throwException = true;
                    string errorMessage = string.Format("Error in method {0}: Config section for service 'ExcelWcfService' not found!", MethodBase.GetCurrentMethod().Name);
                    context.LogMessage(errorMessage);
                    System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                }

                if (!servicesSection.Services.ContainsKey("Obveza.VisualEnergy4.UI.Web.DHTMLSuite.Services.AuthorizationService"))
                {
                    throwException = true;
                    string errorMessage = string.Format("Error in method {0}: Config section for service 'AuthorizationService' not found!", MethodBase.GetCurrentMethod().Name);
                    context.LogMessage(errorMessage);
                    System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                }

                if (!servicesSection.Services.ContainsKey("Obveza.VisualEnergy4.UI.Web.DHTMLSuite.Services.MobileService"))
                {
                    throwException = true;
                    string errorMessage = string.Format("Error in method {0}: Config section for service 'MobileService' not found!", MethodBase.GetCurrentMethod().Name);
                    context.LogMessage(errorMessage);
                    System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                }

                if (throwException)
                {
                    string errorMessage = string.Format("Error in method {0}: At least one service section is missing!", MethodBase.GetCurrentMethod().Name);
                    context.LogMessage(errorMessage);
                    System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                    throw new Exception(errorMessage);
                }

                // Validation has passed at this point, so all five lookups return elements and the
                // endpoint code below needs no null checks.
                ServiceElement dataService = servicesSection.Services["DataService"];
                ServiceElement excelDataService = servicesSection.Services["Obveza.VisualEnergy4.UI.Web.DHTMLSuite.Services.ExcelDataService"];
                ServiceElement excelWcfService = servicesSection.Services["Obveza.VisualEnergy4.UI.Web.DHTMLSuite.Services.ExcelWcfService"];
                ServiceElement authorizationService = servicesSection.Services["Obveza.VisualEnergy4.UI.Web.DHTMLSuite.Services.AuthorizationService"];
                ServiceElement mobileService = servicesSection.Services["Obveza.VisualEnergy4.UI.Web.DHTMLSuite.Services.MobileService"];

                // HTTP
                if (enableHttpEndpoints == true)
                {
                    // Endpoints are identified only by BindingConfiguration. Each one is added
                    // when no endpoint of that service uses the name yet, and in the else branch
                    // the first match is removed, so reruns with the same flags change nothing.
                    if (!dataService.Endpoints.Cast<ServiceEndpointElement>().Any(x => x.BindingConfiguration == "WebHttpBinding_DataService"))
                    {
                        // DataService's endpoint contract is the short name DataService, while the
                        // other services use full interface names.
                        dataService.Endpoints.Add(new ServiceEndpointElement() { Address = new Uri("", UriKind.Relative), BehaviorConfiguration = "DataServiceAspNetAjaxBehavior", Binding = "webHttpBinding", BindingConfiguration = "WebHttpBinding_DataService", Contract = "DataService" });
                        context.LogMessage("        ADD: Endpoint 'WebHttpBinding_DataService'");
                    }
                    if (!excelDataService.Endpoints.Cast<ServiceEndpointElement>().Any(x => x.BindingConfiguration == "WSHttpBinding_IExcelDataService"))
                    {
                        excelDataService.Endpoints.Add(new ServiceEndpointElement() { Address = new Uri("", UriKind.Relative), Binding = "wsHttpBinding", BindingConfiguration = "WSHttpBinding_IExcelDataService", Contract = "Obveza.VisualEnergy4.UI.Web.DHTMLSuite.Services.IExcelDataService" });
                        context.LogMessage("        ADD: Endpoint 'WSHttpBinding_IExcelDataService'");
                    }

                    if (!excelDataService.Endpoints.Cast<ServiceEndpointElement>().Any(x => x.BindingConfiguration == "WebHttpBinding_IExcelDataService"))
                    {
                        excelDataService.Endpoints.Add(new ServiceEndpointElement() { Address = new Uri("/json", UriKind.Relative), BehaviorConfiguration = "DataServiceAspNetAjaxBehavior", Binding = "webHttpBinding", BindingConfiguration = "WebHttpBinding_IExcelDataService", Contract = "Obveza.VisualEnergy4.UI.Web.DHTMLSuite.Services.IExcelDataService" });
                        context.LogMessage("        ADD: Endpoint 'WebHttpBinding_IExcelDataService'");
                    }

                    if (!excelWcfService.Endpoints.Cast<ServiceEndpointElement>().Any(x => x.BindingConfiguration == "WSHttpBinding_IExcelWcfService"))
                    {
                        excelWcfService.Endpoints.Add(new ServiceEndpointElement() { Address = new Uri("", UriKind.Relative), Binding = "wsHttpBinding", BindingConfiguration = "WSHttpBinding_IExcelWcfService", Contract = "Obveza.VisualEnergy4.UI.Web.DHTMLSuite.Services.IExcelWcfService" });
                        context.LogMessage("        ADD: Endpoint 'WSHttpBinding_IExcelDataService'");
                    }

                    if (!excelWcfService.Endpoints.Cast<ServiceEndpointElement>().Any(x => x.BindingConfiguration == "WebHttpBinding_IExcelWcfService"))
                    {
                        excelWcfService.Endpoints.Add(new ServiceEndpointElement() { Address = new Uri("/json", UriKind.Relative), BehaviorConfiguration = "DataServiceAspNetAjaxBehavior", Binding = "webHttpBinding", BindingConfiguration = "WebHttpBinding_IExcelWcfService", Contract = "Obveza.VisualEnergy4.UI.Web.DHTMLSuite.Services.IExcelWcfService" });
                        context.LogMessage("        ADD: Endpoint 'WebHttpBinding_IExcelWcfService'");
                    }

                    if (!authorizationService.Endpoints.Cast<ServiceEndpointElement>().Any(x => x.BindingConfiguration == "BasicHttpBinding_IAuthorizationService"))
                    {
                        authorizationService.Endpoints.Add(new ServiceEndpointElement() { Address = new Uri("", UriKind.Relative), Binding = "basicHttpBinding", BindingConfiguration = "BasicHttpBinding_IAuthorizationService", Contract = "Obveza.VisualEnergy4.UI.Web.DHTMLSuite.Services.IAuthorizationService" });
                        context.LogMessage("        ADD: Endpoint 'BasicHttpBinding_IAuthorizationService'");
                    }

                    if (!mobileService.Endpoints.Cast<ServiceEndpointElement>().Any(x => x.BindingConfiguration == "WebHttpBinding_MobileService"))
                    {
                        mobileService.Endpoints.Add(new ServiceEndpointElement() { BehaviorConfiguration = "MobileServiceAspNetAjaxBehavior", Address = new Uri("", UriKind.Relative), Binding = "webHttpBinding", BindingConfiguration = "WebHttpBinding_MobileService", Contract = "Obveza.VisualEnergy4.UI.Web.DHTMLSuite.Code.Mobile.IMobileService" });
                        context.LogMessage("        ADD: Endpoint 'WebHttpBinding_MobileService'");
                    }
                }
                else
                {
                    // With HTTP off, each plain endpoint that is found gets removed. One that is
                    // absent is simply skipped, so the branch also works on a file where those
                    // endpoints never existed.
                    ServiceEndpointElement webHttpBinding = dataService.Endpoints.Cast<ServiceEndpointElement>().FirstOrDefault(x => x.BindingConfiguration == "WebHttpBinding_DataService");
                    if (webHttpBinding != null)
                    {
                        context.LogMessage("        REMOVE: Endpoint 'WebHttpBinding_DataService'");
                        dataService.Endpoints.Remove(webHttpBinding);
                    }

                    webHttpBinding = excelDataService.Endpoints.Cast<ServiceEndpointElement>().FirstOrDefault(x => x.BindingConfiguration == "WSHttpBinding_IExcelDataService");
                    if (webHttpBinding != null)
                    {
                        context.LogMessage("        REMOVE: Endpoint 'WSHttpBinding_IExcelDataService'");
                        excelDataService.Endpoints.Remove(webHttpBinding);
                    }

                    webHttpBinding = excelDataService.Endpoints.Cast<ServiceEndpointElement>().FirstOrDefault(x => x.BindingConfiguration == "WebHttpBinding_IExcelDataService");
                    if (webHttpBinding != null)
                    {
                        context.LogMessage("        REMOVE: Endpoint 'WebHttpBinding_IExcelDataService'");
                        excelDataService.Endpoints.Remove(webHttpBinding);
                    }

                    webHttpBinding = excelWcfService.Endpoints.Cast<ServiceEndpointElement>().FirstOrDefault(x => x.BindingConfiguration == "WebHttpBinding_IExcelWcfService");
                    if (webHttpBinding != null)
                    {
                        context.LogMessage("        REMOVE: Endpoint 'WebHttpBinding_IExcelWcfService'");
                        excelWcfService.Endpoints.Remove(webHttpBinding);
                    }

                    webHttpBinding = excelWcfService.Endpoints.Cast<ServiceEndpointElement>().FirstOrDefault(x => x.BindingConfiguration == "WSHttpBinding_IExcelWcfService");
                    if (webHttpBinding != null)
                    {
                        context.LogMessage("        REMOVE: Endpoint 'WSHttpBinding_IExcelWcfService'");
                        excelWcfService.Endpoints.Remove(webHttpBinding);
                    }

                    webHttpBinding = authorizationService.Endpoints.Cast<ServiceEndpointElement>().FirstOrDefault(x => x.BindingConfiguration == "BasicHttpBinding_IAuthorizationService");
                    if (webHttpBinding != null)
                    {
                        context.LogMessage("        REMOVE: Endpoint 'BasicHttpBinding_IAuthorizationService'");
                        authorizationService.Endpoints.Remove(webHttpBinding);
                    }

                    webHttpBinding = mobileService.Endpoints.Cast<ServiceEndpointElement>().FirstOrDefault(x => x.BindingConfiguration == "WebHttpBinding_MobileService");
                    if (webHttpBinding != null)
                    {
                        context.LogMessage("        REMOVE: Endpoint 'WebHttpBinding_MobileService'");
                        mobileService.Endpoints.Remove(webHttpBinding);
                    }
                }

                // HTTPS
                if (enableHttpsEndpoints == true)
                {
                    // Mirrors the HTTP block using the _SSL binding configurations. The two flags
                    // are independent, so any combination of plain and SSL endpoints can result.
                    if (!dataService.Endpoints.Cast<ServiceEndpointElement>().Any(x => x.BindingConfiguration == "WebHttpBinding_DataService_SSL"))
                    {
                        dataService.Endpoints.Add(new ServiceEndpointElement() { Address = new Uri("", UriKind.Relative), BehaviorConfiguration = "DataServiceAspNetAjaxBehavior", Binding = "webHttpBinding", BindingConfiguration = "WebHttpBinding_DataService_SSL", Contract = "DataService" });
                        context.LogMessage("        ADD: Endpoint 'WebHttpBinding_DataService_SSL'");
                    }
                    if (!excelDataService.Endpoints.Cast<ServiceEndpointElement>().Any(x => x.BindingConfiguration == "WSHttpBinding_IExcelDataService_SSL"))
                    {
                        excelDataService.Endpoints.Add(new ServiceEndpointElement() { Address = new Uri("", UriKind.Relative), Binding = "wsHttpBinding", BindingConfiguration = "WSHttpBinding_IExcelDataService_SSL", Contract = "Obveza.VisualEnergy4.UI.Web.DHTMLSuite.Services.IExcelDataService" });
                        context.LogMessage("        ADD: Endpoint 'WSHttpBinding_IExcelDataService_SSL'");
                    }

                    if (!excelDataService.Endpoints.Cast<ServiceEndpointElement>().Any(x => x.BindingConfiguration == "WebHttpBinding_IExcelDataService_SSL"))
                    {
                        excelDataService.Endpoints.Add(new ServiceEndpointElement() { Address = new Uri("/json", UriKind.Relative), BehaviorConfiguration = "DataServiceAspNetAjaxBehavior", Binding = "webHttpBinding", BindingConfiguration = "WebHttpBinding_IExcelDataService_SSL", Contract = "Obveza.VisualEnergy4.UI.Web.DHTMLSuite.Services.IExcelDataService" });
                        context.LogMessage("        ADD: Endpoint 'WebHttpBinding_IExcelDataService_SSL'");
                    }

                    if (!excelWcfService.Endpoints.Cast<ServiceEndpointElement>().Any(x => x.BindingConfiguration == "WSHttpBinding_IExcelWcfService_SSL"))
                    {
                        excelWcfService.Endpoints.Add(new ServiceEndpointElement() { Address = new Uri("", UriKind.Relative), Binding = "wsHttpBinding", BindingConfiguration = "WSHttpBinding_IExcelWcfService_SSL", Contract = "Obveza.VisualEnergy4.UI.Web.DHTMLSuite.Services.IExcelWcfService" });
                        context.LogMessage("        ADD: Endpoint 'WSHttpBinding_IExcelDataService_SSL'");
                    }

                    if (!excelWcfService.Endpoints.Cast<ServiceEndpointElement>().Any(x => x.BindingConfiguration == "WebHttpBinding_IExcelWcfService_SSL"))
                    {
                        excelWcfService.Endpoints.Add(new ServiceEndpointElement() { Address = new Uri("/json", UriKind.Relative), BehaviorConfiguration = "DataServiceAspNetAjaxBehavior", Binding = "webHttpBinding", BindingConfiguration = "WebHttpBinding_IExcelWcfService_SSL", Contract = "Obveza.VisualEnergy4.UI.Web.DHTMLSuite.Services.IExcelWcfService" });
                        context.LogMessage("        ADD: Endpoint 'WebHttpBinding_IExcelWcfService_SSL'");
                    }

                    if (!authorizationService.Endpoints.Cast<ServiceEndpointElement>().Any(x => x.BindingConfiguration == "BasicHttpBinding_IAuthorizationService_SSL"))
                    {
                        authorizationService.Endpoints.Add(new ServiceEndpointElement() { Address = new Uri("", UriKind.Relative), Binding = "basicHttpBinding", BindingConfiguration = "BasicHttpBinding_IAuthorizationService_SSL", Contract = "Obveza.VisualEnergy4.UI.Web.DHTMLSuite.Services.IAuthorizationService" });
                        context.LogMessage("        ADD: Endpoint 'BasicHttpBinding_IAuthorizationService_SSL'");
                    }

                    if (!mobileService.Endpoints.Cast<ServiceEndpointElement>().Any(x => x.BindingConfiguration == "WebHttpBinding_MobileService_SSL"))
                    {
                        mobileService.Endpoints.Add(new ServiceEndpointElement() { BehaviorConfiguration = "MobileServiceAspNetAjaxBehavior", Address = new Uri("", UriKind.Relative), Binding = "webHttpBinding", BindingConfiguration = "WebHttpBinding_MobileService_SSL", Contract = "Obveza.VisualEnergy4.UI.Web.DHTMLSuite.Code.Mobile.IMobileService" });
                        context.LogMessage("        ADD: Endpoint 'WebHttpBinding_MobileService_SSL'");
                    }
                }
                else
                {
                    ServiceEndpointElement webHttpBinding = dataService.Endpoints.Cast<ServiceEndpointElement>().FirstOrDefault(x => x.BindingConfiguration == "WebHttpBinding_DataService_SSL");
                    if (webHttpBinding != null)
                    {
                        context.LogMessage("        REMOVE: Endpoint 'WebHttpBinding_DataService_SSL'");
                        dataService.Endpoints.Remove(webHttpBinding);
                    }

                    webHttpBinding = excelDataService.Endpoints.Cast<ServiceEndpointElement>().FirstOrDefault(x => x.BindingConfiguration == "WSHttpBinding_IExcelDataService_SSL");
                    if (webHttpBinding != null)
                    {
                        context.LogMessage("        REMOVE: Endpoint 'WSHttpBinding_IExcelDataService_SSL'");
                        excelDataService.Endpoints.Remove(webHttpBinding);
                    }

                    webHttpBinding = excelDataService.Endpoints.Cast<ServiceEndpointElement>().FirstOrDefault(x => x.BindingConfiguration == "WebHttpBinding_IExcelDataService_SSL");
                    if (webHttpBinding != null)
                    {
                        context.LogMessage("        REMOVE: Endpoint 'WebHttpBinding_IExcelDataService_SSL'");
                        excelDataService.Endpoints.Remove(webHttpBinding);
                    }

                    webHttpBinding = excelWcfService.Endpoints.Cast<ServiceEndpointElement>().FirstOrDefault(x => x.BindingConfiguration == "WebHttpBinding_IExcelWcfService_SSL");
                    if (webHttpBinding != null)
                    {
                        context.LogMessage("        REMOVE: Endpoint 'WebHttpBinding_IExcelWcfService_SSL'");
                        excelWcfService.Endpoints.Remove(webHttpBinding);
                    }

                    webHttpBinding = excelWcfService.Endpoints.Cast<ServiceEndpointElement>().FirstOrDefault(x => x.BindingConfiguration == "WSHttpBinding_IExcelWcfService_SSL");
                    if (webHttpBinding != null)
                    {
                        context.LogMessage("        REMOVE: Endpoint 'WSHttpBinding_IExcelWcfService_SSL'");
                        excelWcfService.Endpoints.Remove(webHttpBinding);
                    }

                    webHttpBinding = authorizationService.Endpoints.Cast<ServiceEndpointElement>().FirstOrDefault(x => x.BindingConfiguration == "BasicHttpBinding_IAuthorizationService_SSL");
                    if (webHttpBinding != null)
                    {
                        context.LogMessage("        REMOVE: Endpoint 'BasicHttpBinding_IAuthorizationService_SSL'");
                        authorizationService.Endpoints.Remove(webHttpBinding);
                    }

                    webHttpBinding = mobileService.Endpoints.Cast<ServiceEndpointElement>().FirstOrDefault(x => x.BindingConfiguration == "WebHttpBinding_MobileService_SSL");
                    if (webHttpBinding != null)
                    {
                        context.LogMessage("        REMOVE: Endpoint 'WebHttpBinding_MobileService_SSL'");
                        mobileService.Endpoints.Remove(webHttpBinding);
                    }
                }

                // The behaviors section is used without a null check. Only the two Excel behaviors
                // follow the HTTP and HTTPS flags for metadata; the other three get metadata and
                // exception details switched off on every call.
                BehaviorsSection behaviorsSection = c.GetSection("system.serviceModel/behaviors") as BehaviorsSection;

                SetBehaviorConfiguration(behaviorsSection, "Obveza.VisualEnergy4.UI.Web.DHTMLSuite.Services.DataServiceBehavior", false, false, false, context);

                SetBehaviorConfiguration(behaviorsSection, "Obveza.VisualEnergy4.UI.Web.DHTMLSuite.Services.ExcelDataServiceBehavior", enableHttpEndpoints, enableHttpsEndpoints, false, context);

                SetBehaviorConfiguration(behaviorsSection, "Obveza.VisualEnergy4.UI.Web.DHTMLSuite.Services.ExcelWcfServiceBehavior", enableHttpEndpoints, enableHttpsEndpoints, false, context);

                SetBehaviorConfiguration(behaviorsSection, "Obveza.VisualEnergy4.UI.Web.DHTMLSuite.Services.AuthorizationService", false, false, false, context);

                SetBehaviorConfiguration(behaviorsSection, "Obveza.VisualEnergy4.UI.Web.DHTMLSuite.Services.MobileServiceBehavior", false, false, false, context);
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format("Error in method {0}: {1}", MethodBase.GetCurrentMethod().Name, ex.Message);
                context.LogMessage(errorMessage);
                System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                throw;
            }
            finally
            {
                context.LogMessage("    END: Setting service model configuration (VE)");
            }
        }

        private void SetBehaviorConfiguration(BehaviorsSection behaviorsSection, string behaviorName, bool enableHttpEndpoints, bool enableHttpsEndpoints, bool includeExceptionDetailInFaults, System.Configuration.Install.InstallContext context)
        {
            // Looks the behavior up by name. An absent one is created with metadata and debug
            // elements; an existing one has those two elements updated in place, so it must
            // already contain both.
            if (!behaviorsSection.ServiceBehaviors.ContainsKey(behaviorName))
            {
                context.LogMessage(string.Format("        ADD: Behavior '{0}' HttpGetEnabled={1} HttpsGetEnabled={2} IncludeExceptionDetailInFaults={3}", behaviorName, enableHttpEndpoints.ToString(), enableHttpsEndpoints.ToString(), includeExceptionDetailInFaults.ToString()));
                ServiceBehaviorElement serviceBehavior = new ServiceBehaviorElement(behaviorName);

                ServiceMetadataPublishingElement serviceMetadata = new ServiceMetadataPublishingElement() { HttpGetEnabled = enableHttpEndpoints, HttpsGetEnabled = enableHttpsEndpoints };
                serviceBehavior.Add(serviceMetadata);

                ServiceDebugElement serviceDebug = new ServiceDebugElement() { IncludeExceptionDetailInFaults = includeExceptionDetailInFaults };
                serviceBehavior.Add(serviceDebug);

                behaviorsSection.ServiceBehaviors.Add(serviceBehavior);
            }
            else
            {
                context.LogMessage(string.Format("        UPD: Behavior '{0}' HttpGetEnabled={1} HttpsGetEnabled={2} IncludeExceptionDetailInFaults={3}", behaviorName, enableHttpEndpoints.ToString(), enableHttpsEndpoints.ToString(), includeExceptionDetailInFaults.ToString()));
                ServiceBehaviorElement behavior = behaviorsSection.ServiceBehaviors[behaviorName];
                // The behavior is indexed by element type, which returns the element of that type
                // held in the behavior. The cast gives access to its typed properties.
                ServiceMetadataPublishingElement serviceMetadata = (ServiceMetadataPublishingElement)behavior[typeof(ServiceMetadataPublishingElement)];
                serviceMetadata.HttpGetEnabled = enableHttpEndpoints;
                serviceMetadata.HttpsGetEnabled = enableHttpsEndpoints;
                ServiceDebugElement serviceDebug = (ServiceDebugElement)behavior[typeof(ServiceDebugElement)];
                serviceDebug.IncludeExceptionDetailInFaults = includeExceptionDetailInFaults;
            }
        }

        /// <summary>
        /// Adds the plain HTTP endpoints of the two BM web services. The enable and disable methods
        /// for HTTP and for HTTPS form two independent pairs, keyed by binding names starting with
        /// HTTP_ and HTTPS_.
        /// </summary>
        public void EnableEndpointsBmWeb(System.Configuration.Install.InstallContext context)
        {
            try
            {
                context.LogMessage("    BEGIN: Enabling endpoints (BM)");
                ServicesSection servicesSection = c.GetSection("system.serviceModel/services") as ServicesSection;
                // Absent services are only logged, not thrown. The lookups below then yield null
                // for them and the endpoint step is skipped, so the method ends normally.
                if (!servicesSection.Services.ContainsKey("AuthorizationService"))
                {
                    string errorMessage = string.Format("Error in method {0}: Config section for service 'AuthorizationService' not found!", MethodBase.GetCurrentMethod().Name);
                    context.LogMessage(errorMessage);
                    System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                }
                if (!servicesSection.Services.ContainsKey("EbmConfigWeb.MemberPages.Service"))
                {
                    string errorMessage = string.Format("Error in method {0}: Config section for service 'Service' not found!", MethodBase.GetCurrentMethod().Name);
                    context.LogMessage(errorMessage);
                    System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                }

                ServiceElement authorizationService = servicesSection.Services.ContainsKey("AuthorizationService") ? servicesSection.Services["AuthorizationService"] : null;
                // Adds the endpoint only when no endpoint of the service already uses this binding
                // configuration, so reruns do not duplicate it.
                if (authorizationService != null && !authorizationService.Endpoints.Cast<ServiceEndpointElement>().Any(x => x.BindingConfiguration == "HTTP_AuthorizationService"))
                {
                    authorizationService.Endpoints.Add(new ServiceEndpointElement() { Address = new Uri("", UriKind.Relative), Binding = "basicHttpBinding", BindingConfiguration = "HTTP_AuthorizationService", Contract = "IAuthorizationService" });
                    context.LogMessage("        ADD: Endpoint 'HTTP_AuthorizationService'");
                }

                ServiceElement service = servicesSection.Services.ContainsKey("EbmConfigWeb.MemberPages.Service") ? servicesSection.Services["EbmConfigWeb.MemberPages.Service"] : null;
                if (service != null && !service.Endpoints.Cast<ServiceEndpointElement>().Any(x => x.BindingConfiguration == "HTTP_WebService"))
                {
                    service.Endpoints.Add(new ServiceEndpointElement() { BehaviorConfiguration = "EbmConfigWeb.MemberPages.ServiceAspNetAjaxBehavior", Address = new Uri("", UriKind.Relative), Binding = "webHttpBinding", BindingConfiguration = "HTTP_WebService", Contract = "EbmConfigWeb.MemberPages.Service" });
                    context.LogMessage("        ADD: Endpoint 'HTTP_WebService'");
                }
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format("Error in method {0}: {1}", MethodBase.GetCurrentMethod().Name, ex.Message);
                context.LogMessage(errorMessage);
                System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                throw;
            }
            finally
            {
                context.LogMessage("    END: Enabling SSL endpoints (BM)");
            }
        }

        public void DisableEndpointsBmWeb(System.Configuration.Install.InstallContext context)
        {
            try
            {
                context.LogMessage("    BEGIN: Disabling endpoints (BM)");
                ServicesSection servicesSection = c.GetSection("system.serviceModel/services") as ServicesSection;
                if (!servicesSection.Services.ContainsKey("AuthorizationService"))
                {
                    string errorMessage = string.Format("Error in method {0}: Config section for service 'AuthorizationService' not found!", MethodBase.GetCurrentMethod().Name);
                    context.LogMessage(errorMessage);
                    System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                }
                if (!servicesSection.Services.ContainsKey("EbmConfigWeb.MemberPages.Service"))
                {
                    string errorMessage = string.Format("Error in method {0}: Config section for service 'Service' not found!", MethodBase.GetCurrentMethod().Name);
                    context.LogMessage(errorMessage);
                    System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                }

                ServiceElement authorizationService = servicesSection.Services.ContainsKey("AuthorizationService") ? servicesSection.Services["AuthorizationService"] : null;
                // ?. turns an absent service into a null endpoint, so the removal below is skipped
                // for it.
                ServiceEndpointElement webHttpBinding = authorizationService?.Endpoints.Cast<ServiceEndpointElement>().FirstOrDefault(x => x.BindingConfiguration == "HTTP_AuthorizationService");
                if (webHttpBinding != null)
                {
                    authorizationService.Endpoints.Remove(webHttpBinding);
                    context.LogMessage("        REMOVE: Endpoint 'HTTP_AuthorizationService'");
                }

                ServiceElement service = servicesSection.Services.ContainsKey("EbmConfigWeb.MemberPages.Service") ? servicesSection.Services["EbmConfigWeb.MemberPages.Service"] : null;
                webHttpBinding = service?.Endpoints.Cast<ServiceEndpointElement>().FirstOrDefault(x => x.BindingConfiguration == "HTTP_WebService");
                if (webHttpBinding != null)
                {
                    service.Endpoints.Remove(webHttpBinding);
                    context.LogMessage("        REMOVE: Endpoint 'HTTP_WebService'");
                }
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format("Error in method {0}: {1}", MethodBase.GetCurrentMethod().Name, ex.Message);
                context.LogMessage(errorMessage);
                System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                throw;
            }
            finally
            {
                context.LogMessage("    END: Disabling endpoints (BM)");
            }
        }

        public void EnableSslEndpointsBmWeb(System.Configuration.Install.InstallContext context)
        {
            try
            {
                context.LogMessage("    BEGIN: Enabling SSL endpoints (BM)");
                ServicesSection servicesSection = c.GetSection("system.serviceModel/services") as ServicesSection;
                if (!servicesSection.Services.ContainsKey("AuthorizationService"))
                {
                    string errorMessage = string.Format("Error in method {0}: Config section for service 'AuthorizationService' not found!", MethodBase.GetCurrentMethod().Name);
                    context.LogMessage(errorMessage);
                    System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                }
                if (!servicesSection.Services.ContainsKey("EbmConfigWeb.MemberPages.Service"))
                {
                    string errorMessage = string.Format("Error in method {0}: Config section for service 'Service' not found!", MethodBase.GetCurrentMethod().Name);
                    context.LogMessage(errorMessage);
                    System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                }

                ServiceElement authorizationService = servicesSection.Services.ContainsKey("AuthorizationService") ? servicesSection.Services["AuthorizationService"] : null;
                // Same add-if-absent step as in EnableEndpointsBmWeb, using the HTTPS_ binding
                // configurations and the same contracts.
                if (authorizationService != null && !authorizationService.Endpoints.Cast<ServiceEndpointElement>().Any(x => x.BindingConfiguration == "HTTPS_AuthorizationService"))
                {
                    authorizationService.Endpoints.Add(new ServiceEndpointElement() { Address = new Uri("", UriKind.Relative), Binding = "basicHttpBinding", BindingConfiguration = "HTTPS_AuthorizationService", Contract = "IAuthorizationService" });
                    context.LogMessage("        ADD: Endpoint 'HTTPS_AuthorizationService'");
                }

                ServiceElement service = servicesSection.Services.ContainsKey("EbmConfigWeb.MemberPages.Service") ? servicesSection.Services["EbmConfigWeb.MemberPages.Service"] : null;
                if (service != null && !service.Endpoints.Cast<ServiceEndpointElement>().Any(x => x.BindingConfiguration == "HTTPS_WebService"))
                {
                    service.Endpoints.Add(new ServiceEndpointElement() { BehaviorConfiguration = "EbmConfigWeb.MemberPages.ServiceAspNetAjaxBehavior", Address = new Uri("", UriKind.Relative), Binding = "webHttpBinding", BindingConfiguration = "HTTPS_WebService", Contract = "EbmConfigWeb.MemberPages.Service" });
                    context.LogMessage("        ADD: Endpoint 'HTTPS_WebService'");
                }
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format("Error in method {0}: {1}", MethodBase.GetCurrentMethod().Name, ex.Message);
                context.LogMessage(errorMessage);
                System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                throw;
            }
            finally
            {
                context.LogMessage("    END: Enabling SSL endpoints (BM)");
            }
        }

        public void DisableSslEndpointsBmWeb(System.Configuration.Install.InstallContext context)
        {
            try
            {
                context.LogMessage("    BEGIN: Disabling SSL endpoints (BM)");
                ServicesSection servicesSection = c.GetSection("system.serviceModel/services") as ServicesSection;
                if (!servicesSection.Services.ContainsKey("AuthorizationService"))
                {
                    string errorMessage = string.Format("Error in method {0}: Config section for service 'AuthorizationService' not found!", MethodBase.GetCurrentMethod().Name);
                    context.LogMessage(errorMessage);
                    System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                }
                if (!servicesSection.Services.ContainsKey("EbmConfigWeb.MemberPages.Service"))
                {
                    string errorMessage = string.Format("Error in method {0}: Config section for service 'Service' not found!", MethodBase.GetCurrentMethod().Name);
                    context.LogMessage(errorMessage);
                    System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                }

                ServiceElement authorizationService = servicesSection.Services.ContainsKey("AuthorizationService") ? servicesSection.Services["AuthorizationService"] : null;
                // Removes only the first endpoint bound to HTTPS_AuthorizationService. The plain
                // HTTP endpoint, if present, stays.
                ServiceEndpointElement webHttpBinding = authorizationService?.Endpoints.Cast<ServiceEndpointElement>().FirstOrDefault(x => x.BindingConfiguration == "HTTPS_AuthorizationService");
                if (webHttpBinding != null)
                {
                    authorizationService.Endpoints.Remove(webHttpBinding);
                    context.LogMessage("        REMOVE: Endpoint 'HTTPS_AuthorizationService'");
                }

                ServiceElement service = servicesSection.Services.ContainsKey("EbmConfigWeb.MemberPages.Service") ? servicesSection.Services["EbmConfigWeb.MemberPages.Service"] : null;
                webHttpBinding = service?.Endpoints.Cast<ServiceEndpointElement>().FirstOrDefault(x => x.BindingConfiguration == "HTTPS_WebService");
                if (webHttpBinding != null)
                {
                    service.Endpoints.Remove(webHttpBinding);
                    context.LogMessage("        REMOVE: Endpoint 'HTTPS_WebService'");
                }
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format("Error in method {0}: {1}", MethodBase.GetCurrentMethod().Name, ex.Message);
                context.LogMessage(errorMessage);
                System.Diagnostics.EventLog.WriteEntry(className, errorMessage);
                throw;
            }
            finally
            {
                context.LogMessage("    END: Disabling SSL endpoints (BM)");
            }
        }

        /// <summary>
        /// Writes out assembly bindings. Action does not consider any assemblies uploaded by patches.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="path"></param>
        public static void SetAssemblyBindingsVe4As(System.Configuration.Install.InstallContext context, string path)
        {
            // Works on the file at path directly through XmlDocument rather than through c, so it
            // needs no Open call. A Configuration object opened on the same file earlier does not
            // see these edits.
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(path);

                // SelectSingleNode with a bare name finds only a runtime element directly under
                // the root, with no namespace. A file without one is rejected with
                // ConfigurationErrorsException, which the catch logs and rethrows.
                XmlElement runtimeElement = doc.DocumentElement.SelectSingleNode("runtime") as XmlElement;
                if (runtimeElement == null)
                {
                    throw new System.Configuration.ConfigurationErrorsException("Configuration element 'runtime' is missing.");
                }

                // RemoveAll deletes every child and attribute of runtime, not only earlier
                // assemblyBinding entries, so the element ends up holding just the list built
                // below.
                runtimeElement.RemoveAll();

                // The element is created in the asm.v1 namespace, and every child is created with
                // bindingElement.NamespaceURI so it shares that namespace. The runtime reads
                // binding redirects only from that namespace.
                XmlElement bindingElement = doc.CreateElement("assemblyBinding", "urn:schemas-microsoft-com:asm.v1");
                bindingElement.SetAttribute("xmlns", "urn:schemas-microsoft-com:asm.v1");
                runtimeElement.AppendChild(bindingElement);

                // Each entry holds five fields separated by '|': assembly name, public key token,
                // culture, the old version range, and the version to redirect to.
                string[] strs = new string[] {
                    "Microsoft.Owin|31bf3856ad364e35|neutral|0.0.0.0-4.1.1.0|4.1.1.0",
                    "Microsoft.Owin.Security|31bf3856ad364e35|neutral|0.0.0.0-4.1.1.0|4.1.1.0",
                    "Newtonsoft.Json|30ad4fe6b2a6aeed|neutral|0.0.0.0-12.0.0.0|12.0.0.0",
                    "System.Memory|cc7b13ffcd2ddd51|neutral|0.0.0.0-4.0.1.1|4.0.1.1",
                    "vjscor|b03f5f7f11d50a3a|neutral|0.0.0.0-2.0.0.0|2.0.0.0",
                    "vjslib|b03f5f7f11d50a3a|neutral|0.0.0.0-2.0.0.0|2.0.0.0",
                    "vjsnativ|b03f5f7f11d50a3a|neutral|0.0.0.0-2.0.0.0|2.0.0.0",
                };

                foreach (string s in strs)
                {
                    string[] vpsArr = s.Split("|".ToCharArray());

                    XmlElement dependentAssemblyEl = doc.CreateElement("dependentAssembly", bindingElement.NamespaceURI);
                    bindingElement.AppendChild(dependentAssemblyEl);

                    XmlElement assemblyIdEl = doc.CreateElement("assemblyIdentity", bindingElement.NamespaceURI);
                    assemblyIdEl.SetAttribute("name", vpsArr[0]);
                    assemblyIdEl.SetAttribute("publicKeyToken", vpsArr[1]);
                    assemblyIdEl.SetAttribute("culture", vpsArr[2]);
                    dependentAssemblyEl.AppendChild(assemblyIdEl);

                    XmlElement bindingRedirEl = doc.CreateElement("bindingRedirect", bindingElement.NamespaceURI);
                    bindingRedirEl.SetAttribute("oldVersion", vpsArr[3]);
                    bindingRedirEl.SetAttribute("newVersion", vpsArr[4]);
                    dependentAssemblyEl.AppendChild(bindingRedirEl);
                }

                // The file is written only here, after the whole list is built, so a failure in
                // Load or in the runtime check leaves the file on disk untouched.
                doc.Save(path);

                // context may be null, so logging uses ?. In the catch below the event log entry
                // is still written, with the type name as its source, because a static method has
                // no className.
                context?.LogMessage("    Changed: Runtime section with assembly bindings updated.");
            }
            catch (Exception ex)
            {
                string errorMessage = "Error in method SetAssemblyBindingsVe4As: " + ex.Message;
                context?.LogMessage(errorMessage);
                System.Diagnostics.EventLog.WriteEntry(typeof(ConfigurationFile).Name, errorMessage);
                throw;
            }
        }

        /// <summary>
        /// Writes out assembly bindings for the VE4 web application. Action does not consider any assemblies uploaded by patches.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="path"></param>
        public static void SetAssemblyBindingsVe4Web(System.Configuration.Install.InstallContext context, string path)
        {
            // Performs the same rewrite as SetAssemblyBindingsVe4As with a different list:
            // System.Web.Cors in place of System.Memory, and some tokens written in upper case.
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(path);

                XmlElement runtimeElement = doc.DocumentElement.SelectSingleNode("runtime") as XmlElement;
                if (runtimeElement == null)
                {
                    throw new System.Configuration.ConfigurationErrorsException("Configuration element 'runtime' is missing.");
                }

                runtimeElement.RemoveAll();

                XmlElement bindingElement = doc.CreateElement("assemblyBinding", "urn:schemas-microsoft-com:asm.v1");
                bindingElement.SetAttribute("xmlns", "urn:schemas-microsoft-com:asm.v1");
                runtimeElement.AppendChild(bindingElement);

                string[] strs = new string[] {
                    "Microsoft.Owin|31BF3856AD364E35|neutral|0.0.0.0-4.1.1.0|4.1.1.0",
                    "Microsoft.Owin.Security|31BF3856AD364E35|neutral|0.0.0.0-4.1.1.0|4.1.1.0",
                    "Newtonsoft.Json|30AD4FE6B2A6AEED|neutral|0.0.0.0-12.0.0.0|12.0.0.0",
                    "System.Web.Cors|31BF3856AD364E35|neutral|0.0.0.0-5.2.7.0|5.2.7.0",
                    "vjscor|b03f5f7f11d50a3a|neutral|0.0.0.0-2.0.0.0|2.0.0.0",
                    "vjslib|b03f5f7f11d50a3a|neutral|0.0.0.0-2.0.0.0|2.0.0.0",
                    "vjsnativ|b03f5f7f11d50a3a|neutral|0.0.0.0-2.0.0.0|2.0.0.0",
                };

                foreach (string s in strs)
                {
                    string[] vpsArr = s.Split("|".ToCharArray());

                    XmlElement dependentAssemblyEl = doc.CreateElement("dependentAssembly", bindingElement.NamespaceURI);
                    bindingElement.AppendChild(dependentAssemblyEl);

                    XmlElement assemblyIdEl = doc.CreateElement("assemblyIdentity", bindingElement.NamespaceURI);
                    assemblyIdEl.SetAttribute("name", vpsArr[0]);
                    assemblyIdEl.SetAttribute("publicKeyToken", vpsArr[1]);
                    assemblyIdEl.SetAttribute("culture", vpsArr[2]);
                    dependentAssemblyEl.AppendChild(assemblyIdEl);

                    XmlElement bindingRedirEl = doc.CreateElement("bindingRedirect", bindingElement.NamespaceURI);
                    bindingRedirEl.SetAttribute("oldVersion", vpsArr[3]);
                    bindingRedirEl.SetAttribute("newVersion", vpsArr[4]);
                    dependentAssemblyEl.AppendChild(bindingRedirEl);
                }

                doc.Save(path);

                context?.LogMessage("    CHANGED: Runtime section with assembly bindings updated.");
            }
            catch (Exception ex)
            {
                string errorMessage = "Error in method SetAssemblyBindingsVe4As: " + ex.Message;
                context?.LogMessage(errorMessage);
                System.Diagnostics.EventLog.WriteEntry(typeof(ConfigurationFile).Name, errorMessage);
                throw;
            }
        }
        #endregion Public Methods

        #region Private methods

        /// <summary>
        /// Adds the net.tcp binding configuration used by both M2M setters when no binding with
        /// netTcpBindingName exists; an existing one keeps its settings. The bindings section is
        /// used without a null check.
        /// </summary>
        private void setM2MWcfBindingsSection(string netTcpBindingName)
        {
            BindingsSection bindingSection = c.GetSection("system.serviceModel/bindings") as BindingsSection;
            if (!bindingSection.NetTcpBinding.Bindings.ContainsKey(netTcpBindingName))
            {
                // The element is named by the literal M2MTCP, while the check above uses the
                // parameter. Both M2M setters pass M2MTCP, so the two names agree.
                NetTcpBindingElement netTcpBinding = new NetTcpBindingElement("M2MTCP")
                {
                    ReceiveTimeout = TimeSpan.FromMinutes(2),
                    SendTimeout = TimeSpan.FromMinutes(2),
                    TransferMode = TransferMode.Streamed,
                    ListenBacklog = 100,
                    MaxBufferPoolSize = 671088640,
                    MaxBufferSize = 671088640,
                    MaxConnections = 100,
                    MaxReceivedMessageSize = 671088640
                };
                netTcpBinding.ReaderQuotas.MaxDepth = 671088640;
                netTcpBinding.ReaderQuotas.MaxStringContentLength = 671088640;
                netTcpBinding.ReaderQuotas.MaxArrayLength = 671088640;
                netTcpBinding.ReaderQuotas.MaxBytesPerRead = 671088640;
                netTcpBinding.ReaderQuotas.MaxNameTableCharCount = 671088640;
                netTcpBinding.Security.Mode = SecurityMode.None;
                bindingSection.NetTcpBinding.Bindings.Add(netTcpBinding);
            }
        }

        /// <summary>
        /// Masks credentials for the log. Case-insensitively it tries Password=...; then Password
        /// to the end of the string, then the same two forms with Pwd. For "Server=s;Pwd=abc" no
        /// semicolon follows the value, so Pwd.*$ matches and the result is
        /// "Server=s;Password=****;".
        /// </summary>
        private string hidePassword(string input)
        {
            string pattern = @"Password=.*;|Password.*$|Pwd=.*;|Pwd.*$";
            string replacement = "Password=****;";
            Regex rgx = new Regex(pattern, RegexOptions.IgnoreCase);
            return rgx.Replace(input, replacement);
        }

        #endregion
    }
}

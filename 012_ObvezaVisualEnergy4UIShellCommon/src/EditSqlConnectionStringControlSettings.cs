/*
 * Keeps per-user defaults for a SQL connection editor through ApplicationSettingsBase: each
 * property casts and stores the indexer entry named after itself, so renaming a property means
 * renaming its string key too.
 */
namespace Obveza.VisualEnergy4.UI.Shell.Common
{
    using System.Configuration;
    using System.Runtime.CompilerServices;

    public class EditSqlConnectionStringControlSettings : ApplicationSettingsBase
    {
        [UserScopedSetting, DefaultSettingValue(@".\VEDB")]
        public string SqlServer { get { return (string)this["SqlServer"]; } set { this["SqlServer"] = value; } }

        [UserScopedSetting, DefaultSettingValue("Energiedaten")]
        public string Database { get { return (string)this["Database"]; } set { this["Database"] = value; } }

        /// <summary>
        /// The string default is converted to bool when the setting is loaded.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("true")]
        public bool IntegratedSecurity { get { return (bool)this["IntegratedSecurity"]; } set { this["IntegratedSecurity"] = value; } }

        [UserScopedSetting, DefaultSettingValue("sa")]
        public string UserName { get { return (string)this["UserName"]; } set { this["UserName"] = value; } }
    }
}

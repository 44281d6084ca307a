namespace Obveza.VisualEnergy4.UI.Shell.Common
{
    using System.Configuration;
    using System.Runtime.CompilerServices;

    public class EditSqlConnectionStringControlSettings : ApplicationSettingsBase
    {
        /// <summary>
        /// User-scoped, so each Windows user keeps their own saved values; each default is given as
        /// text and converted to the property's type, so "true" becomes a bool.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue(@".\VEDB")]
        public string SqlServer { get; set; }

        [UserScopedSetting, DefaultSettingValue("Energiedaten")]
        public string Database { get; set; }

        [UserScopedSetting, DefaultSettingValue("true")]
        public bool IntegratedSecurity { get; set; }

        [UserScopedSetting, DefaultSettingValue("sa")]
        public string UserName { get; set; }
    }
}

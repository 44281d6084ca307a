#pragma warning disable 1591

namespace Obveza.Utility.Obis.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://bitserver.dev.example:8081/restApi/DataBase/")]
        public string AuthenticationBaseUrlBitInForce {
            get {
                return ((string)(this["AuthenticationBaseUrlBitInForce"]));
            }
            set {
                this["AuthenticationBaseUrlBitInForce"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("UserLogin.cs")]
        public string AuthenticationFilename {
            get {
                return ((string)(this["AuthenticationFilename"]));
            }
            set {
                this["AuthenticationFilename"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://bitserver.dev.example:8081/restApi/DataBase/")]
        public string AuthenticationBaseUrlBitCollect {
            get {
                return ((string)(this["AuthenticationBaseUrlBitCollect"]));
            }
            set {
                this["AuthenticationBaseUrlBitCollect"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=(local);Initial Catalog=AppInterface_V2.0;Persist Security Info=True;" +
            "User ID=sa;Password=<password>")]
        public string BitCollectConnectionStringExpert {
            get {
                return ((string)(this["BitCollectConnectionStringExpert"]));
            }
            set {
                this["BitCollectConnectionStringExpert"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=203.0.113.10,48788;Initial Catalog=BIT_in_FORCE;Integrated Security=Fa" +
            "lse;User ID=<user>;Password=<password>")]
        public string BitCollectConnectionStringInForceDer {
            get {
                return ((string)(this["BitCollectConnectionStringInForceDer"]));
            }
            set {
                this["BitCollectConnectionStringInForceDer"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://bitserver.dev.example:8081/restApi/DataBase/")]
        public string BitCollectBaseUrlExpert {
            get {
                return ((string)(this["BitCollectBaseUrlExpert"]));
            }
            set {
                this["BitCollectBaseUrlExpert"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://203.0.113.10:4789/restApi/DataBase/")]
        public string BitCollectBaseUrlInForceDer {
            get {
                return ((string)(this["BitCollectBaseUrlInForceDer"]));
            }
            set {
                this["BitCollectBaseUrlInForceDer"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ObisCodesFile.xml")]
        public string ObisCodeFile {
            get {
                return ((string)(this["ObisCodeFile"]));
            }
            set {
                this["ObisCodeFile"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=.\\SQLEXPRESS;AttachDbFilename=|DataDirectory|\\\\ObisCodeDatabase.mdf" +
            ";Integrated Security=True;Connect Timeout=30;User Instance=True")]
        public string ObisCodeDatabase {
            get {
                return ((string)(this["ObisCodeDatabase"]));
            }
            set {
                this["ObisCodeDatabase"] = value;
            }
        }
    }
}

#pragma warning restore 1591

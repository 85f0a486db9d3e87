/*
 * Exposes two application-scoped connection strings through one shared settings object built on
 * ApplicationSettingsBase. Callers reach the values through Default, and each getter reads its
 * value by name from the base indexer. That value comes from configuration when it is present, or
 * otherwise from the declared default.
 */
namespace Common.TypedData.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the single instance so several threads can share it; it is created
        /// once during static initialization.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// Application scope makes this value read-only at runtime, so the property has no setter.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=dbhost.example;Initial Catalog=WMSDev;Persist Security Info=True;User ID=sa;Pass" +
            "word=<password>")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        public string WMSDevConnectionString {
            get {
                // The key must match the property name exactly, or the base indexer throws
                // SettingsPropertyNotFoundException.
                return ((string)(this["WMSDevConnectionString"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=203.0.113.10,1439;Initial Catalog=WMSKF0718;Persist Security Info=Tru" +
            "e;User ID=sa;Password=<password>")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        public string WMSKF0718ConnectionString {
            get {
                // This uses the same lookup as above, keyed by this property's own name.
                return ((string)(this["WMSKF0718ConnectionString"]));
            }
        }
    }
}

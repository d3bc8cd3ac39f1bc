namespace Seagull.DataViewer.BarTender {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AutoPreviewType {
            get {
                return ((string)(this["AutoPreviewType"]));
            }
            set {
                this["AutoPreviewType"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AutoPreviewColors {
            get {
                return ((string)(this["AutoPreviewColors"]));
            }
            set {
                this["AutoPreviewColors"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AutoPreviewDpi {
            get {
                return ((string)(this["AutoPreviewDpi"]));
            }
            set {
                this["AutoPreviewDpi"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("180000")]
        public uint AutoPreviewCleanupInterval {
            get {
                return ((uint)(this["AutoPreviewCleanupInterval"]));
            }
            set {
                this["AutoPreviewCleanupInterval"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReprintLogPath {
            get {
                return ((string)(this["ReprintLogPath"]));
            }
            set {
                this["ReprintLogPath"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReprintLogVerbose {
            get {
                return ((bool)(this["ReprintLogVerbose"]));
            }
            set {
                this["ReprintLogVerbose"] = value;
            }
        }
    }
}

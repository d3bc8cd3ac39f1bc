using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.CodeDom.Compiler;
using System.Configuration;

namespace Seagull.Security.Encryptor.Properties
{
    [GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        static Settings defaultInstance = ((Settings)(global::System.Configuration.SettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DebuggerNonUserCodeAttribute()]
        [DefaultSettingValueAttribute("-1")]
        public int BtPoolSize
        {
            get
            {
                return ((int)(this["BtPoolSize"]));
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DebuggerNonUserCodeAttribute()]
        [DefaultSettingValueAttribute("128")]
        public int MemoryPerBt
        {
            get
            {
                return ((int)(this["MemoryPerBt"]));
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DebuggerNonUserCodeAttribute()]
        [DefaultSettingValueAttribute("4")]
        public int TasksPerBt
        {
            get
            {
                return ((int)(this["TasksPerBt"]));
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DebuggerNonUserCodeAttribute()]
        [DefaultSettingValueAttribute("8")]
        public int BtPoolMax
        {
            get
            {
                return ((int)(this["BtPoolMax"]));
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DebuggerNonUserCodeAttribute()]
        [DefaultSettingValueAttribute("48")]
        public int AvailableMemoryPerBt
        {
            get
            {
                return ((int)(this["AvailableMemoryPerBt"]));
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DebuggerNonUserCodeAttribute()]
        [DefaultSettingValueAttribute("-1")]
        public int StopTimeout
        {
            get
            {
                return ((int)(this["StopTimeout"]));
            }
        }
    }
}

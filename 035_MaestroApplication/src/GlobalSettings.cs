using System;
using Microsoft.Win32;

namespace Maestro.Application
{
    /// <summary>
    /// Console settings kept in the registry (UserRoot:Settings).
    /// </summary>
    public static class GlobalSettings
    {
        private const int DefaultMaximumConnectionsPerSecond = 8;

        /// <summary>
        /// How many peer services the data collector may start asking in one second (1 to 16).
        /// </summary>
        public static int MaximumConnectionsPerSecond
        {
            get
            {
                using (RegistryKey key = RegistryUtility.OpenKey("UserRoot:Settings"))
                {
                    int value = RegistryUtility.GetInt(key, "MaximumConnectionsPerSecond", DefaultMaximumConnectionsPerSecond);
                    return Math.Min(Math.Max(value, 1), 16);
                }
            }
            set
            {
                using (RegistryKey key = RegistryUtility.CreateKey("UserRoot:Settings"))
                {
                    key.SetValue("MaximumConnectionsPerSecond", value, RegistryValueKind.DWord);
                }
            }
        }
    }
}

using System;
using Microsoft.Win32;

namespace Seagull.Librarian.Core
{
    /// <summary>
    /// Paths take the form "Root:sub\key" (LocalMachine) or "UserRoot:sub\key" (CurrentUser), below
    /// SOFTWARE\ + the product name.
    /// </summary>
    public static class RegistryUtility
    {
        public static RegistryKey OpenKey(string registryPath)
        {
            RegistryKey root;
            string path = Resolve(registryPath, out root);
            return root.OpenSubKey(path);
        }

        public static RegistryKey CreateKey(string registryPath)
        {
            RegistryKey root;
            string path = Resolve(registryPath, out root);
            return root.CreateSubKey(path);
        }

        public static int GetInt(RegistryKey key, string name, int defaultValue)
        {
            object value = key == null ? null : key.GetValue(name);
            return value is int ? (int)value : defaultValue;
        }

        public static string GetString(RegistryKey key, string name, string defaultValue)
        {
            string value = key == null ? null : key.GetValue(name) as string;
            return value ?? defaultValue;
        }

        static string Resolve(string registryPath, out RegistryKey root)
        {
            int colon = registryPath.IndexOf(':');
            string rootName = colon < 0 ? null : registryPath.Substring(0, colon);
            if ("Root".Equals(rootName, StringComparison.OrdinalIgnoreCase))
                root = Registry.LocalMachine;
            else if ("UserRoot".Equals(rootName, StringComparison.OrdinalIgnoreCase))
                root = Registry.CurrentUser;
            else
                throw new ArgumentException(registryPath);
            string subKey = registryPath.Substring(colon + 1);
            return "SOFTWARE\\" + Identity.Product.Name + (subKey.Length > 0 ? "\\" + subKey : "");
        }
    }
}

using System;
using Microsoft.Win32;

namespace Maestro
{
    /// <summary>
    /// Paths take the form "Root:sub\\key" for LocalMachine or "UserRoot:sub\\key" for CurrentUser,
    /// resolved under Storage.Registry.RootName.
    /// </summary>
    public static class RegistryUtility
    {
        public class RegistryPathException : ApplicationException
        {
            public RegistryPathException()
                : base("Registry path is malformed or unknown.")
            {
            }
        }

        /// <summary>
        /// Opens a subkey with read only access
        /// </summary>
        /// <param name="registryPath">registry subkey to open</param>
        /// <returns></returns>
        public static RegistryKey OpenKey(string registryPath)
        {
            RegistryKey rootKey;
            ParseRegistryPath(ref registryPath, out rootKey);
            // OpenSubKey returns null when the key does not exist, so callers must check for null.
            return rootKey.OpenSubKey(registryPath);
        }

        /// <summary>
        /// Opens up a registry key with write access
        /// </summary>
        /// <param name="registryPath">registry path to the key</param>
        /// <param name="writable">write access</param>
        /// <returns>The opened RegistryKey or null</returns>
        public static RegistryKey OpenKey(string registryPath, bool writable)
        {
            RegistryKey rootKey;
            ParseRegistryPath(ref registryPath, out rootKey);
            // The key is opened with write access only when writable is true.
            return rootKey.OpenSubKey(registryPath, writable);
        }

        /// <summary>
        /// Creates a key
        /// </summary>
        /// <param name="registryPath">Name of subkey to create</param>
        /// <returns></returns>
        public static RegistryKey CreateKey(String registryPath)
        {
            RegistryKey rootKey;
            ParseRegistryPath(ref registryPath, out rootKey);
            // Creates any missing keys along the path, and opens the key if it already exists.
            return rootKey.CreateSubKey(registryPath);
        }

        /// <summary>
        /// Gets a UInt32 from the registry
        /// </summary>
        /// <param name="key">registry key</param>
        /// <param name="name">name of the value to return</param>
        /// <param name="defaultValue">the value returned if 'name' is not in the registry under specified key 'key'</param>
        /// <returns></returns>
        public static UInt32 GetUInt(RegistryKey key, String name, UInt32 defaultValue)
        {
            if (key != null)
            {
                // A DWORD is boxed as Int32, so the unchecked cast keeps its bit pattern; for
                // example -1 becomes 4294967295.
                Object v = key.GetValue(name, defaultValue);
                if (v is UInt32 || v is Int32)
                    return v is UInt32 ? (UInt32)v : unchecked((UInt32)(Int32)v);
            }
            return defaultValue;
        }

        /// <summary>
        /// Gets an Int32 from the registry
        /// </summary>
        /// <param name="key">registry key</param>
        /// <param name="name">name of the value to return</param>
        /// <param name="defaultValue">the value returned if 'name' is not in the registry under specified key 'key'</param>
        /// <returns></returns>
        public static Int32 GetInt(RegistryKey key, String name, Int32 defaultValue)
        {
            if (key != null)
            {
                Object v = key.GetValue(name, defaultValue);
                // A boxed UInt32 would throw on the Int32 cast; registry DWORDs come back as
                // Int32.
                if (v is UInt32 || v is Int32)
                    return (Int32)v;
            }
            return defaultValue;
        }

        /// <summary>
        /// Gets a string from the registry
        /// </summary>
        /// <param name="key">registry key</param>
        /// <param name="name">name of the value to return</param>
        /// <param name="defaultValue">the value returned if 'name' is not in the registry under specified key 'key'</param>
        /// <returns></returns>
        public static String GetString(RegistryKey key, String name, String defaultValue)
        {
            if (key != null)
            {
                Object v = key.GetValue(name, defaultValue);
                // Values of any other registry type fall back to the default instead of throwing.
                if (v is String)
                    return (String)v;
            }
            return defaultValue;
        }

        /// <summary>
        /// Gets a string array from the registry
        /// </summary>
        /// <param name="key">registry key</param>
        /// <param name="name">name of the value to return</param>
        /// <param name="defaultValue">the value returned if 'name' is not in the registry under specified key 'key'</param>
        /// <returns></returns>
        public static String[] GetStringArray(RegistryKey key, String name, String[] defaultValue)
        {
            if (key != null)
            {
                Object v = key.GetValue(name, defaultValue);
                if (v is String[])
                    return (String[])v;
            }
            return defaultValue;
        }

        /// <summary>
        /// Removes the root elememt from the registry path and returns a RegistryKey
        /// to the root key.  
        /// </summary>
        /// <param name="registryPath">Path to key that may contain a root element</param>
        /// <param name="rootKey">Root key the path points to. Either CurrentUser or LocalMachine</param>
        private static void ParseRegistryPath(ref string registryPath, out RegistryKey rootKey)
        {
            int pos = registryPath.IndexOf(':');

            if (pos < 0)
				throw new RegistryPathException();

            // The root string keeps the colon, so it is compared against "Root:" and "UserRoot:"
            // with the colon included.
            string rootString = registryPath.Substring(0, pos + 1);
            string subkeyPath = registryPath.Substring(pos + 1);

            if (rootString.Equals("Root:", StringComparison.InvariantCultureIgnoreCase))
            {
				rootKey = Microsoft.Win32.Registry.LocalMachine;
                rootString = Storage.Registry.RootName;
            }
            else if (rootString.Equals("UserRoot:", StringComparison.InvariantCultureIgnoreCase))
            {
                rootKey = Microsoft.Win32.Registry.CurrentUser;
                rootString = Storage.Registry.RootName;
            }
            else
				throw new RegistryPathException();

            // The prefix is replaced by the application root name; for example "UserRoot:Settings"
            // becomes RootName + "\\Settings".
            registryPath = rootString;
            if (subkeyPath.Length > 0)
                registryPath = registryPath + "\\" + subkeyPath;
        }
    }
}

/*
 * Stores per-view preferences in the registry under "UserRoot:Views\" plus a view name, and builds
 * slash-separated vault paths. Flags are kept as DWORD 0 or 1. Layout strings are kept under a
 * versioned value name and are passed to the report and docking controls through their
 * PropExchange objects. VaultDirectory finds a parent or joins a subdirectory, and VaultPath joins
 * a file name onto a directory.
 */
using System;
using Microsoft.Win32;
using Seagull.BtSystem.Support;
using XdpCtrlsLib = XtremeDockingPane;
using XrptCtrlsLib = XtremeReportControl;

namespace Librarian
{
    public sealed class ViewSettings
    {
        /// <summary>
        /// Appended to every layout value name, so a key name "Layout" is stored as "Layout.2"; a
        /// value saved under any other suffix is never read.
        /// </summary>
        const int CurrentVersion = 2;

        public const string DefaultView = "{default}";
        public const string CurrentView = "{current}";

        public static bool LoadBoolean(string viewName, string keyName, bool defaultValue)
        {
            bool result = defaultValue;

            using (RegistryKey viewKey = Seagull.Librarian.Core.RegistryUtility.OpenKey("UserRoot:Views\\" + viewName))
            {
                if (viewKey != null)
                {
                    result = Convert.ToBoolean(Seagull.Librarian.Core.RegistryUtility.GetInt(viewKey, keyName, Convert.ToInt32(defaultValue)));
                }
            }

            return result;
        }

        public static void SaveBoolean(string viewName, string keyName, bool value)
        {
            using (RegistryKey viewKey = Seagull.Librarian.Core.RegistryUtility.CreateKey("UserRoot:Views\\" + viewName))
            {
                if (viewKey != null)
                {
                    viewKey.SetValue(keyName, Convert.ToInt32(value), RegistryValueKind.DWord);
                }
            }
        }

        /// <summary>
        /// Returns true only when the versioned value exists, is a string and is non-empty; in
        /// every other case, including a missing key, value is set to null and false is returned.
        /// </summary>
        public static bool LoadViewString(string viewName, string keyName, out string value)
        {
            using (RegistryKey viewKey = Seagull.Librarian.Core.RegistryUtility.OpenKey("UserRoot:Views\\" + viewName))
            {
                if (viewKey != null)
                {
                    string name = keyName + "." + CurrentVersion;
                    value = viewKey.GetValue(name) as string;
                    if (value != null)
                    {
                        if (value.Length > 0)
                        {
                            return true;
                        }
                    }
                }
                value = null;
            }

            return false;
        }

        public static void SaveViewString(string viewName, string keyName, string value)
        {
            using (RegistryKey viewKey = Seagull.Librarian.Core.RegistryUtility.CreateKey("UserRoot:Views\\" + viewName))
            {
                string name = keyName + "." + CurrentVersion;
                viewKey.SetValue(name, value);
            }
        }

        public static bool LoadViewProperties(string viewName, string keyName, XrptCtrlsLib.PropExchange propExchange)
        {
            string value;
            // On success the stored text is pushed into the control through Value; on failure the
            // exchange object is left untouched.
            if (LoadViewString(viewName, keyName, out value) == true)
            {
                propExchange.Value = value;
                return true;
            }
            return false;
        }

        public static void SaveViewProperties(string viewName, string keyName, XrptCtrlsLib.PropExchange propExchange)
        {
            // The control's current layout is taken from Value as text and stored under the
            // versioned name.
            string value = propExchange.Value.ToString();
            SaveViewString(viewName, keyName, value);
        }

        public static bool LoadViewProperties(string viewName, string keyName, XdpCtrlsLib.PropExchange propExchange)
        {
            string value;
            if (LoadViewString(viewName, keyName, out value) == true)
            {
                propExchange.Value = value;
                return true;
            }
            return false;
        }

        public static void SaveViewProperties(string viewName, string keyName, XdpCtrlsLib.PropExchange propExchange)
        {
            string value = propExchange.Value.ToString();
            SaveViewString(viewName, keyName, value);
        }
    }

    internal sealed class VaultDirectory
    {
        public static string Parent(string vaultDirectory)
        {
            // Everything before the last slash is the parent, and a second slash is appended when
            // that parent equals the vault prefix followed by one slash. A path with no slash has
            // an empty parent.
            int index = vaultDirectory.LastIndexOf('/');
            if (index >= 0)
            {
                string parentDirectory = vaultDirectory.Substring(0, index);
                if (parentDirectory.EqualInvariantCultureIgnoreCase(Seagull.Librarian.Core.Constants.VaultPrefix + "/"))
                {
                    parentDirectory += '/';
                }
                return parentDirectory;
            }
            return string.Empty;
        }

        public static string Combine(string vaultDirectory, string directory)
        {
            // Backslashes are trimmed from both ends and the rest become slashes, then one slash
            // joins the parts unless vaultDirectory already ends in one, so "X" with "\a\b\" gives
            // "X/a/b".
            string value = directory.Trim(new char[] { '\\' });
            value = value.Replace('\\', '/');

            if (vaultDirectory.EndsWith("/"))
            {
                return vaultDirectory + value;
            }
            else
            {
                return vaultDirectory + "/" + value;
            }
        }
    }

    internal sealed class VaultPath
    {
        public static string Combine(string vaultDirectory, string fileName)
        {
            // Only the file-name part is kept, so "C:\dir\doc.txt" joined onto "X" gives
            // "X/doc.txt"; a slash is inserted unless vaultDirectory ends in two slashes.
            string value = System.IO.Path.GetFileName(fileName);
            if (vaultDirectory.EndsWith("//"))
            {
                return vaultDirectory + value;
            }
            else
            {
                return vaultDirectory + "/" + value;
            }
        }
    }
}

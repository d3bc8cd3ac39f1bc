/*
 * Persists the file dialog's user preferences under the registry key "UserRoot:FileDialog": the
 * view type, the last directory and three show flags. Every loader opens the key with OpenKey and
 * returns the caller's default, or an empty string, when the key does not exist. Every saver uses
 * CreateKey, so the key is made on the first write. Flags and the view type are stored as DWORD
 * integers and the directory as a string, each under its own fixed value name.
 */
using System;
using System.Text;
using Microsoft.Win32;
using Seagull.Librarian;
using Seagull.Librarian.Core;

namespace Librarian
{
    public sealed class FileDialogSettings
    {
        /// <summary>
        /// Reads a flag stored as a DWORD, passing the default to GetInt as 0 or 1;
        /// Convert.ToBoolean turns any nonzero number into true, so a stored 5 reads as true.
        /// </summary>
        private static bool LoadBoolean(string keyName, bool defaultValue)
        {
            bool result = defaultValue;

            using (RegistryKey viewKey = Seagull.Librarian.Core.RegistryUtility.OpenKey("UserRoot:FileDialog"))
            {
                if (viewKey != null)
                {
                    result = Convert.ToBoolean(Seagull.Librarian.Core.RegistryUtility.GetInt(viewKey, keyName, Convert.ToInt32(defaultValue)));
                }
            }

            return result;
        }

        private static void SaveBoolean(string keyName, bool value)
        {
            using (RegistryKey viewKey = Seagull.Librarian.Core.RegistryUtility.CreateKey("UserRoot:FileDialog"))
            {
                if (viewKey != null)
                {
                    // Writes true as 1 and false as 0, the form LoadBoolean reads back.
                    viewKey.SetValue(keyName, Convert.ToInt32(value), RegistryValueKind.DWord);
                }
            }
        }

        public static Seagull.Librarian.FileDialog.ViewType LoadViewStyle(Seagull.Librarian.FileDialog.ViewType defaultViewType)
        {
            Seagull.Librarian.FileDialog.ViewType result = defaultViewType;

            using (RegistryKey viewKey = Seagull.Librarian.Core.RegistryUtility.OpenKey("UserRoot:FileDialog"))
            {
                if (viewKey != null)
                {
                    // The stored integer is turned back into text and parsed by Enum.Parse, which
                    // accepts a numeric string; a stored 2 becomes the ViewType member whose value
                    // is 2.
                    result = (Seagull.Librarian.FileDialog.ViewType)Enum.Parse(typeof(Seagull.Librarian.FileDialog.ViewType), Seagull.Librarian.Core.RegistryUtility.GetInt(viewKey, "ViewType", Convert.ToInt32(defaultViewType)).ToString());
                }
            }

            return result;
        }

        public static void SaveViewStyle(Seagull.Librarian.FileDialog.ViewType value)
        {
            using (RegistryKey viewKey = Seagull.Librarian.Core.RegistryUtility.CreateKey("UserRoot:FileDialog"))
            {
                if (viewKey != null)
                {
                    viewKey.SetValue("ViewType", Convert.ToInt32(value), RegistryValueKind.DWord);
                }
            }
        }

        public static string LoadLastDirectory()
        {
            string result = string.Empty;

            using (RegistryKey viewKey = Seagull.Librarian.Core.RegistryUtility.OpenKey("UserRoot:FileDialog"))
            {
                if (viewKey != null)
                {
                    // Uses an empty string as the fallback, the same result returned when the key
                    // itself is missing.
                    result = Seagull.Librarian.Core.RegistryUtility.GetString(viewKey, "LastDirectory", string.Empty);
                }
            }

            return result;
        }

        public static void SaveLastDirectory(string value)
        {
            using (RegistryKey viewKey = Seagull.Librarian.Core.RegistryUtility.CreateKey("UserRoot:FileDialog"))
            {
                if (viewKey != null)
                {
                    viewKey.SetValue("LastDirectory", value, RegistryValueKind.String);
                }
            }
        }

        /// <summary>
        /// The three show flags share LoadBoolean and SaveBoolean and differ only by value name, so
        /// a further flag needs just another pair like these.
        /// </summary>
        public static bool LoadShowBasicView(bool defaultValue)
        {
            return LoadBoolean("ShowBasicView", defaultValue);
        }

        public static void SaveShowBasicView(bool value)
        {
            SaveBoolean("ShowBasicView", value);
        }

        public static bool LoadShowPreview(bool defaultValue)
        {
            return LoadBoolean("ShowPreview", defaultValue);
        }

        public static void SaveShowPreview(bool value)
        {
            SaveBoolean("ShowPreview", value);
        }

        public static bool LoadShowDetails(bool defaultValue)
        {
            return LoadBoolean("ShowDetails", defaultValue);
        }

        public static void SaveShowDetails(bool value)
        {
            SaveBoolean("ShowDetails", value);
        }
    }
}

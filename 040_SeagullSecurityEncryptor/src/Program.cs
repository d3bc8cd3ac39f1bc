/*
 * Starts the encryptor UI in several steps. First it reads a language name from the machine
 * registry and applies it as the main thread's UI culture. Then it runs the main form, and once
 * the form closes it waits for EncryptionManager to finish. SetCultureInformation must run before
 * LoadCultureInformation, because it fills the shared _cultureInfo field that the second method
 * reads. Any registry or culture error leaves that field null and keeps the default culture.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Threading;
using System.Globalization;

namespace Seagull.Security.Encryptor
{
    static class Program
    {
        #region Member data

        /// <summary>
        /// Stays null when the preferences key is missing, the Language value is empty or not a
        /// string, or the name is not a known culture.
        /// </summary>
        static CultureInfo _cultureInfo;

        #endregion

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            //Grab culture info
            SetCultureInformation();
            //Load language only if a language was found
            LoadCultureInformation();

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new EncryptionForm());
            
            //Don't let the Encryptor application close while encryption / decryption is still occurring
            while (EncryptionManager.Instance.IsRunning)
            {
                // Polls once a second after the form closes, so the process stays alive until
                // EncryptionManager stops reporting IsRunning.
                Thread.Sleep(1000);
            }
        }

        static string GetRegistryString(RegistryKey key, string name, string defaultValue)
        {
            if (key != null)
            {
                // A missing value yields defaultValue, and a value of another type, such as a
                // DWORD, falls through to the default below.
                object value = key.GetValue(name, defaultValue);
                if (value is string)
                {
                    return value as string;
                }
            }

            return defaultValue;
        }


        static void SetCultureInformation()
        {
            //See if culture information is already set
            if (_cultureInfo == null)
            {
                try
                {
                    using (RegistryKey preferences = Registry.LocalMachine.OpenSubKey(@"Software\Seagull Scientific\Common\Preferences"))
                    {
                        string language = GetRegistryString(preferences, "Language", "");
                        if (!string.IsNullOrEmpty(language))
                        {
                            // An unknown culture name makes this constructor throw; the catch
                            // swallows it and leaves _cultureInfo null.
                            _cultureInfo = new CultureInfo(language);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        static void LoadCultureInformation()
        {
            if (_cultureInfo != null)
            {
                try
                {
                    System.Threading.Thread.CurrentThread.CurrentUICulture = _cultureInfo;
                }
                catch (Exception)
                {
                }
            }
        }
    }

    internal delegate void DelegateEncryption(EncryptionTask task);
    internal delegate void DelegateError(Exception ex);
}

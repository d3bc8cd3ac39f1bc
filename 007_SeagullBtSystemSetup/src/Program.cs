/*
 * Shows the log database setup dialog for a host window. It first applies the requested language,
 * or the registry language if none is given. It then checks the current Windows user's DB_SETUP
 * permission. Only if that passes does it show LogDBSetupForm modally over the given parent
 * handle. GetAppName is registered with UiHelper so shared UI code can ask for this dialog's name.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Security.Principal;
using System.Windows.Forms;

using Seagull.BtSystem.UI;
using Seagull.Security;
using Seagull.BtSystem.BtStringResources;

namespace Seagull.BtSystem.Setup
{
    public static class Program
    {
        private const string cnsSeagullListener = @"SeagullMessage01";
        public static string SeagullListenerName
        {
            get { return cnsSeagullListener; }
        }

        [STAThread]
        public static void ShowDialog(IntPtr parentHWND, string langCode)
        {
            bool bPermissionMessageShown;

            Application.EnableVisualStyles();

            CultureInfo currentCultureInfo = Application.CurrentCulture;
            // Registered before anything else, so UiHelper can resolve the application name from
            // here on.
            UiHelper.OnQueryAppName += new DelegateRetString(GetAppName);
            try
            {
                // language code in call overrides language found in Registry
                if (langCode != "")
                {
                    try
                    {
                        // An unknown, malformed or null code throws here; the catch below then
                        // leaves both the thread UI culture and the application culture unchanged.
                        currentCultureInfo = new CultureInfo(langCode);
                        Thread.CurrentThread.CurrentUICulture = currentCultureInfo;
                        Application.CurrentCulture = currentCultureInfo;
                    }
                    catch (System.Exception)
                    {
                        // stay with developer specified language
                    }
                }
                else
                {
                    // try to use registry settings
                    currentCultureInfo = UiHelper.ReadRegistryLanguagePath();
                    // Null means the registry gives no usable language.
                    if (currentCultureInfo != null)
                    {
                        Thread.CurrentThread.CurrentUICulture = currentCultureInfo;
                        Application.CurrentCulture = currentCultureInfo;
                    }
                    // else continue with developer specified language
                }

                // Check for any existing form. If there is one, use the first one found as the parent for determining permissions.
                using (SecurityManager securityMgr = new SecurityManager())
                {
                    // With no open form, IntPtr.Zero is passed, so the permission check has no
                    // owner window.
                    IntPtr existingHWnd = (Application.OpenForms.Count == 0) ? IntPtr.Zero : Application.OpenForms[0].Handle;
                    if (securityMgr.HasPermission(SecurityPermission.DB_SETUP, existingHWnd,
                        false, out bPermissionMessageShown) == false)
                    {
                        // The message names the current Windows account and the texts for the
                        // DB_SETUP permission and application; the method then returns without
                        // creating the dialog.
                        SeagullMessage.Show(SeagullMessage.MsgNum.ERR_1107,
                            WindowsIdentity.GetCurrent().Name,
                            SecurityManager.SecurityPermissionText(SecurityPermission.DB_SETUP),
                            SecurityManager.SecurityApplicationText(SecurityApplication.DB_SETUP));
                        return;
                    }
                }

                LogDBSetupForm fm = new LogDBSetupForm();
                // Center the parent window.
                if (Application.OpenForms.Count != 0 || parentHWND.ToInt32() != 0)
                {
                    fm.StartPosition = FormStartPosition.CenterParent;
                }
                // Win32Handle wraps the raw handle so it can act as the modal owner; this call
                // blocks until the dialog closes.
                fm.ShowDialog(new Win32Handle(parentHWND));
            }
            catch (ArgumentException)
            {
                // at present cannot reason about HRESULT pass through to caller
            }
        }

        /// <summary>
        /// Returns the localized name, looked up at call time so it follows the culture chosen in
        /// ShowDialog.
        /// </summary>
        static string GetAppName()
        {
            return BtStrings.IDS_SYSTEM_DB_SETUP_NAME;
        }
   }
}

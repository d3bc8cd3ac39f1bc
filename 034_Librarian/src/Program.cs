using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Seagull.Framework;
using Seagull.Framework.License;
using Seagull.Librarian.Core;

namespace Librarian
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // The language chosen in the general options.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ViewSettingsForm.SeagullCommonArea))
            {
                string language = RegistryUtility.GetString(key, "Language", "");
                if (language.Length > 0)
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(language);
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            bool validTrial;
            bool trialFeatures;
            BtEdition edition = LicenseInfo.Read(out validTrial, out trialFeatures);
            Application.Run(new VaultManagerForm(edition, validTrial, trialFeatures));
        }
    }

    /// <summary>
    /// The suite's licence info ("Info" value of its Licensing key): the flags at byte 8 and the
    /// edition at byte 12. The Enterprise editions give EnterpriseAutomation; a trial whose
    /// expiration date has passed, or no licence at all, gives None.
    /// </summary>
    public static class LicenseInfo
    {
        const string SuiteKey = @"SOFTWARE\Seagull Scientific";
        const int TrialFlag = 1;
        const int TrialFeaturesFlag = 2;
        const int GracePeriodFlag = 4;
        static readonly int[] EnterpriseEditions = { 6, 7, 8, 10, 12, 13 };

        public static BtEdition Read(out bool validTrial, out bool trialFeatures)
        {
            byte[] info = ReadInfo();
            validTrial = false;
            trialFeatures = false;
            if (info == null || info.Length < 24)
                return BtEdition.None;

            int flags = BitConverter.ToInt32(info, 8);
            int edition = BitConverter.ToUInt16(info, 12);
            bool expired = new LicenseBase().GetTrialDaysRemaining() <= 0;
            if ((flags & (TrialFlag | GracePeriodFlag)) != 0)
            {
                if (expired)
                    return BtEdition.None;
                validTrial = true;
            }
            trialFeatures = (flags & TrialFeaturesFlag) != 0 && !expired;
            return Array.IndexOf(EnterpriseEditions, edition) >= 0 ? BtEdition.EnterpriseAutomation : BtEdition.None;
        }

        static byte[] ReadInfo()
        {
            using (RegistryKey suite = Registry.LocalMachine.OpenSubKey(SuiteKey))
            {
                if (suite == null)
                    return null;
                foreach (string product in suite.GetSubKeyNames())
                {
                    using (RegistryKey licensing = suite.OpenSubKey(product + @"\Licensing"))
                    {
                        byte[] info = licensing == null ? null : licensing.GetValue("Info") as byte[];
                        if (info != null)
                            return info;
                    }
                }
            }
            return null;
        }
    }
}

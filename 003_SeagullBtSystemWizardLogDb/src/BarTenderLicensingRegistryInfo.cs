using System;
using Microsoft.Win32;

namespace Seagull.BtSystem.Wizard.LogDb
{
    /// <summary>
    /// The licence of the installed label software, from the "Info" value of its HKLM Licensing key:
    /// version at bytes 4-7, trial flags at 8, edition at 12, expiration FILETIME at 16 (-1 in a
    /// half when there is none). Without that value every check answers false.
    /// </summary>
    internal static class BarTenderLicensingRegistryInfo
    {
        private const string cnsSuiteKey = @"SOFTWARE\Seagull Scientific";
        private const int cnTrialFlags = 1 | 4;      // trial, grace period
        private const int cnProfessional = 4;
        private const int cnProfessionalPrintOnly = 5;
        private const int cnEnterprisePrintServer = 13;

        private static byte[] s_info;
        private static bool s_bRead;

        /// <summary>
        /// Reads the licence again.
        /// </summary>
        public static void Refresh()
        {
            s_info = null;
            using (RegistryKey suite = Registry.LocalMachine.OpenSubKey(cnsSuiteKey))
            {
                foreach (string product in suite == null ? new string[0] : suite.GetSubKeyNames())
                {
                    using (RegistryKey licensing = suite.OpenSubKey(product + @"\Licensing"))
                    {
                        byte[] info = licensing == null ? null : licensing.GetValue("Info") as byte[];
                        if (s_info == null && info != null && info.Length >= 24)
                            s_info = info;
                    }
                }
            }
            s_bRead = true;
        }

        private static byte[] Info
        {
            get
            {
                if (!s_bRead)
                    Refresh();
                return s_info;
            }
        }

        public static int GetMajorVersion()
        {
            return Info == null ? 0 : Info[4];
        }

        public static int GetMinorVersion()
        {
            return Info == null ? 0 : Info[5];
        }

        public static int GetBuildNumber()
        {
            return Info == null ? 0 : BitConverter.ToUInt16(Info, 6);
        }

        public static bool HasExpirationDate()
        {
            return Info != null && BitConverter.ToInt32(Info, 16) != -1 && BitConverter.ToInt32(Info, 20) != -1;
        }

        /// <summary>
        /// A trial (or grace period) licence whose expiration date has passed.
        /// </summary>
        public static bool IsExpiredTrial()
        {
            if (Info == null || (BitConverter.ToUInt32(Info, 8) & cnTrialFlags) == 0 || !HasExpirationDate())
                return false;
            long fileTime = ((long)BitConverter.ToInt32(Info, 20) << 32) + BitConverter.ToUInt32(Info, 16);
            return DateTime.FromFileTimeUtc(fileTime) <= DateTime.UtcNow;
        }

        public static bool IsPro()
        {
            int edition = Info == null ? -1 : BitConverter.ToUInt16(Info, 12);
            return edition == cnProfessional || edition == cnProfessionalPrintOnly;
        }

        public static bool IsEnterprisePrintServer()
        {
            return Info != null && BitConverter.ToUInt16(Info, 12) == cnEnterprisePrintServer;
        }
    }
}

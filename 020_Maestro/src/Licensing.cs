/*
 * Determines the product edition once, from the machine registry, and answers edition and feature
 * queries from that result. The static constructor reads the version, build and a binary license
 * record. GetPrinterMaestroEdition decodes the record into a structure, maps its edition code onto
 * MaestroEdition and applies the trial checks, after which the constructor sets the display
 * strings. IsFeatureLicensed consults the stored edition, and IsLicenseUpgraded compares it with
 * the edition saved in user settings. With no licensing key present, the edition is Basic and the
 * version and build are empty strings.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using Microsoft.Win32;

namespace Maestro
{
	public static class Licensing
	{
        /// <summary>
        /// Edition codes as stored in the nEdition field of the license record; a code with no case
        /// in GetPrinterMaestroEdition, such as EndEdition, falls back to Basic.
        /// </summary>
        private enum BarTenderEdition
        {
            UltraLite = 0,
            Basic = 1,
            Standard = 2,
            StandardPrintOnly = 3,
            Professional = 4,
            ProfessionalPrintOnly = 5,
            Enterprise = 6,
            EnterprisePrintOnly = 7,
            EnterpriseCommandPrintOnly = 8,
            EnterpriseNoLicenseServer = 9,
            EnterpriseRFID = 10,
            BasicPlus = 11,
            EnterpriseRFIDPrintOnly = 12,
            EnterprisePrintServer = 13,
            EndEdition = 14
        }

        /// <summary>
        /// Bits of nFlags; only Trial and GracePeriod make IsTrialVersion return true, and
        /// TrialFeatures alone does not.
        /// </summary>
        private enum BarTenderTrialFlags
        {
            Trial = 1,
            TrialFeatures = 2,
            GracePeriod = 4
        }

        /// <summary>
        /// Mirrors the start of the binary Info value and is filled by RawDeserialize using the
        /// default sequential layout: 4 + 1 + 1 + 2 + 4 + 2 + 2 bytes plus an 8-byte FILETIME, 24
        /// bytes in all, so a shorter Info value is treated as absent.
        /// </summary>
        private struct BarTenderLicenseInfo
        {
            public UInt32 nCrc32;
            public Byte nMajorVersion;
            public Byte nMinorVersion;
            public UInt16 nBuildNumber;

            public UInt32 nFlags;

            public UInt16 nEdition;
            public UInt16 nLanguageTier;
            public System.Runtime.InteropServices.ComTypes.FILETIME expirationDate;
        }

		/// <summary>
		/// Assigned only in the static constructor; replaced by an empty string when the registry
		/// value is missing or not a string.
		/// </summary>
		private static readonly string suiteVersion;
		private static readonly string suiteBuild;

		private static string edition;
		private static string fullProductName;
		/// <summary>
		/// Set to true only when a trial record is found whose expiration date is unset or not
		/// after the current time.
		/// </summary>
		private static bool expiredTrial;
		/// <summary>
		/// Holds Trial only briefly, because the constructor converts it to EnterprisePrintServer
		/// after setting the trial display strings.
		/// </summary>
		private static MaestroEdition maestroEdition;

        public enum MaestroEdition
        {
            Basic,
            Professional,
            Enterprise,
            EnterprisePrintServer,
            Trial
        }

        public enum MaestroFeature
        {
            PrinterManagement,
            NetworkPrinterView,
            EventSetup,
            Inventory,
            SystemDatabase,
            Alerts,
            BtInventoryUsageTracking,
            LocalPort,
            MaestroMonitorPcPrintClient,
            PrinterJobEvents,
            PrinterLevelAccounting,
            RecentJobs,
            Spooler,
        }

        /// <summary>
        /// Runs once before any member is first used, so the registry is read a single time per
        /// process and later license changes are not seen. expiredTrial is reset before decoding
        /// because GetPrinterMaestroEdition may set it, and the edition is decided before the
        /// display strings that depend on it.
        /// </summary>
        static Licensing()
		{
			byte[] licenseInfo = null;
			
            using (RegistryKey barTenderLicensingKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Seagull Scientific\\BarTender\\Licensing"))
            {
                if (barTenderLicensingKey != null)
                {
                    suiteVersion = barTenderLicensingKey.GetValue("Version") as string;
                    suiteBuild = barTenderLicensingKey.GetValue("Build") as string;
                    // The as casts leave null when a value is missing or has another registry
                    // type, so for example an Info value stored as a string is ignored.
                    licenseInfo = barTenderLicensingKey.GetValue("Info") as byte[];
                }
            }

            expiredTrial = false;
            if (licenseInfo != null)
            {
                maestroEdition = GetPrinterMaestroEdition(licenseInfo);
            }
            else
            {
                maestroEdition = MaestroEdition.Basic;
            }
            if (suiteVersion == null)
                suiteVersion = "";
            if (suiteBuild == null)
                suiteBuild = "";

            // Each value GetPrinterMaestroEdition can return has a case here, so edition and
            // fullProductName are always assigned.
            switch (maestroEdition)
            {
                case MaestroEdition.Basic:
                    {
                        edition = "Basic";
                        fullProductName = Identity.Product.Name + " " + "Basic";
                        break;
                    }
                case MaestroEdition.Professional:
                    {
                        edition = "Professional";
                        fullProductName = Identity.Product.Name + " " + "Professional";
                        break;
                    }
                case MaestroEdition.Enterprise:
                    {
                        edition = "Enterprise";
                        fullProductName = Identity.Product.Name + " " + "Enterprise";
                        break;
                    }
                case MaestroEdition.EnterprisePrintServer:
                    {
                        edition = "Enterprise Print Server";
                        fullProductName = Identity.Product.Name + " " + "Enterprise Print Server";
                        break;
                    }
                // An active trial is displayed as a trial but stored as EnterprisePrintServer, so
                // IsFeatureLicensed grants the features of that edition.
                case MaestroEdition.Trial:
                    {
                        edition = "Enterprise Print Server, Trial";
                        fullProductName = Identity.Product.Name + " " + "Enterprise Print Server, Trial";
                        maestroEdition = MaestroEdition.EnterprisePrintServer;
                        break;
                    }
            }
        }

        public static string Edition
		{
			get { return edition; }
		}

		public static string SuiteVersion
		{
			get { return suiteVersion; }
		}

		public static string SuiteBuild
		{
			get { return suiteBuild; }
		}

        public static string FullProductName
        {
            get { return fullProductName; }
        }

        public static bool ExpiredTrial
        {
            get { return expiredTrial; }
        }

        /// <summary>
        /// Copies Marshal.SizeOf(anyType) bytes of rawData, starting at position, into unmanaged
        /// memory and marshals them into a boxed structure. Returns null when the array is shorter
        /// than the structure.
        /// </summary>
        private static object RawDeserialize(byte[] rawData, int position, Type anyType)
        {
            int rawsize = Marshal.SizeOf(anyType);
            if (rawsize > rawData.Length)
            {
                return null;
            }
            IntPtr buffer = Marshal.AllocHGlobal(rawsize);
            Marshal.Copy(rawData, position, buffer, rawsize);
            object retobj = Marshal.PtrToStructure(buffer, anyType);
            Marshal.FreeHGlobal(buffer);
            return retobj;
        }

        /// <summary>
        /// Starts from Basic, so an undecodable record or an unknown edition code yields Basic.
        /// Professional codes and EnterpriseNoLicenseServer map to Professional, and only
        /// EnterprisePrintServer maps to EnterprisePrintServer. The trial check runs after this
        /// mapping and overrides it: an active trial gives Trial, while an expired trial gives
        /// Basic and sets expiredTrial.
        /// </summary>
        private static MaestroEdition GetPrinterMaestroEdition(byte[] licenseInfo)
        {
            MaestroEdition localMaestroEdition = MaestroEdition.Basic;
            object bLI = RawDeserialize(licenseInfo, 0, typeof(BarTenderLicenseInfo));
            if ( bLI != null)
            {
                BarTenderLicenseInfo btLicenseInfo = (BarTenderLicenseInfo) bLI;
                switch ((BarTenderEdition) btLicenseInfo.nEdition)
                {
                    case BarTenderEdition.Enterprise:
                    case BarTenderEdition.EnterpriseCommandPrintOnly:
                    case BarTenderEdition.EnterpriseRFID:
                    case BarTenderEdition.EnterpriseRFIDPrintOnly:
                    case BarTenderEdition.EnterprisePrintOnly:
                        {
                            localMaestroEdition = MaestroEdition.Enterprise;
                            break;
                        }
                    case BarTenderEdition.Professional:
                    case BarTenderEdition.ProfessionalPrintOnly:
                    case BarTenderEdition.EnterpriseNoLicenseServer:
                        {
                            localMaestroEdition = MaestroEdition.Professional;
                            break;
                        }
                    case BarTenderEdition.EnterprisePrintServer:
                        {
                            localMaestroEdition = MaestroEdition.EnterprisePrintServer;
                            break;
                        }
                    case BarTenderEdition.Basic:
                    case BarTenderEdition.BasicPlus:
                    case BarTenderEdition.Standard:
                    case BarTenderEdition.StandardPrintOnly:
                    case BarTenderEdition.UltraLite:
                    {
                        localMaestroEdition = MaestroEdition.Basic;
                        break;
                    }
                }

                if (IsTrialVersion(btLicenseInfo))
                {
                    if (IsExpiredTrialVersion(btLicenseInfo))
                    {
                        localMaestroEdition = MaestroEdition.Basic;
                        expiredTrial = true;
                    }
                    else
                        localMaestroEdition = MaestroEdition.Trial;
                }
            }
            return localMaestroEdition;
        }

        /// <summary>
        /// Each bit is tested on its own, so nFlags 6 (TrialFeatures plus GracePeriod) counts as a
        /// trial while nFlags 2 does not.
        /// </summary>
        private static bool IsTrialVersion(BarTenderLicenseInfo btLicenseInfo)
        {
            bool trialLicense = false;
            BarTenderTrialFlags nFlags = (BarTenderTrialFlags)btLicenseInfo.nFlags;
            if ((nFlags & BarTenderTrialFlags.Trial) == BarTenderTrialFlags.Trial ||
                (nFlags & BarTenderTrialFlags.GracePeriod) == BarTenderTrialFlags.GracePeriod)
                trialLicense = true;
            return trialLicense;
        }

        /// <summary>
        /// A trial counts as expired unless it carries a usable expiration date later than the
        /// current UTC time; if either half of the FILETIME is -1, the date is treated as unset and
        /// the trial is expired.
        /// </summary>
        private static bool IsExpiredTrialVersion(BarTenderLicenseInfo btLicenseInfo)
        {
            bool trialExpired = false;
            if (IsTrialVersion(btLicenseInfo))
            {
                trialExpired = true;
                if (btLicenseInfo.expirationDate.dwHighDateTime != -1 &&
                    btLicenseInfo.expirationDate.dwLowDateTime != -1)
                {
                    // The low half is widened through UInt32, so a negative int such as
                    // -2147483648 adds 2147483648 instead of subtracting it; the sum is the count
                    // of 100-nanosecond intervals since 1601 UTC that FromFileTimeUtc expects.
                    Int64 ftime = (((Int64)btLicenseInfo.expirationDate.dwHighDateTime) << 32) +
                                  (UInt32)btLicenseInfo.expirationDate.dwLowDateTime;
                    System.DateTime expireDate = System.DateTime.FromFileTimeUtc(ftime);
                    // Only a strictly later date clears the flag, so an expiration equal to the
                    // current instant still counts as expired.
                    if (expireDate.CompareTo(System.DateTime.UtcNow) > 0)
                        trialExpired = false;
                }
            }
            return trialExpired;
        }

        /// <summary>
        /// PrinterManagement is granted to Professional and above. NetworkPrinterView, EventSetup,
        /// Inventory and SystemDatabase need EnterprisePrintServer, which includes an active trial.
        /// Every other feature, and every feature for Basic, returns false.
        /// </summary>
        public static bool IsFeatureLicensed(MaestroFeature requestedFeature)
        {
            bool isFeatureLicensed = false;
            switch (requestedFeature)
            {
                case MaestroFeature.PrinterManagement:
                    {
                        if (maestroEdition == MaestroEdition.Enterprise ||
                            maestroEdition == MaestroEdition.EnterprisePrintServer ||
                            maestroEdition == MaestroEdition.Professional ||
                            maestroEdition == MaestroEdition.Trial)
                            isFeatureLicensed = true;
                        break;
                    }
                case MaestroFeature.NetworkPrinterView:
                case MaestroFeature.EventSetup:
                case MaestroFeature.Inventory:
                case MaestroFeature.SystemDatabase:
                    {
                        if (maestroEdition == MaestroEdition.EnterprisePrintServer ||
                            maestroEdition == MaestroEdition.Trial)
                            isFeatureLicensed = true;
                        break;
                    }
            }
            return isFeatureLicensed;
        }

        /// <summary>
        /// Reports whether the edition saved in user settings differs from the current one, then
        /// saves the current edition. A change is therefore reported only by the first call after
        /// it, and later calls return false. A missing or empty saved value, as on a first run,
        /// counts as not upgraded.
        /// </summary>
        public static bool IsLicenseUpgraded()
        {
            bool isUpgraded = false;
            string editionUserSetting = null;

            using (RegistryKey key = RegistryUtility.OpenKey("UserRoot:Settings"))
            {
                if (key != null)
                {
                    string prefKeyName = "Edition";
                    editionUserSetting = key.GetValue( prefKeyName) as string;
                }
            }
            if (editionUserSetting != null && editionUserSetting.Length > 0)
            {
                if (editionUserSetting != Edition)
                    isUpgraded = true;
            }

            // Written on every call, even when nothing changed; CreateKey opens the key when it
            // already exists.
            using (RegistryKey key = RegistryUtility.CreateKey("UserRoot:Settings"))
            {
                string prefKeyName = "Edition";
                key.SetValue(prefKeyName, Maestro.Licensing.Edition);
            }

            return isUpgraded;
        }

        /// <summary>
        /// Reads the LicenseTest.1 value, a comma-separated pair whose second item selects a test
        /// edition, and returns false when the key is missing or that item is 'default' or '0'. An
        /// empty value is treated as 'false,default'. A non-empty value with no comma gives a
        /// one-item array, so reading index 1 throws IndexOutOfRangeException.
        /// </summary>
        private static bool IsInTestMode()
        {
            string[] testLicense = new string[2];
            using (RegistryKey testKey = RegistryUtility.OpenKey("UserRoot:LicenseTesting\\{testLicense}"))
            {
                if (testKey != null)
                {
                    string prefKeyName = "LicenseTest.1";
                    string value = testKey.GetValue(prefKeyName) as string;
                    if (value != null && value != "")
                        testLicense = value.Split(',');
                    else
                    {
                        testLicense[0] = "false";
                        testLicense[1] = "default";
                    }
                }
                else
                    testLicense = null;
            }
            if (testLicense == null || testLicense[1] == "default" || testLicense[1] == "0")
                return false;

            return true;
        }

        /// <summary>
        /// Applies the test edition from the same LicenseTest.1 value: '1' to '4' select Basic,
        /// Professional, Enterprise and EnterprisePrintServer and rewrite the display strings,
        /// while any other item leaves the current edition unchanged. The key must exist, since a
        /// missing key leaves testLicense null and indexing it throws NullReferenceException.
        /// </summary>
        private static void GetTestLicense()
        {
            string[] testLicense = new string[2];
            using (RegistryKey testKey = RegistryUtility.OpenKey("UserRoot:LicenseTesting\\{testLicense}"))
            {
                if (testKey != null)
                {
                    string prefKeyName = "LicenseTest.1";
                    string value = testKey.GetValue(prefKeyName) as string;
                    if (value != null && value != "")
                        testLicense = value.Split(',');
                    else
                    {
                        testLicense[0] = "false";
                        testLicense[1] = "default";
                    }
                }
                else
                    testLicense = null;
            }
            switch (testLicense[1])
            {
                case "1":
                    {
                        maestroEdition = MaestroEdition.Basic;
                        edition = "Basic";
                        fullProductName = Identity.Product.Name + " Basic";
                        break;
                    }
                case "2":
                    {
                        maestroEdition = MaestroEdition.Professional;
                        edition = "Professional";
                        fullProductName = Identity.Product.Name + " Professional";
                        break;
                    }
                case "3":
                    {
                        maestroEdition = MaestroEdition.Enterprise;
                        edition = "Enterprise";
                        fullProductName = Identity.Product.Name + " Enterprise";
                        break;
                    }
                case "4":
                    {
                        maestroEdition = MaestroEdition.EnterprisePrintServer;
                        edition = "Enterprise Print Server";
                        fullProductName = Identity.Product.Name + " Enterprise Print Server";
                        break;
                    }
            }
        }
	}
}

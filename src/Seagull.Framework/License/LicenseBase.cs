using System;
using Microsoft.Win32;

namespace Seagull.Framework.License
{
	/// <summary>
	/// A product's licence state. A derived class sets it from the licence status it is given; the
	/// trial days come from the licence info the suite keeps in the registry.
	/// </summary>
	public class LicenseBase : IDisposable
	{
		private const string SuiteKey = @"SOFTWARE\Seagull Scientific";

		public bool IsValid { get; protected set; }
		public bool IsTrial { get; protected set; }
		public bool IsTrialExpired { get; protected set; }
		public LicenseConstants.Edition Edition { get; protected set; }
		public LicenseConstants.ActivationState ActivationState { get; protected set; }
		public int TrialDaysRemaining { get; protected set; }

		/// <summary>
		/// Whole days until the expiration date in the suite's licence info ("Licensing" key, value
		/// "Info": a FILETIME at byte 16, low half first; -1 in either half means no date). 0 when
		/// there is no licence info, no date, or the date has passed.
		/// </summary>
		public int GetTrialDaysRemaining()
		{
			byte[] info = ReadLicenseInfo();
			if (info == null || info.Length < 24)
				return 0;
			int low = BitConverter.ToInt32(info, 16);
			int high = BitConverter.ToInt32(info, 20);
			if (low == -1 || high == -1)
				return 0;
			DateTime expires = DateTime.FromFileTimeUtc(((long)high << 32) + (uint)low);
			return Math.Max(0, (int)Math.Ceiling((expires - DateTime.UtcNow).TotalDays));
		}

		private static byte[] ReadLicenseInfo()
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

		public virtual void Dispose()
		{
		}
	}
}

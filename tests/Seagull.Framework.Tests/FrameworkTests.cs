using System;
using System.Globalization;
using System.Threading;
using Microsoft.Win32;
using Seagull.Framework.About;
using Seagull.Framework.License;
using Seagull.Interop;
using Seagull.Library.Helpers;
using Seagull.Localization;
using Xunit;

namespace Seagull.Framework.Tests
{
	public class FrameworkTests
	{
		[Fact]
		public void SplashShowsWhileLoadingAndCloseGivesANewOne()
		{
			Splash splash = Splash.Instance;
			splash.Title = "Viewer";
			splash.SubTitle = "History";
			splash.CollectData();
			splash.Show();
			splash.LoadingProgressText = "Initializing network";
			Assert.True(splash.Visible);

			Splash.Instance.Close();
			Assert.True(splash.IsDisposed);
			Assert.NotSame(splash, Splash.Instance);
			Assert.False(Splash.Instance.Visible);
		}

		[Fact]
		public void WithoutLicenceInfoNoTrialDaysRemain()
		{
			Assert.Equal(0, new LicenseBase().GetTrialDaysRemaining());
		}

		[Fact]
		public void FileSizeIsShownInTheLargestWholeUnit()
		{
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			FileSizeFormatProvider provider = new FileSizeFormatProvider();
			Assert.Equal("1.5 KB", string.Format(provider, "{0:fs}", 1536L));
			Assert.Equal("512 bytes", string.Format(provider, "{0:fs}", 512L));
		}

		[Fact]
		public void DictionaryIsFoundByNameInTheResourceAssembly()
		{
			Assert.Equal("Version {0}", LocalizedObjectOperation.GetString("Seagull.Framework", "AboutStrings", "Version"));
		}

		[Fact]
		public void DComRegistrationIsRemovedAgain()
		{
			string appId = Guid.NewGuid().ToString("B");
			DCom.RegisterApplication("test.exe", "Test Service", appId, true);
			using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(@"AppID\" + appId))
				Assert.Equal("Test Service", key.GetValue("LocalService"));
			using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(@"AppID\test.exe"))
				Assert.Equal(appId, key.GetValue("AppID"));

			DCom.UnregisterApplication("test.exe", appId);
			Assert.Null(Registry.ClassesRoot.OpenSubKey(@"AppID\" + appId));
			Assert.Null(Registry.ClassesRoot.OpenSubKey(@"AppID\test.exe"));
		}
	}
}

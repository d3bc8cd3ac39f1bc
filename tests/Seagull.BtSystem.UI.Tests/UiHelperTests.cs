using System.Globalization;
using Microsoft.Win32;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.UI;
using Xunit;

namespace Seagull.BtSystem.UI.Tests
{
	public class UiHelperTests
	{
		// Runs body against the shared language key and puts the key back as it was.
		static void WithLanguageKey(System.Action body)
		{
			const string root = "Software\\Seagull Scientific";
			bool rootExisted;
			object old;
			using (RegistryKey k = Registry.LocalMachine.OpenSubKey(root)) rootExisted = k != null;
			using (RegistryKey k = Registry.LocalMachine.OpenSubKey(UiHelper.RegistryLanguagePath)) old = k?.GetValue("Language");
			try { body(); }
			finally
			{
				if (!rootExisted)
					Registry.LocalMachine.DeleteSubKeyTree(root, false);
				else using (RegistryKey k = Registry.LocalMachine.CreateSubKey(UiHelper.RegistryLanguagePath))
				{
					if (old == null) k.DeleteValue("Language", false); else k.SetValue("Language", old);
				}
			}
		}

		[Fact]
		public void LanguageWrittenToRegistryIsReadBack()
		{
			WithLanguageKey(() =>
			{
				UiHelper.WriteRegistryLanguagePath(new CultureInfo("de-DE"));
				Assert.Equal("de-DE", UiHelper.ReadRegistryLanguagePath().Name);
			});
		}

		[Fact]
		public void EmptyOrUnknownLanguageMeansWindowsSetting()
		{
			WithLanguageKey(() =>
			{
				UiHelper.WriteRegistryLanguagePath(CultureInfo.InvariantCulture);
				Assert.Null(UiHelper.ReadRegistryLanguagePath());
				using (RegistryKey k = Registry.LocalMachine.CreateSubKey(UiHelper.RegistryLanguagePath)) k.SetValue("Language", "no-such-language-xx");
				Assert.Null(UiHelper.ReadRegistryLanguagePath());
			});
		}

		[Fact]
		public void IdsTokensAreReplacedFromTheStringTable()
		{
			string text = UiHelper.ReplaceIDSString("Start %IDS_SYSTEM_DATABASE_WIZARD_NAME% (%IDS_NO_SUCH_NAME%)");
			Assert.Equal("Start " + BtStrings.IDS_SYSTEM_DATABASE_WIZARD_NAME + " (%IDS_NO_SUCH_NAME%)", text);
		}

		[Fact]
		public void MessageExceptionCarriesNumberTextAndParameters()
		{
			var ex = new SeagullMessageException(SeagullMessage.MsgNum.IDS_LOG_DB_EXISTS, new[] { "LogDb" });
			Assert.Equal(SeagullMessage.MsgNum.IDS_LOG_DB_EXISTS, ex.MsgNum);
			Assert.Contains("'LogDb'", ex.Message);
			Assert.Empty(new SeagullMessageException(SeagullMessage.MsgNum.LDB0045, null).Parameters);
		}

		[Fact]
		public void NumericUpDownExKeepsOutOfRangeTextForItsOwnerToReport()
		{
			using (var box = new NumericUpDownEx { Minimum = 1, Maximum = 10 })
			{
				box.Text = "50";
				Assert.Equal(1m, box.Value);
				Assert.Equal("50", box.Text);
			}
		}
	}
}

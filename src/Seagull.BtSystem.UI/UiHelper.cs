using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Diagnostics;
using Seagull.BtSystem.Server;

namespace Seagull.BtSystem.UI
{
	public delegate string DelegateRetString();
	public delegate void DelegateCulture(CultureInfo culture);

	/// <summary>
	/// Helpers shared by the programs: the application name, the UI language kept in the registry,
	/// string tokens, localized resources, help files and images.
	/// </summary>
	public static class UiHelper
	{
		private const string cnsLanguageValue = "Language";
		private static readonly Regex s_idsToken = new Regex(@"%(IDS_\w+)%");

		/// <summary>
		/// Asked for the application name; each program answers with its own name.
		/// </summary>
		public static event DelegateRetString OnQueryAppName;

		public static string AppName
		{
			get { return OnQueryAppName != null ? OnQueryAppName() : Application.ProductName; }
		}

		/// <summary>
		/// The HKLM key whose "Language" value holds the UI culture name shared by the programs;
		/// an empty value means the Windows setting.
		/// </summary>
		public static string RegistryLanguagePath
		{
			get { return "Software\\Seagull Scientific\\Common\\Preferences"; }
		}

		/// <summary>
		/// The stored UI culture, or null when none is stored or the stored name is unknown.
		/// </summary>
		public static CultureInfo ReadRegistryLanguagePath()
		{
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(RegistryLanguagePath))
			{
				string name = key == null ? null : key.GetValue(cnsLanguageValue) as string;
				if (string.IsNullOrEmpty(name))
					return null;
				try
				{
					return new CultureInfo(name);
				}
				catch (ArgumentException)
				{
					return null;
				}
			}
		}

		public static void WriteRegistryLanguagePath(CultureInfo culture)
		{
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(RegistryLanguagePath))
			{
				key.SetValue(cnsLanguageValue, culture.Name);
			}
		}

		/// <summary>
		/// Replaces each %IDS_name% token with that string of BtStrings; unknown tokens stay as they are.
		/// </summary>
		public static string ReplaceIDSString(string text)
		{
			if (string.IsNullOrEmpty(text))
				return text;
			return s_idsToken.Replace(text, m => BtStrings.ResourceManager.GetString(m.Groups[1].Value, BtStrings.Culture) ?? m.Value);
		}

		public static void ReplaceIDSString(this Control control)
		{
			control.Text = ReplaceIDSString(control.Text);
		}

		public static ComponentResourceManager GetResourceManager(Type type)
		{
			return new ComponentResourceManager(type);
		}

		/// <summary>
		/// Reapplies the resources of type in culture to control and its children: all their
		/// properties when applyLayout, else only their texts.
		/// </summary>
		public static void Localize(Control control, Type type, CultureInfo culture, bool applyLayout)
		{
			ComponentResourceManager resources = GetResourceManager(type);
			Localize(resources, control, "$this", culture, applyLayout);
		}

		private static void Localize(ComponentResourceManager resources, Control control, string name, CultureInfo culture, bool applyLayout)
		{
			if (applyLayout)
			{
				resources.ApplyResources(control, name, culture);
			}
			else
			{
				string text = resources.GetString(name + ".Text", culture);
				if (text != null)
					control.Text = text;
			}
			foreach (Control child in control.Controls)
			{
				if (!string.IsNullOrEmpty(child.Name))
					Localize(resources, child, child.Name, culture, applyLayout);
			}
		}

		/// <summary>
		/// The file beside the programs in the folder of culture (its full name, then its language),
		/// else the file itself. When mustExist and no such file exists, null.
		/// </summary>
		public static string GetLocalizedFilename(string fileName, CultureInfo culture, bool mustExist)
		{
			string baseDir = AppDomain.CurrentDomain.BaseDirectory;
			foreach (string dir in new[] { culture.Name, culture.TwoLetterISOLanguageName, "" })
			{
				string path = Path.Combine(Path.Combine(baseDir, dir), fileName);
				if (File.Exists(path))
					return path;
			}
			return mustExist ? null : Path.Combine(baseDir, fileName);
		}

		/// <summary>
		/// Opens topic of the help file; false when the file is missing or the viewer can't open it.
		/// </summary>
		public static bool ShowHelpFileWithTopic(Control parent, string helpFile, string topic)
		{
			if (string.IsNullOrEmpty(helpFile) || !File.Exists(helpFile))
				return false;
			try
			{
				Help.ShowHelp(parent, helpFile, HelpNavigator.Topic, topic);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// An error message of this program, from this computer.
		/// </summary>
		public static PmtMessage CreateError(string message, MsgNum number)
		{
			return new UiException(message, number).PmtMessage;
		}

		public static PmtMessage CreateError(Exception exception, MsgNum number)
		{
			return CreateError(exception.Message, number);
		}

		public static Image ConvertBytesToImage(byte[] bytes)
		{
			if (bytes == null || bytes.Length == 0)
				return null;
			return Image.FromStream(new MemoryStream(bytes));
		}

		/// <summary>
		/// The icon of a program installed beside this one, as a 16 or 32 pixel bitmap; null when
		/// the program is not there or has no icon.
		/// </summary>
		public static Bitmap GetApplicationBitmap(string exeName, bool large)
		{
			string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exeName);
			if (!File.Exists(path))
				return null;
			try
			{
				using (Icon icon = Icon.ExtractAssociatedIcon(path))
				using (Icon sized = new Icon(icon, large ? 32 : 16, large ? 32 : 16))
					return sized.ToBitmap();
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}

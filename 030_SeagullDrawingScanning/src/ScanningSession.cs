/*
 * The public entry point for scanning. Acquire loads the saved device and shows the setup dialog
 * when no device is saved or prompting is on. It then scans, and after an InvalidDeviceException
 * it offers setup once more and retries a single time. ScanResult carries the dialog outcome and
 * the temp file paths, which the caller removes with DeleteFiles. ScannerInfo describes one
 * device, and HelpUtility holds the help file path.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;
using Leadtools.Twain;
using Leadtools.Wia;
using Microsoft.Win32;
using Seagull.Drawing.Scanning.Properties;

namespace Seagull.Drawing.Scanning
{
	public class ScanningSession
	{
		/// <summary>
		/// One setup form is reused across calls, so its DeviceID stays set between them.
		/// </summary>
		private ScannerSetupForm _setupForm = new ScannerSetupForm();

		public ScanResult Acquire(IWin32Window parentWindow)
		{
			// Registry values are reloaded on each call.
			_setupForm.LoadSettings();

			bool forcedSetup = false;
			if (string.IsNullOrEmpty(_setupForm.DeviceID) || _setupForm.PromptForDevice)
			{
				DialogResult dialogResult = _setupForm.ShowDialog(parentWindow);
				if (dialogResult != DialogResult.OK)
					return new ScanResult(dialogResult);
				forcedSetup = true;
			}

			ScanningEngine scanningEngine = new ScanningEngine();
			try
			{
				return scanningEngine.Scan(parentWindow, _setupForm.DeviceID);
			}
			catch (InvalidDeviceException)
			{
			}
			catch (Exception)
			{
				// Any error other than an invalid device ends the call with Abort.
				return new ScanResult(DialogResult.Abort);
			}
			// An invalid device after the user already picked one in this call means Abort.
			// Otherwise setup is shown once, and a second failure also yields Abort.
			if (!forcedSetup)
			{
				DialogResult forcedDialogResult = _setupForm.ShowDialog(parentWindow);
				if (forcedDialogResult != DialogResult.OK)
					return new ScanResult(forcedDialogResult);
			}
			else
			{
				return new ScanResult(DialogResult.Abort);
			}

			try
			{
				return scanningEngine.Scan(parentWindow, _setupForm.DeviceID);
			}
			catch (Exception)
			{
				return new ScanResult(DialogResult.Abort);
			}
		}

		public DialogResult ScannerSetup(IWin32Window parentWindow)
		{
			return _setupForm.ShowDialog(parentWindow);
		}
	}

	public class ScanResult
	{
		private DialogResult _dialogResult;
		/// <summary>
		/// Paths of temporary page files, which the caller owns.
		/// </summary>
		private StringCollection _files = new StringCollection();

		public ScanResult()
		{
		}

		public ScanResult(DialogResult dialogResult)
		{
			_dialogResult = dialogResult;
		}

		public StringCollection Files
		{
			get { return _files; }
		}

		public DialogResult DialogResult
		{
			get { return _dialogResult; }
			set { _dialogResult = value; }
		}

		/// <summary>
		/// Each listed file is deleted and then the list is cleared; if a delete throws, the list
		/// is left as it was.
		/// </summary>
		public void DeleteFiles()
		{
			foreach (string fileName in _files)
			{
				File.Delete(fileName);
			}
			_files.Clear();
		}
	}

	internal class ScannerInfo
	{
		private string _name;
		private string _manufacturer;
		private string _deviceID;
		private ScannerType _type;
		private ScannerInterface _interface;

		internal enum ScannerInterface
		{
			TWAIN,
			WIA1,
			WIA2
		}

		internal enum ScannerType
		{
			Unknown,
			Scanner,
			DigitalCamera,
			VideoCamera
		}

		public string Name
		{
			get { return _name; }
			internal set { _name = value; }
		}

		public string Manufacturer
		{
			get { return _manufacturer; }
			internal set { _manufacturer = value; }
		}

		public string DeviceID
		{
			get { return _deviceID; }
			internal set { _deviceID = value; }
		}

		public ScannerType Type
		{
			get { return _type; }
			internal set { _type = value; }
		}

		public ScannerInterface Interface
		{
			get { return _interface; }
			internal set { _interface = value; }
		}

		public string UniqueID
		{
			// The interface name, a colon and the device ID; e.g. WIA1 with ID "d7" gives
			// "WIA1:d7", the form that Scan splits.
			get { return _interface.ToString() + ":" + _deviceID; }
		}
	}

	public static class HelpUtility
	{
		/// <summary>
		/// Empty until InitializeHelpPath is called, and ShowTopic does nothing while it is empty.
		/// </summary>
		private static string _helpPath = string.Empty;

		public static void ShowTopic(Control parent, string url)
		{
			if (!string.IsNullOrEmpty(_helpPath))
				Help.ShowHelp(parent, _helpPath, "Managed/" + url);
		}

		public static void InitializeHelpPath(string helpPath)
		{
			_helpPath = helpPath;
		}
	}
}

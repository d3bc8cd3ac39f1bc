/*
 * Finds TWAIN and WIA imaging devices through Leadtools sessions and acquires pages from a chosen
 * device into temporary files. Enumerate rebuilds the device list by running TWAIN, then WIA2,
 * then WIA1. The two WIA passes share _enumWiaVersion and _enumScannerInterface with the WIA event
 * handler. Scan splits a UniqueID of the form "INTERFACE:id", opens the matching session and
 * gathers the page files into _scanResult. It does this through event handlers for TWAIN and WIA1,
 * and through a search of the temp folder for WIA2. Because this state lives in fields, calls on
 * one engine must not overlap.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Leadtools.Twain;
using Leadtools.Wia;

namespace Seagull.Drawing.Scanning
{
	internal class ScanningEngine
	{
		/// <summary>
		/// Null until Enumerate runs, so Scanners must not be read before that.
		/// </summary>
		private List<ScannerInfo> _scanners;
		private WiaVersion _enumWiaVersion;
		private ScannerInfo.ScannerInterface _enumScannerInterface;

		private ScanResult _scanResult;

		public ScanningEngine()
		{
			// Leadtools support is unlocked before any session is created.
			Licensing.UnlockLeadtools();
		}

		public ReadOnlyCollection<ScannerInfo> Scanners
		{
			get { return _scanners.AsReadOnly(); }
		}

		public void Enumerate(IWin32Window parentWindow)
		{
			_scanners = new List<ScannerInfo>();

			EnumerateTWAIN(parentWindow);
			// WIA2 runs before WIA1 and the event handler skips known device IDs, so a device
			// reported by both keeps its WIA2 entry.
			EnumerateWIA2();
			EnumerateWIA1();
		}

		private void EnumerateTWAIN(IWin32Window parentWindow)
		{
			try
			{
				// Any failure in this method is swallowed, leaving the sources added so far in the
				// list.
				if (TwainSession.IsAvailable(parentWindow))
				{
					TwainSession twainSession = new TwainSession();
					twainSession.Startup(parentWindow, "Seagull Scientific, Inc.", "Seagull.Drawing.Scanning", "v1", "Seagull.Drawing.Scanning", TwainStartupFlags.None);
					try
					{
						TwainSourceInformation[] sources = twainSession.QuerySourceInformation();
						foreach (TwainSourceInformation source in sources)
						{
							// Sources with "WIA-" in their name are left out here; WIA devices
							// come from the WIA passes instead.
							if (!source.Name.Contains("WIA-"))
							{
								ScannerInfo scanner = new ScannerInfo();
								scanner.Name = source.Name;
								// The source name also serves as the ID, and Scan selects the
								// source by this name again.
								scanner.DeviceID = source.Name;
								scanner.Manufacturer = source.Manufacturer;
								scanner.Interface = ScannerInfo.ScannerInterface.TWAIN;
								scanner.Type = ScannerInfo.ScannerType.Scanner;
								_scanners.Add(scanner);
							}
						}
					}
					finally
					{
						twainSession.Shutdown();
					}
				}
			}
			catch (Exception)
			{
				// Eat the exception
			}
		}

		private void EnumerateWIA1()
		{
			_enumWiaVersion = WiaVersion.Version1;
			_enumScannerInterface = ScannerInfo.ScannerInterface.WIA1;
			EnumerateWIA();
		}

		private void EnumerateWIA2()
		{
			_enumWiaVersion = WiaVersion.Version2;
			_enumScannerInterface = ScannerInfo.ScannerInterface.WIA2;
			EnumerateWIA();
		}

		private void EnumerateWIA()
		{
			try
			{
				if (WiaSession.IsAvailable(_enumWiaVersion))
				{
					WiaSession wiaSession = new WiaSession();
					wiaSession.Startup(_enumWiaVersion);
					try
					{
						// EnumDevices raises this event once per device; the handler adds it under
						// the current pass's interface.
						wiaSession.EnumDevicesEvent += OnWiaEnumDevicesEvent;
						wiaSession.EnumDevices();

						// Each entry of this pass is selected in turn to read its real type, which
						// replaces the Unknown set by the handler.
						foreach (ScannerInfo scanner in _scanners)
						{
							if (scanner.Interface == _enumScannerInterface)
							{
								wiaSession.SelectDevice(scanner.DeviceID);
								switch (wiaSession.SelectedDeviceType)
								{
									case WiaDeviceType.Scanner:
										scanner.Type = ScannerInfo.ScannerType.Scanner;
										break;
									case WiaDeviceType.DigitalCamera:
										scanner.Type = ScannerInfo.ScannerType.DigitalCamera;
										break;
									case WiaDeviceType.StreamingVideo:
										scanner.Type = ScannerInfo.ScannerType.VideoCamera;
										break;
									// Other types count as Scanner, so Unknown remains only if a
									// SelectDevice call throws; that ends the whole pass and
									// leaves the remaining entries Unknown.
									default:
										scanner.Type = ScannerInfo.ScannerType.Scanner;
										break;
								}
							}
						}
					}
					finally
					{
						wiaSession.Shutdown();
					}
				}
			}
			catch (Exception)
			{
				// Eat the exception
			}
		}

		/// <summary>
		/// Device IDs are checked against all interfaces, so an ID already listed is not added
		/// again.
		/// </summary>
		private void OnWiaEnumDevicesEvent(object sender, WiaEnumDevicesEventArgs e)
		{
			foreach (ScannerInfo scanner in _scanners)
			{
				if (scanner.DeviceID == e.DeviceID)
					return;
			}

			ScannerInfo newScanner = new ScannerInfo();
			newScanner.Name = e.DeviceName;
			newScanner.DeviceID = e.DeviceID;
			newScanner.Interface = _enumScannerInterface;
			newScanner.Type = ScannerInfo.ScannerType.Unknown;
			_scanners.Add(newScanner);
		}

		/// <summary>
		/// E.g. "WIA2:abc" splits at the first ':' into "WIA2" and "abc"; with no ':' IndexOf gives
		/// -1 and Substring throws ArgumentOutOfRangeException.
		/// </summary>
		public ScanResult Scan(IWin32Window parentWindow, string deviceID)
		{
			_scanResult = new ScanResult();
			// Cancel remains the result if acquisition never assigns one.
			_scanResult.DialogResult = DialogResult.Cancel;

			int index = deviceID.IndexOf(':');
			string scannerInterface = deviceID.Substring(0, index);
			deviceID = deviceID.Substring(index + 1);
			switch (scannerInterface)
			{
				case "TWAIN":
					{
						TwainSession twainSession = new TwainSession();
						twainSession.Startup(parentWindow, "Seagull Scientific, Inc.", "Seagull.Drawing.Scanning", "v1", "Seagull.Drawing.Scanning", TwainStartupFlags.None);
						try
						{
							twainSession.SelectSource(deviceID);
							// A mismatch between the selected source name and the requested one
							// raises InvalidDeviceException, which ScanningSession treats as a
							// reason to offer setup again.
							if (twainSession.SelectedSourceName() != deviceID)
								throw new InvalidDeviceException();

							string tempFilename = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
							TwainProperties properties = twainSession.Properties;
							TwainDataTransferProperties dataTransferProperties = properties.DataTransfer;
							dataTransferProperties.FileName = tempFilename;
							// The transfer memory buffer is doubled from the session's current
							// size.
							dataTransferProperties.MemoryBufferSize = dataTransferProperties.MemoryBufferSize * 2;
							properties.DataTransfer = dataTransferProperties;
							twainSession.Properties = properties;

							twainSession.AcquirePage += OnTwainAcquirePage;
							// The driver's own UI is shown modally, and its outcome becomes the
							// result's DialogResult.
							_scanResult.DialogResult = twainSession.Acquire(TwainUserInterfaceFlags.Show | TwainUserInterfaceFlags.Modal);
						}
						finally
						{
							twainSession.Shutdown();
						}
					}
					break;
				case "WIA1":
				case "WIA2":
					{
						WiaSession wiaSession = new WiaSession();
						if (scannerInterface == "WIA1")
							wiaSession.Startup(WiaVersion.Version1);
						else
							wiaSession.Startup(WiaVersion.Version2);
						try
						{
							try
							{
								wiaSession.SelectDevice(deviceID);
							}
							catch (WiaException)
							{
								// A device that cannot be selected is reported as invalid, like
								// the TWAIN name mismatch.
								throw new InvalidDeviceException();
							}

							string tempFilename = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
							WiaAcquireFlags wiaAcquireFlags = WiaAcquireFlags.Show | WiaAcquireFlags.Modal | WiaAcquireFlags.SaveToFile;
							WiaAcquireOptions options = new WiaAcquireOptions();
							options.FileName = tempFilename;
							// SaveToOneFile is false, so each page is saved to a separate file.
							options.SaveToOneFile = false;
							options.Append = false;
							options.OverwriteExisting = false;
							wiaSession.AcquireOptions = options;

							if (scannerInterface == "WIA1")
								wiaSession.AcquireFileEvent += OnWiaAcquireFileEvent;
							_scanResult.DialogResult = wiaSession.AcquireToFile(parentWindow, null, wiaAcquireFlags);
							if (_scanResult.DialogResult == DialogResult.OK && scannerInterface == "WIA2")
							{
								// Ok, so WIA2 does not have anyway to get the saved files, so we have to look on disk for anything matching.
								DirectoryInfo directory = new DirectoryInfo(Path.GetTempPath());
								// The pattern is the random base name plus "*.*"; e.g.
								// "ab12cd34.xyz" gives "ab12cd34*.*" in the temp folder.
								FileInfo[] fileInfos = directory.GetFiles(Path.GetFileNameWithoutExtension(tempFilename) + "*.*");
								foreach (FileInfo fileInfo in fileInfos)
								{
									_scanResult.Files.Add(fileInfo.FullName);
								}
							}
						}
						finally
						{
							wiaSession.Shutdown();
						}
					}
					break;
				default:
					// An unknown interface prefix counts as an invalid device.
					throw new InvalidDeviceException();
			}
			return _scanResult;
		}

		private void OnWiaAcquireFileEvent(object sender, WiaAcquireFileEventArgs e)
		{
			// Every saved page file is added to the result.
			_scanResult.Files.Add(e.FileName);
		}

		/// <summary>
		/// Each page is turned into a GDI bitmap and then an Image, which is saved as a .bmp file
		/// with a new random name in the temp folder. The path is recorded in the result.
		/// </summary>
		private void OnTwainAcquirePage(object sender, TwainAcquirePageEventArgs e)
		{
			// Compute the new filename
			IntPtr hBitmap = e.Image.ToHBitmap();
			try
			{
				using (Image image = Image.FromHbitmap(hBitmap))
				{
					string filename = Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + ".bmp";
					string fullFilename = Path.Combine(Path.GetTempPath(), filename);
					image.Save(fullFilename);
					_scanResult.Files.Add(fullFilename);
				}
			}
			finally
			{
				// The GDI bitmap handle is freed even if saving fails.
				DeleteObject(hBitmap);
			}
		}

		[DllImport("gdi32.dll")]
		private static extern bool DeleteObject(IntPtr hObject);
	}
}

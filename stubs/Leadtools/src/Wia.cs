// Stands in for LEADTOOLS WIA (namespace Leadtools.Wia): one scanner is listed, and acquiring
// from it saves one blank page as a bitmap file.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace Leadtools.Wia
{
    public enum WiaVersion
    {
        Version1 = 1,
        Version2 = 2
    }

    public enum WiaDeviceType
    {
        Scanner,
        DigitalCamera,
        StreamingVideo
    }

    [Flags]
    public enum WiaAcquireFlags
    {
        Show = 1,
        Modal = 2,
        SaveToFile = 4
    }

    public enum WiaAcquiredPageFlags
    {
        LastPage = 1
    }

    public class WiaException : Exception
    {
        public WiaException(string message)
            : base(message)
        {
        }
    }

    public class WiaAcquireOptions
    {
        public string FileName { get; set; }

        public bool SaveToOneFile { get; set; }

        public bool Append { get; set; }

        public bool OverwriteExisting { get; set; }
    }

    public class WiaEnumDevicesEventArgs : EventArgs
    {
        internal WiaEnumDevicesEventArgs(string deviceId, string deviceName)
        {
            DeviceID = deviceId;
            DeviceName = deviceName;
        }

        public string DeviceID { get; private set; }

        public string DeviceName { get; private set; }
    }

    public class WiaAcquireFileEventArgs : EventArgs
    {
        internal WiaAcquireFileEventArgs(string fileName, WiaAcquiredPageFlags flags)
        {
            FileName = fileName;
            Flags = flags;
        }

        public string FileName { get; private set; }

        public WiaAcquiredPageFlags Flags { get; private set; }
    }

    public class WiaSession
    {
        internal const string DeviceId = "stand-in-scanner";
        internal const string DeviceName = "Stand-in scanner";

        private string _selectedDevice;

        public static bool IsAvailable(WiaVersion version)
        {
            return true;
        }

        public WiaAcquireOptions AcquireOptions { get; set; }

        public event EventHandler<WiaEnumDevicesEventArgs> EnumDevicesEvent;

        public event EventHandler<WiaAcquireFileEventArgs> AcquireFileEvent;

        public void Startup(WiaVersion version)
        {
        }

        public void Shutdown()
        {
        }

        public void EnumDevices()
        {
            if (EnumDevicesEvent != null)
                EnumDevicesEvent(this, new WiaEnumDevicesEventArgs(DeviceId, DeviceName));
        }

        public void SelectDevice(string deviceId)
        {
            if (deviceId != DeviceId)
                throw new WiaException("No such device: " + deviceId);
            _selectedDevice = deviceId;
        }

        public WiaDeviceType SelectedDeviceType
        {
            get { return WiaDeviceType.Scanner; }
        }

        /// <summary>
        /// Saves one blank letter-size page at 100 dpi as a bitmap named after the options' file
        /// name, with ".bmp" as its extension.
        /// </summary>
        public DialogResult AcquireToFile(IWin32Window owner, object item, WiaAcquireFlags flags)
        {
            if (_selectedDevice == null)
                throw new WiaException("No device is selected.");
            string fileName = Path.ChangeExtension(AcquireOptions.FileName, ".bmp");
            using (Bitmap page = new Bitmap(850, 1100))
            {
                using (Graphics graphics = Graphics.FromImage(page))
                    graphics.Clear(Color.White);
                page.Save(fileName, ImageFormat.Bmp);
            }

            if (AcquireFileEvent != null)
                AcquireFileEvent(this, new WiaAcquireFileEventArgs(fileName, WiaAcquiredPageFlags.LastPage));
            return DialogResult.OK;
        }
    }
}

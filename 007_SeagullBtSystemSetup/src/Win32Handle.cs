using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace Seagull.BtSystem.Setup
{
    /// <summary>
    /// Wraps a raw window handle as an IWin32Window dialog owner. The default uses the process main
    /// window, which can be zero.
    /// </summary>
    public class Win32Handle : IWin32Window
    {
        private IntPtr handle;

        public Win32Handle()
        {
            // Gets the main window handle of the current process.
            handle = Process.GetCurrentProcess().MainWindowHandle;
        }

        public Win32Handle(IntPtr windowhandle)
        {
            // Set the window handle.
            handle = windowhandle;
        }

        public IntPtr Handle
        {
            get { return handle; }
            set { handle = value; }
        }
    }
}

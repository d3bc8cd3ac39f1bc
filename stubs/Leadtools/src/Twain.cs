// Stands in for LEADTOOLS TWAIN (namespace Leadtools.Twain): no TWAIN source is present here, so
// the session reports itself unavailable and lists no sources.
using System;
using System.Windows.Forms;

namespace Leadtools.Twain
{
    public enum TwainStartupFlags
    {
        None
    }

    [Flags]
    public enum TwainUserInterfaceFlags
    {
        Show = 1,
        Modal = 2
    }

    public class TwainSourceInformation
    {
        public string Name { get; private set; }

        public string Manufacturer { get; private set; }
    }

    public class TwainDataTransferProperties
    {
        public string FileName { get; set; }

        public int MemoryBufferSize { get; set; }
    }

    public class TwainProperties
    {
        public TwainProperties()
        {
            DataTransfer = new TwainDataTransferProperties();
        }

        public TwainDataTransferProperties DataTransfer { get; set; }
    }

    public class TwainAcquirePageEventArgs : EventArgs
    {
        public RasterImage Image { get; private set; }
    }

    public class TwainSession
    {
        private string _selectedSource;

        public TwainSession()
        {
            Properties = new TwainProperties();
        }

        public static bool IsAvailable(IWin32Window owner)
        {
            return false;
        }

        public TwainProperties Properties { get; set; }

        public event EventHandler<TwainAcquirePageEventArgs> AcquirePage;

        public void Startup(IWin32Window owner, string manufacturer, string productFamily, string version, string application, TwainStartupFlags flags)
        {
        }

        public void Shutdown()
        {
        }

        public TwainSourceInformation[] QuerySourceInformation()
        {
            return new TwainSourceInformation[0];
        }

        public void SelectSource(string name)
        {
            _selectedSource = null;
        }

        public string SelectedSourceName()
        {
            return _selectedSource;
        }

        public DialogResult Acquire(TwainUserInterfaceFlags flags)
        {
            return DialogResult.Cancel;
        }
    }
}

using System;
using System.Diagnostics;
using System.Windows.Forms;

using Seagull.BtSystem.Client;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Wizard.LogDb.Common
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Wrapper class so the application can accept a value returned by the IWin32Window interface.
    /// </summary>
    internal class Win32Handle : System.Windows.Forms.IWin32Window
    {
        #region Private Fields

        /// <summary>
        /// Stores the Win 32 handle.
        /// </summary>
        private IntPtr m_handle;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// Gets or sets a handle to the window.
        /// </summary>
        /// <returns>
        ///   A handle to the window.
        /// </returns>
        public System.IntPtr Handle
        {
            // The handle may be replaced after construction, so one wrapper can be reused as an
            // owner for several dialogs.
            get
            {
                return m_handle;
            }
            set
            {
                m_handle = value;
            }
        } // Handle (property)

        #endregion Public Properties

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Win32Handle"/> class.
        /// </summary>
        public Win32Handle()
        {
            // Uses the main window of the current process; this can be IntPtr.Zero when the
            // process has no visible main window.
            this.m_handle = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;
        } // Win32Handle (constructor)

        /// <summary>
        /// Initializes a new instance of the <see cref="Win32Handle"/> class.
        /// </summary>
        /// <param name='windowhandle'>Window handle.</param>
        public Win32Handle(IntPtr windowhandle)
        {
            // Wraps a handle supplied by the caller, for use where an IWin32Window owner is
            // expected.
            this.m_handle = windowhandle;
        } // Win32Handle (constructor)

        #endregion Public Constructors
    }
} // Seagull.BtSystem.Wizard.LogDb.Common

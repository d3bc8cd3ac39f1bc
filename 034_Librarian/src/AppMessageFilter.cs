using System;
using System.Security.Permissions;
using System.Windows.Forms;

namespace Librarian
{
    internal class AppMessageFilter
    {

        /// <summary>
        /// Controls whether mouse events will be blocked during the progress. We have to do this, as TreeView events
        /// will call processes that rely on the main form being awake, which it won't be."
        /// </summary>
        /// <param name="enabled"></param>
        public static void Enable(bool enabled)
        {
            if (enabled)
                Application.AddMessageFilter(_mouseEventsFilter);
            else
                Application.RemoveMessageFilter(_mouseEventsFilter);
        }

        private static MouseEventsFilter _mouseEventsFilter = new MouseEventsFilter();

        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        internal class MouseEventsFilter : IMessageFilter
        {
            public bool PreFilterMessage(ref Message m)
            {
                // filter out the windows constants WM_MOUSEFIRST + WM_MOUSELAST
                // http://msdn.microsoft.com/en-us/library/ms632603(VS.85).aspx for
                // the full list of constants
                if ((m.Msg >= 0x0200) && (m.Msg <= 0x0206))
                {
                    return true;
                }

                return false;
            }
        }
    }

}

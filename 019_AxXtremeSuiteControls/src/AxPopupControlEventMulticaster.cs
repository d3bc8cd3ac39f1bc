/*
 * Receives the popup control's COM event callbacks and forwards each to the matching Raise method
 * on the stored parent, passing that parent as sender, so handlers see the control rather than
 * this forwarder.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AxXtremeSuiteControls
{
    [ClassInterface(ClassInterfaceType.None)]
    public class AxPopupControlEventMulticaster : XtremeSuiteControls._DPopupControlEvents
    {
        private AxPopupControl parent;

        public AxPopupControlEventMulticaster(AxPopupControl parent)
        {
            this.parent = parent;
        }

        public virtual void StateChanged()
        {
            EventArgs e = new EventArgs();
            parent.RaiseOnStateChanged((object)parent, e);
        }

        public virtual void ItemClick(XtremeSuiteControls.PopupControlItem item)
        {
            // Wraps the clicked item so handlers read it from the event object's item field.
            _DPopupControlEvents_ItemClickEvent e = new _DPopupControlEvents_ItemClickEvent(item);
            parent.RaiseOnItemClick((object)parent, e);
        }
    }
}

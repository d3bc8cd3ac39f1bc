/*
 * Holds the clicked popup item in a public field for ItemClick handlers; the constructor stores it
 * as given.
 */
using System.Windows.Forms;

namespace AxXtremeSuiteControls
{
    public class _DPopupControlEvents_ItemClickEvent
    {
        public XtremeSuiteControls.PopupControlItem item;

        public _DPopupControlEvents_ItemClickEvent(XtremeSuiteControls.PopupControlItem item)
        {
            this.item = item;
        }
    }
}

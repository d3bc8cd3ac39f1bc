// The wrapper of the popup control as far as its event sink (AxPopupControlEventMulticaster) names
// it: it raises the control's StateChanged and ItemClick events. This part holds no trace of the
// control's CLSID; the one given here is a new one.
using System;
using System.Windows.Forms;

namespace AxXtremeSuiteControls
{
    [AxHost.Clsid("{4f0a6c3e-7d2b-4b86-9c55-2e8a1d6b7f31}")]
    public class AxPopupControl : AxHost
    {
        public AxPopupControl() : base("4f0a6c3e-7d2b-4b86-9c55-2e8a1d6b7f31")
        {
        }

        public event EventHandler StateChanged;

        public event _DPopupControlEvents_ItemClickEventHandler ItemClick;

        internal void RaiseOnStateChanged(object sender, EventArgs e)
        {
            StateChanged?.Invoke(sender, e);
        }

        internal void RaiseOnItemClick(object sender, _DPopupControlEvents_ItemClickEvent e)
        {
            ItemClick?.Invoke(sender, e);
        }
    }
}

// The wrapper of the field chooser control, which the suite hosts in its column chooser windows and
// reaches through GetOcx.
namespace AxXtremeReportControl
{
    [System.Windows.Forms.AxHost.Clsid("{c61472fc-6f2e-4eca-964f-4fb15ac0d63d}")]
    public class AxFieldChooser : XtremeControls.StandInAxHost
    {
        public AxFieldChooser() : base("c61472fc-6f2e-4eca-964f-4fb15ac0d63d")
        {
        }
    }
}

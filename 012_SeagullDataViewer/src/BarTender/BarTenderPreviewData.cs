using System.Windows.Forms;

using Seagull.DataViewer.DataAccess;



namespace Seagull.DataViewer.BarTender
{
    /// <summary>
    /// PREVIEW: fields and delegates for display.
    /// </summary>
    internal delegate void PreviewReadyEventHandler(object sender, PreviewReadyEventArgs e);

    /// <summary>
    /// PREVIEW: for i/o use.
    /// </summary>
    internal delegate void DelegatePreviewReady(PreviewReadyEventArgs e);
}

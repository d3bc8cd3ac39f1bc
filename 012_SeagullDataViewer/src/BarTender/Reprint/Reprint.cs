using Seagull.DataViewer.DataAccess;



namespace Seagull.DataViewer.BarTender.Reprint
{
    /// <summary>
    /// REPRINT: delegates for Settings UI file I/O use.
    /// </summary>
    internal delegate void DelegateLabelObject(LabelObject labelObject);

    /// <summary>
    /// REPRINT: delegates for Reprint file I/O use.
    /// </summary>
    internal delegate void DelegateKey(int key);

    /// <summary>
    /// REPRINT: delegates for Reprint file I/O use.
    /// </summary>
    internal delegate void DelegateLabelDetails(LabelDetails label);

    /// <summary>
    /// REPRINT: delegates for Reprint file I/O use.
    /// </summary>
    internal delegate Seagull.DataViewer.DataAccess.PrintJob DelegatePrintJobRet();

    /// <summary>
    /// REPRINT: delegates for Reprint file I/O use.
    /// </summary>
    internal delegate Seagull.DataViewer.DataAccess.PrintJobSummary DelegatePrintJobSummaryRet();
}

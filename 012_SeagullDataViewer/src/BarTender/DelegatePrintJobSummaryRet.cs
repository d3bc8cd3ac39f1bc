using Seagull.DataViewer.DataAccess;



namespace Seagull.DataViewer.BarTender
{
    /// <summary>
    /// Diagnostic Summary (start print, end print, etc)
    /// </summary>
    internal delegate Seagull.DataViewer.DataAccess.PrintJobSummary DelegatePrintJobSummaryRet();
}

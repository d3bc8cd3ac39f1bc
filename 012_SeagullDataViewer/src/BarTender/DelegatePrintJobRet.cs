/*
 * Declares a parameterless delegate returning a PrintJob, and one taking an int.
 */
using Seagull.BtSystem.Support;
using Seagull.DataViewer.DataAccess;



namespace Seagull.DataViewer.BarTender
{
    internal delegate Seagull.DataViewer.DataAccess.PrintJob DelegatePrintJobRet();

    internal delegate void DelegateKey(int key);
}

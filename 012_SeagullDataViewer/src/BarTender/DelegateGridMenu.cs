using Seagull.DataViewer.DataAccess;



namespace Seagull.DataViewer.BarTender
{
    /// <summary>
    /// GRID: Menu
    /// </summary>
    public delegate void DelegateGridMenu(DevExpress.XtraGrid.Views.Grid.GridView sender, DevExpress.XtraGrid.Menu.GridViewMenu menu);
}

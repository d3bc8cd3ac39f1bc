// Completes the event side of the ReportControl interop: one handler delegate per event of
// _DReportControlEvents (the signatures the sink helper calls), and the two event interfaces the
// event providers name.
namespace XtremeReportControl
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void _DReportControlEvents_ColumnClickEventHandler([MarshalAs(UnmanagedType.Interface)] ReportColumn Column);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_RowRClickEventHandler([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_RowDblClickEventHandler([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_SelectionChangedEventHandler();
    [ComVisible(false)]
    public delegate void _DReportControlEvents_KeyDownEventHandler(ref short KeyCode, short Shift);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_KeyUpEventHandler(ref short KeyCode, short Shift);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_ItemCheckEventHandler([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_BeforeDrawRowEventHandler([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item, [MarshalAs(UnmanagedType.Interface)] ReportRecordItemMetrics Metrics);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_ColumnOrderChangedEventHandler();
    [ComVisible(false)]
    public delegate void _DReportControlEvents_ColumnOrderChangedExEventHandler([MarshalAs(UnmanagedType.Interface)] ReportColumn Column, XTPReportColumnOrderChangedReason Reason);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_SortOrderChangedEventHandler();
    [ComVisible(false)]
    public delegate void _DReportControlEvents_ValueChangedEventHandler([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportColumn Column, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_InplaceButtonDownEventHandler([MarshalAs(UnmanagedType.Interface)] ReportInplaceButton Button);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_MouseMoveEventHandler(short Button, short Shift, int x, int y);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_MouseDownEventHandler(short Button, short Shift, int x, int y);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_MouseUpEventHandler(short Button, short Shift, int x, int y);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_DrawItemEventHandler([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportColumn Column, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item, [ComAliasName("stdole.OLE_HANDLE")] int hDC, int left, int top, int right, int bottom, ref bool DoDefault);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_DrawItemVEventHandler([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportColumn Column, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item, [ComAliasName("stdole.OLE_HANDLE")] int hDC, int left, int top, int right, int bottom, [MarshalAs(UnmanagedType.Struct)] ref object DoDefault);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_MeasureRowEventHandler([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [ComAliasName("stdole.OLE_HANDLE")] int hDC, int Width, ref int Height);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_MeasureRowVEventHandler([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [ComAliasName("stdole.OLE_HANDLE")] int hDC, int Width, [MarshalAs(UnmanagedType.Struct)] ref object Height);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_RowExpandedEventHandler([MarshalAs(UnmanagedType.Interface)] ReportRow Row);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_RequestEditEventHandler([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportColumn Column, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item, [In, Out] ref bool Cancel);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_RequestEditVEventHandler([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportColumn Column, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Cancel);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_BeforeCopyToTextEventHandler([MarshalAs(UnmanagedType.Interface)] ReportRecord Record, [MarshalAs(UnmanagedType.BStr)] ref string strText, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object CancelOperation);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_BeforePasteFromTextEventHandler([MarshalAs(UnmanagedType.Interface)] ReportRecord Record, [MarshalAs(UnmanagedType.BStr)] string strText, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object CancelOperation);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_BeforePasteEventHandler([MarshalAs(UnmanagedType.Interface)] ReportRecord Record, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object CancelOperation);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_ValueChangingEventHandler([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportColumn Column, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object NewValue, [In, Out] ref bool Cancel);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_ValueChangingVEventHandler([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportColumn Column, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object NewValue, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Cancel);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_PreviewKeyDownEventHandler([In, Out] ref short KeyCode, short Shift, [In, Out] ref bool Cancel);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_PreviewKeyDownVEventHandler([In, Out, MarshalAs(UnmanagedType.Struct)] ref object KeyCode, short Shift, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Cancel);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_BeginDragEventHandler([MarshalAs(UnmanagedType.Interface)] ReportRecords Records);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_DropRecordsEventHandler([MarshalAs(UnmanagedType.Interface)] ReportRecords Records);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_EditCanceledEventHandler([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportColumn Column, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_HyperlinkClickEventHandler([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item, int HyperlinkIndex);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_DrawPreviewItemEventHandler([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item, [ComAliasName("stdole.OLE_HANDLE")] int hDC, int left, int top, int right, int bottom, ref bool DoDefault);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_DrawPreviewItemVEventHandler([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item, [ComAliasName("stdole.OLE_HANDLE")] int hDC, int left, int top, int right, int bottom, [MarshalAs(UnmanagedType.Struct)] ref object DoDefault);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_ConstraintSelectingEventHandler([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportColumn Column, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item, [MarshalAs(UnmanagedType.Interface)] ReportRecordItemConstraint Constraint);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_OLEDragOverEventHandler([MarshalAs(UnmanagedType.Interface)] DataObject Data, ref int Effect, short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y, short state);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_OLEDragDropEventHandler([MarshalAs(UnmanagedType.Interface)] DataObject Data, ref int Effect, short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_GetToolTipInfoEventHandler([MarshalAs(UnmanagedType.Interface)] ReportToolTipInfo toolTipInfo);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_RecordsDroppedEventHandler([MarshalAs(UnmanagedType.Interface)] ReportRecord TargetRecord, [MarshalAs(UnmanagedType.Interface)] ReportRecords Records, bool Above);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_DropRecordsExEventHandler([MarshalAs(UnmanagedType.Interface)] ReportRecord TargetRecord, [MarshalAs(UnmanagedType.Interface)] ReportRecords Records, bool Above);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_FocusChangingEventHandler([MarshalAs(UnmanagedType.Interface)] ReportRow NewRow, [MarshalAs(UnmanagedType.Interface)] ReportColumn NewColumn, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem NewItem, [In, Out] ref bool Cancel);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_FocusChangingVEventHandler([MarshalAs(UnmanagedType.Interface)] ReportRow NewRow, [MarshalAs(UnmanagedType.Interface)] ReportColumn NewColumn, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem NewItem, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Cancel);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_DragDropCompletedEventHandler([MarshalAs(UnmanagedType.Interface)] ReportRecords Records, int dropEffect);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_BeginEditEventHandler([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportColumn Column, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_InplaceEditChangingEventHandler([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportColumn Column, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string NewValue, [In, Out] ref bool Cancel);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_InplaceEditChangingVEventHandler([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportColumn Column, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object NewValue, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Cancel);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_MeasurePreviewItemEventHandler([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [ComAliasName("stdole.OLE_HANDLE")] int hDC, int Width, ref int Height);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_MeasurePreviewItemVEventHandler([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [ComAliasName("stdole.OLE_HANDLE")] int hDC, int Width, [MarshalAs(UnmanagedType.Struct)] ref object Height);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_DragOverRecordsEventHandler([MarshalAs(UnmanagedType.Interface)] ReportRecord TargetRecord, [MarshalAs(UnmanagedType.Interface)] ReportRecords Records, bool Above, int x, int y, int state);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_ColumnWidthChangedEventHandler([MarshalAs(UnmanagedType.Interface)] ReportColumn Column, int PrevWidth, int NewWidth);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_GroupOrderChangedEventHandler();
    [ComVisible(false)]
    public delegate void _DReportControlEvents_GroupOrderChangedExEventHandler([MarshalAs(UnmanagedType.Interface)] ReportColumn Column, XTPReportColumnOrderChangedReason Reason);
    [ComVisible(false)]
    public delegate void _DReportControlEvents_ItemButtonClickEventHandler([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item, [MarshalAs(UnmanagedType.Interface)] ReportItemControl Button);

    /// <summary>
    /// Event interface of the control class. It declares no events: nothing in the suite subscribes
    /// through it; the Ax wrappers take the events from their own sink.
    /// </summary>
    [ComVisible(false), TypeLibType(16), ComEventInterface(typeof(_DReportControlEvents), typeof(_DReportControlEvents_EventProvider))]
    public interface _DReportControlEvents_Event
    {
    }

    [ComVisible(false), TypeLibType(16), ComEventInterface(typeof(_DFieldChooserEvents), typeof(_DFieldChooserEvents_EventProvider))]
    public interface _DFieldChooserEvents_Event
    {
    }
}

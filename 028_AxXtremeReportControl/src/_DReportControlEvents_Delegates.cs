// Handler delegates of the wrapper's events that carry arguments.
namespace AxXtremeReportControl
{

    public delegate void _DReportControlEvents_ColumnClickEventHandler(object sender, _DReportControlEvents_ColumnClickEvent e);
    public delegate void _DReportControlEvents_RowRClickEventHandler(object sender, _DReportControlEvents_RowRClickEvent e);
    public delegate void _DReportControlEvents_RowDblClickEventHandler(object sender, _DReportControlEvents_RowDblClickEvent e);
    public delegate void _DReportControlEvents_KeyDownEventHandler(object sender, _DReportControlEvents_KeyDownEvent e);
    public delegate void _DReportControlEvents_KeyUpEventHandler(object sender, _DReportControlEvents_KeyUpEvent e);
    public delegate void _DReportControlEvents_ItemCheckEventHandler(object sender, _DReportControlEvents_ItemCheckEvent e);
    public delegate void _DReportControlEvents_BeforeDrawRowEventHandler(object sender, _DReportControlEvents_BeforeDrawRowEvent e);
    public delegate void _DReportControlEvents_ColumnOrderChangedExEventHandler(object sender, _DReportControlEvents_ColumnOrderChangedExEvent e);
    public delegate void _DReportControlEvents_ValueChangedEventHandler(object sender, _DReportControlEvents_ValueChangedEvent e);
    public delegate void _DReportControlEvents_InplaceButtonDownEventHandler(object sender, _DReportControlEvents_InplaceButtonDownEvent e);
    public delegate void _DReportControlEvents_MouseMoveEventHandler(object sender, _DReportControlEvents_MouseMoveEvent e);
    public delegate void _DReportControlEvents_MouseDownEventHandler(object sender, _DReportControlEvents_MouseDownEvent e);
    public delegate void _DReportControlEvents_MouseUpEventHandler(object sender, _DReportControlEvents_MouseUpEvent e);
    public delegate void _DReportControlEvents_DrawItemEventHandler(object sender, _DReportControlEvents_DrawItemEvent e);
    public delegate void _DReportControlEvents_DrawItemVEventHandler(object sender, _DReportControlEvents_DrawItemVEvent e);
    public delegate void _DReportControlEvents_MeasureRowEventHandler(object sender, _DReportControlEvents_MeasureRowEvent e);
    public delegate void _DReportControlEvents_MeasureRowVEventHandler(object sender, _DReportControlEvents_MeasureRowVEvent e);
    public delegate void _DReportControlEvents_RowExpandedEventHandler(object sender, _DReportControlEvents_RowExpandedEvent e);
    public delegate void _DReportControlEvents_RequestEditEventHandler(object sender, _DReportControlEvents_RequestEditEvent e);
    public delegate void _DReportControlEvents_RequestEditVEventHandler(object sender, _DReportControlEvents_RequestEditVEvent e);
    public delegate void _DReportControlEvents_BeforeCopyToTextEventHandler(object sender, _DReportControlEvents_BeforeCopyToTextEvent e);
    public delegate void _DReportControlEvents_BeforePasteFromTextEventHandler(object sender, _DReportControlEvents_BeforePasteFromTextEvent e);
    public delegate void _DReportControlEvents_BeforePasteEventHandler(object sender, _DReportControlEvents_BeforePasteEvent e);
    public delegate void _DReportControlEvents_ValueChangingEventHandler(object sender, _DReportControlEvents_ValueChangingEvent e);
    public delegate void _DReportControlEvents_ValueChangingVEventHandler(object sender, _DReportControlEvents_ValueChangingVEvent e);
    public delegate void _DReportControlEvents_PreviewKeyDownEventHandler(object sender, _DReportControlEvents_PreviewKeyDownEvent e);
    public delegate void _DReportControlEvents_PreviewKeyDownVEventHandler(object sender, _DReportControlEvents_PreviewKeyDownVEvent e);
    public delegate void _DReportControlEvents_BeginDragEventHandler(object sender, _DReportControlEvents_BeginDragEvent e);
    public delegate void _DReportControlEvents_DropRecordsEventHandler(object sender, _DReportControlEvents_DropRecordsEvent e);
    public delegate void _DReportControlEvents_EditCanceledEventHandler(object sender, _DReportControlEvents_EditCanceledEvent e);
    public delegate void _DReportControlEvents_HyperlinkClickEventHandler(object sender, _DReportControlEvents_HyperlinkClickEvent e);
    public delegate void _DReportControlEvents_DrawPreviewItemEventHandler(object sender, _DReportControlEvents_DrawPreviewItemEvent e);
    public delegate void _DReportControlEvents_DrawPreviewItemVEventHandler(object sender, _DReportControlEvents_DrawPreviewItemVEvent e);
    public delegate void _DReportControlEvents_ConstraintSelectingEventHandler(object sender, _DReportControlEvents_ConstraintSelectingEvent e);
    public delegate void _DReportControlEvents_OLEDragOverEventHandler(object sender, _DReportControlEvents_OLEDragOverEvent e);
    public delegate void _DReportControlEvents_OLEDragDropEventHandler(object sender, _DReportControlEvents_OLEDragDropEvent e);
    public delegate void _DReportControlEvents_GetToolTipInfoEventHandler(object sender, _DReportControlEvents_GetToolTipInfoEvent e);
    public delegate void _DReportControlEvents_RecordsDroppedEventHandler(object sender, _DReportControlEvents_RecordsDroppedEvent e);
    public delegate void _DReportControlEvents_DropRecordsExEventHandler(object sender, _DReportControlEvents_DropRecordsExEvent e);
    public delegate void _DReportControlEvents_FocusChangingEventHandler(object sender, _DReportControlEvents_FocusChangingEvent e);
    public delegate void _DReportControlEvents_FocusChangingVEventHandler(object sender, _DReportControlEvents_FocusChangingVEvent e);
    public delegate void _DReportControlEvents_DragDropCompletedEventHandler(object sender, _DReportControlEvents_DragDropCompletedEvent e);
    public delegate void _DReportControlEvents_BeginEditEventHandler(object sender, _DReportControlEvents_BeginEditEvent e);
    public delegate void _DReportControlEvents_InplaceEditChangingEventHandler(object sender, _DReportControlEvents_InplaceEditChangingEvent e);
    public delegate void _DReportControlEvents_InplaceEditChangingVEventHandler(object sender, _DReportControlEvents_InplaceEditChangingVEvent e);
    public delegate void _DReportControlEvents_MeasurePreviewItemEventHandler(object sender, _DReportControlEvents_MeasurePreviewItemEvent e);
    public delegate void _DReportControlEvents_MeasurePreviewItemVEventHandler(object sender, _DReportControlEvents_MeasurePreviewItemVEvent e);
    public delegate void _DReportControlEvents_DragOverRecordsEventHandler(object sender, _DReportControlEvents_DragOverRecordsEvent e);
    public delegate void _DReportControlEvents_ColumnWidthChangedEventHandler(object sender, _DReportControlEvents_ColumnWidthChangedEvent e);
    public delegate void _DReportControlEvents_GroupOrderChangedExEventHandler(object sender, _DReportControlEvents_GroupOrderChangedExEvent e);
    public delegate void _DReportControlEvents_ItemButtonClickEventHandler(object sender, _DReportControlEvents_ItemButtonClickEvent e);
}

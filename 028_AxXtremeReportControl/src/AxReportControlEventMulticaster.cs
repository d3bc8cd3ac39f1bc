// The wrapper's side of the control's events: the sink that the connection point calls, which
// raises each event on the AxReportControl with the wrapper as sender and hands back the values of
// by-reference arguments that the handlers changed.
using System.Runtime.InteropServices;

namespace AxXtremeReportControl
{
    using XtremeReportControl;

    [ClassInterface(ClassInterfaceType.None)]
    public class AxReportControlEventMulticaster : _DReportControlEvents
    {
        private AxReportControl parent;

        public AxReportControlEventMulticaster(AxReportControl parent)
        {
            this.parent = parent;
        }

        public virtual void ColumnClick(ReportColumn Column)
        {
            _DReportControlEvents_ColumnClickEvent e = new _DReportControlEvents_ColumnClickEvent(Column);
            parent.RaiseOnColumnClick(parent, e);
        }

        public virtual void RowRClick(ReportRow Row, ReportRecordItem Item)
        {
            _DReportControlEvents_RowRClickEvent e = new _DReportControlEvents_RowRClickEvent(Row, Item);
            parent.RaiseOnRowRClick(parent, e);
        }

        public virtual void RowDblClick(ReportRow Row, ReportRecordItem Item)
        {
            _DReportControlEvents_RowDblClickEvent e = new _DReportControlEvents_RowDblClickEvent(Row, Item);
            parent.RaiseOnRowDblClick(parent, e);
        }

        public virtual void SelectionChanged()
        {
            parent.RaiseOnSelectionChanged(parent, new System.EventArgs());
        }

        public virtual void KeyDown(ref short KeyCode, short Shift)
        {
            _DReportControlEvents_KeyDownEvent e = new _DReportControlEvents_KeyDownEvent(KeyCode, Shift);
            parent.RaiseOnKeyDownEvent(parent, e);
            KeyCode = e.keyCode;
        }

        public virtual void KeyUp(ref short KeyCode, short Shift)
        {
            _DReportControlEvents_KeyUpEvent e = new _DReportControlEvents_KeyUpEvent(KeyCode, Shift);
            parent.RaiseOnKeyUpEvent(parent, e);
            KeyCode = e.keyCode;
        }

        public virtual void ItemCheck(ReportRow Row, ReportRecordItem Item)
        {
            _DReportControlEvents_ItemCheckEvent e = new _DReportControlEvents_ItemCheckEvent(Row, Item);
            parent.RaiseOnItemCheck(parent, e);
        }

        public virtual void BeforeDrawRow(ReportRow Row, ReportRecordItem Item, ReportRecordItemMetrics Metrics)
        {
            _DReportControlEvents_BeforeDrawRowEvent e = new _DReportControlEvents_BeforeDrawRowEvent(Row, Item, Metrics);
            parent.RaiseOnBeforeDrawRow(parent, e);
        }

        public virtual void ColumnOrderChanged()
        {
            parent.RaiseOnColumnOrderChanged(parent, new System.EventArgs());
        }

        public virtual void ColumnOrderChangedEx(ReportColumn Column, XTPReportColumnOrderChangedReason Reason)
        {
            _DReportControlEvents_ColumnOrderChangedExEvent e = new _DReportControlEvents_ColumnOrderChangedExEvent(Column, Reason);
            parent.RaiseOnColumnOrderChangedEx(parent, e);
        }

        public virtual void SortOrderChanged()
        {
            parent.RaiseOnSortOrderChanged(parent, new System.EventArgs());
        }

        public virtual void ValueChanged(ReportRow Row, ReportColumn Column, ReportRecordItem Item)
        {
            _DReportControlEvents_ValueChangedEvent e = new _DReportControlEvents_ValueChangedEvent(Row, Column, Item);
            parent.RaiseOnValueChanged(parent, e);
        }

        public virtual void InplaceButtonDown(ReportInplaceButton Button)
        {
            _DReportControlEvents_InplaceButtonDownEvent e = new _DReportControlEvents_InplaceButtonDownEvent(Button);
            parent.RaiseOnInplaceButtonDown(parent, e);
        }

        public virtual void MouseMove(short Button, short Shift, int x, int y)
        {
            _DReportControlEvents_MouseMoveEvent e = new _DReportControlEvents_MouseMoveEvent(Button, Shift, x, y);
            parent.RaiseOnMouseMoveEvent(parent, e);
        }

        public virtual void MouseDown(short Button, short Shift, int x, int y)
        {
            _DReportControlEvents_MouseDownEvent e = new _DReportControlEvents_MouseDownEvent(Button, Shift, x, y);
            parent.RaiseOnMouseDownEvent(parent, e);
        }

        public virtual void MouseUp(short Button, short Shift, int x, int y)
        {
            _DReportControlEvents_MouseUpEvent e = new _DReportControlEvents_MouseUpEvent(Button, Shift, x, y);
            parent.RaiseOnMouseUpEvent(parent, e);
        }

        public virtual void DrawItem(ReportRow Row, ReportColumn Column, ReportRecordItem Item, int hDC, int left, int top, int right, int bottom, ref bool DoDefault)
        {
            _DReportControlEvents_DrawItemEvent e = new _DReportControlEvents_DrawItemEvent(Row, Column, Item, hDC, left, top, right, bottom, DoDefault);
            parent.RaiseOnDrawItem(parent, e);
            DoDefault = e.doDefault;
        }

        public virtual void DrawItemV(ReportRow Row, ReportColumn Column, ReportRecordItem Item, int hDC, int left, int top, int right, int bottom, ref object DoDefault)
        {
            _DReportControlEvents_DrawItemVEvent e = new _DReportControlEvents_DrawItemVEvent(Row, Column, Item, hDC, left, top, right, bottom, DoDefault);
            parent.RaiseOnDrawItemV(parent, e);
            DoDefault = e.doDefault;
        }

        public virtual void MeasureRow(ReportRow Row, int hDC, int Width, ref int Height)
        {
            _DReportControlEvents_MeasureRowEvent e = new _DReportControlEvents_MeasureRowEvent(Row, hDC, Width, Height);
            parent.RaiseOnMeasureRow(parent, e);
            Height = e.height;
        }

        public virtual void MeasureRowV(ReportRow Row, int hDC, int Width, ref object Height)
        {
            _DReportControlEvents_MeasureRowVEvent e = new _DReportControlEvents_MeasureRowVEvent(Row, hDC, Width, Height);
            parent.RaiseOnMeasureRowV(parent, e);
            Height = e.height;
        }

        public virtual void RowExpanded(ReportRow Row)
        {
            _DReportControlEvents_RowExpandedEvent e = new _DReportControlEvents_RowExpandedEvent(Row);
            parent.RaiseOnRowExpanded(parent, e);
        }

        public virtual void RequestEdit(ReportRow Row, ReportColumn Column, ReportRecordItem Item, ref bool Cancel)
        {
            _DReportControlEvents_RequestEditEvent e = new _DReportControlEvents_RequestEditEvent(Row, Column, Item, Cancel);
            parent.RaiseOnRequestEdit(parent, e);
            Cancel = e.cancel;
        }

        public virtual void RequestEditV(ReportRow Row, ReportColumn Column, ReportRecordItem Item, ref object Cancel)
        {
            _DReportControlEvents_RequestEditVEvent e = new _DReportControlEvents_RequestEditVEvent(Row, Column, Item, Cancel);
            parent.RaiseOnRequestEditV(parent, e);
            Cancel = e.cancel;
        }

        public virtual void BeforeCopyToText(ReportRecord Record, ref string strText, ref object CancelOperation)
        {
            _DReportControlEvents_BeforeCopyToTextEvent e = new _DReportControlEvents_BeforeCopyToTextEvent(Record, strText, CancelOperation);
            parent.RaiseOnBeforeCopyToText(parent, e);
            strText = e.strText;
            CancelOperation = e.cancelOperation;
        }

        public virtual void BeforePasteFromText(ReportRecord Record, string strText, ref object CancelOperation)
        {
            _DReportControlEvents_BeforePasteFromTextEvent e = new _DReportControlEvents_BeforePasteFromTextEvent(Record, strText, CancelOperation);
            parent.RaiseOnBeforePasteFromText(parent, e);
            CancelOperation = e.cancelOperation;
        }

        public virtual void BeforePaste(ReportRecord Record, ref object CancelOperation)
        {
            _DReportControlEvents_BeforePasteEvent e = new _DReportControlEvents_BeforePasteEvent(Record, CancelOperation);
            parent.RaiseOnBeforePaste(parent, e);
            CancelOperation = e.cancelOperation;
        }

        public virtual void ValueChanging(ReportRow Row, ReportColumn Column, ReportRecordItem Item, ref object NewValue, ref bool Cancel)
        {
            _DReportControlEvents_ValueChangingEvent e = new _DReportControlEvents_ValueChangingEvent(Row, Column, Item, NewValue, Cancel);
            parent.RaiseOnValueChanging(parent, e);
            NewValue = e.newValue;
            Cancel = e.cancel;
        }

        public virtual void ValueChangingV(ReportRow Row, ReportColumn Column, ReportRecordItem Item, ref object NewValue, ref object Cancel)
        {
            _DReportControlEvents_ValueChangingVEvent e = new _DReportControlEvents_ValueChangingVEvent(Row, Column, Item, NewValue, Cancel);
            parent.RaiseOnValueChangingV(parent, e);
            NewValue = e.newValue;
            Cancel = e.cancel;
        }

        public virtual void PreviewKeyDown(ref short KeyCode, short Shift, ref bool Cancel)
        {
            _DReportControlEvents_PreviewKeyDownEvent e = new _DReportControlEvents_PreviewKeyDownEvent(KeyCode, Shift, Cancel);
            parent.RaiseOnPreviewKeyDownEvent(parent, e);
            KeyCode = e.keyCode;
            Cancel = e.cancel;
        }

        public virtual void PreviewKeyDownV(ref object KeyCode, short Shift, ref object Cancel)
        {
            _DReportControlEvents_PreviewKeyDownVEvent e = new _DReportControlEvents_PreviewKeyDownVEvent(KeyCode, Shift, Cancel);
            parent.RaiseOnPreviewKeyDownV(parent, e);
            KeyCode = e.keyCode;
            Cancel = e.cancel;
        }

        public virtual void BeginDrag(ReportRecords Records)
        {
            _DReportControlEvents_BeginDragEvent e = new _DReportControlEvents_BeginDragEvent(Records);
            parent.RaiseOnBeginDrag(parent, e);
        }

        public virtual void DropRecords(ReportRecords Records)
        {
            _DReportControlEvents_DropRecordsEvent e = new _DReportControlEvents_DropRecordsEvent(Records);
            parent.RaiseOnDropRecords(parent, e);
        }

        public virtual void EditCanceled(ReportRow Row, ReportColumn Column, ReportRecordItem Item)
        {
            _DReportControlEvents_EditCanceledEvent e = new _DReportControlEvents_EditCanceledEvent(Row, Column, Item);
            parent.RaiseOnEditCanceled(parent, e);
        }

        public virtual void HyperlinkClick(ReportRow Row, ReportRecordItem Item, int HyperlinkIndex)
        {
            _DReportControlEvents_HyperlinkClickEvent e = new _DReportControlEvents_HyperlinkClickEvent(Row, Item, HyperlinkIndex);
            parent.RaiseOnHyperlinkClick(parent, e);
        }

        public virtual void DrawPreviewItem(ReportRow Row, ReportRecordItem Item, int hDC, int left, int top, int right, int bottom, ref bool DoDefault)
        {
            _DReportControlEvents_DrawPreviewItemEvent e = new _DReportControlEvents_DrawPreviewItemEvent(Row, Item, hDC, left, top, right, bottom, DoDefault);
            parent.RaiseOnDrawPreviewItem(parent, e);
            DoDefault = e.doDefault;
        }

        public virtual void DrawPreviewItemV(ReportRow Row, ReportRecordItem Item, int hDC, int left, int top, int right, int bottom, ref object DoDefault)
        {
            _DReportControlEvents_DrawPreviewItemVEvent e = new _DReportControlEvents_DrawPreviewItemVEvent(Row, Item, hDC, left, top, right, bottom, DoDefault);
            parent.RaiseOnDrawPreviewItemV(parent, e);
            DoDefault = e.doDefault;
        }

        public virtual void ConstraintSelecting(ReportRow Row, ReportColumn Column, ReportRecordItem Item, ReportRecordItemConstraint Constraint)
        {
            _DReportControlEvents_ConstraintSelectingEvent e = new _DReportControlEvents_ConstraintSelectingEvent(Row, Column, Item, Constraint);
            parent.RaiseOnConstraintSelecting(parent, e);
        }

        public virtual void OLEDragOver(DataObject Data, ref int Effect, short Button, short Shift, int x, int y, short state)
        {
            _DReportControlEvents_OLEDragOverEvent e = new _DReportControlEvents_OLEDragOverEvent(Data, Effect, Button, Shift, x, y, state);
            parent.RaiseOnOLEDragOver(parent, e);
            Effect = e.effect;
        }

        public virtual void OLEDragDrop(DataObject Data, ref int Effect, short Button, short Shift, int x, int y)
        {
            _DReportControlEvents_OLEDragDropEvent e = new _DReportControlEvents_OLEDragDropEvent(Data, Effect, Button, Shift, x, y);
            parent.RaiseOnOLEDragDrop(parent, e);
            Effect = e.effect;
        }

        public virtual void GetToolTipInfo(ReportToolTipInfo toolTipInfo)
        {
            _DReportControlEvents_GetToolTipInfoEvent e = new _DReportControlEvents_GetToolTipInfoEvent(toolTipInfo);
            parent.RaiseOnGetToolTipInfo(parent, e);
        }

        public virtual void RecordsDropped(ReportRecord TargetRecord, ReportRecords Records, bool Above)
        {
            _DReportControlEvents_RecordsDroppedEvent e = new _DReportControlEvents_RecordsDroppedEvent(TargetRecord, Records, Above);
            parent.RaiseOnRecordsDropped(parent, e);
        }

        public virtual void DropRecordsEx(ReportRecord TargetRecord, ReportRecords Records, bool Above)
        {
            _DReportControlEvents_DropRecordsExEvent e = new _DReportControlEvents_DropRecordsExEvent(TargetRecord, Records, Above);
            parent.RaiseOnDropRecordsEx(parent, e);
        }

        public virtual void FocusChanging(ReportRow NewRow, ReportColumn NewColumn, ReportRecordItem NewItem, ref bool Cancel)
        {
            _DReportControlEvents_FocusChangingEvent e = new _DReportControlEvents_FocusChangingEvent(NewRow, NewColumn, NewItem, Cancel);
            parent.RaiseOnFocusChanging(parent, e);
            Cancel = e.cancel;
        }

        public virtual void FocusChangingV(ReportRow NewRow, ReportColumn NewColumn, ReportRecordItem NewItem, ref object Cancel)
        {
            _DReportControlEvents_FocusChangingVEvent e = new _DReportControlEvents_FocusChangingVEvent(NewRow, NewColumn, NewItem, Cancel);
            parent.RaiseOnFocusChangingV(parent, e);
            Cancel = e.cancel;
        }

        public virtual void DragDropCompleted(ReportRecords Records, int dropEffect)
        {
            _DReportControlEvents_DragDropCompletedEvent e = new _DReportControlEvents_DragDropCompletedEvent(Records, dropEffect);
            parent.RaiseOnDragDropCompleted(parent, e);
        }

        public virtual void BeginEdit(ReportRow Row, ReportColumn Column, ReportRecordItem Item)
        {
            _DReportControlEvents_BeginEditEvent e = new _DReportControlEvents_BeginEditEvent(Row, Column, Item);
            parent.RaiseOnBeginEdit(parent, e);
        }

        public virtual void InplaceEditChanging(ReportRow Row, ReportColumn Column, ReportRecordItem Item, ref string NewValue, ref bool Cancel)
        {
            _DReportControlEvents_InplaceEditChangingEvent e = new _DReportControlEvents_InplaceEditChangingEvent(Row, Column, Item, NewValue, Cancel);
            parent.RaiseOnInplaceEditChanging(parent, e);
            NewValue = e.newValue;
            Cancel = e.cancel;
        }

        public virtual void InplaceEditChangingV(ReportRow Row, ReportColumn Column, ReportRecordItem Item, ref object NewValue, ref object Cancel)
        {
            _DReportControlEvents_InplaceEditChangingVEvent e = new _DReportControlEvents_InplaceEditChangingVEvent(Row, Column, Item, NewValue, Cancel);
            parent.RaiseOnInplaceEditChangingV(parent, e);
            NewValue = e.newValue;
            Cancel = e.cancel;
        }

        public virtual void MeasurePreviewItem(ReportRow Row, int hDC, int Width, ref int Height)
        {
            _DReportControlEvents_MeasurePreviewItemEvent e = new _DReportControlEvents_MeasurePreviewItemEvent(Row, hDC, Width, Height);
            parent.RaiseOnMeasurePreviewItem(parent, e);
            Height = e.height;
        }

        public virtual void MeasurePreviewItemV(ReportRow Row, int hDC, int Width, ref object Height)
        {
            _DReportControlEvents_MeasurePreviewItemVEvent e = new _DReportControlEvents_MeasurePreviewItemVEvent(Row, hDC, Width, Height);
            parent.RaiseOnMeasurePreviewItemV(parent, e);
            Height = e.height;
        }

        public virtual void DragOverRecords(ReportRecord TargetRecord, ReportRecords Records, bool Above, int x, int y, int state)
        {
            _DReportControlEvents_DragOverRecordsEvent e = new _DReportControlEvents_DragOverRecordsEvent(TargetRecord, Records, Above, x, y, state);
            parent.RaiseOnDragOverRecords(parent, e);
        }

        public virtual void ColumnWidthChanged(ReportColumn Column, int PrevWidth, int NewWidth)
        {
            _DReportControlEvents_ColumnWidthChangedEvent e = new _DReportControlEvents_ColumnWidthChangedEvent(Column, PrevWidth, NewWidth);
            parent.RaiseOnColumnWidthChanged(parent, e);
        }

        public virtual void GroupOrderChanged()
        {
            parent.RaiseOnGroupOrderChanged(parent, new System.EventArgs());
        }

        public virtual void GroupOrderChangedEx(ReportColumn Column, XTPReportColumnOrderChangedReason Reason)
        {
            _DReportControlEvents_GroupOrderChangedExEvent e = new _DReportControlEvents_GroupOrderChangedExEvent(Column, Reason);
            parent.RaiseOnGroupOrderChangedEx(parent, e);
        }

        public virtual void ItemButtonClick(ReportRow Row, ReportRecordItem Item, ReportItemControl Button)
        {
            _DReportControlEvents_ItemButtonClickEvent e = new _DReportControlEvents_ItemButtonClickEvent(Row, Item, Button);
            parent.RaiseOnItemButtonClick(parent, e);
        }
    }
}

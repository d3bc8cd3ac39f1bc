// Event data of the wrapper's events: one public field per argument of the control's event.
namespace AxXtremeReportControl
{
    using XtremeReportControl;

    public class _DReportControlEvents_ColumnClickEvent
    {
        public ReportColumn column;

        public _DReportControlEvents_ColumnClickEvent(ReportColumn column)
        {
            this.column = column;
        }
    }

    public class _DReportControlEvents_RowRClickEvent
    {
        public ReportRow row;
        public ReportRecordItem item;

        public _DReportControlEvents_RowRClickEvent(ReportRow row, ReportRecordItem item)
        {
            this.row = row;
            this.item = item;
        }
    }

    public class _DReportControlEvents_RowDblClickEvent
    {
        public ReportRow row;
        public ReportRecordItem item;

        public _DReportControlEvents_RowDblClickEvent(ReportRow row, ReportRecordItem item)
        {
            this.row = row;
            this.item = item;
        }
    }

    public class _DReportControlEvents_KeyDownEvent
    {
        public short keyCode;
        public short shift;

        public _DReportControlEvents_KeyDownEvent(short keyCode, short shift)
        {
            this.keyCode = keyCode;
            this.shift = shift;
        }
    }

    public class _DReportControlEvents_KeyUpEvent
    {
        public short keyCode;
        public short shift;

        public _DReportControlEvents_KeyUpEvent(short keyCode, short shift)
        {
            this.keyCode = keyCode;
            this.shift = shift;
        }
    }

    public class _DReportControlEvents_ItemCheckEvent
    {
        public ReportRow row;
        public ReportRecordItem item;

        public _DReportControlEvents_ItemCheckEvent(ReportRow row, ReportRecordItem item)
        {
            this.row = row;
            this.item = item;
        }
    }

    public class _DReportControlEvents_BeforeDrawRowEvent
    {
        public ReportRow row;
        public ReportRecordItem item;
        public ReportRecordItemMetrics metrics;

        public _DReportControlEvents_BeforeDrawRowEvent(ReportRow row, ReportRecordItem item, ReportRecordItemMetrics metrics)
        {
            this.row = row;
            this.item = item;
            this.metrics = metrics;
        }
    }

    public class _DReportControlEvents_ColumnOrderChangedExEvent
    {
        public ReportColumn column;
        public XTPReportColumnOrderChangedReason reason;

        public _DReportControlEvents_ColumnOrderChangedExEvent(ReportColumn column, XTPReportColumnOrderChangedReason reason)
        {
            this.column = column;
            this.reason = reason;
        }
    }

    public class _DReportControlEvents_ValueChangedEvent
    {
        public ReportRow row;
        public ReportColumn column;
        public ReportRecordItem item;

        public _DReportControlEvents_ValueChangedEvent(ReportRow row, ReportColumn column, ReportRecordItem item)
        {
            this.row = row;
            this.column = column;
            this.item = item;
        }
    }

    public class _DReportControlEvents_InplaceButtonDownEvent
    {
        public ReportInplaceButton button;

        public _DReportControlEvents_InplaceButtonDownEvent(ReportInplaceButton button)
        {
            this.button = button;
        }
    }

    public class _DReportControlEvents_MouseMoveEvent
    {
        public short button;
        public short shift;
        public int x;
        public int y;

        public _DReportControlEvents_MouseMoveEvent(short button, short shift, int x, int y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }

    public class _DReportControlEvents_MouseDownEvent
    {
        public short button;
        public short shift;
        public int x;
        public int y;

        public _DReportControlEvents_MouseDownEvent(short button, short shift, int x, int y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }

    public class _DReportControlEvents_MouseUpEvent
    {
        public short button;
        public short shift;
        public int x;
        public int y;

        public _DReportControlEvents_MouseUpEvent(short button, short shift, int x, int y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }

    public class _DReportControlEvents_DrawItemEvent
    {
        public ReportRow row;
        public ReportColumn column;
        public ReportRecordItem item;
        public int hDC;
        public int left;
        public int top;
        public int right;
        public int bottom;
        public bool doDefault;

        public _DReportControlEvents_DrawItemEvent(ReportRow row, ReportColumn column, ReportRecordItem item, int hDC, int left, int top, int right, int bottom, bool doDefault)
        {
            this.row = row;
            this.column = column;
            this.item = item;
            this.hDC = hDC;
            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
            this.doDefault = doDefault;
        }
    }

    public class _DReportControlEvents_DrawItemVEvent
    {
        public ReportRow row;
        public ReportColumn column;
        public ReportRecordItem item;
        public int hDC;
        public int left;
        public int top;
        public int right;
        public int bottom;
        public object doDefault;

        public _DReportControlEvents_DrawItemVEvent(ReportRow row, ReportColumn column, ReportRecordItem item, int hDC, int left, int top, int right, int bottom, object doDefault)
        {
            this.row = row;
            this.column = column;
            this.item = item;
            this.hDC = hDC;
            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
            this.doDefault = doDefault;
        }
    }

    public class _DReportControlEvents_MeasureRowEvent
    {
        public ReportRow row;
        public int hDC;
        public int width;
        public int height;

        public _DReportControlEvents_MeasureRowEvent(ReportRow row, int hDC, int width, int height)
        {
            this.row = row;
            this.hDC = hDC;
            this.width = width;
            this.height = height;
        }
    }

    public class _DReportControlEvents_MeasureRowVEvent
    {
        public ReportRow row;
        public int hDC;
        public int width;
        public object height;

        public _DReportControlEvents_MeasureRowVEvent(ReportRow row, int hDC, int width, object height)
        {
            this.row = row;
            this.hDC = hDC;
            this.width = width;
            this.height = height;
        }
    }

    public class _DReportControlEvents_RowExpandedEvent
    {
        public ReportRow row;

        public _DReportControlEvents_RowExpandedEvent(ReportRow row)
        {
            this.row = row;
        }
    }

    public class _DReportControlEvents_RequestEditEvent
    {
        public ReportRow row;
        public ReportColumn column;
        public ReportRecordItem item;
        public bool cancel;

        public _DReportControlEvents_RequestEditEvent(ReportRow row, ReportColumn column, ReportRecordItem item, bool cancel)
        {
            this.row = row;
            this.column = column;
            this.item = item;
            this.cancel = cancel;
        }
    }

    public class _DReportControlEvents_RequestEditVEvent
    {
        public ReportRow row;
        public ReportColumn column;
        public ReportRecordItem item;
        public object cancel;

        public _DReportControlEvents_RequestEditVEvent(ReportRow row, ReportColumn column, ReportRecordItem item, object cancel)
        {
            this.row = row;
            this.column = column;
            this.item = item;
            this.cancel = cancel;
        }
    }

    public class _DReportControlEvents_BeforeCopyToTextEvent
    {
        public ReportRecord record;
        public string strText;
        public object cancelOperation;

        public _DReportControlEvents_BeforeCopyToTextEvent(ReportRecord record, string strText, object cancelOperation)
        {
            this.record = record;
            this.strText = strText;
            this.cancelOperation = cancelOperation;
        }
    }

    public class _DReportControlEvents_BeforePasteFromTextEvent
    {
        public ReportRecord record;
        public string strText;
        public object cancelOperation;

        public _DReportControlEvents_BeforePasteFromTextEvent(ReportRecord record, string strText, object cancelOperation)
        {
            this.record = record;
            this.strText = strText;
            this.cancelOperation = cancelOperation;
        }
    }

    public class _DReportControlEvents_BeforePasteEvent
    {
        public ReportRecord record;
        public object cancelOperation;

        public _DReportControlEvents_BeforePasteEvent(ReportRecord record, object cancelOperation)
        {
            this.record = record;
            this.cancelOperation = cancelOperation;
        }
    }

    public class _DReportControlEvents_ValueChangingEvent
    {
        public ReportRow row;
        public ReportColumn column;
        public ReportRecordItem item;
        public object newValue;
        public bool cancel;

        public _DReportControlEvents_ValueChangingEvent(ReportRow row, ReportColumn column, ReportRecordItem item, object newValue, bool cancel)
        {
            this.row = row;
            this.column = column;
            this.item = item;
            this.newValue = newValue;
            this.cancel = cancel;
        }
    }

    public class _DReportControlEvents_ValueChangingVEvent
    {
        public ReportRow row;
        public ReportColumn column;
        public ReportRecordItem item;
        public object newValue;
        public object cancel;

        public _DReportControlEvents_ValueChangingVEvent(ReportRow row, ReportColumn column, ReportRecordItem item, object newValue, object cancel)
        {
            this.row = row;
            this.column = column;
            this.item = item;
            this.newValue = newValue;
            this.cancel = cancel;
        }
    }

    public class _DReportControlEvents_PreviewKeyDownEvent
    {
        public short keyCode;
        public short shift;
        public bool cancel;

        public _DReportControlEvents_PreviewKeyDownEvent(short keyCode, short shift, bool cancel)
        {
            this.keyCode = keyCode;
            this.shift = shift;
            this.cancel = cancel;
        }
    }

    public class _DReportControlEvents_PreviewKeyDownVEvent
    {
        public object keyCode;
        public short shift;
        public object cancel;

        public _DReportControlEvents_PreviewKeyDownVEvent(object keyCode, short shift, object cancel)
        {
            this.keyCode = keyCode;
            this.shift = shift;
            this.cancel = cancel;
        }
    }

    public class _DReportControlEvents_BeginDragEvent
    {
        public ReportRecords records;

        public _DReportControlEvents_BeginDragEvent(ReportRecords records)
        {
            this.records = records;
        }
    }

    public class _DReportControlEvents_DropRecordsEvent
    {
        public ReportRecords records;

        public _DReportControlEvents_DropRecordsEvent(ReportRecords records)
        {
            this.records = records;
        }
    }

    public class _DReportControlEvents_EditCanceledEvent
    {
        public ReportRow row;
        public ReportColumn column;
        public ReportRecordItem item;

        public _DReportControlEvents_EditCanceledEvent(ReportRow row, ReportColumn column, ReportRecordItem item)
        {
            this.row = row;
            this.column = column;
            this.item = item;
        }
    }

    public class _DReportControlEvents_HyperlinkClickEvent
    {
        public ReportRow row;
        public ReportRecordItem item;
        public int hyperlinkIndex;

        public _DReportControlEvents_HyperlinkClickEvent(ReportRow row, ReportRecordItem item, int hyperlinkIndex)
        {
            this.row = row;
            this.item = item;
            this.hyperlinkIndex = hyperlinkIndex;
        }
    }

    public class _DReportControlEvents_DrawPreviewItemEvent
    {
        public ReportRow row;
        public ReportRecordItem item;
        public int hDC;
        public int left;
        public int top;
        public int right;
        public int bottom;
        public bool doDefault;

        public _DReportControlEvents_DrawPreviewItemEvent(ReportRow row, ReportRecordItem item, int hDC, int left, int top, int right, int bottom, bool doDefault)
        {
            this.row = row;
            this.item = item;
            this.hDC = hDC;
            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
            this.doDefault = doDefault;
        }
    }

    public class _DReportControlEvents_DrawPreviewItemVEvent
    {
        public ReportRow row;
        public ReportRecordItem item;
        public int hDC;
        public int left;
        public int top;
        public int right;
        public int bottom;
        public object doDefault;

        public _DReportControlEvents_DrawPreviewItemVEvent(ReportRow row, ReportRecordItem item, int hDC, int left, int top, int right, int bottom, object doDefault)
        {
            this.row = row;
            this.item = item;
            this.hDC = hDC;
            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
            this.doDefault = doDefault;
        }
    }

    public class _DReportControlEvents_ConstraintSelectingEvent
    {
        public ReportRow row;
        public ReportColumn column;
        public ReportRecordItem item;
        public ReportRecordItemConstraint constraint;

        public _DReportControlEvents_ConstraintSelectingEvent(ReportRow row, ReportColumn column, ReportRecordItem item, ReportRecordItemConstraint constraint)
        {
            this.row = row;
            this.column = column;
            this.item = item;
            this.constraint = constraint;
        }
    }

    public class _DReportControlEvents_OLEDragOverEvent
    {
        public DataObject data;
        public int effect;
        public short button;
        public short shift;
        public int x;
        public int y;
        public short state;

        public _DReportControlEvents_OLEDragOverEvent(DataObject data, int effect, short button, short shift, int x, int y, short state)
        {
            this.data = data;
            this.effect = effect;
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
            this.state = state;
        }
    }

    public class _DReportControlEvents_OLEDragDropEvent
    {
        public DataObject data;
        public int effect;
        public short button;
        public short shift;
        public int x;
        public int y;

        public _DReportControlEvents_OLEDragDropEvent(DataObject data, int effect, short button, short shift, int x, int y)
        {
            this.data = data;
            this.effect = effect;
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }

    public class _DReportControlEvents_GetToolTipInfoEvent
    {
        public ReportToolTipInfo toolTipInfo;

        public _DReportControlEvents_GetToolTipInfoEvent(ReportToolTipInfo toolTipInfo)
        {
            this.toolTipInfo = toolTipInfo;
        }
    }

    public class _DReportControlEvents_RecordsDroppedEvent
    {
        public ReportRecord targetRecord;
        public ReportRecords records;
        public bool above;

        public _DReportControlEvents_RecordsDroppedEvent(ReportRecord targetRecord, ReportRecords records, bool above)
        {
            this.targetRecord = targetRecord;
            this.records = records;
            this.above = above;
        }
    }

    public class _DReportControlEvents_DropRecordsExEvent
    {
        public ReportRecord targetRecord;
        public ReportRecords records;
        public bool above;

        public _DReportControlEvents_DropRecordsExEvent(ReportRecord targetRecord, ReportRecords records, bool above)
        {
            this.targetRecord = targetRecord;
            this.records = records;
            this.above = above;
        }
    }

    public class _DReportControlEvents_FocusChangingEvent
    {
        public ReportRow newRow;
        public ReportColumn newColumn;
        public ReportRecordItem newItem;
        public bool cancel;

        public _DReportControlEvents_FocusChangingEvent(ReportRow newRow, ReportColumn newColumn, ReportRecordItem newItem, bool cancel)
        {
            this.newRow = newRow;
            this.newColumn = newColumn;
            this.newItem = newItem;
            this.cancel = cancel;
        }
    }

    public class _DReportControlEvents_FocusChangingVEvent
    {
        public ReportRow newRow;
        public ReportColumn newColumn;
        public ReportRecordItem newItem;
        public object cancel;

        public _DReportControlEvents_FocusChangingVEvent(ReportRow newRow, ReportColumn newColumn, ReportRecordItem newItem, object cancel)
        {
            this.newRow = newRow;
            this.newColumn = newColumn;
            this.newItem = newItem;
            this.cancel = cancel;
        }
    }

    public class _DReportControlEvents_DragDropCompletedEvent
    {
        public ReportRecords records;
        public int dropEffect;

        public _DReportControlEvents_DragDropCompletedEvent(ReportRecords records, int dropEffect)
        {
            this.records = records;
            this.dropEffect = dropEffect;
        }
    }

    public class _DReportControlEvents_BeginEditEvent
    {
        public ReportRow row;
        public ReportColumn column;
        public ReportRecordItem item;

        public _DReportControlEvents_BeginEditEvent(ReportRow row, ReportColumn column, ReportRecordItem item)
        {
            this.row = row;
            this.column = column;
            this.item = item;
        }
    }

    public class _DReportControlEvents_InplaceEditChangingEvent
    {
        public ReportRow row;
        public ReportColumn column;
        public ReportRecordItem item;
        public string newValue;
        public bool cancel;

        public _DReportControlEvents_InplaceEditChangingEvent(ReportRow row, ReportColumn column, ReportRecordItem item, string newValue, bool cancel)
        {
            this.row = row;
            this.column = column;
            this.item = item;
            this.newValue = newValue;
            this.cancel = cancel;
        }
    }

    public class _DReportControlEvents_InplaceEditChangingVEvent
    {
        public ReportRow row;
        public ReportColumn column;
        public ReportRecordItem item;
        public object newValue;
        public object cancel;

        public _DReportControlEvents_InplaceEditChangingVEvent(ReportRow row, ReportColumn column, ReportRecordItem item, object newValue, object cancel)
        {
            this.row = row;
            this.column = column;
            this.item = item;
            this.newValue = newValue;
            this.cancel = cancel;
        }
    }

    public class _DReportControlEvents_MeasurePreviewItemEvent
    {
        public ReportRow row;
        public int hDC;
        public int width;
        public int height;

        public _DReportControlEvents_MeasurePreviewItemEvent(ReportRow row, int hDC, int width, int height)
        {
            this.row = row;
            this.hDC = hDC;
            this.width = width;
            this.height = height;
        }
    }

    public class _DReportControlEvents_MeasurePreviewItemVEvent
    {
        public ReportRow row;
        public int hDC;
        public int width;
        public object height;

        public _DReportControlEvents_MeasurePreviewItemVEvent(ReportRow row, int hDC, int width, object height)
        {
            this.row = row;
            this.hDC = hDC;
            this.width = width;
            this.height = height;
        }
    }

    public class _DReportControlEvents_DragOverRecordsEvent
    {
        public ReportRecord targetRecord;
        public ReportRecords records;
        public bool above;
        public int x;
        public int y;
        public int state;

        public _DReportControlEvents_DragOverRecordsEvent(ReportRecord targetRecord, ReportRecords records, bool above, int x, int y, int state)
        {
            this.targetRecord = targetRecord;
            this.records = records;
            this.above = above;
            this.x = x;
            this.y = y;
            this.state = state;
        }
    }

    public class _DReportControlEvents_ColumnWidthChangedEvent
    {
        public ReportColumn column;
        public int prevWidth;
        public int newWidth;

        public _DReportControlEvents_ColumnWidthChangedEvent(ReportColumn column, int prevWidth, int newWidth)
        {
            this.column = column;
            this.prevWidth = prevWidth;
            this.newWidth = newWidth;
        }
    }

    public class _DReportControlEvents_GroupOrderChangedExEvent
    {
        public ReportColumn column;
        public XTPReportColumnOrderChangedReason reason;

        public _DReportControlEvents_GroupOrderChangedExEvent(ReportColumn column, XTPReportColumnOrderChangedReason reason)
        {
            this.column = column;
            this.reason = reason;
        }
    }

    public class _DReportControlEvents_ItemButtonClickEvent
    {
        public ReportRow row;
        public ReportRecordItem item;
        public ReportItemControl button;

        public _DReportControlEvents_ItemButtonClickEvent(ReportRow row, ReportRecordItem item, ReportItemControl button)
        {
            this.row = row;
            this.item = item;
            this.button = button;
        }
    }
}

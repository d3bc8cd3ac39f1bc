/*
 * Receives the report control's COM events and hands each one to a .NET delegate.
 * _DReportControlEvents_SinkHelper implements the _DReportControlEvents interface with one method
 * per event, and each method has a matching public delegate field of the same name. When the
 * control raises an event, the method checks its own field and, if a handler is set, calls it with
 * the arguments in the same order. If the field is null the event is dropped, and any ref argument
 * keeps the value the caller passed in. The only other state is the integer m_dwCookie, which this
 * class sets to zero in its constructor.
 */
namespace XtremeReportControl {
    /// <summary>
    /// FHidden marks the type as hidden in the type library. ClassInterfaceType.None stops the
    /// runtime from generating a class interface, so COM sees this object only through the
    /// interfaces it implements, here _DReportControlEvents. The class is sealed, so the set of
    /// event methods cannot be extended by subclassing.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class _DReportControlEvents_SinkHelper : _DReportControlEvents {
        /// <summary>
        /// Each public delegate field is the handler for one event, and null means no handler.
        /// Assigning a field replaces whatever was there. Combining delegates with += makes the one
        /// field invoke several handlers in order. Nothing in this class locks or copies these
        /// fields, so whoever assigns them controls which handlers run.
        /// </summary>
        public _DReportControlEvents_ColumnClickEventHandler m_ColumnClickDelegate;
        
        public _DReportControlEvents_RowRClickEventHandler m_RowRClickDelegate;
        
        public _DReportControlEvents_RowDblClickEventHandler m_RowDblClickDelegate;
        
        public _DReportControlEvents_SelectionChangedEventHandler m_SelectionChangedDelegate;
        
        public _DReportControlEvents_KeyDownEventHandler m_KeyDownDelegate;
        
        public _DReportControlEvents_KeyUpEventHandler m_KeyUpDelegate;
        
        public _DReportControlEvents_ItemCheckEventHandler m_ItemCheckDelegate;
        
        public _DReportControlEvents_BeforeDrawRowEventHandler m_BeforeDrawRowDelegate;
        
        public _DReportControlEvents_ColumnOrderChangedEventHandler m_ColumnOrderChangedDelegate;
        
        /// <summary>
        /// ColumnOrderChangedEx has its own field, separate from m_ColumnOrderChangedDelegate. Each
        /// interface method reads only its own field, so a handler attached to one of the two is
        /// never reached through the other method.
        /// </summary>
        public _DReportControlEvents_ColumnOrderChangedExEventHandler m_ColumnOrderChangedExDelegate;
        
        public _DReportControlEvents_SortOrderChangedEventHandler m_SortOrderChangedDelegate;
        
        public _DReportControlEvents_ValueChangedEventHandler m_ValueChangedDelegate;
        
        public _DReportControlEvents_InplaceButtonDownEventHandler m_InplaceButtonDownDelegate;
        
        public _DReportControlEvents_MouseMoveEventHandler m_MouseMoveDelegate;
        
        public _DReportControlEvents_MouseDownEventHandler m_MouseDownDelegate;
        
        public _DReportControlEvents_MouseUpEventHandler m_MouseUpDelegate;
        
        public _DReportControlEvents_DrawItemEventHandler m_DrawItemDelegate;
        
        /// <summary>
        /// Fields with a V suffix pair with a field of the same name without it. The V delegate
        /// takes ref object where its partner takes ref bool or ref int, or ref short in the case
        /// of PreviewKeyDown. Each field is invoked only by its own method, so setting both runs
        /// each handler only for its own event.
        /// </summary>
        public _DReportControlEvents_DrawItemVEventHandler m_DrawItemVDelegate;
        
        public _DReportControlEvents_MeasureRowEventHandler m_MeasureRowDelegate;
        
        public _DReportControlEvents_MeasureRowVEventHandler m_MeasureRowVDelegate;
        
        public _DReportControlEvents_RowExpandedEventHandler m_RowExpandedDelegate;
        
        public _DReportControlEvents_RequestEditEventHandler m_RequestEditDelegate;
        
        public _DReportControlEvents_RequestEditVEventHandler m_RequestEditVDelegate;
        
        public _DReportControlEvents_BeforeCopyToTextEventHandler m_BeforeCopyToTextDelegate;
        
        public _DReportControlEvents_BeforePasteFromTextEventHandler m_BeforePasteFromTextDelegate;
        
        public _DReportControlEvents_BeforePasteEventHandler m_BeforePasteDelegate;
        
        public _DReportControlEvents_ValueChangingEventHandler m_ValueChangingDelegate;
        
        public _DReportControlEvents_ValueChangingVEventHandler m_ValueChangingVDelegate;
        
        public _DReportControlEvents_PreviewKeyDownEventHandler m_PreviewKeyDownDelegate;
        
        public _DReportControlEvents_PreviewKeyDownVEventHandler m_PreviewKeyDownVDelegate;
        
        public _DReportControlEvents_BeginDragEventHandler m_BeginDragDelegate;
        
        public _DReportControlEvents_DropRecordsEventHandler m_DropRecordsDelegate;
        
        public _DReportControlEvents_EditCanceledEventHandler m_EditCanceledDelegate;
        
        public _DReportControlEvents_HyperlinkClickEventHandler m_HyperlinkClickDelegate;
        
        public _DReportControlEvents_DrawPreviewItemEventHandler m_DrawPreviewItemDelegate;
        
        public _DReportControlEvents_DrawPreviewItemVEventHandler m_DrawPreviewItemVDelegate;
        
        public _DReportControlEvents_ConstraintSelectingEventHandler m_ConstraintSelectingDelegate;
        
        public _DReportControlEvents_OLEDragOverEventHandler m_OLEDragOverDelegate;
        
        public _DReportControlEvents_OLEDragDropEventHandler m_OLEDragDropDelegate;
        
        public _DReportControlEvents_GetToolTipInfoEventHandler m_GetToolTipInfoDelegate;
        
        public _DReportControlEvents_RecordsDroppedEventHandler m_RecordsDroppedDelegate;
        
        public _DReportControlEvents_DropRecordsExEventHandler m_DropRecordsExDelegate;
        
        public _DReportControlEvents_FocusChangingEventHandler m_FocusChangingDelegate;
        
        public _DReportControlEvents_FocusChangingVEventHandler m_FocusChangingVDelegate;
        
        public _DReportControlEvents_DragDropCompletedEventHandler m_DragDropCompletedDelegate;
        
        public _DReportControlEvents_BeginEditEventHandler m_BeginEditDelegate;
        
        public _DReportControlEvents_InplaceEditChangingEventHandler m_InplaceEditChangingDelegate;
        
        public _DReportControlEvents_InplaceEditChangingVEventHandler m_InplaceEditChangingVDelegate;
        
        public _DReportControlEvents_MeasurePreviewItemEventHandler m_MeasurePreviewItemDelegate;
        
        public _DReportControlEvents_MeasurePreviewItemVEventHandler m_MeasurePreviewItemVDelegate;
        
        public _DReportControlEvents_DragOverRecordsEventHandler m_DragOverRecordsDelegate;
        
        public _DReportControlEvents_ColumnWidthChangedEventHandler m_ColumnWidthChangedDelegate;
        
        public _DReportControlEvents_GroupOrderChangedEventHandler m_GroupOrderChangedDelegate;
        
        public _DReportControlEvents_GroupOrderChangedExEventHandler m_GroupOrderChangedExDelegate;
        
        public _DReportControlEvents_ItemButtonClickEventHandler m_ItemButtonClickDelegate;
        
        /// <summary>
        /// This class never reads m_dwCookie and only writes it in the constructor, where it is set
        /// to zero.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// Every event method follows this pattern: test the field, invoke it with the same
        /// arguments in the same order, then return. An exception thrown by the handler is not
        /// caught here and leaves the method. When the field is null, the call does nothing.
        /// </summary>
        public void ColumnClick(ReportColumn a) {
            if ((this.m_ColumnClickDelegate != null)) {
                this.m_ColumnClickDelegate(a);
                return;
            }
        }
        
        public void RowRClick(ReportRow a, ReportRecordItem b) {
            if ((this.m_RowRClickDelegate != null)) {
                this.m_RowRClickDelegate(a, b);
                return;
            }
        }
        
        public void RowDblClick(ReportRow a, ReportRecordItem b) {
            if ((this.m_RowDblClickDelegate != null)) {
                this.m_RowDblClickDelegate(a, b);
                return;
            }
        }
        
        /// <summary>
        /// Events with no parameters, such as SelectionChanged, SortOrderChanged and
        /// GroupOrderChanged, just tell the handler that the event happened. No data flows either
        /// way.
        /// </summary>
        public void SelectionChanged() {
            if ((this.m_SelectionChangedDelegate != null)) {
                this.m_SelectionChangedDelegate();
                return;
            }
        }
        
        /// <summary>
        /// a is passed by ref, so a value the handler writes to it goes back to the caller. With
        /// two combined handlers, if the caller passes 65 and the first handler sets a to 0, the
        /// second handler sees 0 and the caller gets 0. b is passed by value, so changes to it stay
        /// local.
        /// </summary>
        public void KeyDown(ref short a, short b) {
            if ((this.m_KeyDownDelegate != null)) {
                this.m_KeyDownDelegate(ref a, b);
                return;
            }
        }
        
        /// <summary>
        /// KeyUp has the same shape as KeyDown: a goes by ref and returns whatever the handler
        /// leaves in it, and b goes by value.
        /// </summary>
        public void KeyUp(ref short a, short b) {
            if ((this.m_KeyUpDelegate != null)) {
                this.m_KeyUpDelegate(ref a, b);
                return;
            }
        }
        
        public void ItemCheck(ReportRow a, ReportRecordItem b) {
            if ((this.m_ItemCheckDelegate != null)) {
                this.m_ItemCheckDelegate(a, b);
                return;
            }
        }
        
        public void BeforeDrawRow(ReportRow a, ReportRecordItem b, ReportRecordItemMetrics c) {
            if ((this.m_BeforeDrawRowDelegate != null)) {
                this.m_BeforeDrawRowDelegate(a, b, c);
                return;
            }
        }
        
        public void ColumnOrderChanged() {
            if ((this.m_ColumnOrderChangedDelegate != null)) {
                this.m_ColumnOrderChangedDelegate();
                return;
            }
        }
        
        /// <summary>
        /// The XTPReportColumnOrderChangedReason value b is passed through unchanged. This method
        /// does not inspect or filter it.
        /// </summary>
        public void ColumnOrderChangedEx(ReportColumn a, XTPReportColumnOrderChangedReason b) {
            if ((this.m_ColumnOrderChangedExDelegate != null)) {
                this.m_ColumnOrderChangedExDelegate(a, b);
                return;
            }
        }
        
        public void SortOrderChanged() {
            if ((this.m_SortOrderChangedDelegate != null)) {
                this.m_SortOrderChangedDelegate();
                return;
            }
        }
        
        public void ValueChanged(ReportRow a, ReportColumn b, ReportRecordItem c) {
            if ((this.m_ValueChangedDelegate != null)) {
                this.m_ValueChangedDelegate(a, b, c);
                return;
            }
        }
        
        public void InplaceButtonDown(ReportInplaceButton a) {
            if ((this.m_InplaceButtonDownDelegate != null)) {
                this.m_InplaceButtonDownDelegate(a);
                return;
            }
        }
        
        /// <summary>
        /// All four mouse arguments go by value, so the handler cannot send anything back to the
        /// caller. MouseDown and MouseUp below have the identical signature and forwarding.
        /// </summary>
        public void MouseMove(short a, short b, int c, int d) {
            if ((this.m_MouseMoveDelegate != null)) {
                this.m_MouseMoveDelegate(a, b, c, d);
                return;
            }
        }
        
        public void MouseDown(short a, short b, int c, int d) {
            if ((this.m_MouseDownDelegate != null)) {
                this.m_MouseDownDelegate(a, b, c, d);
                return;
            }
        }
        
        public void MouseUp(short a, short b, int c, int d) {
            if ((this.m_MouseUpDelegate != null)) {
                this.m_MouseUpDelegate(a, b, c, d);
                return;
            }
        }
        
        /// <summary>
        /// Eight arguments go by value and only i goes by ref, so the bool the handler leaves in i
        /// is the only result the caller sees. With no handler, i comes back exactly as it was
        /// passed in.
        /// </summary>
        public void DrawItem(ReportRow a, ReportColumn b, ReportRecordItem c, int d, int e, int f, int g, int h, ref bool i) {
            if ((this.m_DrawItemDelegate != null)) {
                this.m_DrawItemDelegate(a, b, c, d, e, f, g, h, ref i);
                return;
            }
        }
        
        /// <summary>
        /// In the V form, i is a ref object. The handler may put any object or null in it, and this
        /// method does no type check before the value goes back to the caller.
        /// </summary>
        public void DrawItemV(ReportRow a, ReportColumn b, ReportRecordItem c, int d, int e, int f, int g, int h, ref object i) {
            if ((this.m_DrawItemVDelegate != null)) {
                this.m_DrawItemVDelegate(a, b, c, d, e, f, g, h, ref i);
                return;
            }
        }
        
        /// <summary>
        /// d is both input and output. If the caller passes 20 and no handler is set, the caller
        /// gets 20 back. If a handler sets d to 35, the caller gets 35. b and c go by value.
        /// </summary>
        public void MeasureRow(ReportRow a, int b, int c, ref int d) {
            if ((this.m_MeasureRowDelegate != null)) {
                this.m_MeasureRowDelegate(a, b, c, ref d);
                return;
            }
        }
        
        /// <summary>
        /// MeasureRowV mirrors MeasureRow but returns d as an object, so the handler may return a
        /// boxed value of any type, or null.
        /// </summary>
        public void MeasureRowV(ReportRow a, int b, int c, ref object d) {
            if ((this.m_MeasureRowVDelegate != null)) {
                this.m_MeasureRowVDelegate(a, b, c, ref d);
                return;
            }
        }
        
        public void RowExpanded(ReportRow a) {
            if ((this.m_RowExpandedDelegate != null)) {
                this.m_RowExpandedDelegate(a);
                return;
            }
        }
        
        /// <summary>
        /// The handler can change d, and the caller receives the final bool. RequestEditV below
        /// does the same with an object in place of the bool.
        /// </summary>
        public void RequestEdit(ReportRow a, ReportColumn b, ReportRecordItem c, ref bool d) {
            if ((this.m_RequestEditDelegate != null)) {
                this.m_RequestEditDelegate(a, b, c, ref d);
                return;
            }
        }
        
        public void RequestEditV(ReportRow a, ReportColumn b, ReportRecordItem c, ref object d) {
            if ((this.m_RequestEditVDelegate != null)) {
                this.m_RequestEditVDelegate(a, b, c, ref d);
                return;
            }
        }
        
        /// <summary>
        /// Two values come back from this handler: the string b and the object c. Either, both or
        /// neither may be changed, and with no handler both are returned unchanged.
        /// </summary>
        public void BeforeCopyToText(ReportRecord a, ref string b, ref object c) {
            if ((this.m_BeforeCopyToTextDelegate != null)) {
                this.m_BeforeCopyToTextDelegate(a, ref b, ref c);
                return;
            }
        }
        
        /// <summary>
        /// Unlike BeforeCopyToText, b is a plain string parameter here, so a handler that reassigns
        /// it does not affect the caller. Only c flows back.
        /// </summary>
        public void BeforePasteFromText(ReportRecord a, string b, ref object c) {
            if ((this.m_BeforePasteFromTextDelegate != null)) {
                this.m_BeforePasteFromTextDelegate(a, b, ref c);
                return;
            }
        }
        
        /// <summary>
        /// Only b is returned. The record a is passed on as the caller supplied it.
        /// </summary>
        public void BeforePaste(ReportRecord a, ref object b) {
            if ((this.m_BeforePasteDelegate != null)) {
                this.m_BeforePasteDelegate(a, ref b);
                return;
            }
        }
        
        /// <summary>
        /// The handler receives two ref parameters. d is an object and e is a bool, and both go
        /// back to the caller after the handler runs.
        /// </summary>
        public void ValueChanging(ReportRow a, ReportColumn b, ReportRecordItem c, ref object d, ref bool e) {
            if ((this.m_ValueChangingDelegate != null)) {
                this.m_ValueChangingDelegate(a, b, c, ref d, ref e);
                return;
            }
        }
        
        /// <summary>
        /// The V form differs from ValueChanging only in that e is an object rather than a bool.
        /// </summary>
        public void ValueChangingV(ReportRow a, ReportColumn b, ReportRecordItem c, ref object d, ref object e) {
            if ((this.m_ValueChangingVDelegate != null)) {
                this.m_ValueChangingVDelegate(a, b, c, ref d, ref e);
                return;
            }
        }
        
        /// <summary>
        /// a and c go by ref and b by value. Combined handlers each see the a and c left by the one
        /// before.
        /// </summary>
        public void PreviewKeyDown(ref short a, short b, ref bool c) {
            if ((this.m_PreviewKeyDownDelegate != null)) {
                this.m_PreviewKeyDownDelegate(ref a, b, ref c);
                return;
            }
        }
        
        /// <summary>
        /// PreviewKeyDownV also turns a into ref object, where PreviewKeyDown uses ref short. A
        /// handler written for the short form cannot be assigned here.
        /// </summary>
        public void PreviewKeyDownV(ref object a, short b, ref object c) {
            if ((this.m_PreviewKeyDownVDelegate != null)) {
                this.m_PreviewKeyDownVDelegate(ref a, b, ref c);
                return;
            }
        }
        
        /// <summary>
        /// BeginDrag and DropRecords pass the ReportRecords argument straight to the handler. No
        /// other arguments exist and nothing is returned.
        /// </summary>
        public void BeginDrag(ReportRecords a) {
            if ((this.m_BeginDragDelegate != null)) {
                this.m_BeginDragDelegate(a);
                return;
            }
        }
        
        public void DropRecords(ReportRecords a) {
            if ((this.m_DropRecordsDelegate != null)) {
                this.m_DropRecordsDelegate(a);
                return;
            }
        }
        
        /// <summary>
        /// EditCanceled and BeginEdit both take a row, column and item by value. The handler gets
        /// no way to return a result through the arguments.
        /// </summary>
        public void EditCanceled(ReportRow a, ReportColumn b, ReportRecordItem c) {
            if ((this.m_EditCanceledDelegate != null)) {
                this.m_EditCanceledDelegate(a, b, c);
                return;
            }
        }
        
        /// <summary>
        /// c is an int passed by value alongside the row and item. This method adds no meaning to
        /// it and only forwards it.
        /// </summary>
        public void HyperlinkClick(ReportRow a, ReportRecordItem b, int c) {
            if ((this.m_HyperlinkClickDelegate != null)) {
                this.m_HyperlinkClickDelegate(a, b, c);
                return;
            }
        }
        
        /// <summary>
        /// DrawPreviewItem has no column argument, unlike DrawItem. Five ints go by value and the
        /// bool h is the only result.
        /// </summary>
        public void DrawPreviewItem(ReportRow a, ReportRecordItem b, int c, int d, int e, int f, int g, ref bool h) {
            if ((this.m_DrawPreviewItemDelegate != null)) {
                this.m_DrawPreviewItemDelegate(a, b, c, d, e, f, g, ref h);
                return;
            }
        }
        
        public void DrawPreviewItemV(ReportRow a, ReportRecordItem b, int c, int d, int e, int f, int g, ref object h) {
            if ((this.m_DrawPreviewItemVDelegate != null)) {
                this.m_DrawPreviewItemVDelegate(a, b, c, d, e, f, g, ref h);
                return;
            }
        }
        
        /// <summary>
        /// All four arguments, including the ReportRecordItemConstraint, go by value. Any effect
        /// the handler has must come through the objects themselves.
        /// </summary>
        public void ConstraintSelecting(ReportRow a, ReportColumn b, ReportRecordItem c, ReportRecordItemConstraint d) {
            if ((this.m_ConstraintSelectingDelegate != null)) {
                this.m_ConstraintSelectingDelegate(a, b, c, d);
                return;
            }
        }
        
        /// <summary>
        /// Of the seven arguments, only b is passed by ref and can be changed for the caller. The
        /// DataObject and the remaining numbers are forwarded as given.
        /// </summary>
        public void OLEDragOver(DataObject a, ref int b, short c, short d, int e, int f, short g) {
            if ((this.m_OLEDragOverDelegate != null)) {
                this.m_OLEDragOverDelegate(a, ref b, c, d, e, f, g);
                return;
            }
        }
        
        /// <summary>
        /// OLEDragDrop matches OLEDragOver without the final short g, so it takes six arguments. b
        /// is again the only ref.
        /// </summary>
        public void OLEDragDrop(DataObject a, ref int b, short c, short d, int e, int f) {
            if ((this.m_OLEDragDropDelegate != null)) {
                this.m_OLEDragDropDelegate(a, ref b, c, d, e, f);
                return;
            }
        }
        
        /// <summary>
        /// The ReportToolTipInfo object is the only argument. Nothing is returned by ref, so any
        /// result must be set on that object.
        /// </summary>
        public void GetToolTipInfo(ReportToolTipInfo a) {
            if ((this.m_GetToolTipInfoDelegate != null)) {
                this.m_GetToolTipInfoDelegate(a);
                return;
            }
        }
        
        /// <summary>
        /// RecordsDropped and DropRecordsEx have identical signatures but separate fields. A
        /// handler attached to one is not called for the other.
        /// </summary>
        public void RecordsDropped(ReportRecord a, ReportRecords b, bool c) {
            if ((this.m_RecordsDroppedDelegate != null)) {
                this.m_RecordsDroppedDelegate(a, b, c);
                return;
            }
        }
        
        public void DropRecordsEx(ReportRecord a, ReportRecords b, bool c) {
            if ((this.m_DropRecordsExDelegate != null)) {
                this.m_DropRecordsExDelegate(a, b, c);
                return;
            }
        }
        
        /// <summary>
        /// FocusChanging returns its decision through the ref bool d. FocusChangingV below returns
        /// an object instead.
        /// </summary>
        public void FocusChanging(ReportRow a, ReportColumn b, ReportRecordItem c, ref bool d) {
            if ((this.m_FocusChangingDelegate != null)) {
                this.m_FocusChangingDelegate(a, b, c, ref d);
                return;
            }
        }
        
        public void FocusChangingV(ReportRow a, ReportColumn b, ReportRecordItem c, ref object d) {
            if ((this.m_FocusChangingVDelegate != null)) {
                this.m_FocusChangingVDelegate(a, b, c, ref d);
                return;
            }
        }
        
        /// <summary>
        /// b is an int passed by value next to the record collection, and this method does not look
        /// at it.
        /// </summary>
        public void DragDropCompleted(ReportRecords a, int b) {
            if ((this.m_DragDropCompletedDelegate != null)) {
                this.m_DragDropCompletedDelegate(a, b);
                return;
            }
        }
        
        public void BeginEdit(ReportRow a, ReportColumn b, ReportRecordItem c) {
            if ((this.m_BeginEditDelegate != null)) {
                this.m_BeginEditDelegate(a, b, c);
                return;
            }
        }
        
        /// <summary>
        /// The handler may replace the string d and set the bool e, and both changes reach the
        /// caller. In InplaceEditChangingV below, both become objects.
        /// </summary>
        public void InplaceEditChanging(ReportRow a, ReportColumn b, ReportRecordItem c, ref string d, ref bool e) {
            if ((this.m_InplaceEditChangingDelegate != null)) {
                this.m_InplaceEditChangingDelegate(a, b, c, ref d, ref e);
                return;
            }
        }
        
        public void InplaceEditChangingV(ReportRow a, ReportColumn b, ReportRecordItem c, ref object d, ref object e) {
            if ((this.m_InplaceEditChangingVDelegate != null)) {
                this.m_InplaceEditChangingVDelegate(a, b, c, ref d, ref e);
                return;
            }
        }
        
        /// <summary>
        /// MeasurePreviewItem returns its measurement the same way as MeasureRow: d goes in with
        /// the caller's value and comes out with the handler's, or unchanged if no handler is set.
        /// </summary>
        public void MeasurePreviewItem(ReportRow a, int b, int c, ref int d) {
            if ((this.m_MeasurePreviewItemDelegate != null)) {
                this.m_MeasurePreviewItemDelegate(a, b, c, ref d);
                return;
            }
        }
        
        public void MeasurePreviewItemV(ReportRow a, int b, int c, ref object d) {
            if ((this.m_MeasurePreviewItemVDelegate != null)) {
                this.m_MeasurePreviewItemVDelegate(a, b, c, ref d);
                return;
            }
        }
        
        /// <summary>
        /// All six arguments go by value, including the bool c and three ints, so nothing the
        /// handler does to them reaches the caller.
        /// </summary>
        public void DragOverRecords(ReportRecord a, ReportRecords b, bool c, int d, int e, int f) {
            if ((this.m_DragOverRecordsDelegate != null)) {
                this.m_DragOverRecordsDelegate(a, b, c, d, e, f);
                return;
            }
        }
        
        /// <summary>
        /// Both ints b and c are forwarded unchanged with the column. This method neither compares
        /// nor validates them.
        /// </summary>
        public void ColumnWidthChanged(ReportColumn a, int b, int c) {
            if ((this.m_ColumnWidthChangedDelegate != null)) {
                this.m_ColumnWidthChangedDelegate(a, b, c);
                return;
            }
        }
        
        public void GroupOrderChanged() {
            if ((this.m_GroupOrderChangedDelegate != null)) {
                this.m_GroupOrderChangedDelegate();
                return;
            }
        }
        
        /// <summary>
        /// GroupOrderChangedEx uses the same XTPReportColumnOrderChangedReason type as
        /// ColumnOrderChangedEx but has its own field.
        /// </summary>
        public void GroupOrderChangedEx(ReportColumn a, XTPReportColumnOrderChangedReason b) {
            if ((this.m_GroupOrderChangedExDelegate != null)) {
                this.m_GroupOrderChangedExDelegate(a, b);
                return;
            }
        }
        
        /// <summary>
        /// This is the last event method. Row, item and ReportItemControl go by value, and the same
        /// null check applies.
        /// </summary>
        public void ItemButtonClick(ReportRow a, ReportRecordItem b, ReportItemControl c) {
            if ((this.m_ItemButtonClickDelegate != null)) {
                this.m_ItemButtonClickDelegate(a, b, c);
                return;
            }
        }
        
        /// <summary>
        /// The constructor is internal, so only code in the same assembly can create a sink. A new
        /// instance starts with a zero cookie and every handler field set to null, so every event
        /// method does nothing until a field is assigned.
        /// </summary>
        internal _DReportControlEvents_SinkHelper() {
            // The cookie is set to zero before any handler field, and nothing in this class
            // changes it afterward.
            this.m_dwCookie = 0;
            // Each of the 53 delegate fields is set to null in turn, the same value a C# field of
            // delegate type has by default.
            m_ColumnClickDelegate = null;
            m_RowRClickDelegate = null;
            m_RowDblClickDelegate = null;
            m_SelectionChangedDelegate = null;
            m_KeyDownDelegate = null;
            m_KeyUpDelegate = null;
            m_ItemCheckDelegate = null;
            m_BeforeDrawRowDelegate = null;
            m_ColumnOrderChangedDelegate = null;
            m_ColumnOrderChangedExDelegate = null;
            m_SortOrderChangedDelegate = null;
            m_ValueChangedDelegate = null;
            m_InplaceButtonDownDelegate = null;
            m_MouseMoveDelegate = null;
            m_MouseDownDelegate = null;
            m_MouseUpDelegate = null;
            m_DrawItemDelegate = null;
            m_DrawItemVDelegate = null;
            m_MeasureRowDelegate = null;
            m_MeasureRowVDelegate = null;
            m_RowExpandedDelegate = null;
            m_RequestEditDelegate = null;
            m_RequestEditVDelegate = null;
            m_BeforeCopyToTextDelegate = null;
            m_BeforePasteFromTextDelegate = null;
            m_BeforePasteDelegate = null;
            m_ValueChangingDelegate = null;
            m_ValueChangingVDelegate = null;
            m_PreviewKeyDownDelegate = null;
            m_PreviewKeyDownVDelegate = null;
            m_BeginDragDelegate = null;
            m_DropRecordsDelegate = null;
            m_EditCanceledDelegate = null;
            m_HyperlinkClickDelegate = null;
            m_DrawPreviewItemDelegate = null;
            m_DrawPreviewItemVDelegate = null;
            m_ConstraintSelectingDelegate = null;
            m_OLEDragOverDelegate = null;
            m_OLEDragDropDelegate = null;
            m_GetToolTipInfoDelegate = null;
            m_RecordsDroppedDelegate = null;
            m_DropRecordsExDelegate = null;
            m_FocusChangingDelegate = null;
            m_FocusChangingVDelegate = null;
            m_DragDropCompletedDelegate = null;
            m_BeginEditDelegate = null;
            m_InplaceEditChangingDelegate = null;
            m_InplaceEditChangingVDelegate = null;
            m_MeasurePreviewItemDelegate = null;
            m_MeasurePreviewItemVDelegate = null;
            m_DragOverRecordsDelegate = null;
            m_ColumnWidthChangedDelegate = null;
            m_GroupOrderChangedDelegate = null;
            m_GroupOrderChangedExDelegate = null;
            m_ItemButtonClickDelegate = null;
        }
    }
}

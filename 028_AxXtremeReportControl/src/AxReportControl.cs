/*
 * Wraps an ActiveX report grid as a Windows Forms control: its properties and methods forward to
 * the COM dispatch interface held in the ocx field. ocx is filled only by AttachInterfaces, so
 * until that succeeds, every forwarding member except Enabled throws InvalidActiveXStateException
 * naming itself. CreateSink registers an AxReportControlEventMulticaster, built around this
 * instance, as the sink for the control's _DReportControlEvents interface, and DetachSink releases
 * that link through the stored cookie. Handlers added to the public events are kept in private
 * delegate fields under an instance lock, and the internal RaiseOn methods invoke those fields.
 * Subscribing therefore does not depend on the control having been created.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using XtremeReportControl;

namespace AxXtremeReportControl {
    /// <summary>
    /// Lets designers show the component, records the COM class id of the hosted control, and names
    /// ColumnClick as the default event, which a designer wires up when the control is
    /// double-clicked. The GUID here must stay identical to the string passed to the base
    /// constructor below, because the two are written out separately and nothing in the code ties
    /// them together.
    /// </summary>
    [DesignTimeVisible(true),AxHost.ClsidAttribute("{363652b5-e61c-4696-9d4c-38858145a119}"), DefaultEvent("ColumnClick")]
    public class AxReportControl : XtremeControls.StandInAxHost {
		/// <summary>
		/// COM dispatch interface of the hosted control, cast from GetOcx in AttachInterfaces and
		/// assigned nowhere else. It is the only path to the control. Every forwarding property and
		/// method except Enabled checks it for null first, so its value decides whether a call
		/// reaches the control or fails with InvalidActiveXStateException.
		/// </summary>
		private _DReportControl ocx;
        /// <summary>
        /// Sink object created in CreateSink with a reference back to this control, then handed to
        /// the connection point for _DReportControlEvents. Storing it in a field keeps it reachable
        /// from this wrapper for as long as the wrapper itself is reachable.
        /// </summary>
        private AxReportControlEventMulticaster eventMulticaster;
        /// <summary>
        /// Connection handle produced when the sink is connected to the control; DetachSink calls
        /// Disconnect on it. It stays null if CreateSink failed before the assignment. In that case
        /// the Disconnect call throws, and DetachSink catches the exception.
        /// </summary>
        private AxHost.ConnectionPointCookie cookie;
        /// <summary>
        /// Backing store for ColumnClick. Like every delegate field below it, it starts null and is
        /// combined and split only by the event's synchronized add and remove accessors. The
        /// matching RaiseOn method reads it without taking the lock and skips the call while it is
        /// null.
        /// </summary>
        private _DReportControlEvents_ColumnClickEventHandler _DReportControlEvents_ColumnClickEvent;
        /// <summary>
        /// Subscribers for RowRClick, invoked by RaiseOnRowRClick with the sender and argument
        /// object it is given.
        /// </summary>
        private _DReportControlEvents_RowRClickEventHandler _DReportControlEvents_RowRClickEvent;
        /// <summary>
        /// Subscribers for RowDblClick; it is kept apart from RowRClick, so each list only ever
        /// receives its own notification.
        /// </summary>
        private _DReportControlEvents_RowDblClickEventHandler _DReportControlEvents_RowDblClickEvent;
        /// <summary>
        /// SelectionChanged uses the plain EventHandler type, and its raise method forwards an
        /// EventArgs argument rather than a generated event-argument class.
        /// </summary>
        private EventHandler _DReportControlEvents_SelectionChangedEvent;
        /// <summary>
        /// Backing store for the KeyDownEvent event, which is separate from the inherited
        /// Control.KeyDown event and its handlers.
        /// </summary>
        private _DReportControlEvents_KeyDownEventHandler _DReportControlEvents_KeyDownEvent;
        /// <summary>
        /// Backing store for KeyUpEvent, likewise kept separate from the inherited Control.KeyUp
        /// event.
        /// </summary>
        private _DReportControlEvents_KeyUpEventHandler _DReportControlEvents_KeyUpEvent;
        private _DReportControlEvents_ItemCheckEventHandler _DReportControlEvents_ItemCheckEvent;
        /// <summary>
        /// Subscribers for BeforeDrawRow; the argument object is passed through to them unchanged
        /// by RaiseOnBeforeDrawRow.
        /// </summary>
        private _DReportControlEvents_BeforeDrawRowEventHandler _DReportControlEvents_BeforeDrawRowEvent;
        /// <summary>
        /// ColumnOrderChanged and the ColumnOrderChangedEx field below are separate subscriber
        /// lists. The first carries plain EventArgs and the second a generated argument class, and
        /// each is invoked only by its own raise method.
        /// </summary>
        private EventHandler _DReportControlEvents_ColumnOrderChangedEvent;
        private _DReportControlEvents_ColumnOrderChangedExEventHandler _DReportControlEvents_ColumnOrderChangedExEvent;
        /// <summary>
        /// SortOrderChanged is another plain EventHandler list whose raise method passes an
        /// EventArgs through.
        /// </summary>
        private EventHandler _DReportControlEvents_SortOrderChangedEvent;
        private _DReportControlEvents_ValueChangedEventHandler _DReportControlEvents_ValueChangedEvent;
        private _DReportControlEvents_InplaceButtonDownEventHandler _DReportControlEvents_InplaceButtonDownEvent;
        /// <summary>
        /// Backing stores for the three mouse events on this and the next two lines; their public
        /// names end in Event, which keeps them apart from the inherited Control.MouseMove,
        /// MouseDown and MouseUp events.
        /// </summary>
        private _DReportControlEvents_MouseMoveEventHandler _DReportControlEvents_MouseMoveEvent;
        private _DReportControlEvents_MouseDownEventHandler _DReportControlEvents_MouseDownEvent;
        private _DReportControlEvents_MouseUpEventHandler _DReportControlEvents_MouseUpEvent;
        private _DReportControlEvents_DrawItemEventHandler _DReportControlEvents_DrawItemEvent;
        /// <summary>
        /// DrawItem and DrawItemV are independent events with their own delegate types and argument
        /// classes. Attaching a handler to one does not attach it to the other, and each raise
        /// method reads only its own field.
        /// </summary>
        private _DReportControlEvents_DrawItemVEventHandler _DReportControlEvents_DrawItemVEvent;
        private _DReportControlEvents_MeasureRowEventHandler _DReportControlEvents_MeasureRowEvent;
        /// <summary>
        /// MeasureRowV pairs with MeasureRow in the same way as the DrawItem pair: two delegate
        /// types, two fields, two raise methods.
        /// </summary>
        private _DReportControlEvents_MeasureRowVEventHandler _DReportControlEvents_MeasureRowVEvent;
        private _DReportControlEvents_RowExpandedEventHandler _DReportControlEvents_RowExpandedEvent;
        private _DReportControlEvents_RequestEditEventHandler _DReportControlEvents_RequestEditEvent;
        /// <summary>
        /// RequestEditV is its own list, separate from RequestEdit on the previous line.
        /// </summary>
        private _DReportControlEvents_RequestEditVEventHandler _DReportControlEvents_RequestEditVEvent;
        private _DReportControlEvents_BeforeCopyToTextEventHandler _DReportControlEvents_BeforeCopyToTextEvent;
        private _DReportControlEvents_BeforePasteFromTextEventHandler _DReportControlEvents_BeforePasteFromTextEvent;
        private _DReportControlEvents_BeforePasteEventHandler _DReportControlEvents_BeforePasteEvent;
        private _DReportControlEvents_ValueChangingEventHandler _DReportControlEvents_ValueChangingEvent;
        /// <summary>
        /// ValueChangingV is held separately from ValueChanging, and the two have different
        /// argument types.
        /// </summary>
        private _DReportControlEvents_ValueChangingVEventHandler _DReportControlEvents_ValueChangingVEvent;
        private _DReportControlEvents_PreviewKeyDownEventHandler _DReportControlEvents_PreviewKeyDownEvent;
        /// <summary>
        /// PreviewKeyDownV is separate from the PreviewKeyDownEvent list above; neither one is
        /// connected to the inherited Control.PreviewKeyDown event.
        /// </summary>
        private _DReportControlEvents_PreviewKeyDownVEventHandler _DReportControlEvents_PreviewKeyDownVEvent;
        private _DReportControlEvents_BeginDragEventHandler _DReportControlEvents_BeginDragEvent;
        private _DReportControlEvents_DropRecordsEventHandler _DReportControlEvents_DropRecordsEvent;
        private _DReportControlEvents_EditCanceledEventHandler _DReportControlEvents_EditCanceledEvent;
        private _DReportControlEvents_HyperlinkClickEventHandler _DReportControlEvents_HyperlinkClickEvent;
        private _DReportControlEvents_DrawPreviewItemEventHandler _DReportControlEvents_DrawPreviewItemEvent;
        /// <summary>
        /// DrawPreviewItemV has its own list beside DrawPreviewItem, following the same pattern as
        /// the other V pairs.
        /// </summary>
        private _DReportControlEvents_DrawPreviewItemVEventHandler _DReportControlEvents_DrawPreviewItemVEvent;
        private _DReportControlEvents_ConstraintSelectingEventHandler _DReportControlEvents_ConstraintSelectingEvent;
        private _DReportControlEvents_OLEDragOverEventHandler _DReportControlEvents_OLEDragOverEvent;
        private _DReportControlEvents_OLEDragDropEventHandler _DReportControlEvents_OLEDragDropEvent;
        private _DReportControlEvents_GetToolTipInfoEventHandler _DReportControlEvents_GetToolTipInfoEvent;
        private _DReportControlEvents_RecordsDroppedEventHandler _DReportControlEvents_RecordsDroppedEvent;
        /// <summary>
        /// DropRecordsEx is a separate list from DropRecords, with its own delegate type, and only
        /// RaiseOnDropRecordsEx invokes it.
        /// </summary>
        private _DReportControlEvents_DropRecordsExEventHandler _DReportControlEvents_DropRecordsExEvent;
        private _DReportControlEvents_FocusChangingEventHandler _DReportControlEvents_FocusChangingEvent;
        /// <summary>
        /// FocusChangingV is held apart from FocusChanging, in the same way as the other paired
        /// events.
        /// </summary>
        private _DReportControlEvents_FocusChangingVEventHandler _DReportControlEvents_FocusChangingVEvent;
        private _DReportControlEvents_DragDropCompletedEventHandler _DReportControlEvents_DragDropCompletedEvent;
        private _DReportControlEvents_BeginEditEventHandler _DReportControlEvents_BeginEditEvent;
        private _DReportControlEvents_InplaceEditChangingEventHandler _DReportControlEvents_InplaceEditChangingEvent;
        /// <summary>
        /// InplaceEditChangingV is kept separate from InplaceEditChanging on the line above.
        /// </summary>
        private _DReportControlEvents_InplaceEditChangingVEventHandler _DReportControlEvents_InplaceEditChangingVEvent;
        private _DReportControlEvents_MeasurePreviewItemEventHandler _DReportControlEvents_MeasurePreviewItemEvent;
        /// <summary>
        /// MeasurePreviewItemV is separate from MeasurePreviewItem, and each has its own raise
        /// method.
        /// </summary>
        private _DReportControlEvents_MeasurePreviewItemVEventHandler _DReportControlEvents_MeasurePreviewItemVEvent;
        private _DReportControlEvents_DragOverRecordsEventHandler _DReportControlEvents_DragOverRecordsEvent;
        private _DReportControlEvents_ColumnWidthChangedEventHandler _DReportControlEvents_ColumnWidthChangedEvent;
        /// <summary>
        /// GroupOrderChanged is a plain EventHandler list; GroupOrderChangedEx on the next line
        /// carries a generated argument class instead.
        /// </summary>
        private EventHandler _DReportControlEvents_GroupOrderChangedEvent;
        private _DReportControlEvents_GroupOrderChangedExEventHandler _DReportControlEvents_GroupOrderChangedExEvent;
        /// <summary>
        /// Last backing store, for ItemButtonClick; RaiseOnItemButtonClick at the end of the class
        /// reads it.
        /// </summary>
        private _DReportControlEvents_ItemButtonClickEventHandler _DReportControlEvents_ItemButtonClickEvent;


		/// <summary>
		/// Passes the control's class id to the base constructor as a bare GUID string. It is the
		/// same value as the ClsidAttribute on the class, without braces.
		/// </summary>
		public AxReportControl() : base("363652b5-e61c-4696-9d4c-38858145a119") {
			// Registers AboutBox as the about-box callback. If the callback runs before the
			// control is attached, AboutBox throws InvalidActiveXStateException just as the other
			// forwarding methods do.
			this.SetAboutBoxDelegate(new AboutBoxDelegate(AboutBox));
		}

        /// <summary>
        /// Window handle of the hosted control, carried as a 32-bit integer as ComAliasName states.
        /// DispId -515 is the standard OLE dispatch id for an hWnd property. The property is hidden
        /// from the property grid and from designer serialization, so designer-generated code does
        /// not emit it.
        /// </summary>
        [System.ComponentModel.Browsable(false),DispId(-515),ComAliasName("System.Int32"),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Int32 hWnd {
            // Reads the handle straight from the control. The exception carries the property name
            // and PropertyGet, so a failure before attachment identifies which access was
            // attempted.
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("hWnd", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.hWnd; }
            // Writes the value straight to the control, with no handle validation in this wrapper.
            // An unattached control reports PropertySet as the access kind.
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("hWnd", AxHost.ActiveXInvokeKind.PropertySet);ocx.hWnd=value; }
        }

        /// <summary>
        /// Overrides Control.Enabled using the stock Enabled dispatch id, -514. It stays browsable
        /// but is kept out of designer-generated code.
        /// </summary>
        [System.ComponentModel.Browsable(true),DispId(-514),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Boolean Enabled {
            // Returns the control's own flag only when ocx is attached and PropsValid() returns
            // true; otherwise it answers from the managed base, so this getter works before
            // attachment. For example, while ocx is still null, the value last stored by the
            // setter in base.Enabled is returned.
            get { if(ocx != null && PropsValid()) return ocx.Enabled; return base.Enabled; }
            // Updates the managed base first, then forwards to the control if one is attached, so
            // base.Enabled holds the latest assignment either way. When ocx is null the value
            // lives only in base.Enabled, and nothing in this class replays it to the control
            // later.
            set { base.Enabled = value;if(ocx != null) ocx.Enabled = value;}
        }

        /// <summary>
        /// First of the read-write pass-through properties. Each pairs a DispId with Hidden
        /// serialization, so values set in the property grid are not written into designer code,
        /// and each accessor forwards to the same-named ocx member after the null check.
        /// </summary>
        [DispId(1),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean ShowGroupBox {
            // Getter pattern used by every property from here down to FooterRows: throw when ocx
            // is null, otherwise return the control's value. Nothing is cached in this wrapper, so
            // every read is a call into the COM object.
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("ShowGroupBox", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.ShowGroupBox; }
            // Setter pattern for the read-write properties: the null check, then a direct
            // assignment on ocx. This wrapper raises no change notification of its own when a
            // property is set.
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("ShowGroupBox", AxHost.ActiveXInvokeKind.PropertySet);ocx.ShowGroupBox=value; }
        }

        /// <summary>
        /// Boolean switch on the control with DispId 2. Reading and writing both go through the
        /// same null check as ShowGroupBox.
        /// </summary>
        [DispId(2),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean PreviewMode {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("PreviewMode", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.PreviewMode; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("PreviewMode", AxHost.ActiveXInvokeKind.PropertySet);ocx.PreviewMode=value; }
        }

        /// <summary>
        /// The three AllowColumn properties starting here are independent booleans on the control.
        /// Setting one does not touch the others in this wrapper.
        /// </summary>
        [DispId(3),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean AllowColumnRemove {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("AllowColumnRemove", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.AllowColumnRemove; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("AllowColumnRemove", AxHost.ActiveXInvokeKind.PropertySet);ocx.AllowColumnRemove=value; }
        }

        [DispId(4),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean AllowColumnReorder {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("AllowColumnReorder", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.AllowColumnReorder; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("AllowColumnReorder", AxHost.ActiveXInvokeKind.PropertySet);ocx.AllowColumnReorder=value; }
        }

        [DispId(5),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean AllowColumnResize {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("AllowColumnResize", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.AllowColumnResize; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("AllowColumnResize", AxHost.ActiveXInvokeKind.PropertySet);ocx.AllowColumnResize=value; }
        }

        /// <summary>
        /// MultipleSelection is forwarded as is. MultiSelectionMode further down is a distinct
        /// property with its own dispatch id, and this wrapper does not link the two.
        /// </summary>
        [DispId(6),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean MultipleSelection {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("MultipleSelection", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.MultipleSelection; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("MultipleSelection", AxHost.ActiveXInvokeKind.PropertySet);ocx.MultipleSelection=value; }
        }

        /// <summary>
        /// ShowItemsInGroups and ShowItemsInGroupsPXDefault, declared later, are separate
        /// properties; writing one does not write the other here.
        /// </summary>
        [DispId(7),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean ShowItemsInGroups {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("ShowItemsInGroups", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.ShowItemsInGroups; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("ShowItemsInGroups", AxHost.ActiveXInvokeKind.PropertySet);ocx.ShowItemsInGroups=value; }
        }

        /// <summary>
        /// Typed with the interop enum XTPReportBorderStyle. Any integer cast to that enum is
        /// passed on by this wrapper without a range check.
        /// </summary>
        [DispId(8),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual XTPReportBorderStyle BorderStyle {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("BorderStyle", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.BorderStyle; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("BorderStyle", AxHost.ActiveXInvokeKind.PropertySet);ocx.BorderStyle=value; }
        }

        /// <summary>
        /// AllowColumnSort is a plain boolean pass-through; the sort state itself is reached
        /// through the read-only SortOrder property.
        /// </summary>
        [DispId(9),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean AllowColumnSort {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("AllowColumnSort", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.AllowColumnSort; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("AllowColumnSort", AxHost.ActiveXInvokeKind.PropertySet);ocx.AllowColumnSort=value; }
        }

        /// <summary>
        /// Object-valued and hidden from the property grid as well. The getter returns whatever
        /// object reference the control hands out, and the setter gives the caller's FieldChooser
        /// object to the control without checks here.
        /// </summary>
        [DispId(10),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public virtual FieldChooser FieldChooser {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("FieldChooser", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.FieldChooser; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("FieldChooser", AxHost.ActiveXInvokeKind.PropertySet);ocx.FieldChooser=value; }
        }

        [DispId(11),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean SkipGroupsFocus {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("SkipGroupsFocus", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.SkipGroupsFocus; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("SkipGroupsFocus", AxHost.ActiveXInvokeKind.PropertySet);ocx.SkipGroupsFocus=value; }
        }

        /// <summary>
        /// Icons follows the same object-valued pattern as FieldChooser: browsable false, hidden
        /// from serialization, forwarded in both directions.
        /// </summary>
        [DispId(12),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public virtual ImageManagerIcons Icons {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("Icons", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.Icons; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("Icons", AxHost.ActiveXInvokeKind.PropertySet);ocx.Icons=value; }
        }

        /// <summary>
        /// Reading returns the control's current focused row object; assigning hands a ReportRow to
        /// the control. This wrapper does not check that the row belongs to this control.
        /// </summary>
        [DispId(20),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public virtual ReportRow FocusedRow {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("FocusedRow", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.FocusedRow; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("FocusedRow", AxHost.ActiveXInvokeKind.PropertySet);ocx.FocusedRow=value; }
        }

        /// <summary>
        /// AllowEdit, FocusSubItems and EditOnClick are separate booleans on the control, each
        /// forwarded under its own dispatch id.
        /// </summary>
        [DispId(26),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean AllowEdit {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("AllowEdit", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.AllowEdit; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("AllowEdit", AxHost.ActiveXInvokeKind.PropertySet);ocx.AllowEdit=value; }
        }

        [DispId(27),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean FocusSubItems {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("FocusSubItems", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.FocusSubItems; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("FocusSubItems", AxHost.ActiveXInvokeKind.PropertySet);ocx.FocusSubItems=value; }
        }

        [DispId(28),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean EditOnClick {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("EditOnClick", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.EditOnClick; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("EditOnClick", AxHost.ActiveXInvokeKind.PropertySet);ocx.EditOnClick=value; }
        }

        /// <summary>
        /// AutoColumnSizing is forwarded unchanged; column width changes are announced through the
        /// separate ColumnWidthChanged event.
        /// </summary>
        [DispId(29),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean AutoColumnSizing {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("AutoColumnSizing", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.AutoColumnSizing; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("AutoColumnSizing", AxHost.ActiveXInvokeKind.PropertySet);ocx.AutoColumnSizing=value; }
        }

        [DispId(31),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean ShowHeader {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("ShowHeader", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.ShowHeader; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("ShowHeader", AxHost.ActiveXInvokeKind.PropertySet);ocx.ShowHeader=value; }
        }

        /// <summary>
        /// The filter string is handed to the control without any checks in this wrapper, and
        /// reading it returns the control's current text.
        /// </summary>
        [DispId(33),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.String FilterText {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("FilterText", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.FilterText; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("FilterText", AxHost.ActiveXInvokeKind.PropertySet);ocx.FilterText=value; }
        }

        /// <summary>
        /// Same shape as FocusedRow, but for the focused ReportColumn. The assigned column is not
        /// validated here.
        /// </summary>
        [DispId(35),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public virtual ReportColumn FocusedColumn {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("FocusedColumn", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.FocusedColumn; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("FocusedColumn", AxHost.ActiveXInvokeKind.PropertySet);ocx.FocusedColumn=value; }
        }

        /// <summary>
        /// A row index passed as Int32 with no bounds check in this wrapper, so any range rules
        /// belong to the control.
        /// </summary>
        [DispId(37),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Int32 TopRowIndex {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("TopRowIndex", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.TopRowIndex; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("TopRowIndex", AxHost.ActiveXInvokeKind.PropertySet);ocx.TopRowIndex=value; }
        }

        [DispId(42),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean ShowFooter {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("ShowFooter", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.ShowFooter; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("ShowFooter", AxHost.ActiveXInvokeKind.PropertySet);ocx.ShowFooter=value; }
        }

        /// <summary>
        /// Forwards to the control's RightToLeft member under the name CtlRightToLeft, which keeps
        /// it apart from the inherited Control.RightToLeft property of a different type. A failure
        /// before attachment reports the name CtlRightToLeft.
        /// </summary>
        [DispId(43),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean CtlRightToLeft {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("CtlRightToLeft", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.RightToLeft; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("CtlRightToLeft", AxHost.ActiveXInvokeKind.PropertySet);ocx.RightToLeft=value; }
        }

        /// <summary>
        /// RightToLeftReading is a separate boolean from CtlRightToLeft; each is written on its
        /// own.
        /// </summary>
        [DispId(44),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean RightToLeftReading {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("RightToLeftReading", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.RightToLeftReading; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("RightToLeftReading", AxHost.ActiveXInvokeKind.PropertySet);ocx.RightToLeftReading=value; }
        }

        /// <summary>
        /// A count passed as Int32 with no bounds check here; negative or oversized values reach
        /// the control as given.
        /// </summary>
        [DispId(45),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Int32 FreezeColumnsCount {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("FreezeColumnsCount", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.FreezeColumnsCount; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("FreezeColumnsCount", AxHost.ActiveXInvokeKind.PropertySet);ocx.FreezeColumnsCount=value; }
        }

        /// <summary>
        /// Locale value passed as Int32; this wrapper does no validation or conversion on it.
        /// </summary>
        [DispId(47),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Int32 SortLocale {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("SortLocale", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.SortLocale; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("SortLocale", AxHost.ActiveXInvokeKind.PropertySet);ocx.SortLocale=value; }
        }

        /// <summary>
        /// Boolean forwarded to the control's ReleaseOnDestroy member; this wrapper takes no action
        /// of its own on it.
        /// </summary>
        [DispId(48),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean ReleaseOnDestroy {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("ReleaseOnDestroy", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.ReleaseOnDestroy; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("ReleaseOnDestroy", AxHost.ActiveXInvokeKind.PropertySet);ocx.ReleaseOnDestroy=value; }
        }

        /// <summary>
        /// Typed with the interop enum OLEDropConstants. The OLE drag events below are separate
        /// from this setting in this wrapper.
        /// </summary>
        [DispId(50),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual OLEDropConstants OLEDropMode {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("OLEDropMode", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.OLEDropMode; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("OLEDropMode", AxHost.ActiveXInvokeKind.PropertySet);ocx.OLEDropMode=value; }
        }

        /// <summary>
        /// FullColumnScrolling is a plain boolean pass-through with DispId 55.
        /// </summary>
        [DispId(55),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean FullColumnScrolling {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("FullColumnScrolling", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.FullColumnScrolling; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("FullColumnScrolling", AxHost.ActiveXInvokeKind.PropertySet);ocx.FullColumnScrolling=value; }
        }

        /// <summary>
        /// Boolean pass-through for SendContextMenuForWholeHeaderArea; no event wiring changes here
        /// when it is set.
        /// </summary>
        [DispId(57),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean SendContextMenuForWholeHeaderArea {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("SendContextMenuForWholeHeaderArea", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.SendContextMenuForWholeHeaderArea; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("SendContextMenuForWholeHeaderArea", AxHost.ActiveXInvokeKind.PropertySet);ocx.SendContextMenuForWholeHeaderArea=value; }
        }

        /// <summary>
        /// Scroll step passed as Int32 without a range check.
        /// </summary>
        [DispId(100),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Int32 HScrollStep {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("HScrollStep", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.HScrollStep; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("HScrollStep", AxHost.ActiveXInvokeKind.PropertySet);ocx.HScrollStep=value; }
        }

        /// <summary>
        /// Declared with DispId 105 ahead of SortRecordChildren's 104. Declaration order does not
        /// affect dispatch, because the DispId value identifies each member.
        /// </summary>
        [DispId(105),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Int32 AutoVScrollTimerResolution {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("AutoVScrollTimerResolution", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.AutoVScrollTimerResolution; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("AutoVScrollTimerResolution", AxHost.ActiveXInvokeKind.PropertySet);ocx.AutoVScrollTimerResolution=value; }
        }

        /// <summary>
        /// SortRecordChildren, ReactivateOnSetFocus and FilterHiddenColumns on the following lines
        /// are each a boolean with its own dispatch id.
        /// </summary>
        [DispId(104),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean SortRecordChildren {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("SortRecordChildren", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.SortRecordChildren; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("SortRecordChildren", AxHost.ActiveXInvokeKind.PropertySet);ocx.SortRecordChildren=value; }
        }

        [DispId(101),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean ReactivateOnSetFocus {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("ReactivateOnSetFocus", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.ReactivateOnSetFocus; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("ReactivateOnSetFocus", AxHost.ActiveXInvokeKind.PropertySet);ocx.ReactivateOnSetFocus=value; }
        }

        [DispId(102),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean FilterHiddenColumns {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("FilterHiddenColumns", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.FilterHiddenColumns; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("FilterHiddenColumns", AxHost.ActiveXInvokeKind.PropertySet);ocx.FilterHiddenColumns=value; }
        }

        [DispId(103),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean ShowItemsInGroupsPXDefault {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("ShowItemsInGroupsPXDefault", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.ShowItemsInGroupsPXDefault; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("ShowItemsInGroupsPXDefault", AxHost.ActiveXInvokeKind.PropertySet);ocx.ShowItemsInGroupsPXDefault=value; }
        }

        /// <summary>
        /// ShowHeaderRows and ShowFooterRows toggle the control's extra header and footer row
        /// areas. Their contents are reached through HeaderRecords, FooterRecords, HeaderRows and
        /// FooterRows.
        /// </summary>
        [DispId(62),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean ShowHeaderRows {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("ShowHeaderRows", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.ShowHeaderRows; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("ShowHeaderRows", AxHost.ActiveXInvokeKind.PropertySet);ocx.ShowHeaderRows=value; }
        }

        [DispId(63),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean ShowFooterRows {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("ShowFooterRows", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.ShowFooterRows; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("ShowFooterRows", AxHost.ActiveXInvokeKind.PropertySet);ocx.ShowFooterRows=value; }
        }

        /// <summary>
        /// PinFooterRows is forwarded independently of ShowFooterRows; this wrapper enforces no
        /// dependency between them.
        /// </summary>
        [DispId(64),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean PinFooterRows {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("PinFooterRows", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.PinFooterRows; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("PinFooterRows", AxHost.ActiveXInvokeKind.PropertySet);ocx.PinFooterRows=value; }
        }

        /// <summary>
        /// The header and footer edit, access and selection flags on the next lines come in pairs,
        /// one per area, each forwarded under its own dispatch id.
        /// </summary>
        [DispId(67),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean HeaderRowsAllowEdit {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("HeaderRowsAllowEdit", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.HeaderRowsAllowEdit; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("HeaderRowsAllowEdit", AxHost.ActiveXInvokeKind.PropertySet);ocx.HeaderRowsAllowEdit=value; }
        }

        [DispId(68),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean FooterRowsAllowEdit {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("FooterRowsAllowEdit", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.FooterRowsAllowEdit; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("FooterRowsAllowEdit", AxHost.ActiveXInvokeKind.PropertySet);ocx.FooterRowsAllowEdit=value; }
        }

        /// <summary>
        /// SelectionEnable and ShowRowFocus are plain boolean pass-throughs.
        /// </summary>
        [DispId(70),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean SelectionEnable {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("SelectionEnable", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.SelectionEnable; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("SelectionEnable", AxHost.ActiveXInvokeKind.PropertySet);ocx.SelectionEnable=value; }
        }

        [DispId(71),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean ShowRowFocus {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("ShowRowFocus", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.ShowRowFocus; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("ShowRowFocus", AxHost.ActiveXInvokeKind.PropertySet);ocx.ShowRowFocus=value; }
        }

        [DispId(78),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean HeaderRowsAllowAccess {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("HeaderRowsAllowAccess", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.HeaderRowsAllowAccess; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("HeaderRowsAllowAccess", AxHost.ActiveXInvokeKind.PropertySet);ocx.HeaderRowsAllowAccess=value; }
        }

        [DispId(79),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean FooterRowsAllowAccess {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("FooterRowsAllowAccess", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.FooterRowsAllowAccess; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("FooterRowsAllowAccess", AxHost.ActiveXInvokeKind.PropertySet);ocx.FooterRowsAllowAccess=value; }
        }

        /// <summary>
        /// Typed with the interop enum XTPReportWatermarkAlignment. It is forwarded separately from
        /// the bitmap set by SetWatermarkBitmap or SetWatermarkBitmapFromFile.
        /// </summary>
        [DispId(80),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual XTPReportWatermarkAlignment WatermarkAlignment {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("WatermarkAlignment", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.WatermarkAlignment; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("WatermarkAlignment", AxHost.ActiveXInvokeKind.PropertySet);ocx.WatermarkAlignment=value; }
        }

        [DispId(81),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean HeaderRowsEnableSelection {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("HeaderRowsEnableSelection", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.HeaderRowsEnableSelection; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("HeaderRowsEnableSelection", AxHost.ActiveXInvokeKind.PropertySet);ocx.HeaderRowsEnableSelection=value; }
        }

        [DispId(82),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean FooterRowsEnableSelection {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("FooterRowsEnableSelection", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.FooterRowsEnableSelection; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("FooterRowsEnableSelection", AxHost.ActiveXInvokeKind.PropertySet);ocx.FooterRowsEnableSelection=value; }
        }

        /// <summary>
        /// A column count passed as Int32 without bounds checks here.
        /// </summary>
        [DispId(84),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Int32 DisableReorderColumnsCount {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("DisableReorderColumnsCount", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.DisableReorderColumnsCount; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("DisableReorderColumnsCount", AxHost.ActiveXInvokeKind.PropertySet);ocx.DisableReorderColumnsCount=value; }
        }

        [DispId(85),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean MultiSelectionMode {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("MultiSelectionMode", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.MultiSelectionMode; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("MultiSelectionMode", AxHost.ActiveXInvokeKind.PropertySet);ocx.MultiSelectionMode=value; }
        }

        /// <summary>
        /// Object-valued, browsable false: returns or replaces the control's ReportDataManager
        /// reference.
        /// </summary>
        [DispId(88),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public virtual ReportDataManager DataManager {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("DataManager", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.DataManager; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("DataManager", AxHost.ActiveXInvokeKind.PropertySet);ocx.DataManager=value; }
        }

        /// <summary>
        /// Typed with the interop enum XTPReportFilterMode; it is separate from FilterText and
        /// FilterHiddenColumns.
        /// </summary>
        [DispId(91),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual XTPReportFilterMode RecordsTreeFilterMode {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("RecordsTreeFilterMode", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.RecordsTreeFilterMode; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("RecordsTreeFilterMode", AxHost.ActiveXInvokeKind.PropertySet);ocx.RecordsTreeFilterMode=value; }
        }

        /// <summary>
        /// EnableMarkup is the last read-write property. From Columns on, the properties have
        /// getters only.
        /// </summary>
        [DispId(89),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean EnableMarkup {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("EnableMarkup", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.EnableMarkup; }
            set { if(ocx == null) throw new AxHost.InvalidActiveXStateException("EnableMarkup", AxHost.ActiveXInvokeKind.PropertySet);ocx.EnableMarkup=value; }
        }


        /// <summary>
        /// Start of the read-only properties. They have no setter, so assigning them does not
        /// compile. Columns returns the control's column collection object.
        /// </summary>
        [DispId(13),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public virtual ReportColumns Columns {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("Columns", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.Columns; }
        }

        /// <summary>
        /// Returns the control's record collection object. HeaderRecords and FooterRecords further
        /// down share the ReportRecords type but are separate properties.
        /// </summary>
        [DispId(14),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public virtual ReportRecords Records {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("Records", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.Records; }
        }

        /// <summary>
        /// PaintManager is a read-only object reference and is hidden from the property grid.
        /// </summary>
        [DispId(16),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public virtual ReportPaintManager PaintManager {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("PaintManager", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.PaintManager; }
        }

        /// <summary>
        /// Row collection of the control. HeaderRows and FooterRows are separate properties of the
        /// same ReportRows type.
        /// </summary>
        [DispId(18),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public virtual ReportRows Rows {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("Rows", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.Rows; }
        }

        /// <summary>
        /// Returns the control's selected-rows collection object.
        /// </summary>
        [DispId(19),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public virtual ReportSelectedRows SelectedRows {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("SelectedRows", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.SelectedRows; }
        }

        /// <summary>
        /// SortOrder and GroupsOrder both use the ReportColumnOrder type but read different members
        /// of the control.
        /// </summary>
        [DispId(21),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public virtual ReportColumnOrder SortOrder {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("SortOrder", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.SortOrder; }
        }

        [DispId(22),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public virtual ReportColumnOrder GroupsOrder {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("GroupsOrder", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.GroupsOrder; }
        }

        /// <summary>
        /// Read-only object references for navigation, tooltip context and print settings follow,
        /// all hidden from the property grid.
        /// </summary>
        [DispId(46),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public virtual ReportNavigator Navigator {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("Navigator", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.Navigator; }
        }

        [DispId(39),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public virtual ToolTipContext ToolTipContext {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("ToolTipContext", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.ToolTipContext; }
        }

        [DispId(51),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public virtual ReportPrintOptions PrintOptions {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("PrintOptions", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.PrintOptions; }
        }

        [DispId(56),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public virtual XtremePrintPreviewOptions PrintPreviewOptions {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("PrintPreviewOptions", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.PrintPreviewOptions; }
        }

        /// <summary>
        /// Unlike the object-valued properties, CanCut, CanCopy and CanPaste are not marked
        /// Browsable(false), so they appear as read-only values in the property grid. Reading them
        /// there before attachment throws.
        /// </summary>
        [DispId(120),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean CanCut {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("CanCut", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.CanCut; }
        }

        [DispId(121),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean CanCopy {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("CanCopy", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.CanCopy; }
        }

        [DispId(122),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean CanPaste {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("CanPaste", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.CanPaste; }
        }

        /// <summary>
        /// Count read as Int32 straight from the control.
        /// </summary>
        [DispId(130),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Int32 PopulatedRecordsCount {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("PopulatedRecordsCount", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.PopulatedRecordsCount; }
        }

        /// <summary>
        /// Forwards to the control's EditMode member under the name CtlEditMode; a failure before
        /// attachment reports CtlEditMode.
        /// </summary>
        [DispId(131),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Boolean CtlEditMode {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("CtlEditMode", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.EditMode; }
        }

        /// <summary>
        /// Handle of the in-place editor, carried as a 32-bit integer per ComAliasName and hidden
        /// from the property grid.
        /// </summary>
        [DispId(137),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false),ComAliasName("System.Int32")]
        public virtual System.Int32 InplaceEditHwnd {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("InplaceEditHwnd", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.InplaceEditHwnd; }
        }

        /// <summary>
        /// HeaderRecords and FooterRecords return separate record collections of the same type as
        /// Records.
        /// </summary>
        [DispId(60),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public virtual ReportRecords HeaderRecords {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("HeaderRecords", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.HeaderRecords; }
        }

        [DispId(61),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public virtual ReportRecords FooterRecords {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("FooterRecords", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.FooterRecords; }
        }

        /// <summary>
        /// HeaderRows and FooterRows are the last read-only properties before the event
        /// declarations.
        /// </summary>
        [DispId(65),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public virtual ReportRows HeaderRows {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("HeaderRows", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.HeaderRows; }
        }

        [DispId(66),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public virtual ReportRows FooterRows {
            get { if(ocx == null) throw new AxHost.InvalidActiveXStateException("FooterRows", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.FooterRows; }
        }

        /// <summary>
        /// Explicit add and remove accessors store handlers in the private field. Subscribing
        /// therefore only touches managed state and works whether or not the control is attached.
        /// </summary>
        public event _DReportControlEvents_ColumnClickEventHandler ColumnClick {
		    // Synchronized on an instance accessor locks this object, so concurrent adds and
		    // removes on any event of this control are serialized against each other.
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_ColumnClickEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_ColumnClickEvent -= value; }
        }

        /// <summary>
        /// RowRClick and RowDblClick are separate events, each with its own delegate type and
        /// field.
        /// </summary>
        public event _DReportControlEvents_RowRClickEventHandler RowRClick {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_RowRClickEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_RowRClickEvent -= value; }
        }

        public event _DReportControlEvents_RowDblClickEventHandler RowDblClick {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_RowDblClickEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_RowDblClickEvent -= value; }
        }

        /// <summary>
        /// SelectionChanged is exposed with the standard EventHandler type, so any handler taking
        /// object and EventArgs can be attached.
        /// </summary>
        public event EventHandler SelectionChanged {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_SelectionChangedEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_SelectionChangedEvent -= value; }
        }

        /// <summary>
        /// Named KeyDownEvent so that it does not replace the inherited Control.KeyDown event.
        /// Handlers on Control.KeyDown are not invoked from this list.
        /// </summary>
        public event _DReportControlEvents_KeyDownEventHandler KeyDownEvent {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_KeyDownEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_KeyDownEvent -= value; }
        }

        /// <summary>
        /// KeyUpEvent is kept apart from Control.KeyUp in the same way.
        /// </summary>
        public event _DReportControlEvents_KeyUpEventHandler KeyUpEvent {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_KeyUpEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_KeyUpEvent -= value; }
        }

        /// <summary>
        /// ItemCheck handlers are stored in their own field and called by RaiseOnItemCheck.
        /// </summary>
        public event _DReportControlEvents_ItemCheckEventHandler ItemCheck {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_ItemCheckEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_ItemCheckEvent -= value; }
        }

        /// <summary>
        /// BeforeDrawRow follows the same synchronized add and remove pattern as ColumnClick.
        /// </summary>
        public event _DReportControlEvents_BeforeDrawRowEventHandler BeforeDrawRow {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_BeforeDrawRowEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_BeforeDrawRowEvent -= value; }
        }

        /// <summary>
        /// Plain EventHandler event. ColumnOrderChangedEx below is a separate event with its own
        /// argument type.
        /// </summary>
        public event EventHandler ColumnOrderChanged {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_ColumnOrderChangedEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_ColumnOrderChangedEvent -= value; }
        }

        public event _DReportControlEvents_ColumnOrderChangedExEventHandler ColumnOrderChangedEx {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_ColumnOrderChangedExEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_ColumnOrderChangedExEvent -= value; }
        }

        /// <summary>
        /// SortOrderChanged uses EventHandler; subscribers receive whatever sender and EventArgs
        /// the raise method is given.
        /// </summary>
        public event EventHandler SortOrderChanged {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_SortOrderChangedEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_SortOrderChangedEvent -= value; }
        }

        /// <summary>
        /// ValueChanged is separate from ValueChanging and ValueChangingV, each with its own
        /// delegate type.
        /// </summary>
        public event _DReportControlEvents_ValueChangedEventHandler ValueChanged {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_ValueChangedEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_ValueChangedEvent -= value; }
        }

        /// <summary>
        /// InplaceButtonDown handlers live in their own field and are invoked by
        /// RaiseOnInplaceButtonDown.
        /// </summary>
        public event _DReportControlEvents_InplaceButtonDownEventHandler InplaceButtonDown {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_InplaceButtonDownEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_InplaceButtonDownEvent -= value; }
        }

        /// <summary>
        /// MouseMoveEvent, MouseDownEvent and MouseUpEvent carry an Event suffix and are distinct
        /// from the inherited Control mouse events.
        /// </summary>
        public event _DReportControlEvents_MouseMoveEventHandler MouseMoveEvent {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_MouseMoveEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_MouseMoveEvent -= value; }
        }

        public event _DReportControlEvents_MouseDownEventHandler MouseDownEvent {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_MouseDownEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_MouseDownEvent -= value; }
        }

        public event _DReportControlEvents_MouseUpEventHandler MouseUpEvent {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_MouseUpEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_MouseUpEvent -= value; }
        }

        /// <summary>
        /// DrawItem and DrawItemV are separate events; subscribing to one has no effect on the
        /// other.
        /// </summary>
        public event _DReportControlEvents_DrawItemEventHandler DrawItem {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_DrawItemEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_DrawItemEvent -= value; }
        }

        public event _DReportControlEvents_DrawItemVEventHandler DrawItemV {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_DrawItemVEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_DrawItemVEvent -= value; }
        }

        /// <summary>
        /// MeasureRow and MeasureRowV each keep their own handler list.
        /// </summary>
        public event _DReportControlEvents_MeasureRowEventHandler MeasureRow {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_MeasureRowEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_MeasureRowEvent -= value; }
        }

        public event _DReportControlEvents_MeasureRowVEventHandler MeasureRowV {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_MeasureRowVEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_MeasureRowVEvent -= value; }
        }

        /// <summary>
        /// RowExpanded follows the standard synchronized accessor pattern.
        /// </summary>
        public event _DReportControlEvents_RowExpandedEventHandler RowExpanded {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_RowExpandedEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_RowExpandedEvent -= value; }
        }

        /// <summary>
        /// RequestEdit and RequestEditV are independent events with different argument types.
        /// </summary>
        public event _DReportControlEvents_RequestEditEventHandler RequestEdit {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_RequestEditEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_RequestEditEvent -= value; }
        }

        public event _DReportControlEvents_RequestEditVEventHandler RequestEditV {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_RequestEditVEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_RequestEditVEvent -= value; }
        }

        /// <summary>
        /// The copy and paste notifications here and on the next two events each have their own
        /// field and raise method.
        /// </summary>
        public event _DReportControlEvents_BeforeCopyToTextEventHandler BeforeCopyToText {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_BeforeCopyToTextEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_BeforeCopyToTextEvent -= value; }
        }

        public event _DReportControlEvents_BeforePasteFromTextEventHandler BeforePasteFromText {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_BeforePasteFromTextEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_BeforePasteFromTextEvent -= value; }
        }

        public event _DReportControlEvents_BeforePasteEventHandler BeforePaste {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_BeforePasteEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_BeforePasteEvent -= value; }
        }

        /// <summary>
        /// ValueChanging and ValueChangingV are two distinct events.
        /// </summary>
        public event _DReportControlEvents_ValueChangingEventHandler ValueChanging {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_ValueChangingEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_ValueChangingEvent -= value; }
        }

        public event _DReportControlEvents_ValueChangingVEventHandler ValueChangingV {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_ValueChangingVEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_ValueChangingVEvent -= value; }
        }

        /// <summary>
        /// PreviewKeyDownEvent is distinct from the inherited Control.PreviewKeyDown event;
        /// PreviewKeyDownV below is a third, separate list.
        /// </summary>
        public event _DReportControlEvents_PreviewKeyDownEventHandler PreviewKeyDownEvent {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_PreviewKeyDownEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_PreviewKeyDownEvent -= value; }
        }

        public event _DReportControlEvents_PreviewKeyDownVEventHandler PreviewKeyDownV {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_PreviewKeyDownVEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_PreviewKeyDownVEvent -= value; }
        }

        /// <summary>
        /// BeginDrag handlers are stored in their own field.
        /// </summary>
        public event _DReportControlEvents_BeginDragEventHandler BeginDrag {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_BeginDragEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_BeginDragEvent -= value; }
        }

        /// <summary>
        /// DropRecords and DropRecordsEx are separate; DropRecordsEx appears further down with its
        /// own delegate type.
        /// </summary>
        public event _DReportControlEvents_DropRecordsEventHandler DropRecords {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_DropRecordsEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_DropRecordsEvent -= value; }
        }

        /// <summary>
        /// EditCanceled follows the standard pattern.
        /// </summary>
        public event _DReportControlEvents_EditCanceledEventHandler EditCanceled {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_EditCanceledEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_EditCanceledEvent -= value; }
        }

        /// <summary>
        /// HyperlinkClick handlers are invoked by RaiseOnHyperlinkClick with the arguments it
        /// receives.
        /// </summary>
        public event _DReportControlEvents_HyperlinkClickEventHandler HyperlinkClick {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_HyperlinkClickEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_HyperlinkClickEvent -= value; }
        }

        /// <summary>
        /// DrawPreviewItem and DrawPreviewItemV each keep their own handler list.
        /// </summary>
        public event _DReportControlEvents_DrawPreviewItemEventHandler DrawPreviewItem {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_DrawPreviewItemEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_DrawPreviewItemEvent -= value; }
        }

        public event _DReportControlEvents_DrawPreviewItemVEventHandler DrawPreviewItemV {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_DrawPreviewItemVEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_DrawPreviewItemVEvent -= value; }
        }

        /// <summary>
        /// ConstraintSelecting follows the standard synchronized accessor pattern.
        /// </summary>
        public event _DReportControlEvents_ConstraintSelectingEventHandler ConstraintSelecting {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_ConstraintSelectingEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_ConstraintSelectingEvent -= value; }
        }

        /// <summary>
        /// OLEDragOver and OLEDragDrop are plain pass-through events; OLEDropMode is set separately
        /// as a property.
        /// </summary>
        public event _DReportControlEvents_OLEDragOverEventHandler OLEDragOver {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_OLEDragOverEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_OLEDragOverEvent -= value; }
        }

        public event _DReportControlEvents_OLEDragDropEventHandler OLEDragDrop {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_OLEDragDropEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_OLEDragDropEvent -= value; }
        }

        /// <summary>
        /// GetToolTipInfo handlers are stored in their own field and called by
        /// RaiseOnGetToolTipInfo.
        /// </summary>
        public event _DReportControlEvents_GetToolTipInfoEventHandler GetToolTipInfo {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_GetToolTipInfoEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_GetToolTipInfoEvent -= value; }
        }

        /// <summary>
        /// RecordsDropped, DropRecordsEx and DragDropCompleted each have their own list, separate
        /// from DropRecords.
        /// </summary>
        public event _DReportControlEvents_RecordsDroppedEventHandler RecordsDropped {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_RecordsDroppedEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_RecordsDroppedEvent -= value; }
        }

        public event _DReportControlEvents_DropRecordsExEventHandler DropRecordsEx {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_DropRecordsExEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_DropRecordsExEvent -= value; }
        }

        /// <summary>
        /// FocusChanging and FocusChangingV are distinct events.
        /// </summary>
        public event _DReportControlEvents_FocusChangingEventHandler FocusChanging {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_FocusChangingEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_FocusChangingEvent -= value; }
        }

        public event _DReportControlEvents_FocusChangingVEventHandler FocusChangingV {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_FocusChangingVEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_FocusChangingVEvent -= value; }
        }

        public event _DReportControlEvents_DragDropCompletedEventHandler DragDropCompleted {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_DragDropCompletedEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_DragDropCompletedEvent -= value; }
        }

        /// <summary>
        /// BeginEdit follows the same pattern as the other events.
        /// </summary>
        public event _DReportControlEvents_BeginEditEventHandler BeginEdit {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_BeginEditEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_BeginEditEvent -= value; }
        }

        /// <summary>
        /// InplaceEditChanging and InplaceEditChangingV each keep their own handler list.
        /// </summary>
        public event _DReportControlEvents_InplaceEditChangingEventHandler InplaceEditChanging {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_InplaceEditChangingEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_InplaceEditChangingEvent -= value; }
        }

        public event _DReportControlEvents_InplaceEditChangingVEventHandler InplaceEditChangingV {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_InplaceEditChangingVEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_InplaceEditChangingVEvent -= value; }
        }

        /// <summary>
        /// MeasurePreviewItem and MeasurePreviewItemV are separate events.
        /// </summary>
        public event _DReportControlEvents_MeasurePreviewItemEventHandler MeasurePreviewItem {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_MeasurePreviewItemEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_MeasurePreviewItemEvent -= value; }
        }

        public event _DReportControlEvents_MeasurePreviewItemVEventHandler MeasurePreviewItemV {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_MeasurePreviewItemVEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_MeasurePreviewItemVEvent -= value; }
        }

        /// <summary>
        /// DragOverRecords handlers are called by RaiseOnDragOverRecords.
        /// </summary>
        public event _DReportControlEvents_DragOverRecordsEventHandler DragOverRecords {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_DragOverRecordsEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_DragOverRecordsEvent -= value; }
        }

        /// <summary>
        /// ColumnWidthChanged handlers are stored in their own field.
        /// </summary>
        public event _DReportControlEvents_ColumnWidthChangedEventHandler ColumnWidthChanged {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_ColumnWidthChangedEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_ColumnWidthChangedEvent -= value; }
        }

        /// <summary>
        /// Plain EventHandler event; GroupOrderChangedEx is a separate event with a generated
        /// argument class.
        /// </summary>
        public event EventHandler GroupOrderChanged {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_GroupOrderChangedEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_GroupOrderChangedEvent -= value; }
        }

        public event _DReportControlEvents_GroupOrderChangedExEventHandler GroupOrderChangedEx {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_GroupOrderChangedExEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_GroupOrderChangedExEvent -= value; }
        }

        /// <summary>
        /// Last event declaration; its handlers are invoked by RaiseOnItemButtonClick.
        /// </summary>
        public event _DReportControlEvents_ItemButtonClickEventHandler ItemButtonClick {
		    [MethodImpl(MethodImplOptions.Synchronized)]
            add { _DReportControlEvents_ItemButtonClickEvent += value; }
		    [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _DReportControlEvents_ItemButtonClickEvent -= value; }
        }


/// <summary>
/// Public methods from here on share one shape: throw InvalidActiveXStateException with
/// MethodInvoke when ocx is null, otherwise call the same-named ocx method. Row and column are
/// passed on unchecked.
/// </summary>
public virtual void EditItem(ReportRow row, ReportColumn column) {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("EditItem", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.EditItem(row, column);
        }
/// <summary>
/// The flags value is an interop enum and is passed on without a range check.
/// </summary>
public virtual void SetCustomDraw(XTPReportCustomDraw flags) {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("SetCustomDraw", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.SetCustomDraw(flags);
        }
/// <summary>
/// The device context handle is taken as Int32 and forwarded without validation.
/// </summary>
public virtual void PrintReport(Int32 lHDC) {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("PrintReport", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.PrintReport(lHDC);
        }
/// <summary>
/// Forwards the dialog flag to the control's PrintReport2.
/// </summary>
public virtual void PrintReport2(System.Boolean showPrintDialog) {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("PrintReport2", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.PrintReport2(showPrintDialog);
        }
/// <summary>
/// Hands the PropExchange object straight to the control; no exchange logic runs in this wrapper.
/// </summary>
public virtual void DoPropExchange(PropExchange pPX) {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("DoPropExchange", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.DoPropExchange(pPX);
        }
/// <summary>
/// Forwards the dialog flag to the control's PrintPreview.
/// </summary>
public virtual void PrintPreview(System.Boolean showPrintDialog) {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("PrintPreview", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.PrintPreview(showPrintDialog);
        }
/// <summary>
/// Returns the boolean produced by the control; the local only holds it until the return.
/// </summary>
public virtual System.Boolean ShowPrintPageSetup() {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("ShowPrintPageSetup", AxHost.ActiveXInvokeKind.MethodInvoke);
            System.Boolean ret=ocx.ShowPrintPageSetup();
            return ret;
        }
/// <summary>
/// Returns the record object created by the control without wrapping it.
/// </summary>
public virtual XtremeReportControl.ReportRecord AddRecord() {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("AddRecord", AxHost.ActiveXInvokeKind.MethodInvoke);
            XtremeReportControl.ReportRecord ret=ocx.AddRecord();
            return ret;
        }
/// <summary>
/// The index goes to the control unchecked, and the returned record is passed back as is.
/// </summary>
public virtual XtremeReportControl.ReportRecord InsertRecord(System.Int32 index) {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("InsertRecord", AxHost.ActiveXInvokeKind.MethodInvoke);
            XtremeReportControl.ReportRecord ret=ocx.InsertRecord(index);
            return ret;
        }
/// <summary>
/// Returns the control's boolean result for removing the given record; the record is not checked
/// here.
/// </summary>
public virtual System.Boolean RemoveRecordEx(ReportRecord record) {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("RemoveRecordEx", AxHost.ActiveXInvokeKind.MethodInvoke);
            System.Boolean ret=ocx.RemoveRecordEx(record);
            return ret;
        }
/// <summary>
/// Same as RemoveRecordEx but for a row; the control's boolean result is returned unchanged.
/// </summary>
public virtual System.Boolean RemoveRowEx(ReportRow row) {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("RemoveRowEx", AxHost.ActiveXInvokeKind.MethodInvoke);
            System.Boolean ret=ocx.RemoveRowEx(row);
            return ret;
        }
/// <summary>
/// Cut, Copy and Paste do not consult CanCut, CanCopy or CanPaste in this wrapper; callers read
/// those separately.
/// </summary>
public virtual void Cut() {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("Cut", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.Cut();
        }
public virtual void Copy() {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("Copy", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.Copy();
        }
public virtual void Paste() {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("Paste", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.Paste();
        }
/// <summary>
/// Returns the control's integer result for the clipboard string and drag-drop enum it was given.
/// </summary>
public virtual System.Int32 EnableDragDrop(System.String clipboardString, XTPReportDragDrop dragDrop) {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("EnableDragDrop", AxHost.ActiveXInvokeKind.MethodInvoke);
            System.Int32 ret=ocx.EnableDragDrop(clipboardString, dragDrop);
            return ret;
        }
/// <summary>
/// The argument is typed Object, which COM interop marshals as a VARIANT; whatever the caller boxes
/// is forwarded.
/// </summary>
public virtual XtremeReportControl.ReportRecords CreateRecordsFromDropArray(Object byteArray) {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("CreateRecordsFromDropArray", AxHost.ActiveXInvokeKind.MethodInvoke);
            XtremeReportControl.ReportRecords ret=ocx.CreateRecordsFromDropArray(byteArray);
            return ret;
        }
/// <summary>
/// Returns a records collection object created by the control.
/// </summary>
public virtual XtremeReportControl.ReportRecords CreateRecords() {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("CreateRecords", AxHost.ActiveXInvokeKind.MethodInvoke);
            XtremeReportControl.ReportRecords ret=ocx.CreateRecords();
            return ret;
        }
/// <summary>
/// Returns the control's integer result for dragging the given records.
/// </summary>
public virtual System.Int32 DragRecords(XtremeReportControl.ReportRecords records) {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("DragRecords", AxHost.ActiveXInvokeKind.MethodInvoke);
            System.Int32 ret=ocx.DragRecords(records);
            return ret;
        }
/// <summary>
/// The window handle is taken as Int32 and forwarded unchanged.
/// </summary>
public virtual void SetFieldChooserHandle(System.Int32 hWnd) {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("SetFieldChooserHandle", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.SetFieldChooserHandle(hWnd);
        }
/// <summary>
/// Both scroll bar handles are taken as Int32 and forwarded unchanged.
/// </summary>
public virtual void SetScrollBars(System.Int32 hScrollBar, System.Int32 vScrollBar) {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("SetScrollBars", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.SetScrollBars(hScrollBar, vScrollBar);
        }
/// <summary>
/// Also the callback registered in the constructor, so the about-box request fails the same way as
/// other calls before attachment.
/// </summary>
public virtual void AboutBox() {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("AboutBox", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.AboutBox();
        }
/// <summary>
/// Returns the control's boolean result; the bitmap handle and transparency go through unchecked.
/// </summary>
public virtual System.Boolean SetWatermarkBitmap(System.Int32 handle, System.Int32 transparency) {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("SetWatermarkBitmap", AxHost.ActiveXInvokeKind.MethodInvoke);
            System.Boolean ret=ocx.SetWatermarkBitmap(handle, transparency);
            return ret;
        }
/// <summary>
/// The path is forwarded without any file checks in this wrapper, and the control's boolean result
/// is returned.
/// </summary>
public virtual System.Boolean SetWatermarkBitmapFromFile(System.String path, System.Int32 transparency) {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("SetWatermarkBitmapFromFile", AxHost.ActiveXInvokeKind.MethodInvoke);
            System.Boolean ret=ocx.SetWatermarkBitmapFromFile(path, transparency);
            return ret;
        }
/// <summary>
/// AddRecordEx, AddRecordEx2 and AddRecordEx3 each forward to the same-named control method with
/// the arguments given.
/// </summary>
public virtual void AddRecordEx(XtremeReportControl.ReportRecord record) {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("AddRecordEx", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.AddRecordEx(record);
        }
public virtual void AddRecordEx2(XtremeReportControl.ReportRecord record, XtremeReportControl.ReportRecord pParentRecord) {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("AddRecordEx2", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.AddRecordEx2(record, pParentRecord);
        }
/// <summary>
/// childIndex is typed Object and is marshalled as a VARIANT, so a boxed number or other value is
/// passed through as is.
/// </summary>
public virtual void AddRecordEx3(XtremeReportControl.ReportRecord record, XtremeReportControl.ReportRecord pParentRecord, Object childIndex) {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("AddRecordEx3", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.AddRecordEx3(record, pParentRecord, childIndex);
        }
/// <summary>
/// Forwards the record and the updateChildren flag; nothing is done in this wrapper.
/// </summary>
public virtual void UpdateRecord(XtremeReportControl.ReportRecord record, System.Boolean updateChildren) {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("UpdateRecord", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.UpdateRecord(record, updateChildren);
        }
/// <summary>
/// The four coordinates are ref parameters, passed by reference so the control's call can write the
/// rectangle into the caller's variables. They need to be initialized before the call.
/// </summary>
public virtual void GetElementRect(XTPReportElementRect flags, ref Int32 left, ref Int32 top, ref Int32 right, ref Int32 bottom) {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("GetElementRect", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.GetElementRect(flags, ref left, ref top, ref right, ref bottom);
        }
/// <summary>
/// PopulateHeaderRows and PopulateFooterRows forward to the control with no arguments.
/// </summary>
public virtual void PopulateHeaderRows() {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("PopulateHeaderRows", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.PopulateHeaderRows();
        }
public virtual void PopulateFooterRows() {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("PopulateFooterRows", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.PopulateFooterRows();
        }
/// <summary>
/// Returns an untyped object, so callers must cast the result themselves.
/// </summary>
public virtual System.Object CreatePrintView() {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("CreatePrintView", AxHost.ActiveXInvokeKind.MethodInvoke);
            System.Object ret=ocx.CreatePrintView();
            return ret;
        }
/// <summary>
/// Populate and Redraw forward directly to the control.
/// </summary>
public virtual void Populate() {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("Populate", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.Populate();
        }
public virtual void Redraw() {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("Redraw", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.Redraw();
        }
/// <summary>
/// The image list is typed Object and marshalled as a VARIANT.
/// </summary>
public virtual void SetImageList(System.Object imageList) {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("SetImageList", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.SetImageList(imageList);
        }
/// <summary>
/// Returns the string the control produces, without any processing here.
/// </summary>
public virtual System.String SaveSettings() {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("SaveSettings", AxHost.ActiveXInvokeKind.MethodInvoke);
            System.String ret=ocx.SaveSettings();
            return ret;
        }
/// <summary>
/// The profile string is forwarded unchanged.
/// </summary>
public virtual void LoadSettings(System.String profile) {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("LoadSettings", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.LoadSettings(profile);
        }
/// <summary>
/// The coordinates are passed unchecked, and the control's hit-test object is returned as is.
/// </summary>
public virtual XtremeReportControl.ReportHitTestInfo HitTest(Int32 x, Int32 y) {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("HitTest", AxHost.ActiveXInvokeKind.MethodInvoke);
            XtremeReportControl.ReportHitTestInfo ret=ocx.HitTest(x, y);
            return ret;
        }
/// <summary>
/// The row count is taken as Int32 and forwarded without validation.
/// </summary>
public virtual void SetVirtualMode(System.Int32 rowCount) {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("SetVirtualMode", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.SetVirtualMode(rowCount);
        }
/// <summary>
/// Forwards the enable flag to the control.
/// </summary>
public virtual void EnableToolTips(System.Boolean enable) {
            if(ocx == null) throw new AxHost.InvalidActiveXStateException("EnableToolTips", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.EnableToolTips(enable);
        }
/// <summary>
/// Creates the sink around this instance and connects it to the control's _DReportControlEvents
/// connection point. Any exception, including one from a null ocx, is caught and ignored, which
/// leaves the sink unconnected with no error reported.
/// </summary>
protected override void CreateSink() {
            try {
                // The multicaster receives this control so that it can reach the internal RaiseOn
                // methods.
                eventMulticaster = new AxReportControlEventMulticaster(this);
                // Assigning cookie only after the connection succeeds means a failure here leaves
                // cookie null.
                cookie = new AxHost.ConnectionPointCookie(ocx, eventMulticaster, typeof(XtremeReportControl._DReportControlEvents));
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Disconnects the sink through the stored cookie. Exceptions are swallowed, including the
        /// one raised when cookie is null because CreateSink failed.
        /// </summary>
        protected override void DetachSink() {
            try {
                // Disconnecting does not clear the delegate fields, so handlers attached to the
                // public events remain registered on this wrapper.
                cookie.Disconnect();
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Fetches the control object from the base host and casts it to the dispatch interface.
        /// Every forwarding member depends on this assignment.
        /// </summary>
        protected override void AttachInterfaces() {
            try {
                // If GetOcx throws or the cast fails, the exception is swallowed and ocx keeps its
                // previous value. Calls made after that then throw InvalidActiveXStateException.
                ocx = (XtremeReportControl._DReportControl)GetOcx();
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Internal entry point for ColumnClick. It invokes the stored handlers with the sender and
        /// argument it was given, not with this control. If no handler is attached, the
        /// notification is dropped.
        /// </summary>
        internal void RaiseOnColumnClick(object sender, _DReportControlEvents_ColumnClickEvent e) {
            // The multicast delegate runs handlers in the order they were added. An exception from
            // one handler stops the remaining handlers and propagates to the caller, since nothing
            // here catches it.
            if(_DReportControlEvents_ColumnClickEvent != null) _DReportControlEvents_ColumnClickEvent(sender, e);
        }

        /// <summary>
        /// Forwards RowRClick notifications to their own handler list only.
        /// </summary>
        internal void RaiseOnRowRClick(object sender, _DReportControlEvents_RowRClickEvent e) {
            if(_DReportControlEvents_RowRClickEvent != null) _DReportControlEvents_RowRClickEvent(sender, e);
        }

        /// <summary>
        /// Forwards RowDblClick notifications with the argument object unchanged.
        /// </summary>
        internal void RaiseOnRowDblClick(object sender, _DReportControlEvents_RowDblClickEvent e) {
            if(_DReportControlEvents_RowDblClickEvent != null) _DReportControlEvents_RowDblClickEvent(sender, e);
        }

        /// <summary>
        /// Passes plain EventArgs through to the SelectionChanged handlers.
        /// </summary>
        internal void RaiseOnSelectionChanged(object sender, EventArgs e) {
            if(_DReportControlEvents_SelectionChangedEvent != null) _DReportControlEvents_SelectionChangedEvent(sender, e);
        }

        /// <summary>
        /// Invokes KeyDownEvent handlers only; the inherited Control.KeyDown handlers are not
        /// called from here.
        /// </summary>
        internal void RaiseOnKeyDownEvent(object sender, _DReportControlEvents_KeyDownEvent e) {
            if(_DReportControlEvents_KeyDownEvent != null) _DReportControlEvents_KeyDownEvent(sender, e);
        }

        /// <summary>
        /// Invokes KeyUpEvent handlers only.
        /// </summary>
        internal void RaiseOnKeyUpEvent(object sender, _DReportControlEvents_KeyUpEvent e) {
            if(_DReportControlEvents_KeyUpEvent != null) _DReportControlEvents_KeyUpEvent(sender, e);
        }

        /// <summary>
        /// Forwards ItemCheck notifications with the given argument object.
        /// </summary>
        internal void RaiseOnItemCheck(object sender, _DReportControlEvents_ItemCheckEvent e) {
            if(_DReportControlEvents_ItemCheckEvent != null) _DReportControlEvents_ItemCheckEvent(sender, e);
        }

        /// <summary>
        /// Forwards BeforeDrawRow notifications; subscribers receive the same argument object that
        /// was passed in.
        /// </summary>
        internal void RaiseOnBeforeDrawRow(object sender, _DReportControlEvents_BeforeDrawRowEvent e) {
            if(_DReportControlEvents_BeforeDrawRowEvent != null) _DReportControlEvents_BeforeDrawRowEvent(sender, e);
        }

        /// <summary>
        /// Passes EventArgs to ColumnOrderChanged handlers; ColumnOrderChangedEx handlers are not
        /// invoked from here.
        /// </summary>
        internal void RaiseOnColumnOrderChanged(object sender, EventArgs e) {
            if(_DReportControlEvents_ColumnOrderChangedEvent != null) _DReportControlEvents_ColumnOrderChangedEvent(sender, e);
        }

        /// <summary>
        /// Invokes only the ColumnOrderChangedEx list.
        /// </summary>
        internal void RaiseOnColumnOrderChangedEx(object sender, _DReportControlEvents_ColumnOrderChangedExEvent e) {
            if(_DReportControlEvents_ColumnOrderChangedExEvent != null) _DReportControlEvents_ColumnOrderChangedExEvent(sender, e);
        }

        /// <summary>
        /// Passes EventArgs to SortOrderChanged handlers.
        /// </summary>
        internal void RaiseOnSortOrderChanged(object sender, EventArgs e) {
            if(_DReportControlEvents_SortOrderChangedEvent != null) _DReportControlEvents_SortOrderChangedEvent(sender, e);
        }

        /// <summary>
        /// Forwards ValueChanged notifications to their own list.
        /// </summary>
        internal void RaiseOnValueChanged(object sender, _DReportControlEvents_ValueChangedEvent e) {
            if(_DReportControlEvents_ValueChangedEvent != null) _DReportControlEvents_ValueChangedEvent(sender, e);
        }

        /// <summary>
        /// Forwards InplaceButtonDown notifications.
        /// </summary>
        internal void RaiseOnInplaceButtonDown(object sender, _DReportControlEvents_InplaceButtonDownEvent e) {
            if(_DReportControlEvents_InplaceButtonDownEvent != null) _DReportControlEvents_InplaceButtonDownEvent(sender, e);
        }

        /// <summary>
        /// The three mouse raise methods invoke the Event-suffixed lists, not the inherited Control
        /// mouse events.
        /// </summary>
        internal void RaiseOnMouseMoveEvent(object sender, _DReportControlEvents_MouseMoveEvent e) {
            if(_DReportControlEvents_MouseMoveEvent != null) _DReportControlEvents_MouseMoveEvent(sender, e);
        }

        internal void RaiseOnMouseDownEvent(object sender, _DReportControlEvents_MouseDownEvent e) {
            if(_DReportControlEvents_MouseDownEvent != null) _DReportControlEvents_MouseDownEvent(sender, e);
        }

        internal void RaiseOnMouseUpEvent(object sender, _DReportControlEvents_MouseUpEvent e) {
            if(_DReportControlEvents_MouseUpEvent != null) _DReportControlEvents_MouseUpEvent(sender, e);
        }

        /// <summary>
        /// Invokes DrawItem handlers only; DrawItemV has its own raise method below.
        /// </summary>
        internal void RaiseOnDrawItem(object sender, _DReportControlEvents_DrawItemEvent e) {
            if(_DReportControlEvents_DrawItemEvent != null) _DReportControlEvents_DrawItemEvent(sender, e);
        }

        /// <summary>
        /// Invokes DrawItemV handlers only.
        /// </summary>
        internal void RaiseOnDrawItemV(object sender, _DReportControlEvents_DrawItemVEvent e) {
            if(_DReportControlEvents_DrawItemVEvent != null) _DReportControlEvents_DrawItemVEvent(sender, e);
        }

        /// <summary>
        /// MeasureRow and MeasureRowV are raised separately.
        /// </summary>
        internal void RaiseOnMeasureRow(object sender, _DReportControlEvents_MeasureRowEvent e) {
            if(_DReportControlEvents_MeasureRowEvent != null) _DReportControlEvents_MeasureRowEvent(sender, e);
        }

        internal void RaiseOnMeasureRowV(object sender, _DReportControlEvents_MeasureRowVEvent e) {
            if(_DReportControlEvents_MeasureRowVEvent != null) _DReportControlEvents_MeasureRowVEvent(sender, e);
        }

        /// <summary>
        /// Forwards RowExpanded notifications.
        /// </summary>
        internal void RaiseOnRowExpanded(object sender, _DReportControlEvents_RowExpandedEvent e) {
            if(_DReportControlEvents_RowExpandedEvent != null) _DReportControlEvents_RowExpandedEvent(sender, e);
        }

        /// <summary>
        /// RequestEdit and RequestEditV are raised separately.
        /// </summary>
        internal void RaiseOnRequestEdit(object sender, _DReportControlEvents_RequestEditEvent e) {
            if(_DReportControlEvents_RequestEditEvent != null) _DReportControlEvents_RequestEditEvent(sender, e);
        }

        internal void RaiseOnRequestEditV(object sender, _DReportControlEvents_RequestEditVEvent e) {
            if(_DReportControlEvents_RequestEditVEvent != null) _DReportControlEvents_RequestEditVEvent(sender, e);
        }

        /// <summary>
        /// Forwards BeforeCopyToText notifications with the given argument object.
        /// </summary>
        internal void RaiseOnBeforeCopyToText(object sender, _DReportControlEvents_BeforeCopyToTextEvent e) {
            if(_DReportControlEvents_BeforeCopyToTextEvent != null) _DReportControlEvents_BeforeCopyToTextEvent(sender, e);
        }

        /// <summary>
        /// Forwards BeforePasteFromText notifications.
        /// </summary>
        internal void RaiseOnBeforePasteFromText(object sender, _DReportControlEvents_BeforePasteFromTextEvent e) {
            if(_DReportControlEvents_BeforePasteFromTextEvent != null) _DReportControlEvents_BeforePasteFromTextEvent(sender, e);
        }

        /// <summary>
        /// Forwards BeforePaste notifications.
        /// </summary>
        internal void RaiseOnBeforePaste(object sender, _DReportControlEvents_BeforePasteEvent e) {
            if(_DReportControlEvents_BeforePasteEvent != null) _DReportControlEvents_BeforePasteEvent(sender, e);
        }

        /// <summary>
        /// ValueChanging and ValueChangingV each have their own raise method.
        /// </summary>
        internal void RaiseOnValueChanging(object sender, _DReportControlEvents_ValueChangingEvent e) {
            if(_DReportControlEvents_ValueChangingEvent != null) _DReportControlEvents_ValueChangingEvent(sender, e);
        }

        internal void RaiseOnValueChangingV(object sender, _DReportControlEvents_ValueChangingVEvent e) {
            if(_DReportControlEvents_ValueChangingVEvent != null) _DReportControlEvents_ValueChangingVEvent(sender, e);
        }

        /// <summary>
        /// Invokes PreviewKeyDownEvent handlers, not those on the inherited Control.PreviewKeyDown
        /// event.
        /// </summary>
        internal void RaiseOnPreviewKeyDownEvent(object sender, _DReportControlEvents_PreviewKeyDownEvent e) {
            if(_DReportControlEvents_PreviewKeyDownEvent != null) _DReportControlEvents_PreviewKeyDownEvent(sender, e);
        }

        internal void RaiseOnPreviewKeyDownV(object sender, _DReportControlEvents_PreviewKeyDownVEvent e) {
            if(_DReportControlEvents_PreviewKeyDownVEvent != null) _DReportControlEvents_PreviewKeyDownVEvent(sender, e);
        }

        /// <summary>
        /// Forwards BeginDrag notifications.
        /// </summary>
        internal void RaiseOnBeginDrag(object sender, _DReportControlEvents_BeginDragEvent e) {
            if(_DReportControlEvents_BeginDragEvent != null) _DReportControlEvents_BeginDragEvent(sender, e);
        }

        /// <summary>
        /// Invokes the DropRecords list only; DropRecordsEx is raised separately.
        /// </summary>
        internal void RaiseOnDropRecords(object sender, _DReportControlEvents_DropRecordsEvent e) {
            if(_DReportControlEvents_DropRecordsEvent != null) _DReportControlEvents_DropRecordsEvent(sender, e);
        }

        /// <summary>
        /// Forwards EditCanceled notifications.
        /// </summary>
        internal void RaiseOnEditCanceled(object sender, _DReportControlEvents_EditCanceledEvent e) {
            if(_DReportControlEvents_EditCanceledEvent != null) _DReportControlEvents_EditCanceledEvent(sender, e);
        }

        /// <summary>
        /// Forwards HyperlinkClick notifications.
        /// </summary>
        internal void RaiseOnHyperlinkClick(object sender, _DReportControlEvents_HyperlinkClickEvent e) {
            if(_DReportControlEvents_HyperlinkClickEvent != null) _DReportControlEvents_HyperlinkClickEvent(sender, e);
        }

        /// <summary>
        /// DrawPreviewItem and DrawPreviewItemV are raised separately.
        /// </summary>
        internal void RaiseOnDrawPreviewItem(object sender, _DReportControlEvents_DrawPreviewItemEvent e) {
            if(_DReportControlEvents_DrawPreviewItemEvent != null) _DReportControlEvents_DrawPreviewItemEvent(sender, e);
        }

        internal void RaiseOnDrawPreviewItemV(object sender, _DReportControlEvents_DrawPreviewItemVEvent e) {
            if(_DReportControlEvents_DrawPreviewItemVEvent != null) _DReportControlEvents_DrawPreviewItemVEvent(sender, e);
        }

        /// <summary>
        /// Forwards ConstraintSelecting notifications.
        /// </summary>
        internal void RaiseOnConstraintSelecting(object sender, _DReportControlEvents_ConstraintSelectingEvent e) {
            if(_DReportControlEvents_ConstraintSelectingEvent != null) _DReportControlEvents_ConstraintSelectingEvent(sender, e);
        }

        /// <summary>
        /// OLEDragOver and OLEDragDrop each invoke their own list.
        /// </summary>
        internal void RaiseOnOLEDragOver(object sender, _DReportControlEvents_OLEDragOverEvent e) {
            if(_DReportControlEvents_OLEDragOverEvent != null) _DReportControlEvents_OLEDragOverEvent(sender, e);
        }

        internal void RaiseOnOLEDragDrop(object sender, _DReportControlEvents_OLEDragDropEvent e) {
            if(_DReportControlEvents_OLEDragDropEvent != null) _DReportControlEvents_OLEDragDropEvent(sender, e);
        }

        /// <summary>
        /// Forwards GetToolTipInfo notifications with the given argument object.
        /// </summary>
        internal void RaiseOnGetToolTipInfo(object sender, _DReportControlEvents_GetToolTipInfoEvent e) {
            if(_DReportControlEvents_GetToolTipInfoEvent != null) _DReportControlEvents_GetToolTipInfoEvent(sender, e);
        }

        /// <summary>
        /// Forwards RecordsDropped notifications.
        /// </summary>
        internal void RaiseOnRecordsDropped(object sender, _DReportControlEvents_RecordsDroppedEvent e) {
            if(_DReportControlEvents_RecordsDroppedEvent != null) _DReportControlEvents_RecordsDroppedEvent(sender, e);
        }

        /// <summary>
        /// Invokes the DropRecordsEx list only.
        /// </summary>
        internal void RaiseOnDropRecordsEx(object sender, _DReportControlEvents_DropRecordsExEvent e) {
            if(_DReportControlEvents_DropRecordsExEvent != null) _DReportControlEvents_DropRecordsExEvent(sender, e);
        }

        /// <summary>
        /// FocusChanging and FocusChangingV are raised separately.
        /// </summary>
        internal void RaiseOnFocusChanging(object sender, _DReportControlEvents_FocusChangingEvent e) {
            if(_DReportControlEvents_FocusChangingEvent != null) _DReportControlEvents_FocusChangingEvent(sender, e);
        }

        internal void RaiseOnFocusChangingV(object sender, _DReportControlEvents_FocusChangingVEvent e) {
            if(_DReportControlEvents_FocusChangingVEvent != null) _DReportControlEvents_FocusChangingVEvent(sender, e);
        }

        /// <summary>
        /// Forwards DragDropCompleted notifications.
        /// </summary>
        internal void RaiseOnDragDropCompleted(object sender, _DReportControlEvents_DragDropCompletedEvent e) {
            if(_DReportControlEvents_DragDropCompletedEvent != null) _DReportControlEvents_DragDropCompletedEvent(sender, e);
        }

        /// <summary>
        /// Forwards BeginEdit notifications.
        /// </summary>
        internal void RaiseOnBeginEdit(object sender, _DReportControlEvents_BeginEditEvent e) {
            if(_DReportControlEvents_BeginEditEvent != null) _DReportControlEvents_BeginEditEvent(sender, e);
        }

        /// <summary>
        /// InplaceEditChanging and InplaceEditChangingV each have their own raise method.
        /// </summary>
        internal void RaiseOnInplaceEditChanging(object sender, _DReportControlEvents_InplaceEditChangingEvent e) {
            if(_DReportControlEvents_InplaceEditChangingEvent != null) _DReportControlEvents_InplaceEditChangingEvent(sender, e);
        }

        internal void RaiseOnInplaceEditChangingV(object sender, _DReportControlEvents_InplaceEditChangingVEvent e) {
            if(_DReportControlEvents_InplaceEditChangingVEvent != null) _DReportControlEvents_InplaceEditChangingVEvent(sender, e);
        }

        /// <summary>
        /// MeasurePreviewItem and MeasurePreviewItemV are raised separately.
        /// </summary>
        internal void RaiseOnMeasurePreviewItem(object sender, _DReportControlEvents_MeasurePreviewItemEvent e) {
            if(_DReportControlEvents_MeasurePreviewItemEvent != null) _DReportControlEvents_MeasurePreviewItemEvent(sender, e);
        }

        internal void RaiseOnMeasurePreviewItemV(object sender, _DReportControlEvents_MeasurePreviewItemVEvent e) {
            if(_DReportControlEvents_MeasurePreviewItemVEvent != null) _DReportControlEvents_MeasurePreviewItemVEvent(sender, e);
        }

        /// <summary>
        /// Forwards DragOverRecords notifications.
        /// </summary>
        internal void RaiseOnDragOverRecords(object sender, _DReportControlEvents_DragOverRecordsEvent e) {
            if(_DReportControlEvents_DragOverRecordsEvent != null) _DReportControlEvents_DragOverRecordsEvent(sender, e);
        }

        /// <summary>
        /// Forwards ColumnWidthChanged notifications.
        /// </summary>
        internal void RaiseOnColumnWidthChanged(object sender, _DReportControlEvents_ColumnWidthChangedEvent e) {
            if(_DReportControlEvents_ColumnWidthChangedEvent != null) _DReportControlEvents_ColumnWidthChangedEvent(sender, e);
        }

        /// <summary>
        /// Passes EventArgs to GroupOrderChanged handlers; the Ex list is not invoked here.
        /// </summary>
        internal void RaiseOnGroupOrderChanged(object sender, EventArgs e) {
            if(_DReportControlEvents_GroupOrderChangedEvent != null) _DReportControlEvents_GroupOrderChangedEvent(sender, e);
        }

        /// <summary>
        /// Invokes only the GroupOrderChangedEx list.
        /// </summary>
        internal void RaiseOnGroupOrderChangedEx(object sender, _DReportControlEvents_GroupOrderChangedExEvent e) {
            if(_DReportControlEvents_GroupOrderChangedExEvent != null) _DReportControlEvents_GroupOrderChangedExEvent(sender, e);
        }

        /// <summary>
        /// Last raise method. Like the others, it reads its field once for the null check and again
        /// for the call.
        /// </summary>
        internal void RaiseOnItemButtonClick(object sender, _DReportControlEvents_ItemButtonClickEvent e) {
            if(_DReportControlEvents_ItemButtonClickEvent != null) _DReportControlEvents_ItemButtonClickEvent(sender, e);
        }
    }
}

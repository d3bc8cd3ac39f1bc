/*
 * Declares .NET views of the report control's COM automation interfaces, so managed code can drive
 * buttons, records, rows, keyboard navigation, painting and tooltips on a COM object. Every
 * interface has InterfaceType 2, which makes it dispatch-only: each call goes through IDispatch by
 * its DispId, so the DispId must match the type library and the order of members is irrelevant.
 * The collection interfaces expose their enumerator under DispId -4 through a custom marshaler,
 * which is what lets foreach walk them. Objects returned by one interface are passed to others;
 * for example, a record from IReportRecords.Add can be given to IReportRows.FindRow, and a record
 * item can be given to IReportRow.GetItemRect.
 */
namespace XtremeReportControl
{
    using System;
    using System.Collections;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport marks a type whose implementation comes from a COM object, and TypeLibType 0x1000
    /// flags it as dispatchable. DefaultMember sets Id as the member that reflection-based late
    /// binding uses when no member name is given.
    /// </summary>
    [ComImport, Guid("C17BCC77-27BF-4CB1-9ABF-1788D9835223"), DefaultMember("Id"), TypeLibType(0x1000), InterfaceType((short) 2)]
    public interface IReportInplaceButton
    {
        /// <summary>
        /// Coordinates come back only through the four ref parameters. C# requires each variable to
        /// be assigned before the call, and whatever the COM object writes replaces it. The caller
        /// therefore declares four ints, passes them by ref and reads them afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(4)]
        void GetRect([In, Out, MarshalAs(UnmanagedType.I4)] ref int left, [In, Out, MarshalAs(UnmanagedType.I4)] ref int top, [In, Out, MarshalAs(UnmanagedType.I4)] ref int right, [In, Out, MarshalAs(UnmanagedType.I4)] ref int bottom);
    }

    /// <summary>
    /// Uses the same four DispIds (7, 10, 13, 14) and the same signatures as IReportItemControl.
    /// Any change to one interface's DispIds should be checked against the other, or the two will
    /// no longer line up.
    /// </summary>
    [ComImport, Guid("7297FB18-193B-41CE-826B-B5A39EEE90D5"), TypeLibType(0x1000), InterfaceType((short) 2)]
    public interface IReportItemButton
    {
        /// <summary>
        /// Both sizes are marshaled as I4, so each is a 32-bit signed value on the COM side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(7)]
        void SetSize([In, MarshalAs(UnmanagedType.I4)] int cx, [In, MarshalAs(UnmanagedType.I4)] int cy);
        /// <summary>
        /// Works like IReportInplaceButton.GetRect: the results arrive through the ref arguments,
        /// which must be assigned before the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(10)]
        void GetRect([In, Out, MarshalAs(UnmanagedType.I4)] ref int left, [In, Out, MarshalAs(UnmanagedType.I4)] ref int top, [In, Out, MarshalAs(UnmanagedType.I4)] ref int right, [In, Out, MarshalAs(UnmanagedType.I4)] ref int bottom);
        /// <summary>
        /// The icon index is stored per state value. GetIconIndex takes the same state argument to
        /// read back what was set here.
        /// </summary>
        [DispId(13), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void SetIconIndex([In, MarshalAs(UnmanagedType.I4)] int state, [In, MarshalAs(UnmanagedType.I4)] int IconIndex);
        /// <summary>
        /// The int return value is the result of the dispatch call for the given state.
        /// </summary>
        [DispId(14), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        int GetIconIndex([In, MarshalAs(UnmanagedType.I4)] int state);
    }

    /// <summary>
    /// Same dispatch layout as IReportItemButton, but under its own interface GUID.
    /// </summary>
    [ComImport, TypeLibType(0x1000), Guid("E472E690-31B6-47E4-A0EA-AC8952588573"), InterfaceType((short) 2)]
    public interface IReportItemControl
    {
        /// <summary>
        /// Cx and cy are 32-bit signed values.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(7)]
        void SetSize([In, MarshalAs(UnmanagedType.I4)] int cx, [In, MarshalAs(UnmanagedType.I4)] int cy);
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void GetRect([In, Out, MarshalAs(UnmanagedType.I4)] ref int left, [In, Out, MarshalAs(UnmanagedType.I4)] ref int top, [In, Out, MarshalAs(UnmanagedType.I4)] ref int right, [In, Out, MarshalAs(UnmanagedType.I4)] ref int bottom);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(13)]
        void SetIconIndex([In, MarshalAs(UnmanagedType.I4)] int state, [In, MarshalAs(UnmanagedType.I4)] int IconIndex);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(14)]
        int GetIconIndex([In, MarshalAs(UnmanagedType.I4)] int state);
    }

    /// <summary>
    /// A dispatch collection that also implements IEnumerable, so foreach uses the GetEnumerator
    /// declared below.
    /// </summary>
    [ComImport, TypeLibType(0x1000), InterfaceType((short) 2), Guid("3F799C2E-0A2A-42D7-9982-BF524C62C413")]
    public interface IReportItemControls : IEnumerable
    {
        /// <summary>
        /// Index-based removal and AddButton share this collection, so indexes held from earlier
        /// calls can point elsewhere after RemoveAll or RemoveAt.
        /// </summary>
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void RemoveAll();
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(3)]
        void RemoveAt([In, MarshalAs(UnmanagedType.I4)] int Index);
        /// <summary>
        /// Returns the new button as a ReportItemButton object. The Index argument is passed to the
        /// COM side as a 32-bit value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(4)]
        ReportItemButton AddButton([In, MarshalAs(UnmanagedType.I4)] int Index);
        /// <summary>
        /// DispId -4 is the standard new-enum id, and TypeLibFunc 1 marks the method as restricted.
        /// The custom marshaler wraps the returned IEnumVARIANT as an IEnumerator, and `new` hides
        /// IEnumerable's method so foreach binds here. The marshaler is named by its full strong
        /// assembly name, so that assembly must be loadable when the call runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), TypeLibFunc(1), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }

    /// <summary>
    /// Every Move method except MoveFirstColumn, MoveLastColumn, MoveToColumn and the two
    /// visible-row methods takes the SelectBlock and IgnoreSelection flags.
    /// </summary>
    [InterfaceType((short) 2), Guid("18B11C4D-E540-4F68-8B20-DDC0E2FE8FA4"), TypeLibType(0x1000), ComImport]
    public interface IReportNavigator
    {
        /// <summary>
        /// C# compiles optional defaults into each call site, so a caller that omits the flags
        /// sends false for both. VariantBool marshals true as -1 and false as 0.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void MoveUp([In, MarshalAs(UnmanagedType.VariantBool)] bool SelectBlock = false, [In, MarshalAs(UnmanagedType.VariantBool)] bool IgnoreSelection = false);
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void MoveDown([In, MarshalAs(UnmanagedType.VariantBool)] bool SelectBlock = false, [In, MarshalAs(UnmanagedType.VariantBool)] bool IgnoreSelection = false);
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void MovePageUp([In, MarshalAs(UnmanagedType.VariantBool)] bool SelectBlock = false, [In, MarshalAs(UnmanagedType.VariantBool)] bool IgnoreSelection = false);
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void MovePageDown([In, MarshalAs(UnmanagedType.VariantBool)] bool SelectBlock = false, [In, MarshalAs(UnmanagedType.VariantBool)] bool IgnoreSelection = false);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(5)]
        void MoveFirstRow([In, MarshalAs(UnmanagedType.VariantBool)] bool SelectBlock = false, [In, MarshalAs(UnmanagedType.VariantBool)] bool IgnoreSelection = false);
        /// <summary>
        /// Takes the same two flags as the other row moves, with the same false defaults.
        /// </summary>
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void MoveLastRow([In, MarshalAs(UnmanagedType.VariantBool)] bool SelectBlock = false, [In, MarshalAs(UnmanagedType.VariantBool)] bool IgnoreSelection = false);
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void MoveLeft([In, MarshalAs(UnmanagedType.VariantBool)] bool SelectBlock = false, [In, MarshalAs(UnmanagedType.VariantBool)] bool IgnoreSelection = false);
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void MoveRight([In, MarshalAs(UnmanagedType.VariantBool)] bool SelectBlock = false, [In, MarshalAs(UnmanagedType.VariantBool)] bool IgnoreSelection = false);
        /// <summary>
        /// Takes no arguments, so it acts on whatever position the earlier Move calls left.
        /// </summary>
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void BeginEdit();
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(10)]
        void MoveFirstColumn();
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(11)]
        void MoveLastColumn();
        /// <summary>
        /// The row index comes first and is positional, and the two flags follow with false
        /// defaults. Reordering the parameters would change what the dispatch call sends.
        /// </summary>
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void MoveToRow([MarshalAs(UnmanagedType.I4)] int RowIndex, [In, MarshalAs(UnmanagedType.VariantBool)] bool SelectBlock = false, [In, MarshalAs(UnmanagedType.VariantBool)] bool IgnoreSelection = false);
        /// <summary>
        /// Unlike the row moves, this takes a single flag, ClearIfNonFocusable, which defaults to
        /// false when omitted.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(13)]
        void MoveToColumn([In, MarshalAs(UnmanagedType.I4)] int ColumnIndex, [In, MarshalAs(UnmanagedType.VariantBool)] bool ClearIfNonFocusable = false);
        /// <summary>
        /// Takes no selection flags, unlike MoveFirstRow and MoveLastRow.
        /// </summary>
        [DispId(14), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void MoveFirstVisibleRow();
        [DispId(15), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void MoveLastVisibleRow();
    }

    [ComImport, Guid("A5989CE5-E015-4F87-885D-DE3326A63BEA"), InterfaceType((short) 2), TypeLibType(0x1000)]
    public partial interface IReportPaintManager
    {
        /// <summary>
        /// The four indents are sent as separate 32-bit values in left, top, right, bottom order.
        /// </summary>
        [DispId(13), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void SetPreviewIndent([In, MarshalAs(UnmanagedType.I4)] int left, [In, MarshalAs(UnmanagedType.I4)] int top, [In, MarshalAs(UnmanagedType.I4)] int right, [In, MarshalAs(UnmanagedType.I4)] int bottom);
        /// <summary>
        /// DispId 0x40 is 64.
        /// </summary>
        [DispId(0x40), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void RefreshMetrics();
    }

    [Guid("8B97BA3A-FE51-4E7E-B3C0-A798DDD174E9"), InterfaceType((short) 2), TypeLibType(0x1000), ComImport]
    public partial interface IReportRecord : IEnumerable
    {
        /// <summary>
        /// UnmanagedType.Struct marshals Value as a VARIANT, so any value the interop layer can
        /// convert to a VARIANT is accepted. The new item comes back as a ReportRecordItem.
        /// </summary>
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        ReportRecordItem AddItem([In, MarshalAs(UnmanagedType.Struct)] object Value);
        /// <summary>
        /// Same restricted new-enum pattern as the other collections, with DispId -4 and the
        /// enumerator custom marshaler.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(-4), TypeLibFunc(1)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
        /// <summary>
        /// Removes entries in one call, without index bookkeeping by the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(5)]
        void DeleteAll();
    }

    [Guid("45989CE5-E015-4F87-885D-DE3326A63BEA"), InterfaceType((short) 2), TypeLibType(0x1000), ComImport]
    public partial interface IReportRecordItem
    {
        /// <summary>
        /// Takes no arguments and returns nothing. The edit options it relates to are reached
        /// through IReportRecordItemEditOptions.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(0x12)]
        void CreateEditOptions();
    }

    /// <summary>
    /// A collection of caption and data pairs. It is enumerable through the DispId -4 method below.
    /// </summary>
    [TypeLibType(0x1000), Guid("E87BCC77-27BF-4CB1-9ABF-1788D9835223"), InterfaceType((short) 2), ComImport]
    public interface IReportRecordItemConstraints : IEnumerable
    {
        /// <summary>
        /// Caption is marshaled as a BSTR and Data as a 32-bit value, so each added entry pairs a
        /// display string with an integer.
        /// </summary>
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void Add([In, MarshalAs(UnmanagedType.BStr)] string Caption, [In, MarshalAs(UnmanagedType.I4)] int Data);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(-4), TypeLibFunc(1)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
        /// <summary>
        /// DispId 5 is also the DeleteAll id on IReportRecord, IReportRecords and
        /// IReportSelectedRows.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(5)]
        void DeleteAll();
    }

    [ComImport, TypeLibType(0x1000), Guid("E17BCC77-27BF-4CB1-9ABF-1788D9835223"), InterfaceType((short) 2)]
    public partial interface IReportRecordItemEditOptions
    {
        /// <summary>
        /// The Add*Button methods take no arguments. GetInplaceButton reads an added button back by
        /// index.
        /// </summary>
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void AddComboButton();
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void AddExpandButton();
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void RemoveButtons();
        /// <summary>
        /// Returns the button at nIndex as a ReportInplaceButton, whose GetRect gives its
        /// coordinates.
        /// </summary>
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        ReportInplaceButton GetInplaceButton([In, MarshalAs(UnmanagedType.I4)] int nIndex);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(12)]
        void AddSpinButton();
    }

    [ComImport, InterfaceType((short) 2), TypeLibType(0x1000), Guid("587BCC77-27BF-4CB1-9ABF-1788D9835223")]
    public partial interface IReportRecords : IEnumerable
    {
        /// <summary>
        /// Add appends and returns the new record. Insert(Index) creates one at a position, and
        /// InsertAt places an existing record that the caller supplies.
        /// </summary>
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        ReportRecord Add();
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void DeleteAll();
        /// <summary>
        /// Index has no MarshalAs, so default int marshaling sends it as a 32-bit value.
        /// </summary>
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void RemoveAt(int Index);
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        ReportRecord Insert(int Index);
        /// <summary>
        /// The record is passed as a COM interface pointer, so it must be a COM-backed ReportRecord
        /// object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(9)]
        void InsertAt(int Index, [In, MarshalAs(UnmanagedType.Interface)] ReportRecord Record);
        /// <summary>
        /// All eight arguments are positional in the dispatch call: four range bounds, then Record
        /// and Item, then the search text as a BSTR, then the flag enum. Swapping any two ints
        /// compiles without error but changes the search.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(10)]
        ReportRecordItem FindRecordItem(int StartRecord, int EndRecord, int StartColumn, int EndColumn, int Record, int Item, [MarshalAs(UnmanagedType.BStr)] string Text, XTPReportTextSearchParms Flags);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(-4), TypeLibFunc(1)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }

    [TypeLibType(0x1000), ComImport, InterfaceType((short) 2), Guid("B5989CE5-E015-4F87-885D-DE3326A63BEA")]
    public partial interface IReportRow
    {
        /// <summary>
        /// Takes no arguments and returns nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(8)]
        void EnsureVisible();
        /// <summary>
        /// DispId 0x65 is 101. As with the other GetRect methods, the four coordinates come back
        /// through ref arguments that the caller must pre-assign.
        /// </summary>
        [DispId(0x65), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void GetRect([In, Out, MarshalAs(UnmanagedType.I4)] ref int left, [In, Out, MarshalAs(UnmanagedType.I4)] ref int top, [In, Out, MarshalAs(UnmanagedType.I4)] ref int right, [In, Out, MarshalAs(UnmanagedType.I4)] ref int bottom);
        /// <summary>
        /// The item is passed as a COM interface pointer ahead of the four ref coordinates, which
        /// are filled the same way as in GetRect.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(11)]
        void GetItemRect([In, MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item, [In, Out, MarshalAs(UnmanagedType.I4)] ref int left, [In, Out, MarshalAs(UnmanagedType.I4)] ref int top, [In, Out, MarshalAs(UnmanagedType.I4)] ref int right, [In, Out, MarshalAs(UnmanagedType.I4)] ref int bottom);
    }

    [TypeLibType(0x1000), InterfaceType((short) 2), Guid("F87BCC77-27BF-4CB1-9ABF-1788D9835223"), ComImport]
    public partial interface IReportRows : IEnumerable
    {
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), TypeLibFunc(1), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
        /// <summary>
        /// FindRow and FindRowInTree take the same record argument under different DispIds (2 and
        /// 3). Each returns a ReportRow.
        /// </summary>
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        ReportRow FindRow([In, MarshalAs(UnmanagedType.Interface)] ReportRecord Record);
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        ReportRow FindRowInTree([In, MarshalAs(UnmanagedType.Interface)] ReportRecord Record);
    }

    [TypeLibType(0x1000), InterfaceType((short) 2), Guid("D87BCC77-27BF-4CB1-9ABF-1788D9835113"), ComImport]
    public partial interface IReportSelectedRows : IEnumerable
    {
        /// <summary>
        /// The row is passed as a COM interface pointer. DeleteAll and the enumerator below act on
        /// the same collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(2)]
        void Add([In, MarshalAs(UnmanagedType.Interface)] ReportRow Row);
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void DeleteAll();
        [TypeLibFunc(1), DispId(-4), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }

    [Guid("ABBB9842-AE6D-46A8-BC77-CEE7D5CE9ED7"), InterfaceType((short) 2), TypeLibType((short) 0x1000), ComImport]
    public partial interface IToolTipContext
    {
        /// <summary>
        /// Unlike ShowImage, the bool here has no VariantBool attribute, so the default bool
        /// marshaling applies to it. The icon argument is an XTPToolTipIcon enum value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(2)]
        void ShowTitleAndDescription([In] bool ShowTitleAndDescription, [In] XTPToolTipIcon IconTitle);
        /// <summary>
        /// The bool result comes from the dispatch call and has no explicit return marshaling.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(6)]
        bool IsBalloonStyleSupported();
        /// <summary>
        /// The four margins are sent as separate 32-bit values in left, top, right, bottom order.
        /// </summary>
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void SetMargin([In, MarshalAs(UnmanagedType.I4)] int left, [In, MarshalAs(UnmanagedType.I4)] int top, [In, MarshalAs(UnmanagedType.I4)] int right, [In, MarshalAs(UnmanagedType.I4)] int bottom);
        /// <summary>
        /// ShowImage is marshaled as VARIANT_BOOL, and ImageBase is sent as a 32-bit value
        /// alongside it.
        /// </summary>
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void ShowImage([In, MarshalAs(UnmanagedType.VariantBool)] bool ShowImage, [In, MarshalAs(UnmanagedType.I4)] int ImageBase);
    }
}

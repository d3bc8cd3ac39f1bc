#pragma warning disable 108, 114, 1591

namespace XtremeReportControl {
    
    
    /// <summary>
    /// ClassInterfaceType.None means the runtime builds no class interface for this type, so each
    /// call reaches the native object through IReportNavigator or ReportNavigator. The Guid is the
    /// CLSID that the runtime passes to CoCreateInstance if the class is created with new.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.GuidAttribute("319530AE-23D6-4AD6-9BF6-8F8AD68E4190")]
    public class ReportNavigatorClass : IReportNavigator, ReportNavigator {
        
        /// <summary>
        /// Both flags are optional and default to false, so MoveUp() sends two false values. [In]
        /// marshals them one way, to the native side only. Under default COM marshalling a bool
        /// travels as VARIANT_BOOL, where true becomes -1 and false becomes 0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        public virtual extern void MoveUp([System.Runtime.InteropServices.In()] bool SelectBlock = false, [System.Runtime.InteropServices.In()] bool IgnoreSelection = false);

        /// <summary>
        /// This takes the same flag pair as MoveUp. C# compiles optional defaults into each call
        /// site, so changing a default here only affects callers that are recompiled.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        public virtual extern void MoveDown([System.Runtime.InteropServices.In()] bool SelectBlock = false, [System.Runtime.InteropServices.In()] bool IgnoreSelection = false);

        /// <summary>
        /// DispId 3 identifies this member when the call goes through IDispatch. Renaming the
        /// method therefore changes nothing on the native side, but changing the number would
        /// invoke a different native member.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        public virtual extern void MovePageUp([System.Runtime.InteropServices.In()] bool SelectBlock = false, [System.Runtime.InteropServices.In()] bool IgnoreSelection = false);

        /// <summary>
        /// This mirrors MovePageUp under DispId 4. The signature lets a caller pass true for both
        /// flags, and the native object decides how the two combine.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        public virtual extern void MovePageDown([System.Runtime.InteropServices.In()] bool SelectBlock = false, [System.Runtime.InteropServices.In()] bool IgnoreSelection = false);

        /// <summary>
        /// The row moves with DispIds 1 to 8 all share the same two optional flags, so a call such
        /// as MoveFirstRow(true) sets SelectBlock and leaves IgnoreSelection false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        public virtual extern void MoveFirstRow([System.Runtime.InteropServices.In()] bool SelectBlock = false, [System.Runtime.InteropServices.In()] bool IgnoreSelection = false);

        /// <summary>
        /// The two flags are positional, so a caller who wants only IgnoreSelection must name it,
        /// for example MoveLastRow(IgnoreSelection: true).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        public virtual extern void MoveLastRow([System.Runtime.InteropServices.In()] bool SelectBlock = false, [System.Runtime.InteropServices.In()] bool IgnoreSelection = false);

        /// <summary>
        /// This has the same flag pair as the vertical moves, under DispId 7.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        public virtual extern void MoveLeft([System.Runtime.InteropServices.In()] bool SelectBlock = false, [System.Runtime.InteropServices.In()] bool IgnoreSelection = false);

        /// <summary>
        /// This pairs with MoveLeft under DispId 8. It is the last member in the run of moves that
        /// take the two selection flags.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        public virtual extern void MoveRight([System.Runtime.InteropServices.In()] bool SelectBlock = false, [System.Runtime.InteropServices.In()] bool IgnoreSelection = false);

        /// <summary>
        /// This takes no arguments and returns nothing, so it acts only on whatever state the
        /// native object already holds.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        public virtual extern void BeginEdit();

        /// <summary>
        /// Unlike the row moves, the column moves take no selection flags.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        public virtual extern void MoveFirstColumn();

        /// <summary>
        /// This is parameterless like MoveFirstColumn, under DispId 11.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        public virtual extern void MoveLastColumn();

        /// <summary>
        /// RowIndex is required and comes first, and the two trailing flags work like those of
        /// MoveUp. The index is passed as a 32-bit int with no managed range check, so a value such
        /// as -1 reaches the native object unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        public virtual extern void MoveToRow(int RowIndex, [System.Runtime.InteropServices.In()] bool SelectBlock = false, [System.Runtime.InteropServices.In()] bool IgnoreSelection = false);

        /// <summary>
        /// This method has only one optional flag, which defaults to false, where the row moves
        /// have two. ColumnIndex is passed through unchecked, like RowIndex.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        public virtual extern void MoveToColumn(int ColumnIndex, [System.Runtime.InteropServices.In()] bool ClearIfNonFocusable = false);

        /// <summary>
        /// This takes no parameters. DispId 14 follows MoveToColumn and is separate from
        /// MoveFirstRow at 5, so the two are distinct native members.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        public virtual extern void MoveFirstVisibleRow();

        /// <summary>
        /// This closes the navigator's DispId range at 15 and takes no arguments.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        public virtual extern void MoveLastVisibleRow();
    }
    
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.GuidAttribute("A119957E-3096-4792-B180-D404D55E8532")]
    public partial class ReportPaintManagerClass : IReportPaintManager, ReportPaintManager {
        
        /// <summary>
        /// The four ints go in left, top, right, bottom order, the same order used by SetMargin on
        /// ToolTipContextClass and by GetRect on ReportRowClass. Swapping two arguments is not
        /// caught, because all four are plain ints.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        public virtual extern void SetPreviewIndent(int left, int top, int right, int bottom);

        /// <summary>
        /// DispId 64 is far from SetPreviewIndent's 13. Dispatch ids do not need to be contiguous,
        /// but each one must match a member the native type exposes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(64)]
        public virtual extern void RefreshMetrics();
    }
    
    /// <summary>
    /// This is an interface, not a class, and InterfaceIsIDispatch sends every member call through
    /// IDispatch::Invoke with the member's DispId. FDispatchable records that in the type library.
    /// The interface has no CoClass attribute, so C# code cannot create it with new and only
    /// receives instances from native calls.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("C387B651-CAFC-4285-AF96-DCAF75759C25")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface ReportPrintOptions {
        
        /// <summary>
        /// The getter and setter share DispId 201. IDispatch tells them apart by the property-get
        /// or property-put flag on the call, not by separate ids.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(201)]
        int MarginLeft {
            // Reading the property makes a property-get dispatch call each time, so the value is
            // never cached on the managed side.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(201)]
            get;
            // Assigning the property sends a property-put call with no managed validation, so a
            // negative value reaches the native object as is.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(201)]
            set;
        }
        
        /// <summary>
        /// The four margins use ids 201 to 204 in left, right, top, bottom order. This differs from
        /// the left, top, right, bottom argument order of the four-int methods elsewhere, so code
        /// that maps by position must follow the ids here.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(202)]
        int MarginRight {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(202)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(202)]
            set;
        }
        
        /// <summary>
        /// DispId 203, with a read and write pair like MarginLeft.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(203)]
        int MarginTop {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(203)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(203)]
            set;
        }
        
        /// <summary>
        /// This is a plain int, and the declaration does not fix its unit. MarginsMeasureMetrics,
        /// declared further down, is the read-only flag shown next to the margins.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(204)]
        int MarginBottom {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(204)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(204)]
            set;
        }
        
        /// <summary>
        /// This is a read and write bool under DispId 205. Across IDispatch it is carried as a
        /// VARIANT_BOOL.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(205)]
        bool BlackWhitePrinting {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(205)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(205)]
            set;
        }
        
        /// <summary>
        /// This is a plain int with no managed range check, so any value that is set is passed to
        /// the native object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(206)]
        int BlackWhiteContrast {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(206)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(206)]
            set;
        }
        
        /// <summary>
        /// This is a bool property under DispId 207, the last of the 201 to 207 block.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(207)]
        bool Landscape {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(207)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(207)]
            set;
        }
        
        /// <summary>
        /// DispIds 1 and 2 for the two repeat flags sit far below the 201 to 207 block. Each id is
        /// looked up on its own, so the gap has no effect on calls.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        bool RepeatHeaderRows {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            set;
        }
        
        /// <summary>
        /// This has the same shape as RepeatHeaderRows, under DispId 2.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        bool RepeatFooterRows {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            set;
        }
        
        /// <summary>
        /// This property is read-only because only a getter is declared, so assigning it does not
        /// compile.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(250)]
        bool MarginsMeasureMetrics {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(250)]
            get;
        }
        
        /// <summary>
        /// The getter returns an interface pointer, marshalled as UnmanagedType.Interface and
        /// wrapped for .NET. There is no setter, so the returned object is the only handle a caller
        /// gets.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(251)]
        PrintPageHeaderFooter Header {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(251)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// This has the same shape as Header under DispId 252. Both return PrintPageHeaderFooter,
        /// so code written against one works against the other.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(252)]
        PrintPageHeaderFooter Footer {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(252)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// This is read-only and returns an XtremePrinterInfo interface pointer under DispId 253.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(253)]
        XtremePrinterInfo PrinterInfo {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(253)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
    }
    
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.GuidAttribute("7DBFC7AB-6CF3-4E06-B66D-C43D5DFDC66F")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public partial class ReportRecordClass : IReportRecord, ReportRecord, System.Collections.IEnumerable {
        
        /// <summary>
        /// Among the classes declared here, only ReportRecordClass carries
        /// TypeLibTypeFlags.FCanCreate. Value is marshalled as UnmanagedType.Struct, which is a
        /// VARIANT, so a boxed int arrives as VT_I4, a string as VT_BSTR and null as VT_EMPTY. The
        /// returned ReportRecordItem is an interface pointer wrapped for .NET.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern ReportRecordItem AddItem([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Value);
        
        /// <summary>
        /// DispId -4 is DISPID_NEWENUM, and the custom marshaler turns the native IEnumVARIANT into
        /// an IEnumerator. Together with IEnumerable in the base list, this lets foreach walk the
        /// collection. FRestricted hides the member from type browsers and scripting clients but
        /// not from C#.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FRestricted)]
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
        
        /// <summary>
        /// DispId 5 is also used by DeleteAll in three other classes here. Dispatch ids are scoped
        /// to their own interface, so the reuse does not clash.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        public virtual extern void DeleteAll();
    }
    
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("9119957E-3096-4792-B180-D404D55E8532")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public partial class ReportRecordItemClass : IReportRecordItem, ReportRecordItem {
        
        /// <summary>
        /// This returns void, so the call hands nothing back to hold on to. Any effect can only be
        /// seen through other members of the item.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        public virtual extern void CreateEditOptions();
    }
    
    /// <summary>
    /// This collection class implements IEnumerable. Add puts entries in one at a time, DeleteAll
    /// removes them in a single call, and GetEnumerator walks them.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("E03455AF-3543-4D3E-88F9-4F8822200142")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class ReportRecordItemConstraintsClass : IReportRecordItemConstraints, ReportRecordItemConstraints, System.Collections.IEnumerable {
        
        /// <summary>
        /// This is wired for enumeration the same way as ReportRecordClass. Each element arrives
        /// typed as object, so a foreach with a specific loop type casts every element at run time.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FRestricted)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
        
        /// <summary>
        /// Caption is marshalled as a BSTR and Data as a 32-bit int. The managed side does not
        /// reject a repeated pair, so whether duplicates are kept is decided by the native object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        public virtual extern void Add([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Caption, int Data);

        /// <summary>
        /// This takes no arguments and shares DispId 5 with the other DeleteAll members.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        public virtual extern void DeleteAll();
    }
    
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("E13455AF-3543-4D3E-88F9-4F8822200142")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public partial class ReportRecordItemEditOptionsClass : IReportRecordItemEditOptions, ReportRecordItemEditOptions {
        
        /// <summary>
        /// AddComboButton, AddExpandButton and AddSpinButton take no arguments and return nothing.
        /// GetInplaceButton is the member of this class that hands a button back, chosen by index.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        public virtual extern void AddComboButton();

        /// <summary>
        /// This is parameterless and returns void like AddComboButton, under DispId 4.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        public virtual extern void AddExpandButton();

        /// <summary>
        /// This takes no index, so it cannot target a single button.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        public virtual extern void RemoveButtons();

        /// <summary>
        /// nIndex is a plain int passed unchecked. The result is a ReportInplaceButton interface
        /// pointer, so the native object decides what an out-of-range index returns or raises.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern ReportInplaceButton GetInplaceButton(int nIndex);

        /// <summary>
        /// DispId 12 comes after RemoveButtons at 9 and GetInplaceButton at 10. Declaration order
        /// does not have to follow id order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        public virtual extern void AddSpinButton();
    }
    
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.GuidAttribute("503455AF-3543-4D3E-88F9-4F8822200142")]
    public partial class ReportRecordsClass : IReportRecords, ReportRecords, System.Collections.IEnumerable {
        
        /// <summary>
        /// This takes no arguments and returns a ReportRecord as an interface pointer. A caller
        /// then uses AddItem on that returned record to supply its values.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern ReportRecord Add();

        /// <summary>
        /// This clears the collection in one call, under the shared DispId 5.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        public virtual extern void DeleteAll();

        /// <summary>
        /// Index is an int with no managed check, so a value such as -1 reaches the native object
        /// unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        public virtual extern void RemoveAt(int Index);

        /// <summary>
        /// This takes a position and returns a ReportRecord, as Add does. InsertAt differs because
        /// it takes an existing record and returns nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern ReportRecord Insert(int Index);

        /// <summary>
        /// Record is marshalled In as an interface pointer from its wrapper. Nothing comes back, so
        /// the caller goes on using the same object it passed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        public virtual extern void InsertAt(int Index, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ReportRecord Record);

        /// <summary>
        /// None of the eight arguments is optional. They are six ints, the Text to match as a BSTR,
        /// and Flags, an enum marshalled as its underlying integer. The result is a
        /// ReportRecordItem interface pointer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern ReportRecordItem FindRecordItem(int StartRecord, int EndRecord, int StartColumn, int EndColumn, int Record, int Item, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Text, XTPReportTextSearchParms Flags);
        
        /// <summary>
        /// This is wired for enumeration like the other collections here, with each element typed
        /// as object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FRestricted)]
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
    }
    
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.GuidAttribute("B119957E-3096-4792-B180-D404D55E8532")]
    public partial class ReportRowClass : IReportRow, ReportRow {
        
        /// <summary>
        /// This takes no arguments and returns nothing, so it acts on this row alone.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        public virtual extern void EnsureVisible();

        /// <summary>
        /// C# requires all four ref ints to be definitely assigned before the call, for example int
        /// l = 0, t = 0, r = 0, b = 0. The native side can write new values into them, so the
        /// caller reads the variables after the call. DispId 101 is out of sequence with the row's
        /// other ids.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        public virtual extern void GetRect(ref int left, ref int top, ref int right, ref int bottom);

        /// <summary>
        /// This uses the same four ref ints as GetRect, preceded by the ReportRecordItem passed as
        /// an interface pointer. The same rule of assigning before the call and reading afterwards
        /// applies.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        public virtual extern void GetItemRect([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ReportRecordItem Item, ref int left, ref int top, ref int right, ref int bottom);
    }
    
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.GuidAttribute("F03455AF-3543-4D3E-88F9-4F8822200142")]
    public partial class ReportRowsClass : IReportRows, ReportRows, System.Collections.IEnumerable {
        
        /// <summary>
        /// This is wired for enumeration like the other collections, and foreach yields each row as
        /// object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FRestricted)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
        
        /// <summary>
        /// The record goes in as an interface pointer, and a ReportRow comes back the same way.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern ReportRow FindRow([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ReportRecord Record);

        /// <summary>
        /// This has the same signature as FindRow but uses DispId 3, so only the native object
        /// tells the two apart.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern ReportRow FindRowInTree([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ReportRecord Record);
    }
    
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.GuidAttribute("D03455AF-3543-4D3E-88F9-4F8822200142")]
    public partial class ReportSelectedRowsClass : IReportSelectedRows, ReportSelectedRows, System.Collections.IEnumerable {
        
        /// <summary>
        /// Row is passed In as an interface pointer, for example a row returned by
        /// ReportRowsClass.FindRow.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        public virtual extern void Add([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ReportRow Row);

        /// <summary>
        /// This clears the collection in one call with no arguments, under the shared DispId 5.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        public virtual extern void DeleteAll();
        
        /// <summary>
        /// This is wired for enumeration like the other collections here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FRestricted)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
    }
    
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("BDDDB4DB-8C00-4F05-AF87-9F05BCB55475")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public partial class ToolTipContextClass : IToolTipContext, ToolTipContext {
        
        /// <summary>
        /// The bool and the XTPToolTipIcon are passed together. The enum goes across as its
        /// underlying integer value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        public virtual extern void ShowTitleAndDescription(bool ShowTitleAndDescription, XTPToolTipIcon IconTitle);

        /// <summary>
        /// This is the only method in these classes that returns a bool. The value comes from the
        /// native object and, under default COM marshalling, is carried as a VARIANT_BOOL.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        public virtual extern bool IsBalloonStyleSupported();

        /// <summary>
        /// The four ints follow the left, top, right, bottom order of SetPreviewIndent, with no
        /// managed range check.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        public virtual extern void SetMargin(int left, int top, int right, int bottom);

        /// <summary>
        /// ImageBase is a plain int passed unchecked alongside the flag.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        public virtual extern void ShowImage(bool ShowImage, int ImageBase);
    }
}
#pragma warning restore 108, 114, 1591

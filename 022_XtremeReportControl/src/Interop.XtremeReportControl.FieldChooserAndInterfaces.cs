/*
 * Declares the managed view of a COM report control's type library: dispatch interfaces and
 * coclass wrappers whose extern members the runtime forwards to the COM object by DispId, plus an
 * event bridge for the field chooser. On the first subscription, the event provider finds the
 * connection point for the field chooser's outgoing event interface. For every handler added, it
 * creates a sink helper, advises it to that connection point and keeps it together with its
 * cookie. When the COM object fires SelectionChanged, it calls the sink, which invokes the stored
 * delegate. Removing a handler unadvises that sink by its cookie, and the connection point is
 * released when the last sink goes.
 */
namespace XtremeReportControl
{
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System;
    using System.Runtime.InteropServices.ComTypes;
    using System.Collections;
    
    
    /// <summary>
    /// Object handed to the COM connection point as the event receiver; there is one instance per
    /// subscribed delegate, so each subscription has its own advise cookie and can be detached on
    /// its own.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _DFieldChooserEvents_SinkHelper : _DFieldChooserEvents
    {
        
        /// <summary>
        /// Handler run when the event fires; the provider sets it right after Advise returns, and
        /// the remove accessor compares it with Equals to find which sink to detach.
        /// </summary>
        public _DFieldChooserEvents_SelectionChangedEventHandler m_SelectionChangedDelegate;
        
        /// <summary>
        /// Cookie returned by IConnectionPoint.Advise for this sink; Unadvise needs exactly this
        /// value to detach it, and it stays 0 until the provider assigns it.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// Called by the COM object through the event interface; the null check means an event that
        /// arrives after Advise but before the delegate is stored is ignored instead of throwing
        /// NullReferenceException.
        /// </summary>
        public void SelectionChanged()
        {
            if ((this.m_SelectionChangedDelegate != null))
            {
                this.m_SelectionChangedDelegate();
            }
        }
        
        /// <summary>
        /// Internal, so sinks are created from inside this assembly, here only by the provider's
        /// add accessor, which fills both fields after advising.
        /// </summary>
        internal _DFieldChooserEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_SelectionChangedDelegate = null;
        }
    }

    internal sealed partial class _DFieldChooserEvents_EventProvider : _DFieldChooserEvents_Event, System.IDisposable
    {
        
        /// <summary>
        /// Set once in the constructor and used only by Init to look up the connection point; the
        /// cast there throws InvalidCastException if the object does not implement
        /// IConnectionPointContainer.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Sinks that are currently advised, in subscription order; null before the first add and
        /// again after the last remove.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Null means not yet initialized or already torn down; the add accessor checks exactly
        /// this to decide whether to call Init again.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Looks up the connection point by the event interface's IID and starts an empty sink
        /// list; it runs lazily from the add accessor while the lock is held.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
            // IID of the outgoing event interface, built from its 16 raw bytes in the byte order
            // the Guid(byte[]) constructor expects.
            System.Guid g = new System.Guid(new byte[] {
                        92,
                        24,
                        64,
                        236,
                        211,
                        43,
                        97,
                        67,
                        143,
                        153,
                        241,
                        5,
                        194,
                        137,
                        224,
                        58});
            // A failing HRESULT surfaces as an exception here, before either field is assigned, so
            // m_ConnectionPoint stays null and the next add attempts Init again.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref g, out pCP);
            this.m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(pCP));
            // A fresh list on every initialization, so sinks from a connection that was torn down
            // are never carried over.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Explicit accessors replace a plain delegate field, because every handler must be wired
        /// to the COM connection point individually rather than combined into one multicast
        /// delegate.
        /// </summary>
        public event _DFieldChooserEvents_SelectionChangedEventHandler SelectionChanged
        {
            add
            {
                // Locks on the provider instance so that add and remove, which both change the
                // list and the connection point, never interleave.
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    // A new sink per handler: adding the same delegate twice advises twice, and
                    // the handler then runs twice per event until it is removed twice.
                    XtremeReportControl._DFieldChooserEvents_SinkHelper sinkHelper = new XtremeReportControl._DFieldChooserEvents_SinkHelper();
                    int cookie = 0;
                    // If Advise throws, the sink has not yet been put in the list, and the finally
                    // block still releases the lock.
                    this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_SelectionChangedDelegate = value;
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    // Exit in finally keeps the lock balanced even when Init or Advise throws.
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    // A null list means nothing is subscribed, so removing a handler that was
                    // never added, or removing after teardown, does nothing.
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        int index = 0;
                        // count is read once before the loop; this stays correct only because the
                        // loop breaks right after RemoveAt shrinks the list.
                        int count = this.m_aEventSinkHelpers.Count;
                        for (
                        ; (index < count); 
                        index = (index + 1))
                        {
                            XtremeReportControl._DFieldChooserEvents_SinkHelper sink = ((XtremeReportControl._DFieldChooserEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Delegate Equals compares target and method, so a handler built from
                            // the same method and object as an earlier one matches; only the first
                            // matching sink is removed per call.
                            if (((sink.m_SelectionChangedDelegate != null) 
                                        && sink.m_SelectionChangedDelegate.Equals(value)))
                            {
                                // The sink leaves the list before Unadvise; if Unadvise throws,
                                // the sink is already gone from the list.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sink.m_dwCookie);
                                // count holds the size before removal, so 1 means the list is now
                                // empty. For example, with a single subscriber, count is 1, so the
                                // connection point is released and both fields are nulled, and the
                                // next add goes through Init again.
                                if ((count == 1))
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Only stores the container; no COM call happens until the first handler is added.
        /// </summary>
        public _DFieldChooserEvents_EventProvider(object container)
        {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
        }
        
        /// <summary>
        /// Calls Finalize directly and then tells the GC to skip the finalizer, so that cleanup
        /// runs once, at Dispose time.
        /// </summary>
        public void Dispose()
        {
            this.Finalize();
            System.GC.SuppressFinalize(this);
        }
    }
    
    /// <summary>
    /// Runtime-callable wrapper for the color manager coclass; new ColorManagerClass() makes the
    /// runtime create the COM object by this CLSID, and its two members use the same DispIds as
    /// IColorManager.
    /// </summary>
    [ComImport()]
    [Guid("E232C4DB-8C00-4F05-AF87-9F05BCB55475")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ColorManagerClass : IColorManager, ColorManager
    {
        
        /// <summary>
        /// Color is an OLE_COLOR carried as a 32-bit uint; Index selects the entry by an
        /// XTPColorManagerColor value.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern void SetColor(XTPColorManagerColor Index, [ComAliasName("stdole.OLE_COLOR")] uint Color);
        
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern XTPCurrentSystemTheme GetCurrentSystemTheme();
    }
    
    /// <summary>
    /// Dispatch interface for transferred data; its members are called by DispId through IDispatch,
    /// so changing a DispId breaks the binding, while the order of declarations does not matter.
    /// </summary>
    [ComImport()]
    [Guid("1366A5A0-53F5-436E-8A02-BF292AC38E38")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface DataObject
    {
        
        /// <summary>
        /// DispId 1 reaches the files collection as an interface pointer, wrapped in a
        /// DataObjectFiles runtime-callable wrapper.
        /// </summary>
        [DispId(1)]
        DataObjectFiles Files
        {
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        bool GetFormat(int Format);
        
        /// <summary>
        /// The VARIANT result is converted to the matching managed type and returned as object, so
        /// callers must cast it.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetData(int Format);
        
        /// <summary>
        /// Both arguments travel as VARIANTs; Format is optional, and when C# callers omit it,
        /// Type.Missing is sent, which COM sees as a missing parameter.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void SetData([MarshalAs(UnmanagedType.Struct)] object vValue, [Optional()] [In()] [MarshalAs(UnmanagedType.Struct)] object Format);
        
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void Clear();
    }
    
    /// <summary>
    /// File list exposed as a collection; DispId 0 makes the indexer the default member, and DispId
    /// -4 supplies the enumerator that foreach uses.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [Guid("DA7CF526-3720-43B8-8A01-A798406CC658")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface DataObjectFiles : System.Collections.IEnumerable
    {
        
        /// <summary>
        /// Index is passed as is to the COM side; the BSTR result is converted to a managed string.
        /// </summary>
        [DispId(0)]
        string this[int Index]
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(1)]
        int Count
        {
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
            get;
        }

        #region IEnumerable
        /// <summary>
        /// Returns an enumerator that can iterate through a collection.
        /// </summary>
        /// <value>An <see cref="System.Collections.IEnumerator"/> object that can
        /// be used to iterate through the collection.</value>
        [DispId(-4)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
        #endregion
    }
    
    /// <summary>
    /// Creatable ActiveX control coclass; ComSourceInterfaces names _DFieldChooserEvents as its
    /// event source, so its SelectionChanged event is served through the event provider and sink
    /// helper above.
    /// </summary>
    [ComImport()]
    [Guid("C61472FC-6F2E-4ECA-964F-4FB15AC0D63D")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
    [ComSourceInterfaces("XtremeReportControl._DFieldChooserEvents\0\0")]
    public class FieldChooserClass : _DFieldChooser, FieldChooser, _DFieldChooserEvents_Event
    {
        
        /// <summary>
        /// DispId -552 is the standard COM dispatch ID for an About box.
        /// </summary>
        [DispId(-552)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern void AboutBox();
    }
    
    /// <summary>
    /// Dispatch interface with the same two DispIds that ColorManagerClass declares, so calls made
    /// through either type reach the same COM members.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [Guid("63C40CBE-DE43-4B56-BCEB-E14B825CF245")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IColorManager
    {
        
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void SetColor(XTPColorManagerColor Index, [ComAliasName("stdole.OLE_COLOR")] uint Color);
        
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        XTPCurrentSystemTheme GetCurrentSystemTheme();
    }
    
    /// <summary>
    /// Image manager calls go by DispId, which is why the numbers do not follow declaration order;
    /// keep each DispId unchanged when members are moved.
    /// </summary>
    [ComImport()]
    [Guid("DCDB9842-AE6D-46A8-BC77-CEE7D5CE9ED7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface IImageManagerIcons
    {
        
        /// <summary>
        /// Handle is a 32-bit int here, so a handle value is passed as that int.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void AddIcon(int Handle, int Command, XTPImageState imageState);
        
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void LoadIcon([MarshalAs(UnmanagedType.BStr)] string Path, int Command, XTPImageState imageState);
        
        /// <summary>
        /// Commands is marshaled as a VARIANT, so any managed value the runtime can convert to a
        /// VARIANT, including an array, is passed in one argument.
        /// </summary>
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void AddBitmap(int Handle, [In()] [MarshalAs(UnmanagedType.Struct)] object Commands, XTPImageState imageState, bool Alpha);
        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void LoadBitmap([MarshalAs(UnmanagedType.BStr)] string Path, [In()] [MarshalAs(UnmanagedType.Struct)] object Commands, XTPImageState imageState);
        
        /// <summary>
        /// Module and Resource are plain ints passed through unchanged, in the same way as Handle
        /// in AddIcon.
        /// </summary>
        [DispId(14)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void LoadBitmapFromResource(int Module, int Resource, [In()] [MarshalAs(UnmanagedType.Struct)] object Commands, XTPImageState imageState);
        
        [DispId(16)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void LoadIconFromResource(int Module, int Resource, int Command, XTPImageState imageState);
        
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void RemoveAll();
        
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void AddIcons([MarshalAs(UnmanagedType.Interface)] XtremeReportControl.ImageManagerIcons Icons);
        
        [DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void RemoveIcon(int Command);
        
        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void RefreshAll();
        
        /// <summary>
        /// Command and Width are passed as given; the result comes back as an ImageManagerIcon
        /// interface reference.
        /// </summary>
        [DispId(13)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Interface)]
        XtremeReportControl.ImageManagerIcon GetImage(int Command, int Width);
        
        /// <summary>
        /// Takes a PropExchange interface; CreatePropExchange in IReportControlGlobalSettings below
        /// is one member in this file that returns that type.
        /// </summary>
        [DispId(15)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void DoPropExchange([In()] [MarshalAs(UnmanagedType.Interface)] XtremeReportControl.PropExchange pPX);
    }
    
    [ComImport()]
    [Guid("E4BA5027-B4A5-492F-ADA0-56E1B0772A53")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public partial interface IReportColumn
    {
        
        /// <summary>
        /// Index is an int passed straight to the COM column.
        /// </summary>
        [DispId(18)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void Move(int Index);
        
        [DispId(26)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void BestFit();
        
        [DispId(31)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void EnsureVisible();
    }
    
    [ComImport()]
    [Guid("A87BCC77-27BF-4CB1-9ABF-1788D9835223")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public partial interface IReportColumnOrder : System.Collections.IEnumerable
    {
        
        /// <summary>
        /// Returns an enumerator that can iterate through a collection.
        /// </summary>
        /// <value>An <see cref="System.Collections.IEnumerator"/> object that can
        /// be used to iterate through the collection.</value>
        [DispId(-4)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
        
        /// <summary>
        /// Column is passed in as a ReportColumn interface pointer.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void Add([In()] [MarshalAs(UnmanagedType.Interface)] XtremeReportControl.ReportColumn Column);
        
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void DeleteAll();
        
        /// <summary>
        /// Takes the same ReportColumn interface type that Add accepts and returns an int.
        /// </summary>
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        int IndexOf([MarshalAs(UnmanagedType.Interface)] XtremeReportControl.ReportColumn Column);
        
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void RemoveAt([In()] int Index);
    }
    
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [Guid("187BCC77-27BF-4CB1-9ABF-1788D9835223")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface IReportColumns : System.Collections.IEnumerable
    {
        
        /// <summary>
        /// ItemIndex, Caption, Width and Resizable are passed by value; the result is the
        /// ReportColumn interface reference that the COM side returns.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Interface)]
        XtremeReportControl.ReportColumn Add([In()] int ItemIndex, [In()] [MarshalAs(UnmanagedType.BStr)] string Caption, [In()] int Width, [In()] bool Resizable);
        
        /// <summary>
        /// AddEx takes the same arguments as Add plus an InternalName string passed as a BSTR
        /// between Caption and Width, so argument order differs between the two calls.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Interface)]
        XtremeReportControl.ReportColumn AddEx([In()] int ItemIndex, [In()] [MarshalAs(UnmanagedType.BStr)] string Caption, [In()] [MarshalAs(UnmanagedType.BStr)] string InternalName, [In()] int Width, [In()] bool Resizable);
        
        /// <summary>
        /// Returns a ReportColumn for the given ItemIndex.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Interface)]
        XtremeReportControl.ReportColumn Find([In()] int ItemIndex);
        
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void DeleteAll();

        #region IEnumerable
        /// <summary>
        /// DispId -4 with the enumerator marshaler lets foreach walk the columns; the attribute
        /// order differs from the other collections, but attribute order has no effect.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
        #endregion
    }

    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
    [Guid("7BF25C21-FD5B-48FF-9218-083FD654CB03")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface IReportControlGlobalSettings
    {
        
        /// <summary>
        /// Returns a PropExchange interface, the parameter type of DoPropExchange in
        /// IImageManagerIcons above.
        /// </summary>
        [DispId(107)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Interface)]
        XtremeReportControl.PropExchange CreatePropExchange();
        
        /// <summary>
        /// Both queries take no arguments and return bool.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        bool UseReportCustomHeap();
        
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        bool UseBatchAllocation();
        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void FreeBatchExtraData();
    }
    
    /// <summary>
    /// Record operations that return bool; a ReportRecord passed in travels as an interface pointer
    /// to the COM object.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [Guid("124283D9-27ED-44D7-970B-9F526E977C3C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IReportDataManager
    {
        
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        bool DataBind();
        
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        bool UpdateField([MarshalAs(UnmanagedType.Interface)] XtremeReportControl.ReportRecordItem Record);
        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        bool UpdateRecord([MarshalAs(UnmanagedType.Interface)] XtremeReportControl.ReportRecord Record);
        
        /// <summary>
        /// bAddToReport is a separate bool argument passed alongside the record.
        /// </summary>
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        bool AddRecord([MarshalAs(UnmanagedType.Interface)] XtremeReportControl.ReportRecord Record, bool bAddToReport);
        
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        bool DeleteRecord([MarshalAs(UnmanagedType.Interface)] XtremeReportControl.ReportRecord Record);
        
        /// <summary>
        /// Returns a ReportRecord interface reference from the COM side.
        /// </summary>
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Interface)]
        XtremeReportControl.ReportRecord CreateEmptyRecord();
    }
    
    [ComImport()]
    [Guid("B6989CE5-E015-4F87-885D-DE3326A63BEA")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public partial interface IReportGroupRow
    {
        
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void EnsureVisible();
        
        /// <summary>
        /// All four coordinates are passed by reference, so the COM side can write back every value
        /// in one call; callers must supply initialized variables.
        /// </summary>
        [DispId(101)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void GetRect(ref int left, ref int top, ref int right, ref int bottom);
    }
    
    /// <summary>
    /// Hyperlink collection with the same DispId -4 enumerator arrangement as the other
    /// collections, so foreach works on it.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [Guid("E45E24E1-0C85-41DD-8A5B-DDF486AF03F8")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IReportHyperlinks : System.Collections.IEnumerable
    {
        
        /// <summary>
        /// The position comes as two ints, a start and a length, rather than a start and an end.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Interface)]
        XtremeReportControl.ReportHyperlink AddHyperlink(int HyperTextBegin, int HyperTextLen);
        
        /// <summary>
        /// Index is an int passed through unchanged.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void Remove(int Index);
        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void RemoveAll();

        #region IEnumerable
        /// <summary>
        /// Returns an enumerator that can iterate through a collection.
        /// </summary>
        /// <value>An <see cref="System.Collections.IEnumerator"/> object that can
        /// be used to iterate through the collection.</value>
        [DispId(-4)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
        #endregion
    }
}

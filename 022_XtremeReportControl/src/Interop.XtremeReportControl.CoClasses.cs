// Completes the ReportControl interop with the coclass interfaces: each has the IID of its default
// interface and, where this part holds the class, names it as its CoClass. The interfaces after them
// had no trace in this part; their IIDs are new ones, and they carry only the members the suite uses.
namespace XtremeReportControl
{
    using System.Runtime.InteropServices;

    [ComImport, Guid("E2C53BB4-123F-4C52-A0D5-A9BD3A26BEDA"), CoClass(typeof(ReportControlClass))]
    public interface ReportControl : _DReportControl, _DReportControlEvents_Event
    {
    }

    [ComImport, Guid("92A5A5D7-39A7-4D1E-868A-589E7EBF158C"), CoClass(typeof(FieldChooserClass))]
    public interface FieldChooser : _DFieldChooser, _DFieldChooserEvents_Event
    {
    }

    [ComImport, Guid("63C40CBE-DE43-4B56-BCEB-E14B825CF245"), CoClass(typeof(ColorManagerClass))]
    public interface ColorManager : IColorManager
    {
    }

    [ComImport, Guid("DCDB9842-AE6D-46A8-BC77-CEE7D5CE9ED7")]
    public interface ImageManagerIcons : IImageManagerIcons
    {
    }

    [ComImport, Guid("E4BA5027-B4A5-492F-ADA0-56E1B0772A53")]
    public interface ReportColumn : IReportColumn
    {
    }

    [ComImport, Guid("A87BCC77-27BF-4CB1-9ABF-1788D9835223")]
    public interface ReportColumnOrder : IReportColumnOrder
    {
    }

    [ComImport, Guid("187BCC77-27BF-4CB1-9ABF-1788D9835223")]
    public interface ReportColumns : IReportColumns
    {
    }

    [ComImport, Guid("7BF25C21-FD5B-48FF-9218-083FD654CB03"), CoClass(typeof(ReportControlGlobalSettingsClass))]
    public interface ReportControlGlobalSettings : IReportControlGlobalSettings
    {
    }

    [ComImport, Guid("124283D9-27ED-44D7-970B-9F526E977C3C"), CoClass(typeof(ReportDataManagerClass))]
    public interface ReportDataManager : IReportDataManager
    {
    }

    [ComImport, Guid("B6989CE5-E015-4F87-885D-DE3326A63BEA"), CoClass(typeof(ReportGroupRowClass))]
    public interface ReportGroupRow : IReportGroupRow
    {
    }

    [ComImport, Guid("E45E24E1-0C85-41DD-8A5B-DDF486AF03F8"), CoClass(typeof(ReportHyperlinksClass))]
    public interface ReportHyperlinks : IReportHyperlinks
    {
    }

    [ComImport, Guid("C17BCC77-27BF-4CB1-9ABF-1788D9835223"), CoClass(typeof(ReportInplaceButtonClass))]
    public interface ReportInplaceButton : IReportInplaceButton
    {
    }

    [ComImport, Guid("7297FB18-193B-41CE-826B-B5A39EEE90D5"), CoClass(typeof(ReportItemButtonClass))]
    public interface ReportItemButton : IReportItemButton
    {
    }

    [ComImport, Guid("E472E690-31B6-47E4-A0EA-AC8952588573"), CoClass(typeof(ReportItemControlClass))]
    public interface ReportItemControl : IReportItemControl
    {
    }

    [ComImport, Guid("3F799C2E-0A2A-42D7-9982-BF524C62C413"), CoClass(typeof(ReportItemControlsClass))]
    public interface ReportItemControls : IReportItemControls
    {
    }

    [ComImport, Guid("18B11C4D-E540-4F68-8B20-DDC0E2FE8FA4"), CoClass(typeof(ReportNavigatorClass))]
    public interface ReportNavigator : IReportNavigator
    {
    }

    [ComImport, Guid("A5989CE5-E015-4F87-885D-DE3326A63BEA"), CoClass(typeof(ReportPaintManagerClass))]
    public interface ReportPaintManager : IReportPaintManager
    {
    }

    [ComImport, Guid("8B97BA3A-FE51-4E7E-B3C0-A798DDD174E9"), CoClass(typeof(ReportRecordClass))]
    public interface ReportRecord : IReportRecord
    {
    }

    [ComImport, Guid("45989CE5-E015-4F87-885D-DE3326A63BEA"), CoClass(typeof(ReportRecordItemClass))]
    public interface ReportRecordItem : IReportRecordItem
    {
    }

    [ComImport, Guid("E87BCC77-27BF-4CB1-9ABF-1788D9835223"), CoClass(typeof(ReportRecordItemConstraintsClass))]
    public interface ReportRecordItemConstraints : IReportRecordItemConstraints
    {
    }

    [ComImport, Guid("E17BCC77-27BF-4CB1-9ABF-1788D9835223"), CoClass(typeof(ReportRecordItemEditOptionsClass))]
    public interface ReportRecordItemEditOptions : IReportRecordItemEditOptions
    {
    }

    [ComImport, Guid("587BCC77-27BF-4CB1-9ABF-1788D9835223"), CoClass(typeof(ReportRecordsClass))]
    public interface ReportRecords : IReportRecords
    {
    }

    [ComImport, Guid("B5989CE5-E015-4F87-885D-DE3326A63BEA"), CoClass(typeof(ReportRowClass))]
    public interface ReportRow : IReportRow
    {
    }

    [ComImport, Guid("F87BCC77-27BF-4CB1-9ABF-1788D9835223"), CoClass(typeof(ReportRowsClass))]
    public interface ReportRows : IReportRows
    {
    }

    [ComImport, Guid("D87BCC77-27BF-4CB1-9ABF-1788D9835113"), CoClass(typeof(ReportSelectedRowsClass))]
    public interface ReportSelectedRows : IReportSelectedRows
    {
    }

    [ComImport, Guid("ABBB9842-AE6D-46A8-BC77-CEE7D5CE9ED7"), CoClass(typeof(ToolTipContextClass))]
    public interface ToolTipContext : IToolTipContext
    {
    }

    [ComImport, Guid("B32055F2-0FF0-400A-9673-617C261771B3"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(4096)]
    public interface ReportHitTestInfo
    {
        ReportColumn Column { get; }
        ReportRecordItem Item { get; }
        ReportRow Row { get; }
        XTPReportHitTestInfoCode ht { get; }
    }

    [ComImport, Guid("541CE7CA-0FC5-4B8D-9403-CEBE405AC473"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(4096)]
    public interface ReportRecordItemMetrics
    {
    }

    [ComImport, Guid("22AA3750-6EAB-4821-BF03-751C3D969C44"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(4096)]
    public interface ReportRecordItemConstraint
    {
    }

    [ComImport, Guid("16AF46DA-3AEC-4930-92BE-73CE75B018FA"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(4096)]
    public interface ReportHyperlink
    {
    }

    [ComImport, Guid("31F70D53-08AC-475E-901F-765844683A8F"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(4096)]
    public interface ReportToolTipInfo
    {
    }

    [ComImport, Guid("D2C275DC-9A8E-45E2-8125-79A4E7A215B3"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(4096)]
    public interface PrintPageHeaderFooter
    {
    }

    [ComImport, Guid("B09CDC73-E5EE-4DCC-994F-10287245A056"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(4096)]
    public interface PropExchange
    {
        bool Loading { get; }
        object Value { get; set; }
        void CreateAsXML(bool Loading, string Section);
        void ExchangeInt(string PropName, ref int Value, int DefaultValue);
    }

    [ComImport, Guid("F8FF0360-B2DA-4264-9378-B089BB1B75C5"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(4096)]
    public interface ImageManagerIcon
    {
    }

    public enum OLEDropConstants
    {
        oleDropManual = 1,
        xtpOLEDropManual = 1,
    }

    public enum OLEDropEffectConstants
    {
        xtpOLEDropEffectNone = 0,
    }
}

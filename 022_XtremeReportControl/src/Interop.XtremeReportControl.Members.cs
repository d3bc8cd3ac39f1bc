// Completes the ReportControl interop with the properties that the Ax wrapper and the suite use
// and that the interfaces of this part lacked. The control's properties keep the DispIds the
// wrapper names; the others have none and are bound by name.
namespace XtremeReportControl
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public partial interface _DReportControl
    {
        [DispId(-515)]
        int hWnd { get; set; }
        [DispId(-514)]
        bool Enabled { get; set; }
        [DispId(1)]
        bool ShowGroupBox { get; set; }
        [DispId(2)]
        bool PreviewMode { get; set; }
        [DispId(3)]
        bool AllowColumnRemove { get; set; }
        [DispId(4)]
        bool AllowColumnReorder { get; set; }
        [DispId(5)]
        bool AllowColumnResize { get; set; }
        [DispId(6)]
        bool MultipleSelection { get; set; }
        [DispId(7)]
        bool ShowItemsInGroups { get; set; }
        [DispId(8)]
        XTPReportBorderStyle BorderStyle { get; set; }
        [DispId(9)]
        bool AllowColumnSort { get; set; }
        [DispId(10)]
        FieldChooser FieldChooser { get; set; }
        [DispId(11)]
        bool SkipGroupsFocus { get; set; }
        [DispId(12)]
        ImageManagerIcons Icons { get; set; }
        [DispId(20)]
        ReportRow FocusedRow { get; set; }
        [DispId(26)]
        bool AllowEdit { get; set; }
        [DispId(27)]
        bool FocusSubItems { get; set; }
        [DispId(28)]
        bool EditOnClick { get; set; }
        [DispId(29)]
        bool AutoColumnSizing { get; set; }
        [DispId(31)]
        bool ShowHeader { get; set; }
        [DispId(33)]
        string FilterText { get; set; }
        [DispId(35)]
        ReportColumn FocusedColumn { get; set; }
        [DispId(37)]
        int TopRowIndex { get; set; }
        [DispId(42)]
        bool ShowFooter { get; set; }
        [DispId(43)]
        bool RightToLeft { get; set; }
        [DispId(44)]
        bool RightToLeftReading { get; set; }
        [DispId(45)]
        int FreezeColumnsCount { get; set; }
        [DispId(47)]
        int SortLocale { get; set; }
        [DispId(48)]
        bool ReleaseOnDestroy { get; set; }
        [DispId(50)]
        OLEDropConstants OLEDropMode { get; set; }
        [DispId(55)]
        bool FullColumnScrolling { get; set; }
        [DispId(57)]
        bool SendContextMenuForWholeHeaderArea { get; set; }
        [DispId(100)]
        int HScrollStep { get; set; }
        [DispId(105)]
        int AutoVScrollTimerResolution { get; set; }
        [DispId(104)]
        bool SortRecordChildren { get; set; }
        [DispId(101)]
        bool ReactivateOnSetFocus { get; set; }
        [DispId(102)]
        bool FilterHiddenColumns { get; set; }
        [DispId(103)]
        bool ShowItemsInGroupsPXDefault { get; set; }
        [DispId(62)]
        bool ShowHeaderRows { get; set; }
        [DispId(63)]
        bool ShowFooterRows { get; set; }
        [DispId(64)]
        bool PinFooterRows { get; set; }
        [DispId(67)]
        bool HeaderRowsAllowEdit { get; set; }
        [DispId(68)]
        bool FooterRowsAllowEdit { get; set; }
        [DispId(70)]
        bool SelectionEnable { get; set; }
        [DispId(71)]
        bool ShowRowFocus { get; set; }
        [DispId(78)]
        bool HeaderRowsAllowAccess { get; set; }
        [DispId(79)]
        bool FooterRowsAllowAccess { get; set; }
        [DispId(80)]
        XTPReportWatermarkAlignment WatermarkAlignment { get; set; }
        [DispId(81)]
        bool HeaderRowsEnableSelection { get; set; }
        [DispId(82)]
        bool FooterRowsEnableSelection { get; set; }
        [DispId(84)]
        int DisableReorderColumnsCount { get; set; }
        [DispId(85)]
        bool MultiSelectionMode { get; set; }
        [DispId(88)]
        ReportDataManager DataManager { get; set; }
        [DispId(91)]
        XTPReportFilterMode RecordsTreeFilterMode { get; set; }
        [DispId(89)]
        bool EnableMarkup { get; set; }
        [DispId(13)]
        ReportColumns Columns { get; }
        [DispId(14)]
        ReportRecords Records { get; }
        [DispId(16)]
        ReportPaintManager PaintManager { get; }
        [DispId(18)]
        ReportRows Rows { get; }
        [DispId(19)]
        ReportSelectedRows SelectedRows { get; }
        [DispId(21)]
        ReportColumnOrder SortOrder { get; }
        [DispId(22)]
        ReportColumnOrder GroupsOrder { get; }
        [DispId(46)]
        ReportNavigator Navigator { get; }
        [DispId(39)]
        ToolTipContext ToolTipContext { get; }
        [DispId(51)]
        ReportPrintOptions PrintOptions { get; }
        [DispId(56)]
        XtremePrintPreviewOptions PrintPreviewOptions { get; }
        [DispId(120)]
        bool CanCut { get; }
        [DispId(121)]
        bool CanCopy { get; }
        [DispId(122)]
        bool CanPaste { get; }
        [DispId(130)]
        int PopulatedRecordsCount { get; }
        [DispId(131)]
        bool EditMode { get; }
        [DispId(137)]
        int InplaceEditHwnd { get; }
        [DispId(60)]
        ReportRecords HeaderRecords { get; }
        [DispId(61)]
        ReportRecords FooterRecords { get; }
        [DispId(65)]
        ReportRows HeaderRows { get; }
        [DispId(66)]
        ReportRows FooterRows { get; }
    }

    public partial class ReportControlClass
    {
        [DispId(-515)]
        public virtual extern int hWnd { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(-514)]
        public virtual extern bool Enabled { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(1)]
        public virtual extern bool ShowGroupBox { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(2)]
        public virtual extern bool PreviewMode { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(3)]
        public virtual extern bool AllowColumnRemove { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(4)]
        public virtual extern bool AllowColumnReorder { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(5)]
        public virtual extern bool AllowColumnResize { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(6)]
        public virtual extern bool MultipleSelection { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(7)]
        public virtual extern bool ShowItemsInGroups { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(8)]
        public virtual extern XTPReportBorderStyle BorderStyle { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(9)]
        public virtual extern bool AllowColumnSort { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(10)]
        public virtual extern FieldChooser FieldChooser { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(11)]
        public virtual extern bool SkipGroupsFocus { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(12)]
        public virtual extern ImageManagerIcons Icons { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(20)]
        public virtual extern ReportRow FocusedRow { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(26)]
        public virtual extern bool AllowEdit { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(27)]
        public virtual extern bool FocusSubItems { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(28)]
        public virtual extern bool EditOnClick { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(29)]
        public virtual extern bool AutoColumnSizing { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(31)]
        public virtual extern bool ShowHeader { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(33)]
        public virtual extern string FilterText { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(35)]
        public virtual extern ReportColumn FocusedColumn { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(37)]
        public virtual extern int TopRowIndex { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(42)]
        public virtual extern bool ShowFooter { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(43)]
        public virtual extern bool RightToLeft { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(44)]
        public virtual extern bool RightToLeftReading { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(45)]
        public virtual extern int FreezeColumnsCount { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(47)]
        public virtual extern int SortLocale { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(48)]
        public virtual extern bool ReleaseOnDestroy { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(50)]
        public virtual extern OLEDropConstants OLEDropMode { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(55)]
        public virtual extern bool FullColumnScrolling { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(57)]
        public virtual extern bool SendContextMenuForWholeHeaderArea { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(100)]
        public virtual extern int HScrollStep { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(105)]
        public virtual extern int AutoVScrollTimerResolution { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(104)]
        public virtual extern bool SortRecordChildren { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(101)]
        public virtual extern bool ReactivateOnSetFocus { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(102)]
        public virtual extern bool FilterHiddenColumns { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(103)]
        public virtual extern bool ShowItemsInGroupsPXDefault { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(62)]
        public virtual extern bool ShowHeaderRows { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(63)]
        public virtual extern bool ShowFooterRows { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(64)]
        public virtual extern bool PinFooterRows { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(67)]
        public virtual extern bool HeaderRowsAllowEdit { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(68)]
        public virtual extern bool FooterRowsAllowEdit { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(70)]
        public virtual extern bool SelectionEnable { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(71)]
        public virtual extern bool ShowRowFocus { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(78)]
        public virtual extern bool HeaderRowsAllowAccess { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(79)]
        public virtual extern bool FooterRowsAllowAccess { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(80)]
        public virtual extern XTPReportWatermarkAlignment WatermarkAlignment { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(81)]
        public virtual extern bool HeaderRowsEnableSelection { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(82)]
        public virtual extern bool FooterRowsEnableSelection { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(84)]
        public virtual extern int DisableReorderColumnsCount { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(85)]
        public virtual extern bool MultiSelectionMode { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(88)]
        public virtual extern ReportDataManager DataManager { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(91)]
        public virtual extern XTPReportFilterMode RecordsTreeFilterMode { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(89)]
        public virtual extern bool EnableMarkup { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(13)]
        public virtual extern ReportColumns Columns { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(14)]
        public virtual extern ReportRecords Records { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(16)]
        public virtual extern ReportPaintManager PaintManager { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(18)]
        public virtual extern ReportRows Rows { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(19)]
        public virtual extern ReportSelectedRows SelectedRows { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(21)]
        public virtual extern ReportColumnOrder SortOrder { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(22)]
        public virtual extern ReportColumnOrder GroupsOrder { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(46)]
        public virtual extern ReportNavigator Navigator { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(39)]
        public virtual extern ToolTipContext ToolTipContext { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(51)]
        public virtual extern ReportPrintOptions PrintOptions { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(56)]
        public virtual extern XtremePrintPreviewOptions PrintPreviewOptions { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(120)]
        public virtual extern bool CanCut { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(121)]
        public virtual extern bool CanCopy { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(122)]
        public virtual extern bool CanPaste { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(130)]
        public virtual extern int PopulatedRecordsCount { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(131)]
        public virtual extern bool EditMode { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(137)]
        public virtual extern int InplaceEditHwnd { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(60)]
        public virtual extern ReportRecords HeaderRecords { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(61)]
        public virtual extern ReportRecords FooterRecords { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(65)]
        public virtual extern ReportRows HeaderRows { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(66)]
        public virtual extern ReportRows FooterRows { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    public partial interface IReportColumn
    {
        bool AllowRemove { get; set; }
        bool AutoSize { get; set; }
        string Caption { get; set; }
        ReportRecordItemEditOptions EditOptions { get; }
        bool Editable { get; set; }
        bool Groupable { get; set; }
        XTPColumnAlignment HeaderAlignment { get; set; }
        int Icon { get; set; }
        int Index { get; }
        int ItemIndex { get; }
        bool Resizable { get; set; }
        bool ShowInFieldChooser { get; set; }
        bool SortAscending { get; set; }
        bool Sortable { get; set; }
        object Tag { get; set; }
        bool Visible { get; set; }
        int Width { get; set; }
    }

    public partial interface IReportColumnOrder
    {
        int Count { get; }
        ReportColumn this[int Index] { get; }
        ReportColumn get_Column(int Index);
    }

    public partial interface IReportColumns
    {
        int Count { get; }
        ReportColumn this[int Index] { get; }
    }

    public partial interface IReportGroupRow
    {
        bool Expanded { get; set; }
        string GroupCaption { get; }
    }

    public partial interface IReportPaintManager
    {
        XTPReportColumnStyle ColumnStyle { get; set; }
        uint GroupIndentColor { get; set; }
        XTPReportGridStyle HorizontalGridStyle { get; set; }
        string NoItemsText { get; set; }
        bool ShadeSortColumn { get; set; }
        XTPReportGridStyle VerticalGridStyle { get; set; }
    }

    public partial interface IReportRecord
    {
        string PreviewText { get; set; }
        object Tag { get; set; }
        bool Visible { get; set; }
        ReportRecordItem this[int Index] { get; }
    }

    public partial interface IReportRecordItem
    {
        string Caption { get; set; }
        bool Checked { get; set; }
        ReportRecordItemEditOptions EditOptions { get; }
        bool Editable { get; set; }
        bool Focusable { get; set; }
        uint ForeColor { get; set; }
        bool HasCheckbox { get; set; }
        int Icon { get; set; }
        ReportRecord Record { get; }
        int SortPriority { get; set; }
        string Tooltip { get; set; }
        object Value { get; set; }
    }

    public partial interface IReportRecords
    {
        int Count { get; }
        ReportRecord this[int Index] { get; }
    }

    public partial interface IReportRow
    {
        ReportRows Childs { get; }
        bool Expanded { get; set; }
        bool GroupRow { get; }
        int Index { get; }
        ReportRecord Record { get; }
        bool Selected { get; set; }
    }

    public partial interface IReportRows
    {
        int Count { get; }
        ReportRow this[int Index] { get; }
    }

    public partial interface IReportSelectedRows
    {
        int Count { get; }
        ReportRow this[int Index] { get; }
        ReportRow get_Row(int Index);
    }

    public partial interface IReportControlGlobalSettings
    {
        string License { get; set; }
    }

    public partial interface IReportRecordItemEditOptions
    {
        bool SelectTextOnEdit { get; set; }
    }

    public partial interface IToolTipContext
    {
        XTPToolTipStyle Style { get; set; }
        uint TipBkColor { get; set; }
    }

    public partial class ReportGroupRowClass
    {
        public virtual extern bool Expanded { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string GroupCaption { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    public partial class ReportPaintManagerClass
    {
        public virtual extern XTPReportColumnStyle ColumnStyle { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern uint GroupIndentColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern XTPReportGridStyle HorizontalGridStyle { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string NoItemsText { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern bool ShadeSortColumn { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern XTPReportGridStyle VerticalGridStyle { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
    }

    public partial class ReportRecordClass
    {
        public virtual extern string PreviewText { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern object Tag { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern bool Visible { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern ReportRecordItem this[int Index] { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    public partial class ReportRecordItemClass
    {
        public virtual extern string Caption { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern bool Checked { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern ReportRecordItemEditOptions EditOptions { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern bool Editable { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern bool Focusable { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern uint ForeColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern bool HasCheckbox { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern int Icon { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern ReportRecord Record { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern int SortPriority { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string Tooltip { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern object Value { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
    }

    public partial class ReportRecordsClass
    {
        public virtual extern int Count { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern ReportRecord this[int Index] { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    public partial class ReportRowClass
    {
        public virtual extern ReportRows Childs { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern bool Expanded { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern bool GroupRow { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern int Index { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern ReportRecord Record { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern bool Selected { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
    }

    public partial class ReportRowsClass
    {
        public virtual extern int Count { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern ReportRow this[int Index] { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    public partial class ReportSelectedRowsClass
    {
        public virtual extern int Count { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern ReportRow this[int Index] { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ReportRow get_Row(int Index);
    }

    public partial class ReportControlGlobalSettingsClass
    {
        public virtual extern string License { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
    }

    public partial class ReportRecordItemEditOptionsClass
    {
        public virtual extern bool SelectTextOnEdit { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
    }

    public partial class ToolTipContextClass
    {
        public virtual extern XTPToolTipStyle Style { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern uint TipBkColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
    }
}

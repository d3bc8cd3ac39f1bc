/*
 * Shows the details of one selected print job on four tabs. The first tab is an HTML overview
 * report in a web browser; the other three are server-mode grids for job status history, print
 * messages and label objects. Populate stores the chosen PrintJobSummary and queues
 * PopulateCurrentDetail on the thread pool. That method either builds the report (serialize the
 * PrintJob to XML, add localized Title attributes, apply an XSL transform, show the result) or
 * binds or refreshes the selected tab's grid to a collection filtered on PrintJobID, with UI work
 * marshalled back through Invoke or BeginInvoke. The threads share m_currentPrintJobSummary,
 * m_currentPrintJobCriteria, m_refreshingData and the per-job focused label rows, and
 * UpdateToolbar recomputes the buttons after tab changes, data loads and report changes. SaveState
 * and LoadState keep the selected tab and grid layouts in the current user's registry.
 */
namespace Seagull.DataViewer.BarTender {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Security.Cryptography;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Xml.XPath;
    using System.Xml.Xsl;

    using Microsoft.Win32;

    using DevExpress.Xpo;
    using DevExpress.Data.Filtering;
    using DevExpress.Utils;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;

    using Seagull.BtSystem.Support;
    using Seagull.BtSystem.UI;
    using Seagull.BtSystem.DevExpressUtil;
    using Seagull.BtSystem.BtStringResources;

    using Seagull.DataViewer.DataAccess;

    using FormatType = DevExpress.Utils.FormatType;
    using XPCollection = DevExpress.Xpo.XPCollection;
    using Application = Seagull.DataViewer.DataAccess.Application;
    using Label = Seagull.DataViewer.DataAccess.Label;

    partial class Details : DevExpress.XtraEditors.XtraUserControl, ILocalizable {
        /// <summary>
        /// Delegate signatures for marshalling onto the UI thread: DelegateString carries report
        /// HTML, DelegateLong a print job id for UpdateDetailSearchFilter, and
        /// DelegateGridCollection a grid with the collection to bind.
        /// </summary>
        private delegate void DelegateString(string s);
        public delegate void DelegateLong(long i);
        private delegate void DelegatePrintJob(PrintJob printJob);
        private delegate void DelegatePopulate();
        private delegate void DelegateGridCollection(DevExpress.XtraGrid.GridControl grid, XPServerCollectionSource collection);

        /// <summary>
        /// SaveState writes the CurrentTab value under this key and each grid's layout under a
        /// subkey named after its main view.
        /// </summary>
        private static readonly string RegistryPath = ViewerPlugin.RegistryPath + "\\Details";

        /// <summary>
        /// Criteria text built by PopulateCurrentDetail from "[PrintJobID] = ?" with the job id
        /// filled in. UpdateDetailSearchFilter applies it to the label grid, and in search mode
        /// joins extra criteria as "C And Q". It stays empty until a grid is first queried.
        /// </summary>
        private string m_currentPrintJobCriteria = "";
        /// <summary>
        /// PrintedLabelID of the label last seen by SetLabel or DoFocusedRowChanged. int.MinValue
        /// means none; OnSessionChanged resets it so the next focused label raises LabelRowChanged
        /// again.
        /// </summary>
        private int m_currentLabelId = int.MinValue;
        /// <summary>
        /// Same view object as gridLabels, because the designer sets m_labels.MainView to
        /// gridLabels; the constructor assigns it from MainView.
        /// </summary>
        private ReprintGridView m_labelGrid;
        private ViewerPlugin m_plugin;
        /// <summary>
        /// Maps element names directly under the serialized PrintJob root to localized captions,
        /// which are attached as Title attributes before the XSL transform. Elements not listed get
        /// no Title.
        /// </summary>
        private Dictionary<string, string> m_transformDictionary;
        /// <summary>
        /// Fills the image combo items for severity, job state and object type from database
        /// values; it is repopulated on connect and on language change.
        /// </summary>
        private ImageComboPreQuery m_comboHelper;
        /// <summary>
        /// Gives the lookup editors their entity data sources; OnSessionChanged sets them on
        /// connect and clears them on disconnect.
        /// </summary>
        private LookupDatasourceManager m_lookupDataSourceManager;

        /// <summary>
        /// Raised by DoFocusedRowChanged only when focus moves to a label with a different
        /// PrintedLabelID.
        /// </summary>
        internal event DelegateLabelObject LabelRowChanged;
        /// <summary>
        /// Supplied by the host. Given a print job id, it returns extra filter text that
        /// UpdateDetailSearchFilter appends with " And " while SearchMode is on.
        /// </summary>
        internal event DelegateCriteriaFromLong QueryLabelDataCriteria;
        /// <summary>
        /// Maps a print job id to the label grid row handle last focused for that job.
        /// DisplayPrintedLabel restores that row after the grid binds, and the map is emptied on
        /// each reconnect.
        /// </summary>
        Dictionary<int, int> m_lastLabelFocusedRowId = new Dictionary<int, int>();
        /// <summary>
        /// True while a grid's data source is being assigned or refreshed. DoFocusedRowChanged
        /// returns at once while it is set, so focus changes made by reloading neither record row
        /// handles nor raise LabelRowChanged.
        /// </summary>
        bool m_refreshingData = false;

        internal Details(ViewerPlugin plugin)
        {
            // Required for Windows Form Designer support
            InitializeComponent();

            m_plugin = plugin;

            // Image order is significant: DetermineSeverityImageIndex returns 0 for error, 1 for
            // warning and 2 for information.
            m_messageIcons.AddImage(Seagull.BtSystem.UI.Properties.Resources.error);
            m_messageIcons.AddImage(Seagull.BtSystem.UI.Properties.Resources.Warning);
            m_messageIcons.AddImage(Seagull.DataViewer.Properties.Resources.Information);

            // Order matches DetermineJobStateImageIndex: 0 start, 1 pause, 2 cancel, 3 complete, 4
            // error, 5 unknown.
            m_statusIcons.AddImage(Seagull.DataViewer.Properties.Resources.PrintStart);
            m_statusIcons.AddImage(Seagull.DataViewer.Properties.Resources.PrintPause);
            m_statusIcons.AddImage(Seagull.DataViewer.Properties.Resources.PrintCancel);
            m_statusIcons.AddImage(Seagull.DataViewer.Properties.Resources.PrintComplete);
            m_statusIcons.AddImage(Seagull.DataViewer.Properties.Resources.PrintError);
            m_statusIcons.AddImage(Seagull.DataViewer.Properties.Resources.PrintUnknown);

            // Order matches the designer's ImageIndex values: print 0, copy 1, copy row 2.
            m_toolbarIcons.AddImage(Seagull.DataViewer.Properties.Resources.Print);
            m_toolbarIcons.AddImage(Seagull.BtSystem.UI.Properties.Resources.CopyButton);
            m_toolbarIcons.AddImage(Seagull.BtSystem.UI.Properties.Resources.CopyRowButton);

            // The supertips are customized after InitializeComponent has attached them to the
            // three buttons.
            Support.CustomizeSuperTip(m_copyToolbarButton.SuperTip);
            Support.CustomizeSuperTip(m_printToolbarButton.SuperTip);
            Support.CustomizeSuperTip(barButtonItem1.SuperTip);

            this.Dock = DockStyle.Fill;
            // Localize is called on language change and marshals onto the UI thread when needed.
            GeneralPreferences.LanguageChanging += new DelegateCulture(this.Localize);

            // The cast depends on the designer giving m_labels a ReprintGridView; its
            // FocusedRowChanged drives label tracking and the reprint check.
            m_labelGrid = m_labels.MainView as ReprintGridView;
            m_labelGrid.FocusedRowChanged += new FocusedRowChangedEventHandler(OnFocusedRowChanged);
            // OnSessionChanged clears or repopulates the grids, lookups and combos when the
            // database connection changes.
            XpoDbConnection.Instance.SessionChanged += new DelegateXpoDbConnection(this.OnSessionChanged);

            InitializeTransformDictionary();
            InitializeComboHelper();
            // Runs after m_labelGrid is set. Restoring the tab can trigger
            // OnTabsSelectedPageChanged, which reads m_labelGrid through CheckForValidReprint.
            LoadState();

            // Add copy commands to the grid views' context menus
            gridLabels.ShowGridMenu += new GridMenuEventHandler(SGridView.AddCopyToGridViewMenu);
            gridView4.ShowGridMenu += new GridMenuEventHandler(SGridView.AddCopyToGridViewMenu);
            gridView3.ShowGridMenu += new GridMenuEventHandler(SGridView.AddCopyToGridViewMenu);

            // Date columns: ChangeDateTime and UTC on job status, UTC and EventDateTime on print
            // messages.
            gridView3.RegisterDateColumn(gridColumn10);  // Job Status
            gridView3.RegisterDateColumn(gridColumn8);
            gridView4.RegisterDateColumn(gridColumn7);
            gridView4.RegisterDateColumn(gridColumn22);  // PrintMessages

            m_lookupDataSourceManager = new LookupDatasourceManager(this, XpoDbConnection.Instance);

            // Both application lookups use the Application type but show different designer
            // DisplayMembers, Name and Version, for the same ApplicationID.
            m_lookupDataSourceManager.RegisterLookup(m_messageAppNameLookup, typeof(Application));
            m_lookupDataSourceManager.RegisterLookup(m_messageAppVersionLookup, typeof(Application));
            m_lookupDataSourceManager.RegisterLookup(m_messageResponseLookup, typeof(MessagesResponse));
            m_lookupDataSourceManager.RegisterLookup(m_messageServerLookup, typeof(Server));
            m_lookupDataSourceManager.RegisterLookup(m_messageTypeLookup, typeof(MessageType));
            m_lookupDataSourceManager.RegisterLookup(m_objectTypeLookup, typeof(ObjectType));
            m_lookupDataSourceManager.RegisterLookup(m_objectNameLookup, typeof(ObjectName));

            Seagull.BtSystem.UI.InternetFeaturesHelper.DisableSound();

            UpdateToolbar();
            // The designer leaves Parent null on these memo editors; each is tied here to the grid
            // that uses it.
            m_memoEditPrintMessage.Parent = m_printMessages;
            m_statusDescription.Parent = m_jobStatus;
            m_objectStringEdit.Parent = m_labels;
            // Overrides the designer's GroupEnabled = true for the job status view.
            gridView3.GroupEnabled = false;
            // Applies the BtStrings captions at construction as well as on every language change.
            NonResourceManagerLocalize();
        }

        /// <summary>
        /// Registers three entity types with their combo item collections. Only severity and job
        /// state get image-index delegates, so object type items have no images. Then binds the job
        /// state and severity columns of their views.
        /// </summary>
        private void InitializeComboHelper() {
            m_comboHelper = new ImageComboPreQuery(XpoDbConnection.Instance);

            m_comboHelper.RegisterType(typeof(MessageSeverity), m_severityComboEdit.Items);
            m_comboHelper.RegisterType(typeof(JobState), m_jobStatusDescriptionComboEdit.Items);
            m_comboHelper.RegisterType(typeof(ObjectType), m_objectTypeComboEditLabels.Items);

            m_comboHelper.RegisterDelegate(typeof(MessageSeverity), new DelegateImageIndex(DetermineSeverityImageIndex));
            m_comboHelper.RegisterDelegate(typeof(JobState), new DelegateImageIndex(DetermineJobStateImageIndex));

            m_comboHelper.RegisterView(gridView3, gridColumn11);
            m_comboHelper.RegisterView(gridView4, gridColumn20);
        }

        /// <summary>
        /// Returns the XSL text as a UTF-16 MemoryStream that the caller must dispose. Any failure
        /// returns null. A missing embedded resource makes StreamReader throw here, which also ends
        /// in null. With null, XmlReader.Create throws in PopulateDetailsReportInvoked1, which then
        /// shows NoDataText.
        /// </summary>
        private Stream LoadXslFromResources() {
            try {
                string xsl = "";

                // A local xsl file next to the application overrides the embedded one
                byte[] stringData = null;
                // The override file is looked up in the application's startup folder.
                string xslFile = System.Windows.Forms.Application.StartupPath + @"\PrintJobDetails.xsl";
                if (File.Exists(xslFile)) {
                    using (FileStream fs = new FileStream(xslFile, FileMode.Open)) {
                        using (StreamReader sr = new StreamReader(fs)) {
                            xsl = sr.ReadToEnd();
                            sr.Close();
                        }
                        fs.Close();
                    }

                    // Both branches re-encode the loaded text the same way, so the caller reads a
                    // file override and the embedded sheet alike.
                    stringData = System.Text.Encoding.Unicode.GetBytes(xsl);
                    return new MemoryStream(stringData);
                }
                // If no local override, use our embedded stylesheet for the transform
                else {
                    // The name must match the embedded resource path exactly; if it does not,
                    // GetManifestResourceStream returns null.
                    using (Stream xmlStream = Assembly.GetExecutingAssembly().
                        GetManifestResourceStream("Seagull.DataViewer.BarTender.Resources.PrintJobDetails.xsl")) {
                        using (StreamReader sr = new StreamReader(xmlStream)) {
                            xsl = sr.ReadToEnd();
                            sr.Close();
                        }
                        xmlStream.Close();
                    }
                    stringData = System.Text.Encoding.Unicode.GetBytes(xsl);
                    return new MemoryStream(stringData);
                }
            }
            catch {
                return null;
            }
        }

        /// <summary>
        /// Values are read from BtStrings on every call, so rebuilding the dictionary after a
        /// language change picks up the new captions. Keys must match the serialized XML element
        /// names exactly.
        /// </summary>
        private void InitializeTransformDictionary() {
            m_transformDictionary = new Dictionary<string, string>();

            // Format
            m_transformDictionary["FormatPath"] = BtStrings.IDS_FORMATPATH;
            m_transformDictionary["FormatName"] = BtStrings.IDS_FORMATNAME;
            m_transformDictionary["ServerName"] = BtStrings.IDS_SERVERNAME;
            m_transformDictionary["FormatModifiedDateTime"] = BtStrings.IDS_FORMATMODIFIEDTIME;
            m_transformDictionary["SpoolerID"] = BtStrings.IDS_SPOOLERID;

            // Job Status
            m_transformDictionary["CreatedTime"] = BtStrings.IDS_CREATED_TIME;
            m_transformDictionary["CurrentJobStatus"] = BtStrings.IDS_LAST_STATUS;
            m_transformDictionary["CurrentJobStatusTime"] = BtStrings.IDS_CURRENTJOBSTATUSTIME;
            m_transformDictionary["VersionDescription"] = BtStrings.IDS_BARTENDERVERSION;

            // Print Job
            m_transformDictionary["JobName"] = BtStrings.IDS_JOB_NAME;
            m_transformDictionary["UserName"] = BtStrings.IDS_USERNAME;
            m_transformDictionary["PrinterName"] = BtStrings.IDS_PRINTER;
            m_transformDictionary["PrinterModel"] = BtStrings.IDS_MODEL;
            m_transformDictionary["PrinterComment"] = BtStrings.IDS_COMMENT;
            m_transformDictionary["PrinterPort"] = BtStrings.IDS_PORT;

            // Print options
            m_transformDictionary["CommandLine"] = BtStrings.IDS_COMMANDLINE;
            m_transformDictionary["IdenticalCopies"] = BtStrings.IDS_IDENTICALCOPIES;
            m_transformDictionary["SerializedCopies"] = BtStrings.IDS_SERIALIZEDCOPIES;
            m_transformDictionary["TotalLabels"] = BtStrings.IDS_TOTALLABELS;
            m_transformDictionary["TotalPages"] = BtStrings.IDS_TOTALPAGES;

            // Label
            m_transformDictionary["LabelWidth"] = BtStrings.IDS_LABELWIDTH;
            m_transformDictionary["LabelHeight"] = BtStrings.IDS_LABELHEIGHT;
            m_transformDictionary["LabelRows"] = BtStrings.IDS_LABELROWS;
            m_transformDictionary["LabelColumns"] = BtStrings.IDS_LABELCOLUMNS;
            m_transformDictionary["AllowFormatCaching"] = BtStrings.IDS_ALLOWFORMATCACHING;
            m_transformDictionary["AllowGraphicCaching"] = BtStrings.IDS_ALLOWGRAPHICCACHING;
            m_transformDictionary["AllowSerialization"] = BtStrings.IDS_ALLOWSERIALIZATION;
            m_transformDictionary["AllowStaticGraphics"] = BtStrings.IDS_ALLOWSTATICGRAPHICS;
            m_transformDictionary["AllowStaticObjects"] = BtStrings.IDS_ALLOWSTATICOBJECTS;
            m_transformDictionary["AllowVariableDataOptimization"] = BtStrings.IDS_ALLOWVARIABLEDATAOPTIMIZATION;
            m_transformDictionary["WarnWhenUsingTrueTypeFonts"] = BtStrings.IDS_WARNWHENUSINGTRUETYPE;
            m_transformDictionary["TrueTypeText"] = BtStrings.IDS_TRUETYPETEXT;
            m_transformDictionary["Unsupported1DBarCodes"] = BtStrings.IDS_UNSUPPORTED1D;
            m_transformDictionary["Unsupported2DBarCodes"] = BtStrings.IDS_UNSUPPORTED2D;
            m_transformDictionary["Lines"] = BtStrings.IDS_LINES;
            m_transformDictionary["Boxes"] = BtStrings.IDS_BOXES;
            m_transformDictionary["Ellipses"] = BtStrings.IDS_ELLIPSES;
            
            // MediaHandling
            m_transformDictionary["Action"] = BtStrings.IDS_ACTION;
            m_transformDictionary["MediaHandlingItemName"] = BtStrings.IDS_DATA_ITEM_NAME;
            m_transformDictionary["DataItemType"] = BtStrings.IDS_ITEMTYPE;
            m_transformDictionary["MediaHandlingIgnoreCase"] = BtStrings.IDS_IGNORECASE;
            m_transformDictionary["MediaHandlingNumberLabels"] = BtStrings.IDS_NUMBERLABELS;
            m_transformDictionary["Occurrence"] = BtStrings.IDS_OCCURRENCE;
            
            // JobAdministration
            m_transformDictionary["LogPrintJob"] = BtStrings.IDS_LOGPRINTJOB;
            m_transformDictionary["AutoPrintAgain"] = BtStrings.IDS_AUTOPRINTAGAIN;
            m_transformDictionary["EnablePrinterCodeModifier"] = BtStrings.IDS_ENABLEDPRINTERCODEMODIFIER;
            m_transformDictionary["PrintToFile"] = BtStrings.IDS_PRINTTOFILE;
            m_transformDictionary["ShowPrinterCode"] = BtStrings.IDS_SHOWPRINTERCODE;
            m_transformDictionary["EnablePrompting"] = BtStrings.IDS_ENABLEPROMPTING;
            m_transformDictionary["RefreshDatabases"] = BtStrings.IDS_REFRESHDATABASES;
        }

        #region Toolbar Elements

        /// <summary>
        /// Runs UpdateToolbarInvoked on the UI thread and swallows any failure, including a failed
        /// Invoke.
        /// </summary>
        private void UpdateToolbar() {
            try {
                if (InvokeRequired) {
                    Invoke(new DelegateUpdate(UpdateToolbarInvoked));
                }
                else {
                    UpdateToolbarInvoked();
                }
            }
            catch {
            }
        }

        /// <summary>
        /// Sets button state per tab. On the overview tab, all buttons are enabled unless a
        /// placeholder is shown. On a grid tab, an empty grid disables all of them; otherwise both
        /// copy buttons are enabled and CheckForValidReprint decides print. The views are compared
        /// by reference to the designer instances.
        /// </summary>
        private void UpdateToolbarInvoked() {
            try {
                SuspendLayout();
                try {
                    // Sets print enablement first; the overview branch below then overwrites it
                    // based on the report state.
                    CheckForValidReprint();
                    
                    GridControl grid = GetCurrentGrid();
                    if (grid == null) {
                        if (IsOverviewReportEmpty()) {
                            barButtonItem1.Enabled = false;
                            m_copyToolbarButton.Enabled = false;
                            m_printToolbarButton.Enabled = false;
                        }
                        else {
                            barButtonItem1.Enabled = true;
                            m_copyToolbarButton.Enabled = true;
                            m_printToolbarButton.Enabled = true;
                        }
                        // we don't have a grid if we're on the overview tab.
                        m_printToolbarButton.Visibility = BarItemVisibility.Always;
                        m_copyToolbarButton.Visibility = BarItemVisibility.Always;
                        // Copy-row needs grid rows, so it is hidden on the overview tab.
                        barButtonItem1.Visibility = BarItemVisibility.Never;

                        // Modify supertips
                        DxHelper.SetSupertipText(m_copyToolbarButton.SuperTip, BtStrings.IDS_COPY,
                            BtStrings.IDS_COPY_REPORT_TOOLTIP);
                        DxHelper.SetSupertipText(m_printToolbarButton.SuperTip, BtStrings.IDS_PRINT,
                            BtStrings.IDS_PRINT_DETAIL_TOOLTIP);
                    }
                    else {

                        if (DxHelper.IsGridEmpty(grid)) {
                            barButtonItem1.Enabled = false;
                            m_copyToolbarButton.Enabled = false;
                            m_printToolbarButton.Enabled = false;
                        }
                        else {
                            barButtonItem1.Enabled = true;
                            m_copyToolbarButton.Enabled = true;
                            CheckForValidReprint();
                        }
                        GridView view = grid.MainView as GridView;

                        // Reprint only applies to the labels view
                        if (view == gridView3) {
                            // Job status and print messages show copy and copy-row but hide print.
                            barButtonItem1.Visibility = BarItemVisibility.Always;
                            m_copyToolbarButton.Visibility = BarItemVisibility.Always;
                            m_printToolbarButton.Visibility = BarItemVisibility.Never;
                            
                            // Modify supertips
                            DxHelper.SetSupertipText(m_copyToolbarButton.SuperTip, BtStrings.IDS_COPY_CELL,
                                BtStrings.IDS_COPY_CELL_TOOLTIP);
                        }
                        else if (view == gridView4) {
                            barButtonItem1.Visibility = BarItemVisibility.Always;
                            m_copyToolbarButton.Visibility = BarItemVisibility.Always;
                            m_printToolbarButton.Visibility = BarItemVisibility.Never;

                            DxHelper.SetSupertipText(m_copyToolbarButton.SuperTip, BtStrings.IDS_COPY_CELL,
                                BtStrings.IDS_COPY_CELL_TOOLTIP);
                        }
                        else if (view == gridLabels) {
                            // Only the labels tab shows print, relabelled as reprint through its
                            // supertip.
                            barButtonItem1.Visibility = BarItemVisibility.Always;
                            m_copyToolbarButton.Visibility = BarItemVisibility.Always;
                            m_printToolbarButton.Visibility = BarItemVisibility.Always;

                            // Modify supertips
                            DxHelper.SetSupertipText(m_copyToolbarButton.SuperTip, BtStrings.IDS_COPY_CELL,
                                BtStrings.IDS_COPY_CELL_TOOLTIP);
                            DxHelper.SetSupertipText(m_printToolbarButton.SuperTip, BtStrings.IDS_REPRINT,
                                BtStrings.IDS_REPRINT_CONTEXT_TOOLTIP);
                        }
                    }
                }
                catch {
                }
                ResumeLayout();
            }
            catch {
            }
        }
        #endregion

        #region Generating section

        #region Information for Detail View

        /// <summary>
        /// Wraps placeholder text in minimal HTML. PopulateDetailsReportInvoked2 matches
        /// placeholders by string equality with GeneratingText and NoDataText, so both must be
        /// built only through this method.
        /// </summary>
        private static string DecorateText(string text) {
            return String.Format("<html><body><font style=font:12px/1.0;font-family:\"Tahoma\", " +
                "\"Bitstream Vera Sans\", Verdana, Helvetica, sans-serif> {0}<//font><//body><//html>", text);
        }

        public static string GeneratingText {
            get {
                return DecorateText(BtStrings.IDS_GENERATING);
            }
        }

        public static string NoDataText {
            get {
                return DecorateText(BtStrings.IDS_NO_DATA);
            }
        }
        #endregion

        #endregion

        #region Copy

        /// <summary>
        /// Copies the plain text of the rendered report body; a missing document or clipboard error
        /// is swallowed.
        /// </summary>
        private void CopyOverview() {
            try {
                Clipboard.Clear();
                Clipboard.SetText(m_web.Document.Body.InnerText);
            }
            catch {
            }
        }
        #endregion

        #region ControlWrappers

        /// <summary>
        /// The getter reads gridView3 only; the setter keeps all three views in step.
        /// </summary>
        public bool SearchMode {
            get {
                return gridView3.SearchMode;
            }
            set {
                if (SearchMode == value) return;

                gridView3.SearchMode = value;
                gridView4.SearchMode = value;
                gridLabels.SearchMode = value;
                if (value) {
                    // Clearing the summary stops the next Populate for the same job from
                    // short-circuiting to RefreshGrid.
                    m_currentPrintJobSummary = null;
                }

                if (!value) {
                    // Outside search mode the id is ignored, so 0 just reapplies the base
                    // criteria.
                    UpdateDetailSearchFilter(0);
                }
            }
        }
        #endregion

        #region State Helpers for determining what to display

        /// <summary>
        /// Print is disabled only on the labels tab when the focused row cannot be reprinted; on
        /// every other tab it is enabled and callers hide or override it.
        /// </summary>
        private void CheckForValidReprint() {
            if (m_tabs.SelectedTabPage == xtraTabPage4 && !m_labelGrid.IsRowReprintable(m_labelGrid.FocusedRowHandle)) {
                // we have this tab selected, and we cannot reprint
                m_printToolbarButton.Enabled = false;
            }
            else {
                m_printToolbarButton.Enabled = true;
            }
        }

        /// <summary>
        /// Tab index maps to the entity type for the server collection, following the designer's
        /// page order; index 0, the overview, has no type.
        /// </summary>
        private Type GetCurrentType() {
            switch (m_tabs.SelectedTabPageIndex) {
                case 1:
                    return typeof(JobStatus);
                case 2:
                    return typeof(PrintMessage);
                case 3:
                    return typeof(LabelObject);
                default:
                    return null;
            }
        }

        #region Interface Functions

        /// <summary>
        /// Same index mapping as GetCurrentType. Null means the overview tab, and callers use that
        /// to choose the report path.
        /// </summary>
        private GridControl GetCurrentGrid() {
            switch (m_tabs.SelectedTabPageIndex) {
                case 1:
                    return m_jobStatus;
                case 2:
                    return m_printMessages;
                case 3:
                    return m_labels;
                default:
                    return null;
            }
        }
        #endregion

        #endregion

        #region Detail Handling

        #region Clear

        /// <summary>
        /// Clears everything, then marks all three grids as retrieving; runs synchronously on the
        /// UI thread.
        /// </summary>
        internal void ClearAndRetrievingSync() {
            try {
                if (InvokeRequired) {
                    Invoke(new DelegateUpdate(ClearAndRetrievingInvoked));
                }
                else {
                    ClearAndRetrievingInvoked();
                }
            }
            catch {
            }
        }

        private void ClearAndRetrievingInvoked() {
            try {
                ClearInvoked();
                DxHelper.SetGridRetrievingInvoked(m_jobStatus, true);
                DxHelper.SetGridRetrievingInvoked(m_printMessages, true);
                DxHelper.SetGridRetrievingInvoked(m_labels, true);
            }
            catch {
            }
        }

        /// <summary>
        /// Always queues with BeginInvoke, even on the UI thread. If the control has no handle,
        /// BeginInvoke throws and the call is silently dropped.
        /// </summary>
        internal void ClearAsync() {
            try {
                BeginInvoke(new DelegateUpdate(ClearInvoked));
            }
            catch (Exception) {
            }
        }

        internal void ClearSync() {
            try {
                if (InvokeRequired) {
                    Invoke(new DelegateUpdate(ClearInvoked));
                }
                else {
                    ClearInvoked();
                }
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Must run on the UI thread, since it writes the browser directly. Dropping the summary
        /// makes the next Populate reload instead of refreshing.
        /// </summary>
        private void ClearInvoked() {
            try {
                m_currentPrintJobSummary = null;
                PopulateDetailsReportInvoked2(NoDataText);
                DxHelper.ClearGridSync(m_jobStatus);
                DxHelper.ClearGridSync(m_labels);
                DxHelper.ClearGridSync(m_printMessages);
            }
            catch (Exception) {
            }
        }

        #endregion

        #region Populate

        /// <summary>
        /// Does nothing while disconnected. The same job id only refreshes the visible grid; a new
        /// job is stored and loaded on the thread pool.
        /// </summary>
        internal void Populate(PrintJobSummary printJob) {
            try {
                if (!XpoDbConnection.Instance.Connected) {
                    return;
                }

                if (m_currentPrintJobSummary != null && m_currentPrintJobSummary.PrintJobID == printJob.PrintJobID) {
                    RefreshGrid(false);
                    return;
                }

                m_currentPrintJobSummary = printJob;
                ThreadPool.QueueUserWorkItem(new WaitCallback(PopulateCurrentDetail));
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// On a grid tab it refreshes with m_refreshingData set, then reapplies the label filter on
        /// the UI thread. With no current summary, reading PrintJobID throws and the catch ends the
        /// call after the refresh. On the overview tab it rebuilds the report without the
        /// generating placeholder.
        /// </summary>
        public void RefreshGrid(bool backgroundRefresh) {
            try {
                GridControl gc = GetCurrentGrid();
                if (gc != null) {
                    m_refreshingData = true;
                    DxHelper.RefreshGrid(gc, backgroundRefresh);
                    m_refreshingData = false;
                    Invoke(new DelegateLong(UpdateDetailSearchFilter), m_currentPrintJobSummary.PrintJobID);
                }
                else {
                    PopulateDetailsReport(false);
                }
            }
            catch {
            }
        }

        /// <summary>
        /// True only when all three grids are empty; any exception gives false.
        /// </summary>
        private bool GridsAreClear() {
            try {
                if (DxHelper.IsGridEmpty(m_jobStatus) && DxHelper.IsGridEmpty(m_labels) && DxHelper.IsGridEmpty(m_printMessages))
                    return true;
            }
            catch {
            }

            return false;
        }

        /// <summary>
        /// PopulateCurrentDetail ignores its argument and reads m_currentPrintJobSummary.
        /// </summary>
        private void PopulateInvoked1(object state) {
            try {
                PrintJobSummary printJob = state as PrintJobSummary;
                PopulateCurrentDetail(printJob);
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// With showGenerating, the placeholder is shown synchronously through Invoke before work
        /// starts. With no summary, NoDataText is queued instead; otherwise generation runs on the
        /// thread pool.
        /// </summary>
        private void PopulateDetailsReport(bool showGenerating) {
            try {
                if (showGenerating) {
                    Invoke(new DelegateString(PopulateDetailsReportInvoked2), GeneratingText);
                }

                if (m_currentPrintJobSummary == null) {
                    BeginInvoke(new DelegateString(PopulateDetailsReportInvoked2), NoDataText);
                    return;
                }
                ThreadPool.QueueUserWorkItem(new WaitCallback(PopulateDetailsReportInvoked1));
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Runs on the thread pool, queued by Populate and by tab changes. The overview tab builds
        /// the report. A grid that already has a data source is only refreshed on the UI thread,
        /// not re-queried. Otherwise a collection filtered on the current job is created and bound
        /// on the UI thread.
        /// </summary>
        private void PopulateCurrentDetail(object state) {
            try {
                if (m_tabs.SelectedTabPageIndex == 0) {
                    PopulateDetailsReport(true);
                    return;
                }

                GridControl gc = GetCurrentGrid();
                if (gc.DataSource != null) {
                    BeginInvoke(new DelegateGridCollection(RefreshInvoked), gc, null);
                    return;
                }

                // Query datasource
                CriteriaOperator co = CriteriaOperator.Parse("[PrintJobID] = ?", m_currentPrintJobSummary.PrintJobID);
                // Stored as text so UpdateDetailSearchFilter can join it with the host's search
                // criteria.
                m_currentPrintJobCriteria = co.ToString();
                XPServerCollectionSource ss = XpoDbConnection.Instance.CreateServerCollection(GetCurrentType(), co);

                BeginInvoke(new DelegateGridCollection(PopulateGridInvoked), gc, ss);
            }
            catch {
            }
        }

        /// <summary>
        /// The collection argument is unused; callers pass null. For the labels grid, the job id
        /// comes from the first visible row. If the grid is empty, reading it throws and the filter
        /// is not reapplied, but the toolbar still updates.
        /// </summary>
        private void RefreshInvoked(DevExpress.XtraGrid.GridControl grid, XPServerCollectionSource collection) {
            m_refreshingData = true;
            DxHelper.RefreshGrid(grid, false);
            m_refreshingData = false;

            try {
                if (grid.MainView == gridLabels) {
                    LabelObject label = (LabelObject)gridLabels.GetRow(gridLabels.GetVisibleRowHandle(0));
                    UpdateDetailSearchFilter(label.PrintJobID);
                }
            }
            catch {
            }

            UpdateToolbar();
        }

        /// <summary>
        /// In search mode with a handler, the label grid gets the base criteria AND the host's
        /// criteria for the job. Then DoFocusedRowChanged runs unless auto-refreshing, so
        /// LabelRowChanged can fire for the newly focused row. In search mode without a handler
        /// nothing changes. Outside search mode only the base criteria apply.
        /// </summary>
        private void UpdateDetailSearchFilter(long printJobID) {
            if (SearchMode) {
                if (QueryLabelDataCriteria != null) {
                    DxDataHelper.ApplyCriteriaToGridView(gridLabels, m_currentPrintJobCriteria + " And " + QueryLabelDataCriteria(printJobID));
                    if (!GeneralPreferences.AutoRefreshing) {
                        DoFocusedRowChanged();
                    }
                }
            }
            else {
                DxDataHelper.ApplyCriteriaToGridView(gridLabels, m_currentPrintJobCriteria);
            }
        }

        /// <summary>
        /// Runs on the UI thread with a wait cursor. Binding is bracketed by m_refreshingData so
        /// focus events from the new data are ignored. Label-only steps follow: page column setup,
        /// filter and restored focus. Then grid preferences and the toolbar update. A failure in
        /// the outer block clears everything.
        /// </summary>
        private void PopulateGridInvoked(GridControl grid, XPServerCollectionSource collection) {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            try {
                try {
                    // Smart Pagenumber
                    if(collection.ObjectType == typeof(LabelObject))
                    {
                        if(m_currentPrintJobSummary != null)
                        {
                            // Example: a 1×1 layout hides the page column and groups by label
                            // number only; 2 rows × 1 column shows it as the first group level.
                            // With no summary, the column is shown.
                            if((m_currentPrintJobSummary.LabelRows > 1) || (m_currentPrintJobSummary.LabelColumns > 1))
                                SetPageVisible(true);
                            else
                                SetPageVisible(false);
                        }
                        else
                            SetPageVisible(true);
                    }                    
                }
                catch {
                }

                m_refreshingData = true;
                grid.DataSource = collection;
                m_refreshingData = false;

                try {
                    if (collection.ObjectType == typeof(LabelObject)) {
                        // The filter is applied before focus is restored, so the saved handle
                        // refers to the filtered rows.
                        UpdateDetailSearchFilter(m_currentPrintJobSummary.PrintJobID);
                        DisplayPrintedLabel(grid, m_currentPrintJobSummary.PrintJobID);
                    }
                }
                catch {
                }

                SGridView.ApplyPreferencesToGridView(grid.MainView);
                UpdateToolbar();
            }
            catch (Exception) {
                ClearSync();
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Restores the handle saved for this job, scrolls to it and makes it the only selected
        /// row. It does nothing for a job with no saved entry.
        /// </summary>
        private void DisplayPrintedLabel(GridControl grid, int printJobId) {
            try {
                if (grid.MainView == m_labelGrid && m_lastLabelFocusedRowId.ContainsKey(printJobId)) {
                    m_labelGrid.FocusedRowHandle = (m_lastLabelFocusedRowId[printJobId]);
                    m_labelGrid.MakeRowVisible(m_labelGrid.FocusedRowHandle, true);
                    m_labelGrid.ClearSelection();
                    m_labelGrid.SelectRow(m_labelGrid.FocusedRowHandle);
                }
            }
            catch {
            }
        }
        #endregion
        #endregion

        #region Smart Pagenumber
        /// <summary>
        /// Columns are found by field name. Visible: grouped by page, then by label number. Hidden:
        /// grouped by label number only, with the page column removed from grouping.
        /// </summary>
        private void SetPageVisible(bool visible)
        {
            m_labelGrid.Columns["PrintedPageNumber"].Visible = visible;
            if(visible)
            {
                m_labelGrid.Columns["PrintedPageNumber"].GroupIndex = 0;
                m_labelGrid.Columns["JobLabelNumber"].GroupIndex = 1;
            }
            else
            {
                m_labelGrid.Columns["JobLabelNumber"].GroupIndex = 0;
                m_labelGrid.Columns["PrintedPageNumber"].GroupIndex = -1;
            }
        }
        #endregion

        #region Print Stuff
        /// <summary>
        /// Runs on the thread pool. It takes a snapshot of the summary so a result for a job that
        /// is no longer current is dropped when posted. A null PrintJob, or any exception, shows
        /// NoDataText.
        /// </summary>
        private void PopulateDetailsReportInvoked1(object state) {
            try
            {
                PrintJobSummary summary = m_currentPrintJobSummary;
                PrintJob printJob = PrintJob.GetPrintJob(summary, XpoDbConnection.Instance);

                if (printJob == null) {
                    Invoke(new DelegateString(PopulateDetailsReportInvoked2), NoDataText);
                    return;
                }

                XmlSerializer xmlSerializer = new XmlSerializer(typeof(PrintJob));
                StringBuilder output = new StringBuilder();
                StringWriter stringWriter = new StringWriter(output);
                xmlSerializer.Serialize(stringWriter, printJob);

                XmlDocument xmldoc = new XmlDocument();
                xmldoc.LoadXml(output.ToString());
                // A template; each matching element gets its own clone so every element carries
                // its own Title.
                XmlAttribute titleA = xmldoc.CreateAttribute("Title");

                // Child nodes of the document include the XML declaration; only the root named
                // PrintJob is processed, one level deep.
                foreach (XmlNode oNode in xmldoc.ChildNodes) {
                    if (oNode.Name == "PrintJob") {
                        foreach (XmlNode xnNode in oNode.ChildNodes) {
                            if (xnNode.Attributes != null && m_transformDictionary.ContainsKey(xnNode.Name)) {
                                // Convert label sizes to current units
                                if (xnNode.Name == "LabelHeight" || xnNode.Name == "LabelWidth") {
                                    try {
                                        // The stored size is parsed as an integer and replaced by
                                        // GeneralPreferences.GetUnitString of that value; text
                                        // that does not parse is left as is.
                                        int value = Int32.Parse(xnNode.InnerText, NumberStyles.Integer);
                                        xnNode.InnerText = GeneralPreferences.GetUnitString(value);
                                    }
                                    catch {
                                    }
                                }
                                
                                XmlAttribute a = titleA.Clone() as XmlAttribute;
                                a.Value = m_transformDictionary[xnNode.Name];
                                xnNode.Attributes.Append(a);
                            }
                        }
                    }
                }

                var transform = new XslCompiledTransform();

                Stream xmlStream2 = LoadXslFromResources();

                XmlReader xmlReader = XmlReader.Create(xmlStream2);

                transform.Load(xmlReader);
                StringBuilder finalOutput = new StringBuilder();
                XmlWriter resultsFile = XmlWriter.Create(finalOutput);
                transform.Transform(xmldoc, resultsFile);
                xmlStream2.Dispose();
                string html = finalOutput.ToString();
                BeginInvoke(new MethodInvoker(delegate {
                    // A reference comparison: if the user picked another job meanwhile, this HTML
                    // is discarded.
                    if (summary == m_currentPrintJobSummary)
                        PopulateDetailsReportInvoked2(html);
                }));
            }
            catch (Exception) {
                try {
                    Invoke(new DelegateString(PopulateDetailsReportInvoked2), NoDataText);
                }
                catch {
                }
            }
        }

        /// <summary>
        /// Last HTML given to the browser; identical content is not reloaded.
        /// </summary>
        string m_htmlString = "";

        /// <summary>
        /// Marks the browser Tag true for placeholders so IsOverviewReportEmpty can disable the
        /// toolbar. The early return for unchanged HTML also skips UpdateToolbar.
        /// </summary>
        private void PopulateDetailsReportInvoked2(string html) {
            try {
                try {
                    if (m_htmlString == html)
                        return;
                    
                    m_htmlString = html;
                    
                    if (html == GeneratingText || html == NoDataText)
                        m_web.Tag = true;
                    else
                        m_web.Tag = false;

                    m_web.DocumentText = html;
                    m_web.Update();
                }
                catch (Exception) {
                }
                UpdateToolbar();
            }
            catch {
            }
        }

        /// <summary>
        /// Before any report is set, Tag is null, the cast throws and the result is false, so the
        /// buttons count as enabled.
        /// </summary>
        private bool IsOverviewReportEmpty() {
            try {
                return (bool)m_web.Tag;
            }
            catch {
                return false;
            }
        }

        /// <summary>
        /// Shared between the UI thread and thread pool work. Populate sets it; ClearInvoked and
        /// entering search mode clear it.
        /// </summary>
        PrintJobSummary m_currentPrintJobSummary = null;
        #endregion

        #region Label Stuff

        /// <summary>
        /// Focuses the grid row for a label chosen elsewhere. The id is recorded before the lookup,
        /// so a failed lookup still suppresses repeats. The row is found by PrintedLabelID key in
        /// the server list and mapped to a handle. Focus goes to the top group if it is collapsed,
        /// else to the parent group, else to the row itself.
        /// </summary>
        public void SetLabel(Label label) {
            try {
                if (
                    m_currentLabelId == label.PrintedLabelID)
                    return;
                
                m_currentLabelId = label.PrintedLabelID;

                DevExpress.Data.IListServer sl = DxDataHelper.GetServerList(m_labelGrid.DataSource);
                PropertyDescriptor pd = TypeDescriptor.GetProperties(new LabelObject())["PrintedLabelID"];
                object o = sl.FindKeyByValue(pd, label.PrintedLabelID);
                int row = sl.GetRowIndexByKey(o);
                int rowHandle = m_labelGrid.GetRowHandle(row);
                int parentRowHandle = m_labelGrid.GetParentRowHandle(rowHandle);
                int topParentRowHandle = m_labelGrid.GetParentRowHandle(parentRowHandle);
                if (m_labelGrid.IsValidRowHandle(topParentRowHandle) && !m_labelGrid.GetRowExpanded(topParentRowHandle)) {
                    m_labelGrid.FocusedRowHandle = topParentRowHandle;
                }
                else if (m_labelGrid.IsValidRowHandle(parentRowHandle)) {
                    m_labelGrid.FocusedRowHandle = parentRowHandle;
                }
                else if (m_labelGrid.IsValidRowHandle(rowHandle)) {
                    m_labelGrid.FocusedRowHandle = rowHandle;
                }
            }
            catch {
            }
        }
        #endregion

        #region State Save/Load

        /// <summary>
        /// Creates the key if absent. The tab index is stored as a number and the layouts under
        /// RegistryPath\viewName. Errors are swallowed, and the key is closed in finally.
        /// </summary>
        public void SaveState() {
            RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath);

            try {
                if (key == null) {
                    return;
                }
                key.SetValue("CurrentTab", m_tabs.SelectedTabPageIndex);

                string s = RegistryPath + "\\";

                m_jobStatus.MainView.SaveLayoutToRegistry(s + m_jobStatus.MainView.Name);
                m_printMessages.MainView.SaveLayoutToRegistry(s + m_printMessages.MainView.Name);
                m_labels.MainView.SaveLayoutToRegistry(s + m_labels.MainView.Name);
            }
            catch (Exception) {
            }
            finally {
                if (key != null) {
                    key.Close();
                }
            }
        }

        /// <summary>
        /// OpenSubKey returns null on first run, which keeps the defaults. A missing CurrentTab
        /// value unboxes null and throws, so no layouts are restored either.
        /// </summary>
        public void LoadState() {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath);

            try {
                if (key == null) {
                    return;
                }
                m_tabs.SelectedTabPageIndex = (int)key.GetValue("CurrentTab");

                string s = RegistryPath + "\\";

                m_jobStatus.MainView.RestoreLayoutFromRegistry(s + m_jobStatus.MainView.Name);
                m_printMessages.MainView.RestoreLayoutFromRegistry(s + m_printMessages.MainView.Name);
                m_labels.MainView.RestoreLayoutFromRegistry(s + m_labels.MainView.Name);
            }
            catch (Exception) {
            }
            finally {
                if (key != null) {
                    key.Close();
                }
            }
        }
        #endregion

        #region Event Handling

        /// <summary>
        /// The toolbar updates at once; the new tab's data loads on the thread pool.
        /// </summary>
        private void OnTabsSelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e) {
            UpdateToolbar();
            ThreadPool.QueueUserWorkItem(new WaitCallback(PopulateCurrentDetail));
        }

        /// <summary>
        /// Maps the state's fallback text to an m_statusIcons index, e.g. "Paused" → 1 and "Sent
        /// (Printing Verified)" → 3; unknown text gives -1, meaning no image. resourceName is not
        /// used.
        /// </summary>
        private int DetermineJobStateImageIndex(string resourceName, string fallbackValue) {
            switch (fallbackValue) {
                case "Creating":
                case "Queued":
                case "Sending":
                case "Resumed":
                    return 0;
                case "Paused":
                    return 1;
                case "Sent":
                case "Sent (Printing Verified)":
                    return 3;
                case "Cancelled":
                    return 2;
                case "Error":
                    return 4;
                case "Unknown":
                    return 5;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Maps severity text to an m_messageIcons index; Information and Verbose share index 2,
        /// and anything else gives -1.
        /// </summary>
        private int DetermineSeverityImageIndex(string resourceName, string fallbackValue) {
            switch (fallbackValue) {
                case "Error":
                    return 0;
                case "Warning":
                    return 1;
                case "Information":
                case "Verbose":
                    return 2;
                default:
                    return -1;
            }
        }

        #endregion

        /// <summary>
        /// On disconnect: clear the grids, post the no-data report and drop the lookup sources. On
        /// connect: mark the grids retrieving, reattach the lookups, forget saved focus rows and
        /// reload the combos. Either way the label id resets.
        /// </summary>
        private void OnSessionChanged(XpoDbConnection sender) {
            try {
                if (!sender.Connected) {
                    this.ClearSync();
                    this.BeginInvoke(new DelegateString(PopulateDetailsReportInvoked2), NoDataText);
                    this.m_lookupDataSourceManager.ClearDatasources();
                }
                else {
                    DxHelper.SetGridRetrievingSync(this.m_labels, true);
                    DxHelper.SetGridRetrievingSync(this.m_printMessages, true);
                    DxHelper.SetGridRetrievingSync(this.m_jobStatus, true);
                    m_lookupDataSourceManager.SetDatasources();
                    m_lastLabelFocusedRowId.Clear();
                    m_comboHelper.PopulateAsync(sender.GetSession(false));
                }
                m_currentLabelId = int.MinValue;
            }
            catch { }
        }

        private void OnFocusedRowChanged(object sender, FocusedRowChangedEventArgs e) {
            DoFocusedRowChanged();
        }

        /// <summary>
        /// If the focused row is not a LabelObject (for example a group row), reading PrintJobID
        /// throws, so nothing is recorded or raised. Otherwise the handle is saved for the job, and
        /// LabelRowChanged fires only for a new PrintedLabelID.
        /// </summary>
        private void DoFocusedRowChanged() {
            try {
                if (m_refreshingData) return;

                CheckForValidReprint();

                LabelObject label = m_labelGrid.GetRow(m_labelGrid.FocusedRowHandle) as LabelObject;
                if (!m_refreshingData)
                    m_lastLabelFocusedRowId[label.PrintJobID] = m_labelGrid.FocusedRowHandle;

                if (m_currentLabelId == label.PrintedLabelID)
                    return;

                m_currentLabelId = label.PrintedLabelID;
                if (!m_refreshingData && LabelRowChanged != null && label != null && label != null)
                    LabelRowChanged(label);
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Overview opens the browser's print dialog; labels reprint the selected rows; other grids
        /// do nothing.
        /// </summary>
        private void OnPrintToolbarButtonItemClick(object sender, ItemClickEventArgs e) {
            try {
                GridControl grid = GetCurrentGrid();

                if (grid == null) {
                    m_web.ShowPrintDialog();
                }
                else if (grid == gridLabels.GridControl) {
                    gridLabels.Reprint(gridLabels.GetSelectedRows());
                }
            }
            catch {
            }
        }

        /// <summary>
        /// Overview copies the report text; a grid copies through SGridView.Copy with true, while
        /// copy-row passes false.
        /// </summary>
        private void OnCopyToolbarButtonItemClick(object sender, ItemClickEventArgs e) {
            try {
                GridControl grid = GetCurrentGrid();
                if (grid == null) {
                    CopyOverview();
                }
                else {
                    GridView gv = grid.MainView as GridView;
                    SGridView.Copy(true, gv);
                }
            }
            catch {
            }
        }

        /// <summary>
        /// Only visible on grid tabs; on the overview the null grid throws and the catch ignores
        /// the click.
        /// </summary>
        private void OnCopyRowItemClick(object sender, ItemClickEventArgs e) {
            try {
                GridControl grid = GetCurrentGrid();
                GridView gv = grid.MainView as GridView;
                SGridView.Copy(false, gv);
            }
            catch {
            }
        }

        #region ILocalizable Members

        /// <summary>
        /// Runs LocalizeInvoked on the UI thread, directly or through Invoke.
        /// </summary>
        public void Localize(System.Globalization.CultureInfo culture) {
            try {
                if (!InvokeRequired) {
                    LocalizeInvoked(culture);
                }
                else {
                    DelegateCulture dc = new DelegateCulture(this.LocalizeInvoked);
                    this.Invoke(dc, culture);
                }
            }
            catch {
            }
        }

        /// <summary>
        /// Order matters. BtStrings captions and resource strings come first, so the report
        /// regenerated next gets new titles, followed by combos and grids. The supertips are
        /// reapplied from the localized manager item by item. The lookup caches are flushed last so
        /// display texts rebuild in the new language.
        /// </summary>
        private void LocalizeInvoked(System.Globalization.CultureInfo culture) {
            NonResourceManagerLocalize();
            UiHelper.Localize(this, typeof(Details), culture, false);
            this.PopulateDetailsReport(true);
            this.m_comboHelper.PopulateAsync(XpoDbConnection.Instance.GetSession(false));

            DxHelper.LocalizeGrid(m_jobStatus, typeof(Details));
            DxHelper.LocalizeGrid(m_labels, typeof(Details));
            DxHelper.LocalizeGrid(m_printMessages, typeof(Details));

            System.ComponentModel.ComponentResourceManager resources = 
                UiHelper.GetResourceManager(typeof(Details));
            resources.ApplyResources(this.m_copyToolbarButton.SuperTip.Items[0], "toolTipTitleItem1");
            resources.ApplyResources(this.m_copyToolbarButton.SuperTip.Items[1], "toolTipItem1");
            resources.ApplyResources(this.barButtonItem1.SuperTip.Items[0], "toolTipTitleItem2");
            resources.ApplyResources(this.barButtonItem1.SuperTip.Items[1], "toolTipItem2");
            resources.ApplyResources(this.m_printToolbarButton.SuperTip.Items[0], "toolTipTitleItem3");
            resources.ApplyResources(this.m_printToolbarButton.SuperTip.Items[1], "toolTipItem3");

            DxHelper.LocalizeTabs(m_tabs, typeof(Details));

            m_objectTypeLookup.FlushValuesCache();
            m_messageResponseLookup.FlushValuesCache();
            m_messageTypeLookup.FlushValuesCache();
        }

        /// <summary>
        /// Refreshes texts that come from BtStrings rather than resources: the transform captions,
        /// navigator formats and empty-grid messages, including the unused child view gridView5.
        /// </summary>
        public void NonResourceManagerLocalize() {
            InitializeTransformDictionary();

            m_jobStatus.EmbeddedNavigator.TextStringFormat = BtStrings.IDS_STATUS_TEXT_STRING_FORMAT;
            m_printMessages.EmbeddedNavigator.TextStringFormat = BtStrings.IDS_MESSAGE_TEXT_STRING_FORMAT;
            m_labels.EmbeddedNavigator.TextStringFormat = BtStrings.IDS_OBJECT_TEXT_STRING_FORMAT;

            this.gridView3.EmptyMessage = BtStrings.IDS_NO_DATA;
            this.gridView4.EmptyMessage = BtStrings.IDS_NO_DATA;
            this.gridLabels.EmptyMessage = BtStrings.IDS_NO_DATA;
            this.gridView5.EmptyMessage = BtStrings.IDS_NO_DATA;
        }
        #endregion
    }
}

/*
 * Shows the details of one selected job on two tabs: an HTML overview and a server-mode grid of
 * that job's print events. The overview is built on a thread-pool thread by serializing the job's
 * details to XML and applying an XSL stylesheet; the HTML is then posted back to the UI thread and
 * loaded into the browser. The events grid is bound to a database collection filtered by the job's
 * PrintJobID. Populate stores the job in m_currentJob, and the background work checks it again so
 * late results for an older job are dropped. The toolbar's buttons, database session changes,
 * language changes and the saved tab and layout in the current user's registry all change with the
 * selected tab.
 */
namespace Seagull.DataViewer.MaestroJobs {
	using System;
	using System.IO;
	using System.Data;
	using System.Drawing;
	using System.Text;
	using System.Windows.Forms;
	using DevExpress.XtraBars;
	using System.Threading;
	using System.Globalization;
	using DevExpress.Xpo.DB;
	using DevExpress.Xpo.DB.Exceptions;
	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.Repository;
	using System.Collections.Generic;
	using Seagull.DataViewer.DataAccess;
	using DevExpress.XtraGrid.Columns;
	using DevExpress.XtraGrid.Views.Grid;
	using DevExpress.Data.Filtering;
	using Seagull.BtSystem.UI;
	using DevExpress.XtraGrid;
	using DevExpress.XtraLayout;
	using DevExpress.XtraTab;
	using Seagull.BtSystem.DevExpressUtil;
	using DevExpress.Xpo;
	using Seagull.BtSystem.Support;
	using Seagull.Reprint.Support.Reports;
	using Seagull.BtSystem.Utilities;
	using System.ComponentModel;
	using System.Xml;
	using Seagull.Reprint.Support.Embedables;
	using System.Xml.Serialization;
	using System.Reflection;
	using System.Xml.Xsl;
	using Microsoft.Win32;
	using BtStringResources = Seagull.BtSystem.BtStringResources;

	internal class PrintJobsDetails :XtraUserControl, ILocalizable {
		#region Constants
		/// <summary>
		/// Key below the plugin's registry key where SaveState and LoadState keep the selected tab
		/// index and the print-event grid layout.
		/// </summary>
		private static readonly string RegistryPath = MaestroJobsPlugin.RegistryPath + @"\Details";
		#endregion

		#region Fields
		private IViewerPlugin m_plugin;
		private ImageComboPreQuery m_comboHelper;
		/// <summary>
		/// Last HTML handed to the browser; PopulateDetailsReportInvoked2 compares against it to
		/// skip reloading identical text.
		/// </summary>
		private string m_htmlString;
		/// <summary>
		/// Job whose details are shown; written on the UI thread, read by thread-pool work, and
		/// compared in PopulateDetailsReportInvoked1 to discard results for a job that is no longer
		/// current.
		/// </summary>
		private MaestroJob m_currentJob;
		private LookupDatasourceManager m_lookupDataSourceManager;
		#endregion

		#region Init/Dispose/Load

		internal PrintJobsDetails(IViewerPlugin plugin) {
			m_htmlString = string.Empty;
			InitializeComponent();
			m_plugin = plugin;
			// Appended in the Error, Warning, Information order that DetermineSeverityImageIndex's
			// results 0, 1 and 2 follow.
			m_messageIcons.AddImage(Seagull.BtSystem.UI.Properties.Resources.error);
			m_messageIcons.AddImage(Seagull.BtSystem.UI.Properties.Resources.Warning);
			m_messageIcons.AddImage(Seagull.DataViewer.Properties.Resources.Information);

			// Appended in the start, pause, cancel, complete, error, unknown order that
			// DetermineJobStateImageIndex's results 0 to 5 follow.
			m_statusIcons.AddImage(Seagull.DataViewer.Properties.Resources.PrintStart);
			m_statusIcons.AddImage(Seagull.DataViewer.Properties.Resources.PrintPause);
			m_statusIcons.AddImage(Seagull.DataViewer.Properties.Resources.PrintCancel);
			m_statusIcons.AddImage(Seagull.DataViewer.Properties.Resources.PrintComplete);
			m_statusIcons.AddImage(Seagull.DataViewer.Properties.Resources.PrintError);
			m_statusIcons.AddImage(Seagull.DataViewer.Properties.Resources.PrintUnknown);

			// Print, copy and copy-row icons, matching the designer's ImageIndex values 0, 1 and 2
			// on those three buttons.
			m_toolbarIcons.AddImage(Seagull.DataViewer.Properties.Resources.Print);
			m_toolbarIcons.AddImage(Seagull.BtSystem.UI.Properties.Resources.CopyButton);
			m_toolbarIcons.AddImage(Seagull.BtSystem.UI.Properties.Resources.CopyRowButton);

			Support.CustomizeSuperTip(m_copyToolbarButton.SuperTip);
			Support.CustomizeSuperTip(m_printToolbarButton.SuperTip);
			Support.CustomizeSuperTip(barButtonItem1.SuperTip);

			this.Dock = DockStyle.Fill;
			GeneralPreferences.LanguageChanging += new DelegateCulture(this.Localize);
			XpoDbConnection.Instance.SessionChanged += new DelegateXpoDbConnection(this.OnSessionChanged);
			// Restores the saved tab and grid layout once InitializeComponent has created the
			// controls.
			this.LoadState();
			m_printEventGridView.ShowGridMenu += new DevExpress.XtraGrid.Views.Grid.GridMenuEventHandler(SGridView.AddCopyToGridViewMenu);
			m_printEventGridView.RegisterDateColumn(m_timeColumn);
			m_printEventGridView.RegisterDateColumn(m_timeUtcColumn);
	
			m_lookupDataSourceManager = new LookupDatasourceManager(this, XpoDbConnection.Instance);
			// Binds the category and severity lookups to their string-resource types so stored
			// string IDs show as localized text.
			m_lookupDataSourceManager.RegisterLookup(m_severityLookup, typeof(StringResourcesSeverity));
			m_lookupDataSourceManager.RegisterLookup(m_categoryLookup, typeof(StringResourcesCategory));

			// Fills the severity image combo's items and picks each item's icon through
			// DetermineSeverityImageIndex.
			m_comboHelper = new ImageComboPreQuery(XpoDbConnection.Instance);
			m_comboHelper.RegisterType(typeof(StringResourcesSeverity), m_severityImageCombo.Items);
			m_comboHelper.RegisterView(m_printEventGridView, new GridColumn[] { m_severityColumn });
			m_comboHelper.RegisterDelegate(typeof(StringResourcesSeverity), new DelegateImageIndex(this.DetermineSeverityImageIndex));

			// The designer leaves the memo editor without a parent; it is attached to the events
			// grid here.
			m_textMemo.Parent = m_printEventsGrid;

			InternetFeaturesHelper.DisableSound();
			this.UpdateToolbar();
			// Overrides the designer's GroupEnabled = true for the events view.
			m_printEventGridView.GroupEnabled = false;
			NonResourceManagerLocalize();
		}

		/// <summary>
		/// Prefers a MaestroJobsOverview.xsl file in the startup folder and falls back to the
		/// embedded resource. Either way the text is re-encoded as UTF-16 into a MemoryStream. Any
		/// failure returns null, which makes XmlReader.Create in PopulateDetailsReportInvoked1
		/// throw, so the "no data" text is shown.
		/// </summary>
		private Stream LoadXslFromResources() {
			try {
				var xsl = string.Empty;
				var path = System.Windows.Forms.Application.StartupPath + @"\MaestroJobsOverview.xsl";
				if (File.Exists(path)) {
					using (var file = new FileStream(path, FileMode.Open)) {
						using (var fileReader = new StreamReader(file)) {
							xsl = fileReader.ReadToEnd();
							fileReader.Close();
						}
						file.Close();
					}
					return new MemoryStream(Encoding.Unicode.GetBytes(xsl));
				}

				var stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Seagull.DataViewer.Maestro.Resources.MaestroJobsOverview.xsl");
				using (var reader = new StreamReader(stream)) {
					xsl = reader.ReadToEnd();
					reader.Close();
				}
				stream.Close();

				var bytes = Encoding.Unicode.GetBytes(xsl);
				var ms = new MemoryStream(bytes);
				return ms;
			}
			catch {
				return null;
			}
		}

		#endregion

		#region Preferences and Localization


		/// <summary>
		/// Runs UpdateToolbarInvoked on the UI thread, waiting for it when called from another
		/// thread.
		/// </summary>
		private void UpdateToolbar() {
			try {
				if (this.InvokeRequired)
			this.Invoke(new DelegateUpdate(this.UpdateToolbarInvoked));
			else
					this.UpdateToolbarInvoked();
			}
			catch {
			}
		}

		/// <summary>
		/// With no grid (overview tab), copy and print are shown and copy-row is hidden. On the
		/// events tab, copy and copy-row are shown and print is hidden. In both cases the buttons
		/// are disabled while the report is a placeholder or the grid is empty.
		/// </summary>
		private void UpdateToolbarInvoked() {
			try {
				this.SuspendLayout();

				// ignore any exceptions
				try {
					GridControl currentGrid = this.GetCurrentGrid();
					if (currentGrid == null) {
						if (this.IsOverviewReportEmpty()) {
							barButtonItem1.Enabled = false;
							m_copyToolbarButton.Enabled = false;
							m_printToolbarButton.Enabled = false;
						}
						else {
							barButtonItem1.Enabled = true;
							m_copyToolbarButton.Enabled = true;
							m_printToolbarButton.Enabled = true;
						}
						m_printToolbarButton.Visibility = BarItemVisibility.Always;
						m_copyToolbarButton.Visibility = BarItemVisibility.Always;
						barButtonItem1.Visibility = BarItemVisibility.Never;

						// set up copy super-tip
						DxHelper.SetSupertipText(m_copyToolbarButton.SuperTip, BtStringResources.BtStrings.IDS_COPY, BtStringResources.BtStrings.IDS_COPY_REPORT_TOOLTIP);
						DxHelper.SetSupertipText(m_printToolbarButton.SuperTip, BtStringResources.BtStrings.IDS_PRINT, BtStringResources.BtStrings.IDS_PRINT_DETAIL_TOOLTIP);
					}
					else {
						if (DxHelper.IsGridEmpty(currentGrid)) {
							barButtonItem1.Enabled = false;
							m_copyToolbarButton.Enabled = false;
							m_printToolbarButton.Enabled = false;
						}
						else {
							barButtonItem1.Enabled = true;
							m_copyToolbarButton.Enabled = true;
							m_printToolbarButton.Enabled = true;
						}
						// Only the print-event view changes visibility; another main view would
						// keep the previous tab's visibility.
						var currentView = currentGrid.MainView as GridView;
						if (currentView == m_printEventGridView) {
							barButtonItem1.Visibility = BarItemVisibility.Always;
							m_copyToolbarButton.Visibility = BarItemVisibility.Always;
							m_printToolbarButton.Visibility = BarItemVisibility.Never;

							DxHelper.SetSupertipText(m_copyToolbarButton.SuperTip, BtStringResources.BtStrings.IDS_COPY_CELL, BtStringResources.BtStrings.IDS_COPY_CELL_TOOLTIP);
						}
					}
				} catch {
				}
				this.ResumeLayout();
			}
			catch {
			}
		}

		/// <summary>
		/// Wraps plain text in a minimal HTML page with a fixed font, used for the placeholder
		/// texts.
		/// </summary>
		private static string DecorateText(string text) {
			return string.Format("<html><body><font style=font:12px/1.0;font-family:\"Tahoma\", \"Bitstream Vera Sans\", Verdana, Helvetica, sans-serif> {0}<//font><//body><//html>", text);
		}

		/// <summary>
		/// Rebuilt from the current localized string on each access. Equality tests in
		/// PopulateDetailsReportInvoked2 therefore compare by value and match only text made in the
		/// same language.
		/// </summary>
		public static string GeneratingText { get { return DecorateText(BtStringResources.BtStrings.IDS_GENERATING); } }
		public static string NoDataText { get { return DecorateText(BtStringResources.BtStrings.IDS_NO_DATA); } }

		/// <summary>
		/// Copies the rendered body as plain text, not as HTML.
		/// </summary>
		private void CopyOverview() {
			try {
				Clipboard.Clear();
				Clipboard.SetText(m_web.Document.Body.InnerText);
			} catch {
			}
		}

		/// <summary>
		/// Tab index 1 is the print-events tab; the overview tab gives null, which callers take to
		/// mean "no grid".
		/// </summary>
		private Type GetCurrentType() {
			int index = m_tabs.SelectedTabPageIndex;
			if (index == 1)
				return typeof(PrinterEvent);
			return null;
		}

		private GridControl GetCurrentGrid() {
			int index = m_tabs.SelectedTabPageIndex;
			if (index == 1)
				return m_printEventsGrid;
			return null;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Clears the details and shows the retrieving message in the print events grid
		/// </summary>
		internal void ClearAndRetrievingSync() {
			try {
				if (this.InvokeRequired)
					this.Invoke(new DelegateUpdate(this.ClearAndRetrievingInvoked));
				else
					this.ClearAndRetrievingInvoked();
			} catch {
			}
		}

		/// <summary>
		/// Empties the details and then shows the grid's retrieving message; the order matters
		/// because clearing the grid would otherwise replace the message.
		/// </summary>
		private void ClearAndRetrievingInvoked() {
			try {
				this.ClearInvoked();
				DxHelper.SetGridRetrievingInvoked(m_printEventsGrid, true);
			} catch {
			}
		}

		/// <summary>
		/// Posts the clear without waiting; BeginInvoke fails before the control has a handle, and
		/// that failure is ignored.
		/// </summary>
		internal void ClearAsync() {
			try {
				this.BeginInvoke(new DelegateUpdate(this.ClearInvoked));
			}
			catch (Exception) {
			}
		}

		internal void ClearSync() {
			try {
				if (this.InvokeRequired)
					this.Invoke(new DelegateUpdate(this.ClearInvoked));
				else
					this.ClearInvoked();
			}
			catch (Exception) {
			}
		}

		/// <summary>
		/// Nulling m_currentJob makes any report still being generated compare unequal and be
		/// discarded.
		/// </summary>
		private void ClearInvoked() {
			try {
				m_currentJob = null;
				this.PopulateDetailsReportInvoked2(NoDataText);
				DxHelper.ClearGridSync(m_printEventsGrid);
			}
			catch (Exception) {
			}
		}

		/// <summary>
		/// Does nothing while disconnected. Reselecting the job already shown, for example
		/// PrintJobID 42 twice, only refreshes the current tab instead of rebuilding it. Any other
		/// job is stored and loaded on a thread-pool thread.
		/// </summary>
		internal void Populate(MaestroJob job) {
			try {
				if (!XpoDbConnection.Instance.Connected)
					return;

					if (job != null && m_currentJob != null && m_currentJob.PrintJobID == job.PrintJobID) {
					this.RefreshGrid(false);
					return;
				}

				m_currentJob = job;
				ThreadPool.QueueUserWorkItem(this.PopulateCurrentDetail);
			}
			catch (Exception) {
			}
		}

		/// <summary>
		/// backgroundRefresh is passed to DxHelper for the grid; on the overview tab the report is
		/// regenerated without first showing the "generating" text.
		/// </summary>
		public void RefreshGrid(bool backgroundRefresh) {
			try {
				var grid = this.GetCurrentGrid();
				if (grid != null)
					DxHelper.RefreshGrid(grid, backgroundRefresh);
				else
					this.PopulateDetailsReport(false);				
			}catch {
			}
		}

		private bool GridsAreClear() {
			try {
				return true;
			} catch {
			}
			return false;
		}
		#endregion

		#region Private Methods

		private void PopulateInvoked1(object state) {
			try {
				var job = state as PrintJobSummary;
				this.PopulateCurrentDetail(job);
			}
			catch (Exception) {
			}
		}

		/// <summary>
		/// The "generating" text is shown with a synchronous Invoke so it is on screen before the
		/// report work is queued. With no job, the "no data" text is posted instead.
		/// </summary>
		private void PopulateDetailsReport(bool showGenerating) {
			try {
				if (showGenerating)
					this.Invoke(new DelegateString(this.PopulateDetailsReportInvoked2), GeneratingText);

				if (m_currentJob == null)
					this.BeginInvoke(new DelegateString(this.PopulateDetailsReportInvoked2), NoDataText);
				else
					ThreadPool.QueueUserWorkItem(this.PopulateDetailsReportInvoked1);
			}
			catch (Exception) {
			}
		}

		/// <summary>
		/// Runs on a thread-pool thread. On the overview tab it regenerates the report. On the
		/// events tab, a grid that already has a data source is only refreshed as is; otherwise a
		/// server collection is built here and bound on the UI thread.
		/// </summary>
		private void PopulateCurrentDetail(object state) {
			try {
				if (m_tabs.SelectedTabPageIndex == 0) {
					this.PopulateDetailsReport(true);
					return;
				}

				var grid = this.GetCurrentGrid();

				if (grid.DataSource != null) {
					var refreshGrid = new DelegateGridCollection(this.RefreshInvoked);
					this.BeginInvoke(refreshGrid, new object[] { grid, null });
					return;
				}

				// The job ID is passed as a parameter; for PrintJobID 42 the criteria select rows
				// whose PrintJobID equals 42.
				CriteriaOperator op = CriteriaOperator.Parse("[PrintJobID] = ?", m_currentJob.PrintJobID);
				var collection = XpoDbConnection.Instance.CreateServerCollection(this.GetCurrentType(), op);

				var grid1 = new DelegateGridCollection(this.PopulateGridInvoked);
				this.BeginInvoke(grid1, new object[] { grid, collection });
			} catch {
			}
		}

		/// <summary>
		/// Shares DelegateGridCollection's signature with PopulateGridInvoked, so the collection
		/// argument is accepted but unused.
		/// </summary>
		private void RefreshInvoked(GridControl grid, XPServerCollectionSource collection) {
			DxHelper.RefreshGrid(grid, false);
			this.UpdateToolbar();
		}

		/// <summary>
		/// Runs on the UI thread; if binding or applying preferences fails, the whole details view
		/// is cleared.
		/// </summary>
		private void PopulateGridInvoked(GridControl grid, XPServerCollectionSource collection) {
			Cursor.Current = Cursors.WaitCursor;
			try {
				grid.DataSource = collection;
				SGridView.ApplyPreferencesToGridView(grid.MainView);
				this.UpdateToolbar();
			}
			catch (Exception) {
				this.ClearSync();
			}
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Runs on a thread-pool thread. m_currentJob is copied into job once so the rest of the
		/// method works on one job even if the selection changes meanwhile. The details are
		/// serialized to an XML string, loaded into an XmlDocument and transformed with the
		/// stylesheet into an HTML string. Any exception shows the "no data" text.
		/// </summary>
		private void PopulateDetailsReportInvoked1(object state) {
			try {
				var job = m_currentJob;
				if (job == null) {
					if (this.IsHandleCreated)
						this.Invoke(new DelegateString(this.PopulateDetailsReportInvoked2), NoDataText);
					return;
				}

				var details = MaestroJobDetails.GetDetails(XpoDbConnection.Instance.GetSession(false), job);
				var serializer = new XmlSerializer(typeof(MaestroJobDetails));
				var xml = new StringBuilder();
				var writer = new StringWriter(xml);
				serializer.Serialize(writer, details);

				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.LoadXml(xml.ToString());

				var xslt = new XslCompiledTransform();
				var s = this.LoadXslFromResources();
				var tr = XmlReader.Create(s);
				xslt.Load(tr);

				StringBuilder results = new StringBuilder();
				XmlWriterSettings settings = new XmlWriterSettings();
				// Auto conformance accepts whatever the stylesheet emits, whether a full document
				// or a fragment.
				settings.ConformanceLevel = ConformanceLevel.Auto;
				XmlWriter writer1 = XmlWriter.Create(results, settings);
				xslt.Transform(xmlDoc, writer1);

				s.Dispose();

				var html = results.ToString();
				// IsHandleCreated guards against posting to a control that has no window yet or
				// has lost it.
				if (this.IsHandleCreated)
					this.BeginInvoke(new MethodInvoker(delegate {
						// Checked on the UI thread: if Populate or a clear changed m_currentJob
						// during the transform, this result is dropped.
						if (job == m_currentJob)
							this.PopulateDetailsReportInvoked2(html);
					}));
			}
			catch (Exception) {
				if (this.IsHandleCreated)
					this.Invoke(new DelegateString(this.PopulateDetailsReportInvoked2), NoDataText);
			}
		}

		/// <summary>
		/// Runs on the UI thread. The browser's Tag is set to true for the placeholder texts, which
		/// IsOverviewReportEmpty reads to disable the toolbar. The toolbar is updated even when the
		/// HTML is unchanged or loading it failed.
		/// </summary>
		private void PopulateDetailsReportInvoked2(string html) {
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
		    
		    this.UpdateToolbar();
		}

		/// <summary>
		/// Before any report is loaded, Tag is null, the cast throws and false is returned, so the
		/// buttons stay enabled.
		/// </summary>
		private bool IsOverviewReportEmpty() {
			try {
				return (bool)m_web.Tag;
			}catch {
				return false;
			}
		}
		#endregion

		#region Save/Load State

		/// <summary>
		/// CreateSubKey makes the key if needed. The grid layout is stored under a subkey named
		/// after the view, below RegistryPath.
		/// </summary>
		public void SaveState() {
			RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(RegistryPath);
			try {
				if (regKey == null)
					return;

				regKey.SetValue("CurrentTab", m_tabs.SelectedTabPageIndex);
				var path = RegistryPath + @"\";
				m_printEventsGrid.MainView.SaveLayoutToRegistry(path + m_printEventsGrid.MainView.Name);
			}
			catch (Exception) {
			}
			finally {
				if (regKey != null)
					regKey.Close();
			}
		}

		/// <summary>
		/// With no saved key, the designer defaults stay. A missing CurrentTab value makes the cast
		/// throw, which also skips restoring the grid layout.
		/// </summary>
		public void LoadState() {
			RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegistryPath);
			try {
				if (regKey == null)
					return;

				m_tabs.SelectedTabPageIndex = (int)regKey.GetValue("CurrentTab");
				var path = RegistryPath + @"\";
				m_printEventsGrid.MainView.RestoreLayoutFromRegistry(path + m_printEventsGrid.MainView.Name);
			}
			catch (Exception) {
			}
			finally {
				if (regKey != null)
					regKey.Close();
			}
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// The toolbar switches at once; the new tab's content is then loaded on a thread-pool
		/// thread.
		/// </summary>
		private void OnTabsSelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e) {
			this.UpdateToolbar();
			ThreadPool.QueueUserWorkItem(this.PopulateCurrentDetail);
		}

		/// <summary>
		/// Maps a job state's text to a status icon index; "Sent" and "Sent (Printing Verified)"
		/// share index 3, and any other text gives -1. resourceName is not read.
		/// </summary>
		private int DetermineJobStateImageIndex(string resourceName, string fallbackValue) {
			var intvalue = fallbackValue;
		    switch (intvalue) {
				case "Creating":
					return 0;
				case "Queued":
					return 0;
				case "Sending":
					return 0;
				case "Resumed":
					return 0;
				case "Paused":
					return 1;
				case "Sent":
					return 3;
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
		/// "Verbose" shares the Information icon at index 2; any other severity text gives -1.
		/// </summary>
		private int DetermineSeverityImageIndex(string resourceName, string fallbackValue) {
			switch (fallbackValue) {
				case "Error":
					return 0;
				case "Warning":
					return 1;
				case "Information":
					return 2;
				case "Verbose":
					return 2;
				default:
					return -1;
			}
		}

		/// <summary>
		/// On disconnect, the grid, report and lookup data sources are cleared. On connect, the
		/// grid shows its retrieving message, the lookups are rebound and the severity combo is
		/// refilled from the new session.
		/// </summary>
		private void OnSessionChanged(XpoDbConnection sender) {
			try {
				// clear the grid
				if (!sender.Connected) {
					this.ClearSync();
					this.BeginInvoke(new DelegateString(this.PopulateDetailsReportInvoked2), NoDataText);
					m_lookupDataSourceManager.ClearDatasources();
				}
				else {
					DxHelper.SetGridRetrievingSync(m_printEventsGrid, true);

					m_lookupDataSourceManager.SetDatasources();
					m_comboHelper.PopulateAsync(sender.GetSession(false));
				}
			}catch {
			}
		}

		/// <summary>
		/// Acts only on the overview tab; UpdateToolbarInvoked hides this button on the events tab.
		/// </summary>
		private void OnPrintToolbarButtonItemClick(object sender, ItemClickEventArgs e) {
			try {
				var grid = this.GetCurrentGrid();
				if (grid == null)
					m_web.ShowPrintDialog();
			} catch {
			}
		}

		/// <summary>
		/// The overview tab copies the report text; the events tab calls SGridView.Copy with true,
		/// where the copy-row button passes false.
		/// </summary>
		private void OnCopyToolbarButtonItemClick(object sender, ItemClickEventArgs e) {
			try {
				var grid = this.GetCurrentGrid();
				if (grid == null)
					this.CopyOverview();
				else {
					var gridView  = grid.MainView as GridView;
					SGridView.Copy(true, gridView);
				}
			}catch {
			}
		}

		/// <summary>
		/// Its button is shown only on the events tab, where GetCurrentGrid returns the grid.
		/// </summary>
		private void OnCopyRowItemClick(object sender, ItemClickEventArgs e) {
			try {
				var grid = this.GetCurrentGrid();
				var gridView = grid.MainView as GridView;
				SGridView.Copy(false, gridView);
			}
			catch {
			}
		}

		#endregion

		#region ILocalizable Implementation

		/// <summary>
		/// Raised through GeneralPreferences.LanguageChanging, possibly off the UI thread, so it
		/// marshals before localizing.
		/// </summary>
		public void Localize(CultureInfo culture) {
			try {
			if (!this.InvokeRequired)
				this.LocalizeInvoked(culture);
			else
					this.Invoke(new DelegateCulture(this.LocalizeInvoked), culture);
			}
			catch {
			}
		}

		/// <summary>
		/// The report is regenerated so its placeholder and content use the new culture. SuperTip
		/// items 0 and 1 are the title and body, in the order the designer adds them. Flushing the
		/// lookup caches makes the lookups show text in the new language.
		/// </summary>
		private void LocalizeInvoked(CultureInfo culture) {
			NonResourceManagerLocalize();
			UiHelper.Localize(this, typeof(PrintJobsDetails), culture, false);
			PopulateDetailsReport(true);
			DxHelper.LocalizeGrid(m_printEventsGrid, typeof(PrintJobsDetails));

			var res = UiHelper.GetResourceManager(typeof(PrintJobsDetails));
			res.ApplyResources(this.m_copyToolbarButton.SuperTip.Items[0], "toolTipTitleItem1");
			res.ApplyResources(this.m_copyToolbarButton.SuperTip.Items[1], "toolTipItem1");

			res.ApplyResources(this.barButtonItem1.SuperTip.Items[0], "toolTipTitleItem2");
			res.ApplyResources(this.barButtonItem1.SuperTip.Items[1], "toolTipItem2");

			res.ApplyResources(this.m_printToolbarButton.SuperTip.Items[0], "toolTipTitleItem3");
			res.ApplyResources(this.m_printToolbarButton.SuperTip.Items[1], "toolTipItem3");

			DxHelper.LocalizeTabs(m_tabs, typeof(PrintJobsDetails));

			m_lookupDataSourceManager.FlushCaches();
		}

		/// <summary>
		/// Sets the strings that are not in the form's resources, and refills the severity combo
		/// from the current session.
		/// </summary>
		public void NonResourceManagerLocalize() {
			// localize the Navigator
			m_printEventsGrid.EmbeddedNavigator.TextStringFormat = BtStringResources.BtStrings.IDS_STATUS_TEXT_STRING_FORMAT;

			m_comboHelper.PopulateAsync(XpoDbConnection.Instance.GetSession(false));
			m_printEventGridView.EmptyMessage = BtStringResources.BtStrings.IDS_NO_DATA;
			gridView5.EmptyMessage = BtStringResources.BtStrings.IDS_NO_DATA;
		}
		#endregion

		#region IDisposable Members

		/// <summary>
		/// Disposes the designer's container, which owns the three image collections and the bar
		/// manager.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Delegates
		/// <summary>
		/// Delegate types used to marshal calls through Invoke and BeginInvoke.
		/// </summary>
		public delegate void DelegateLong(long i);
		private delegate void DelegateString(string s);
		private delegate void DelegatePopulate();
		private delegate void DelegatePrintJob(PrintJob printJob);
		/// <summary>
		/// Shared by PopulateGridInvoked and RefreshInvoked so both can be posted with the grid and
		/// an optional collection.
		/// </summary>
		private delegate void DelegateGridCollection(GridControl grid, XPServerCollectionSource collection);
		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Designer code: the overview browser on tab page 1, and the server-mode events grid
		/// sorted by DateTime ascending on tab page 2. It also builds the toolbar with copy,
		/// copy-row and print (Ctrl+P) buttons and their SuperTips.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintJobsDetails));
			DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
			this.m_tabs = new Seagull.BtSystem.DevExpressUtil.SXtraTabControl();
			this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
			this.m_web = new System.Windows.Forms.WebBrowser();
			this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
			this.m_printEventsGrid = new Seagull.BtSystem.DevExpressUtil.SGridControl();
			this.m_printEventGridView = new Seagull.BtSystem.DevExpressUtil.SGridView();
			this.m_timeColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemTimeEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
			this.m_timeUtcColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemTimeEdit4 = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
			this.m_categoryColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_categoryLookup = new Seagull.BtSystem.DevExpressUtil.SRepositoryItemLookup();
			this.repositoryItemGridLookUpEdit1View = new Seagull.BtSystem.DevExpressUtil.SGridView();
			this.m_textColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_textMemo = new Seagull.BtSystem.DevExpressUtil.SRepositoryItemMemoExEdit();
			this.m_severityColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_severityImageCombo = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
			this.m_messageIcons = new DevExpress.Utils.ImageCollection(this.components);
			this.m_severityLookup = new Seagull.BtSystem.DevExpressUtil.SRepositoryItemLookup();
			this.gridView1 = new Seagull.BtSystem.DevExpressUtil.SGridView();
			this.m_statusIcons = new DevExpress.Utils.ImageCollection(this.components);
			this.gridView5 = new Seagull.BtSystem.DevExpressUtil.SGridView();
			this.gridColumn17 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn18 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn19 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_labelPreviewChildGridItem = new DevExpress.XtraEditors.Repository.RepositoryItemImageEdit();
			this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
			this.m_toolbar = new DevExpress.XtraBars.Bar();
			this.m_copyToolbarButton = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
			this.m_printToolbarButton = new DevExpress.XtraBars.BarButtonItem();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.m_toolbarIcons = new DevExpress.Utils.ImageCollection(this.components);
			((System.ComponentModel.ISupportInitialize)(this.m_tabs)).BeginInit();
			this.m_tabs.SuspendLayout();
			this.xtraTabPage1.SuspendLayout();
			this.xtraTabPage2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_printEventsGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_printEventGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_categoryLookup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit1View)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_textMemo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_severityImageCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_messageIcons)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_severityLookup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_statusIcons)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_labelPreviewChildGridItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_toolbarIcons)).BeginInit();
			this.SuspendLayout();
			// 
			// m_tabs
			// 
			this.m_tabs.DialogKeyProcessingEnabled = true;
			resources.ApplyResources(this.m_tabs, "m_tabs");
			this.m_tabs.Name = "m_tabs";
			this.m_tabs.SelectedTabPage = this.xtraTabPage1;
			this.m_tabs.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
			this.m_tabs.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.OnTabsSelectedPageChanged);
			// 
			// xtraTabPage1
			// 
			this.xtraTabPage1.Controls.Add(this.m_web);
			this.xtraTabPage1.Name = "xtraTabPage1";
			resources.ApplyResources(this.xtraTabPage1, "xtraTabPage1");
			// 
			// m_web
			// 
			this.m_web.AllowWebBrowserDrop = false;
			resources.ApplyResources(this.m_web, "m_web");
			this.m_web.IsWebBrowserContextMenuEnabled = false;
			this.m_web.MinimumSize = new System.Drawing.Size(20, 20);
			this.m_web.Name = "m_web";
			// 
			// xtraTabPage2
			// 
			this.xtraTabPage2.Controls.Add(this.m_printEventsGrid);
			this.xtraTabPage2.Name = "xtraTabPage2";
			resources.ApplyResources(this.xtraTabPage2, "xtraTabPage2");
			// 
			// m_printEventsGrid
			// 
			resources.ApplyResources(this.m_printEventsGrid, "m_printEventsGrid");
			this.m_printEventsGrid.EmbeddedNavigator.Buttons.Append.Visible = false;
			this.m_printEventsGrid.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			this.m_printEventsGrid.EmbeddedNavigator.Buttons.Edit.Visible = false;
			this.m_printEventsGrid.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			this.m_printEventsGrid.EmbeddedNavigator.Buttons.Remove.Visible = false;
			this.m_printEventsGrid.EmbeddedNavigator.Name = "";
			this.m_printEventsGrid.EmbeddedNavigator.TextStringFormat = resources.GetString("m_printEventsGrid.EmbeddedNavigator.TextStringFormat");
			this.m_printEventsGrid.FormsUseDefaultLookAndFeel = false;
			this.m_printEventsGrid.MainView = this.m_printEventGridView;
			this.m_printEventsGrid.Name = "m_printEventsGrid";
			this.m_printEventsGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTimeEdit2,
            this.repositoryItemTimeEdit4,
            this.m_textMemo,
            this.m_categoryLookup,
            this.m_severityLookup,
            this.m_severityImageCombo});
			this.m_printEventsGrid.ServerMode = true;
			this.m_printEventsGrid.SessionProvider = null;
			this.m_printEventsGrid.UseEmbeddedNavigator = true;
			this.m_printEventsGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_printEventGridView});
			// 
			// m_printEventGridView
			// 
			this.m_printEventGridView.Appearance.Empty.BackColor = System.Drawing.Color.Gray;
			this.m_printEventGridView.Appearance.Empty.BackColor2 = System.Drawing.Color.Gray;
			this.m_printEventGridView.Appearance.Empty.BorderColor = System.Drawing.Color.Gray;
			this.m_printEventGridView.Appearance.Empty.Options.UseBackColor = true;
			this.m_printEventGridView.Appearance.Empty.Options.UseBorderColor = true;
			this.m_printEventGridView.Appearance.FocusedRow.BackColor = System.Drawing.Color.RoyalBlue;
			this.m_printEventGridView.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
			this.m_printEventGridView.Appearance.FocusedRow.Options.UseBackColor = true;
			this.m_printEventGridView.Appearance.FocusedRow.Options.UseForeColor = true;
			this.m_printEventGridView.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.LightGray;
			this.m_printEventGridView.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.Black;
			this.m_printEventGridView.Appearance.HideSelectionRow.Options.UseBackColor = true;
			this.m_printEventGridView.Appearance.HideSelectionRow.Options.UseForeColor = true;
			this.m_printEventGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_timeColumn,
            this.m_timeUtcColumn,
            this.m_categoryColumn,
            this.m_textColumn,
            this.m_severityColumn});
			this.m_printEventGridView.EmptyMessage = "There is no data available for this view.";
			this.m_printEventGridView.GridControl = this.m_printEventsGrid;
			this.m_printEventGridView.GroupEnabled = true;
			this.m_printEventGridView.Name = "m_printEventGridView";
			this.m_printEventGridView.OptionsCustomization.AllowGroup = false;
			this.m_printEventGridView.OptionsFilter.AllowFilterEditor = false;
			this.m_printEventGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.m_printEventGridView.OptionsSelection.MultiSelect = true;
			this.m_printEventGridView.OptionsView.ShowGroupPanel = false;
			this.m_printEventGridView.RetrievingMessage = "Retrieving Information...";
			this.m_printEventGridView.SearchMode = false;
			this.m_printEventGridView.ShowRetrievingMessage = false;
			this.m_printEventGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.m_timeColumn, DevExpress.Data.ColumnSortOrder.Ascending)});
			// 
			// m_timeColumn
			// 
			this.m_timeColumn.AppearanceCell.Options.UseTextOptions = true;
			this.m_timeColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this.m_timeColumn, "m_timeColumn");
			this.m_timeColumn.ColumnEdit = this.repositoryItemTimeEdit2;
			this.m_timeColumn.FieldName = "DateTime";
			this.m_timeColumn.Name = "m_timeColumn";
			this.m_timeColumn.OptionsColumn.AllowEdit = false;
			this.m_timeColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.m_timeColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.m_timeColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.m_timeColumn.OptionsColumn.ReadOnly = true;
			this.m_timeColumn.OptionsFilter.AllowFilter = false;
			// 
			// repositoryItemTimeEdit2
			// 
			resources.ApplyResources(this.repositoryItemTimeEdit2, "repositoryItemTimeEdit2");
			this.repositoryItemTimeEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.repositoryItemTimeEdit2.DisplayFormat.FormatString = "g";
			this.repositoryItemTimeEdit2.EditFormat.FormatString = "g";
			this.repositoryItemTimeEdit2.Name = "repositoryItemTimeEdit2";
			// 
			// m_timeUtcColumn
			// 
			this.m_timeUtcColumn.AppearanceCell.Options.UseTextOptions = true;
			this.m_timeUtcColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this.m_timeUtcColumn, "m_timeUtcColumn");
			this.m_timeUtcColumn.ColumnEdit = this.repositoryItemTimeEdit4;
			this.m_timeUtcColumn.FieldName = "UTC";
			this.m_timeUtcColumn.Name = "m_timeUtcColumn";
			this.m_timeUtcColumn.OptionsColumn.AllowEdit = false;
			this.m_timeUtcColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.m_timeUtcColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.m_timeUtcColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.m_timeUtcColumn.OptionsColumn.ReadOnly = true;
			this.m_timeUtcColumn.OptionsFilter.AllowFilter = false;
			// 
			// repositoryItemTimeEdit4
			// 
			resources.ApplyResources(this.repositoryItemTimeEdit4, "repositoryItemTimeEdit4");
			this.repositoryItemTimeEdit4.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.repositoryItemTimeEdit4.DisplayFormat.FormatString = "g";
			this.repositoryItemTimeEdit4.EditFormat.FormatString = "g";
			this.repositoryItemTimeEdit4.Name = "repositoryItemTimeEdit4";
			this.repositoryItemTimeEdit4.ReadOnly = true;
			// 
			// m_categoryColumn
			// 
			resources.ApplyResources(this.m_categoryColumn, "m_categoryColumn");
			this.m_categoryColumn.ColumnEdit = this.m_categoryLookup;
			this.m_categoryColumn.FieldName = "CategoryStringID";
			this.m_categoryColumn.Name = "m_categoryColumn";
			this.m_categoryColumn.OptionsColumn.AllowEdit = false;
			this.m_categoryColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			this.m_categoryColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.m_categoryColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.m_categoryColumn.OptionsColumn.ReadOnly = true;
			// 
			// m_categoryLookup
			// 
			resources.ApplyResources(this.m_categoryLookup, "m_categoryLookup");
			this.m_categoryLookup.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_categoryLookup.Buttons"))))});
			this.m_categoryLookup.DisplayMember = "Localized";
			this.m_categoryLookup.Name = "m_categoryLookup";
			this.m_categoryLookup.NoneText = "Unknown";
			this.m_categoryLookup.ValueMember = "StringID";
			this.m_categoryLookup.View = this.repositoryItemGridLookUpEdit1View;
			// 
			// repositoryItemGridLookUpEdit1View
			// 
			this.repositoryItemGridLookUpEdit1View.EmptyMessage = "There is no data available for this view.";
			this.repositoryItemGridLookUpEdit1View.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
			this.repositoryItemGridLookUpEdit1View.GroupEnabled = true;
			this.repositoryItemGridLookUpEdit1View.Name = "repositoryItemGridLookUpEdit1View";
			this.repositoryItemGridLookUpEdit1View.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.repositoryItemGridLookUpEdit1View.OptionsView.ShowGroupPanel = false;
			this.repositoryItemGridLookUpEdit1View.RetrievingMessage = "Retrieving Information...";
			this.repositoryItemGridLookUpEdit1View.SearchMode = false;
			this.repositoryItemGridLookUpEdit1View.ShowRetrievingMessage = false;
			// 
			// m_textColumn
			// 
			resources.ApplyResources(this.m_textColumn, "m_textColumn");
			this.m_textColumn.ColumnEdit = this.m_textMemo;
			this.m_textColumn.FieldName = "Text";
			this.m_textColumn.Name = "m_textColumn";
			this.m_textColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.m_textColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.m_textColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.m_textColumn.OptionsColumn.ReadOnly = true;
			this.m_textColumn.OptionsFilter.AllowFilter = false;
			this.m_textColumn.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
			// 
			// m_textMemo
			// 
			this.m_textMemo.Appearance.BackColor = System.Drawing.Color.RoyalBlue;
			this.m_textMemo.Appearance.ForeColor = System.Drawing.Color.White;
			this.m_textMemo.Appearance.Options.UseBackColor = true;
			this.m_textMemo.Appearance.Options.UseForeColor = true;
			resources.ApplyResources(this.m_textMemo, "m_textMemo");
			this.m_textMemo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_textMemo.Buttons"))))});
			this.m_textMemo.Name = "m_textMemo";
			this.m_textMemo.Parent = null;
			this.m_textMemo.PopupStartSize = new System.Drawing.Size(300, 300);
			this.m_textMemo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.m_textMemo.ShowIcon = false;
			// 
			// m_severityColumn
			// 
			resources.ApplyResources(this.m_severityColumn, "m_severityColumn");
			this.m_severityColumn.ColumnEdit = this.m_severityImageCombo;
			this.m_severityColumn.FieldName = "SeverityStringID";
			this.m_severityColumn.Name = "m_severityColumn";
			this.m_severityColumn.OptionsColumn.AllowEdit = false;
			this.m_severityColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			this.m_severityColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.m_severityColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.m_severityColumn.OptionsColumn.ReadOnly = true;
			// 
			// m_severityImageCombo
			// 
			resources.ApplyResources(this.m_severityImageCombo, "m_severityImageCombo");
			this.m_severityImageCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_severityImageCombo.Buttons"))))});
			this.m_severityImageCombo.LargeImages = this.m_messageIcons;
			this.m_severityImageCombo.Name = "m_severityImageCombo";
			this.m_severityImageCombo.SmallImages = this.m_messageIcons;
			// 
			// m_messageIcons
			// 
			this.m_messageIcons.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_messageIcons.ImageStream")));
			// 
			// m_severityLookup
			// 
			resources.ApplyResources(this.m_severityLookup, "m_severityLookup");
			this.m_severityLookup.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_severityLookup.Buttons"))))});
			this.m_severityLookup.DisplayMember = "Localized";
			this.m_severityLookup.Name = "m_severityLookup";
			this.m_severityLookup.NoneText = "Unknown";
			this.m_severityLookup.ValueMember = "StringID";
			this.m_severityLookup.View = this.gridView1;
			// 
			// gridView1
			// 
			this.gridView1.EmptyMessage = "There is no data available for this view.";
			this.gridView1.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
			this.gridView1.GroupEnabled = true;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.gridView1.OptionsView.ShowGroupPanel = false;
			this.gridView1.RetrievingMessage = "Retrieving Information...";
			this.gridView1.SearchMode = false;
			this.gridView1.ShowRetrievingMessage = false;
			// 
			// m_statusIcons
			// 
			this.m_statusIcons.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_statusIcons.ImageStream")));
			// 
			// gridView5
			// 
			this.gridView5.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn17,
            this.gridColumn18,
            this.gridColumn19});
			this.gridView5.EmptyMessage = "There is no data available for this view.";
			this.gridView5.GroupEnabled = true;
			this.gridView5.Name = "gridView5";
			this.gridView5.OptionsView.AllowCellMerge = true;
			this.gridView5.RetrievingMessage = "Retrieving Information...";
			this.gridView5.SearchMode = false;
			this.gridView5.ShowRetrievingMessage = false;
			// 
			// gridColumn17
			// 
			resources.ApplyResources(this.gridColumn17, "gridColumn17");
			this.gridColumn17.FieldName = "PrintedPageNumber";
			this.gridColumn17.Name = "gridColumn17";
			this.gridColumn17.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumn17.OptionsColumn.ReadOnly = true;
			// 
			// gridColumn18
			// 
			resources.ApplyResources(this.gridColumn18, "gridColumn18");
			this.gridColumn18.FieldName = "LabelNumber";
			this.gridColumn18.Name = "gridColumn18";
			this.gridColumn18.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumn18.OptionsColumn.ReadOnly = true;
			// 
			// gridColumn19
			// 
			resources.ApplyResources(this.gridColumn19, "gridColumn19");
			this.gridColumn19.ColumnEdit = this.m_labelPreviewChildGridItem;
			this.gridColumn19.FieldName = "Image";
			this.gridColumn19.Name = "gridColumn19";
			this.gridColumn19.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumn19.OptionsColumn.ReadOnly = true;
			this.gridColumn19.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
			// 
			// m_labelPreviewChildGridItem
			// 
			resources.ApplyResources(this.m_labelPreviewChildGridItem, "m_labelPreviewChildGridItem");
			this.m_labelPreviewChildGridItem.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.m_labelPreviewChildGridItem.Name = "m_labelPreviewChildGridItem";
			this.m_labelPreviewChildGridItem.PopupStartSize = new System.Drawing.Size(400, 600);
			this.m_labelPreviewChildGridItem.ReadOnly = true;
			this.m_labelPreviewChildGridItem.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
			this.m_labelPreviewChildGridItem.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
			// 
			// barManager1
			// 
			this.barManager1.AllowCustomization = false;
			this.barManager1.AllowMoveBarOnToolbar = false;
			this.barManager1.AllowQuickCustomization = false;
			this.barManager1.AllowShowToolbarsPopup = false;
			this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.m_toolbar});
			this.barManager1.DockControls.Add(this.barDockControlTop);
			this.barManager1.DockControls.Add(this.barDockControlBottom);
			this.barManager1.DockControls.Add(this.barDockControlLeft);
			this.barManager1.DockControls.Add(this.barDockControlRight);
			this.barManager1.Form = this;
			this.barManager1.Images = this.m_toolbarIcons;
			this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.m_printToolbarButton,
            this.m_copyToolbarButton,
            this.barButtonItem1});
			this.barManager1.MaxItemId = 9;
			this.barManager1.ShowFullMenusAfterDelay = false;
			this.barManager1.ShowShortcutInScreenTips = false;
			this.barManager1.UseAltKeyForMenu = false;
			this.barManager1.UseF10KeyForMenu = false;
			// 
			// m_toolbar
			// 
			this.m_toolbar.BarName = "Tools";
			this.m_toolbar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Top;
			this.m_toolbar.DockCol = 0;
			this.m_toolbar.DockRow = 0;
			this.m_toolbar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.m_toolbar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_copyToolbarButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem1),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_printToolbarButton)});
			this.m_toolbar.OptionsBar.AllowQuickCustomization = false;
			this.m_toolbar.OptionsBar.DrawDragBorder = false;
			this.m_toolbar.OptionsBar.RotateWhenVertical = false;
			this.m_toolbar.OptionsBar.UseWholeRow = true;
			resources.ApplyResources(this.m_toolbar, "m_toolbar");
			// 
			// m_copyToolbarButton
			// 
			resources.ApplyResources(this.m_copyToolbarButton, "m_copyToolbarButton");
			this.m_copyToolbarButton.Id = 1;
			this.m_copyToolbarButton.ImageIndex = 1;
			this.m_copyToolbarButton.Name = "m_copyToolbarButton";
			resources.ApplyResources(toolTipTitleItem1, "toolTipTitleItem1");
			toolTipItem1.LeftIndent = 6;
			resources.ApplyResources(toolTipItem1, "toolTipItem1");
			superToolTip1.Items.Add(toolTipTitleItem1);
			superToolTip1.Items.Add(toolTipItem1);
			this.m_copyToolbarButton.SuperTip = superToolTip1;
			this.m_copyToolbarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnCopyToolbarButtonItemClick);
			// 
			// barButtonItem1
			// 
			resources.ApplyResources(this.barButtonItem1, "barButtonItem1");
			this.barButtonItem1.Id = 8;
			this.barButtonItem1.ImageIndex = 2;
			this.barButtonItem1.Name = "barButtonItem1";
			resources.ApplyResources(toolTipTitleItem2, "toolTipTitleItem2");
			toolTipItem2.LeftIndent = 6;
			resources.ApplyResources(toolTipItem2, "toolTipItem2");
			superToolTip2.Items.Add(toolTipTitleItem2);
			superToolTip2.Items.Add(toolTipItem2);
			this.barButtonItem1.SuperTip = superToolTip2;
			this.barButtonItem1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnCopyRowItemClick);
			// 
			// m_printToolbarButton
			// 
			resources.ApplyResources(this.m_printToolbarButton, "m_printToolbarButton");
			this.m_printToolbarButton.Id = 0;
			this.m_printToolbarButton.ImageIndex = 0;
			this.m_printToolbarButton.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P));
			this.m_printToolbarButton.Name = "m_printToolbarButton";
			resources.ApplyResources(toolTipTitleItem3, "toolTipTitleItem3");
			toolTipItem3.LeftIndent = 6;
			resources.ApplyResources(toolTipItem3, "toolTipItem3");
			superToolTip3.Items.Add(toolTipTitleItem3);
			superToolTip3.Items.Add(toolTipItem3);
			this.m_printToolbarButton.SuperTip = superToolTip3;
			this.m_printToolbarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnPrintToolbarButtonItemClick);
			// 
			// barDockControlTop
			// 
			resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
			// 
			// barDockControlBottom
			// 
			resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
			// 
			// barDockControlLeft
			// 
			resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
			// 
			// barDockControlRight
			// 
			resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
			// 
			// m_toolbarIcons
			// 
			this.m_toolbarIcons.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_toolbarIcons.ImageStream")));
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_tabs);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.LookAndFeel.SkinName = "Office 2007 Blue";
			this.Name = "PrintJobsDetails";
			((System.ComponentModel.ISupportInitialize)(this.m_tabs)).EndInit();
			this.m_tabs.ResumeLayout(false);
			this.xtraTabPage1.ResumeLayout(false);
			this.xtraTabPage2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_printEventsGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_printEventGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_categoryLookup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit1View)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_textMemo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_severityImageCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_messageIcons)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_severityLookup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_statusIcons)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_labelPreviewChildGridItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_toolbarIcons)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Controls and constants

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Page index 0 is the HTML overview and index 1 is the print-events grid.
		/// </summary>
		private Seagull.BtSystem.DevExpressUtil.SXtraTabControl m_tabs;
		private XtraTabPage xtraTabPage1;
		private XtraTabPage xtraTabPage2;
		private GridColumn gridColumn17;
		private GridColumn gridColumn18;
		private GridColumn gridColumn19;
		private RepositoryItemImageEdit m_labelPreviewChildGridItem;
		private SGridControl m_printEventsGrid;
		private GridColumn m_timeColumn;
		private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit2;
		/// <summary>
		/// Its Tag holds a bool that is true while a placeholder text is shown instead of a report.
		/// </summary>
		private System.Windows.Forms.WebBrowser m_web;
		private SGridView gridView5;
		private SGridView m_printEventGridView;
		private DevExpress.Utils.ImageCollection m_messageIcons;
		private DevExpress.Utils.ImageCollection m_statusIcons;
		private GridColumn m_timeUtcColumn;
		private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit4;
		private BarManager barManager1;
		private Bar m_toolbar;
		private BarDockControl barDockControlTop;
		private BarDockControl barDockControlBottom;
		private BarDockControl barDockControlLeft;
		private BarDockControl barDockControlRight;
		private BarButtonItem m_printToolbarButton;
		private BarButtonItem m_copyToolbarButton;
		private DevExpress.Utils.ImageCollection m_toolbarIcons;
		/// <summary>
		/// The copy-row toolbar button, wired to OnCopyRowItemClick.
		/// </summary>
		private BarButtonItem barButtonItem1;
		private GridColumn m_categoryColumn;
		private GridColumn m_textColumn;
		private GridColumn m_severityColumn;
		private SRepositoryItemLookup m_categoryLookup;
		private SGridView repositoryItemGridLookUpEdit1View;
		private SRepositoryItemMemoExEdit m_textMemo;
		private SRepositoryItemLookup m_severityLookup;
		private SGridView gridView1;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_severityImageCombo;

		#endregion
	
	}

}

/*
 * Presents BarTender print-job history as a plugin with a main job grid, a details panel, a label
 * preview panel, filter links and a label search. The constructor wires these together. Main-grid
 * row changes drive details and preview, and label row changes switch the preview image. The
 * DbSearchLabels searcher supplies criteria strings to the grid and details and reports success or
 * failure through events. Searcher callbacks and session changes are marshalled through the main
 * control's Invoke. m_lastSummary remembers the selected job, so repeat row events for it refresh
 * only the details, and it is reset whenever the session changes.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraNavBar;
using DevExpress.XtraEditors;
using Seagull.DataViewer.DataAccess;
using Seagull.DataViewer.BarTender;
using Seagull.BtSystem.Support;
using DevExpress.XtraGrid.Views.Grid;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.BtStringResources;
using System.Globalization;

namespace Seagull.DataViewer
{
	/// <summary>
	/// Callbacks that let the grid and details panel ask the searcher for extra filter criteria,
	/// the second keyed by a numeric ID.
	/// </summary>
	internal delegate string DelegateCriteria();
	internal delegate string DelegateCriteriaFromLong( long id );

	public class ViewerPlugin : ViewerPluginBase, IPrintJobPlugin, ILocalizable, ISupportSearch
	{
		public static readonly string RegistryPath = Viewer.RegistryPath + "\\" + BtStrings.IDS_BARTENDER;
		/// <summary>
		/// Filled once, for all instances, by the static constructor.
		/// </summary>
		public static readonly string Domain;
		public static readonly bool PartOfDomain;

		private Main m_mainControl;
		private Details m_detailControl;
		private Preview m_previewControl;
		private FilterTypes m_currentFilterType;
		/// <summary>
		/// Last job shown in details and preview; null means the next row change is treated as a
		/// new selection.
		/// </summary>
		private PrintJobSummary m_lastSummary;

		/// <summary>
		/// Single searcher shared by the grid, details and search interface.
		/// </summary>
		private DbSearchLabels m_labelSearcher;

		// Main menu items for this plugin
		NavBarItemLink m_thisComputerItem;

		static ViewerPlugin()
		{
			Utils.GetDomain( out Domain, out PartOfDomain );
		}

		public ViewerPlugin()
		{
			m_labelSearcher = new DbSearchLabels();
			m_mainControl = new Main( this, true );
			m_detailControl = new Details( this );
			m_previewControl = new Preview( this );

			m_mainControl.RowChanged += OnMainControlRowChanged;
			m_mainControl.LabelRowChanged += OnLabelRowChanged;
			m_mainControl.NeedUpdate += DoForegroundRefresh;
			// The grid pulls its job criteria from the searcher on demand rather than holding a
			// copy.
			m_mainControl.QueryPrintJobCriteria += new DelegateCriteria( m_labelSearcher.GetPrintJobCriteria );
			m_detailControl.LabelRowChanged += OnLabelRowChanged;
			m_detailControl.QueryLabelDataCriteria += new DelegateCriteriaFromLong( m_labelSearcher.GetLabelObjectCriteria );
			m_previewControl.LabelChanged += OnPreviewControlLabelChanged;

			m_labelSearcher.ApplySearch += new DelegateLabelSearch( OnApplySearch );
			m_labelSearcher.FailedSearch += new DelegateLabelSearch( OnFailedSearch );

			// Make sure we clean up on a change in connection
			XpoDbConnection.Instance.SessionChanged += new DelegateXpoDbConnection( Instance_OnSessionChanged );
		}

		public override bool IsDataAvailable
		{
			get
			{
				// The plugin reports data only when job summaries exist.
				return CheckForData( typeof( PrintJobSummary ) );
			}
		}

		public override int DesiredIndex
		{
			get
			{
				return 1;
			}
		}

		public bool LoadPlugin()
		{
			// Not loaded in reprint-console mode, matching the list built in ViewerPlugins.
			if ( GeneralPreferences.RunAsReprintConsole )
			{
				return false;
			}

			return true;
		}

		public static string GetViewerPluginName()
		{
			return string.Format( "{0}: {1}", Support.ProductNameBarTender, BtStrings.IDS_PRINT_JOBS );
		}

		public static string GetFilterName( FilterTypes type )
		{
			return GetFilterTagString( type );
		}

		public static string GetFilterTagString( FilterTypes type )
		{
			switch ( type )
			{
				case FilterTypes.All:
					return BtStrings.IDS_ALLBARTENDERJOBS;
				case FilterTypes.WithError:
					return BtStrings.IDS_JOBS_WITH_ERRORS;
				case FilterTypes.Cancelled:
					return BtStrings.IDS_CANCELLED_JOBS;
				case FilterTypes.ByPrinter:
					return BtStrings.IDS_BYPRINTER;
				case FilterTypes.ByLabelFormat:
					return BtStrings.IDS_JOBS_BY_LABEL_FORMAT;
				case FilterTypes.ByComputer:
					return BtStrings.IDS_JOBSBYCOMPUTER;
				case FilterTypes.ThisComputer:
					return BtStrings.IDS_JOBSBYTHISCOMPUTER;
				case FilterTypes.Custom:
					return BtStrings.IDS_CUSTOM;
				case FilterTypes.None:
					return BtStrings.IDS_NONE;
				default:
					// Unknown filter values produce an empty caption.
					return "";
			}
		}

		public void InitializeGroup()
		{
			NavBarLinkEventHandler handler = new NavBarLinkEventHandler( OnLinkClicked );
			// One nav link per filter, all handled by OnLinkClicked; only the ThisComputer link is
			// kept, so its enabled state can be toggled later.
			CreateNavBarLinkItem( FilterTypes.All, 2, handler );
			CreateNavBarLinkItem( FilterTypes.Cancelled, 10, handler );
			CreateNavBarLinkItem( FilterTypes.WithError, 14, handler );
			CreateNavBarLinkItem( FilterTypes.ByPrinter, 9, handler );
			CreateNavBarLinkItem( FilterTypes.ByLabelFormat, 13, handler );
			CreateNavBarLinkItem( FilterTypes.ByComputer, 8, handler );
			m_thisComputerItem = CreateNavBarLinkItem( FilterTypes.ThisComputer, 12, handler );
			CreateNavBarLinkItem( FilterTypes.Custom, 0, handler );
		}

		protected override string GetViewSelectorName( object filterType )
		{
			return GetFilterTagString( ( FilterTypes ) filterType );
		}

		protected override string GetViewTitleName( object filterType )
		{
			return GetFilterName( ( FilterTypes ) filterType );
		}

		private void SetThisComputerEnabled( bool enabled )
		{
			// Can be reached from a refresh off the UI thread, so the enable change is marshalled
			// onto the main control's thread.
			if ( m_mainControl.InvokeRequired )
			{
				m_mainControl.Invoke( new DelegateBool( SetThisComputerEnabledInvoked ), enabled );
				return;
			}

			SetThisComputerEnabledInvoked( enabled );
		}

		private void SetThisComputerEnabledInvoked( bool enabled )
		{
			try
			{
				m_thisComputerItem.Item.Enabled = enabled;
			}
			catch
			{}
		}

		private void UpdateThisComputerFilterItem()
		{
			try
			{
				// Enables the ThisComputer filter only when the grid reports it available;
				// failures leave the link as it was.
				SetThisComputerEnabled( m_mainControl.IsThisComputerAvailable() );
			}
			catch
			{ }
		}

		private void OnLinkClicked( object sender, NavBarLinkEventArgs e )
		{
			NavBarItem item = sender as NavBarItem;

			if ( item == null )
			{
				return;
			}

			// The clicked item's Tag carries its FilterTypes value, read in Populate.
			Populate( item );
		}

		public override string Name
		{
			get
			{
				return GetViewerPluginName();
			}
		}

		public string RegistryKey
		{
			get
			{
				// A fixed, unlocalized key, unlike Name.
				return "BarTender Print Jobs";
			}
		}

		public int SortPriority
		{
			get
			{
				return 0;
			}
		}

		public void Populate()
		{
			try
			{
				m_mainControl.Populate();
				UpdateThisComputerFilterItem();
			}
			catch
			{}
		}

		public void Populate( NavBarItem item )
		{
			try
			{
				// A Tag that is not a FilterTypes throws here; the exception is swallowed and
				// nothing else changes.
				CurrentFilterType = ( FilterTypes ) item.Tag;

				if ( CurrentFilterType == FilterTypes.Custom )
				{
					// The timespan selector is hidden for the Custom filter and shown for every
					// other.
					CallSetTimespanVisible( false );
				}
				else
				{
					CallSetTimespanVisible( true );
				}

				// Repopulates only when the plugin has focus; otherwise only the stored filter and
				// timespan visibility change.
				if ( CallGetFocus() )
				{
					Populate();
				}
			}
			catch
			{}
		}

		public void DoForegroundRefresh()
		{
			Refresh( true );
		}

		public void Refresh( bool backgroundRefresh )
		{
			try
			{
				// Runs in order: search, grid, preview from the grid's navigator, then the
				// ThisComputer link; a failure stops the remaining steps silently.
				m_labelSearcher.RefreshSearch();
				m_mainControl.RefreshGrid( backgroundRefresh );
				m_previewControl.PopulateFromNavigator();
				UpdateThisComputerFilterItem();
			}
			catch
			{}
		}

		public Control MainControl
		{
			get
			{
				return m_mainControl;
			}
		}

		public void Close()
		{
			// Both panels persist their own state on close.
			m_detailControl.SaveState();
			m_mainControl.SaveState();
		}

		public Control DetailControl
		{
			get
			{
				return m_detailControl;
			}
		}

		public Control PreviewControl
		{
			get
			{
				return m_previewControl;
			}
		}

		public string CurrentFilterName
		{
			get
			{
				return GetFilterName( m_currentFilterType );
			}
		}

		public FilterTypes CurrentFilterType
		{
			get
			{
				return m_currentFilterType;
			}
			set
			{
				m_currentFilterType = value;
			}
		}

		public string DetailsMenuName
		{
			get
			{
				return BtStrings.IDS_SELECTED_PRINT_JOB_DETAILS;
			}
		}

		public string DetailsName
		{
			get
			{
				return BtStrings.IDS_PRINTJOBDETAILS;
			}
		}

		public string PreviewMenuName
		{
			get
			{
				return BtStrings.IDS_LABELIMAGE;
			}
		}

		public string PreviewName
		{
			get
			{
				// Falls back to a fixed caption while no preview control exists.
				if ( m_previewControl == null )
				{
					return BtStrings.IDS_LABEL_IMAGE;
				}

				return m_previewControl.PreviewName;
			}
		}

		public void PreviewMinSizeChanged()
		{
			if ( MyPluginControl != null )
			{
				MyPluginControl.PreviewMinSizeChanged();
			}
		}

		public void Localize( CultureInfo culture )
		{
			try
			{
				m_navBarGroup.Caption = Name;

				foreach ( NavBarItemLink itemLink in m_navBarGroup.ItemLinks )
				{
					// Captions are regenerated from each link's FilterTypes tag so they follow the
					// new language.
					itemLink.Item.Caption = GetFilterTagString( ( FilterTypes ) itemLink.Item.Tag );
				}
			}
			catch
			{}
		}

		public void NonResourceManagerLocalize()
		{ }

		private void Instance_OnSessionChanged( XpoDbConnection sender )
		{
			try
			{
				// Any session change drops the cached job, so the next row event reloads details
				// and preview.
				m_lastSummary = null;

				// Only a disconnect clears the search; a new connection keeps it.
				if ( !sender.Connected )
				{

					if ( m_mainControl.InvokeRequired )
					{
						m_mainControl.Invoke( new DelegateUpdate( HandleDisconnectedInvoked ) );
					}
					else
					{
						HandleDisconnectedInvoked();
					}
				}
			}
			catch
			{}
		}

		private void HandleDisconnectedInvoked()
		{
			try
			{
				ClearSearch();
			}
			catch
			{ }
		}

		/// <summary>
		/// Explicit interface events and members forward directly to the base class.
		/// </summary>
		event DelegateBool IViewerPlugin.OnSetTimespanVisible
		{
			add
			{
				base.OnSetTimespanVisible += value;
			}
			remove
			{
				base.OnSetTimespanVisible -= value;
			}
		}

		private void OnFailedSearch( DbSearchLabels searcher )
		{
			try
			{
				// Always marshalled onto the main control's thread, since the message box and
				// events below touch the UI.
				m_mainControl.Invoke( new DelegateUpdate( FailedSearchInvoked ) );
			}
			catch
			{}
		}

		private void FailedSearchInvoked()
		{
			try
			{
				// Picks the message by the searcher's last error; any error other than Invalid or
				// Format1 gets the generic one.
				if ( m_labelSearcher.LastError == DbSearchError.Invalid )
				{
					SeagullMessage.Show( SeagullMessage.MsgNum.MSG1005 );
				}
				else if ( m_labelSearcher.LastError == DbSearchError.Format1 )
				{
					SeagullMessage.Show( SeagullMessage.MsgNum.MSG1076 );
				}
				else
				{
					SeagullMessage.Show( SeagullMessage.MsgNum.MSG1077 );
				}

				// Listeners are notified after the user has seen the message.
				if ( FailedSearch != null )
				{
					FailedSearch( this );
				}
			}
			catch
			{}
		}

		public event DelegateISupportSearch FailedSearch;

		public event DelegateISupportSearch SuccessfulSearch;

		private void m_labelSearcher_OnClearSearch( DbSearchLabels searcher )
		{
			ClearSearch();
		}

		public void ClearSearch()
		{
			try
			{
				if ( m_mainControl.InvokeRequired )
				{
					m_mainControl.Invoke( new DelegateUpdate( ClearSearchInvoked ) );
				}
				else
				{
					ClearSearchInvoked();
				}
			}
			catch
			{}
		}

		public void ClearSearchInvoked()
		{
			try
			{
				// Search state is cleared and both panels leave search mode; the grid reloads only
				// while connected, so after a disconnect it is left as is.
				m_labelSearcher.ClearSearch();
				m_mainControl.SearchMode = false;
				m_detailControl.SearchMode = false;

				if ( XpoDbConnection.Instance.Connected )
				{
					m_mainControl.Populate();
					m_mainControl.RefreshGrid( false );
				}
			}
			catch
			{}
		}

		private void OnApplySearch( DbSearchLabels searcher )
		{
			try
			{
				m_mainControl.Invoke( new DelegateUpdate( ApplySearchInvoked ) );
			}
			catch
			{}
		}

		private void ApplySearchInvoked()
		{
			try
			{
				// Listeners hear of success before the panels switch to search mode and the grid
				// reloads.
				if ( SuccessfulSearch != null )
				{
					SuccessfulSearch( this );
				}

				m_mainControl.SearchMode = true;
				m_detailControl.SearchMode = true;
				m_mainControl.Populate();
			}
			catch
			{}
		}

		private void OnPreviewControlLabelChanged( DataAccess.Label label )
		{
			try
			{
				m_detailControl.SetLabel( label );
			}
			catch
			{ }
		}

		private void OnMainControlRowChanged()
		{
			try
			{
				PrintJobSummary currentSummary = m_mainControl.GetCurrentPrintJobSummary();

				// First pick or change of job, or a null on either side: both panels are cleared,
				// the cache updated and both repopulated. The same job again: only details are
				// repopulated from the cache and the preview is kept. With no current job, details
				// get null and the preview falls back to the navigator.
				if ( m_lastSummary == null || currentSummary == null || m_lastSummary.PrintJobID != currentSummary.PrintJobID )
				{
					m_detailControl.ClearSync();
					m_previewControl.ClearSync();
				}
				else if ( m_lastSummary.PrintJobID == currentSummary.PrintJobID )
				{
					m_detailControl.Populate( m_lastSummary );
					return;
				}

				m_lastSummary = currentSummary;
				m_detailControl.Populate( m_lastSummary );

				if ( currentSummary == null )
				{
					m_previewControl.PopulateFromNavigator();
				}
				else
				{
					m_previewControl.Populate( currentSummary.PrintJobID );
				}
			}
			catch( Exception )
			{ }
		}

		private void OnLabelRowChanged( LabelObject labelObject )
		{
			// Switches the preview to the label's printed-label ID without touching details.
			m_previewControl.ChangeLabel( labelObject.PrintedLabelID );
		}

		private PrintJob GetCurrentPrintJob()
		{
			return PrintJob.GetPrintJob( m_mainControl.GetCurrentPrintJobSummary(), XpoDbConnection.Instance );
		}

		#region ISupportSearch Members

		public string Criteria
		{
			get
			{
				return m_labelSearcher.Criteria;
			}
		}

		public bool Search( string criteria )
		{
			try
			{
				// Returns the searcher's own start result; exceptions become false.
				return m_labelSearcher.StartSearch( criteria );
			}
			catch
			{
				return false;
			}
		}

		internal void RefreshSearch()
		{
			try
			{
				m_labelSearcher.RefreshSearch();
			}
			catch
			{}
		}

		#endregion

		#region IViewerPlugin Members

		void IViewerPlugin.UpdatePanelNames()
		{
			base.UpdatePanelNames();
		}

		TimeSpans IViewerPlugin.CurrentTimeSpan
		{
			get
			{
				return base.CurrentTimeSpan;
			}
			set
			{
				base.CurrentTimeSpan = value;
			}
		}

		NavBarGroup IViewerPlugin.NavGroup
		{
			get
			{
				return base.NavGroup;
			}
		}

		PluginControl IViewerPlugin.MyPluginControl
		{
			get
			{
				return base.MyPluginControl;
			}
			set
			{
				base.MyPluginControl = value;
			}
		}

		event QueryConnections IViewerPlugin.QueryConnections
		{
			add
			{
				base.QueryConnections += value;
			}
			remove
			{
				base.QueryConnections -= value;
			}
		}

		event DelegateViewerPluginBool IViewerPlugin.GetFocus
		{
			add
			{
				base.GetFocus += value;
			}
			remove
			{
				base.GetFocus -= value;
			}
		}
		#endregion
	}
}

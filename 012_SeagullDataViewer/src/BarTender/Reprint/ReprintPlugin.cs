/*
 * Runs the reprint console's print-job view by wiring a print-job grid (Main), a label-details
 * panel, a label preview and a DbSearchLabels searcher together. The constructor links their
 * events: a row change in the grid refills the details and preview, a label row in the details
 * moves the preview, and a label change in the preview selects that label in the details. Nav bar
 * filter links set the current filter type and repopulate the views. A search starts in the
 * searcher, which raises ApplySearch or FailedSearch. The handlers move onto the grid's UI thread,
 * switch search mode on the grid and details, and repopulate. A database disconnect clears any
 * search.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using DevExpress.XtraNavBar;

using Seagull.BtSystem.Support;
using Seagull.BtSystem.BtStringResources;
using BtStringResources = Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.UI;

using Seagull.DataViewer.DataAccess;
using Seagull.DataViewer.BarTender;
using Seagull.DataViewer.Reprint;

namespace Seagull.DataViewer.BarTender.Reprint
{
    public class ReprintPlugin : ViewerPluginBase, IPrintJobPlugin, IViewerPlugin, ILocalizable, ISupportSearch
    {
        //
        //  Class Vars
        //
        public static readonly string RegistryPath = Viewer.RegistryPath + @"\Reprint";



        //
        //  Member Vars
        //
        private Seagull.DataViewer.BarTender.Main       m_mainControl   = null;
        private Seagull.DataViewer.Reprint.ReprintDetails  m_detailControl = null;
        private Seagull.DataViewer.BarTender.Preview    m_previewControl = null;

        /// <summary>
        /// Only Populate(NavBarItem) changes this, through CurrentFilterType. CurrentFilterName
        /// reads it.
        /// </summary>
        private FilterTypes m_currentFilterType = FilterTypes.All;

        /// <summary>
        /// Holds the summary last passed to the details panel. The row-change handler compares its
        /// PrintJobID with the new selection to decide how much to rebuild.
        /// </summary>
        private PrintJobSummary m_lastSummary = null;

        private DbSearchLabels m_labelSearcher = null;

        /// <summary>
        /// Only the "this computer" link is kept, so its Enabled state can be updated after each
        /// populate or refresh.
        /// </summary>
        private NavBarItemLink m_thisComputerItem = null;

        public ReprintPlugin() :
            base()
        {
            // The searcher must exist before the controls' criteria events are bound to its
            // methods below. Binding a delegate to a method of a null instance would fail.
            m_labelSearcher = new DbSearchLabels();

            m_mainControl   = new Main( this, false );
            m_detailControl = new ReprintDetails( this );
            m_previewControl = new Preview( this );

            m_mainControl.RowChanged += new DelegateUpdate( m_mainControl_OnRowChanged );
            m_mainControl.NeedUpdate += new DelegateUpdate( Populate );
            // The grid gets its print-job criteria from the searcher. The details panel gets its
            // label and label-object criteria by id from the searcher.
            m_mainControl.QueryPrintJobCriteria += new DelegateCriteria( m_labelSearcher.GetPrintJobCriteria );

            m_detailControl.LabelRowChanged += new DelegateLabelDetails( m_detailControl_OnLabelRowChanged );
            m_detailControl.QueryLabelCriteria += new DelegateCriteriaFromLong( m_labelSearcher.GetLabelCriteria );
            m_detailControl.QueryObjectCriteria += new DelegateCriteriaFromLong( m_labelSearcher.GetLabelObjectCriteria );

            m_previewControl.LabelChanged += new Preview.DelegateLabel( m_previewControl_OnLabelChanged );

            m_labelSearcher.ApplySearch += new DelegateLabelSearch( m_labelSearcher_OnApplySearch );
            m_labelSearcher.FailedSearch += new DelegateLabelSearch( m_labelSearcher_OnFailedSearch );

            // XpoDbConnection is a process-wide instance, so this plugin hears every session
            // change. Only disconnects are acted on.
            XpoDbConnection.Instance.SessionChanged += new DelegateXpoDbConnection( Instance_OnSessionChanged );
        }

        /// <summary>
        /// Creates eight filter links that share one click handler. Populate(NavBarItem) and
        /// Localize both read each link's Tag as a FilterTypes value.
        /// </summary>
        public void InitializeGroup()
        {
            NavBarLinkEventHandler eventHandler = new NavBarLinkEventHandler( OnLinkClicked );
            CreateNavBarLinkItem(FilterTypes.All, (uint)BtStringResources.BtStringIDS.IDS_ANY_LABEL_PRINT_JOBS, eventHandler);
            CreateNavBarLinkItem(FilterTypes.Cancelled, (uint)BtStringResources.BtStringIDS.IDS_ANY_CANCELLED_LABEL_PRINT_JOBS, eventHandler);
            CreateNavBarLinkItem(FilterTypes.WithError, (uint)BtStringResources.BtStringIDS.IDS_LABELS_ENCOUNTERING_PRINTERROR, eventHandler);
            CreateNavBarLinkItem(FilterTypes.ByPrinter, (uint)BtStringResources.BtStringIDS.IDS_LABELS_FROMPRINTER, eventHandler);
            CreateNavBarLinkItem(FilterTypes.ByLabelFormat, (uint)BtStringResources.BtStringIDS.IDS_LABELS_FROMLABELFORMAT, eventHandler);
            CreateNavBarLinkItem(FilterTypes.ByComputer, (uint)BtStringResources.BtStringIDS.IDS_LABELS_FROMCOMPUTER, eventHandler);
            m_thisComputerItem = CreateNavBarLinkItem(FilterTypes.ThisComputer, (uint)BtStringResources.BtStringIDS.IDS_LABELS_FROM_THIS_COMPUTER, eventHandler);
            CreateNavBarLinkItem(FilterTypes.Custom, (uint)BtStringResources.BtStringIDS.IDS_CUSTOM_VIEW_H, eventHandler);
        }

        protected override string GetViewSelectorName( object filterType )
        {
            return ViewerPlugin.GetFilterTagString( (FilterTypes)filterType );
        }

        protected override string GetViewTitleName(object filterType)
        {
            return ViewerPlugin.GetFilterName((FilterTypes)filterType);
        }

        private void OnLinkClicked( object sender, NavBarLinkEventArgs e )
        {
            NavBarItem item = sender as NavBarItem;
            if( item == null ) { return; }

            Populate( item );
        }

        /// <summary>
        /// Invoke blocks until the UI thread has run the update, so the link state is set when this
        /// returns.
        /// </summary>
        private void SetThisComputerEnabled( bool enabled )
        {
            if (m_mainControl.InvokeRequired)
            {
                m_mainControl.Invoke(new DelegateBool(SetThisComputerEnabledInvoked), new object[] { enabled });
            }
            else
            {
                SetThisComputerEnabledInvoked(enabled);
            }
        }

        private void SetThisComputerEnabledInvoked( bool enabled )
        {
            try
            {
                // m_thisComputerItem stays null until InitializeGroup runs. Any exception here,
                // including that case, is discarded.
                m_thisComputerItem.Item.Enabled = enabled;
            }
            catch ( Exception )
            { }
        }

        private void UpdateThisComputerFilterItem()
        {
            try
            {
                // The grid decides whether the "this computer" filter can be used. Any failure
                // leaves the link as it was.
                SetThisComputerEnabled( m_mainControl.IsThisComputerAvailable() );
            }
            catch ( Exception )
            { }
        }

        //
        //  IViewerPlugin
        //
        public override bool IsDataAvailable
        {
            get
            {    
                // Availability is decided by the base class's check for PrintJobSummary data.
                return CheckForData( typeof(PrintJobSummary) );
            }
        }

        public bool LoadPlugin()
        {
            // The plugin loads only when the application runs as the reprint console.
            if( GeneralPreferences.RunAsReprintConsole )
            {
                return true;
            }
            
            return false;
        }
        
        //
        //  IPrintJobPlugin
        //
        public override string Name
        {
            get
            {
                return ViewerPlugin.GetViewerPluginName();
            }
        }
        
        public string RegistryKey
        {
            get
            {
                return "BarTender Print Job";
            }
        }
        
        public int SortPriority
        {
            get
            {
                return 0;
            }
        }
        
        /// <summary>
        /// The grid is filled first, then the preview is loaded from the navigator, then the "this
        /// computer" link is updated. Exceptions are discarded.
        /// </summary>
        public void Populate()
        {
            try
            {
                m_mainControl.Populate();                
                m_previewControl.PopulateFromNavigator();

                UpdateThisComputerFilterItem();
            }
            catch ( Exception ) 
            { }
        }

        /// <summary>
        /// The searcher refreshes before the grid and details panel, which take their criteria from
        /// it through the Query events. backgroundRefresh is passed on to both grids.
        /// </summary>
        public void Refresh( bool backgroundRefresh )
        {
            try 
            {
                m_labelSearcher.RefreshSearch();
                m_mainControl.RefreshGrid( backgroundRefresh );
                
                m_detailControl.RefreshGrids( backgroundRefresh );

                UpdateThisComputerFilterItem();
            }
            catch ( Exception ) 
            { }
        }
        
        /// <summary>
        /// The link's Tag becomes the current filter. The time-span control is hidden only for the
        /// Custom filter. The views are repopulated only if CallGetFocus returns true, so the
        /// filter can change without a reload. A Tag that is not a FilterTypes throws and is
        /// discarded.
        /// </summary>
        public void Populate( NavBarItem item )
        {
            try
            {
                CurrentFilterType = (FilterTypes)item.Tag;
                if (CurrentFilterType == FilterTypes.Custom)
                {
                    CallSetTimespanVisible(false);
                }
                else
                {
                    CallSetTimespanVisible(true);
                }
                if (CallGetFocus())
                {
                    Populate();
                }
            }
            catch { }
        }
        
        //
        //  BarTender specific
        //
        public Control MainControl
        {
            get
            {
                return m_mainControl as Control;
            }
        }

        /// <summary>
        /// Saves the details panel state, then the grid state. The preview saves nothing here.
        /// </summary>
        public void Close()
        {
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
                return ViewerPlugin.GetFilterName( m_currentFilterType );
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
                return BtStrings.IDS_LABELS_MENU;
            }
        }

        public string DetailsName
        {
            get
            {
                return BtStrings.IDS_LABELS;
            }
        }
        
        public string PreviewMenuName
        {
            get
            {
                return BtStrings.IDS_LABELIMAGE;
            }
        }
        
        /// <summary>
        /// The constructor always creates the preview, so the resource fallback applies only if the
        /// field is set to null later.
        /// </summary>
        public string PreviewName
        {
            get
            {
                if( m_previewControl == null )
                {
                    return BtStrings.IDS_LABEL_IMAGE;
                }
                return m_previewControl.PreviewName;
            }
        }

        /// <summary>
        /// Does nothing until a plugin control has been attached through MyPluginControl.
        /// </summary>
        public void PreviewMinSizeChanged()
        {
            if( MyPluginControl != null )
            {
                MyPluginControl.PreviewMinSizeChanged();
            }
        }

//
//  ILocalizable
//

        public void Localize( CultureInfo culture )
        {
            //
            //  Handle the main filter/nav menu items
            //
            try
            {
                // Resets the group caption to Name and rebuilds each link caption from its Tag.
                // Any failure stops the loop and leaves the remaining captions as they were.
                m_navBarGroup.Caption = Name;
                foreach( NavBarItemLink link in m_navBarGroup.ItemLinks )
                {
                    link.Item.Caption = ViewerPlugin.GetFilterTagString( (FilterTypes)link.Item.Tag );
                }
            }
            catch { }
        }

        /// <summary>
        /// Has no work to do for this plugin.
        /// </summary>
        public void NonResourceManagerLocalize()
        {
        }


        //
        //  Event handling
        //
        private void m_previewControl_OnLabelChanged( DataAccess.Label label )
        {
            try 
            {
                m_detailControl.SetLabel( label );
            }
            catch ( Exception )
            {}
        }

        /// <summary>
        /// Worked cases: if the last summary is job 5 and the selection is still job 5, only the
        /// details are repopulated, and the preview is left alone before returning. If the new
        /// selection is job 7, the details and preview are cleared, job 7 is stored, the details
        /// are filled, and the preview loads job 7. With no selection, the stored summary becomes
        /// null, the details are populated with null, and the preview falls back to the navigator.
        /// </summary>
        private void m_mainControl_OnRowChanged()
        {
            try
            {
                //
                //  Check to see if the row selection is changing from a summary to a detail
                //  there is no need to refresh everything.
                //
                PrintJobSummary printJob = m_mainControl.GetCurrentPrintJobSummary();
                if( m_lastSummary == null            ||
                    printJob == null                 ||
                    m_lastSummary.PrintJobID != printJob.PrintJobID 
                  )
                {
                    //
                    //  User selected a new job or didn't select anything
                    //
                    m_detailControl.Clear();

                    m_previewControl.ClearSync();
                }
                else
                {
                    //
                    //  User selected a detail view, so the summary row didn't change
                    //
                    m_detailControl.Populate( m_lastSummary );
                    return;
                }
                // This is reached only when the job changed or nothing is selected. The same-job
                // branch returns first.
                m_lastSummary = printJob;
                
                //
                //  Now populate the view, with the new job.
                //
                m_detailControl.Populate( m_lastSummary );
                
                if( printJob == null )
                {
                    m_previewControl.PopulateFromNavigator();
                }
                else
                {
                    m_previewControl.Populate( printJob.PrintJobID );
                }
            }
            catch ( Exception )
            {
            }
        }

        /// <summary>
        /// Moves the preview to the selected label by its PrintedLabelID.
        /// </summary>
        private void m_detailControl_OnLabelRowChanged( LabelDetails label )
        {
            try
            {
                m_previewControl.ChangeLabel( label.PrintedLabelID );
            }
            catch ( Exception )
            { }
        }

        /// <summary>
        /// A connect or any other session change does nothing. Only a lost connection clears the
        /// search.
        /// </summary>
        private void Instance_OnSessionChanged( XpoDbConnection sender )
        {
            try
            {
                //
                //  When we get a disconnect, we need to clear any outstanding search.
                //
                if( !sender.Connected )
                {
                    if( m_mainControl.InvokeRequired )
                    {
                        //
                        //  Invoke on the main control, b/c that is who cares about this call
                        //
                        m_mainControl.Invoke( new DelegateUpdate( HandleDisconnectInvoked ) );
                    }
                    else
                    {
                        HandleDisconnectInvoked();
                    }
                }
            }
            catch { }
        }

        private void HandleDisconnectInvoked()
        {
            try
            {
                ClearSearch();
            }
            catch { }
        }

        /// <summary>
        /// The search result is always marshalled through the grid with Invoke, which waits for the
        /// UI thread.
        /// </summary>
        private void m_labelSearcher_OnFailedSearch( DbSearchLabels searcher )
        {
            try
            {
                m_mainControl.Invoke(new DelegateUpdate(FailedSearchInvoked));
            }
            catch { }
        }

        /// <summary>
        /// Shows one of three messages chosen by the searcher's LastError, then raises this
        /// plugin's FailedSearch event for its listeners.
        /// </summary>
        private void FailedSearchInvoked()
        {
            try
            {
                //
                //  Let the user know what happened
                //
                if (m_labelSearcher.LastError == DbSearchError.NoActive)
                {
                    SeagullMessage.Show(SeagullMessage.MsgNum.IDS_SEARCH_FAILED_NO_LICENSE);
                }
                else if (m_labelSearcher.LastError == DbSearchError.CATNonExistant)
                {
                    SeagullMessage.Show(SeagullMessage.MsgNum.IDS_SEARCH_FAILED_CAT_NOT_RUNNING);
                }
                else
                {
                    SeagullMessage.Show(SeagullMessage.MsgNum.IDS_SEARCH_FAILED);
                }
                if (FailedSearch != null)
                {
                    FailedSearch(this);
                }
            }
            catch { }
        }

        /// <summary>
        /// The searcher's ApplySearch event is relayed to ApplySearch, which runs on the grid's
        /// thread.
        /// </summary>
        private void m_labelSearcher_OnApplySearch( DbSearchLabels searcher )
        {
            ApplySearch();
        }

        public event DelegateISupportSearch FailedSearch;
        public event DelegateISupportSearch SuccessfulSearch;

        /// <summary>
        /// Returns StartSearch's result, or false if it throws. Results reach the views through the
        /// searcher's ApplySearch or FailedSearch events.
        /// </summary>
        public bool Search( string criteria )
        {
            try
            {
                return m_labelSearcher.StartSearch( criteria );
            }
            catch ( Exception )
            {
                return false;
            }
        }

        public string Criteria
        {
            get
            {
                return m_labelSearcher.Criteria;
            }
        }

        private void ApplySearch()
        {
            try
            {
                if (m_mainControl.InvokeRequired)
                {
                    m_mainControl.Invoke(new DelegateUpdate(ApplySearchInvoked));
                }
                else
                {
                    ApplySearchInvoked();
                }
            }
            catch { }
        }

        /// <summary>
        /// SuccessfulSearch listeners are told first. Then the grid and details switch to search
        /// mode together, before the grid and preview reload.
        /// </summary>
        private void ApplySearchInvoked()
        {
            try
            {
                if( SuccessfulSearch != null )
                {
                    SuccessfulSearch( this );
                }
            
                m_mainControl.SearchMode = true;
                m_detailControl.SearchMode = true;

                m_mainControl.Populate();
                m_previewControl.PopulateFromNavigator();
            }
            catch { }
        }

        public void ClearSearch()
        {
            try
            {
                if (m_mainControl.InvokeRequired)
                {
                    m_mainControl.Invoke(new DelegateUpdate(ClearSearchInvoked));
                }
                else
                {
                    ClearSearchInvoked();
                }
            }
            catch { }
        }

        /// <summary>
        /// Clears the searcher's criteria before leaving search mode, so the grid reloads without
        /// them. Only the grid is repopulated here.
        /// </summary>
        public void ClearSearchInvoked()
        {
            try 
            {
                m_labelSearcher.ClearSearch();

                m_mainControl.SearchMode = false;
                m_detailControl.SearchMode = false;

                m_mainControl.Populate();
            }
            catch { }
        }

        #region IViewerPlugin Members

        /// <summary>
        /// The explicit interface members below forward straight to ViewerPluginBase.
        /// </summary>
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
            get { return base.NavGroup; }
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
            add { base.QueryConnections += value; }
            remove { base.QueryConnections -= value; }
        }

        event DelegateViewerPluginBool IViewerPlugin.GetFocus
        {
            add { base.GetFocus += value; }
            remove { base.GetFocus -= value; }
        }

        event DelegateBool IViewerPlugin.OnSetTimespanVisible
        {
            add { base.OnSetTimespanVisible += value; }
            remove { base.OnSetTimespanVisible -= value; }
        }

        #endregion
    }
}

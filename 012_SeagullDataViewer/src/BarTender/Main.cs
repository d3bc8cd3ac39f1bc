/*
 * Holds the state of a DevExpress user control that also implements ILocalizable. The state is
 * made up of index constants for two numbered choice lists, a plugin reference and several
 * delegate references, the current selection indices and flags, and a large set of grid, layout,
 * bar and editor fields. Only one method is defined here: the Dispose override, which releases the
 * components container and then hands off to the base control's disposal.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection.Emit;

using System.Runtime.Remoting;
using System.Resources;

using DevExpress.Utils;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;

using Seagull.BtSystem.Client;
using Seagull.BtSystem.DevExpressUtil;
using Seagull.BtSystem.Interfaces;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.Strings;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.Network;

namespace Seagull.DataViewer.BarTender
{
    internal partial class Main : DevExpress.XtraEditors.XtraUserControl, ILocalizable
    {
        #region Const

        /// <summary>
        /// Filter choices identified by position, numbered 0 to 4 with no gaps, with
        /// IndexFilterCustom last. m_viewIndex starts at 0, which is IndexFilterAllJobs. That
        /// matches the FilterTypes.All start value of m_lastFilter.
        /// </summary>
        const int IndexFilterAllJobs =		0;
        const int IndexFilterCancelled =	1;
        const int IndexFilterWithErrors =	2;
        const int IndexFilterSentToPrinter=	3;
        const int IndexFilterCustom=	    4;

        /// <summary>
        /// Time range choices identified by position, numbered 0 to 4 with no gaps, with
        /// IndexCustomTime last. m_timeSpanIndex starts at 0, which is IndexAllTime, so a control
        /// whose index has not been changed points at the all-time entry.
        /// </summary>
        const int IndexAllTime		    = 0;
        const int IndexToday			= 1;
        const int IndexLastWeek			= 2;
        const int IndexLastMonth		= 3;
        const int IndexCustomTime		= 4;
	
        #endregion
        #region Locals

        /// <summary>
        /// Declared without an initializer, so it holds null until something assigns it, and any
        /// call made through it needs that assignment first.
        /// </summary>
        IPrintJobPlugin     m_plugin;

        /// <summary>
        /// Both handlers start as null. Invoking a null delegate throws NullReferenceException, so
        /// a call through either one needs a handler to be assigned first.
        /// </summary>
        DelegateUpdate      m_updateHandler = null;
        DelegateLabelObject m_labelObjectHandler = null;

        #endregion
        #region Fields

        /// <summary>
        /// Starts as null like the other delegate fields. m_comboHelper on the next line has no
        /// initializer, so it is also null until assigned.
        /// </summary>
        DelegateUpdate          m_refreshHandler = null;
        ImageComboPreQuery      m_comboHelper;

        /// <summary>
        /// Both indices start at 0. For m_timeSpanIndex that is IndexAllTime, and for m_viewIndex
        /// it is IndexFilterAllJobs, so each list starts on its "all" entry.
        /// </summary>
        int                     m_timeSpanIndex = 0;
        int                     m_viewIndex = 0;
        /// <summary>
        /// Starts on FilterTypes.All, the same choice that index 0 names in the filter
        /// constants above.
        /// </summary>
        FilterTypes             m_lastFilter = FilterTypes.All;
        /// <summary>
        /// Starts as null, and the same null rule as the other delegate fields applies before it is
        /// invoked.
        /// </summary>
        DelegateCriteria        m_criteriaHandler = null;
        /// <summary>
        /// Both flags start false and are plain bool fields with no initializer logic beyond that
        /// default.
        /// </summary>
        bool                    m_loadingGrid = false;
        bool                    m_filterFocused = false;

        /// <summary>
        /// Holds null until assigned, because reference fields default to null in C#.
        /// </summary>
        SGridControl m_grid;

        /// <summary>
        /// These grid column, repository item and layout fields carry no initializers, so each
        /// stays null until assigned. Dispose never disposes any of them by name; it only calls
        /// components.Dispose.
        /// </summary>
        DevExpress.XtraGrid.Columns.GridColumn colChangeDateTime;
        DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit m_jobStatusTimeEdit;
        DevExpress.XtraGrid.Columns.GridColumn colENU;
        DevExpress.XtraGrid.Columns.GridColumn colSeverity;
        DevExpress.XtraGrid.Columns.GridColumn colText;
        SRepositoryItemMemoExEdit m_memoEditPrintMessages;
        DevExpress.XtraGrid.Columns.GridColumn colEventDateTime;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit3;
        DevExpress.XtraGrid.Columns.GridColumn colType;
        DevExpress.XtraGrid.Columns.GridColumn colResponse;
        DevExpress.XtraGrid.Columns.GridColumn colAppName;
        DevExpress.XtraGrid.Columns.GridColumn colVersion;
        DevExpress.XtraGrid.Columns.GridColumn colServerName2;
        DevExpress.XtraGrid.Columns.GridColumn colNumber;
        DevExpress.XtraGrid.Columns.GridColumn gridColumn9;
        DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit m_printJobTimeEdit;
        DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
        DevExpress.XtraGrid.Columns.GridColumn gridColumn29;
        /// <summary>
        /// The layout control and the layout groups and items after it are separate fields. Each
        /// one stays null until assigned.
        /// </summary>
        DevExpress.XtraLayout.LayoutControl m_layout;
        DevExpress.XtraEditors.ComboBoxEdit m_printer;
        SFilterControl m_filter;
        DevExpress.XtraEditors.TimeEdit m_timeTo;
        DevExpress.XtraEditors.TimeEdit m_timeFrom;
	
        private DevExpress.XtraEditors.SimpleButton m_submit;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlGroup m_filterGroup;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem m_timeSpanLayout;
        private DevExpress.XtraLayout.LayoutControlItem m_printerLayout;
	private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.LayoutControlItem m_dateFromLayout;
        private DevExpress.XtraLayout.LayoutControlItem m_dateToLayout;
        private DevExpress.XtraLayout.LayoutControlItem m_timeFromLayout;
        private DevExpress.XtraLayout.LayoutControlItem m_timeToLayout;
        private DevExpress.XtraLayout.LayoutControlItem m_filterLayout;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        DevExpress.XtraGrid.Columns.GridColumn gridColumn10;
        DevExpress.XtraGrid.Columns.GridColumn gridColumn11;
        DevExpress.XtraGrid.Columns.GridColumn TotalPages;
        DevExpress.XtraGrid.Columns.GridColumn gridColumn40;
        DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_currentStatusComboEdit;
        /// <summary>
        /// Three views are kept in separate fields: two are typed SGridView and one is typed
        /// ReprintGridView.
        /// </summary>
        SGridView gridJobStatus;
        SGridView gridPrintMessages;
        ReprintGridView printJobsView;
        DevExpress.Utils.ImageCollection m_statusIcons;
        DevExpress.Utils.ImageCollection m_severityIcons;
        DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit m_spooledUtcTimeEdit;
        DevExpress.XtraGrid.Columns.GridColumn gridColumn12;
        DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_printMessageTypeComboEdit;
        DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_printMessageSeverityComboEdit;
        DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_printMessagesResponseComboEdit;
        /// <summary>
        /// This is the container that Dispose checks and disposes. It may be null, and Dispose
        /// guards against that before calling Dispose on it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_jobStateComboEdit;
        DevExpress.XtraGrid.Columns.GridColumn gridColumn13;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit2;
        /// <summary>
        /// The bar manager, its bar and the four dock controls are held as individual fields.
        /// Dispose releases none of them directly; only components.Dispose is called there.
        /// </summary>
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarEditItem m_searchCombo;
        private Seagull.DataViewer.DevExpressUtil.SRepositoryItemSearchBox m_searchComboEdit;
        private DevExpress.XtraBars.BarButtonItem m_searchButton;
        private DevExpress.XtraBars.BarStaticItem barStaticItem1;
        private DevExpress.XtraBars.BarEditItem m_timeSpanItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox m_timeSpanEdit;
        private DevExpress.Utils.ImageCollection m_searchButtonImages;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraBars.BarStaticItem m_titleItem;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;

        /// <summary>
        /// The from and to date editors sit here, while the matching time editors m_timeFrom and
        /// m_timeTo are declared earlier. Together they give four separate endpoint fields, all
        /// null until assigned.
        /// </summary>
        SDateEdit m_dateTo;
        SDateEdit m_dateFrom;
        DevExpress.XtraEditors.ComboBoxEdit m_timeSpan;
        DevExpress.XtraEditors.ComboBoxEdit m_view;
        DevExpress.XtraGrid.Columns.GridColumn gridColumn14;
        DevExpress.XtraGrid.Columns.GridColumn gridColumn15;
        /// <summary>
        /// Each SRepositoryItemLookup field is declared next to its own GridView field, so the
        /// lookups and views come in pairs.
        /// </summary>
        private SRepositoryItemLookup m_printerNameLookup;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private SRepositoryItemLookup m_serverNameLookup;
        private DevExpress.XtraGrid.Views.Grid.GridView repositoryItemGridLookUpEdit1View;
        private SRepositoryItemLookup m_jobNameLookup;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private SRepositoryItemLookup m_childAppNameLookup;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView4;
        private SRepositoryItemLookup m_childServerNameGridLookup;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
        private SRepositoryItemLookup m_childAppVersionLookup;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView5;
        private SRepositoryItemLookup m_childCategoryLookup;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView6;
        private SRepositoryItemLookup m_childResponseLookup;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView7;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private SRepositoryItemLookup m_userLookup;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView8;
        private SRepositoryItemLookup m_formatNameLookup;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView9;
        private SRepositoryItemLookup m_formatPathLookup;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView10;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn16;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn17;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn18;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn19;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn22;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn23;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn24;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn25;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn26;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn20;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn21;
        /// <summary>
        /// Six spin-edit repository items, declared without initializers like the rest.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit6;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit3;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit4;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit5;
        private SRepositoryItemMemoExEdit m_jobStatusDescription;

        /// <summary>
        /// Three manager objects with no initializers, so they are null until assigned. The Dispose
        /// override does not dispose them directly.
        /// </summary>
        ChildGridManager m_childGridManager;
        LookupDatasourceManager m_lookupManager;
        CustomFilterManager m_filterManager;

        #endregion

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed members are released only when disposing is true, which is the path taken by
            // an explicit Dispose call. On the finalizer path, where disposing is false, other
            // managed objects may already have been finalized, so they are left alone.
            if( disposing )
            {
                // components is null when nothing was ever placed in it. The check prevents a
                // NullReferenceException on that path.
                if(components != null)
                    components.Dispose();
            }
            // base.Dispose runs on both the disposing and the finalizer paths, and it runs after
            // the container has been handled. That keeps the XtraUserControl's own cleanup last.
            // Leaving the call out would skip the base control's disposal entirely.
            base.Dispose( disposing );
        }
        #endregion
    }
    }

using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;
using Microsoft.Win32;

using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Data;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraBars;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraNavBar;

using Seagull.BtSystem;
using Seagull.BtSystem.HelperCode;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.DevExpressUtil;
using Seagull.DataViewer.DataAccess;
using Seagull.DataViewer.DevExpressUtil;

namespace Seagull.DataViewer.BarTender
{
    /// <summary>
    /// Main user control for this plug in.
    /// </summary>
    internal partial class Main : XtraUserControl, ILocalizable
    {
        /// <summary>
        /// The keys nest under the plugin's path. For example, if ViewerPlugin.RegistryPath is "P",
        /// the keys are "P\Main", "P\Main\LastCustomGrid" and "P\Main\LastGrid".
        /// </summary>
        private static readonly string RegistryPath = ViewerPlugin.RegistryPath + "\\" + "Main";
        private static readonly string RegistryPathLastCustomGrid = RegistryPath + "\\" + "LastCustomGrid";
        private static readonly string RegistryPathLastGrid = RegistryPath + "\\" + "LastGrid";

        private delegate void DelegateServerXpCollection(XPServerCollectionSource printJobsCollection,
            XPCollection printerCollection);

        /// <summary>
        /// This routine finds the associated filter string related to a filter type
        /// </summary>
        /// <param name="filter">filter type to evaluate</param>
        /// <param name="comboHelper">combo helper</param>
        /// <returns>associate filter string</returns>
        private string GetFilterString(FilterTypes filter, ImageComboPreQuery comboHelper)
        {
            // An empty string means "no condition". ByPrinter, ByComputer, All and unknown types
            // all produce it, and callers then leave out the " And " joiner.
            string filterString = "";
            switch (filter)
            {
                case FilterTypes.WithError:
                    filterString = "[ErrorOccurred] = true";
                    break;
                case FilterTypes.Cancelled:
                    // The state value is found by matching the localized IDS_CANCELLED text in the
                    // combo helper. This only matches once m_comboHelper has been populated for
                    // the current language, which is why LocalizeInvoked and OnSessionChanged
                    // repopulate it.
                    filterString = "[CurrentJobState] = " +
                        comboHelper.FindAssociatedValue(typeof(JobState), BtStrings.IDS_CANCELLED);
                    break;
                case FilterTypes.ByPrinter:
                    filterString = "";
                    break;
                case FilterTypes.ByComputer:
                    filterString = "";
                    break;
                case FilterTypes.ThisComputer:
                    // This matches the server whose lookup display text equals the local machine
                    // name.
                    filterString = "[ServerID] = " + DxHelper.FindIdByNonPersistentDisplayText(
                        m_serverNameLookup, Utils.LocalMachineName);
                    break;
                case FilterTypes.All:
                    break;
                default:
                    break;
            }
            return filterString;
        }

        /// <summary>
        /// Create filter string.  Use the filters selected and the time span selected.
        /// </summary>
        private string CreateFilterString()
        {
            // Don't need view when in custom filter mode
            if (m_view.SelectedIndex == 4)
            {
                // Index 4 of the view combo is custom filter mode. The filter control's string is
                // returned as it stands, so no time span condition is added.
                return m_filter.FilterString;
            }

            StringBuilder filterStringBuilder = new StringBuilder();
            // These indices depend on the item order loaded into m_view by LocalizeComboboxes: 0
            // all, 1 cancelled, 2 with error, 3 by printer, 4 custom. UpdatePrinterVisiblity uses
            // the same numbering.
            switch (m_view.SelectedIndex)
            {
                case 1:
                    filterStringBuilder.Append(GetFilterString(FilterTypes.Cancelled, m_comboHelper));
                    break;
                case 2:
                    filterStringBuilder.Append(GetFilterString(FilterTypes.WithError, m_comboHelper));
                    break;
                case 3:
                    // With no printer selected, index 3 adds no condition and only the time span
                    // applies.
                    if (m_printer.SelectedItem != null)
                    {
                        string printerDisplayText = m_printer.SelectedItem.ToString();
                        string printerId = DxHelper.FindIdByNonPersistentDisplayText(m_printerNameLookup, printerDisplayText);
                        // For example, a printer whose lookup id is 7 gives "[PrinterID] = 7".
                        filterStringBuilder.Append("[PrinterID] = " + printerId);
                    }
                    break;
                case 0:
                    break;
                default:
                    break;
            }

            // Time filter string cannot be left out
            string timeString = m_filterManager.TimeFilterString;
            // The joiner is added only when both parts are non-empty. For example,
            // "[ErrorOccurred] = true And <time>". With both parts empty the result is "", meaning
            // no filter.
            if (filterStringBuilder.ToString() != "" && timeString != "")
            {
                filterStringBuilder.Append(" And ");
            }
            filterStringBuilder.Append(timeString);

            return filterStringBuilder.ToString();
        }

        /// <summary>
        /// Apply a selected custom filter.
        /// </summary>
        private void ApplyCustomFilter()
        {
            try
            {
                // The update runs before the filter is rebuilt. Any exception is swallowed, so a
                // failure leaves the previous grid filter in place.
                CallUpdate();
                UpdateFilterString();
            }
            catch { }
        }

        /// <summary>
        /// Update filter using filter string.
        /// </summary>
        private void UpdateFilterString()
        {
            // Apply the filter.
            m_filter.ApplyFilter();

            // Create new filter criteria.
            string filterString = "";
            // Only Custom reads the view combo and filter control. Every other type is built from
            // the plugin's filter type and time span.
            if (m_plugin.CurrentFilterType == FilterTypes.Custom)
            {
                filterString = CreateFilterString();
            }
            else
            {
                // Use time span range and view.
                string timeString = ViewerPluginHelper.CreateFilterString(
                    m_plugin.CurrentTimeSpan, "SpooledTimeUTC");

                string viewString = GetFilterString(m_plugin.CurrentFilterType, m_comboHelper);

                if (viewString != "" && timeString != "")
                {
                    StringBuilder stringBuilder = new StringBuilder();
                    stringBuilder.Append(viewString);
                    stringBuilder.Append(" And ");
                    stringBuilder.Append(timeString);
                    filterString = stringBuilder.ToString();
                }
                else if (viewString != "" || timeString != "")
                {
                    // Exactly one part is non-empty here, so the concatenation equals that part.
                    filterString = timeString + viewString;
                }
            }

            // Add the printJobCriteria
            string printJobCriteria = CallQueryPrintJobCriteria();
            if (printJobCriteria != "")
            {
                // Parentheses keep an Or inside the print job criteria from binding to the view
                // filter. For example, "A Or B" becomes "(A Or B) And [ErrorOccurred] = true".
                printJobCriteria = "(" + printJobCriteria + ")";
            }

            string criteria = "";
            if (printJobCriteria != "" && filterString != "")
            {
                // Add both together.
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append(printJobCriteria);
                stringBuilder.Append(" And ");
                stringBuilder.Append(filterString);
                criteria = stringBuilder.ToString();
            }
            else if (printJobCriteria != "" || filterString != "")
            {
                // As above, exactly one part is non-empty, so the result is that part alone.
                criteria = filterString + printJobCriteria;
            }

            // Apply filter to grid
            DxDataHelper.ApplyCriteriaToGridView(printJobsView, criteria);
        }

        /// <summary>
        /// Main form calls this method after it has been shown and all initialization work is complete.  It will
        /// update the grid.
        /// </summary>
        internal void Populate()
        {
            // When not connected, neither the grid nor the printer combo is loaded, and this call
            // makes no retry.
            if (!XpoDbConnection.Instance.Connected)
            {
                return;
            }

            // The grid is filled first. The printer combo only queues work on a thread pool thread
            // and returns.
            PopulateGrid();
            PopulatePrinterCombo();
        }

        /// <summary>
        /// This returns null when the handle has no PrintJobSummary row (for example a group row or
        /// an invalid handle) or when anything throws. The id is passed as a criteria parameter,
        /// not spliced into the text.
        /// </summary>
        private XPServerCollectionSource CreateCollectionForRowHandle(Type type, int rowHandle)
        {
            try
            {
                // Get the PrintJobSummary at the row handle.
                PrintJobSummary printJobSummaryAtRowHandle =
                    m_grid.MainView.GetRow(rowHandle) as PrintJobSummary;
                if (printJobSummaryAtRowHandle == null)
                {
                    return null;
                }

                // Create the criteria.
                CriteriaOperator filterOperator = CriteriaOperator.Parse("[PrintJobID] = ?",
                    printJobSummaryAtRowHandle.PrintJobID);

                // Create collection using criteria for messages.
                XPServerCollectionSource printJobsCollection =
                    XpoDbConnection.Instance.CreateServerCollection(type, filterOperator);
                return printJobsCollection;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Creates a collection based on the current print job.
        /// </summary>
        /// <param name="type">The print job type.</param>
        /// <returns>A collection of the specified type based on the current print job.</returns>
        internal XPServerCollectionSource CreateCollectionForCurrentPrintJob(Type type)
        {
            try
            {
                // If MainView is not a GridView, the resulting exception is caught and null is
                // returned.
                GridView printJobsView = m_grid.MainView as GridView;
                return CreateCollectionForRowHandle(type, printJobsView.FocusedRowHandle);
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the current print job.
        /// </summary>
        /// <returns>An PrintJobSummary object.</returns>
        internal PrintJobSummary GetCurrentPrintJobSummary()
        {
            try
            {
                GridView printJobsView = m_grid.MainView as GridView;
                return printJobsView.GetRow(printJobsView.FocusedRowHandle) as PrintJobSummary;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Fill the grid with data asynchronously, or refresh it when it already has a data source.
        /// </summary>
        private void PopulateGrid()
        {
            // This flag stays true until AfterPopulateGrid or RefreshGrid clears it. While it is
            // set, OnGridFocusedRowChanged does not call CallRowChanged.
            m_loadingGrid = true;
            if (m_grid.DataSource != null)
            {
                // An existing data source is refreshed in foreground mode instead of creating a
                // new server collection.
                RefreshGrid(false);
                return;
            }

            // GetPrintJobs builds the collection, and AfterPopulateGrid applies the filter once
            // the data is in place.
            DxHelper.PopulateGridAsync(m_grid, new DelegateGatherCollection(GetPrintJobs),
                new DelegateObject(AfterPopulateGrid), null, null);
        }

        /// <summary>
        /// Public interface to refresh the grid when the auto refresh timer elapses.
        /// </summary>
        /// <param name="backgroundRefresh">True if background refresh.  This prevents the grid from losing
        /// its state (selected row, grouped columns, etc.)</param>
        public void RefreshGrid(bool backgroundRefresh)
        {
            // The flag suppresses row-change handling during the refresh. CallRowChanged then runs
            // once for the final focused row.
            m_loadingGrid = true;

            // Do not request new data source if background refresh is enabled.
            DxHelper.RefreshGrid(m_grid, backgroundRefresh, RefreshGridFilter);

            m_loadingGrid = false;
            CallRowChanged();
        }

        /// <summary>
        /// Reapply filter to grid.
        /// </summary>
        private void RefreshGridFilter()
        {
            try
            {
                DoApplyFilter(m_plugin.CurrentFilterType, m_plugin.CurrentTimeSpan);
            }
            catch { }
        }

        /// <summary>
        /// Public interface to refresh the grid when modifications are made to the underlying data.
        /// </summary>
        public void UpdateFilter()
        {
            try
            {
                // Invoke blocks the calling thread until the filter has been applied on the UI
                // thread.
                if (this.InvokeRequired)
                {
                    this.Invoke(new DelegateUpdate(UpdateFilterInvoked));
                }
                else
                {
                    UpdateFilterInvoked();
                }
            }
            catch { }
        }

        /// <summary>
        /// Update filter.
        /// </summary>
        private void UpdateFilterInvoked()
        {
            try
            {
                ApplyFilter(m_plugin.CurrentFilterType, m_plugin.CurrentTimeSpan);
            }
            catch { }
        }

        /// <summary>
        /// The callback method when PopulateGrid finishes getting the data async.  It applys the current filter.
        /// </summary>
        private void AfterPopulateGrid(object state)
        {
            try
            {
                // The filter is applied before the flag is cleared and CallRowChanged runs, so
                // row-change handling sees the filtered grid rather than the unfiltered
                // collection.
                ApplyFilter(m_plugin.CurrentFilterType, m_plugin.CurrentTimeSpan);

                m_loadingGrid = false;
                CallRowChanged();
                UpdateChildGrids();
            }
            catch
            {
            }
        }

        private void UpdateChildGrids()
        {
        }

        /// <summary>
        /// The delegate callback for XpCollection.AsyncLoadObjects to fill the grid with data.
        /// </summary>
        private XPServerCollectionSource GetPrintJobs(object state)
        {
            // The server-mode collection is unfiltered. All filtering is applied to the grid view
            // as criteria.
            return XpoDbConnection.Instance.CreateServerCollection(typeof(PrintJobSummary));
        }

        #region Printer combo operations

        /// <summary>
        /// Clear printer combo.  Ensure we are on the UI thread.
        /// </summary>
        private void ClearPrinterComboSync()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new DelegateUpdate(ClearPrinterComboInvoked));
                }
                else
                {
                    ClearPrinterComboInvoked();
                }
            }
            catch { }
        }

        /// <summary>
        /// Clear printer combo.
        /// </summary>
        private void ClearPrinterComboInvoked()
        {
            try
            {
                m_printer.Properties.Items.Clear();
            }
            catch { }
        }

        /// <summary>
        /// Set the printer combo to "Generating" and name the combo temporarily "Generating...".
        /// </summary>
        private void SetPrinterComboGenerating()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new DelegateUpdate(SetPrinterComboGeneratingInvoked));
                }
                else
                {
                    SetPrinterComboGeneratingInvoked();
                }
            }
            catch { }
        }

        /// <summary>
        /// Set the printer combo to "Generating" and name the combo temporarily "Generating...".
        /// </summary>
        private void SetPrinterComboGeneratingInvoked()
        {
            try
            {
                // This already runs on the UI thread, so the clear runs directly before the
                // placeholder is added.
                ClearPrinterComboSync();
                m_printer.Properties.Items.Add(Details.GeneratingText);
            }
            catch { }
        }

        /// <summary>
        /// Populate the printer combo.  Do all work on the async thread and set the printer combo data on the GUI 
        /// thread.
        /// </summary>
        private void PopulatePrinterCombo()
        {
            try
            {
                // Only when we are loaded we can do this.
                if (!this.Created)
                {
                    return;
                }

                // Back on async thread.
                ThreadPool.QueueUserWorkItem(new WaitCallback(PopulatePrintersComboInvoked1));
            }
            catch { }
        }

        /// <summary>
        /// Populate the printer combo in the given thread.
        /// </summary>
        private void PopulatePrintersComboInvoked1(object state)
        {
            try
            {
                // The check is repeated because the control may have been destroyed between
                // queuing the work item and running it.
                if (!this.Created)
                {
                    return;
                }

                // Set combo text to generating on the GUI thread.
                SetPrinterComboGenerating();

                // Create printer collection.
                XPCollection printerCollection = XpoDbConnection.Instance.CreateCollection(typeof(Printer));
                // Loading runs on the pool thread so the query does not block the UI. The filled
                // collection is then handed to the UI thread with BeginInvoke, which needs a
                // created handle.
                printerCollection.Load();
                // Back on GUI thread.
                this.BeginInvoke(new Delegate1XpCollection(PopulatePrintersComboInvoked2), printerCollection);
            }
            catch
            {
                // On any failure the combo is left empty, which also removes the "Generating"
                // entry.
                ClearPrinterComboSync();
            }
        }

        /// <summary>
        /// Populate the printer combo.
        /// </summary>
        private void PopulatePrintersComboInvoked2(XPCollection printerCollection)
        {
            try
            {
                // Clear printer combo.
                ClearPrinterComboSync();

                // Add printer items to combo based on current session.
                foreach (Printer printRecord in printerCollection)
                {
                    // Add name if the name does not exist in combo
                    if (!m_printer.Properties.Items.Contains(printRecord.Name))
                    {
                        // The combo shows each printer's Description. CreateFilterString maps the
                        // selected display text back to an id through m_printerNameLookup.
                        m_printer.Properties.Items.Add(printRecord.Description);
                    }
                }
            }
            catch
            {
                ClearPrinterComboSync();
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Update printer visibility.
        /// </summary>
        private void UpdatePrinterVisiblity()
        {
            // The printer combo is shown only in the by-printer view.
            if (m_view.SelectedIndex == 3)
            {
                m_printerLayout.Visibility = LayoutVisibility.Always;
            }
            else
            {
                m_printerLayout.Visibility = LayoutVisibility.Never;
            }
        }

        /// <summary>
        /// Update the filter whenever our custom filter control tells us it is necessary.
        /// </summary>
        private void OnFilterUpdateNeeded(object sender, EventArgs e)
        {
            ApplyCustomFilter();
        }

        /// <summary>
        /// View is changed and the filter type is changed. We need to either display the time control or
        /// a spacer.  Also, we need to update printer visibility.
        /// </summary>
        private void OnFilterManagerViewChanged(object sender, EventArgs e)
        {
            // Update the visibility of the controls.
            if (!m_filterManager.IsCustomFilterMode)
            {
                // The spacers are shown in every mode except custom filter mode.
                emptySpaceItem4.Visibility = LayoutVisibility.Always;
                emptySpaceItem1.Visibility = LayoutVisibility.Always;
            }
            else
            {
                emptySpaceItem4.Visibility = LayoutVisibility.Never;
                emptySpaceItem1.Visibility = LayoutVisibility.Never;
            }
            UpdatePrinterVisiblity();
        }

        /// <summary>
        /// Printer index has changed.  Apply the filter.
        /// </summary>
        private void OnPrinterSelectedIndexChanged(object sender, EventArgs e)
        {
            ApplyCustomFilter();
        }

        /// <summary>
        /// We have left the filter control.  Focus does not apply.
        /// </summary>
        private void OnFilterLeave(object sender, EventArgs e)
        {
            try
            {
                m_filterFocused = false;
            }
            catch { }
        }

        /// <summary>
        /// We have entered the filter control.  Focus applies.
        /// </summary>
        private void OnFilterEnter(object sender, EventArgs e)
        {
            try
            {
                m_filterFocused = true;
            }
            catch { }
        }

        /// <summary>
        /// Method called when the search controls indicate we need to focus the query editor.
        /// </summary>
        private void OnSearchComboEditQueryFocus(object sender, EventArgs e)
        {
            try
            {
                // Index 1 is the second link on bar1. Reordering bar1's links changes which item
                // receives focus.
                bar1.ItemLinks[1].Focus();
            }
            catch { }
        }

        /// <summary>
        /// Focused grid view changed.  This will cause the Prev/Next buttons in the embedded navigator to display
        /// different text.
        /// </summary>
        private void OnGridFocusedViewChanged(object sender, ViewFocusEventArgs e)
        {
            try
            {
                // Views are matched by Name, not by reference, because the views shown for
                // expanded detail rows are copies of the pattern views and share their names.
                if (e.View.Name == gridJobStatus.Name)
                {
                    m_grid.EmbeddedNavigator.TextStringFormat = BtStrings.IDS_STATUS_TEXT_STRING_FORMAT;
                }
                else if (e.View.Name == gridPrintMessages.Name)
                {
                    m_grid.EmbeddedNavigator.TextStringFormat = BtStrings.IDS_MESSAGE_TEXT_STRING_FORMAT;
                }
                else if (e.View.Name == printJobsView.Name)
                {
                    m_grid.EmbeddedNavigator.TextStringFormat = BtStrings.IDS_JOB_TEXT_STRING_FORMAT;
                }
            }
            catch { }
        }

        private void OnGridCustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            try
            {
                // On the fly convert size column.
                if (e.Column == gridColumn6)
                {
                    GridView gridView = sender as GridView;
                    PrintJobSummary printJob = gridView.GetRow(e.RowHandle) as PrintJobSummary;
                    if (printJob != null)
                    {
                        // The size text is wrapped rather than replaced. For example, with strings
                        // "Database" and "originally", a size "4 KB" shows as Database (originally
                        // '4 KB').
                        if (printJob.FormatBlobUsed)
                        {
                            // Store original text as well as a note to where it came from.
                            e.DisplayText = BtStrings.IDS_DATABASE + " (" + BtStrings.IDS_ORIGINALLY + " '" +
                                e.DisplayText + "')";
                        }
                    }
                }
            }
            catch { }
        }

        private int DetermineSeverityImageIndex(string resourceName, string fallbackValue)
        {
            // As much as we would like to use the resource as the value to switch on, it cannot be accessed
            // as a constant.  Thus we use the fallbackValue and hope that the new language display string
            // matches up.
            switch (fallbackValue)
            {
                // Matching uses the English fallback text. Any value not listed returns -1.
                // Verbose shares image 2 with Information.
                case "Error":
                    return 0;
                case "Warning":
                    return 1;
                case "Information":
                    return 2;
                case "Verbose":
                    return 2;
            }
            return -1;
        }

        private int DetermineJobStateImageIndex(string resourceName, string fallbackValue)
        {
            switch (fallbackValue)
            {
                // Every in-progress state shares image 0, and both Sent variants share image 3.
                // Any text not listed returns -1.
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
                    return 3;//Printed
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

        private void OnSessionChanged(XpoDbConnection sender)
        {
            try
            {
                // On disconnect the grid and lookups are cleared. On connect the grid is marked as
                // retrieving, the combo helper is filled again asynchronously, and the lookups are
                // rebound.
                if (!sender.Connected)
                {
                    DxHelper.ClearGridSync(m_grid);
                    m_lookupManager.ClearDatasources();
                }
                else
                {
                    DxHelper.SetGridRetrievingSync(m_grid, true);
                    m_comboHelper.PopulateAsync(sender.GetSession(false));
                    m_lookupManager.SetDatasources();
                }
            }
            catch { }
        }

        private void OnApplyFilterClick(object sender, EventArgs e)
        {
            ApplyCustomFilter();
        }

        /// <summary>
        /// A new row receives focus. Update child grids if required.
        /// </summary>
        private void OnGridFocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // Focus changes during loading are ignored, so child views are not updated once for
            // every row the load passes through.
            if (m_loadingGrid == false)
            {
                CallRowChanged();
            }
        }

        private void OnGridLabelsGotFocus(object sender, EventArgs e)
        {
            if (LabelRowChanged == null)
            {
                return;
            }

            GridView labelGridView = sender as GridView;
            LabelObject labelObject = labelGridView.GetRow(labelGridView.FocusedRowHandle) as LabelObject;
            LabelRowChanged(labelObject);
        }

        private void OnGridViewRegistered(object sender, ViewOperationEventArgs e)
        {
            try
            {
                // Preferences are applied to every registered view, including the copies made for
                // detail rows.
                SGridView.ApplyPreferencesToGridView(e.View as GridView);

                // Using virtual server mode for XPO, so select the correct DB connection based on the virtual server
                // collection that is generated. 
                // Select the same table for all the following columns.
                if (e.View.Name == gridPrintMessages.Name)
                {
                    GridView gridView = e.View as GridView;
                    XpoDbConnection dbXpoConnection = XpoDbConnection.Instance;

                    SRepositoryItemLookup.SetDataSource(gridView.Columns[colVersion.FieldName],
                        typeof(Seagull.DataViewer.DataAccess.Application), dbXpoConnection);
                    SRepositoryItemLookup.SetDataSource(gridView.Columns[colAppName.AbsoluteIndex],
                        typeof(Seagull.DataViewer.DataAccess.Application), dbXpoConnection);
                    SRepositoryItemLookup.SetDataSource(gridView.Columns[colServerName2.FieldName],
                        typeof(Server), dbXpoConnection);
                    SRepositoryItemLookup.SetDataSource(gridView.Columns[colResponse.FieldName],
                        typeof(MessagesResponse), dbXpoConnection);
                    SRepositoryItemLookup.SetDataSource(gridView.Columns[colType.FieldName],
                        typeof(DataAccess.MessageType), dbXpoConnection);
                }
            }
            catch { }
        }

        private void OnObjectsGridFocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            try
            {
                GridView gridView = sender as GridView;
                if (gridView == null)
                {
                    return;
                }

                LabelObject labelObject = gridView.GetRow(e.FocusedRowHandle) as LabelObject;
                if (labelObject == null)
                {
                    return;
                }

                LabelRowChanged(labelObject);
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// A new label row receives focus. Update child grids if required.
        /// </summary>
        private void OnLabelGridFocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            try
            {
                GridView gridView = sender as GridView;
                if (gridView == null)
                {
                    return;
                }

                LabelObject labelObject = gridView.GetRow(e.FocusedRowHandle) as LabelObject;
                if (labelObject == null)
                {
                    return;
                }

                if (LabelRowChanged != null)
                {
                    LabelRowChanged(labelObject);
                }
            }
            catch (Exception)
            {
                ;
            }
        }

        private void OnTimeSpanComboEditValueChanged(object sender, EventArgs e)
        {
            ViewerPluginHelper.UpdateTimeSpan(m_plugin, m_timeSpanEdit, m_timeSpanItem);
        }

        private void OnGridEditorKeyDown(object sender, KeyEventArgs e)
        {
            // F5 only calls CallUpdate. It does not rebuild the filter the way ApplyCustomFilter
            // does.
            if (e.KeyCode == Keys.F5)
            {
                CallUpdate();
            }
        }

        #endregion

        #region ILocalizable Members

        /// <summary>
        /// Localize the control.
        /// </summary>
        public void Localize(CultureInfo culture)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    // Invoke blocks until localization has finished on the UI thread.
                    DelegateCulture d = new DelegateCulture(LocalizeInvoked);
                    this.Invoke(d, new object[] { culture });
                }
                else
                {
                    LocalizeInvoked(culture);
                }
            }
            catch { }
        }

        /// <summary>
        /// Localize the control.
        /// </summary>
        private void LocalizeInvoked(CultureInfo culture)
        {
            try
            {
                // Create copies of anything that gets reset
                DateTime timeFromDate = m_timeFrom.Time;
                DateTime timeToDate = m_timeTo.Time;
                // The filter string is saved because reapplying resources and rebinding the filter
                // control can reset it.
                string filterText = m_filter.FilterString;

                // Localize control.
                NonResourceManagerLocalize();
                UiHelper.Localize(this, typeof(Main), culture, false);

                // Localize combobox.  This should be in text set in the main form.
                LocalizeComboboxes();

                // Localize layout.
                DxHelper.LocalizeLayout(m_layout, typeof(Main));

                // The combo helper is repopulated so that lookups by localized text, such as the
                // cancelled state, match the new language.
                m_comboHelper.PopulateAsync(XpoDbConnection.Instance.GetSession(false));

                // Localize grid.
                DxHelper.LocalizeGrid(m_grid, typeof(Main));
                // The indices stored by LocalizeComboboxes are applied after the combo items have
                // been reloaded.
                m_timeSpan.SelectedIndex = m_timeSpanIndex;
                m_view.SelectedIndex = m_viewIndex;

                // These things don't get localized.
                ComponentResourceManager res = UiHelper.GetResourceManager(typeof(Main));
                res.ApplyResources(m_submit.SuperTip.Items[0], "toolTipTitleItem1");
                res.ApplyResources(m_submit.SuperTip.Items[1], "toolTipItem1");
                res.ApplyResources(m_searchCombo.SuperTip.Items[0], "toolTipTitleItem2");
                res.ApplyResources(m_searchCombo.SuperTip.Items[1], "toolTipItem2");

                // Resize
                DxHelper.ResizeToContents(this.Handle, 20, m_searchCombo, m_timeSpanItem);

                // Reset ranges that got nulled in the case of UK locale.
                m_timeFrom.Time = timeFromDate;
                m_timeTo.Time = timeToDate;

                // Rebuild filter in case we got some nulled out property or something from the localization.
                m_filter.FlushMenu();
                // Setting null before m_grid makes this a real change of source, so the filter
                // control binds again to the relocalized grid. Then the saved filter string is
                // restored and applied.
                m_filter.SourceControl = null;
                m_filter.SourceControl = m_grid;
                m_filter.FilterString = filterText;
                m_filter.ApplyFilter();
            }
            catch
            { }
        }

        public void NonResourceManagerLocalize()
        {
            m_searchComboEdit.IdleText = BtStrings.IDS_OBJECTVALUESEARCH;
            // Put version in title.  Prevents string reuse from messing up title.
            UpdateTitle();

            // Override since we are only using one of the three message views at a time.
            printJobsView.EmptyMessage = BtStrings.IDS_NOPRINTJOBSVIEW;
            gridJobStatus.EmptyMessage = BtStrings.IDS_NO_DATA;
            gridPrintMessages.EmptyMessage = BtStrings.IDS_NO_DATA;
            // If we are using embedded navigator, the primary navigator pages do not get colored in.
            m_grid.EmbeddedNavigator.TextStringFormat = BtStrings.IDS_JOB_TEXT_STRING_FORMAT;
        }

        private void LocalizeComboboxes()
        {
            ComponentResourceManager res = UiHelper.GetResourceManager(typeof(Main));

            // The time span combo gets five localized items. The returned index is kept for
            // LocalizeInvoked.
            m_timeSpanIndex = DxHelper.ApplyItemsToCombobox(m_timeSpan,
                    res.GetString("m_timeSpan.Properties.Items"),
                    res.GetString("m_timeSpan.Properties.Items1"),
                    res.GetString("m_timeSpan.Properties.Items2"),
                    res.GetString("m_timeSpan.Properties.Items3"),
                    res.GetString("m_timeSpan.Properties.Items4"));

            res.ApplyResources(barStaticItem1, "barStaticItem1");
            DxHelper.ApplyItemsToCombobox(m_timeSpanEdit,
                res.GetString("m_timeSpanEdit.Items"),
                res.GetString("m_timeSpanEdit.Items1"),
                res.GetString("m_timeSpanEdit.Items2"),
                res.GetString("m_timeSpanEdit.Items3"));
            // Every localization resets the bar's time span to its first item.
            m_timeSpanItem.EditValue = m_timeSpanEdit.Items[0];

            // The five view items must keep their order, because CreateFilterString and
            // UpdatePrinterVisiblity switch on their indices.
            m_viewIndex = DxHelper.ApplyItemsToCombobox(m_view,
                    res.GetString("m_view.Properties.Items"),
                    res.GetString("m_view.Properties.Items1"),
                    res.GetString("m_view.Properties.Items2"),
                    res.GetString("m_view.Properties.Items3"),
                    res.GetString("m_view.Properties.Items4"));            
        }

        #endregion
    }
}

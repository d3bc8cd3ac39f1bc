/*
 * Extends the grid view with a reprint command in the row context menu and sends the chosen rows
 * to a ReprintJob. What it reprints depends on the object type of the grid's
 * XPServerCollectionSource: LabelObject, PrintJobSummary or PrintJob. For LabelObject grids, group
 * rows also count when grouped by page number or job label number. A page group expands, through a
 * database query, into every label on that page of that job. The menu item stores the clicked row
 * handle, and clicking it reprints either the whole selection or just that row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Popup;
using DevExpress.XtraEditors.Controls;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;

using Seagull.BtSystem.DevExpressUtil;
using Seagull.DataViewer.DataAccess;
using Seagull.DataViewer.Reprint;
using Seagull.BtSystem.BtStringResources;

using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Utils.Menu;

namespace Seagull.DataViewer.BarTender
{
    public class ReprintGridView : SGridView
    {
        /// <summary>
        /// These field names identify the grouping columns. PrintedPageNumber and PrintJobID also
        /// form the criteria text for the page query.
        /// </summary>
        protected static readonly string PrintedPageNumber = "PrintedPageNumber";
        protected static readonly string JobLabelNumber = "JobLabelNumber";
        protected static readonly string PrintJobID = "PrintJobID";

        private Type m_objectType;

        /// <summary>
        /// Cached on the first read that finds an XPServerCollectionSource. It stays null while
        /// there is none, and then every type check below fails, so no menu item is added and
        /// Reprint does nothing.
        /// </summary>
        private Type ObjectType
        {
            get
            {
                if( m_objectType == null && GridControl != null )
                {
                    XPServerCollectionSource serverSource = GridControl.DataSource as XPServerCollectionSource;
                    if( serverSource != null )
                    {
                        m_objectType = serverSource.ObjectType;
                    }
                }
                return m_objectType;
            }
        }

        /// <summary>
        /// Data rows (handle zero or more) are always reprintable. Group rows (negative handles)
        /// are reprintable only in a LabelObject grid, and only when the column grouped at that
        /// row's level is page number or job label number. Example: grouped by PrintedPageNumber at
        /// GroupIndex 0, a level-0 group row returns true.
        /// </summary>
        public bool IsRowReprintable( int rowHandle )
        {
            //
            //  The printed page and label coloumns are applicable for this case.
            //
            if( rowHandle < 0 )
            {
                if( ObjectType == typeof( LabelObject ) )
                {
                    int rowLevel = GetRowLevel( rowHandle );
                    foreach( GridColumn col in Columns )
                    {
                        if( rowLevel == col.GroupIndex )
                        {
                            if( ( col.FieldName == PrintedPageNumber ) || ( col.FieldName == JobLabelNumber ) )
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            else
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Every handle, group rows included, must yield a LabelObject through GetRow. Otherwise
        /// the exception abandons the whole reprint.
        /// </summary>
        private void ReprintLabelObject( int[] rowHandles )
        {
            //
            //  Build IDList then return.
            //
            List<int> idList = new List<int>();
            LabelObject label = null;

            foreach( int handle in rowHandles )
            {
                label = GetRow( handle ) as LabelObject;
                if( label == null )
                {
                    throw new Exception( "Error generating label ID list: unable to find all labels in database!" );
                }
                //
                //  NOTE: The expanded label information is kept as a LabelObject in this grid.
                //        The remaining function calls can all use this base object with no problem.
                //
                int[] labelIds = null;
                bool pageNumberGrid = false;

                // For a group row, the column grouped at this row's level decides whether the row
                // stands for a page. Any other grouping counts as a single label.
                if( handle < 0 )
                {
                    int rowLevel = GetRowLevel( handle );
                    foreach( GridColumn col in Columns )
                    {
                        if( rowLevel == col.GroupIndex )
                        {
                            pageNumberGrid = col.FieldName == PrintedPageNumber;
                        }
                    }
                }
                //
                //  Check if this was a label or page
                //
                if( pageNumberGrid )
                {
                    //
                    //  Need to generate the list of labels, based on the page number
                    //
                    CriteriaOperator criteria = CriteriaOperator.Parse( PrintedPageNumber + " = " + label.PrintedPageNumber.ToString() + " AND " + PrintJobID + " = " + label.PrintJobID.ToString() );
                    // For page 3 of job 42 the criteria read "PrintedPageNumber = 3 AND PrintJobID
                    // = 42" and select every Label on that page. An empty result throws.
                    XPServerCollectionSource labelSource = XpoDbConnection.Instance.CreateServerCollection( typeof( Label ), criteria );
                    IList labelList = DxDataHelper.GetList( labelSource );
                    if( labelList.Count == 0 )
                    {
                        throw new Exception( "Error building label ID list: invalid page ID" );
                    }
                    labelIds = new int[ labelList.Count ];
                    for( int i = 0; i < labelList.Count; i++ )
                    {
                        Label tempLabel = labelList[i] as Label;
                        if( tempLabel != null )
                        {
                            labelIds[i] = tempLabel.PrintedLabelID;
                        }
                    }
                }
                else
                {
                    //
                    //  Just a single label
                    //
                    labelIds = new int[] { label.PrintedLabelID };
                }
                // Keeps the first-seen order and drops repeats. For example, a label selected both
                // on its own and within its page group is reprinted once.
                foreach( int id in labelIds )
                {
                    if( !idList.Contains( id ) )
                    {
                        idList.Add( id );
                    }
                }
            }

            // Because a null row throws inside the loop, label can be null here only when
            // rowHandles is empty.
            if( label == null )
            {
                throw new Exception( "Error trying to build ID list: no label selected" );
            }

            //
            //  BuildReprintView
            //
            {
                // One job carries every collected id, paired with the last label processed.
                ReprintJob job = new ReprintJob();
                job.AddReprint( label, idList.ToArray() );
                job.Execute();
            }
        }

        /// <summary>
        /// Rows that are not PrintJobSummary are skipped. Execute still runs if no row was added.
        /// </summary>
        private void ReprintPrintSummary( int[] rowHandles )
        {
            //
            //  Just send each summary to the reprint job.
            //
            ReprintJob job = new ReprintJob();
            foreach( int handle in rowHandles )
            {
                PrintJobSummary summary = GetRow( handle ) as PrintJobSummary;
                if( summary != null )
                {
                    job.AddReprint( summary );
                }
            }
            job.Execute();
        }

        /// <summary>
        /// Same as the summary path, for PrintJob rows.
        /// </summary>
        private void ReprintPrintDetails( int[] rowHandles )
        {
            ReprintJob job = new ReprintJob();
            foreach( int handle in rowHandles )
            {
                PrintJob detail = GetRow( handle ) as PrintJob;
                if( detail != null )
                {
                    job.AddReprint( detail );
                }
            }
            job.Execute();
        }

        /// <summary>
        /// Dispatches on the grid's object type. Other types do nothing. Every exception, including
        /// the empty-selection one, is discarded, so callers get no result.
        /// </summary>
        public void Reprint( int[] rowHandles )
        {
            try
            {
                if( ObjectType == typeof( LabelObject ) )
                {
                    ReprintLabelObject( rowHandles );
                }
                else if( ObjectType == typeof( PrintJobSummary ) )
                {
                    ReprintPrintSummary( rowHandles );
                }
                else if( ObjectType == typeof( PrintJob ) )
                {
                    ReprintPrintDetails( rowHandles );
                }
            }
            catch( Exception )
            {
            }
        }

        /// <summary>
        /// Adds one reprint item, and only for the three supported object types. Group rows qualify
        /// only in a LabelObject grid grouped by page number or job label number, the same rule
        /// IsRowReprintable applies. Any other group row gets no item.
        /// </summary>
        protected override void ShowRowMenu( object sender, GridMenuEventArgs e )
        {
            try
            {
                //
                //  Check that we are interested in this menu
                //
                if( ObjectType != typeof( LabelObject ) &&
                    ObjectType != typeof( PrintJobSummary ) &&
                    ObjectType != typeof( PrintJob ) )
                {
                    return;
                }

                GridView view = sender as GridView;
                if( view == null ) { return; }

                bool isPageSummary = false;
                // Non-LabelObject grids return on any negative handle, so the summary lookup below
                // always works with a data row.
                int rowHandle = e.HitInfo.RowHandle;
                if( rowHandle < 0 )
                {
                    if( ObjectType == typeof( LabelObject ) )
                    {
                        int rowLevel = view.GetRowLevel( rowHandle );
                        foreach( GridColumn col in view.Columns )
                        {
                            if( rowLevel == col.GroupIndex )
                            {
                                if( col.FieldName == PrintedPageNumber )
                                {
                                    isPageSummary = true;
                                }
                                else if( col.FieldName != JobLabelNumber )
                                {
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                //
                //  Now add the menu item
                //
                {
                    string item = null;

                    bool reprintEnabled = true;

                    if( ObjectType == typeof( LabelObject ) )
                    {
                        // A page group gets the "this page" text. A label group or data row gets
                        // the "this label" text.
                        item = isPageSummary ? BtStrings.IDS_REPRINT_THIS_PAGE : BtStrings.IDS_REPRINT_THIS_LABEL;
                    }
                    else
                    {
                        item = BtStrings.IDS_REPRINT_CONTEXT;
                        if( ObjectType == typeof( PrintJobSummary ) )
                        {
                            PrintJobSummary printJob = GetRow( rowHandle ) as PrintJobSummary;

                            // A summary with no labels still shows the item, but disabled.
                            if( printJob.TotalLabels == 0 )
                            {
                                reprintEnabled = false;
                            }
                        }
                    }
                    DXMenuItem reprintItem = new DXMenuItem( item );

                    reprintItem.Enabled = reprintEnabled;
                    reprintItem.Image = Seagull.DataViewer.Properties.Resources.Print;
                    // The clicked handle travels in Tag to the click handler.
                    reprintItem.Tag = e.HitInfo.RowHandle;
                    reprintItem.Click += new EventHandler( reprintItem_Click );
                    e.Menu.Items.Add( reprintItem );
                }

            }
            catch( Exception )
            { }
        }

        private void reprintItem_Click( object sender, EventArgs e )
        {
            try
            {
                DXMenuItem menuItem = sender as DXMenuItem;
                // The handle comes back from the Tag set in ShowRowMenu.
                int handle = (int)menuItem.Tag;
                // A clicked row that is part of the selection reprints every selected row;
                // otherwise only the clicked row is reprinted.
                Reprint( IsRowSelected( handle ) ? GetSelectedRows() : new int[] { handle } );
            }
            catch( Exception ) { }
        }
    }
}

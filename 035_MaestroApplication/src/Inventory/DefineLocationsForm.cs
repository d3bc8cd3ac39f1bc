/*
 * Loads item definitions, locations and inventory from the print manager service, lets the user
 * rename, comment, reorder, insert and delete locations in a grid, and sends the edits back when
 * OK is pressed. On load, only rows not flagged Deleted are copied into _dataSet and then
 * accepted, so that later edits show up as changes. FillGrid mirrors each location row into a grid
 * row, keeping its GUID and display order in hidden columns. On OK, UpdateDataSet writes the grid
 * back into _dataSet, turning each rename into inventory moves through
 * PropogateLocationNameChange, and only the changed rows are stamped and uploaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Maestro.Library.Networking;

namespace Maestro.Application.Inventory
{
	/// <summary>
	/// Modal dialog whose OK button saves through the service, and whose Cancel button closes it
	/// without writing anything.
	/// </summary>
	public class DefineLocationsForm : Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.DataGridView gridLocations;
		private System.Windows.Forms.TableLayoutPanel layoutDialog;
		private System.Windows.Forms.DataGridViewTextBoxColumn columnLocation;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnComment;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.DataGridViewTextBoxColumn columnGuid;
		private System.Windows.Forms.DataGridViewTextBoxColumn columnDisplayOrder;
		private System.Windows.Forms.ContextMenuStrip locationMenu;
		private System.Windows.Forms.ToolStripMenuItem locationMenu_Insert;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem locationMenu_MoveUp;
		private System.Windows.Forms.ToolStripMenuItem locationMenu_MoveDown;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem locationMenu_Delete;
		private System.Windows.Forms.FlowLayoutPanel layoutButtons;
		private System.Windows.Forms.Button buttonHelp;

		/// <summary>
		/// Working copy of the loaded data. Its change tracking decides what buttonOK_Click
		/// uploads, and its Original row versions are what PropogateLocationNameChange reads.
		/// </summary>
		private NetworkDataSet _dataSet = new NetworkDataSet();
		/// <summary>
		/// Grid row index under the mouse when the context menu opened, or -1. The menu click
		/// handlers use it as set by locationMenu_Opening.
		/// </summary>
		private int _currentRowSelected = -1;

		//*****************************************************************

		// PUBLIC METHODS

		public DefineLocationsForm()
		{
			InitializeComponent();
		}

		//*****************************************************************

		// PRIVATE METHODS

		private void DefineLocationsForm_Load(object sender, EventArgs e)
		{
			// The hidden columns still hold each row's GUID and display order, which UpdateDataSet
			// uses to match grid rows back to data rows.
			gridLocations.Columns[GridColumnIndex.LocationGuid].Visible = false;
			gridLocations.Columns[GridColumnIndex.DisplayOrder].Visible = false;

			try
			{
				PrintManagerProxy printManager = new PrintManagerProxy(Program.ComputerName);
				System.Collections.Hashtable ht = new System.Collections.Hashtable();
				// All three kinds of data are fetched in one call. A null result leaves the grid
				// empty without showing any error.
				DataSet ds = printManager.GetNetworkDataSet(
					NetworkDataType.ItemDefinition|NetworkDataType.ItemInventory|NetworkDataType.ItemLocations, ht);

				if (ds != null)
				{
					NetworkDataSet data = new NetworkDataSet();
					// The returned DataSet is merged into a typed NetworkDataSet so that its
					// tables can be filtered as typed rows.
					data.MergeExternal(ds);

					NetworkDataSet.ItemDefinitionRow[] itemDef = 
						(NetworkDataSet.ItemDefinitionRow[]) data.ItemDefinition.Select("Deleted = 'false'");
					foreach (NetworkDataSet.ItemDefinitionRow row in itemDef)
					{
						_dataSet.ItemDefinition.ImportRow(row);
					}

					NetworkDataSet.ItemLocationRow[] locSelect = (NetworkDataSet.ItemLocationRow[]) 
						data.ItemLocation.Select("Deleted = 'false'", "DisplayOrder ASC");
					foreach (NetworkDataSet.ItemLocationRow row in locSelect)
					{
						_dataSet.ItemLocation.ImportRow(row);
					}

					NetworkDataSet.ItemInventoryRow[] invRows = (NetworkDataSet.ItemInventoryRow[])
						data.ItemInventory.Select("Deleted = 'false'");
					foreach (NetworkDataSet.ItemInventoryRow row in invRows)
					{
						_dataSet.ItemInventory.ImportRow(row);
					}

					// Marks every imported row Unchanged and records its current values as
					// Original. GetChanges on OK then returns only the edits made in this dialog.
					_dataSet.AcceptChanges();

					FillGrid();
					gridLocations.Sort(gridLocations.Columns[GridColumnIndex.DisplayOrder], ListSortDirection.Ascending);
				}
			}
			catch (Exception ex)
			{
				// After a load failure OK is disabled, so an empty or partial set cannot be saved.
				// Cancel still closes the dialog.
				MessageBox.Show(ex.Message, Properties.Resources.defineLocations, MessageBoxButtons.OK);
				buttonOK.Enabled = false;
			}
		}

		// Fill the grid based on the contents of the NetworkDataSet
		private void FillGrid()
		{
			gridLocations.Rows.Clear();
			foreach (NetworkDataSet.ItemLocationRow row in _dataSet.ItemLocation.Rows)
			{
				if (!row.Deleted)
				{
					int rowIndex = gridLocations.Rows.Add();
					gridLocations.Rows[rowIndex].Cells[GridColumnIndex.Location].Value = row.Location;
					if (!row.IsCommentsNull())
					{
						gridLocations.Rows[rowIndex].Cells[GridColumnIndex.Comments].Value = row.Comments;
					}
					gridLocations.Rows[rowIndex].Cells[GridColumnIndex.LocationGuid].Value = row.LocationGuid;
					gridLocations.Rows[rowIndex].Cells[GridColumnIndex.DisplayOrder].Value = row.DisplayOrder;
				}
			}
		}

		// Update the NetworkDataSet based on contents of grid
		private void UpdateDataSet()
		{
			List<string> locNames = new List<string>();

			foreach (DataGridViewRow row in gridLocations.Rows)
			{
				if (!row.IsNewRow)
				{
					// Rows with a GUID came from FillGrid. Rows without one were typed or inserted
					// by the user.
					if (!string.IsNullOrEmpty(row.Cells[GridColumnIndex.LocationGuid].Value as string))
					{
						string locationGuid = row.Cells[GridColumnIndex.LocationGuid].Value as string;
						NetworkDataSet.ItemLocationRow locationRow = 
							_dataSet.ItemLocation.FindByLocationGuid(locationGuid);

						string location = row.Cells[GridColumnIndex.Location].Value as string;
						string comments = row.Cells[GridColumnIndex.Comments].Value as string;
						if (comments == null)
							comments = "";

						// locNames gives each name to the first grid row that uses it. A later
						// duplicate or a blank name leaves that existing row's stored name,
						// comment and order unchanged.
						if (!string.IsNullOrEmpty(location) && !locNames.Contains(location))
						{
							// Don't process duplicate location names
							locNames.Add(location);

							// Modify an existing location row
							if (locationRow.Location != location)
							{
								string oldLocation = locationRow.Location;
								string newLocation = location;
								locationRow.Location = location;
								PropogateLocationNameChange(oldLocation, newLocation);
							}

							if (locationRow.IsCommentsNull() || locationRow.Comments != comments)
							{
								locationRow.Comments = comments;
							}

							// Display order becomes the grid position, so moves made in the menu
							// are saved. For example, a row moved to the top gets 0.
							if (locationRow.DisplayOrder != row.Index)
							{
								locationRow.DisplayOrder = row.Index;
							}
						}
					}
					else
					{
						// Create a new location row
						NetworkDataSet.ItemLocationRow locationRow = _dataSet.ItemLocation.NewItemLocationRow();
						// A new row is built here but only added to the table further down, so a
						// blank or duplicate name creates nothing.
						locationRow.LocationGuid = Guid.NewGuid().ToString("B");

						string location = row.Cells[GridColumnIndex.Location].Value as string;
						string comments = row.Cells[GridColumnIndex.Comments].Value as string;
						if (comments == null)
							comments = "";

						if (!string.IsNullOrEmpty(location) && !locNames.Contains(location))
						{
							// Don't process duplicate location names
							locNames.Add(location);

							locationRow.Location = location;
							locationRow.Comments = comments;
							locationRow.DisplayOrder = row.Index;
							locationRow.Deleted = false;
							_dataSet.ItemLocation.AddItemLocationRow(locationRow);
						}
					}
				}
			}
		}

		/// <summary>
		/// Inventory rows are keyed by item GUID and location name. A rename therefore moves the
		/// quantity the old name held when loaded to the row under the new name (added when
		/// missing) and marks the old row Deleted once it holds nothing, instead of changing the
		/// key. Working from the loaded values lets locations swap names.
		/// </summary>
		private void PropogateLocationNameChange(string oldLocation, string newLocation)
		{
			foreach (NetworkDataSet.ItemDefinitionRow itemRow in _dataSet.ItemDefinition.Rows)
			{
				// Compares against the default as loaded, so an item already given a new default
				// by an earlier rename in this pass is not matched again.
				if (itemRow["DefaultLocation", DataRowVersion.Original] as string == oldLocation)
				{
					itemRow.DefaultLocation = newLocation;
				}

				// Merge old/new location in inventory
				NetworkDataSet.ItemInventoryRow oldInvRow = 
					_dataSet.ItemInventory.FindByItemGuidLocation(itemRow.ItemGuid, oldLocation);
				// Only inventory rows present at load have an Original version. A row created by
				// an earlier rename in this pass is skipped rather than moved a second time.
				if (oldInvRow != null && oldInvRow.HasVersion(DataRowVersion.Original))
				{
					int quantity = (int)oldInvRow["Quantity", DataRowVersion.Original];
					NetworkDataSet.ItemInventoryRow newInvRow =
						_dataSet.ItemInventory.FindByItemGuidLocation(itemRow.ItemGuid, newLocation);
					if (newInvRow == null)
					{
						newInvRow = _dataSet.ItemInventory.NewItemInventoryRow();
						newInvRow.ItemGuid = oldInvRow.ItemGuid;
						newInvRow.Location = newLocation;
						newInvRow.Quantity = 0;
						_dataSet.ItemInventory.AddItemInventoryRow(newInvRow);
					}
					// Swap example: A held 5 and B held 3 at load. Renaming A to B makes B 3+5=8
					// and A 0, so A is marked Deleted. Renaming B to A then makes A 0+3=3, clears
					// its Deleted flag, and leaves B at 8-3=5.
					newInvRow.Quantity += quantity;
					newInvRow.Deleted = false;
					newInvRow.LastUpdatedTicks = DateTime.UtcNow.Ticks;

					oldInvRow.Quantity -= quantity;
					oldInvRow.Deleted = oldInvRow.Quantity == 0;
				}
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			try
			{
				// Update the NetworkDataSet before proceeding
				UpdateDataSet();

				PrintManagerProxy printManager = new PrintManagerProxy(Program.ComputerName);
				System.Collections.Hashtable ht = new System.Collections.Hashtable();
				// GetChanges returns null when nothing was edited, and then no request is sent.
				NetworkDataSet changedData = _dataSet.GetChanges() as NetworkDataSet;
				if (changedData != null)
				{
					// The service keeps the copy with the later LastUpdatedTicks, so every changed
					// row is stamped.
					foreach (DataTable table in changedData.Tables)
						foreach (DataRow row in table.Rows)
							row["LastUpdatedTicks"] = DateTime.UtcNow.Ticks;
					printManager.UpdateNetworkDataSet(changedData,
						NetworkDataType.ItemDefinition | NetworkDataType.ItemInventory | NetworkDataType.ItemLocations, ht);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Properties.Resources.defineLocations, MessageBoxButtons.OK);
				// On a failed save the result becomes Cancel, overriding the OK result the button
				// would otherwise give.
				DialogResult = DialogResult.Cancel;
			}
		}

		private void buttonHelp_Click(object sender, EventArgs e)
		{
			HelpUtility.ShowTopic("DefineLocationsForm.html");
		}

		private void locationMenu_Opening(object sender, CancelEventArgs e)
		{
			_currentRowSelected = -1;
			Point point = gridLocations.PointToClient(Control.MousePosition);
			DataGridView.HitTestInfo hit = gridLocations.HitTest(point.X, point.Y);
			if (hit != null && hit.RowIndex >= 0)
			{
				_currentRowSelected = hit.RowIndex;
			}

			// The menu is not shown over empty space or over the grid's new-entry row.
			if (_currentRowSelected == -1 || gridLocations.Rows[_currentRowSelected].IsNewRow)
			{
				e.Cancel = true;
				return;
			}

			// Make the row under the mouse the selected row
			gridLocations.ClearSelection();
			gridLocations.Rows[_currentRowSelected].Selected = true;

			locationMenu_Insert.Enabled = _currentRowSelected >= 0;
			locationMenu_MoveUp.Enabled = _currentRowSelected > 0;
			// The new-entry row is always last, so Count - 2 is the last real row. With 4
			// locations, Count is 5 and Move Down is enabled for indexes 0 to 2.
			locationMenu_MoveDown.Enabled = _currentRowSelected >= 0 && _currentRowSelected < gridLocations.Rows.Count - 2;
			locationMenu_Delete.Enabled = _currentRowSelected >= 0;
		}

		private void locationMenu_Insert_Click(object sender, EventArgs e)
		{
			// Inserts a blank row above the selected one. It has no GUID, so UpdateDataSet treats
			// it as a new location.
			gridLocations.Rows.Insert(_currentRowSelected, 1);
		}

		private void locationMenu_MoveUp_Click(object sender, EventArgs e)
		{
			DataGridViewRow row = gridLocations.Rows[_currentRowSelected];
			gridLocations.Rows.RemoveAt(_currentRowSelected);
			// Only the grid row moves here. The stored display order is recomputed from row
			// positions when OK is pressed.
			gridLocations.Rows.Insert(_currentRowSelected - 1, row);
		}

		private void locationMenu_MoveDown_Click(object sender, EventArgs e)
		{
			DataGridViewRow row = gridLocations.Rows[_currentRowSelected];
			gridLocations.Rows.RemoveAt(_currentRowSelected);
			gridLocations.Rows.Insert(_currentRowSelected + 1, row);
		}

		private void locationMenu_Delete_Click(object sender, EventArgs e)
		{
			// A row with a blank name is removed without any confirmation.
			string oldLocationName = gridLocations.Rows[_currentRowSelected].Cells[GridColumnIndex.Location].Value as string;
			if (string.IsNullOrEmpty(oldLocationName) || ConfirmDelete(oldLocationName))
			{
				string locationGuid = gridLocations.Rows[_currentRowSelected].Cells[GridColumnIndex.LocationGuid].Value as string;
				DeleteLocation(locationGuid);

				// The data row is marked first and the grid row removed afterwards, while
				// _currentRowSelected still points at the right row.
				gridLocations.Rows.RemoveAt(_currentRowSelected);
			}
		}

		private void gridLocations_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
		{
			// Confirm delete
			string oldLocationName = e.Row.Cells[GridColumnIndex.Location].Value as string;
			// Cancelling here stops the key-driven delete, so gridLocations_UserDeletedRow never
			// runs for that row.
			if (!string.IsNullOrEmpty(oldLocationName) && !ConfirmDelete(oldLocationName))
			{
				e.Cancel = true;
			}
		}

		private void gridLocations_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
		{
			string locationGuid = e.Row.Cells[GridColumnIndex.LocationGuid].Value as string;
			if (!string.IsNullOrEmpty(locationGuid))
			{
				// Rows the user added and never saved have no GUID and exist only in the grid, so
				// there is nothing to mark.
				DeleteLocation(locationGuid);
			}
		}

		private void DeleteLocation(string locationGuid)
		{
			NetworkDataSet.ItemLocationRow locRow = 
				_dataSet.ItemLocation.FindByLocationGuid(locationGuid);
			if (locRow != null)
			{
				// The row stays in the table with its Deleted column set, so GetChanges sends it
				// as a modified row.
				locRow.Deleted = true;
			}
		}

		// Confirm deletion of the location using this location
		private bool ConfirmDelete(string location)
		{
			bool result = false;
			
			// Cannot delete when only a single location remains
			if (LocationCount() == 1)
			{
				MessageBox.Show(Properties.Resources.oneLocationRequired, 
					Properties.Resources.defineLocations, 
					MessageBoxButtons.OK);
				return false;
			}
			
			// Prevent deletion of locations where items are checked in and/or on loan
			if (LocationInUse(location))
			{
				MessageBox.Show(Properties.Resources.locationInUse, 
					Properties.Resources.defineLocations, 
					MessageBoxButtons.OK);
				return false;
			}

			string message = string.Format(Properties.Resources.confirmDelete, location);
			result = MessageUtility.Confirm(message, MessageID.DeleteInventoryLocation);

			return result;
		}

		private int LocationCount()
		{
			// The bind grid NewRow always counts 
			return gridLocations.Rows.Count - 1;
		}

		private bool LocationInUse(string location)
		{
			bool result = false;
			// Reads inventory from InventoryManager.Instance, not from _dataSet. The name test is
			// an exact, case-sensitive match, and any row with a quantity above zero blocks the
			// delete.
			NetworkDataSet.ItemInventoryRow[] itemInvRows = InventoryManager.Instance.GetAllItemInventoryRows();
			foreach (NetworkDataSet.ItemInventoryRow itemInvRow in itemInvRows)
			{
				if (itemInvRow.Location.Equals(location) && itemInvRow.Quantity > 0)
				{
					result = true;
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// Disposes the designer's component container, which owns the context menu, before the
		/// base form is disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Besides creating the controls, this wires every event handler in the form, including
		/// Load, the grid delete events and the menu Opening event.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DefineLocationsForm));
			this.buttonCancel = new System.Windows.Forms.Button();
			this.gridLocations = new System.Windows.Forms.DataGridView();
			this.columnLocation = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnComment = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnGuid = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnDisplayOrder = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.locationMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.locationMenu_Insert = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.locationMenu_MoveUp = new System.Windows.Forms.ToolStripMenuItem();
			this.locationMenu_MoveDown = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.locationMenu_Delete = new System.Windows.Forms.ToolStripMenuItem();
			this.layoutDialog = new System.Windows.Forms.TableLayoutPanel();
			this.layoutButtons = new System.Windows.Forms.FlowLayoutPanel();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.gridLocations)).BeginInit();
			this.locationMenu.SuspendLayout();
			this.layoutDialog.SuspendLayout();
			this.layoutButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// gridLocations
			// 
			this.gridLocations.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.gridLocations.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.gridLocations.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
				this.columnLocation,
				this.ColumnComment,
				this.columnGuid,
				this.columnDisplayOrder});
			this.gridLocations.ContextMenuStrip = this.locationMenu;
			resources.ApplyResources(this.gridLocations, "gridLocations");
			this.gridLocations.Name = "gridLocations";
			this.gridLocations.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.gridLocations_UserDeletingRow);
			this.gridLocations.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.gridLocations_UserDeletedRow);
			// 
			// columnLocation
			// 
			this.columnLocation.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.columnLocation.FillWeight = 50F;
			resources.ApplyResources(this.columnLocation, "columnLocation");
			this.columnLocation.Name = "columnLocation";
			// 
			// ColumnComment
			// 
			this.ColumnComment.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			resources.ApplyResources(this.ColumnComment, "ColumnComment");
			this.ColumnComment.Name = "ColumnComment";
			// 
			// columnGuid
			// 
			resources.ApplyResources(this.columnGuid, "columnGuid");
			this.columnGuid.Name = "columnGuid";
			// 
			// columnDisplayOrder
			// 
			resources.ApplyResources(this.columnDisplayOrder, "columnDisplayOrder");
			this.columnDisplayOrder.Name = "columnDisplayOrder";
			// 
			// locationMenu
			// 
			this.locationMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.locationMenu_Insert,
				this.toolStripSeparator1,
				this.locationMenu_MoveUp,
				this.locationMenu_MoveDown,
				this.toolStripSeparator2,
				this.locationMenu_Delete});
			this.locationMenu.Name = "contextMenuStrip1";
			resources.ApplyResources(this.locationMenu, "locationMenu");
			this.locationMenu.Opening += new System.ComponentModel.CancelEventHandler(this.locationMenu_Opening);
			// 
			// locationMenu_Insert
			// 
			this.locationMenu_Insert.Name = "locationMenu_Insert";
			resources.ApplyResources(this.locationMenu_Insert, "locationMenu_Insert");
			this.locationMenu_Insert.Click += new System.EventHandler(this.locationMenu_Insert_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// locationMenu_MoveUp
			// 
			this.locationMenu_MoveUp.Name = "locationMenu_MoveUp";
			resources.ApplyResources(this.locationMenu_MoveUp, "locationMenu_MoveUp");
			this.locationMenu_MoveUp.Click += new System.EventHandler(this.locationMenu_MoveUp_Click);
			// 
			// locationMenu_MoveDown
			// 
			this.locationMenu_MoveDown.Name = "locationMenu_MoveDown";
			resources.ApplyResources(this.locationMenu_MoveDown, "locationMenu_MoveDown");
			this.locationMenu_MoveDown.Click += new System.EventHandler(this.locationMenu_MoveDown_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			// 
			// locationMenu_Delete
			// 
			this.locationMenu_Delete.Name = "locationMenu_Delete";
			resources.ApplyResources(this.locationMenu_Delete, "locationMenu_Delete");
			this.locationMenu_Delete.Click += new System.EventHandler(this.locationMenu_Delete_Click);
			// 
			// layoutDialog
			// 
			resources.ApplyResources(this.layoutDialog, "layoutDialog");
			this.layoutDialog.Controls.Add(this.gridLocations, 0, 0);
			this.layoutDialog.Controls.Add(this.layoutButtons, 0, 1);
			this.layoutDialog.Name = "layoutDialog";
			// 
			// layoutButtons
			// 
			resources.ApplyResources(this.layoutButtons, "layoutButtons");
			this.layoutButtons.Controls.Add(this.buttonHelp);
			this.layoutButtons.Controls.Add(this.buttonCancel);
			this.layoutButtons.Controls.Add(this.buttonOK);
			this.layoutButtons.Name = "layoutButtons";
			// 
			// buttonHelp
			// 
			resources.ApplyResources(this.buttonHelp, "buttonHelp");
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// DefineLocationsForm
			// 
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.layoutDialog);
			this.Name = "DefineLocationsForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.DefineLocationsForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.gridLocations)).EndInit();
			this.locationMenu.ResumeLayout(false);
			this.layoutDialog.ResumeLayout(false);
			this.layoutDialog.PerformLayout();
			this.layoutButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		#region Column indexes for easy exchangeability
		/// <summary>
		/// These indexes must follow the order in which InitializeComponent adds the columns:
		/// location, comment, GUID, then display order.
		/// </summary>
		static class GridColumnIndex
		{
			public static int Location = 0;
			public static int Comments = 1;
			public static int LocationGuid = 2;
			public static int DisplayOrder = 3;
		}
		#endregion
	}
}

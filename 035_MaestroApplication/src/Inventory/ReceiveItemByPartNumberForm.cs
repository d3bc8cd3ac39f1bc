/*
 * Receives stock of one item, found by part number, into an inventory location. Look Up matches
 * the typed part number against item definitions and falls back to UnknownPartNumberForm when
 * there is no single match. UpdateControls then picks a location (the item's default, else the
 * location last saved in the registry, else the first one) and shows the stock there and the
 * projected total. Receive adds the quantity to that location's inventory row or creates one,
 * saves the location to the registry, routes a received notification with the item's total
 * inventory, applies the changes and resets for the next item. The _resettingControls flag stops
 * the change handlers from recalculating while the code itself sets controls.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Microsoft.Win32;
using Maestro.Application.Inventory;
using Maestro.FileSystem;

namespace Maestro.Application.Inventory
{
	/// <summary>
	/// Represents the Receive Item By Part Number dialog box.
	/// </summary>
	public class ReceiveItemByPartNumberForm : Form
	{
		#region Member Variables

		/// <summary>
		/// Item found by the last look-up; ResetControls clears it to null, and UpdateControls and
		/// buttonReceive_Click read it without a null check.
		/// </summary>
		private NetworkDataSet.ItemDefinitionRow _itemDefinitionRow;
		/// <summary>
		/// Copied from the item row in UpdateControls and used as the key for every inventory row
		/// lookup.
		/// </summary>
		private string _itemGuid;
		/// <summary>
		/// True while ResetControls or UpdateControls set controls, so the ValueChanged, KeyUp and
		/// SelectedIndexChanged handlers skip int.Parse on quantity text that may still be empty.
		/// </summary>
		private bool _resettingControls;
		/// <summary>
		/// Location rows loaded in UpdateControls; buttonReceive_Click checks their count to choose
		/// between the combo text and the only location.
		/// </summary>
		private NetworkDataSet.ItemLocationRow[] _locationRows;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
		private System.Windows.Forms.FlowLayoutPanel layoutButtons;
		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Button buttonReceive;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelItemInfo;
		private System.Windows.Forms.Label labelPartNumber;
		private System.Windows.Forms.Label labelLocation;
		private System.Windows.Forms.TextBox textBoxPartNumber;
		private System.Windows.Forms.ComboBox comboBoxLocation;
		private System.Windows.Forms.Button buttonLookUp;
		private System.Windows.Forms.Label labelItem;
		private System.Windows.Forms.TextBox textBoxItem;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelQuantityInfo;
		private System.Windows.Forms.TextBox textBoxProjectedNewQuantity;
		private System.Windows.Forms.Label labelQuantityInStock;
		private System.Windows.Forms.Label labelProjectedNewQuantity;
		private System.Windows.Forms.NumericUpDown numericUpDownQuantityReceived;
		private System.Windows.Forms.TextBox textBoxQuantityInStock;
		private System.Windows.Forms.Label labelQuantityReceived;

		#endregion

		#region Construction

		/// <summary>
		/// Initializes a new instance of the ReceiveItemByPartNumberForm class.
		/// </summary>
		public ReceiveItemByPartNumberForm()
		{
			InitializeComponent();
		}

		#endregion

		#region Windows Forms Designer

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The quantity spinner accepts 1 through 65536 and starts at 1, and the Enter key is bound
		/// to Look Up until an item is loaded.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReceiveItemByPartNumberForm));
			this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
			this.layoutButtons = new System.Windows.Forms.FlowLayoutPanel();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.buttonReceive = new System.Windows.Forms.Button();
			this.tableLayoutPanelItemInfo = new System.Windows.Forms.TableLayoutPanel();
			this.labelPartNumber = new System.Windows.Forms.Label();
			this.labelLocation = new System.Windows.Forms.Label();
			this.textBoxPartNumber = new System.Windows.Forms.TextBox();
			this.comboBoxLocation = new System.Windows.Forms.ComboBox();
			this.buttonLookUp = new System.Windows.Forms.Button();
			this.labelItem = new System.Windows.Forms.Label();
			this.textBoxItem = new System.Windows.Forms.TextBox();
			this.tableLayoutPanelQuantityInfo = new System.Windows.Forms.TableLayoutPanel();
			this.textBoxProjectedNewQuantity = new System.Windows.Forms.TextBox();
			this.labelQuantityInStock = new System.Windows.Forms.Label();
			this.labelProjectedNewQuantity = new System.Windows.Forms.Label();
			this.numericUpDownQuantityReceived = new System.Windows.Forms.NumericUpDown();
			this.textBoxQuantityInStock = new System.Windows.Forms.TextBox();
			this.labelQuantityReceived = new System.Windows.Forms.Label();
			this.tableLayoutPanelMain.SuspendLayout();
			this.layoutButtons.SuspendLayout();
			this.tableLayoutPanelItemInfo.SuspendLayout();
			this.tableLayoutPanelQuantityInfo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownQuantityReceived)).BeginInit();
			this.SuspendLayout();
			// 
			// tableLayoutPanelMain
			// 
			resources.ApplyResources(this.tableLayoutPanelMain, "tableLayoutPanelMain");
			this.tableLayoutPanelMain.Controls.Add(this.layoutButtons, 0, 2);
			this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelItemInfo, 0, 0);
			this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelQuantityInfo, 0, 1);
			this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
			// 
			// layoutButtons
			// 
			resources.ApplyResources(this.layoutButtons, "layoutButtons");
			this.layoutButtons.Controls.Add(this.buttonHelp);
			this.layoutButtons.Controls.Add(this.buttonClose);
			this.layoutButtons.Controls.Add(this.buttonReceive);
			this.layoutButtons.Name = "layoutButtons";
			// 
			// buttonHelp
			// 
			resources.ApplyResources(this.buttonHelp, "buttonHelp");
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// buttonClose
			// 
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonClose, "buttonClose");
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.UseVisualStyleBackColor = true;
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// buttonReceive
			// 
			resources.ApplyResources(this.buttonReceive, "buttonReceive");
			this.buttonReceive.Name = "buttonReceive";
			this.buttonReceive.UseVisualStyleBackColor = true;
			this.buttonReceive.Click += new System.EventHandler(this.buttonReceive_Click);
			// 
			// tableLayoutPanelItemInfo
			// 
			resources.ApplyResources(this.tableLayoutPanelItemInfo, "tableLayoutPanelItemInfo");
			this.tableLayoutPanelItemInfo.Controls.Add(this.labelPartNumber, 0, 0);
			this.tableLayoutPanelItemInfo.Controls.Add(this.labelLocation, 0, 2);
			this.tableLayoutPanelItemInfo.Controls.Add(this.textBoxPartNumber, 1, 0);
			this.tableLayoutPanelItemInfo.Controls.Add(this.comboBoxLocation, 1, 2);
			this.tableLayoutPanelItemInfo.Controls.Add(this.buttonLookUp, 2, 0);
			this.tableLayoutPanelItemInfo.Controls.Add(this.labelItem, 0, 1);
			this.tableLayoutPanelItemInfo.Controls.Add(this.textBoxItem, 1, 1);
			this.tableLayoutPanelItemInfo.Name = "tableLayoutPanelItemInfo";
			// 
			// labelPartNumber
			// 
			resources.ApplyResources(this.labelPartNumber, "labelPartNumber");
			this.labelPartNumber.Name = "labelPartNumber";
			// 
			// labelLocation
			// 
			resources.ApplyResources(this.labelLocation, "labelLocation");
			this.labelLocation.Name = "labelLocation";
			// 
			// textBoxPartNumber
			// 
			resources.ApplyResources(this.textBoxPartNumber, "textBoxPartNumber");
			this.textBoxPartNumber.Name = "textBoxPartNumber";
			// 
			// comboBoxLocation
			// 
			this.tableLayoutPanelItemInfo.SetColumnSpan(this.comboBoxLocation, 2);
			resources.ApplyResources(this.comboBoxLocation, "comboBoxLocation");
			this.comboBoxLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxLocation.FormattingEnabled = true;
			this.comboBoxLocation.Name = "comboBoxLocation";
			this.comboBoxLocation.SelectedIndexChanged += new System.EventHandler(this.comboBoxLocation_SelectedIndexChanged);
			// 
			// buttonLookUp
			// 
			resources.ApplyResources(this.buttonLookUp, "buttonLookUp");
			this.buttonLookUp.Name = "buttonLookUp";
			this.buttonLookUp.UseVisualStyleBackColor = true;
			this.buttonLookUp.Click += new System.EventHandler(this.buttonLookUp_Click);
			// 
			// labelItem
			// 
			resources.ApplyResources(this.labelItem, "labelItem");
			this.labelItem.Name = "labelItem";
			// 
			// textBoxItem
			// 
			this.tableLayoutPanelItemInfo.SetColumnSpan(this.textBoxItem, 2);
			resources.ApplyResources(this.textBoxItem, "textBoxItem");
			this.textBoxItem.Name = "textBoxItem";
			this.textBoxItem.ReadOnly = true;
			this.textBoxItem.TabStop = false;
			// 
			// tableLayoutPanelQuantityInfo
			// 
			resources.ApplyResources(this.tableLayoutPanelQuantityInfo, "tableLayoutPanelQuantityInfo");
			this.tableLayoutPanelQuantityInfo.Controls.Add(this.textBoxProjectedNewQuantity, 1, 2);
			this.tableLayoutPanelQuantityInfo.Controls.Add(this.labelQuantityInStock, 0, 0);
			this.tableLayoutPanelQuantityInfo.Controls.Add(this.labelProjectedNewQuantity, 0, 2);
			this.tableLayoutPanelQuantityInfo.Controls.Add(this.numericUpDownQuantityReceived, 1, 1);
			this.tableLayoutPanelQuantityInfo.Controls.Add(this.textBoxQuantityInStock, 1, 0);
			this.tableLayoutPanelQuantityInfo.Controls.Add(this.labelQuantityReceived, 0, 1);
			this.tableLayoutPanelQuantityInfo.Name = "tableLayoutPanelQuantityInfo";
			// 
			// textBoxProjectedNewQuantity
			// 
			resources.ApplyResources(this.textBoxProjectedNewQuantity, "textBoxProjectedNewQuantity");
			this.textBoxProjectedNewQuantity.Name = "textBoxProjectedNewQuantity";
			this.textBoxProjectedNewQuantity.ReadOnly = true;
			this.textBoxProjectedNewQuantity.TabStop = false;
			// 
			// labelQuantityInStock
			// 
			resources.ApplyResources(this.labelQuantityInStock, "labelQuantityInStock");
			this.labelQuantityInStock.Name = "labelQuantityInStock";
			// 
			// labelProjectedNewQuantity
			// 
			resources.ApplyResources(this.labelProjectedNewQuantity, "labelProjectedNewQuantity");
			this.labelProjectedNewQuantity.Name = "labelProjectedNewQuantity";
			// 
			// numericUpDownQuantityReceived
			// 
			resources.ApplyResources(this.numericUpDownQuantityReceived, "numericUpDownQuantityReceived");
			this.numericUpDownQuantityReceived.Maximum = new decimal(new int[] {
            65536,
            0,
            0,
            0});
			this.numericUpDownQuantityReceived.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDownQuantityReceived.Name = "numericUpDownQuantityReceived";
			this.numericUpDownQuantityReceived.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDownQuantityReceived.ValueChanged += new System.EventHandler(this.numericUpDownQuantity_ValueChanged);
			this.numericUpDownQuantityReceived.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericUpDownQuantity_KeyUp);
			this.numericUpDownQuantityReceived.Enter += new System.EventHandler(this.numericUpDownQuantityReceived_Enter);
			// 
			// textBoxQuantityInStock
			// 
			resources.ApplyResources(this.textBoxQuantityInStock, "textBoxQuantityInStock");
			this.textBoxQuantityInStock.Name = "textBoxQuantityInStock";
			this.textBoxQuantityInStock.ReadOnly = true;
			this.textBoxQuantityInStock.TabStop = false;
			// 
			// labelQuantityReceived
			// 
			resources.ApplyResources(this.labelQuantityReceived, "labelQuantityReceived");
			this.labelQuantityReceived.Name = "labelQuantityReceived";
			// 
			// ReceiveItemByPartNumberForm
			// 
			this.AcceptButton = this.buttonLookUp;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonClose;
			this.Controls.Add(this.tableLayoutPanelMain);
			this.ForeColor = System.Drawing.SystemColors.ControlText;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ReceiveItemByPartNumberForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.ReceiveItemByPartNumberForm_Load);
			this.tableLayoutPanelMain.ResumeLayout(false);
			this.tableLayoutPanelMain.PerformLayout();
			this.layoutButtons.ResumeLayout(false);
			this.tableLayoutPanelItemInfo.ResumeLayout(false);
			this.tableLayoutPanelItemInfo.PerformLayout();
			this.tableLayoutPanelQuantityInfo.ResumeLayout(false);
			this.tableLayoutPanelQuantityInfo.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownQuantityReceived)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Events

		/// <summary>
		/// Starts with only the part number field and the Look Up, Close and Help buttons active.
		/// </summary>
		private void ReceiveItemByPartNumberForm_Load(object sender, EventArgs e)
		{
			ResetControls();
		}

		private void ResetControls()
		{
			ResetControls(true);
		}

		/// <summary>
		/// Look Up passes false so the typed part number survives the reset and can still be
		/// matched. The location picker is shown only when more than one location exists.
		/// </summary>
		private void ResetControls(bool resetPartNumber)
		{
			_resettingControls = true;

			if(resetPartNumber)
			{
				textBoxPartNumber.Text = "";
				textBoxPartNumber.Enabled = true;
				textBoxPartNumber.Select();
			}

			buttonClose.Enabled = true;
			buttonHelp.Enabled = true;
			buttonLookUp.Enabled = true;
			AcceptButton = buttonLookUp;

			_itemDefinitionRow = null;
			labelItem.Enabled = false;
			textBoxItem.Text = "";
			textBoxItem.Enabled = false;
			labelLocation.Enabled = false;
			comboBoxLocation.Text = "";
			comboBoxLocation.Enabled = false;
			if(InventoryManager.Instance.GetItemLocations().Length > 1)
			{
				labelLocation.Show();
				comboBoxLocation.Show();
			}
			else
			{
				labelLocation.Hide();
				comboBoxLocation.Hide();
			}
			labelQuantityInStock.Enabled = false;
			textBoxQuantityInStock.Text = "";
			textBoxQuantityInStock.Enabled = false;
			labelQuantityReceived.Enabled = false;
			// Setting Value can raise ValueChanged; the flag set above makes the handler skip
			// parsing the empty stock text.
			numericUpDownQuantityReceived.Value = 1;
			numericUpDownQuantityReceived.Enabled = false;
			labelProjectedNewQuantity.Enabled = false;
			textBoxProjectedNewQuantity.Text = "";
			textBoxProjectedNewQuantity.Enabled = false;
			buttonReceive.Enabled = false;
			_resettingControls = false;
		}

		/// <summary>
		/// Requires _itemDefinitionRow to be set. Enables the quantity controls, refills the
		/// location list and shows stock for the chosen location, with Enter now bound to Receive.
		/// </summary>
		private void UpdateControls()
		{
			_resettingControls = true;
			buttonLookUp.Enabled = true;
			labelItem.Enabled = true;
			textBoxItem.Enabled = true;
			labelLocation.Enabled = true;
			comboBoxLocation.Enabled = true;
			labelQuantityInStock.Enabled = true;
			textBoxQuantityInStock.Enabled = true;
			labelQuantityReceived.Enabled = true;
			numericUpDownQuantityReceived.Enabled = true;
			labelProjectedNewQuantity.Enabled = true;
			textBoxProjectedNewQuantity.Enabled = true;
			buttonReceive.Enabled = true;

			textBoxItem.Text = _itemDefinitionRow.Description;
			_itemGuid = _itemDefinitionRow.ItemGuid;

			comboBoxLocation.Items.Clear();
			_locationRows = InventoryManager.Instance.GetItemLocations();
			string locationToSelect = null;
			int currentQuantity = 0;
			foreach(NetworkDataSet.ItemLocationRow rowLocation in _locationRows)
			{
				comboBoxLocation.Items.Add(rowLocation.Location);
			}

			// Go with the default location first.
			if(locationToSelect == null)
			{
				if(_itemDefinitionRow.IsDefaultLocationNull())
				{
					// If there is no default location, use the MRU's last selected location.
					string mru;
					// The saved location is used only if it exactly matches the name of a current
					// location.
					using(RegistryKey key = RegistryUtility.OpenKey("UserRoot:MRU"))
					{
						mru = key == null ? null : key.GetValue("Inventory Location") as string;
					}
					if(!string.IsNullOrEmpty(mru))
					{
						foreach(NetworkDataSet.ItemLocationRow rowLocation in _locationRows)
						{
							if(mru == rowLocation.Location)
							{
								locationToSelect = mru;
								break;
							}
						}
					}

				}
				else
				{
					// The item's default location is used as stored, without checking it against
					// the list.
					locationToSelect = _itemDefinitionRow.DefaultLocation;
				}
			}


			// If there is no MRU default, select the first location in the list.
			if(!string.IsNullOrEmpty(locationToSelect))
			{
				NetworkDataSet.ItemInventoryRow rowItemInventory = InventoryManager.Instance.FindItemInventoryRow(_itemGuid, locationToSelect);
				if((rowItemInventory != null) && !rowItemInventory.Deleted)
				{
					currentQuantity = rowItemInventory.Quantity;
				}
			}
			else
			{
				// With no default and no matching saved location, the first location is used; this
				// needs at least one location row.
				locationToSelect = _locationRows[0].Location;
				NetworkDataSet.ItemInventoryRow rowItemInventory = InventoryManager.Instance.FindItemInventoryRow(_itemGuid, _locationRows[0].Location);
				if((rowItemInventory != null) && !rowItemInventory.Deleted)
				{
					currentQuantity = rowItemInventory.Quantity;
				}
			}
			// Setting Text on the drop-down list selects the matching entry. SelectedIndexChanged
			// does not recompute here because the flag is still set.
			comboBoxLocation.Text = locationToSelect;
			if(_locationRows.Length > 1)
			{
				labelLocation.Show();
				comboBoxLocation.Show();
			}
			else
			{
				labelLocation.Hide();
				comboBoxLocation.Hide();
			}

			textBoxQuantityInStock.Text = currentQuantity.ToString();
			int newQuantity = currentQuantity + (int)numericUpDownQuantityReceived.Value;
			textBoxProjectedNewQuantity.Text = newQuantity.ToString();
			numericUpDownQuantityReceived.Focus();
			AcceptButton = buttonReceive;
			_resettingControls = false;
		}

		/// <summary>
		/// Projected quantity is stock plus received. For example, 12 in stock and 3 received gives
		/// 15.
		/// </summary>
		private void numericUpDownQuantity_ValueChanged(object sender, EventArgs e)
		{
			if(!_resettingControls)
			{
				int newQuantity = int.Parse(textBoxQuantityInStock.Text) + (int)numericUpDownQuantityReceived.Value;
				textBoxProjectedNewQuantity.Text = newQuantity.ToString();
			}
		}

		/// <summary>
		/// Repeats the ValueChanged calculation after each key release in the spinner.
		/// </summary>
		private void numericUpDownQuantity_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(!_resettingControls)
			{
				int newQuantity = int.Parse(textBoxQuantityInStock.Text) + (int)numericUpDownQuantityReceived.Value;
				textBoxProjectedNewQuantity.Text = newQuantity.ToString();
			}
		}

		/// <summary>
		/// Reads the stock again for the newly selected location, treating a missing or deleted row
		/// as 0, and recomputes the projected quantity.
		/// </summary>
		private void comboBoxLocation_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(!_resettingControls)
			{
				int newQuantity = 0;
				NetworkDataSet.ItemInventoryRow itemInventoryRow = InventoryManager.Instance.FindItemInventoryRow(_itemGuid, comboBoxLocation.Text);
				if((itemInventoryRow != null) && !itemInventoryRow.Deleted)
				{
					newQuantity = itemInventoryRow.Quantity;
				}
				textBoxQuantityInStock.Text = newQuantity.ToString();
				newQuantity = newQuantity + (int)numericUpDownQuantityReceived.Value;
				textBoxProjectedNewQuantity.Text = newQuantity.ToString();
				numericUpDownQuantityReceived.Focus();
			}
		}

		/// <summary>
		/// Matching is exact string equality on PartNumber over non-deleted definitions. The first
		/// match is kept and any further match marks a duplicate. Empty text, no match or a
		/// duplicate opens UnknownPartNumberForm so the user can pick the item.
		/// </summary>
		private void buttonLookUp_Click(object sender, System.EventArgs e)
		{
			ResetControls(false);

			bool duplicatePartNumber = false;
			if(!string.IsNullOrEmpty(textBoxPartNumber.Text))
			{
				NetworkDataSet.ItemDefinitionRow[] definitionRows = InventoryManager.Instance.GetAllItemDefinitionRows();
				foreach(NetworkDataSet.ItemDefinitionRow itemDefinitionRow in definitionRows)
				{
					if(!itemDefinitionRow.Deleted && (itemDefinitionRow.PartNumber == textBoxPartNumber.Text))
					{
						if(_itemDefinitionRow == null)
						{
							_itemDefinitionRow = itemDefinitionRow;
						}
						else
						{
							duplicatePartNumber = true;
						}
					}
				}
			}

			if((_itemDefinitionRow == null) || duplicatePartNumber)
			{
				UnknownPartNumberForm form = new UnknownPartNumberForm(textBoxPartNumber.Text);
				form.DuplicatePartNumber = duplicatePartNumber;
				if(form.ShowDialog(this) == DialogResult.OK)
				{
					string itemGuid = form.ItemGuid;
					_itemDefinitionRow = InventoryManager.Instance.FindItemDefinitionRow(itemGuid);

					//Copy part number in if front was blank
					if (string.IsNullOrEmpty(textBoxPartNumber.Text)
						&& !string.IsNullOrEmpty(_itemDefinitionRow.PartNumber))
					{
						textBoxPartNumber.Text = _itemDefinitionRow.PartNumber;
					}
				}
			}

			// A row is present after a single match or a pick in the dialog. After a duplicate
			// whose dialog is cancelled, the first match is still set and gets loaded.
			if(_itemDefinitionRow != null)
			{
				UpdateControls();
			}
		}

		private void buttonReceive_Click(object sender, EventArgs e)
		{

			#region Step 1: Determine Quantity In Stock

			NetworkDataSet.ItemInventoryRow itemInventoryRow = null;
			itemInventoryRow = InventoryManager.Instance.FindItemInventoryRow(_itemGuid, comboBoxLocation.Text);

			// Saves the chosen location under the same registry value that UpdateControls reads as
			// the fallback location.
			using(RegistryKey key = RegistryUtility.CreateKey("UserRoot:MRU"))
			{
				key.SetValue("Inventory Location", comboBoxLocation.Text);
			}

			if(itemInventoryRow != null)
			{
				// A deleted row is revived with its quantity replaced, not added to. For example,
				// a deleted row holding 7 that receives 3 becomes 3.
				if(itemInventoryRow.Deleted)
				{
					itemInventoryRow.Quantity = (int)numericUpDownQuantityReceived.Value;
					itemInventoryRow.Deleted = false;
				}
				else
				{
					itemInventoryRow.Quantity += (int)numericUpDownQuantityReceived.Value;
				}

				//set the LastUpdatedTicks
				itemInventoryRow.LastUpdatedTicks = DateTime.UtcNow.Ticks;
			}
			else
			{
				itemInventoryRow = InventoryManager.Instance.NewItemInventoryRow();
				itemInventoryRow.ItemGuid = _itemGuid;
				// With a single location the picker is hidden, so that location is taken straight
				// from the row.
				itemInventoryRow.Location = _locationRows.Length > 1 ? comboBoxLocation.Text : _locationRows[0].Location;
				itemInventoryRow.Quantity = (int)numericUpDownQuantityReceived.Value;
				itemInventoryRow.Deleted = false;

				//also need to set the LastUpdatedTicks the first time this row is added
				itemInventoryRow.LastUpdatedTicks = DateTime.UtcNow.Ticks;

				InventoryManager.Instance.AddItemInventoryRow(itemInventoryRow);
			}

			#endregion	//Step 1: Determine Quantity In Stock

			#region Step 2: Calculate New Inventory

			// Get total inventory
			int totalInventory = 0;
			{
				InventoryManager manager = InventoryManager.Instance;
				NetworkDataSet network = new NetworkDataSet();
				// Sums Quantity over the rows FillInventorySet loads for this item into a new
				// dataset, not over the manager's own tables.
				EventUtility.FillInventorySet(_itemGuid, network.ItemInventory);
				foreach(NetworkDataSet.ItemInventoryRow row in network.ItemInventory.Rows)
				{
					totalInventory += row.Quantity;
				}

				// Send notification
				NetworkDataSet.ItemDefinitionRow itemDef = manager.ResourceTable.FindByItemGuid(_itemGuid);
				// The notification carries the definition, the item's total, the location, the
				// amount received and that row's new quantity.
				EventParameters parameters = EventUtility.GetEventParametersForItemReceived(itemDef, totalInventory, 
					itemInventoryRow.Location, (int)numericUpDownQuantityReceived.Value, itemInventoryRow.Quantity);
				EventUtility.RouteEvent(NotifyEvent.InventoryItemReceived, parameters.GetXml());
			}

			#endregion // Step 2: Calculate New Inventory
			
			#region Step 3: Update Inventory

			// A definition with no part number takes the number typed for this receipt.
			if(string.IsNullOrEmpty(_itemDefinitionRow.PartNumber))
			{
				_itemDefinitionRow.PartNumber = textBoxPartNumber.Text;
			}
			// Changes are applied before the full reset, which also clears the part number field
			// for the next receipt.
			InventoryManager.Instance.ApplyInventoryChanges();
			ResetControls();

			#endregion	//Step 3: Update Inventory
		}

		private void buttonClose_Click(object sender, EventArgs e)
		{
			// Returns OK even though the designer gives this button a Cancel result.
			DialogResult = DialogResult.OK;
			Close();
		}

		private void buttonHelp_Click(object sender, EventArgs e)
		{
			HelpUtility.ShowTopic("ReceiveItemByPartNumberForm.html");
		}

		private void numericUpDownQuantityReceived_Enter(object sender, EventArgs e)
		{
			// Selects the whole value so typing replaces it instead of appending to it.
			numericUpDownQuantityReceived.Select(0, numericUpDownQuantityReceived.Text.Length);
		}

		#endregion

	}
}

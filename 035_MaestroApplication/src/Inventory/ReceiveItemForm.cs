/*
 * A dialog for receiving stock: it adds a received quantity of one item to that item's inventory
 * row at one location in a NetworkDataSet. The caller sets ItemGuid, ItemLocation (optional) and
 * Inventory before showing the form. On load, the form looks up the item through InventoryManager,
 * picks a location, and shows the current stock and the projected total. The quantity and location
 * handlers recompute those figures whenever the input changes. OK either increments the matching
 * row or adds a new one, and remembers the chosen location in the registry.
 */
using System;
using System.Windows.Forms;

using Microsoft.Win32;

namespace Maestro.Application.Inventory {
	public class ReceiveItemForm : System.Windows.Forms.Form {
		private string _itemGuid;
		/// <summary>
		/// Starts as the caller's ItemLocation; the load handler may replace it with a chosen
		/// default.
		/// </summary>
		private string _location;
		/// <summary>
		/// Filled on load; its length decides whether the location combo box is used, both on load
		/// and on OK.
		/// </summary>
		private NetworkDataSet.ItemLocationRow[] _locationRows;
		/// <summary>
		/// Read on load and written on OK, so it must be set before the form is shown.
		/// </summary>
		private NetworkDataSet _inventorySet;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label labelLocation;
		private System.Windows.Forms.Label labelQuantityReceived;
		private System.Windows.Forms.ComboBox comboBoxLocation;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.NumericUpDown numericUpDownQuantityReceived;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.TextBox textBoxItem;
		private System.Windows.Forms.Label labelItem;
		private System.Windows.Forms.Label labelQuantityInStock;
		private System.Windows.Forms.TextBox textBoxQuantityInStock;
		private System.Windows.Forms.Label labelProjectedNewQuantity;
		private System.Windows.Forms.TextBox textBoxProjectedNewQuantity;
		private System.Windows.Forms.FlowLayoutPanel layoutButtons;
		private System.Windows.Forms.Button buttonHelp;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if (disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReceiveItemForm));
			this.labelLocation = new System.Windows.Forms.Label();
			this.labelQuantityReceived = new System.Windows.Forms.Label();
			this.comboBoxLocation = new System.Windows.Forms.ComboBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.numericUpDownQuantityReceived = new System.Windows.Forms.NumericUpDown();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.textBoxProjectedNewQuantity = new System.Windows.Forms.TextBox();
			this.textBoxItem = new System.Windows.Forms.TextBox();
			this.labelItem = new System.Windows.Forms.Label();
			this.labelQuantityInStock = new System.Windows.Forms.Label();
			this.textBoxQuantityInStock = new System.Windows.Forms.TextBox();
			this.labelProjectedNewQuantity = new System.Windows.Forms.Label();
			this.layoutButtons = new System.Windows.Forms.FlowLayoutPanel();
			this.buttonHelp = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownQuantityReceived)).BeginInit();
			this.tableLayoutPanel1.SuspendLayout();
			this.layoutButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelLocation
			// 
			resources.ApplyResources(this.labelLocation, "labelLocation");
			this.labelLocation.Name = "labelLocation";
			// 
			// labelQuantityReceived
			// 
			resources.ApplyResources(this.labelQuantityReceived, "labelQuantityReceived");
			this.labelQuantityReceived.Name = "labelQuantityReceived";
			// 
			// comboBoxLocation
			// 
			resources.ApplyResources(this.comboBoxLocation, "comboBoxLocation");
			this.comboBoxLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxLocation.FormattingEnabled = true;
			this.comboBoxLocation.Name = "comboBoxLocation";
			this.comboBoxLocation.SelectedIndexChanged += new System.EventHandler(this.comboBoxLocation_SelectedIndexChanged);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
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
			this.numericUpDownQuantityReceived.Enter += new System.EventHandler(this.numericUpDownQuantityReceived_Enter);
			this.numericUpDownQuantityReceived.ValueChanged += new System.EventHandler(this.numericUpDownQuantity_ValueChanged);
			this.numericUpDownQuantityReceived.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericUpDownQuantity_KeyUp);
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.textBoxProjectedNewQuantity, 1, 4);
			this.tableLayoutPanel1.Controls.Add(this.textBoxItem, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.labelLocation, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.numericUpDownQuantityReceived, 1, 3);
			this.tableLayoutPanel1.Controls.Add(this.labelQuantityReceived, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.comboBoxLocation, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.labelItem, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.labelQuantityInStock, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.textBoxQuantityInStock, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.labelProjectedNewQuantity, 0, 4);
			this.tableLayoutPanel1.Controls.Add(this.layoutButtons, 0, 5);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// textBoxProjectedNewQuantity
			// 
			resources.ApplyResources(this.textBoxProjectedNewQuantity, "textBoxProjectedNewQuantity");
			this.textBoxProjectedNewQuantity.Name = "textBoxProjectedNewQuantity";
			this.textBoxProjectedNewQuantity.ReadOnly = true;
			this.textBoxProjectedNewQuantity.TabStop = false;
			// 
			// textBoxItem
			// 
			resources.ApplyResources(this.textBoxItem, "textBoxItem");
			this.textBoxItem.Name = "textBoxItem";
			this.textBoxItem.ReadOnly = true;
			this.textBoxItem.TabStop = false;
			// 
			// labelItem
			// 
			resources.ApplyResources(this.labelItem, "labelItem");
			this.labelItem.Name = "labelItem";
			// 
			// labelQuantityInStock
			// 
			resources.ApplyResources(this.labelQuantityInStock, "labelQuantityInStock");
			this.labelQuantityInStock.Name = "labelQuantityInStock";
			// 
			// textBoxQuantityInStock
			// 
			resources.ApplyResources(this.textBoxQuantityInStock, "textBoxQuantityInStock");
			this.textBoxQuantityInStock.Name = "textBoxQuantityInStock";
			this.textBoxQuantityInStock.ReadOnly = true;
			this.textBoxQuantityInStock.TabStop = false;
			// 
			// labelProjectedNewQuantity
			// 
			resources.ApplyResources(this.labelProjectedNewQuantity, "labelProjectedNewQuantity");
			this.labelProjectedNewQuantity.Name = "labelProjectedNewQuantity";
			// 
			// layoutButtons
			// 
			resources.ApplyResources(this.layoutButtons, "layoutButtons");
			this.tableLayoutPanel1.SetColumnSpan(this.layoutButtons, 2);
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
			// ReceiveItemForm
			// 
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.tableLayoutPanel1);
			this.ForeColor = System.Drawing.SystemColors.ControlText;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ReceiveItemForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.ReceiveItemForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownQuantityReceived)).EndInit();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.layoutButtons.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		/// <summary>
		/// These properties are set-only and are read on load, so they must be assigned before the
		/// form is shown.
		/// </summary>
		public string ItemGuid {
			set { _itemGuid = value; }
		}

		public string ItemLocation {
			set { _location = value; }
		}

		public NetworkDataSet Inventory {
			set { _inventorySet = value; }
		}

		public ReceiveItemForm() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		private void ReceiveItemForm_Load( object sender, EventArgs e ) {
			NetworkDataSet.ItemDefinitionRow itemDefinitionRow = Application.InventoryManager.Instance.FindItemDefinitionRow( _itemGuid );
			// With no item definition, OK is disabled and the rest of loading is skipped, so
			// _locationRows stays unset.
			if ( itemDefinitionRow == null ) {
				buttonOK.Enabled = false;
				return;
			}
			textBoxItem.Text = itemDefinitionRow.Description;

			comboBoxLocation.Items.Clear();
			_locationRows = Application.InventoryManager.Instance.GetItemLocations();

			int quantityInStock = 0;
			// The location picker appears only when there are more than one location; otherwise
			// the single row at index 0 is used silently.
			if ( _locationRows.Length > 1 ) {
				labelLocation.Show();
				comboBoxLocation.Show();

				foreach ( NetworkDataSet.ItemLocationRow locationRow in _locationRows ) {
					comboBoxLocation.Items.Add( locationRow.Location );
				}

				// The location is chosen in this order: the caller's ItemLocation, the item's
				// DefaultLocation, the registry's last-used value, then the first location.
				if ( _location == null ) {
					// No specified default, so try the user preference
					if ( itemDefinitionRow.IsDefaultLocationNull() ) {
						// Assume the user saved their previously selected location to the registry
						// Apparently the user preference wasn't there, so lets look at the last used value
						// from the registry
						string lastUsedLocationName = null;
						using ( RegistryKey key = RegistryUtility.OpenKey( "UserRoot:MRU" ) ) {
							if ( key != null ) {
								lastUsedLocationName = key.GetValue( "Inventory Location" ) as string;
							}
						}

						// The remembered name is used only if it still matches a current location;
						// a stale name falls through to the first location.
						if ( !string.IsNullOrEmpty( lastUsedLocationName ) ) {
							foreach ( NetworkDataSet.ItemLocationRow locationRow in _locationRows ) {
								if ( lastUsedLocationName == locationRow.Location ) {
									_location = lastUsedLocationName;
									break;
								}
							}
						}
					} else {
						_location = itemDefinitionRow.DefaultLocation;
					}
				}
				if ( !string.IsNullOrEmpty( _location ) ) {
					// Get Quantity in stock
					NetworkDataSet.ItemInventoryRow inventoryRow = _inventorySet.ItemInventory.FindByItemGuidLocation( _itemGuid, _location );
					if ( inventoryRow != null ) {
						quantityInStock = inventoryRow.Quantity;
					}
				} else {
					// Default to the first location in the list if no other default was possible
					_location = _locationRows[ 0 ].Location;
					NetworkDataSet.ItemInventoryRow inventoryRow = _inventorySet.ItemInventory.FindByItemGuidLocation( _itemGuid, _locationRows[ 0 ].Location );
					if ( inventoryRow != null ) {
						quantityInStock = inventoryRow.Quantity;
					}
				}
				// On a DropDownList, setting Text selects the matching entry, which can raise
				// SelectedIndexChanged and refresh the stock figures.
				comboBoxLocation.Text = _location;
			} else {
				labelLocation.Hide();
				comboBoxLocation.Hide();

				NetworkDataSet.ItemInventoryRow inventoryRow = _inventorySet.ItemInventory.FindByItemGuidLocation( _itemGuid, _locationRows[ 0 ].Location );
				if ( inventoryRow != null ) {
					quantityInStock = inventoryRow.Quantity;
				}
			}
			textBoxQuantityInStock.Text = quantityInStock.ToString();
			// For example, a stock of 12 plus the default received quantity of 1 shows 13.
			int newQuantity = quantityInStock + (int)numericUpDownQuantityReceived.Value;
			textBoxProjectedNewQuantity.Text = newQuantity.ToString();

			// Focusing and then selecting all the text lets typing replace the default value
			// instead of appending to it.
			numericUpDownQuantityReceived.Select();
			numericUpDownQuantityReceived.Select( 0, numericUpDownQuantityReceived.Text.Length );
		}

		private void buttonOK_Click( object sender, EventArgs e ) {
			NetworkDataSet.ItemInventoryRow inventoryRow = null;
			if ( _locationRows.Length > 1 ) {
				if ( string.IsNullOrEmpty( comboBoxLocation.Text ) ) {
					MessageBox.Show( Properties.Resources.locationNotSelected, Text, MessageBoxButtons.OK );
					// Resetting DialogResult keeps the dialog open even though buttonOK is set to
					// return OK.
					DialogResult = DialogResult.None;
					return;
				}
				inventoryRow = _inventorySet.ItemInventory.FindByItemGuidLocation( _itemGuid, comboBoxLocation.Text );

				// Saved so that a later load with no explicit or item default can preselect this
				// location.
				using ( RegistryKey key = RegistryUtility.CreateKey( "UserRoot:MRU" ) ) {
					key.SetValue( "Inventory Location", comboBoxLocation.Text );
				}
			} else {
				// With a single location, the lookup is skipped when the inventory table has no
				// rows, which leads to the new-row branch.
				if ( _inventorySet.ItemInventory.Rows.Count > 0 ) {
					inventoryRow = _inventorySet.ItemInventory.FindByItemGuidLocation( _itemGuid, _locationRows[ 0 ].Location );
				}
			}

			// An existing row is incremented, so 12 in stock plus 5 received becomes 17; otherwise
			// a new row starts at the received quantity.
			if ( inventoryRow != null ) {
				inventoryRow.Quantity += (int)numericUpDownQuantityReceived.Value;
				inventoryRow.LastUpdatedTicks = DateTime.UtcNow.Ticks;
			} else {
				inventoryRow = _inventorySet.ItemInventory.NewItemInventoryRow();
				inventoryRow.ItemGuid = _itemGuid;
				// This uses the same location rule as the lookup above, so the new row matches the
				// key that was searched for.
				inventoryRow.Location = ( _locationRows.Length > 1 ) ? comboBoxLocation.Text : _locationRows[ 0 ].Location;
				inventoryRow.Quantity = (int)numericUpDownQuantityReceived.Value;
				inventoryRow.Deleted = false;
				inventoryRow.LastUpdatedTicks = DateTime.UtcNow.Ticks;
				_inventorySet.ItemInventory.AddItemInventoryRow( inventoryRow );
			}
		}

		private void buttonHelp_Click( object sender, EventArgs e ) {
			HelpUtility.ShowTopic( "ReceiveItemForm.html" );
		}

		private void numericUpDownQuantity_ValueChanged( object sender, EventArgs e ) {
			// The stock is parsed back from the text box that the load or location handler filled,
			// so it always reflects the currently shown location.
			int newQuantity = int.Parse( textBoxQuantityInStock.Text ) + (int)numericUpDownQuantityReceived.Value;
			textBoxProjectedNewQuantity.Text = newQuantity.ToString();
		}

		/// <summary>
		/// This recomputes the same sum as the ValueChanged handler.
		/// </summary>
		private void numericUpDownQuantity_KeyUp( object sender, KeyEventArgs e ) {
			int newQuantity = int.Parse( textBoxQuantityInStock.Text ) + (int)numericUpDownQuantityReceived.Value;
			textBoxProjectedNewQuantity.Text = newQuantity.ToString();
		}

		private void comboBoxLocation_SelectedIndexChanged( object sender, EventArgs e ) {
			// A location with no inventory row counts as zero stock.
			int quantityInStock = 0;

			// Get Quantity in stock
			NetworkDataSet.ItemInventoryRow inventoryRow = _inventorySet.ItemInventory.FindByItemGuidLocation( _itemGuid, comboBoxLocation.Text );
			if ( inventoryRow != null ) {
				quantityInStock = inventoryRow.Quantity;
			}
			textBoxQuantityInStock.Text = quantityInStock.ToString();
			int newQuantity = quantityInStock + (int)numericUpDownQuantityReceived.Value;
			textBoxProjectedNewQuantity.Text = newQuantity.ToString();

			// Focus returns to the quantity field, where the Enter handler selects its text.
			numericUpDownQuantityReceived.Focus();
		}

		private void numericUpDownQuantityReceived_Enter( object sender, EventArgs e ) {
			numericUpDownQuantityReceived.Select( 0, numericUpDownQuantityReceived.Text.Length );
		}
	}
}

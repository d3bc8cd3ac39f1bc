using System;
using System.Data;
using System.Windows.Forms;
using Maestro.Application.Properties;

namespace Maestro.Application.Inventory
{
	public partial class UseItemForm : Form
	{
		/// <summary>
		/// Callers set these before showing the dialog; Load reads all three.
		/// </summary>
		public string ItemGuid
		{
			set { this._itemGuid = value; }
		}
		public string ItemLocation
		{
			set { this._location = value; }
		}
		public NetworkDataSet Inventory
		{
			set { this._inventorySet = value; }
		}

		public UseItemForm()
		{
			//
			// Required for Form Designer support
			//
			this.InitializeComponent();
		}

		/// <summary>
		/// Load sets Text and Maximum, which raise the change handlers. _inLoadOperation stops them
		/// from parsing the stock box before it is filled, so the projection is worked out once at
		/// the end.
		/// </summary>
		private void UseItemForm_Load (object sender, EventArgs e)
		{
			// Disable event handling.
			_inLoadOperation = true;

			// Initialize the item name.
			NetworkDataSet.ItemDefinitionRow item = InventoryManager.Instance.FindItemDefinitionRow (this._itemGuid);
			if (item == null)
			{
				// Clear the flag before leaving, or every later change handler would stay switched
				// off.
				_inLoadOperation = false;
				return;
			}
			this.textBoxItem.Text = item.Description;

			// Fill in the location combo box.
			int quantityInStock = 0;
			this.comboBoxLocation.Items.Clear ();
			foreach (NetworkDataSet.ItemInventoryRow itemInventory in this._inventorySet.ItemInventory.Rows)
			{
				// Only stocked locations are listed, but the count below includes empty rows.
				if (itemInventory.Quantity > 0)
				{
					this.comboBoxLocation.Items.Add (itemInventory.Location);
				}
			}

			// Show the location combo box if there is more than one location.
			if (this._inventorySet.ItemInventory.Rows.Count > 1)
			{
				this.labelLocation.Show ();
				this.comboBoxLocation.Show ();
				// If the location is not known, select the default location.
				if (this._location == null)
				{
					// A single stocked location is chosen without asking.
					if (this.comboBoxLocation.Items.Count == 1)
					{
						this._location = (string)this.comboBoxLocation.Items[0];
					}
					else if (item.IsDefaultLocationNull ())
					{
						string mru_location = null;
						using (Microsoft.Win32.RegistryKey key = RegistryUtility.OpenKey ("UserRoot:MRU"))
						{
							if (key != null)
							{
								mru_location = key.GetValue ("Inventory Location") as string;
							}
						}
						// The remembered location is used only if the server still knows it, and
						// below only if it has stock here.
						if (!string.IsNullOrEmpty (mru_location))
						{
							NetworkDataSet.ItemLocationRow[] serverItemLocationTable = InventoryManager.Instance.GetItemLocations ();
							foreach (NetworkDataSet.ItemLocationRow serverItemLocation in serverItemLocationTable)
							{
								if (mru_location == serverItemLocation.Location)
								{
									this._location = mru_location;
									break;
								}
							}
						}
					}
					else
					{
						this._location = item.DefaultLocation;
					}
				}
				// If the location is known, select it.
				if (!String.IsNullOrEmpty (this._location))
				{
					NetworkDataSet.ItemInventoryRow itemInventory = this._inventorySet.ItemInventory.FindByItemGuidLocation (this._itemGuid, this._location);
					if (itemInventory != null && itemInventory.Quantity > 0)
					{
						quantityInStock = itemInventory.Quantity;
					}
					else
					{
						// A location with no stock here is cleared, so OK asks the user to pick
						// one.
						this._location = "";
					}
				}
				this.comboBoxLocation.Text = this._location;
			}
			// Otherwise, hide the location controls and use the single location.
			else if (this._inventorySet.ItemInventory.Rows.Count == 1)
			{
				this.labelLocation.Hide ();
				this.comboBoxLocation.Hide ();
				quantityInStock = (this._inventorySet.ItemInventory.Rows[0] as NetworkDataSet.ItemInventoryRow).Quantity;
				this.comboBoxLocation.Text = (this._inventorySet.ItemInventory.Rows[0] as NetworkDataSet.ItemInventoryRow).Location;
			}

			// Fill in the quantity text boxes.
			this.textBoxQuantityInStock.Text = quantityInStock.ToString ();
			// With no stock, a Maximum of 0 pulls Minimum and Value down to 0, and the
			// ValueChanged handler then disables OK.
			this.numericUpDownQuantityUsed.Maximum = quantityInStock;
			// For example, 10 in stock with the default 1 used shows 9.
			int projectedNewQuantity = quantityInStock - (int)this.numericUpDownQuantityUsed.Value;
			this.textBoxProjectedNewQuantity.Text = projectedNewQuantity.ToString ();
			numericUpDownQuantityUsed.Select ();
			// Select all of the text so typing replaces the default 1.
			numericUpDownQuantityUsed.Select (0, numericUpDownQuantityUsed.Text.Length);

			// Reenable event handling.
			_inLoadOperation = false;
		}

		private void buttonOK_Click (object sender, EventArgs e)
		{
			if (String.IsNullOrEmpty (this.comboBoxLocation.Text))
			{
				MessageBox.Show (Resources.locationNotSelected, this.Text, MessageBoxButtons.OK);
				this.DialogResult = DialogResult.None;
				return;
			}
			NetworkDataSet.ItemInventoryRow itemInventory = null;
			if (this._inventorySet.ItemInventory.Rows.Count > 1)
			{
				itemInventory = this._inventorySet.ItemInventory.FindByItemGuidLocation (this._itemGuid, this.comboBoxLocation.Text);
				// The location is remembered only when the user could choose between several.
				using (Microsoft.Win32.RegistryKey key = RegistryUtility.CreateKey ("UserRoot:MRU"))
				{
					key.SetValue ("Inventory Location", this.comboBoxLocation.Text); // remember the location used
				}
			}
			else if (this._inventorySet.ItemInventory.Rows.Count == 1)
			{
				itemInventory = (this._inventorySet.ItemInventory.Rows[0] as NetworkDataSet.ItemInventoryRow);
			}
			if (itemInventory != null)
			{
				itemInventory.Quantity = itemInventory.Quantity - (int)this.numericUpDownQuantityUsed.Value;
				itemInventory.LastUpdatedTicks = DateTime.UtcNow.Ticks;
			}
		}

		private void buttonHelp_Click (object sender, EventArgs e)
		{
			HelpUtility.ShowTopic ("UseItemForm.html");
		}

		private void comboBoxLocation_SelectedIndexChanged (object sender, EventArgs e)
		{

			// Only operate when required.
			if (_inLoadOperation == false)
			{

				// Find the selected row.
				NetworkDataSet.ItemInventoryRow itemInventory = this._inventorySet.ItemInventory.FindByItemGuidLocation (this._itemGuid, this.comboBoxLocation.Text);

				// Update the quantity in stock using the selected row.
				textBoxQuantityInStock.Text = itemInventory.Quantity.ToString ();

				// Update the maximum using the selected row.
				numericUpDownQuantityUsed.Maximum = itemInventory.Quantity;

				// Update the new projected quantity.
				int projectedNewQuantity = int.Parse (textBoxQuantityInStock.Text) - (int)numericUpDownQuantityUsed.Value;
				textBoxProjectedNewQuantity.Text = projectedNewQuantity.ToString ();

				// Focus on the quantity text box.
				numericUpDownQuantityUsed.Focus ();

			}
		}

		private void numericUpDownQuantity_ValueChanged (object sender, EventArgs e)
		{

			// Only operate when required.
			if (_inLoadOperation == false)
			{
				// Update the new projected quantity.
				int projectedNewQuantity = int.Parse (textBoxQuantityInStock.Text) - (int)numericUpDownQuantityUsed.Value;
				textBoxProjectedNewQuantity.Text = projectedNewQuantity.ToString ();
			}

			// Using zero items is never offered.
			if (numericUpDownQuantityUsed.Value == 0)
			{
				// Grey out the button.
				buttonOK.Enabled = false;
			}
			else
			{
				// Make the button available.
				buttonOK.Enabled = true;
			}
		}

		/// <summary>
		/// Typing does not raise ValueChanged right away, so the projection is refreshed on each
		/// key.
		/// </summary>
		private void numericUpDownQuantity_KeyUp (object sender, KeyEventArgs e)
		{
			// Only operate when required.
			if (_inLoadOperation == false)
			{
				// Update the new projected quantity.
				int projectedNewQuantity = int.Parse (textBoxQuantityInStock.Text) - (int)numericUpDownQuantityUsed.Value;
				textBoxProjectedNewQuantity.Text = projectedNewQuantity.ToString ();
			}
		}

		private void numericUpDownQuantityUsed_Enter (object sender, EventArgs e)
		{
			// Select the entire textbox text.
			numericUpDownQuantityUsed.Select (0, numericUpDownQuantityUsed.Text.Length);
		}

		private NetworkDataSet _inventorySet;
		private string _itemGuid;
		private string _location;
		private bool _inLoadOperation;

	}
}

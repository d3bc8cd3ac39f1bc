/*
 * Moves a quantity of one item from one stocked location to another inside a NetworkDataSet that
 * the caller supplies. The caller sets ItemGuid, FromLocation and Inventory before the form loads.
 * The load handler then fills the source list with locations that hold stock, fills the target
 * list with the other known locations, and picks a default target. Editing the quantity or
 * changing the source keeps the stock and projected-remaining boxes up to date. OK takes the
 * quantity off the source row, adds it to the target row or creates that row, and stores the
 * target as the most recently used location in the registry.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Microsoft.Win32;

namespace Maestro.Application.Inventory
{
    public partial class MoveItemForm : Form
    {
        #region class data
        
        /// <summary>
        /// Together with a location name, this forms the key for looking up ItemInventory rows.
        /// </summary>
        private string _itemGuid;
        private string _fromLocation;
        private NetworkDataSet _inventorySet;
        /// <summary>
        /// True while the load handler fills the controls. Setting comboBoxFromLocation.Text there
        /// can raise SelectedIndexChanged, and that handler checks this flag so it does nothing
        /// until loading is finished.
        /// </summary>
        private bool _inLoadOperation;

        #endregion
        
        #region Properties
        
        /// <summary>
        /// These properties can only be set, and the load handler reads them, so set all three
        /// before the form is shown. The load handler walks Inventory without a null check.
        /// </summary>
        public string ItemGuid
        {
            set
            {
                _itemGuid = value;
            }
        }
        
        public string FromLocation
        {
            set 
            {
                _fromLocation = value;
            }
        }
        
        
        public NetworkDataSet Inventory
        {
            set
            {
                _inventorySet = value;
            }
        }
        
#endregion
        
        #region public methods

        public MoveItemForm()
        {
            InitializeComponent();
        }
        
        #endregion
        
        #region event handlers

        private void MoveItemForm_Load(object sender, EventArgs e)
        {
            _inLoadOperation = true;
            
            NetworkDataSet.ItemDefinitionRow definition = InventoryManager.Instance.FindItemDefinitionRow(_itemGuid);
            
            // If the item is unknown, both lists stay empty and the flag is cleared so that later
            // events are handled normally.
            if (definition == null)
            {
                _inLoadOperation = false;
                return;
            }
            
            textBoxItem.Text = definition.Description;
            
            // This stays 0 when FromLocation is null or has no matching row.
            int quantity = 0;
            
            foreach (NetworkDataSet.ItemInventoryRow itemInventoryRow in _inventorySet.ItemInventory.Rows)
            {
                // Only locations with a positive quantity can be a source.
                if (itemInventoryRow.ItemGuid == _itemGuid && itemInventoryRow.Quantity > 0)
                {
                    comboBoxFromLocation.Items.Add(itemInventoryRow.Location);
                }
            }
            
            NetworkDataSet.ItemInventoryRow fromRow;
            
            if (_fromLocation != null)
            {
                fromRow = _inventorySet.ItemInventory.FindByItemGuidLocation(_itemGuid, _fromLocation);

                if (fromRow != null)
                {
                    comboBoxFromLocation.Text = fromRow.Location;
                    quantity = fromRow.Quantity;
                }
            }

            // The current source is left out of the targets. If no source was chosen, the text is
            // empty and every location is listed.
            foreach (NetworkDataSet.ItemLocationRow itemLocationRow in InventoryManager.Instance.GetItemLocations())
            {
                if (comboBoxFromLocation.Text != itemLocationRow.Location)
                {
                    comboBoxToLocation.Items.Add(itemLocationRow.Location);
                }
            }
            
            comboBoxToLocation.Text = GetToLocation();

            numericUpDownQuantityMoved.Maximum = quantity;
            textBoxQuantityInStock.Text = quantity.ToString();
            
            // With 10 in stock and the spinner at its minimum of 1, the projection shows 9.
            int projectedNewQuantity = quantity - (int) numericUpDownQuantityMoved.Value;
            textBoxProjectedNewQuantity.Text = projectedNewQuantity.ToString();
            
            numericUpDownQuantityMoved.Select();
            // Selecting all the digits means the user's first keystroke replaces the value instead
            // of adding to it.
            numericUpDownQuantityMoved.Select(0, numericUpDownQuantityMoved.Text.Length);
            
            _inLoadOperation = false;
        }
        
        /// <summary>
        /// Picks a target in this order: the current text if it is still listed, then the item's
        /// DefaultLocation, then the registry MRU value when there is no default. If the result is
        /// not listed, the first item is used, or "" when the list is empty. For example, if the
        /// MRU value is "B" and "B" is the source, "B" is not listed, so Items[0] is returned.
        /// </summary>
        private string GetToLocation()
        {
            string location = comboBoxToLocation.Text;
            
            // A stale selection that is no longer in the rebuilt list is dropped so the fallbacks
            // run.
            if (!String.IsNullOrEmpty(location) && !comboBoxToLocation.Items.Contains(location))
            {
                location = "";
            }
                
            if (String.IsNullOrEmpty(location))
            {
                NetworkDataSet.ItemDefinitionRow definition = InventoryManager.Instance.FindItemDefinitionRow(_itemGuid);
                
                if (definition.IsDefaultLocationNull())
                {
                    string mostRecentlyUsedLocation = null;
                    
                    using (RegistryKey key = RegistryUtility.OpenKey("UserRoot:MRU"))
                    {
                        if (key != null)
                        {
                            mostRecentlyUsedLocation = key.GetValue("Inventory Location") as string;
                        }
                    }
                    
                    location = (String.IsNullOrEmpty(mostRecentlyUsedLocation) ? "" : mostRecentlyUsedLocation);
                }
                else
                {
                    location = definition.DefaultLocation;
                }
                
                if (!comboBoxToLocation.Items.Contains(location))
                {
                    location = comboBoxToLocation.Items.Count > 0 ? comboBoxToLocation.Items[0].ToString() : "";
                }
            }
            
            return location;
        }
        
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // buttonOK has DialogResult.OK. Resetting the result to None keeps the dialog open so
            // the user can pick a target.
            if (String.IsNullOrEmpty(comboBoxToLocation.Text))
            {
                MessageBox.Show(Properties.Resources.locationNotSelected, this.Text, MessageBoxButtons.OK);
                this.DialogResult = DialogResult.None;
                return;
            }

            // When the source and target are the same, or no source row is found, nothing changes
            // and the registry is not written, but the dialog still closes with OK.
            if (comboBoxFromLocation.Text != comboBoxToLocation.Text)
            {
                NetworkDataSet.ItemInventoryRow fromRow = _inventorySet.ItemInventory.FindByItemGuidLocation(_itemGuid, comboBoxFromLocation.Text);

                if (fromRow != null)
                {
                    // The spinner's Maximum came from this row's quantity, so the amount moved
                    // never exceeds the stock it showed.
                    fromRow.Quantity -= (int)numericUpDownQuantityMoved.Value;
                    fromRow.LastUpdatedTicks = DateTime.UtcNow.Ticks;

                    NetworkDataSet.ItemInventoryRow toRow = _inventorySet.ItemInventory.FindByItemGuidLocation(_itemGuid, comboBoxToLocation.Text);

                    if (toRow != null)
                    {
                        toRow.Quantity += (int)numericUpDownQuantityMoved.Value;
                        toRow.LastUpdatedTicks = DateTime.UtcNow.Ticks;
                    }
                    else
                    {
                        // The first move to a location creates its row, with the moved amount as
                        // the starting quantity.
                        toRow = _inventorySet.ItemInventory.NewItemInventoryRow();

                        toRow.ItemGuid = _itemGuid;
                        toRow.Location = comboBoxToLocation.Text;
                        toRow.Quantity = (int)numericUpDownQuantityMoved.Value;
                        toRow.LastUpdatedTicks = DateTime.UtcNow.Ticks;
                        toRow.Deleted = false;

                        _inventorySet.ItemInventory.AddItemInventoryRow(toRow);
                    }
                    
                    // CreateKey is used here, while GetToLocation only opens the key. That way the
                    // MRU value is written even when the key is missing, and later dialogs default
                    // to this target.
                    using (RegistryKey key = RegistryUtility.CreateKey("UserRoot:MRU"))
                    {
                        key.SetValue("Inventory Location", comboBoxToLocation.Text);
                    }
                }
            }
        }
        
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            HelpUtility.ShowTopic("MoveItemForm.html");
        }
        
        /// <summary>
        /// Changing the source resets the cap and rebuilds the targets without the new source.
        /// GetToLocation keeps the old target when it is still listed.
        /// </summary>
        private void comboBoxFromLocation_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_inLoadOperation)
            {
                NetworkDataSet.ItemInventoryRow fromRow = _inventorySet.ItemInventory.FindByItemGuidLocation(_itemGuid, comboBoxFromLocation.Text);

                numericUpDownQuantityMoved.Maximum = fromRow.Quantity;

                comboBoxToLocation.Items.Clear();
                
                foreach (NetworkDataSet.ItemLocationRow itemLocationRow in InventoryManager.Instance.GetItemLocations())
                {
                    if (comboBoxFromLocation.Text != itemLocationRow.Location)
                    {
                        comboBoxToLocation.Items.Add(itemLocationRow.Location);
                    }
                }
                
                comboBoxToLocation.Text = GetToLocation();
                
                textBoxQuantityInStock.Text = fromRow.Quantity.ToString();
                
                // The stock count is parsed back from the text box that was just filled, the same
                // way the spinner handlers compute it.
                int projectedNewQuantity = int.Parse(textBoxQuantityInStock.Text) - (int) numericUpDownQuantityMoved.Value;
                textBoxProjectedNewQuantity.Text = projectedNewQuantity.ToString();
    
                numericUpDownQuantityMoved.Focus();
            }
        }
        
        
        /// <summary>
        /// Recomputes the remaining stock from the shown stock count. Stock 5 with 2 moved shows 3.
        /// </summary>
        private void numericUpDownQuantity_ValueChanged(object sender, EventArgs e)
        {
            int projectedNewQuantity = int.Parse(textBoxQuantityInStock.Text) - (int) numericUpDownQuantityMoved.Value;
            textBoxProjectedNewQuantity.Text = projectedNewQuantity.ToString();
        }
        
        /// <summary>
        /// Repeats the same calculation on every key release, in addition to value changes.
        /// </summary>
        private void numericUpDownQuantity_KeyUp(object sender, KeyEventArgs e)
        {
            int projectedNewQuantity = int.Parse(textBoxQuantityInStock.Text) - (int) numericUpDownQuantityMoved.Value;
            textBoxProjectedNewQuantity.Text = projectedNewQuantity.ToString();
        }
        
        /// <summary>
        /// Returns focus to the quantity once a target is picked.
        /// </summary>
        private void comboBoxToLocation_SelectedIndexChanged(object sender, EventArgs e)
        {
            numericUpDownQuantityMoved.Focus();
        }

        /// <summary>
        /// Selects the whole value whenever the spinner gains focus, so typing replaces it.
        /// </summary>
        private void numericUpDownQuantityMoved_Enter(object sender, EventArgs e)
        {
            numericUpDownQuantityMoved.Select(0, numericUpDownQuantityMoved.Text.Length);
        }
#endregion
    }
}

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Data;
using System.Windows.Forms;
using Microsoft.Win32;

using Maestro.Library;

namespace Maestro.Application.Inventory
{
    /// <summary>
    /// This form reports on the user's decision to move an item back to inventory or discard it.
    /// </summary>
    public partial class RemoveItemFromPrinterForm : Form
    {
        private bool _itemMovedBackToInventory;
        private int _itemQuantityAtLocation;
        private string _itemLocation;
        private string _associationGuid;

        NetworkDataSet _nds = new NetworkDataSet();
        string _currentLocation = "";          // Remember selection in case choice changes between Discard and Move.
        
        public RemoveItemFromPrinterForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The association guid of the item being removed from the printer.
        /// </summary>
        public string AssociationGuid
        {
            set { _associationGuid = value; }
        }

        /// <summary>
        /// The result of the dialog.  One of Cancel or Move/Discard.
        /// </summary>
        public bool ItemMovedBackToInventory
        {
            get { return _itemMovedBackToInventory; }
        }

        /// <summary>
        /// The new location quantity after returning the item to inventory.  
        /// </summary>
        public int ItemQuantityAtLocation
        {
            get { return _itemQuantityAtLocation; }
        }

        /// <summary>
        /// The location the user selected for the item.
        /// </summary>
        public string ItemLocation
        {
            get { return _itemLocation; }
        }

        /// <summary>
        /// AssociationGuid must be set before the form is shown. The association and definition
        /// rows for it are read here without null checks.
        /// </summary>
        private void RemoveItemFromPrinterForm_Load(object sender, EventArgs e)
        {
            // Get the item definition for this association guid (in this printer):
            NetworkDataSet.ItemAssociationRow assocRow = InventoryManager.Instance.FindItemAssociationRow(_associationGuid);
            NetworkDataSet.ItemDefinitionRow itemDefRow = InventoryManager.Instance.FindItemDefinitionRow(assocRow.ItemGuid);

            labelItemBeingRemoved.Text = string.Format(Properties.Resources.itemBeingRemoved, itemDefRow.Description);

            // Pre-Fill the Location dropbox with all known locations.
            comboBoxLocation.Items.Clear();
            // The list is filled before a default is chosen, because the default is only applied
            // when it matches an entry.
            foreach (NetworkDataSet.ItemLocationRow locRow in InventoryManager.Instance.GetItemLocations())
            {
                comboBoxLocation.Items.Add(locRow.Location);
            }

            {
                // Try to default to previously selected location.
                string defaultLocation = GetDefaultLocation();

                // Index 0 is selected first so that some location is chosen even when the default
                // is not in the list. This needs at least one location, since index 0 on an empty
                // list throws.
                comboBoxLocation.SelectedIndex = 0;
                if (comboBoxLocation.Items.Contains(defaultLocation))
                {
                    // With a DropDownList combo, setting Text selects the matching entry. The
                    // Contains check keeps an unknown name from being applied.
                    comboBoxLocation.Text = defaultLocation;
                }

                // With a single location the combo is hidden but still holds that location at
                // index 0, so Move still has a location to use.
                if (InventoryManager.Instance.GetItemLocations().Length > 1)
                {
                    labelLocation.Show();
                    comboBoxLocation.Show();
                }
                else
                {
                    labelLocation.Hide();
                    comboBoxLocation.Hide();
                }

                bool wouldDiscard = DefaultToDiscard();
                // Checking Move raises its CheckedChanged handler, which applies the location
                // again and enables the combo. OK treats anything other than a checked Move as a
                // discard.
                radioButtonMoveToInventory.Checked = !wouldDiscard;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The discard path changes no stock and leaves ItemMovedBackToInventory false, but
            // still closes with OK.
            if (radioButtonMoveToInventory.Checked) // we will change inventory levels.
            {
                // Text is empty when nothing is selected, as after Discard cleared the selection.
                if (string.IsNullOrEmpty(comboBoxLocation.Text))
                {
                    MessageBox.Show(Application.Properties.Resources.locationNotSelected, Text, MessageBoxButtons.OK);
                    // Returning without setting DialogResult keeps the dialog open for another
                    // choice.
                    return;
                }

                _itemMovedBackToInventory = true;
                _itemLocation = comboBoxLocation.Text;

                // Get the item definition for this association guid (in this printer):
                NetworkDataSet.ItemAssociationRow assocRow = InventoryManager.Instance.FindItemAssociationRow(_associationGuid);

                // If items already exists at that location, create a new inventory item association:
                //
                NetworkDataSet.ItemInventoryRow locInventoryRow = InventoryManager.Instance.FindItemInventoryRow(assocRow.ItemGuid, comboBoxLocation.Text);
                if (locInventoryRow != null)
                {
                    // A soft-deleted row is revived with its count restarted at 1 instead of
                    // adding to its old quantity. A deleted row holding 5 becomes 1; a live row
                    // holding 5 becomes 6.
                    if (locInventoryRow.Deleted)
                    {
                        locInventoryRow.Quantity = 1;
                        locInventoryRow.Deleted = false;
                    }
                    else
                    {
                        locInventoryRow.Quantity += 1;
                    }

                    // Stamped in UTC ticks, the same as new rows.
                    locInventoryRow.LastUpdatedTicks = DateTime.UtcNow.Ticks;
                    _itemQuantityAtLocation = locInventoryRow.Quantity;
                }
                else
                {
                    // Create a new inventory item row:
                    NetworkDataSet.ItemInventoryRow newRow = InventoryManager.Instance.NewItemInventoryRow();

                    newRow.ItemGuid = assocRow.ItemGuid;
                    newRow.Location = comboBoxLocation.Text;
                    newRow.Quantity = 1;
                    newRow.Deleted = false;
                    newRow.LastUpdatedTicks = DateTime.UtcNow.Ticks;

                    InventoryManager.Instance.AddItemInventoryRow(newRow);
                    _itemQuantityAtLocation = 1;
                }

                // Commits the inventory edit from either branch in one call.
                InventoryManager.Instance.ApplyInventoryChanges();

                // Remember location for next time:
                using (RegistryKey k = RegistryUtility.CreateKey("UserRoot:MRU"))
                {
                    k.SetValue("Inventory Location", comboBoxLocation.Text);
                }
            }

            // OK is returned for both Move and Discard, and callers tell them apart by
            // ItemMovedBackToInventory. Cancel comes from the form's CancelButton.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            HelpUtility.ShowTopic("RemoveItemFromPrinterForm.html");
        }

        /// <summary>
        /// Returns the item's own default location, else the last location remembered in the
        /// registry, else an empty string. Registry errors are traced and swallowed so the dialog
        /// still opens. The row lookups before the try are not covered by it.
        /// </summary>
        string GetDefaultLocation()
        {
            // Get the item definition for this association guid (in this printer):
            NetworkDataSet.ItemAssociationRow assocRow = InventoryManager.Instance.FindItemAssociationRow(_associationGuid);
            NetworkDataSet.ItemDefinitionRow itemDefRow = InventoryManager.Instance.FindItemDefinitionRow(assocRow.ItemGuid);

            string defaultLocation = "";
            // Typed DataSet columns throw when read while DBNull, so the null test must come
            // first.
            if (!itemDefRow.IsDefaultLocationNull())
            {
                defaultLocation = itemDefRow.DefaultLocation;
            }

            // If no default location has been set for this item, use the last location that the user selected.
            if (string.IsNullOrEmpty(defaultLocation))
            {
                try
                {
                    string registryLocation = null;

                    // See if a previous location has been remembered.  
                    using (RegistryKey k = RegistryUtility.OpenKey("UserRoot:MRU"))
                    {
                        // A key that was never created counts as no remembered location.
                        if (k != null)
                        {
                            // A value of another type becomes null through the as cast and is
                            // ignored.
                            registryLocation = k.GetValue("Inventory Location") as string;
                        }
                    }

                    if (!string.IsNullOrEmpty(registryLocation))
                    {
                        defaultLocation = registryLocation;
                    }
                }
                catch (Exception ex)
                {
                    if (TraceControl.TraceLevelSwitch.TraceError)
                        Trace.TraceError("Error: RemoveItemFromPrinter.GetDefaultLocation().  Exception message: {0}\n",
                            ex.Message);
                }
            }

            return defaultLocation;
        }

        /// <summary>
        /// Record the current locaton when radio button becomes checked.
        /// </summary>
        private void radioButtonDiscard_CheckedChanged(object sender, EventArgs e)
        {
            if(radioButtonDiscard.Checked)
            {
                // The selection is saved before it is cleared so that switching back to Move
                // restores it. Clearing it also empties Text.
                _currentLocation = comboBoxLocation.Text;
                comboBoxLocation.SelectedIndex = -1;
                labelLocation.Enabled = false;
                comboBoxLocation.Enabled = false;
            }
        }

        /// <summary>
        /// Set the current locaton when radio button becomes checked.
        /// </summary>
        private void radioButtonMoveToInventory_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonMoveToInventory.Checked)
            {
                // A location kept from an earlier switch to Discard wins over the default.
                string newLocation = string.IsNullOrEmpty(_currentLocation) ? GetDefaultLocation() : _currentLocation;
                if (string.IsNullOrEmpty(newLocation))
                {
                    // Falls back to the first entry when there is neither a kept location nor a
                    // default one.
                    comboBoxLocation.SelectedIndex = 0;
                }
                else
                {
                    comboBoxLocation.Text = newLocation;
                }
                labelLocation.Enabled = true;
                comboBoxLocation.Enabled = true;
            }
        }

        /// <summary>
        /// Returns true if the item should be disposed and not returned to inventory.
        /// Normally, if the item has exceeded its expiration date, it is discarded.
        /// </summary>
        private bool DefaultToDiscard()
        {
            // Usage at or above the red level, or at or above the maximum, defaults to Discard. An
            // item with no maximum set always defaults to Move. For example, with a maximum of 100
            // and a red level of 90 in tracking units, usage of 95 gives Discard and usage of 80
            // gives Move.
            bool discardItem = false;

            try
            {
                NetworkDataSet.ItemAssociationRow assocRow = InventoryManager.Instance.FindItemAssociationRow(_associationGuid);
                if (!assocRow.IsUsageLevelMaximumNull())
                {
                    // Convert Maximum Usage to units of item usage.
                    int maximumUsage = (int)InventoryUtility.ConvertToTrackingUnits(assocRow.Tracking, assocRow.UsageLevelMaximum);

                    // Usage and both thresholds are compared in the same tracking units.
                    int itemUsage = (int)InventoryManager.Instance.GetAssociatedItemUsed(assocRow);

                    // If we're exceeded the maximum, always discard.
                    if (itemUsage >= maximumUsage)
                    {
                        discardItem = true;
                    }
                    else
                    {
                        // See if being depleted is a default or not.
                        int usageDanger = (int)InventoryUtility.ConvertToTrackingUnits(assocRow.Tracking, assocRow.UsageLevelRed);
                        if (itemUsage >= usageDanger)
                        {
                            discardItem = true;
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                // Any exception is traced and leaves the result false, so the dialog then leans
                // toward Move.
                Trace.TraceError("RemoveItemFromPrinterForm.DefaultToDiscard   Exception Message: {0}\n", ex.Message);
            }

            return discardItem;
        }
    }
}

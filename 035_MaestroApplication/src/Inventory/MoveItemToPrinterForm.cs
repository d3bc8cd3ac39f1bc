/*
 * Runs a dialog for putting an inventory item into a printer: the user picks the item, the
 * printer, the stock location it comes from, whether to add it beside or replace an item already
 * associated with that printer, and the starting usage values. The constructor loads the item and
 * printer lists, and the Load handler chooses default selections before calling
 * FillPrinterAssociations, FillItemLocations and FillTracking. A change of item reruns all three
 * fills, while a change of printer reruns only the associations. The _inLoadProcess flag keeps the
 * selection-change handlers from running while the code itself rebinds or selects combo entries.
 * On OK a replacement may first open RemoveItemFromPrinterForm, and the chosen location text is
 * saved to the registry so GetDefaultLocation can offer it next time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;
using Maestro.Application.Controls;
using Maestro.Clustering;
using Maestro.Library;
using Maestro.Application.Properties;
using BtSystem.Support;
using Seagull.Framework;
using Microsoft.Win32;

namespace Maestro.Application.Inventory
{
    /// <summary>
    /// A caller can set PrinterGuid and ItemGuid before showing the dialog to preselect them, and
    /// reads the user's choices through the read-only properties after it closes.
    /// </summary>
    public class MoveItemToPrinterForm : Form
    {

        #region Member variables

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label labelItem;
        private System.Windows.Forms.Label labelPrinter;
        private System.Windows.Forms.ComboBox comboBoxItem;
        private System.Windows.Forms.ComboBox comboBoxPrinter;
        private System.Windows.Forms.RadioButton radioButtonAddItem;
        private System.Windows.Forms.RadioButton radioButtonReplaceItem;
        private System.Windows.Forms.ComboBox comboBoxReplace;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCanel;
        private System.Windows.Forms.Label labelLocation;
        private System.Windows.Forms.ComboBox comboBoxLocation;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox groupBoxPrinterUsage;
        private System.Windows.Forms.NumericUpDown numericEstimatedMaximum;
        private System.Windows.Forms.Label labelEstimatedMaximum;
        private System.Windows.Forms.Label labelCurrentUsage;
        private System.Windows.Forms.NumericUpDown numericCurrentUsage;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.FlowLayoutPanel layoutButtons;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Label labelEstimatedMaximumUnits;
        private System.Windows.Forms.Label labelCurrentUsageUnits;

        /// <summary>
        /// Pairs of item Description and ItemGuid, in the order GetAllItemDefinitionRows returns
        /// them.
        /// </summary>
        private List<ComboBoxData> _items = new List<ComboBoxData>();
        /// <summary>
        /// Pairs of FullPrinterName and PrinterGuid, in the sorted order DataManager returns them.
        /// </summary>
        private List<ComboBoxData> _printers = new List<ComboBoxData>();
        /// <summary>
        /// Associations on the current printer that qualify for replacement; each value is an
        /// AssociationGuid and each entry carries its computed ReplacePriority.
        /// </summary>
        private List<comboBoxOptionsReplace> _printersAssociations = new List<comboBoxOptionsReplace>();
        /// <summary>
        /// Each entry shows a location name and stores that location's quantity as text in its
        /// value.
        /// </summary>
        private List<ComboBoxData> _itemLocations = new List<ComboBoxData>();

        private InventoryManager _inventoryManager = InventoryManager.Instance;
        private DataManager _dataManager = DataManager.Instance;

        /// <summary>
        /// Stays null until a caller sets it or the Load handler falls back to the first printer;
        /// after that it follows the printer combo.
        /// </summary>
        private string _printerGuid;
        private string _itemGuid;
        /// <summary>
        /// Set only when the removal dialog opened by OK returns OK.
        /// </summary>
        private bool _itemMovedBackToInventory;
        /// <summary>
        /// Binding a DataSource or setting SelectedValue raises SelectedIndexChanged, so this flag
        /// is true while those changes are made by code and the handlers then do nothing.
        /// </summary>
        private bool _inLoadProcess;

        #endregion

        /// <summary>
        /// The declaration order is significant: FillPrinterAssociations compares values with &gt;
        /// to pick the default replacement, and any value after YellowSameType preselects Replace
        /// instead of Add.
        /// </summary>
        public enum ReplacePriority
        {
            Incompatible,
            SameCategory,
            SameType,
            YellowSameCategory,
            YellowSameType,
            RedSameCategory,
            RedSameType,
            SameItem,
            YellowSameItem,
            RedSameItem
        }

        /// <summary>
        /// Produced by GetUsageLevel by comparing an associated item's usage with its yellow, red
        /// and maximum thresholds.
        /// </summary>
        public enum UsageLevel
        {
            Green,
            Yellow,
            Red
        }

        #region Constructor

        /// <summary>
        /// Only the item and printer lists are loaded here; choosing selections and filling the
        /// dependent controls waits for the Load event, once the caller has had a chance to set
        /// PrinterGuid and ItemGuid.
        /// </summary>
        public MoveItemToPrinterForm()
        {
            _inLoadProcess = true;

            InitializeComponent();

            //Load Combo Box Data

            //Items
            NetworkDataSet.ItemDefinitionRow[] itemDefinitionRows =
                _inventoryManager.GetAllItemDefinitionRows();

            foreach (NetworkDataSet.ItemDefinitionRow itemDefinitionRow in itemDefinitionRows)
            {
                _items.Add(new ComboBoxData(itemDefinitionRow.Description, itemDefinitionRow.ItemGuid));
            }

            //Printers
            NetworkDataSet.PrintersRow[] printerRows = _dataManager.GetAllPrinters_Sorted();

            foreach (NetworkDataSet.PrintersRow printersRow in printerRows)
            {
                _printers.Add(new ComboBoxData(printersRow.FullPrinterName, printersRow.PrinterGuid));
            }

            //Set Item Data Source
            comboBoxItem.DataSource = _items;
            // These strings name properties of ComboBoxData, so the combo shows DisplayMember and
            // SelectedValue returns ValueMember.
            comboBoxItem.DisplayMember = "DisplayMember";
            comboBoxItem.ValueMember = "ValueMember";

            comboBoxPrinter.DataSource = _printers;
            comboBoxPrinter.DisplayMember = "DisplayMember";
            comboBoxPrinter.ValueMember = "ValueMember";

            _inLoadProcess = false;
        }

        #endregion

        #region Properties

        public string PrinterGuid
        {
            get { return _printerGuid; }
            set { _printerGuid = value; }
        }

        public string ItemGuid
        {
            get { return _itemGuid; }
            set { _itemGuid = value; }
        }

        public bool ItemMovedBackToInventory
        {
            get { return _itemMovedBackToInventory; }
        }

        /// <summary>
        /// Returns the DisplayMember of the selected location, which is the location name and not a
        /// GUID. When nothing is selected or the combo is unbound, the cast or the member access
        /// fails and null is returned.
        /// </summary>
        public string LocationGuid
        {
            get {
                try
                {
                    return ((ComboBoxData)comboBoxLocation.SelectedItem).DisplayMember;
                }
                catch
                {
                    return null;
                }
            }
        }

        public bool ReplaceItem
        {
            get
            {
                return radioButtonReplaceItem.Checked;
            }
        }

        /// <summary>
        /// Holds the AssociationGuid of the selected entry, not an ItemGuid; it is null when the
        /// replace combo has no data bound.
        /// </summary>
        public string ReplaceItemGuid
        {
            get
            {
                return comboBoxReplace.SelectedValue as string;
            }
        }

        /// <summary>
        /// Converts the decimal in the control to double; the value is in the tracking units set up
        /// by FillTracking.
        /// </summary>
        public double EstimatedTotal
        {
            get { return (double)numericEstimatedMaximum.Value; }
        }

        public double EstimatedRemaining
        {
            get { return (double)numericCurrentUsage.Value; }
        }

        #endregion
        
        #region Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// When the caller set no GUIDs, the first item and the first printer are used, so at least
        /// one of each must exist; indexing an empty list throws.
        /// </summary>
        private void LoadIntoPrinterForm_Load(object sender, EventArgs e)
        {
            _inLoadProcess = true;

            if(_itemGuid == null)
            {
                _itemGuid = _items[0].ValueMember;
            }

            if (_printerGuid == null)
            {
                _printerGuid = _printers[0].ValueMember;
            }

            // These assignments run while the flag is set, so the handlers stay quiet and the
            // three fills below run exactly once, in order, using the chosen GUIDs.
            comboBoxItem.SelectedValue = _itemGuid;
            comboBoxPrinter.SelectedValue = _printerGuid;
                        
            FillPrinterAssociations();
            FillItemLocations();
            FillTracking();

            _inLoadProcess = false;
        }

        /// <summary>
        /// Lists only the inventory rows of the current item whose quantity is above zero and
        /// preselects the one matching GetDefaultLocation. For example, rows A (3), B (0) and C (2)
        /// with default C give the list [A, C] with index 1 selected. The combo is shown only when
        /// there is more than one location; with a single location it is hidden but still bound and
        /// selected.
        /// </summary>
        private void FillItemLocations()
        {
            _itemLocations.Clear();
            // Unbinding first makes the later assignment of the same list instance an actual
            // change, so the combo rebinds to the refilled contents.
            comboBoxLocation.DataSource = null;

            string defaultLocation = GetDefaultLocation();

            NetworkDataSet.ItemInventoryRow[] itemInventoryRows = _inventoryManager.FindItemInventoryRows(_itemGuid);
            // index counts only the rows that were added, so selectedIndex refers to a position in
            // _itemLocations, not in itemInventoryRows.
            int selectedIndex = 0;
            int index = 0;
            

            foreach (NetworkDataSet.ItemInventoryRow itemInventoryRow in itemInventoryRows)
            {
                if (itemInventoryRow.Quantity > 0)
                {
                    _itemLocations.Add(new ComboBoxData(itemInventoryRow.Location, itemInventoryRow.Quantity.ToString()));
                    if (itemInventoryRow.Location == defaultLocation)
                    {
                        selectedIndex = index;
                    }
                    index++;
                }
            }

            // With no stock anywhere the combo stays unbound and hidden, and buttonOK_Click then
            // accepts because the combo is not visible.
            if (_itemLocations.Count > 0)
            {
                comboBoxLocation.DataSource = _itemLocations;
                comboBoxLocation.DisplayMember = "DisplayMember";
                comboBoxLocation.ValueMember = "ValueMember";
                comboBoxLocation.SelectedIndex = selectedIndex;
            }

            if (index > 1)
            {
                labelLocation.Show();
                comboBoxLocation.Show();
            }
            else
            {
                labelLocation.Hide();
                comboBoxLocation.Hide();
            }
        }

        /// <summary>
        /// Keeps the printer's associations whose item shares the new item's category and, unless
        /// that category is "Media", also its type. It then selects the first entry with the
        /// highest priority; ties keep the earlier entry because the test is a strict &gt;. For
        /// example, entries [SameType, RedSameType] select index 1 and, since RedSameType comes
        /// after YellowSameType, preselect Replace; the list [SameType] alone preselects Add.
        /// </summary>
        private void FillPrinterAssociations()
        {
            _printersAssociations.Clear();
            comboBoxReplace.DataSource = null;

            int index = 0;
            // Starting at Incompatible lets the first qualifying association win the first
            // comparison.
            ReplacePriority highestPriority = ReplacePriority.Incompatible;
            int highestPriorityIndex = 0;

            //Based on Printer, get it's current associated item information
            NetworkDataSet.ItemDefinitionRow newItemDefinitionRow = _inventoryManager.FindItemDefinitionRow(_itemGuid);
            NetworkDataSet.ItemAssociationRow[] itemAssociationRows = _inventoryManager.FindItemAssociationRows(_printerGuid);

            foreach (NetworkDataSet.ItemAssociationRow associationRow in itemAssociationRows)
            {
                NetworkDataSet.ItemDefinitionRow itemDefinitionRow = _inventoryManager.FindItemDefinitionRow(associationRow.ItemGuid);
                if (newItemDefinitionRow.Category == itemDefinitionRow.Category)
                {
                    if (newItemDefinitionRow.Category == "Media" || 
                        newItemDefinitionRow.Type == itemDefinitionRow.Type)
                    {
                        ReplacePriority priority = GetReplacementPriority(newItemDefinitionRow, itemDefinitionRow, associationRow);
                        _printersAssociations.Add(new comboBoxOptionsReplace(itemDefinitionRow.Description,
                                                                            associationRow.AssociationGuid, priority));

                        if (priority > highestPriority)
                        {
                            highestPriority = priority;
                            highestPriorityIndex = index;
                        }
                        index++;
                    }
                }
            }

            // The add/replace choice is shown only when the printer already holds a compatible
            // item that could be replaced.
            if (_printersAssociations.Count > 0)
            {
                radioButtonAddItem.Show();
                radioButtonReplaceItem.Show();
                comboBoxReplace.Show();
                
                comboBoxReplace.DataSource = _printersAssociations;
                comboBoxReplace.DisplayMember = "DisplayMember";
                comboBoxReplace.ValueMember = "ValueMember";
                comboBoxReplace.SelectedIndex = highestPriorityIndex;
                if (highestPriority > ReplacePriority.YellowSameType)
                {
                    radioButtonReplaceItem.Checked = true;
                    radioButtonAddItem.Checked = false;
                }
                else
                {
                    radioButtonReplaceItem.Checked = false;
                    radioButtonAddItem.Checked = true;
                }
            }
            else
            {
                //No item in printer, these options are not necessary
                radioButtonAddItem.Hide();
                radioButtonReplaceItem.Hide();
                comboBoxReplace.Hide();
            }
        }

        /// <summary>
        /// Shows the usage group only when the item's Tracking is set and is not "None". When a
        /// maximum is defined, both fields are enabled and the current usage starts according to
        /// DisplayAs. Without a maximum only the current usage field is enabled.
        /// </summary>
        private void FillTracking()
        {
            NetworkDataSet.ItemDefinitionRow itemDefinitionRow = _inventoryManager.FindItemDefinitionRow(_itemGuid);
            
            if (!itemDefinitionRow.IsTrackingNull() && itemDefinitionRow.Tracking != "None")
            {
                groupBoxPrinterUsage.Visible = true;

                // This call must come first, because SetCurrentUsageLabel copies the units text
                // that it sets.
                SetEstimatedMaximumUnits(itemDefinitionRow.Tracking);
                SetCurrentUsageLabel(itemDefinitionRow.Tracking, itemDefinitionRow.DisplayAs);

                if (!itemDefinitionRow.IsUsageLevelMaximumNull())
                {
                    labelEstimatedMaximum.Enabled = true;
                    numericEstimatedMaximum.Enabled = true;
                    double newTotal = InventoryUtility.ConvertToTrackingUnits(itemDefinitionRow.Tracking, itemDefinitionRow.UsageLevelMaximum);
                    // Setting this value raises ValueChanged, which sets
                    // numericCurrentUsage.Maximum to the same total before the switch below
                    // overrides it. The designer caps this control at 65536, and NumericUpDown
                    // throws for a value outside its range.
                    numericEstimatedMaximum.Value = (decimal)newTotal;

                    labelCurrentUsage.Enabled = true;
                    numericCurrentUsage.Enabled = true;

                    // For example, with a converted total of 50, "LengthUsed" gives a range up to
                    // 50 starting at 0, "LengthRemaining" gives a range up to 50 starting at 50,
                    // and "PercentageRemaining" or any unknown value gives 0 to 100 starting at
                    // 100. In each case Maximum is set before Value so that the new value is
                    // always within range.
                    switch (itemDefinitionRow.DisplayAs)
                    {
                        case "PercentageRemaining":
                        default:
                            numericCurrentUsage.Maximum = 100;
                            numericCurrentUsage.Value = 100;
                            break;

                        case "LengthUsed":
                        case "LifetimeUsed":
                            //For used, the maximum is the new total
                            numericCurrentUsage.Maximum = (decimal)newTotal;
                            numericCurrentUsage.Value = 0;
                            break;

                        case "LengthRemaining":
                        case "LifetimeRemaining":
                            //For remaining, the maximum is the new total
                            numericCurrentUsage.Maximum = (decimal)newTotal;
                            numericCurrentUsage.Value = (decimal)newTotal;
                            break;
                    }

                    // Precision comes from the tracking unit and display mode through
                    // InventoryUtility.
                    numericEstimatedMaximum.DecimalPlaces = InventoryUtility.GetDecimalPlacesForTotal(itemDefinitionRow.Tracking);
                    numericCurrentUsage.DecimalPlaces = InventoryUtility.GetDecimalPlacesForLevel(itemDefinitionRow.Tracking,
                                                                                                    itemDefinitionRow.DisplayAs);
                }
                else
                {
                    //Questionable tracking
                    labelEstimatedMaximum.Enabled = false;
                    numericEstimatedMaximum.Enabled = false;
                    labelCurrentUsage.Enabled = true;
                    numericCurrentUsage.Enabled = true;
                }
            }
            else
            {
                //No tracking
                groupBoxPrinterUsage.Visible = false;
                labelEstimatedMaximum.Enabled = false;
                labelCurrentUsage.Enabled = false;
                numericEstimatedMaximum.Enabled = false;
                numericCurrentUsage.Enabled = false;
            }
        }        

        /// <summary>
        /// Associations, locations and tracking all depend on the item, so all three are rebuilt in
        /// the same order as in the Load handler.
        /// </summary>
        private void comboBoxItem_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_inLoadProcess)
            {
                _itemGuid = comboBoxItem.SelectedValue as string;
                FillPrinterAssociations();
                FillItemLocations();
                FillTracking();
            }
        }

        /// <summary>
        /// Only the replacement candidates depend on the printer; the locations and tracking belong
        /// to the item.
        /// </summary>
        private void comboBoxPrinter_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_inLoadProcess)
            {
                _printerGuid = comboBoxPrinter.SelectedValue as string;
                FillPrinterAssociations();
            }
        }

        /// <summary>
        /// Continues when the location combo is hidden or has a selection. When replacing, the
        /// removal dialog is skipped only when the old association holds the same item and that
        /// item is at the Red level; otherwise the user decides where the old item goes. A Cancel
        /// from that dialog closes this form with Cancel, while any other result besides OK leaves
        /// the result at OK without updating ItemMovedBackToInventory.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (comboBoxLocation.Visible == false || comboBoxLocation.SelectedIndex>=0)
            {
                System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.OK;

                //if replacing item
                if (radioButtonReplaceItem.Checked)
                {
                    // ReplaceItemGuid holds an AssociationGuid, so it is looked up as an
                    // association row.
                    NetworkDataSet.ItemAssociationRow oldItemAssociationRow = _inventoryManager.FindItemAssociationRow(ReplaceItemGuid);

                    if (_itemGuid != oldItemAssociationRow.ItemGuid ||
                        GetUsageLevel(oldItemAssociationRow) != UsageLevel.Red)
                    {
                        //move existing item to location
                        RemoveItemFromPrinterForm removeItemFromPrinterForm = new RemoveItemFromPrinterForm();
                        removeItemFromPrinterForm.AssociationGuid = ReplaceItemGuid;
                        System.Windows.Forms.DialogResult removeDialogResult = removeItemFromPrinterForm.ShowDialog(this);

                        //if cancel, return
                        if (removeDialogResult == System.Windows.Forms.DialogResult.Cancel)
                        {
                            result = System.Windows.Forms.DialogResult.Cancel;
                        }
                        else if (removeDialogResult == System.Windows.Forms.DialogResult.OK)
                        {
                            _itemMovedBackToInventory = removeItemFromPrinterForm.ItemMovedBackToInventory;
                        }
                    }
                }

                //if ok, store new default in registry, close
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    // Saving the location text is what lets GetDefaultLocation offer it the next
                    // time, for any item that has no DefaultLocation of its own.
                    using (RegistryKey key = RegistryUtility.CreateKey("UserRoot:MRU"))
                    {
                        key.SetValue("Inventory Location", comboBoxLocation.Text);
                    }
                }

                // This becomes the value ShowDialog returns to the caller.
                this.DialogResult = result;
                Close();
            }
            else
            {
                // Reached only when the location combo is visible but nothing in it is selected.
                MessageUtility.Error(Resources.noLocationChosen);
            }            
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            HelpUtility.ShowTopic("MoveItemToPrinterForm.html");
        }

        /// <summary>
        /// Keeps the current usage no higher than the estimated maximum; NumericUpDown brings its
        /// Value down when Maximum drops below it. This also runs in percentage mode and replaces
        /// the 100 limit set there.
        /// </summary>
        private void numericUpDownEstimatedTotal_ValueChanged(object sender, EventArgs e)
        {
            numericCurrentUsage.Maximum = numericEstimatedMaximum.Value;
        }

        /// <summary>
        /// A tracking value not listed here leaves the units label empty.
        /// </summary>
        private void SetEstimatedMaximumUnits(string currentTracking)
        {
            string label = "";
            switch (currentTracking)
            {
                case "Pages":
                    label=Resources.measurementAbbrevPages;
                    break;
                case "Meters":
                    label=Resources.measurementAbbrevMeters;
                    break;
                case "Centimeters":
                    label=Resources.measurementAbbrevCentimeters;
                    break;
                case "Inches":
                    label=Resources.measurementAbbrevInches;
                    break;
                case "Feet":
                    label=Resources.measurementAbbrevFeet;
                    break;
                case "Weeks":
                    label=Resources.measurementAbbrevWeeks;
                    break;
                case "Days":
                    label=Resources.measurementAbbrevDays;
                    break;
            }

            labelEstimatedMaximumUnits.Text = label;
        }

        /// <summary>
        /// Builds the current-usage caption from currentUsageLabelFormat and a phrase chosen by
        /// display mode and unit. The units beside it copy the estimated maximum units, except that
        /// percentage mode shows Resources.percent. An unrecognised display mode leaves the caption
        /// empty but still copies the units.
        /// </summary>
        private void SetCurrentUsageLabel(string currentTracking, string displayAs)
        {
            string currentUsageLabel = "";
            string estimatedMaximumUnitsLabel = labelEstimatedMaximumUnits.Text;

            switch (displayAs)
            {
                case "LifetimeUsed":
                case "LengthUsed":
                    switch (currentTracking)
                    {
                        case "Pages":
                            currentUsageLabel = String.Format(Resources.currentUsageLabelFormat, Resources.pagesPrinted);
                            break;
                        case "Inches":
                        case "Centimeters":
                        case "Meters":
                        case "Feet":
                            currentUsageLabel = String.Format(Resources.currentUsageLabelFormat, Resources.lengthPrinted);
                            break;
                        case "Weeks":
                        case "Days":
                            currentUsageLabel = String.Format(Resources.currentUsageLabelFormat, Resources.timeUsed);
                            break;
                    }
                    break;
                case "LifetimeRemaining":
                case "LengthRemaining":
                    switch (currentTracking)
                    {
                        case "Pages":
                            currentUsageLabel = String.Format(Resources.currentUsageLabelFormat, Resources.pagesRemaining);
                            break;
                        case "Inches":
                        case "Centimeters":
                        case "Meters":
                        case "Feet":
                            currentUsageLabel = String.Format(Resources.currentUsageLabelFormat, Resources.lengthRemaining);
                            break;
                        case "Weeks":
                        case "Days":
                            currentUsageLabel = String.Format(Resources.currentUsageLabelFormat, Resources.timeRemaining);
                            break;
                    }
                    break;
                case "PercentageRemaining":
                    currentUsageLabel = String.Format(Resources.currentUsageLabelFormat, Resources.percentRemaining);
                    estimatedMaximumUnitsLabel = Resources.percent;
                    break;
            }

            labelCurrentUsage.Text = currentUsageLabel;
            labelCurrentUsageUnits.Text = estimatedMaximumUnitsLabel;
        }

        /// <summary>
        /// Prefers the item's own DefaultLocation and falls back to the most recent location saved
        /// by buttonOK_Click. Registry errors are traced and ignored, and when neither source has a
        /// value the result is "", which leaves FillItemLocations at index 0.
        /// </summary>
        private string GetDefaultLocation()
        {
            NetworkDataSet.ItemDefinitionRow itemDefinitionRow = _inventoryManager.FindItemDefinitionRow(_itemGuid);

            string location = "";

            //First check if there is a default location in the existing item
            if (!itemDefinitionRow.IsDefaultLocationNull())
            {
                location = itemDefinitionRow.DefaultLocation;
            }

            //Second check if there is a default location in the registry
            if (string.IsNullOrEmpty(location))
            {
                try
                {
                    string mostRecentLocation = null;
                    using (RegistryKey key = RegistryUtility.OpenKey("UserRoot:MRU"))
                    {
                        if (key != null)
                        {
                            mostRecentLocation = key.GetValue("Inventory Location") as string;
                        }
                    }

                    if (!string.IsNullOrEmpty(mostRecentLocation))
                    {
                        location = mostRecentLocation;
                    }
                }
                catch (Exception ex)
                {
                    if (TraceControl.TraceLevelSwitch.TraceError)
                    {
                        Trace.TraceError("Error: MoveItemIntoPrinter.GetDefaultLocation().  Exception message: {0}\n", ex.Message);
                    }
                }
            }

            return location;
        }

        /// <summary>
        /// Checks an exact item match before a type match and a type match before a category match,
        /// so the most specific match decides the group and the usage level then picks its green,
        /// yellow or red variant. Incompatible is returned only when none of the three matches.
        /// </summary>
        private ReplacePriority GetReplacementPriority(
            NetworkDataSet.ItemDefinitionRow newItemDefinitionRow,
            NetworkDataSet.ItemDefinitionRow itemDefinitionRow,
            NetworkDataSet.ItemAssociationRow associationRow)
        {
            ReplacePriority priority = ReplacePriority.Incompatible;

            if (newItemDefinitionRow.ItemGuid == itemDefinitionRow.ItemGuid)
            {
                //same item yellow or red...or green?
                UsageLevel usageLevel = GetUsageLevel(associationRow);
                switch (usageLevel)
                {
                    case UsageLevel.Green:
                        priority = ReplacePriority.SameItem;
                        break;
                    case UsageLevel.Yellow:
                        priority = ReplacePriority.YellowSameItem;
                        break;
                    case UsageLevel.Red:
                        priority = ReplacePriority.RedSameItem;
                        break;
                }
            }
            else if (newItemDefinitionRow.Type == itemDefinitionRow.Type)
            {                
                //same type yellow or red...or green?
                UsageLevel usageLevel = GetUsageLevel(associationRow);
                switch (usageLevel)
                {
                    case UsageLevel.Green:
                        priority = ReplacePriority.SameType;
                        break;
                    case UsageLevel.Yellow:
                        priority = ReplacePriority.YellowSameType;
                        break;
                    case UsageLevel.Red:
                        priority = ReplacePriority.RedSameType;
                        break;
                }
            }
            else if (newItemDefinitionRow.Category == itemDefinitionRow.Category)
            {
                //same category yellow or red...or green?
                UsageLevel usageLevel = GetUsageLevel(associationRow);
                switch (usageLevel)
                {
                    case UsageLevel.Green:
                        priority = ReplacePriority.SameCategory;
                        break;
                    case UsageLevel.Yellow:
                        priority = ReplacePriority.YellowSameCategory;
                        break;
                    case UsageLevel.Red:
                        priority = ReplacePriority.RedSameCategory;
                        break;
                }
            }

            return priority;
        }

        /// <summary>
        /// With no maximum the level is Green. Otherwise the values are converted to tracking units
        /// and truncated to int. For example, with maximum 100, yellow 80 and red 95, a usage of 90
        /// gives Yellow, and usage of 95 or 100 gives Red. The yellow and red thresholds are read
        /// only when usage is below the maximum.
        /// </summary>
        private UsageLevel GetUsageLevel(NetworkDataSet.ItemAssociationRow associationRow)
        {
            UsageLevel usageLevel = UsageLevel.Green;

            if (!associationRow.IsUsageLevelMaximumNull())
            {
                int maxUsageLevel = (int)InventoryUtility.ConvertToTrackingUnits(associationRow.Tracking, associationRow.UsageLevelMaximum);
                int currentUsage = (int)InventoryManager.Instance.GetAssociatedItemUsed(associationRow);

                if (currentUsage >= maxUsageLevel)
                {
                    usageLevel = UsageLevel.Red;
                }
                else
                {
                    int yellowUsageLevel = (int)InventoryUtility.ConvertToTrackingUnits(associationRow.Tracking, associationRow.UsageLevelYellow);
                    int redUsageLevel = (int)InventoryUtility.ConvertToTrackingUnits(associationRow.Tracking, associationRow.UsageLevelRed);

                    if (currentUsage >= redUsageLevel)
                    {
                        usageLevel = UsageLevel.Red;
                    }
                    else if (currentUsage >= yellowUsageLevel)
                    {
                        usageLevel = UsageLevel.Yellow;
                    }
                }
            }

            return usageLevel;
        }


        /// <summary>
        /// Moving focus into the replacement list selects Replace, since picking an entry there
        /// only matters when replacing.
        /// </summary>
        private void comboBoxReplace_Enter(object sender, EventArgs e)
        {
            radioButtonReplaceItem.Checked = true;
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Captions and layout come from the form's resources. The Cancel button carries
        /// DialogResult.Cancel, so it closes the form without running buttonOK_Click. The
        /// estimated-maximum control gets its 65536 cap and its ValueChanged handler here, and the
        /// Load handler is wired at the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MoveItemToPrinterForm));
            this.labelItem = new System.Windows.Forms.Label();
            this.labelPrinter = new System.Windows.Forms.Label();
            this.comboBoxItem = new System.Windows.Forms.ComboBox();
            this.comboBoxPrinter = new System.Windows.Forms.ComboBox();
            this.radioButtonAddItem = new System.Windows.Forms.RadioButton();
            this.radioButtonReplaceItem = new System.Windows.Forms.RadioButton();
            this.comboBoxReplace = new System.Windows.Forms.ComboBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCanel = new System.Windows.Forms.Button();
            this.labelLocation = new System.Windows.Forms.Label();
            this.comboBoxLocation = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxPrinterUsage = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.labelEstimatedMaximum = new System.Windows.Forms.Label();
            this.numericCurrentUsage = new System.Windows.Forms.NumericUpDown();
            this.labelCurrentUsage = new System.Windows.Forms.Label();
            this.numericEstimatedMaximum = new System.Windows.Forms.NumericUpDown();
            this.labelEstimatedMaximumUnits = new System.Windows.Forms.Label();
            this.labelCurrentUsageUnits = new System.Windows.Forms.Label();
            this.layoutButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBoxPrinterUsage.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericCurrentUsage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericEstimatedMaximum)).BeginInit();
            this.layoutButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelItem
            // 
            resources.ApplyResources(this.labelItem, "labelItem");
            this.labelItem.Name = "labelItem";
            // 
            // labelPrinter
            // 
            resources.ApplyResources(this.labelPrinter, "labelPrinter");
            this.labelPrinter.Name = "labelPrinter";
            // 
            // comboBoxItem
            // 
            resources.ApplyResources(this.comboBoxItem, "comboBoxItem");
            this.comboBoxItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxItem.FormattingEnabled = true;
            this.comboBoxItem.MinimumSize = new System.Drawing.Size(200, 0);
            this.comboBoxItem.Name = "comboBoxItem";
            this.comboBoxItem.SelectedIndexChanged += new System.EventHandler(this.comboBoxItem_SelectedIndexChanged);
            // 
            // comboBoxPrinter
            // 
            resources.ApplyResources(this.comboBoxPrinter, "comboBoxPrinter");
            this.comboBoxPrinter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPrinter.FormattingEnabled = true;
            this.comboBoxPrinter.MinimumSize = new System.Drawing.Size(200, 0);
            this.comboBoxPrinter.Name = "comboBoxPrinter";
            this.comboBoxPrinter.SelectedIndexChanged += new System.EventHandler(this.comboBoxPrinter_SelectedIndexChanged);
            // 
            // radioButtonAddItem
            // 
            resources.ApplyResources(this.radioButtonAddItem, "radioButtonAddItem");
            this.radioButtonAddItem.Name = "radioButtonAddItem";
            this.radioButtonAddItem.TabStop = true;
            this.radioButtonAddItem.UseVisualStyleBackColor = true;
            // 
            // radioButtonReplaceItem
            // 
            resources.ApplyResources(this.radioButtonReplaceItem, "radioButtonReplaceItem");
            this.radioButtonReplaceItem.Name = "radioButtonReplaceItem";
            this.radioButtonReplaceItem.TabStop = true;
            this.radioButtonReplaceItem.UseVisualStyleBackColor = true;
            // 
            // comboBoxReplace
            // 
            resources.ApplyResources(this.comboBoxReplace, "comboBoxReplace");
            this.comboBoxReplace.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxReplace.FormattingEnabled = true;
            this.comboBoxReplace.MinimumSize = new System.Drawing.Size(200, 0);
            this.comboBoxReplace.Name = "comboBoxReplace";
            this.comboBoxReplace.Enter += new System.EventHandler(this.comboBoxReplace_Enter);
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCanel
            // 
            this.buttonCanel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCanel, "buttonCanel");
            this.buttonCanel.Name = "buttonCanel";
            this.buttonCanel.UseVisualStyleBackColor = true;
            // 
            // labelLocation
            // 
            resources.ApplyResources(this.labelLocation, "labelLocation");
            this.labelLocation.Name = "labelLocation";
            // 
            // comboBoxLocation
            // 
            resources.ApplyResources(this.comboBoxLocation, "comboBoxLocation");
            this.comboBoxLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLocation.FormattingEnabled = true;
            this.comboBoxLocation.MinimumSize = new System.Drawing.Size(200, 0);
            this.comboBoxLocation.Name = "comboBoxLocation";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.labelItem, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxLocation, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelLocation, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxPrinter, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelPrinter, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.groupBoxPrinterUsage, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.radioButtonAddItem, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxItem, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.radioButtonReplaceItem, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.layoutButtons, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxReplace, 1, 4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // groupBoxPrinterUsage
            // 
            resources.ApplyResources(this.groupBoxPrinterUsage, "groupBoxPrinterUsage");
            this.tableLayoutPanel1.SetColumnSpan(this.groupBoxPrinterUsage, 2);
            this.groupBoxPrinterUsage.Controls.Add(this.tableLayoutPanel2);
            this.groupBoxPrinterUsage.Name = "groupBoxPrinterUsage";
            this.groupBoxPrinterUsage.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.labelEstimatedMaximum, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.numericCurrentUsage, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.labelCurrentUsage, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.numericEstimatedMaximum, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelEstimatedMaximumUnits, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelCurrentUsageUnits, 2, 1);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // labelEstimatedMaximum
            // 
            resources.ApplyResources(this.labelEstimatedMaximum, "labelEstimatedMaximum");
            this.labelEstimatedMaximum.Name = "labelEstimatedMaximum";
            // 
            // numericCurrentUsage
            // 
            resources.ApplyResources(this.numericCurrentUsage, "numericCurrentUsage");
            this.numericCurrentUsage.Name = "numericCurrentUsage";
            // 
            // labelCurrentUsage
            // 
            resources.ApplyResources(this.labelCurrentUsage, "labelCurrentUsage");
            this.labelCurrentUsage.Name = "labelCurrentUsage";
            // 
            // numericEstimatedMaximum
            // 
            resources.ApplyResources(this.numericEstimatedMaximum, "numericEstimatedMaximum");
            this.numericEstimatedMaximum.Maximum = new decimal(new int[] {
            65536,
            0,
            0,
            0});
            this.numericEstimatedMaximum.Name = "numericEstimatedMaximum";
            this.numericEstimatedMaximum.ValueChanged += new System.EventHandler(this.numericUpDownEstimatedTotal_ValueChanged);
            // 
            // labelEstimatedMaximumUnits
            // 
            resources.ApplyResources(this.labelEstimatedMaximumUnits, "labelEstimatedMaximumUnits");
            this.labelEstimatedMaximumUnits.Name = "labelEstimatedMaximumUnits";
            // 
            // labelCurrentUsageUnits
            // 
            resources.ApplyResources(this.labelCurrentUsageUnits, "labelCurrentUsageUnits");
            this.labelCurrentUsageUnits.Name = "labelCurrentUsageUnits";
            // 
            // layoutButtons
            // 
            resources.ApplyResources(this.layoutButtons, "layoutButtons");
            this.tableLayoutPanel1.SetColumnSpan(this.layoutButtons, 2);
            this.layoutButtons.Controls.Add(this.buttonHelp);
            this.layoutButtons.Controls.Add(this.buttonCanel);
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
            // MoveItemToPrinterForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCanel;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "MoveItemToPrinterForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.LoadIntoPrinterForm_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.groupBoxPrinterUsage.ResumeLayout(false);
            this.groupBoxPrinterUsage.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericCurrentUsage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericEstimatedMaximum)).EndInit();
            this.layoutButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Sub Classes

        /// <summary>
        /// Extends ComboBoxData with the ReplacePriority computed for one association, so each
        /// replacement entry keeps its ranking alongside its text and AssociationGuid.
        /// </summary>
        private class comboBoxOptionsReplace : ComboBoxData
        {
            private ReplacePriority _replacePriority;

            public comboBoxOptionsReplace(string displayMember, string valueMember, ReplacePriority replacePriority) :
                base(displayMember, valueMember)
            {
                _replacePriority = replacePriority;
            }

            public ReplacePriority Priority
            {
                get
                {
                    return _replacePriority;
                }
            }
        }

        #endregion
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;
using Maestro.Application.Properties;

namespace Maestro.Application.Inventory
{
    /// <summary>
    /// Edits an inventory item definition: its name (required and unique), part number, type,
    /// default location and notes, how its use is tracked and its levels. OK writes the fields
    /// into Item.
    /// </summary>
    public class ItemPropertiesForm : Form
    {
        private static readonly string[] TrackingUnits = { "Pages", "Meters", "Centimeters", "Inches", "Feet", "Days", "Weeks" };
        private static readonly string[] DisplayModes = { "PercentageRemaining", "LengthRemaining", "LengthUsed", "LifetimeRemaining", "LifetimeUsed" };

        private NetworkDataSet.ItemDefinitionRow _item;
        private bool _canModifyItem = true;
        private bool _canModifyStoreroomLevels = true;

        private TableLayoutPanel layout = new TableLayoutPanel();
        private TextBox textBoxDescription = new TextBox();
        private TextBox textBoxPartNumber = new TextBox();
        private ComboBox comboBoxType = new ComboBox();
        private ComboBox comboBoxDefaultLocation = new ComboBox();
        private TextBox textBoxNotes = new TextBox();
        private CheckBox checkBoxTracking = new CheckBox();
        private ComboBox comboBoxTracking = new ComboBox();
        private ComboBox comboBoxDisplayAs = new ComboBox();
        private NumericUpDown numericMaximum = new NumericUpDown();
        private CheckBox checkBoxLowLevel = new CheckBox();
        private NumericUpDown numericLowLevel = new NumericUpDown();
        private CheckBox checkBoxCriticalLevel = new CheckBox();
        private NumericUpDown numericCriticalLevel = new NumericUpDown();
        private NumericUpDown numericInventoryWarning = new NumericUpDown();
        private Button buttonOK = new Button();
        private Button buttonCancel = new Button();

        public ItemPropertiesForm()
        {
            InitializeComponent();
        }

        public NetworkDataSet.ItemDefinitionRow Item
        {
            get { return _item; }
            set { _item = value; }
        }

        public bool CanModifyItem
        {
            set { _canModifyItem = value; }
        }

        public bool CanModifyStoreroomLevels
        {
            set { _canModifyStoreroomLevels = value; }
        }

        private void InitializeComponent()
        {
            comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxTracking.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxTracking.Items.AddRange(TrackingUnits);
            comboBoxDisplayAs.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxDisplayAs.Items.AddRange(DisplayModes);
            textBoxNotes.Multiline = true;
            textBoxNotes.Height = 48;
            foreach (NumericUpDown numeric in new NumericUpDown[] { numericMaximum, numericLowLevel, numericCriticalLevel, numericInventoryWarning })
            {
                numeric.Maximum = 100000000;
                numeric.DecimalPlaces = numeric == numericInventoryWarning ? 0 : 1;
            }
            checkBoxTracking.Text = Resources._Item + " " + Resources.units;
            checkBoxLowLevel.Text = Resources._LowLevel;
            checkBoxCriticalLevel.Text = Resources._CriticalLevel;

            layout.ColumnCount = 2;
            layout.Dock = DockStyle.Fill;
            layout.Padding = new Padding(8);
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 140));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            AddRow(Resources._Description, textBoxDescription);
            AddRow(Resources._PartNumber, textBoxPartNumber);
            AddRow(Resources._Type, comboBoxType);
            AddRow(Resources.defaultLocation, comboBoxDefaultLocation);
            AddRow(Resources._Notes, textBoxNotes);
            AddRow((Control)null, checkBoxTracking);
            AddRow(Resources.units, comboBoxTracking);
            AddRow(Resources._Status, comboBoxDisplayAs);
            AddRow(Resources.estimatedMaximum, numericMaximum);
            AddRow(checkBoxLowLevel, numericLowLevel);
            AddRow(checkBoxCriticalLevel, numericCriticalLevel);
            AddRow(Resources._TotalStock + " " + Resources._LowLevel, numericInventoryWarning);

            buttonOK.Text = Resources._OK;
            buttonOK.Click += new EventHandler(buttonOK_Click);
            buttonCancel.Text = "Cancel";
            buttonCancel.DialogResult = DialogResult.Cancel;
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 36;
            buttons.Controls.Add(buttonCancel);
            buttons.Controls.Add(buttonOK);

            Controls.Add(layout);
            Controls.Add(buttons);
            Text = Resources.properties;
            ClientSize = new Size(440, 440);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            Load += new EventHandler(ItemPropertiesForm_Load);
        }

        private void AddRow(string label, Control control)
        {
            AddRow(label == null ? null : new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, control);
        }

        private void AddRow(Control label, Control control)
        {
            control.Dock = DockStyle.Fill;
            if (label != null)
                layout.Controls.Add(label, 0, layout.RowCount);
            layout.Controls.Add(control, 1, layout.RowCount);
            layout.RowCount++;
        }

        private void ItemPropertiesForm_Load(object sender, EventArgs e)
        {
            InventoryManager inventoryManager = InventoryManager.Instance;
            foreach (NetworkDataSet.ItemTypeRow typeRow in inventoryManager.GetItemTypes().ItemType.Select("Deleted = 'false'", "DisplayOrder ASC"))
                comboBoxType.Items.Add(typeRow.Type);
            comboBoxDefaultLocation.Items.Add("");
            foreach (NetworkDataSet.ItemLocationRow locationRow in inventoryManager.GetItemLocations())
                comboBoxDefaultLocation.Items.Add(locationRow.Location);

            textBoxDescription.Text = ColumnText(_item, "Description");
            textBoxPartNumber.Text = ColumnText(_item, "PartNumber");
            comboBoxType.Text = ColumnText(_item, "Type");
            comboBoxDefaultLocation.Text = ColumnText(_item, "DefaultLocation");
            textBoxNotes.Text = ColumnText(_item, "Notes");
            checkBoxTracking.Checked = !_item.IsNull("TrackingEnabled") && _item.TrackingEnabled;
            comboBoxTracking.Text = _item.IsNull("Tracking") ? TrackingUnits[0] : _item.Tracking;
            comboBoxDisplayAs.Text = _item.IsNull("DisplayAs") ? DisplayModes[0] : _item.DisplayAs;
            numericMaximum.Value = Level("UsageLevelMaximum");
            checkBoxLowLevel.Checked = !_item.IsNull("UsageLevelYellowEnabled") && _item.UsageLevelYellowEnabled;
            numericLowLevel.Value = Level("UsageLevelYellow");
            checkBoxCriticalLevel.Checked = !_item.IsNull("UsageLevelRedEnabled") && _item.UsageLevelRedEnabled;
            numericCriticalLevel.Value = Level("UsageLevelRed");
            numericInventoryWarning.Value = _item.IsNull("InventoryLevelWarning") ? 0 : _item.InventoryLevelWarning;

            foreach (Control control in layout.Controls)
                control.Enabled = _canModifyItem;
            numericInventoryWarning.Enabled = _canModifyStoreroomLevels;
        }

        private static string ColumnText(NetworkDataSet.ItemDefinitionRow row, string column)
        {
            return row.IsNull(column) ? "" : (string)row[column];
        }

        // A level shown in the tracking unit; the row keeps base units.
        private decimal Level(string column)
        {
            return _item.IsNull(column) ? 0 : (decimal)InventoryUtility.ConvertToTrackingUnits(comboBoxTracking.Text, (double)_item[column]);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            string description = textBoxDescription.Text.Trim();
            if (description.Length == 0)
            {
                MessageUtility.Error(Resources.itemDescriptionEmpty);
                return;
            }
            foreach (NetworkDataSet.ItemDefinitionRow row in InventoryManager.Instance.GetAllItemDefinitionRows())
            {
                if (row.ItemGuid != _item.ItemGuid && String.Equals(row.Description, description, StringComparison.CurrentCultureIgnoreCase))
                {
                    MessageUtility.Error(Resources.itemDescriptionNotUnique);
                    return;
                }
            }

            string tracking = comboBoxTracking.Text;
            _item.Description = description;
            _item.PartNumber = textBoxPartNumber.Text.Trim();
            _item.Type = comboBoxType.Text;
            NetworkDataSet.ItemTypeRow typeRow = InventoryManager.Instance.FindItemTypeByName(comboBoxType.Text);
            _item.Category = typeRow == null || typeRow.IsNull("Category") ? "" : typeRow.Category;
            if (comboBoxDefaultLocation.Text.Length > 0)
                _item.DefaultLocation = comboBoxDefaultLocation.Text;
            else
                _item["DefaultLocation"] = DBNull.Value;
            _item.Notes = textBoxNotes.Text;
            _item.TrackingEnabled = checkBoxTracking.Checked;
            _item.Tracking = tracking;
            _item.DisplayAs = comboBoxDisplayAs.Text;
            _item.UsageLevelMaximum = InventoryUtility.ConvertToBaseUnits(tracking, (double)numericMaximum.Value);
            _item.UsageLevelYellowEnabled = checkBoxLowLevel.Checked;
            _item.UsageLevelYellow = InventoryUtility.ConvertToBaseUnits(tracking, (double)numericLowLevel.Value);
            _item.UsageLevelRedEnabled = checkBoxCriticalLevel.Checked;
            _item.UsageLevelRed = InventoryUtility.ConvertToBaseUnits(tracking, (double)numericCriticalLevel.Value);
            _item.InventoryLevelWarning = (int)numericInventoryWarning.Value;
            foreach (string flag in new string[] { "UsageAlertEnabled", "UsageAlertReminderEnabled", "InventoryAlertEnabled", "InventoryAlertEventGenerated", "InventoryAlertReminderEnabled" })
            {
                if (_item.IsNull(flag))
                    _item[flag] = false;
            }
            _item.LastUpdatedTicks = DateTime.UtcNow.Ticks;

            DialogResult = DialogResult.OK;
        }
    }
}

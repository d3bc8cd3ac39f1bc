using System;
using System.Drawing;
using System.Windows.Forms;
using Maestro.Application.Properties;

namespace Maestro.Application.Inventory
{
    /// <summary>
    /// Corrects how much of an installed item has been used: the adjustment of its association
    /// is set so that the usage shown becomes the amount entered (in the item's tracking unit).
    /// </summary>
    public class ItemUsageForm : Form
    {
        private NetworkDataSet.ItemAssociationRow _association;
        private NumericUpDown numericUsed = new NumericUpDown();
        private Label labelMaximum = new Label();

        public ItemUsageForm(string associationGuid)
        {
            _association = InventoryManager.Instance.FindItemAssociationRow(associationGuid);
            NetworkDataSet.ItemDefinitionRow item = InventoryManager.Instance.FindItemDefinitionRow(_association.ItemGuid);
            string tracking = _association.Tracking;

            numericUsed.DecimalPlaces = InventoryUtility.GetDecimalPlacesForTotal(tracking);
            numericUsed.Maximum = 100000000;
            numericUsed.Value = (decimal)Math.Max(0, InventoryUtility.ConvertToTrackingUnits(tracking, InventoryManager.Instance.GetAssociatedItemUsed_Unadjusted(_association) + _association.UsageLevelAdjustment));
            labelMaximum.Text = Resources.estimatedMaximum + ": " + InventoryUtility.ConvertToTrackingUnits(tracking, _association.UsageLevelMaximum).ToString("F" + numericUsed.DecimalPlaces) + " " + tracking;
            labelMaximum.AutoSize = true;

            TableLayoutPanel layout = new TableLayoutPanel { ColumnCount = 2, Dock = DockStyle.Fill, Padding = new Padding(8) };
            layout.Controls.Add(new Label { Text = Resources._Item, AutoSize = true }, 0, 0);
            layout.Controls.Add(new Label { Text = item == null ? "" : item.Description, AutoSize = true }, 1, 0);
            layout.Controls.Add(labelMaximum, 1, 1);
            layout.Controls.Add(new Label { Text = Resources.timeUsed, AutoSize = true }, 0, 2);
            layout.Controls.Add(numericUsed, 1, 2);

            Button buttonOK = new Button { Text = Resources._OK, DialogResult = DialogResult.OK };
            buttonOK.Click += new EventHandler(buttonOK_Click);
            Button buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Bottom, Height = 36 };
            buttons.Controls.Add(buttonCancel);
            buttons.Controls.Add(buttonOK);

            Controls.Add(layout);
            Controls.Add(buttons);
            Text = Resources.buttonUsage;
            ClientSize = new Size(360, 150);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            double used = InventoryUtility.ConvertToBaseUnits(_association.Tracking, (double)numericUsed.Value);
            _association.UsageLevelAdjustment = used - InventoryManager.Instance.GetAssociatedItemUsed_Unadjusted(_association);
            _association.LastUpdatedTicks = DateTime.UtcNow.Ticks;
        }
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;
using Maestro.Application.Properties;

namespace Maestro.Application.Inventory
{
    /// <summary>
    /// Asks which item was received when a part number matches no item, or more than one.
    /// </summary>
    public class UnknownPartNumberForm : Form
    {
        private string _partNumber;
        private bool _duplicatePartNumber;
        private Label labelMessage = new Label();
        private ListView listItems = new ListView();
        private Button buttonOK = new Button();
        private Button buttonCancel = new Button();

        public UnknownPartNumberForm(string partNumber)
        {
            _partNumber = partNumber;

            labelMessage.Dock = DockStyle.Top;
            labelMessage.Height = 40;
            listItems.View = View.Details;
            listItems.FullRowSelect = true;
            listItems.MultiSelect = false;
            listItems.HideSelection = false;
            listItems.Dock = DockStyle.Fill;
            listItems.Columns.Add(Resources._Description, 220);
            listItems.Columns.Add(Resources._PartNumber, 120);
            listItems.DoubleClick += delegate { if (buttonOK.Enabled) DialogResult = DialogResult.OK; };
            listItems.SelectedIndexChanged += delegate { buttonOK.Enabled = listItems.SelectedItems.Count == 1; };

            buttonOK.Text = Resources._OK;
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Enabled = false;
            buttonCancel.Text = "Cancel";
            buttonCancel.DialogResult = DialogResult.Cancel;
            FlowLayoutPanel buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Bottom, Height = 36 };
            buttons.Controls.Add(buttonCancel);
            buttons.Controls.Add(buttonOK);

            Controls.Add(listItems);
            Controls.Add(labelMessage);
            Controls.Add(buttons);
            Text = Resources._PartNumber;
            ClientSize = new Size(400, 300);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            Load += new EventHandler(UnknownPartNumberForm_Load);
        }

        public bool DuplicatePartNumber
        {
            set { _duplicatePartNumber = value; }
        }

        /// <summary>
        /// The chosen item.
        /// </summary>
        public string ItemGuid
        {
            get { return listItems.SelectedItems.Count == 1 ? (string)listItems.SelectedItems[0].Tag : null; }
        }

        private void UnknownPartNumberForm_Load(object sender, EventArgs e)
        {
            labelMessage.Text = String.Format(_duplicatePartNumber ? Resources.duplicatePartNumber : Resources.partNumberNotFound, _partNumber);
            foreach (NetworkDataSet.ItemDefinitionRow row in InventoryManager.Instance.GetAllItemDefinitionRows())
            {
                // A duplicated number lists only the items that carry it.
                if (_duplicatePartNumber && row.PartNumber != _partNumber)
                    continue;
                ListViewItem item = new ListViewItem(new string[] { row.Description, row.IsNull("PartNumber") ? "" : row.PartNumber });
                item.Tag = row.ItemGuid;
                listItems.Items.Add(item);
            }
        }
    }
}

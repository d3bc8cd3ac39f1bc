using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Maestro.Application.Controls
{
    /// <summary>
    /// A read-only list of names and values for one or more objects; a value that differs between
    /// the objects is shown as the form's multiple-values text.
    /// </summary>
    public class PropertyListForm : Form
    {
        private ListView _list;
        private string _multipleValuesText;

        public PropertyListForm(string multipleValuesText)
        {
            _multipleValuesText = multipleValuesText;
            _list = new ListView();
            _list.View = View.Details;
            _list.FullRowSelect = true;
            _list.HeaderStyle = ColumnHeaderStyle.None;
            _list.Columns.Add("", 160);
            _list.Columns.Add("", 300);
            _list.Dock = DockStyle.Fill;

            Button closeButton = new Button();
            closeButton.Text = Properties.Resources._OK;
            closeButton.DialogResult = DialogResult.OK;
            closeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            closeButton.Location = new Point(390, 8);
            closeButton.Click += delegate { Close(); };
            Panel buttonPanel = new Panel();
            buttonPanel.Dock = DockStyle.Bottom;
            buttonPanel.Size = new Size(480, 40);
            buttonPanel.Controls.Add(closeButton);

            Controls.Add(_list);
            Controls.Add(buttonPanel);
            ClientSize = new Size(480, 360);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            AcceptButton = closeButton;
            CancelButton = closeButton;
        }

        public ListView List
        {
            get { return _list; }
        }

        protected void ClearProperties()
        {
            _list.Items.Clear();
        }

        protected void AddProperty(string name, IEnumerable<string> values)
        {
            string shown = null;
            foreach (string value in values)
            {
                if (shown == null)
                    shown = value;
                else if (shown != value)
                {
                    shown = _multipleValuesText;
                    break;
                }
            }
            _list.Items.Add(new ListViewItem(new string[] { name, shown ?? "" }));
        }

        /// <summary>
        /// The column's value in each row, "" for null.
        /// </summary>
        protected static IEnumerable<string> Values(System.Data.DataTable table, string column)
        {
            foreach (System.Data.DataRow row in table.Rows)
                yield return row.IsNull(column) ? "" : Convert.ToString(row[column]);
        }
    }
}

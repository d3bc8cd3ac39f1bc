using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Seagull.Librarian.Core;
using Seagull.Librarian.Controls;
using LibrarianResources = global::Librarian.Properties.Resources;

namespace Seagull.Librarian
{
    /// <summary>
    /// Asks the user to confirm a risky action; OK carries the AcceptButtonText.
    /// </summary>
    public class CustomMessageForm : DialogForm
    {
        readonly Label _message = new Label { AutoSize = false, Height = 100 };
        readonly Button _accept;

        public CustomMessageForm()
            : base(Identity.Product.Name)
        {
            AddRow(_message);
            AddButton(LibrarianResources.buttonCancel, DialogResult.Cancel);
            _accept = AddButton("OK", DialogResult.OK);
        }

        public string Message
        {
            get { return _message.Text; }
            set { _message.Text = value; }
        }

        public string AcceptButtonText
        {
            get { return _accept.Text; }
            set { _accept.Text = value; }
        }
    }

    /// <summary>
    /// Asks whether to overwrite a file: Yes, Yes to All (YesToAll) or Cancel.
    /// </summary>
    public class MultiplyFileConfirmationForm : DialogForm
    {
        public MultiplyFileConfirmationForm(string message, string caption)
            : base(caption)
        {
            AddRow(new Label { Text = message, AutoSize = false, Height = 100 });
            AddButton("Cancel", DialogResult.Cancel);
            AddButton("Yes to All", DialogResult.Yes).Click += (sender, e) => YesToAll = true;
            AcceptButton = AddButton("Yes", DialogResult.Yes);
        }

        public bool YesToAll { get; private set; }
    }

    /// <summary>
    /// Lists the workflow states no file can reach. OK returns to the workflow setup; Cancel saves
    /// the workflow as it is.
    /// </summary>
    public class UnusedStatesForm : DialogForm
    {
        readonly ListBox _states = new ListBox { Height = 90 };

        public UnusedStatesForm()
            : base(LibrarianResources.workflowTitle)
        {
            ClientSize = new Size(420, 260);
            AddRow(new Label { Text = LibrarianResources.unusedStatesHeader, Height = 24 });
            AddRow(_states);
            AddRow(new Label { Text = LibrarianResources.unusedStatesExplanation, AutoSize = false, Height = 60 });
            AddButton("Cancel", DialogResult.Cancel);
            AddButton("OK", DialogResult.OK);
        }

        public List<global::Librarian.uFileState> States
        {
            set
            {
                _states.Items.Clear();
                foreach (global::Librarian.uFileState state in value)
                    _states.Items.Add(state.Name);
            }
        }
    }

    /// <summary>
    /// Shows the properties of a folder, file, revision or history entry.
    /// </summary>
    public class PropertyForm : DialogForm
    {
        public PropertyForm(string path)
            : this(new Vault().Get(path, AllButData(), false))
        {
        }

        public PropertyForm(VaultItem item)
            : base(LibrarianResources.properties)
        {
            ClientSize = new Size(460, 420);
            ListView list = new ListView { View = View.Details, FullRowSelect = true, Dock = DockStyle.Fill, HeaderStyle = ColumnHeaderStyle.None };
            list.Columns.Add("", 150);
            list.Columns.Add("", 280);
            foreach (VaultItem.Property key in item.Keys)
            {
                object value = item[key];
                byte[] data = value as byte[];
                string text = data != null ? Utility.ToHumanReadableBytes(data.Length) : value == null ? string.Empty : value.ToString();
                list.Items.Add(new ListViewItem(new string[] { key.ToString(), text }));
            }
            Controls.Add(list);
            list.BringToFront();
            AddButton("OK", DialogResult.OK);
        }

        static VaultItem AllButData()
        {
            VaultItem request = new VaultItem();
            foreach (VaultItem.Property property in System.Enum.GetValues(typeof(VaultItem.Property)))
            {
                if (property != VaultItem.Property.Filedata && property != VaultItem.Property.PreviewData)
                    request[property] = null;
            }
            return request;
        }
    }
}

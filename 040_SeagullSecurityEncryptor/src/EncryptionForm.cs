using System;
using System.Drawing;
using System.Windows.Forms;

namespace Seagull.Security.Encryptor
{
    /// <summary>
    /// The list of label formats to change, and the buttons that set (1) or clear (0) their
    /// encryption through EncryptionManager. Each file's row shows the outcome of its task.
    /// </summary>
    internal class EncryptionForm : Form
    {
        internal const int Encrypted = 1;
        internal const int NotEncrypted = 0;

        private ListView _files = new ListView();
        private Button _add = new Button();
        private Button _remove = new Button();
        private Button _encrypt = new Button();
        private Button _decrypt = new Button();
        private Button _close = new Button();
        private DelegateEncryption _completed;
        private DelegateError _error;

        public EncryptionForm()
        {
            Text = "Label Format Encryptor";
            ClientSize = new Size(560, 320);
            MinimumSize = new Size(400, 240);
            StartPosition = FormStartPosition.CenterScreen;

            _files.SetBounds(10, 10, 430, 300);
            _files.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _files.View = View.Details;
            _files.FullRowSelect = true;
            _files.HideSelection = false;
            _files.Columns.Add("Label format", 300);
            _files.Columns.Add("Status", 120);

            int top = 10;
            foreach (Button button in new Button[] { _add, _remove, _encrypt, _decrypt, _close })
            {
                button.SetBounds(450, top, 100, 25);
                button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                top += button == _remove ? 45 : 30;
            }
            _add.Text = "&Add...";
            _remove.Text = "&Remove";
            _encrypt.Text = "&Encrypt";
            _decrypt.Text = "&Decrypt";
            _close.Text = "Close";
            _add.Click += delegate { ChooseFiles(); };
            _remove.Click += delegate
            {
                foreach (ListViewItem item in _files.SelectedItems)
                    item.Remove();
            };
            _encrypt.Click += delegate { Start(Encrypted); };
            _decrypt.Click += delegate { Start(NotEncrypted); };
            _close.Click += delegate { Close(); };
            CancelButton = _close;
            Controls.AddRange(new Control[] { _files, _add, _remove, _encrypt, _decrypt, _close });

            // Tasks end on the manager's threads; their results are shown on this form's thread.
            _completed = delegate(EncryptionTask task) { BeginInvoke(new DelegateEncryption(ShowResult), task); };
            _error = delegate(Exception ex) { BeginInvoke(new DelegateError(ShowError), ex); };
            EncryptionManager.Instance.TaskCompleted += _completed;
            EncryptionManager.Instance.Error += _error;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            EncryptionManager.Instance.TaskCompleted -= _completed;
            EncryptionManager.Instance.Error -= _error;
            base.OnFormClosed(e);
        }

        private void ChooseFiles()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = "Add Label Formats";
                dialog.Filter = "Label formats (*.btw)|*.btw|All files (*.*)|*.*";
                dialog.Multiselect = true;
                // A name that is not there is listed too; its task reports the failure.
                dialog.CheckFileExists = false;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    AddFiles(dialog.FileNames);
            }
        }

        internal void AddFiles(string[] fileNames)
        {
            foreach (string fileName in fileNames)
                _files.Items.Add(new ListViewItem(new string[] { fileName, "" }));
        }

        /// <summary>
        /// Queues a task for every listed file; the row keeps its task until the result comes.
        /// </summary>
        internal void Start(int encryption)
        {
            foreach (ListViewItem item in _files.Items)
            {
                SetEncryptionTask task = new SetEncryptionTask(item.Text, encryption);
                item.Tag = task;
                item.SubItems[1].Text = "Waiting";
                EncryptionManager.Instance.Add(task);
            }
        }

        private void ShowResult(EncryptionTask task)
        {
            foreach (ListViewItem item in _files.Items)
            {
                if (item.Tag == task)
                {
                    if (!task.Success)
                        item.SubItems[1].Text = "Failed";
                    else
                        item.SubItems[1].Text = task.Encryption == NotEncrypted ? "Decrypted" : "Encrypted";
                }
            }
        }

        private void ShowError(Exception ex)
        {
            MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        internal string StatusOf(string fileName)
        {
            foreach (ListViewItem item in _files.Items)
            {
                if (item.Text == fileName)
                    return item.SubItems[1].Text;
            }
            return null;
        }
    }
}

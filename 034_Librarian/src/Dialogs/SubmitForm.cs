using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Seagull.Librarian.Controls;
using Seagull.Librarian.Core;
using Seagull.Security;

namespace Seagull.Librarian
{
    /// <summary>
    /// Asks for the comment, and where the action sets one, the file state of an add, check-in,
    /// comment, state change or rollback of the given vault paths. When the system setup requires
    /// a comment on check-in, OK stays disabled until one is typed.
    /// </summary>
    public class SubmitForm : DialogForm
    {
        public enum SubmitMode
        {
            Put,
            Comment,
            EditComment,
            ChangeFileState,
            Rollback
        }

        readonly SubmitMode _mode;
        readonly TextBox _comments = new TextBox { Multiline = true, Height = 80, ScrollBars = ScrollBars.Vertical };
        readonly ComboBox _states = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        readonly CheckBox _leaveCheckedOut = new CheckBox { Text = "Keep checked out", Height = 24 };
        readonly Button _ok;
        readonly bool _commentRequired;

        public SubmitForm(string[] paths, SubmitMode mode)
            : base(Identity.Product.Name)
        {
            _mode = mode;
            ClientSize = new Size(460, 330);
            AddRow(Caption("Files:"));
            ListBox files = AddRow(new ListBox { Height = 70 });
            files.Items.AddRange(paths);
            AddRow(Caption("Comment:"));
            AddRow(_comments);

            List<FileState> states = mode == SubmitMode.Comment || mode == SubmitMode.EditComment ? new List<FileState>() : Choices(paths);
            if (states.Count > 0)
            {
                AddRow(Caption("File state:"));
                AddRow(_states);
                foreach (FileState state in states)
                {
                    _states.Items.Add(state);
                    if (state.DefaultOnCheckIn || _states.SelectedItem == null)
                        _states.SelectedItem = state;
                }
            }
            if (mode == SubmitMode.Put)
                AddRow(_leaveCheckedOut);

            AddButton("Cancel", DialogResult.Cancel);
            _ok = AddButton("OK", DialogResult.None);
            _ok.Click += ok_Click;
            _commentRequired = mode == SubmitMode.Put && VaultSettings.Load().RequireCommentOnCheckIn;
            _comments.TextChanged += (sender, e) => UpdateOk();
            UpdateOk();
            ActiveControl = _comments;
        }

        public string Comments
        {
            get { return _comments.Text; }
            set { _comments.Text = value; }
        }

        public bool LeaveCheckedOut
        {
            get { return _leaveCheckedOut.Checked; }
        }

        public FileState SelectedFileState
        {
            get { return _states.SelectedItem as FileState; }
        }

        void UpdateOk()
        {
            _ok.Enabled = !_commentRequired || _comments.Text.Trim().Length > 0;
        }

        /// <summary>
        /// The states the user may give: on add, check-in and rollback those allowed on check-in;
        /// on a state change those that may follow the file's current state.
        /// </summary>
        List<FileState> Choices(string[] paths)
        {
            List<FileState> choices = new List<FileState>();
            FileState current = _mode == SubmitMode.ChangeFileState && paths.Length > 0 ? new RepositoryClientSupport().GetCurrentState(paths[0]) : null;
            foreach (FileState state in new Workflow().GetStates())
            {
                bool allowed = _mode == SubmitMode.ChangeFileState
                    ? current == null || (state.Id != current.Id && System.Array.IndexOf(state.AllowedPreviousStates, current.Id) >= 0)
                    : state.AllowedOnCheckIn;
                if (allowed && global::Librarian.VaultManagerForm.HasPotentialPermission(StatePermission(state)))
                    choices.Add(state);
            }
            return choices;
        }

        static SecurityPermission StatePermission(FileState state)
        {
            return SecurityManager.GetSecurityPermission(SecurityApplication.LibrarianFileState, (uint)state.Id);
        }

        void ok_Click(object sender, System.EventArgs e)
        {
            if (_states.Items.Count > 0 && (SelectedFileState == null || !global::Librarian.VaultManagerForm.HasPermission(StatePermission(SelectedFileState))))
                return;
            DialogResult = DialogResult.OK;
        }
    }
}

/*
 * Edits three check-in and check-out options in a dialog. The caller sets the properties before
 * showing it, and the Load handler copies them into the check boxes. Each CheckedChanged handler
 * writes its box back into a field at once, so the properties track the boxes while the dialog is
 * open, whichever button closes it.
 */
using System;
using System.Windows.Forms;
using Seagull.Librarian;
using Seagull.Librarian.Core;

namespace Librarian
{
    public partial class SystemSetupForm : Form
    {
        /// <summary>
        /// These defaults of true match the designer's initial Checked state for all three boxes.
        /// </summary>
        private bool _confirmOnCheckOut = true;
        private bool _requiresComment = true;
        private bool _promptForCheckIn = true;

        public SystemSetupForm()
        {
            InitializeComponent();
        }

        #region Public properties

        public bool ConfirmOnCheckOut
        {
            get { return _confirmOnCheckOut; }
            set { _confirmOnCheckOut = value; }
        }

        public bool RequireCommentOnCheckIn
        {
            get { return _requiresComment; }
            set { _requiresComment = value; }
        }

        public bool PromptForCheckIn
        {
            get { return _promptForCheckIn; }
            set { _promptForCheckIn = value; }
        }

        #endregion

        private void SystemSetupForm_Load(object sender, EventArgs e)
        {
            // Initial check status
            this.checkBoxConfirmCheckout.Checked = _confirmOnCheckOut;
            this.checkBoxRequiresComments.Checked = _requiresComment;
            this.checkBoxPromptForCheckIn.Checked = _promptForCheckIn;
        }

        private void checkBoxConfirmCheckout_CheckedChanged(object sender, EventArgs e)
        {
            _confirmOnCheckOut = this.checkBoxConfirmCheckout.Checked;
        }

        private void checkBoxRequiresComments_CheckedChanged(object sender, EventArgs e)
        {
            _requiresComment = this.checkBoxRequiresComments.Checked;
        }

        private void checkBoxPromptForCheckIn_CheckedChanged(object sender, EventArgs e)
        {
            _promptForCheckIn = this.checkBoxPromptForCheckIn.Checked;
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            // Passes VaultManagerForm.Instance rather than this dialog to ShowTopic, together with
            // the topic page name.
            HelpUtility.ShowTopic(VaultManagerForm.Instance, "SystemSetupDialog.html");
        }
    }
}

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Seagull.Librarian.Core;
using Seagull.Security;

namespace Seagull.Librarian
{
    /// <summary>
    /// Messages to the user, titled with the product name.
    /// </summary>
    public static class Support
    {
        public static DialogResult ShowMessage(string message, MessageBoxIcon icon)
        {
            return ShowMessage(message, MessageBoxButtons.OK, icon, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult ShowMessage(string message, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return MessageBox.Show(global::Librarian.VaultManagerForm.Instance, message, Identity.Product.Name, buttons, icon, defaultButton);
        }

        /// <summary>
        /// Tells the user what went wrong: a refusal of the vault as a warning, anything else as an error.
        /// </summary>
        public static void HandleException(Exception exception)
        {
            ShowMessage(exception.Message, exception is VaultException ? MessageBoxIcon.Exclamation : MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Check-out tests on items the panes hold.
    /// </summary>
    public static class SupportApp
    {
        /// <summary>
        /// Checked out by the current user.
        /// </summary>
        public static bool IsFileCheckedOut(VaultItem item)
        {
            return item.Locked && string.Equals(item.LockUser, Utility.GetDomainUserName(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Checked out by anyone.
        /// </summary>
        public static bool IsFileLocked(VaultItem item)
        {
            return item.Locked;
        }

        /// <summary>
        /// True, after telling the user, when an item of the list is checked out.
        /// </summary>
        public static bool IsLocked(List<VaultItem> items)
        {
            foreach (VaultItem item in items)
            {
                if (IsFileLocked(item))
                {
                    Support.ShowMessage(string.Format(global::Librarian.Properties.Resources.fileLockedMessage, item.Name), MessageBoxIcon.Stop);
                    return true;
                }
            }
            return false;
        }
    }

    public class RepositoryClientSupport
    {
        /// <summary>
        /// The workflow state of the file (or of the revision the path names); null when it has none.
        /// </summary>
        public FileState GetCurrentState(string path)
        {
            VaultItem request = new VaultItem();
            request.State = null;
            string name = new Vault().Get(path, request, false).State;
            foreach (FileState state in new Workflow().GetStates())
            {
                if (state.Name == name)
                    return state;
            }
            return null;
        }
    }

    /// <summary>
    /// What Cut or Copy took, for the next Paste.
    /// </summary>
    public static class CopyPasteTracker
    {
        public enum OperationType
        {
            None,
            Cut,
            Copy
        }

        public static object Object { get; set; }
        public static OperationType Operation { get; set; }

        public static bool CanPaste
        {
            get { return Object != null && Operation != OperationType.None; }
        }
    }

    /// <summary>
    /// The vault's own permissions, asked of the security service as permissions of the
    /// Librarian application (IDs 1 to 5 with SecurityActions).
    /// </summary>
    public static class LibrarianPermissions
    {
        public static readonly SecurityPermission Write = SecurityManager.GetSecurityPermission(SecurityApplication.Librarian, 4);
        public static readonly SecurityPermission Purge = SecurityManager.GetSecurityPermission(SecurityApplication.Librarian, 5);
    }

    /// <summary>
    /// The permissions the file actions ask for.
    /// </summary>
    public static class SecurityActions
    {
        public static readonly SecurityPermission Read = SecurityManager.GetSecurityPermission(SecurityApplication.Librarian, 1);
        public static readonly SecurityPermission CheckOut = SecurityManager.GetSecurityPermission(SecurityApplication.Librarian, 2);
        public static readonly SecurityPermission Delete = SecurityManager.GetSecurityPermission(SecurityApplication.Librarian, 3);
    }
}

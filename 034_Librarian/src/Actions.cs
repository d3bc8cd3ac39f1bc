/*
 * Decides, before vault actions are offered, whether the current Windows user could possibly add,
 * check in, roll back or change the state of files, and whether the change-state menu item fits a
 * selection. Workflow states come from VaultManagerForm.Instance.WorkflowInterface.GetStates().
 * Each state's permission is obtained from SecurityManager.GetSecurityPermission and tested with
 * VaultManagerForm.HasPotentialPermission. When a permission check denies, an exclamation message
 * naming the user is shown and false is returned. A VaultException is passed to
 * Support.HandleException, and the method also returns false.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.Security.Principal;
using Seagull.Framework.General;
using Seagull.Security;
using Seagull.Librarian;
using Seagull.Librarian.Core;

namespace Librarian
{
    static class Actions
    {
        /// <summary>
        /// Needs the general AddFiles permission and then at least one workflow state that is
        /// allowed on check-in and whose own permission the user holds. For example, with state A
        /// not allowed on check-in and state B allowed and permitted, the loop skips A and returns
        /// true at B.
        /// </summary>
        public static bool CanPotentiallyAddFiles()
        {
            if (!VaultManagerForm.HasPotentialPermission(SecurityPermission.AddFiles))
            {
                // The denial message is built from the user's Windows account name, the
                // permission's display text and the Librarian application text.
                string message = string.Format(Properties.Resources.denyMessage, WindowsIdentity.GetCurrent().Name, SecurityManager.SecurityPermissionText(SecurityPermission.AddFiles), SecurityManager.SecurityApplicationText(SecurityApplication.Librarian));
                Seagull.Librarian.Support.ShowMessage(message, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return false;
            }

            try
            {
                ReadOnlyCollection<FileState> states = VaultManagerForm.Instance.WorkflowInterface.GetStates();
                // With no workflow states defined there is no state restriction, so the general
                // AddFiles permission alone is enough.
                if (states.Count == 0)
                {
                    return true;
                }

                SecurityPermission securityPermission;
                foreach (FileState state in states)
                {
                    if (state.AllowedOnCheckIn)
                    {
                        // A state's permission is keyed by the state Id, cast to uint, under the
                        // LibrarianFileState application.
                        securityPermission = SecurityManager.GetSecurityPermission(SecurityApplication.LibrarianFileState, (uint)state.Id);
                        if (VaultManagerForm.HasPotentialPermission(securityPermission))
                        {
                            return true;
                        }
                    }
                }

                // Reached only when no check-in state is permitted. After the message, control
                // falls through to the final return false.
                string message = string.Format(Properties.Resources.denyFileStatesMessage, WindowsIdentity.GetCurrent().Name, SecurityManager.SecurityApplicationText(SecurityApplication.Librarian));
                Seagull.Librarian.Support.ShowMessage(message, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
            catch (VaultException exception)
            {
                Support.HandleException(exception);
            }
            return false;
        }


        /// <summary>
        /// Check-in is judged by exactly the same rules as adding files.
        /// </summary>
        public static bool CanPotentiallyCheckInFiles()
        {
            return CanPotentiallyAddFiles();
        }

        /// <summary>
        /// Rollback is judged by exactly the same rules as adding files.
        /// </summary>
        public static bool CanPotentiallyRollbackFiles()
        {
            return CanPotentiallyAddFiles();
        }


        /// <summary>
        /// True when the user holds the permission of the first selected item's current state and
        /// the permission of at least one target state that can follow it. An item with no state
        /// may move to any permitted state.
        /// </summary>
        public static bool CanPotentiallyChangeState(List<VaultItem> selection)
        {
            try
            {
                SecurityManager.InitializeDynamicPermissions();
                ReadOnlyCollection<FileState> states = VaultManagerForm.Instance.WorkflowInterface.GetStates();

                // Only the first item is inspected. ShowChangeFileStateMenuItem returns false for
                // multi-selections whose states differ.
                FileState stateOriginal = VaultActions.GetFileState(selection[0]);
                bool canChangeToOriginal;
                if (stateOriginal == null)
                {
                    // An item without a state has no origin permission to require.
                    canChangeToOriginal = true;
                }
                else
                {
                    SecurityPermission securityPermissionOriginal = SecurityManager.GetSecurityPermission(SecurityApplication.LibrarianFileState, (uint)stateOriginal.Id);
                    canChangeToOriginal = VaultManagerForm.HasPotentialPermission(securityPermissionOriginal);
                }

                if (canChangeToOriginal)
                {
                    foreach (FileState state in states)
                    {
                        // Without an original state, the first state the user holds permission for
                        // is enough to return true.
                        if (stateOriginal == null)
                        {
                            SecurityPermission securityPermissionState = SecurityManager.GetSecurityPermission(SecurityApplication.LibrarianFileState, (uint)state.Id);
                            if (!VaultManagerForm.HasPotentialPermission(securityPermissionState))
                            {
                                continue;
                            }
                            return true;
                        }

                        // The current state itself is skipped. Another state is a target only if
                        // its AllowedPreviousStates lists the original Id. For example, original
                        // Id 2 and AllowedPreviousStates {1, 2} lead to that state's permission
                        // check.
                        if (stateOriginal != state)
                        {
                            foreach (int previousState in state.AllowedPreviousStates)
                            {
                                if (stateOriginal.Id == previousState)
                                {
                                    SecurityPermission securityPermissionState = SecurityManager.GetSecurityPermission(SecurityApplication.LibrarianFileState, (uint)state.Id);
                                    if (VaultManagerForm.HasPotentialPermission(securityPermissionState))
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }

                // Reached when the origin permission is missing or no reachable target is
                // permitted.
                string message = string.Format(Properties.Resources.denyChangeStateMessage, WindowsIdentity.GetCurrent().Name, SecurityManager.SecurityApplicationText(SecurityApplication.Librarian));
                Seagull.Librarian.Support.ShowMessage(message, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
            catch (VaultException exception)
            {
                Support.HandleException(exception);
            }
            return false;
        }


        /// <summary>
        /// Wraps the single item in a list so the selection rules are defined once.
        /// </summary>
        public static bool ShowChangeFileStateMenuItem(VaultItem selection)
        {
            List<VaultItem> list = new List<VaultItem>();
            list.Add(selection);
            return ShowChangeFileStateMenuItem(list);
        }

        /// <summary>
        /// Judges whether changing state makes sense, not whether it is permitted. It returns false
        /// for a null or empty selection, deleted items, mixed states, or when only one state
        /// exists and the selection is already in it.
        /// </summary>
        public static bool ShowChangeFileStateMenuItem(List<VaultItem> selection)
        {
            if (selection == null || selection.Count == 0)
            {
                return false;
            }

            try
            {
                ReadOnlyCollection<FileState> states = VaultManagerForm.Instance.WorkflowInterface.GetStates();
                if (states.Count == 0)
                {
                    // With no workflow states defined, the menu item is shown.
                    return true;
                }

                if (selection.Count == 1)
                {
                    if (selection[0].IsDeleted)
                    {
                        return false;
                    }

                    // With only one state defined and the item already in it, there is nowhere to
                    // move.
                    if (states.Count == 1)
                    {
                        FileState state = VaultActions.GetFileState(selection[0], states);
                        if (state == states[0])
                        {
                            return false;
                        }
                    }
                    return true;
                }


                // more files were selected, they should be the same state and not deleted
                FileState commonState = VaultActions.GetFileState(selection[0], states);
                // The loop also visits the first item, which trivially matches commonState.
                foreach (VaultItem item in selection)
                {
                    if (item.IsDeleted)
                    {
                        return false;
                    }

                    FileState state = VaultActions.GetFileState(item, states);
                    if (state != commonState)
                    {
                        return false;
                    }
                } 

                // The same single-state rule as for one item applies to the shared state of the
                // group.
                if(states.Count == 1)
                {
                    FileState state = VaultActions.GetFileState(selection[0], states);
                    if (state == states[0])
                    {
                        return false;
                    }
                }

                return true;
            }
            catch (VaultException exception)
            {
                // After the exception is handled, the menu item is hidden by the final return
                // false.
                Support.HandleException(exception);
            }
            return false;
        }


        private static FileState GetFileStateById(int id, ReadOnlyCollection<FileState> states)
        {
            foreach (FileState state in states)
            {
                if (state.Id == id)
                {
                    return state;
                }
            }

            return null;
        }
    }
}

/*
 * Lets the user edit a list of file states and the transitions allowed between them, then sends
 * only the differences to the workflow interface when OK is pressed. The constructor loads the
 * stored states twice: once as editable objects in _masterStateList, which are also the Tags of
 * the file-state list items, and once as untouched snapshots indexed by name and id, along with
 * the original id order. Every editing handler changes the working objects directly. Deletions of
 * stored states are recorded in _removedStates, and an import replaces the working list and is
 * later matched back to the snapshots by name. The OK handler validates the result, collects
 * deletions, mappings, additions, updates and ordering into a WorkflowChange, and runs it through
 * a background task while pumping messages until a completion event is signalled. While controls
 * are being refilled from code, _inWorkflowUpdate is set so that the checkbox and item-check
 * handlers ignore those changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Seagull.Librarian.Core;
using Seagull.Librarian;
using Seagull.BtSystem.Support;
using System.Collections.ObjectModel;
using System.Threading;
using System.IO;

namespace Librarian
{
    public class WorkflowSetupForm : Form
    {
        /// <summary>
        /// Upper bound on the number of states. The Add button is disabled once the working list
        /// reaches it, and the search for a free new-state name stops trying numbered suffixes
        /// beyond it.
        /// </summary>
        private const Int32 MaximumStates = 32;
        /// <summary>
        /// Added to every imported state id when any imported id collides with a stored id. For
        /// example, imported id 3 becomes 20003, which keeps imported ids distinct from stored ids
        /// until ProcessImportedWorkflow matches states back by name.
        /// </summary>
        private const Int32 ImportedStateIdOffset = 20000;

        /// <summary>
        /// States as returned by the workflow interface when the form is built; they are read only
        /// by the constructor.
        /// </summary>
        private ReadOnlyCollection<FileState> _fileStates;
        private VaultSettings _settings;
        private WorkflowSettings _workflowSettings = new WorkflowSettings();
        /// <summary>
        /// Working copy of the states in display order, which is also the order sent as
        /// FileStatesOrder. Each entry is the Tag of exactly one fileStatesListView item, so edits
        /// made through either route reach the same object. An import replaces the whole list.
        /// </summary>
        private List<uFileState> _masterStateList = new List<uFileState>();
        /// <summary>
        /// Stored states the user removed, keyed by name without regard to case. It is filled by
        /// the Delete handler outside import mode or rebuilt by ProcessImportedWorkflow, and its
        /// ids become FileStatesToDelete.
        /// </summary>
        private Dictionary<String, uFileState> _removedStates = new Dictionary<String, uFileState>(new FileStateNameComparer());
        /// <summary>
        /// Separate copies of the stored states keyed by name. Edits to the working list never
        /// reach them, so they keep the original names, ids and in-use flags for restoring renames
        /// and matching imports.
        /// </summary>
        private Dictionary<String, uFileState> _originalMasterListByName = new Dictionary<string, uFileState>(new FileStateNameComparer());
        /// <summary>
        /// The same snapshot objects keyed by id. A non-zero count tells the OK handler that a
        /// workflow existed, and the keys are used to detect id collisions after an import.
        /// </summary>
        private Dictionary<Int32, uFileState> _originalMasterListById = new Dictionary<int, uFileState>();
        /// <summary>
        /// Stored ids in their original order; OK compares this position by position with the final
        /// order to decide whether to send a new ordering.
        /// </summary>
        private List<Int32> _originalFileStatesOrder = new List<int>();
        /// <summary>
        /// True while code refills the selection-dependent controls. The CheckedChanged and
        /// ItemChecked handlers return early in that case so programmatic changes are not written
        /// back into the states.
        /// </summary>
        private Boolean _inWorkflowUpdate;
        /// <summary>
        /// Ids for states created in this dialog start at 10000 and grow by one per Add. A created
        /// state renamed to a deleted state's name takes that state's id instead.
        /// </summary>
        private Int32 nextTempStateID = 10000;
        /// <summary>
        /// Set after a successful import. It makes OK run ProcessImportedWorkflow, and it stops
        /// Delete and rename from tracking removed states one by one, because the name matching
        /// done on OK recomputes them.
        /// </summary>
        private Boolean _importedWorkflow;
        /// <summary>
        /// Signalled by the task completion handler and waited on by the OK handler; an
        /// AutoResetEvent clears itself when a wait on it succeeds.
        /// </summary>
        private AutoResetEvent _updateWorkflowCompletedEvent = new AutoResetEvent(false);
        /// <summary>
        /// One-element array because WaitHandle.WaitAny takes an array; the constructor stores the
        /// event in it.
        /// </summary>
        private WaitHandle[] _updateWorkflowCompletedWaitHandle = new WaitHandle[1];
        /// <summary>
        /// Exception reported by the task completion handler, or null on success; OK clears it
        /// before starting each update.
        /// </summary>
        private Exception _updatedWorkflowException;

        /// <summary>
        /// Builds the controls first so the list views exist, then loads the states. Two uFileState
        /// objects are made per stored state: an editable one in the working list and a snapshot
        /// shared by both lookup dictionaries. If loading throws, the exception is handled and the
        /// form still opens with whatever was loaded before the failure.
        /// </summary>
        public WorkflowSetupForm()
        {
            this.InitializeComponent();

            try
            {
                _settings = VaultManagerSettings.VaultSettings;
                _fileStates = VaultManagerForm.Instance.WorkflowInterface.GetStates();
                foreach (FileState state in _fileStates)
                {
                    _masterStateList.Add(new uFileState(state));
                    uFileState originalState = new uFileState(state);
                    // Dictionary.Add throws on a repeated key, and the name key compares without
                    // case. Two stored states differing only in case, or sharing an id, would
                    // therefore end the loading loop in the catch block.
                    _originalMasterListByName.Add(state.Name, originalState);
                    _originalMasterListById.Add(state.Id, originalState);
                    _originalFileStatesOrder.Add(state.Id);
                }
                _updateWorkflowCompletedWaitHandle[0] = _updateWorkflowCompletedEvent;
            }
            catch (Exception ex)
            {
                Support.HandleException(ex);
            }

            // Runs outside the try block so the list view is filled even after a load failure.
            this.InitializeStateControls();
        }

        /// <summary>
        /// Adds one list item per working state in list order, tagging each item with its state
        /// object, then refreshes buttons, property controls and column widths. It is used at
        /// construction and after an import once the old items are cleared.
        /// </summary>
        private void InitializeStateControls()
        {
            ListViewItem listItem;
            foreach (uFileState state in _masterStateList)
            {
                listItem = new ListViewItem(state.Name);
                listItem.Tag = state;
                this.fileStatesListView.Items.Add(listItem);
            }

            this.UpdateFileStatePropertyControls();
            this.UpdateFileStatesToolStripButtons();
            this.UpdateListViewColumnWidth(this.fileStatesListView);
            this.UpdateListViewColumnWidth(this.allowablePreviousStatesListView);
        }

        /// <summary>
        /// Sizes the single column to the client width minus the left margin and 8 pixels, with a
        /// minimum of 1. For example, a 200-pixel display width with a 3-pixel margin gives a
        /// 189-pixel column.
        /// </summary>
        private void UpdateListViewColumnWidth(ListView listView)
        {
            Int32 width = listView.DisplayRectangle.Width - listView.Margin.Left - 8;
            if (width <= 0)
                width = 1;

            listView.Columns[0].Width = width;
        }

        /// <summary>
        /// Add stays enabled below 32 states. With a selection, Move Up is disabled on the first
        /// item, Move Down on the last, and both when only one item exists. With no selection,
        /// every button except Add is disabled.
        /// </summary>
        private void UpdateFileStatesToolStripButtons()
        {
            if (_masterStateList.Count >= WorkflowSetupForm.MaximumStates)
            {
                this.fileStatesToolStrip_Add.Enabled = false;
            }
            else
            {
                this.fileStatesToolStrip_Add.Enabled = true;
            }

            if (this.fileStatesListView.SelectedItems.Count > 0)
            {
                this.fileStatesToolStrip_Rename.Enabled = true;
                this.fileStatesToolStrip_Delete.Enabled = true;
                if (this.fileStatesListView.Items.Count > 1)
                {
                    if (this.fileStatesListView.SelectedItems[0].Index == 0)
                    {
                        this.fileStatesToolStrip_MoveUp.Enabled = false;
                        this.fileStatesToolStrip_MoveDown.Enabled = true;
                    }
                    else if (this.fileStatesListView.SelectedItems[0].Index == (this.fileStatesListView.Items.Count - 1))
                    {
                        this.fileStatesToolStrip_MoveUp.Enabled = true;
                        this.fileStatesToolStrip_MoveDown.Enabled = false;
                    }
                    else
                    {
                        this.fileStatesToolStrip_MoveUp.Enabled = true;
                        this.fileStatesToolStrip_MoveDown.Enabled = true;
                    }
                }
                else
                {
                    this.fileStatesToolStrip_MoveUp.Enabled = false;
                    this.fileStatesToolStrip_MoveDown.Enabled = false;
                }
            }
            else
            {
                this.fileStatesToolStrip_Rename.Enabled = false;
                this.fileStatesToolStrip_Delete.Enabled = false;
                this.fileStatesToolStrip_MoveUp.Enabled = false;
                this.fileStatesToolStrip_MoveDown.Enabled = false;
            }
        }

        /// <summary>
        /// Copies the selected state's three flags into the checkboxes. Default is enabled only
        /// while Allow is checked, matching the rule enforced in the Allow handler. Without a
        /// selection the checkboxes are disabled but keep their last values, and callers set
        /// _inWorkflowUpdate so setting Checked does not write back.
        /// </summary>
        private void UpdateFileStatePropertyControls()
        {
            if (this.fileStatesListView.SelectedItems.Count > 0)
            {
                uFileState state = this.fileStatesListView.SelectedItems[0].Tag as uFileState;
                this.publishedCheckBox.Checked = state.Published;
                this.allowOnAddOrCheckInCheckBox.Checked = state.AllowOnAddOrCheckIn;
                this.defaultOnAddAndCheckInCheckBox.Checked = state.DefaultOnAddAndCheckIn;

                this.publishedCheckBox.Enabled = true;
                this.allowOnAddOrCheckInCheckBox.Enabled = true;
                this.defaultOnAddAndCheckInCheckBox.Enabled = this.allowOnAddOrCheckInCheckBox.Checked;
            }
            else
            {
                this.publishedCheckBox.Enabled = false;
                this.allowOnAddOrCheckInCheckBox.Enabled = false;
                this.defaultOnAddAndCheckInCheckBox.Enabled = false;
            }
        }

        /// <summary>
        /// Lists every other state, excluding the selected one by id, and checks an entry when that
        /// state's id is in the selected state's allowed previous list.
        /// </summary>
        private void UpdateAllowablePreviousStates()
        {
            this.allowablePreviousStatesListView.Items.Clear();
            if (this.fileStatesListView.SelectedItems.Count > 0)
            {
                uFileState selectedtate = this.fileStatesListView.SelectedItems[0].Tag as uFileState;
                ListViewItem listItem;
                foreach (uFileState state in _masterStateList)
                {
                    if (state.ID != selectedtate.ID)
                    {
                        listItem = new ListViewItem(state.Name);
                        listItem.Tag = state;
                        listItem.Checked = selectedtate.IsAnAllowedPreviousState(state.ID);
                        this.allowablePreviousStatesListView.Items.Add(listItem);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the same AllowedPreviousStates data from the other side. An entry is checked when
        /// the selected state's id appears in that other state's allowed previous list, so changing
        /// either list view changes the same underlying arrays.
        /// </summary>
        private void UpdateAllowableSubsequentStates()
        {
            this.allowableSubsequentStatesListView.Items.Clear();
            if (this.fileStatesListView.SelectedItems.Count > 0)
            {
                uFileState selectedtate = this.fileStatesListView.SelectedItems[0].Tag as uFileState;
                ListViewItem listItem;
                foreach (uFileState state in _masterStateList)
                {
                    if (state.ID != selectedtate.ID)
                    {
                        listItem = new ListViewItem(state.Name);
                        listItem.Tag = state;
                        listItem.Checked = state.IsAnAllowedPreviousState(selectedtate.ID);
                        this.allowableSubsequentStatesListView.Items.Add(listItem);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true for an empty list so that deleting the whole workflow passes. Otherwise at
        /// least one state must allow add or check-in.
        /// </summary>
        private Boolean CheckAllowOnAddOrCheckIn()
        {
            if (_masterStateList.Count == 0)
                return true;

            foreach (uFileState state in _masterStateList)
            {
                if (state.AllowOnAddOrCheckIn)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Finds states that cannot be reached. It starts from the states that allow add or
        /// check-in, then repeatedly moves any remaining state whose allowed previous list contains
        /// an already reachable id into the reachable set. For example, if A allows add, B allows
        /// A, C allows B and D allows only D, then B and C become reachable in the same pass or a
        /// later one, while D is left over and appended to statesNotUsed. It returns true only when
        /// nothing is left.
        /// </summary>
        private Boolean VerifyAllStatesAccessible(ref List<uFileState> statesNotUsed)
        {
            //  If no states then there is nothing to verify.
            if (_masterStateList.Count == 0)
                return true;

            Dictionary<Int32, uFileState> statesToCheck = new Dictionary<int, uFileState>();
            Dictionary<Int32, uFileState> statesToMarkAsUsed = new Dictionary<int, uFileState>();

            foreach (uFileState state in _masterStateList)
            {
                if (state.AllowOnAddOrCheckIn)
                {
                    // States that allow add or check-in are reachable from the start.
                    statesToCheck[state.ID] = state;
                }
                else
                {
                    statesToMarkAsUsed[state.ID] = state;
                }
            }

            List<Int32> removedStateIDs;

            while (statesToMarkAsUsed.Count > 0)
            {
                removedStateIDs = new List<Int32>();
                foreach (KeyValuePair<Int32, uFileState> pair in statesToMarkAsUsed)
                {
                    Int32[] allowedPreviousStates = pair.Value.AllowedPreviousStates;
                    foreach (Int32 allowedPreviousStateID in allowedPreviousStates)
                    {
                        if (statesToCheck.ContainsKey(allowedPreviousStateID))
                        {
                            // This state is being marked so add to states being checked.
                            statesToCheck[pair.Key] = pair.Value;
                            // Collected here and removed after the loop, because removing entries
                            // from statesToMarkAsUsed while enumerating it would throw.
                            removedStateIDs.Add(pair.Key);
                            break;
                        }
                    }
                }

                if (removedStateIDs.Count > 0)
                {
                    foreach (Int32 id in removedStateIDs)
                    {
                        statesToMarkAsUsed.Remove(id);
                    }
                    removedStateIDs.Clear();
                }
                else
                    break;
            } // while (statesToMarkAsUsed.Count > 0)

            if (statesToMarkAsUsed.Count > 0)
            {
                statesNotUsed.AddRange(statesToMarkAsUsed.Values);
            }

            return (statesToMarkAsUsed.Count == 0);
        }

        /// <summary>
        /// Linear search by id; returns null when no working state has that id.
        /// </summary>
        private uFileState FindStateByID(Int32 id)
        {
            foreach (uFileState state in _masterStateList)
            {
                if (state.ID == id)
                    return state;
            }
            return null;
        }

        /// <summary>
        /// Linear search using the same name comparison as FileStateNameComparer.Equals, so it
        /// treats names the way the name-keyed dictionaries do. Returns null when there is no
        /// match.
        /// </summary>
        private uFileState FindStateByName(String name)
        {
            foreach (uFileState state in _masterStateList)
            {
                if (state.Name.EqualInvariantCultureIgnoreCase(name))
                    return state;
            }
            return null;
        }

        /// <summary>
        /// Uses plain == on names, so unlike FindStateByName it is case-sensitive; returns -1 when
        /// nothing matches.
        /// </summary>
        private Int32 GetStateID(String stateName)
        {
            foreach (uFileState state in _masterStateList)
            {
                if (state.Name == stateName)
                    return state.ID;
            }
            return -1;
        }

        /// <summary>
        /// After an import, checks whether any imported id equals a stored id. If one does, every
        /// imported id is shifted by ImportedStateIdOffset and all allowed-previous references are
        /// remapped. For example, ids 1 and 2 become 20001 and 20002, and a state that allowed 1
        /// now allows 20001. If no ids collide, nothing changes.
        /// </summary>
        private void AfterImportWorkflowAdjust()
        {
            Boolean adjustIds = false;


            foreach (uFileState state in _masterStateList)
            {
                if (_originalMasterListById.ContainsKey(state.ID))
                {
                    adjustIds = true;
                    break;
                }
            }

            if (adjustIds)
            {
                // Offset id's for new states
                Dictionary<Int32, Int32> newStateIds = new Dictionary<int, int>();
                Int32 origStateID;
                foreach (uFileState state in _masterStateList)
                {
                    origStateID = state.ID;
                    state.ID = ImportedStateIdOffset + origStateID;
                    // Records the old-to-new id pair; a repeated imported id makes Add throw,
                    // which the import handler reports as an import error.
                    newStateIds.Add(origStateID, state.ID);
                }

                // Map new id's in allowed previous states.
                foreach (uFileState state in _masterStateList)
                {
                    state.UpdateAllowedPreviousStates(newStateIds);
                }
            }
        }

        /// <summary>
        /// Runs on OK after an import. Each imported state whose name matches a stored state takes
        /// that state's id and in-use flag, has its change flags reset, and is marked as having
        /// changed properties. References are then remapped from the imported ids to the stored
        /// ids. Finally, every stored name with no imported match becomes a removed state. Imported
        /// states with no matching name keep their own, possibly offset, ids.
        /// </summary>
        private void ProcessImportedWorkflow()
        {
            Dictionary<Int32, Int32> mappedAllowedPreviousStates = new Dictionary<Int32, Int32>();
            uFileState prevState;
            foreach (uFileState importedState in _masterStateList)
            {
                if (_originalMasterListByName.TryGetValue(importedState.Name, out prevState))
                {
                    // Maps imported id to stored id, for example 20002 to 7 when both are named
                    // alike.
                    mappedAllowedPreviousStates.Add(importedState.ID, prevState.ID);
                    importedState.ID = prevState.ID;
                    importedState.IsInUse = prevState.IsInUse;
                    importedState.ResetChangeFlags();
                    importedState.SetPropertiesChanged();
                }
            }

            if (mappedAllowedPreviousStates.Count > 0)
            {
                foreach (uFileState importedState in _masterStateList)
                {
                    importedState.UpdateAllowedPreviousStates(mappedAllowedPreviousStates);
                }
            }

            // Rebuilt from scratch because the import replaced the whole working list, so only the
            // name comparison decides what was removed.
            _removedStates.Clear();
            foreach (KeyValuePair<String, uFileState> pair in _originalMasterListByName)
            {
                if (this.FindStateByName(pair.Key) == null)
                {
                    _removedStates.Add(pair.Key, pair.Value);
                }
            }
        }

        /// <summary>
        /// Copies the UI state into a FileState in constructor argument order, including its
        /// allowed previous id array.
        /// </summary>
        private FileState CreateLibraryFileState(uFileState uiFileState)
        {
            FileState state = new FileState(uiFileState.Name,
                                            uiFileState.ID,
                                            uiFileState.Published,
                                            uiFileState.AllowOnAddOrCheckIn,
                                            uiFileState.DefaultOnAddAndCheckIn,
                                            uiFileState.IsInUse,
                                            uiFileState.AllowedPreviousStates);
            return state;
        }

        /// <summary>
        /// Subfolder of the user's Personal special folder, used as the initial directory for both
        /// the import and export dialogs.
        /// </summary>
        private String WorkflowsFolder
        {
            get
            {
                String myDocuments = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                return Path.Combine(myDocuments, "BarTender\\Workflows");
            }
        }

        /// <summary>
        /// RunTask handler. It reads the WorkflowChange that OK passed as the only element of the
        /// Start arguments and hands it to the workflow interface.
        /// </summary>
        private void updateWorkflowTask_RunTask(Object sender, Object[] args)
        {
            WorkflowChange workflowChanges = args[0] as WorkflowChange;

            VaultManagerForm.Instance.WorkflowInterface.UpdateWorkflow(workflowChanges);
        }

        /// <summary>
        /// The exception must be stored before the event is set, because OK reads it as soon as its
        /// wait returns.
        /// </summary>
        private void updateWorkflowTask_TaskCompleted(Object sender, Object[] args, Exception ex)
        {
            this._updatedWorkflowException = ex;
            this._updateWorkflowCompletedEvent.Set();
        }

        #region Control Events
        /// <summary>
        /// Writes the current working list, including unsaved edits, to an XML file, adding an xml
        /// extension when the chosen name has none. An empty list is exported with
        /// FileStatesSpecified false. The dialog's own state is not changed.
        /// </summary>
        private void exportButton_Click(object sender, EventArgs e)
        {
            Seagull.Librarian.FileDialog dialog = new Seagull.Librarian.FileDialog();
            dialog.Filter = Librarian.Properties.Resources.fileFilterWorkflowSettings;
            dialog.DefaultExt = "xml";
            dialog.InitialDirectory = this.WorkflowsFolder;
            dialog.OverwritePrompt = true;
            DialogResult result = dialog.Save();
            if (result == DialogResult.OK)
            {
                String filePath = dialog.FileName;
                if (!Path.HasExtension(filePath))
                {
                    filePath = Path.ChangeExtension(filePath, "xml");
                }

                WorkflowSettings workflowSettings = new WorkflowSettings(Identity.Product.WorkflowSettingsVersion);
                if (_masterStateList.Count > 0)
                {
                    workflowSettings.FileStatesSpecified = true;
                    workflowSettings.FileStates = _masterStateList;
                }
                else
                {
                    workflowSettings.FileStatesSpecified = false;
                }
                workflowSettings.Export(filePath);
            }
        }

        /// <summary>
        /// Reads a workflow file and replaces the working list with its states. If the file is not
        /// found and the name has no extension, it retries once with xml added. Any failure is
        /// shown in a message box, and because the list is only assigned after a successful Import
        /// call, a failed read leaves it as it was.
        /// </summary>
        private void importButton_Click(object sender, EventArgs e)
        {
            Seagull.Librarian.FileDialog dialog = new Seagull.Librarian.FileDialog();
            dialog.Filter = Librarian.Properties.Resources.fileFilterWorkflowSettings;
            dialog.DefaultExt = "xml";
            dialog.InitialDirectory = this.WorkflowsFolder;
            dialog.Multiselect = false;
            DialogResult result = dialog.Open();
            if (result == DialogResult.Cancel)
                return;

            String filePath = dialog.FileName;
            try
            {
                WorkflowSettings workflowSettings = null;
                try
                {
                    workflowSettings = WorkflowSettings.Import(filePath);
                }
                catch (FileNotFoundException ex)
                {
                    if (!Path.HasExtension(filePath))
                    {
                        filePath = Path.ChangeExtension(filePath, "xml");
                        workflowSettings = WorkflowSettings.Import(filePath);
                    }
                    else
                    {
                        // Sends the not-found error to the outer catch, which shows it as an
                        // import error.
                        throw ex;
                    }
                }

                // The snapshots of the stored states are kept, because ProcessImportedWorkflow
                // matches against them when OK is pressed.
                _masterStateList = workflowSettings.FileStates;
                _removedStates.Clear();
                _importedWorkflow = true;
                AfterImportWorkflowAdjust();
                // Cleared before rebuilding so the old items do not remain; the rebuilt list has
                // no selection, so the property controls start disabled.
                this.fileStatesListView.Items.Clear();
                this.InitializeStateControls();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Librarian.Properties.Resources.workflowImportError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Validates and applies the edits in order: confirm a workflow deletion, require an add or
        /// check-in state, resolve an import, map in-use deleted states, warn about unreachable
        /// states, and then build and run the change set. Every early return leaves the dialog open
        /// for more editing.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            try
            {
                Boolean workflowDeleted = false;

                // Verify if deleting workflow.
                if ((_masterStateList.Count <= 0) &&
                    ((_originalMasterListById.Count > 0) ||
                     (_removedStates.Count > 0)))
                {
                    DialogResult result = MessageBox.Show(Librarian.Properties.Resources.workflowDeletedPrompt,
                                                          Identity.Product.Name,
                                                          MessageBoxButtons.YesNo,
                                                          MessageBoxIcon.Warning);
                    if (result == DialogResult.No)
                        return;

                    workflowDeleted = true;
                }

                //  We should have at least one state that can be checked-in/created.
                if (!this.CheckAllowOnAddOrCheckIn())
                {
                    MessageBox.Show(Librarian.Properties.Resources.allowOnAddOrCheckingError, Librarian.Properties.Resources.workflowTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Must run before the removed-state check below, because for imports this is what
                // fills _removedStates.
                if (_importedWorkflow)
                {
                    this.ProcessImportedWorkflow();
                }

                // Mapping for deleted states that are in use.
                Dictionary<Int32, Int32> mapOfDeletedStates = null;
                // Removed states still in use need a replacement target, which the user chooses in
                // FileStateMappingForm; cancelling that form aborts OK.
                if (_removedStates.Count > 0)
                {
                    // Check if any removed states are in use.
                    List<uFileState> stateInUse = new List<uFileState>();
                    foreach (uFileState removedState in _removedStates.Values)
                    {
                        if (removedState.IsInUse)
                            stateInUse.Add(removedState);
                    }

                    if (stateInUse.Count > 0)
                    {
                        if (_masterStateList.Count > 0)
                        {
                            // Get information on which states to map the deleted states to.
                            FileStateMappingForm form = new FileStateMappingForm(stateInUse, _masterStateList);
                            DialogResult result = form.ShowDialog();
                            if (result == DialogResult.OK)
                            {
                                form.GetDeletedStatesMap(out mapOfDeletedStates);
                            }
                            else
                                return;
                        }
                        else
                        {
                            // All states are delete, nothing to map.
                            mapOfDeletedStates = new Dictionary<int, int>();
                            foreach (uFileState removedState in stateInUse)
                            {
                                mapOfDeletedStates.Add(removedState.ID, -1);
                            }
                        }
                    }
                }

                // Verify all undeleted states are allowed from the initial state.
                List<uFileState> statesNotUsed = new List<uFileState>();
                // If some states cannot be reached, they are listed in UnusedStatesForm. An OK
                // result there returns to editing, and any other result continues with the save.
                if (!this.VerifyAllStatesAccessible(ref statesNotUsed))
                {
                    // Show list of states can never be used.
                    UnusedStatesForm unusedStatesForm = new UnusedStatesForm();
                    unusedStatesForm.States = statesNotUsed;
                    if (unusedStatesForm.ShowDialog(this) == DialogResult.OK)
                        return;
                }


                WorkflowChange workflowChanges = new WorkflowChange();
                workflowChanges.WorkflowDeleted = workflowDeleted;

                if (_removedStates.Count > 0)
                {
                    List<Int32> deleteStateIDs = new List<int>();
                    foreach (uFileState removedState in _removedStates.Values)
                    {
                        deleteStateIDs.Add(removedState.ID);
                    }
                    workflowChanges.FileStatesToDelete = deleteStateIDs;
                }
                if (mapOfDeletedStates != null && mapOfDeletedStates.Count > 0)
                {
                    workflowChanges.FileStatesToMap = mapOfDeletedStates;
                }

                List<FileState> addedFileStates = new List<FileState>();
                List<FileState> updatedFileStates = new List<FileState>();
                List<Int32> fileStatesOrder = new List<int>();

                // Created and changed are tested separately, not as alternatives, so a state with
                // both flags set is placed in both lists.
                foreach (uFileState uiFileState in _masterStateList)
                {
                    if (uiFileState.IsCreated)
                    {
                        addedFileStates.Add(this.CreateLibraryFileState(uiFileState));
                    }
                    if ((uiFileState.PropertiesChanged) ||
                        (uiFileState.IsRenamed))
                    {
                        updatedFileStates.Add(this.CreateLibraryFileState(uiFileState));
                    }

                    // Every working id is recorded, including temporary ids from 10000 for states
                    // created in this dialog.
                    fileStatesOrder.Add(uiFileState.ID);
                }

                if (addedFileStates.Count > 0)
                {
                    workflowChanges.FileStatesToAdd = addedFileStates;
                }

                if (updatedFileStates.Count > 0)
                {
                    workflowChanges.FileStatesToUpdate = updatedFileStates;
                }

                // A different count always counts as a changed order; otherwise the lists are
                // compared index by index. For example, [1,2,3] against [1,3,2] differs at index
                // 1.
                Boolean statesOrderChanged = true;
                if (_originalFileStatesOrder.Count == fileStatesOrder.Count)
                {
                    statesOrderChanged = false;
                    for (Int32 i = 0; i < fileStatesOrder.Count; i++)
                    {
                        if (_originalFileStatesOrder[i] != fileStatesOrder[i])
                        {
                            statesOrderChanged = true;
                            break;
                        }
                    }
                }

                if (statesOrderChanged)
                {
                    workflowChanges.FileStatesOrder = fileStatesOrder;
                }

                // When the change set reports no changes, the update is skipped and the dialog
                // closes with OK.
                if (workflowChanges.HasChanges)
                {
                    LibrarianBackgroundTask task = new LibrarianBackgroundTask(VaultManagerForm.Instance);
                    task.ProgressCaption = Identity.Product.Name;
                    task.ProgressMessage = Librarian.Properties.Resources.updatingWorkflowMessage;
                    task.ProgressBarStyle = ProgressBarStyle.Marquee;
                    task.AllowCancel = false;
                    task.ShowExceptionMessage = false;
                    task.RunTask += new RunTaskEventHandler(this.updateWorkflowTask_RunTask);
                    task.TaskCompleted += new TaskCompletedEventHandler(this.updateWorkflowTask_TaskCompleted);
                    _updatedWorkflowException = null;
                    // The single array element is the change set read by
                    // updateWorkflowTask_RunTask.
                    task.Start(new Object[] { workflowChanges });

                    //  Process messages until update completes.
                    Int32 handleIndex = WaitHandle.WaitTimeout;
                    while (handleIndex == WaitHandle.WaitTimeout)
                    {
                        handleIndex = WaitHandle.WaitAny(_updateWorkflowCompletedWaitHandle, 200, false);
                        if (handleIndex == WaitHandle.WaitTimeout)
                        {
                            Application.DoEvents();
                        }
                    }

                    // On failure, the resource text and the exception message are shown and the
                    // dialog stays open.
                    if (_updatedWorkflowException != null)
                    {
                        String message = Librarian.Properties.Resources.updateWorkflowError;
                        message += "\n\n";
                        message += _updatedWorkflowException.Message;
                        MessageBox.Show(message, Identity.Product.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                Support.HandleException(ex);
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void helpButton_Click(object sender, EventArgs e)
        {
            HelpUtility.ShowTopic(VaultManagerForm.Instance, "WorkflowSetupDialog.html");
        }

        /// <summary>
        /// Writes the flag to the selected state, and unchecking also clears the default flag on
        /// both the checkbox and the state. Indexing SelectedItems[0] depends on the checkbox being
        /// enabled only while an item is selected.
        /// </summary>
        private void allowOnAddOrCheckInCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (_inWorkflowUpdate)
                return;

            ListViewItem listItem = this.fileStatesListView.SelectedItems[0];
            uFileState state = listItem.Tag as uFileState;
            state.AllowOnAddOrCheckIn = this.allowOnAddOrCheckInCheckBox.Checked;
            if (this.allowOnAddOrCheckInCheckBox.Checked)
                this.defaultOnAddAndCheckInCheckBox.Enabled = true;
            else
            {
                this.defaultOnAddAndCheckInCheckBox.Enabled = false;
                this.defaultOnAddAndCheckInCheckBox.Checked = false;
                state.DefaultOnAddAndCheckIn = false;
            }
        }

        /// <summary>
        /// Only one state may be the default. Checking the box clears the flag on every state and
        /// then sets it on the selected one, while unchecking clears it only on the selected state.
        /// </summary>
        private void defaultOnAddAndCheckInCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (_inWorkflowUpdate)
                return;

            // Uncheck any other state.
            if (this.defaultOnAddAndCheckInCheckBox.Checked)
            {
                foreach (uFileState state in _masterStateList)
                {
                    state.DefaultOnAddAndCheckIn = false;
                }
            }

            // Mark selected state.
            ListViewItem listItem = this.fileStatesListView.SelectedItems[0];
            uFileState selectedState = listItem.Tag as uFileState;
            selectedState.DefaultOnAddAndCheckIn = this.defaultOnAddAndCheckInCheckBox.Checked;
        }

        /// <summary>
        /// Copies the checkbox value to the selected state; it relies on a selection in the same
        /// way as the other flag handlers.
        /// </summary>
        private void publishedCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (_inWorkflowUpdate)
                return;

            ListViewItem listItem = this.fileStatesListView.SelectedItems[0];
            uFileState state = listItem.Tag as uFileState;
            state.Published = this.publishedCheckBox.Checked;
        }
        
        /// <summary>
        /// Checking an entry adds that state's id to the selected state's allowed previous list,
        /// and unchecking removes it. Programmatic checks made during a refill are ignored through
        /// _inWorkflowUpdate.
        /// </summary>
        private void allowablePreviousStatesListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (_inWorkflowUpdate)
                return;

            uFileState checkedState = e.Item.Tag as uFileState;
            if (this.fileStatesListView.SelectedItems.Count > 0)
            {
                uFileState selectedState = this.fileStatesListView.SelectedItems[0].Tag as uFileState;
                if (e.Item.Checked)
                {
                    selectedState.AddAllowedPreviousState(checkedState.ID);
                }
                else
                {
                    selectedState.RemoveAllowedPreviousState(checkedState.ID);
                }
            }
        }

        private void allowablePreviousStatesListView_SizeChanged(object sender, EventArgs e)
        {
            this.UpdateListViewColumnWidth(this.allowablePreviousStatesListView);
        }

        /// <summary>
        /// Works in the reverse direction: it edits the checked state's own allowed previous list,
        /// adding or removing the selected state's id.
        /// </summary>
        private void allowableSubsequentStatesListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (_inWorkflowUpdate)
                return;

            uFileState checkedState = e.Item.Tag as uFileState;
            if (this.fileStatesListView.SelectedItems.Count > 0)
            {
                uFileState selectedState = this.fileStatesListView.SelectedItems[0].Tag as uFileState;
                if (e.Item.Checked)
                {
                    checkedState.AddAllowedPreviousState(selectedState.ID);
                }
                else
                {
                    checkedState.RemoveAllowedPreviousState(selectedState.ID);
                }
            }
        }

        private void allowableSubsequentStatesListView_SizeChanged(object sender, EventArgs e)
        {
            this.UpdateListViewColumnWidth(this.allowableSubsequentStatesListView);
        }

        /// <summary>
        /// Creates a state with a free name, trying the base resource name first and then the base
        /// name followed by 2, 3 and so on up to MaximumStates. For example, if the base name and
        /// the base name with 2 are taken, the new state gets the base name with 3.
        /// </summary>
        private void fileStatesToolStrip_Add_Click(object sender, EventArgs e)
        {
            Int32 index = 1;
            String candidateName = Librarian.Properties.Resources.newFileStateName;
            while (this.FindStateByName(candidateName) != null)
            {
                index++;
                if (index > WorkflowSetupForm.MaximumStates)
                    break;

                candidateName = Librarian.Properties.Resources.newFileStateName + " " + index.ToString();
            }

            // Gets a temporary id and starts with add or check-in allowed and published.
            uFileState state = new uFileState(candidateName, nextTempStateID++);
            state.AllowOnAddOrCheckIn = true;
            state.Published = true;

            // Links the new state both ways with every existing state, so by default it can follow
            // and precede every other state.
            foreach ( uFileState master in _masterStateList )
            {
                state.AddAllowedPreviousState(master.ID);
                master.AddAllowedPreviousState(state.ID);
            }

            _masterStateList.Add(state);

            ListViewItem listItem = this.fileStatesListView.Items.Add(state.Name);
            listItem.Tag = state;
            // Starts in-place renaming at once; fileStatesListView_AfterLabelEdit applies whatever
            // name is entered.
            listItem.BeginEdit();

            // The new item is not selected here, so the two transition lists still reflect the
            // current selection.
            this.UpdateFileStatesToolStripButtons();
            this.UpdateAllowablePreviousStates();
            this.UpdateAllowableSubsequentStates();
        }

        /// <summary>
        /// Starts in-place renaming of the selected item; the button is enabled only while an item
        /// is selected.
        /// </summary>
        private void fileStatesToolStrip_Rename_Click(object sender, EventArgs e)
        {
            ListViewItem item = this.fileStatesListView.SelectedItems[0];
            item.BeginEdit();
        }

        /// <summary>
        /// Removes the selected state from the working list and from every other state's allowed
        /// previous list. It then selects the item at the same index, or the new last item when the
        /// last one was deleted. A stored state is also recorded for deletion, except in import
        /// mode.
        /// </summary>
        private void fileStatesToolStrip_Delete_Click(object sender, EventArgs e)
        {
            if (this.fileStatesListView.SelectedItems.Count <= 0)
                return;

            ListViewItem selectedItem = this.fileStatesListView.SelectedItems[0];
            Int32 selectedIndex = this.fileStatesListView.SelectedIndices[0];
            uFileState uiState = selectedItem.Tag as uFileState;

            _masterStateList.Remove(uiState);
            foreach (uFileState state in _masterStateList)
            {
                state.RemoveAllowedPreviousState(uiState.ID);
            }

            this.fileStatesListView.Items.Remove(selectedItem);

            if (this.fileStatesListView.Items.Count > 0)
            {
                if (selectedIndex >= this.fileStatesListView.Items.Count)
                    selectedIndex = this.fileStatesListView.Items.Count - 1;

                this.fileStatesListView.Items[selectedIndex].Selected = true;
            }
            
            this.UpdateFileStatesToolStripButtons();

            // Add deleted state for processing.
            uFileState originalState;
            // States created in this dialog never existed in storage, so they are simply dropped.
            if (!_importedWorkflow && !uiState.IsCreated)
            {
                // A renamed stored state gets its original name back first, so it is keyed by its
                // stored name. That is the key AfterLabelEdit looks up when a new state is later
                // given the same name.
                if (uiState.IsRenamed && _originalMasterListById.TryGetValue(uiState.ID, out originalState))
                {
                    uiState.Name = originalState.Name;
                    uiState.ResetChangeFlags();
                    uiState.SetPropertiesChanged();
                }

                _removedStates.Add(uiState.Name, uiState);
            }
        }

        /// <summary>
        /// Moves the item up in both the list view and the working list at the same index, keeping
        /// the two aligned position by position. The button is disabled on the first item.
        /// </summary>
        private void fileStatesToolStrip_MoveUp_Click(object sender, EventArgs e)
        {
            ListViewItem item = this.fileStatesListView.SelectedItems[0];
            Int32 selectedIndex = this.fileStatesListView.SelectedIndices[0];
            this.fileStatesListView.Items.RemoveAt(selectedIndex);
            this.fileStatesListView.Items.Insert(selectedIndex - 1, item);

            _masterStateList.RemoveAt(selectedIndex);
            _masterStateList.Insert(selectedIndex - 1, item.Tag as uFileState);

            this.UpdateFileStatesToolStripButtons();
        }

        /// <summary>
        /// Mirror of Move Up, shifting the item one position down in both collections; the button
        /// is disabled on the last item.
        /// </summary>
        private void fileStatesToolStrip_MoveDown_Click(object sender, EventArgs e)
        {
            ListViewItem item = this.fileStatesListView.SelectedItems[0];
            Int32 selectedIndex = this.fileStatesListView.SelectedIndices[0];
            this.fileStatesListView.Items.RemoveAt(selectedIndex);
            this.fileStatesListView.Items.Insert(selectedIndex + 1, item);

            _masterStateList.RemoveAt(selectedIndex);
            _masterStateList.Insert(selectedIndex + 1, item.Tag as uFileState);

            this.UpdateFileStatesToolStripButtons();
        }

        /// <summary>
        /// Applies a rename. A null or empty label cancels the edit, and the label is null when the
        /// user cancels or leaves the text unchanged.
        /// </summary>
        private void fileStatesListView_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            if (String.IsNullOrEmpty(e.Label))
            {
                e.CancelEdit = true;
                return;
            }

            // The name clash test ignores case. A clash with a different state is rejected. A
            // clash with the same state returns early only when the text is identical including
            // case, so a case-only change falls through and is applied.
            uFileState checkState = this.FindStateByName(e.Label);
            if (checkState != null)
            {
                uFileState selectedState = this.fileStatesListView.Items[e.Item].Tag as uFileState;
                if (selectedState.Equals(checkState))
                {
                    if (checkState.Name.EqualInvariantCulture(e.Label, false))
                        return;
                }
                else
                {
                    Support.ShowMessage(Librarian.Properties.Resources.stateExistsError, MessageBoxIcon.Error);
                    e.CancelEdit = true;
                    return;
                }
            }
            ListViewItem listItem = this.fileStatesListView.Items[e.Item];
            uFileState state = listItem.Tag as uFileState;
            state.Name = e.Label;
            uFileState checkForRenamedDeleted;
            // A state created here that is given a deleted state's name takes over that state's id
            // and in-use flag. References to its temporary id are remapped, it gets the same flag
            // treatment ProcessImportedWorkflow gives name matches, and its entry is removed from
            // _removedStates.
            if (!_importedWorkflow && state.IsCreated && _removedStates.Count > 0)
            {
                if (_removedStates.TryGetValue(state.Name, out checkForRenamedDeleted))
                {
                    // This state was created as the same name as a deleted state. Mark as renamed
                    // from the original name and update the ID's.
                    Int32 newID = state.ID;
                    state.ID = checkForRenamedDeleted.ID;
                    state.IsInUse = checkForRenamedDeleted.IsInUse;
                    Dictionary<Int32, Int32> remapNameForAllowedStates = new Dictionary<int, int>();
                    remapNameForAllowedStates.Add(newID, state.ID);
                    foreach (uFileState master in _masterStateList)
                    {
                        master.UpdateAllowedPreviousStates(remapNameForAllowedStates);
                    }

                    state.ResetChangeFlags();
                    state.SetPropertiesChanged();
                    _removedStates.Remove(state.Name);

                    // The transition lists show the changed id, so they are refilled with the
                    // guard set to stop the refill from firing edits.
                    _inWorkflowUpdate = true;
                    this.UpdateAllowablePreviousStates();
                    this.UpdateAllowableSubsequentStates();
                    _inWorkflowUpdate = false;
                }
            }
        }

        /// <summary>
        /// Refreshes buttons, flags and both transition lists for the new selection, with the guard
        /// set throughout so none of the refills write back into states.
        /// </summary>
        private void fileStatesListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            _inWorkflowUpdate = true;
            this.UpdateFileStatesToolStripButtons();
            this.UpdateFileStatePropertyControls();
            this.UpdateAllowablePreviousStates();
            this.UpdateAllowableSubsequentStates();
            _inWorkflowUpdate = false;
        }

        private void fileStatesListView_SizeChanged(object sender, EventArgs e)
        {
            UpdateListViewColumnWidth(this.fileStatesListView);
        }

        /// <summary>
        /// Remembers the dragged item for the drop and clears any insertion line before starting a
        /// move-only drag inside the list.
        /// </summary>
        private void fileStatesListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            _insertLine = Rectangle.Empty;
            _draggedItem = e.Item as ListViewItem;

            this.fileStatesListView.DoDragDrop(e.Item, DragDropEffects.Move);
        }

        /// <summary>
        /// Accepts whatever effect the drag source allows, which here is Move.
        /// </summary>
        private void fileStatesListView_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.AllowedEffect;
        }

        /// <summary>
        /// Draws a red insertion line at the top or bottom edge of the hovered item, depending on
        /// which half the cursor is in. For example, with item bounds at top 40 and height 16, a
        /// cursor at y 49 is past 48, so the line goes at y 56. The old line is erased by drawing
        /// it in white, and drawing happens only when the position changes.
        /// </summary>
        private void fileStatesListView_DragOver(object sender, DragEventArgs e)
        {
            // Translate the screen to client coordinates.
            Point point = fileStatesListView.PointToClient(new Point(e.X, e.Y));

            // See if the cursor is over an item.
            ListViewHitTestInfo info = this.fileStatesListView.HitTest(point);
            if (info != null && info.Item != null)
            {
                Rectangle newLine = Rectangle.Empty;

                // See where we should put the insertion point.
                Rectangle rect = info.Item.Bounds;
                if (point.Y > rect.Top + rect.Height / 2)
                {
                    // Below.
                    newLine = new Rectangle(rect.Left, rect.Bottom, rect.Width, 0);
                }
                else
                {
                    // Above.
                    newLine = new Rectangle(rect.Left, rect.Top, rect.Width, 0);
                }

                if (_insertLine != newLine)
                {
                    // Get the graphics context.
                    Graphics gr = Graphics.FromHwnd(fileStatesListView.Handle);

                    // Erase the old insertion point.
                    gr.DrawLine(new Pen(Color.White),
                        _insertLine.Left, _insertLine.Top,
                        _insertLine.Right, _insertLine.Bottom);

                    // Save the new insertion point.
                    _insertLine = newLine;

                    // Draw the new insertion point.
                    gr.DrawLine(new Pen(Color.Red),
                        _insertLine.Left, _insertLine.Top,
                        _insertLine.Right, _insertLine.Bottom);
                }
            }
        }

        /// <summary>
        /// Moves the dragged item to the drop position. The drop does nothing when the item is
        /// dropped on itself, or when the item is dropped just below the item directly above it, or
        /// just above the item directly below it, since the order would stay the same.
        /// </summary>
        private void fileStatesListView_DragDrop(object sender, DragEventArgs e)
        {
            // Translate the screen to client coordinates.
            Point point = this.fileStatesListView.PointToClient(new Point(e.X, e.Y));

            // See if the cursor is over an item.
            ListViewHitTestInfo info = fileStatesListView.HitTest(point);
            if (info != null && info.Item != null)
            {
                Boolean dropItem = false;
                Boolean insertBefore = true;

                // See where we should put the insertion point.
                Rectangle rect = info.Item.Bounds;
                if (point.Y > rect.Top + rect.Height / 2)
                {
                    // Below.
                    insertBefore = false;
                }
                else
                {
                    // Above.
                    insertBefore = true;
                }

                Int32 draggedItemIndex = _draggedItem.Index;
                Int32 dropItemIndex = info.Item.Index;

                if (draggedItemIndex == dropItemIndex)
                {
                    dropItem = false;
                }
                else if ((draggedItemIndex == (dropItemIndex + 1)) && (!insertBefore))
                {
                    dropItem = false;
                }
                else if ((draggedItemIndex == (dropItemIndex - 1)) && (insertBefore))
                {
                    dropItem = false;
                }
                else
                {
                    dropItem = true;
                }

                if (dropItem)
                {
                    // A clone is inserted first and the original removed afterwards, so the delete
                    // index shifts by one when the insert lands before the original. For example,
                    // dragging index 4 above index 1 inserts at 1 and deletes at 5. Dragging index
                    // 1 below index 3 inserts at 4 and deletes at 1, leaving the item at index 3.
                    // The working list repeats the same two steps so it stays aligned with the
                    // list view.
                    ListViewItem clonedItem = _draggedItem.Clone() as ListViewItem;

                    Int32 insertIndex;
                    if (insertBefore)
                    {
                        insertIndex = dropItemIndex;
                    }
                    else
                    {
                        insertIndex = dropItemIndex + 1;
                    }

                    Int32 deleteIndex;
                    if (dropItemIndex > draggedItemIndex)
                    {
                        deleteIndex = draggedItemIndex;
                    }
                    else
                    {
                        deleteIndex = draggedItemIndex + 1;
                    }

                    this.fileStatesListView.Items.Insert(insertIndex, clonedItem);
                    this.fileStatesListView.Items.RemoveAt(deleteIndex);

                    this._masterStateList.Insert(insertIndex, clonedItem.Tag as uFileState);
                    this._masterStateList.RemoveAt(deleteIndex);
                }

                //  Finish by cleaning up the insertion point.
                Graphics gr = Graphics.FromHwnd(fileStatesListView.Handle);
                gr.DrawLine(new Pen(Color.White),
                    _insertLine.Left, _insertLine.Top,
                    _insertLine.Right, _insertLine.Bottom);
            }
        }

        /// <summary>
        /// Erases the insertion line when the cursor leaves the list and marks that none is drawn.
        /// </summary>
        private void fileStatesListView_DragLeave(object sender, EventArgs e)
        {
            if (_insertLine != Rectangle.Empty)
            {
                // Erase the old insertion point.
                Graphics gr = Graphics.FromHwnd(fileStatesListView.Handle);
                gr.DrawLine(new Pen(Color.White),
                    _insertLine.Left, _insertLine.Top,
                    _insertLine.Right, _insertLine.Bottom);

                _insertLine = Rectangle.Empty;
            }
        }
        #endregion

        #region Private Classes
        /// <summary>
        /// Comparer for the name-keyed dictionaries. Hashing with
        /// StringComparer.InvariantCultureIgnoreCase makes names that differ only in case produce
        /// the same hash code.
        /// </summary>
        internal class FileStateNameComparer : EqualityComparer<String>
        {
            public override Boolean Equals(String x, String y)
            {
                return x.EqualInvariantCultureIgnoreCase(y);
            }

            public override Int32 GetHashCode(String s)
            {
                return StringComparer.InvariantCultureIgnoreCase.GetHashCode(s);
            }
        }
        #endregion

        #region Drag drop fields
        /// <summary>
        /// Last drawn insertion line in list client coordinates, as a zero-height rectangle; Empty
        /// means no line is drawn.
        /// </summary>
        private Rectangle _insertLine = Rectangle.Empty;
        /// <summary>
        /// Item captured in ItemDrag and read in DragDrop to find its current index.
        /// </summary>
        private ListViewItem _draggedItem = null;
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer component container, disposed in Dispose when not null.
        /// </summary>
        private IContainer components = null;
        private TableLayoutPanel mainTableLayoutPanel;
        private SplitContainer topSplitContainer;
        private TableLayoutPanel bottomTableLayoutPanel;
        private TableLayoutPanel fileStatesTableLayoutPanel;
        private GroupBox selectedStatesGroupBox;
        private TableLayoutPanel selectedStateTableLayoutPanel;
        /// <summary>
        /// Main state list: single selection, full-row select, in-place label editing and drops
        /// enabled, as set in InitializeComponent.
        /// </summary>
        private ListView fileStatesListView;
        private ToolStrip fileStatesToolStrip;
        private ToolStripButton fileStatesToolStrip_Add;
        private ToolStripButton fileStatesToolStrip_Delete;
        private ToolStripButton fileStatesToolStrip_Rename;
        private ToolStripButton fileStatesToolStrip_MoveUp;
        private ToolStripButton fileStatesToolStrip_MoveDown;
        private Button importButton;
        private Button exportButton;
        private Button okButton;
        private Button cancelButton;
        private Button helpButton;
        private CheckBox allowOnAddOrCheckInCheckBox;
        private CheckBox defaultOnAddAndCheckInCheckBox;
        private CheckBox publishedCheckBox;
        private Label allowablePreviousStatesLabel;
        private ListView allowablePreviousStatesListView;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private Label allowableSubsequentStatesLabel;
        private ListView allowableSubsequentStatesListView;
        private ColumnHeader columnHeader3;
        private Label labelFileStates;

        /// <summary>
        /// Disposes the designer components on explicit disposal, then lets the base form release
        /// its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls from the form's resources and wires every event
        /// handler used above. It also sets cancelButton as the form's CancelButton with a Cancel
        /// dialog result, so pressing Escape closes the dialog without applying changes.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WorkflowSetupForm));
            this.topSplitContainer = new SplitContainer();
            this.fileStatesTableLayoutPanel = new TableLayoutPanel();
            this.fileStatesToolStrip = new ToolStrip();
            this.fileStatesToolStrip_Add = new ToolStripButton();
            this.fileStatesToolStrip_Delete = new ToolStripButton();
            this.fileStatesToolStrip_Rename = new ToolStripButton();
            this.fileStatesToolStrip_MoveUp = new ToolStripButton();
            this.fileStatesToolStrip_MoveDown = new ToolStripButton();
            this.fileStatesListView = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.labelFileStates = new Label();
            this.selectedStatesGroupBox = new GroupBox();
            this.selectedStateTableLayoutPanel = new TableLayoutPanel();
            this.allowOnAddOrCheckInCheckBox = new CheckBox();
            this.defaultOnAddAndCheckInCheckBox = new CheckBox();
            this.publishedCheckBox = new CheckBox();
            this.allowablePreviousStatesLabel = new Label();
            this.allowablePreviousStatesListView = new ListView();
            this.columnHeader2 = new ColumnHeader();
            this.allowableSubsequentStatesLabel = new Label();
            this.allowableSubsequentStatesListView = new ListView();
            this.columnHeader3 = new ColumnHeader();
            this.mainTableLayoutPanel = new TableLayoutPanel();
            this.bottomTableLayoutPanel = new TableLayoutPanel();
            this.importButton = new Button();
            this.exportButton = new Button();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.helpButton = new Button();
            this.topSplitContainer.Panel1.SuspendLayout();
            this.topSplitContainer.Panel2.SuspendLayout();
            this.topSplitContainer.SuspendLayout();
            this.fileStatesTableLayoutPanel.SuspendLayout();
            this.fileStatesToolStrip.SuspendLayout();
            this.selectedStatesGroupBox.SuspendLayout();
            this.selectedStateTableLayoutPanel.SuspendLayout();
            this.mainTableLayoutPanel.SuspendLayout();
            this.bottomTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // topSplitContainer
            // 
            resources.ApplyResources(this.topSplitContainer, "topSplitContainer");
            this.topSplitContainer.Name = "topSplitContainer";
            // 
            // topSplitContainer.Panel1
            // 
            this.topSplitContainer.Panel1.Controls.Add(this.fileStatesTableLayoutPanel);
            resources.ApplyResources(this.topSplitContainer.Panel1, "topSplitContainer.Panel1");
            // 
            // topSplitContainer.Panel2
            // 
            this.topSplitContainer.Panel2.Controls.Add(this.selectedStatesGroupBox);
            resources.ApplyResources(this.topSplitContainer.Panel2, "topSplitContainer.Panel2");
            // 
            // fileStatesTableLayoutPanel
            // 
            resources.ApplyResources(this.fileStatesTableLayoutPanel, "fileStatesTableLayoutPanel");
            this.fileStatesTableLayoutPanel.Controls.Add(this.fileStatesToolStrip, 0, 2);
            this.fileStatesTableLayoutPanel.Controls.Add(this.fileStatesListView, 0, 1);
            this.fileStatesTableLayoutPanel.Controls.Add(this.labelFileStates, 0, 0);
            this.fileStatesTableLayoutPanel.Name = "fileStatesTableLayoutPanel";
            // 
            // fileStatesToolStrip
            // 
            resources.ApplyResources(this.fileStatesToolStrip, "fileStatesToolStrip");
            this.fileStatesToolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.fileStatesToolStrip.Items.AddRange(new ToolStripItem[] {
                this.fileStatesToolStrip_Add,
                this.fileStatesToolStrip_Delete,
                this.fileStatesToolStrip_Rename,
                this.fileStatesToolStrip_MoveUp,
                this.fileStatesToolStrip_MoveDown});
            this.fileStatesToolStrip.Name = "fileStatesToolStrip";
            // 
            // fileStatesToolStrip_Add
            // 
            this.fileStatesToolStrip_Add.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.fileStatesToolStrip_Add.Image = Librarian.Properties.Resources.Plus;
            resources.ApplyResources(this.fileStatesToolStrip_Add, "fileStatesToolStrip_Add");
            this.fileStatesToolStrip_Add.Name = "fileStatesToolStrip_Add";
            this.fileStatesToolStrip_Add.Click += new EventHandler(this.fileStatesToolStrip_Add_Click);
            // 
            // fileStatesToolStrip_Delete
            // 
            this.fileStatesToolStrip_Delete.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.fileStatesToolStrip_Delete.Image = Librarian.Properties.Resources.Delete;
            resources.ApplyResources(this.fileStatesToolStrip_Delete, "fileStatesToolStrip_Delete");
            this.fileStatesToolStrip_Delete.Name = "fileStatesToolStrip_Delete";
            this.fileStatesToolStrip_Delete.Click += new EventHandler(this.fileStatesToolStrip_Delete_Click);
            // 
            // fileStatesToolStrip_Rename
            // 
            this.fileStatesToolStrip_Rename.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.fileStatesToolStrip_Rename.Image = Librarian.Properties.Resources.Rename;
            this.fileStatesToolStrip_Rename.Name = "fileStatesToolStrip_Rename";
            resources.ApplyResources(this.fileStatesToolStrip_Rename, "fileStatesToolStrip_Rename");
            this.fileStatesToolStrip_Rename.Click += new EventHandler(this.fileStatesToolStrip_Rename_Click);
            // 
            // fileStatesToolStrip_MoveUp
            // 
            this.fileStatesToolStrip_MoveUp.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.fileStatesToolStrip_MoveUp.Image = Librarian.Properties.Resources.MoveUp;
            resources.ApplyResources(this.fileStatesToolStrip_MoveUp, "fileStatesToolStrip_MoveUp");
            this.fileStatesToolStrip_MoveUp.Name = "fileStatesToolStrip_MoveUp";
            this.fileStatesToolStrip_MoveUp.Click += new EventHandler(this.fileStatesToolStrip_MoveUp_Click);
            // 
            // fileStatesToolStrip_MoveDown
            // 
            this.fileStatesToolStrip_MoveDown.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.fileStatesToolStrip_MoveDown.Image = Librarian.Properties.Resources.MoveDown;
            resources.ApplyResources(this.fileStatesToolStrip_MoveDown, "fileStatesToolStrip_MoveDown");
            this.fileStatesToolStrip_MoveDown.Name = "fileStatesToolStrip_MoveDown";
            this.fileStatesToolStrip_MoveDown.Click += new EventHandler(this.fileStatesToolStrip_MoveDown_Click);
            // 
            // fileStatesListView
            // 
            this.fileStatesListView.AllowDrop = true;
            this.fileStatesListView.Columns.AddRange(new ColumnHeader[] {
                this.columnHeader1});
            resources.ApplyResources(this.fileStatesListView, "fileStatesListView");
            this.fileStatesListView.FullRowSelect = true;
            this.fileStatesListView.HeaderStyle = ColumnHeaderStyle.None;
            this.fileStatesListView.HideSelection = false;
            this.fileStatesListView.LabelEdit = true;
            this.fileStatesListView.MultiSelect = false;
            this.fileStatesListView.Name = "fileStatesListView";
            this.fileStatesListView.UseCompatibleStateImageBehavior = false;
            this.fileStatesListView.View = View.Details;
            this.fileStatesListView.AfterLabelEdit += new LabelEditEventHandler(this.fileStatesListView_AfterLabelEdit);
            this.fileStatesListView.SelectedIndexChanged += new EventHandler(this.fileStatesListView_SelectedIndexChanged);
            this.fileStatesListView.SizeChanged += new EventHandler(this.fileStatesListView_SizeChanged);
            this.fileStatesListView.DragDrop += new DragEventHandler(this.fileStatesListView_DragDrop);
            this.fileStatesListView.DragEnter += new DragEventHandler(this.fileStatesListView_DragEnter);
            this.fileStatesListView.DragLeave += new EventHandler(this.fileStatesListView_DragLeave);
            this.fileStatesListView.ItemDrag += new ItemDragEventHandler(this.fileStatesListView_ItemDrag);
            this.fileStatesListView.DragOver += new DragEventHandler(this.fileStatesListView_DragOver);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // labelFileStates
            // 
            resources.ApplyResources(this.labelFileStates, "labelFileStates");
            this.labelFileStates.Name = "labelFileStates";
            // 
            // selectedStatesGroupBox
            // 
            this.selectedStatesGroupBox.Controls.Add(this.selectedStateTableLayoutPanel);
            resources.ApplyResources(this.selectedStatesGroupBox, "selectedStatesGroupBox");
            this.selectedStatesGroupBox.Name = "selectedStatesGroupBox";
            this.selectedStatesGroupBox.TabStop = false;
            // 
            // selectedStateTableLayoutPanel
            // 
            resources.ApplyResources(this.selectedStateTableLayoutPanel, "selectedStateTableLayoutPanel");
            this.selectedStateTableLayoutPanel.Controls.Add(this.allowOnAddOrCheckInCheckBox, 0, 0);
            this.selectedStateTableLayoutPanel.Controls.Add(this.defaultOnAddAndCheckInCheckBox, 0, 1);
            this.selectedStateTableLayoutPanel.Controls.Add(this.publishedCheckBox, 0, 2);
            this.selectedStateTableLayoutPanel.Controls.Add(this.allowablePreviousStatesLabel, 0, 3);
            this.selectedStateTableLayoutPanel.Controls.Add(this.allowablePreviousStatesListView, 0, 4);
            this.selectedStateTableLayoutPanel.Controls.Add(this.allowableSubsequentStatesLabel, 0, 5);
            this.selectedStateTableLayoutPanel.Controls.Add(this.allowableSubsequentStatesListView, 0, 6);
            this.selectedStateTableLayoutPanel.Name = "selectedStateTableLayoutPanel";
            // 
            // allowOnAddOrCheckInCheckBox
            // 
            resources.ApplyResources(this.allowOnAddOrCheckInCheckBox, "allowOnAddOrCheckInCheckBox");
            this.allowOnAddOrCheckInCheckBox.Name = "allowOnAddOrCheckInCheckBox";
            this.allowOnAddOrCheckInCheckBox.UseVisualStyleBackColor = true;
            this.allowOnAddOrCheckInCheckBox.CheckedChanged += new EventHandler(this.allowOnAddOrCheckInCheckBox_CheckedChanged);
            // 
            // defaultOnAddAndCheckInCheckBox
            // 
            resources.ApplyResources(this.defaultOnAddAndCheckInCheckBox, "defaultOnAddAndCheckInCheckBox");
            this.defaultOnAddAndCheckInCheckBox.Name = "defaultOnAddAndCheckInCheckBox";
            this.defaultOnAddAndCheckInCheckBox.UseVisualStyleBackColor = true;
            this.defaultOnAddAndCheckInCheckBox.CheckedChanged += new EventHandler(this.defaultOnAddAndCheckInCheckBox_CheckedChanged);
            // 
            // publishedCheckBox
            // 
            resources.ApplyResources(this.publishedCheckBox, "publishedCheckBox");
            this.publishedCheckBox.Name = "publishedCheckBox";
            this.publishedCheckBox.UseVisualStyleBackColor = true;
            this.publishedCheckBox.CheckedChanged += new EventHandler(this.publishedCheckBox_CheckedChanged);
            // 
            // allowablePreviousStatesLabel
            // 
            resources.ApplyResources(this.allowablePreviousStatesLabel, "allowablePreviousStatesLabel");
            this.allowablePreviousStatesLabel.Name = "allowablePreviousStatesLabel";
            // 
            // allowablePreviousStatesListView
            // 
            this.allowablePreviousStatesListView.CheckBoxes = true;
            this.allowablePreviousStatesListView.Columns.AddRange(new ColumnHeader[] {
                this.columnHeader2});
            resources.ApplyResources(this.allowablePreviousStatesListView, "allowablePreviousStatesListView");
            this.allowablePreviousStatesListView.HeaderStyle = ColumnHeaderStyle.None;
            this.allowablePreviousStatesListView.Name = "allowablePreviousStatesListView";
            this.allowablePreviousStatesListView.UseCompatibleStateImageBehavior = false;
            this.allowablePreviousStatesListView.View = View.Details;
            this.allowablePreviousStatesListView.ItemChecked += new ItemCheckedEventHandler(this.allowablePreviousStatesListView_ItemChecked);
            this.allowablePreviousStatesListView.SizeChanged += new EventHandler(this.allowablePreviousStatesListView_SizeChanged);
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // allowableSubsequentStatesLabel
            // 
            resources.ApplyResources(this.allowableSubsequentStatesLabel, "allowableSubsequentStatesLabel");
            this.allowableSubsequentStatesLabel.Name = "allowableSubsequentStatesLabel";
            // 
            // allowableSubsequentStatesListView
            // 
            this.allowableSubsequentStatesListView.CheckBoxes = true;
            this.allowableSubsequentStatesListView.Columns.AddRange(new ColumnHeader[] {
                this.columnHeader3});
            resources.ApplyResources(this.allowableSubsequentStatesListView, "allowableSubsequentStatesListView");
            this.allowableSubsequentStatesListView.HeaderStyle = ColumnHeaderStyle.None;
            this.allowableSubsequentStatesListView.Name = "allowableSubsequentStatesListView";
            this.allowableSubsequentStatesListView.UseCompatibleStateImageBehavior = false;
            this.allowableSubsequentStatesListView.View = View.Details;
            this.allowableSubsequentStatesListView.ItemChecked += new ItemCheckedEventHandler(this.allowableSubsequentStatesListView_ItemChecked);
            this.allowableSubsequentStatesListView.SizeChanged += new EventHandler(this.allowableSubsequentStatesListView_SizeChanged);
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // mainTableLayoutPanel
            // 
            resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
            this.mainTableLayoutPanel.Controls.Add(this.topSplitContainer, 0, 0);
            this.mainTableLayoutPanel.Controls.Add(this.bottomTableLayoutPanel, 0, 1);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            // 
            // bottomTableLayoutPanel
            // 
            resources.ApplyResources(this.bottomTableLayoutPanel, "bottomTableLayoutPanel");
            this.bottomTableLayoutPanel.Controls.Add(this.importButton, 0, 0);
            this.bottomTableLayoutPanel.Controls.Add(this.exportButton, 1, 0);
            this.bottomTableLayoutPanel.Controls.Add(this.okButton, 3, 0);
            this.bottomTableLayoutPanel.Controls.Add(this.cancelButton, 4, 0);
            this.bottomTableLayoutPanel.Controls.Add(this.helpButton, 5, 0);
            this.bottomTableLayoutPanel.Name = "bottomTableLayoutPanel";
            // 
            // importButton
            // 
            resources.ApplyResources(this.importButton, "importButton");
            this.importButton.Name = "importButton";
            this.importButton.UseVisualStyleBackColor = true;
            this.importButton.Click += new EventHandler(this.importButton_Click);
            // 
            // exportButton
            // 
            resources.ApplyResources(this.exportButton, "exportButton");
            this.exportButton.Name = "exportButton";
            this.exportButton.UseVisualStyleBackColor = true;
            this.exportButton.Click += new EventHandler(this.exportButton_Click);
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            // 
            // helpButton
            // 
            resources.ApplyResources(this.helpButton, "helpButton");
            this.helpButton.Name = "helpButton";
            this.helpButton.UseVisualStyleBackColor = true;
            this.helpButton.Click += new EventHandler(this.helpButton_Click);
            // 
            // WorkflowSetupForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.mainTableLayoutPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WorkflowSetupForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.topSplitContainer.Panel1.ResumeLayout(false);
            this.topSplitContainer.Panel2.ResumeLayout(false);
            this.topSplitContainer.ResumeLayout(false);
            this.fileStatesTableLayoutPanel.ResumeLayout(false);
            this.fileStatesTableLayoutPanel.PerformLayout();
            this.fileStatesToolStrip.ResumeLayout(false);
            this.fileStatesToolStrip.PerformLayout();
            this.selectedStatesGroupBox.ResumeLayout(false);
            this.selectedStateTableLayoutPanel.ResumeLayout(false);
            this.selectedStateTableLayoutPanel.PerformLayout();
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.mainTableLayoutPanel.PerformLayout();
            this.bottomTableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}

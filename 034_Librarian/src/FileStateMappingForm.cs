/*
 * Lets the user choose, for each file state in the current list, which state from the new list
 * replaces it. The constructor only stores both lists, and the Load handler adds one table row per
 * current state. Each row holds a read-only name box and a drop-down of new states, and the
 * drop-down is kept in _fileStatesMap under the current state's ID. OK closes the dialog only when
 * every drop-down has a selection, and GetDeletedStatesMap then reads out the choices.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Seagull.BtSystem.Support;
using Seagull.Librarian;
using Seagull.Librarian.Core;

namespace Librarian
{
    public partial class FileStateMappingForm : Form
    {
        public FileStateMappingForm(List<uFileState> currentFileStates, List<uFileState> newFileStates)
        {
            InitializeComponent();

            _currentFileStates = currentFileStates;
            _newFileStates = newFileStates;
        }
        
        /// <summary>
        /// Call this only after OK has closed the dialog, because a drop-down without a selection
        /// gives a null SelectedItem and reading its ID would throw. For example, the row for state
        /// 7 set to a new state with ID 3 yields the pair 7 to 3.
        /// </summary>
        public void GetDeletedStatesMap(out Dictionary<int,int> deletedStatesMap)
        {
            deletedStatesMap = new Dictionary<int, int>();
            foreach(KeyValuePair<int, ComboBox> kvp in _fileStatesMap)
            {
                deletedStatesMap[kvp.Key] = ((uFileState)(kvp.Value.SelectedItem)).ID;
            }
        }

        private void FileStateMappingForm_Load(object sender, EventArgs e)
        {
            // Populate the Form.
            // Create a new row in the table for each deleted file state
            // Add a combobox allowing them to select on the new states
            // For each new file state, populate the combo box.

            foreach (uFileState currentState in _currentFileStates)
            {
                // The new row's index is the row count before the increment, so rows follow the
                // designer's header rows; its RowStyle is inserted at that same index to keep
                // styles aligned with rows.
                int row = topTableLayoutPanel.RowCount;
                topTableLayoutPanel.RowCount += 1;
                topTableLayoutPanel.RowStyles.Insert(row, new RowStyle());

                // Current state text box
                TextBox textBox = new TextBox();
                textBox.Dock = DockStyle.Fill;
                textBox.ReadOnly = true;
                // The left margin copies the heading label's margin so that the box lines up under
                // its column heading.
                textBox.Margin = new Padding(currentStateLabel.Margin.Left, 3, 3, 3);
                textBox.Name = "currentStateTextBox_" + currentState.Name;
                textBox.Text = currentState.Name;

                // New State Combo Box
                ComboBox comboBox = new ComboBox();
                comboBox.Dock = DockStyle.Fill;
                comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                comboBox.FormattingEnabled = true;
                comboBox.Name = "newFileStateComboBox_" + currentState.Name;
                comboBox.Margin = new Padding(newStateLabel.Margin.Left, 3, 3, 3);
                comboBox.Size = new System.Drawing.Size(200, 20);

                topTableLayoutPanel.Controls.Add(textBox, 0, row);
                topTableLayoutPanel.Controls.Add(comboBox, 1, row);


                // With several new states, the one whose name matches ignoring case is
                // preselected, and if none matches the drop-down starts empty and OK forces a
                // choice. A single new state is selected outright, and with none the list stays
                // empty.
                if (_newFileStates.Count > 1)
                {
                    foreach (uFileState state in _newFileStates)
                    {
                        comboBox.Items.Add(state);
                        if (state.Name.EqualInvariantCultureIgnoreCase(currentState.Name))
                        {
                            comboBox.SelectedItem = state;
                        }
                    }
                }
                else if (_newFileStates.Count == 1)
                {
                    comboBox.Items.Add(_newFileStates[0]);
                    comboBox.SelectedIndex = 0;
                }

                _fileStatesMap[currentState.ID] = comboBox;
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            foreach (ComboBox comboBox in _fileStatesMap.Values)
            {
                if (comboBox.SelectedItem == null)
                {
                    MessageBox.Show(Properties.Resources.blankFileStateSelectionMessage, Properties.Resources.workflowTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}

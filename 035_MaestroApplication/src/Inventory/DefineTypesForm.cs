/*
 * Lets the user view, add, reorder, edit and delete inventory item types in a grid. On load, the
 * item type rows not flagged as deleted are copied from the InventoryManager singleton into a
 * private NetworkDataSet and shown with localized names. Grid edits reach that data set only when
 * OK is pressed: UpdateDataSet matches grid rows to data rows by the hidden TypeGuid, and only the
 * changed rows are stamped and passed to SaveItemTypes. Deleting sets a Deleted flag instead of
 * removing the data row. Predefined types cannot be edited or deleted, and types used by item
 * definitions cannot be renamed, recategorized or deleted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Maestro.Application.Properties;

namespace Maestro.Application.Inventory
{
    public partial class DefineTypesForm : Form
    {
        private InventoryManager _inventoryManager = InventoryManager.Instance;
        /// <summary>
        /// Working copy of the item types. It is filled in Load and changed only through
        /// UpdateDataSet or the delete handlers, so GetChanges on OK reports exactly what the user
        /// altered.
        /// </summary>
        private NetworkDataSet _dataSet = new NetworkDataSet();
        /// <summary>
        /// Grid row under the mouse when the context menu opened, used by the menu click handlers;
        /// -1 means no row.
        /// </summary>
        private int _currentRowSelected = -1;

        /// <summary>
        /// Positions of the grid's columns, which must match the column order of gridTypes.
        /// </summary>
        private static class GridColumnIndex
        {
            public static int Type = 0;
            public static int Category = 1;
            public static int Comments = 2;
            public static int TypeGuid = 3;
            public static int DisplayOrder = 4;
        }

        public DefineTypesForm()
        {
            InitializeComponent();
        }

        private void DefineTypesForm_Load(object sender, EventArgs e)
        {
            // These columns stay in the grid but are hidden: TypeGuid links a grid row to its data
            // row, and DisplayOrder drives the initial sort.
            gridTypes.Columns[GridColumnIndex.TypeGuid].Visible = false;
            gridTypes.Columns[GridColumnIndex.DisplayOrder].Visible = false;

            // When this returns null the grid stays empty, although the category list below is
            // still filled.
            NetworkDataSet dataSetTemp = _inventoryManager.GetItemTypes();

            columnCategory.Items.Clear();

            // The category choices are localized strings; UpdateDataSet turns them back into
            // stored values with GetUnlocalizedItemCategory.
            columnCategory.Items.Add(InventoryUtility.GetLocalizedItemCategory("Media"));
            columnCategory.Items.Add(InventoryUtility.GetLocalizedItemCategory("Pigment"));
            columnCategory.Items.Add(InventoryUtility.GetLocalizedItemCategory("Hardware"));

            if (dataSetTemp != null)
            {
                // Deleted rows are filtered out here, so the working data set never holds them.
                NetworkDataSet.ItemTypeRow[] rows = dataSetTemp.ItemType.Select("Deleted = 'false'", "DisplayOrder ASC") as NetworkDataSet.ItemTypeRow[];

                foreach (NetworkDataSet.ItemTypeRow row in rows)
                {
                    _dataSet.ItemType.ImportRow(row);
                }

                // Accepting the imported rows marks them unchanged, so GetChanges on OK returns
                // only the user's edits and not the whole table.
                _dataSet.AcceptChanges();

                FillGrid();

                // FillGrid adds rows in table order, so the grid is sorted afterwards by the
                // hidden DisplayOrder column to show the stored order.
                gridTypes.Sort(gridTypes.Columns[GridColumnIndex.DisplayOrder],
                    ListSortDirection.Ascending);
            }
        }

        /// <summary>
        /// Rebuilds the grid from the working data set. Rows flagged Deleted are skipped, names are
        /// shown localized, and predefined types are made read-only.
        /// </summary>
        private void FillGrid()
        {
            gridTypes.Rows.Clear();
            int rowIndex;

            foreach (NetworkDataSet.ItemTypeRow typeRow in _dataSet.ItemType.Rows)
            {
                if (!typeRow.Deleted)
                {
                    rowIndex = gridTypes.Rows.Add();

                    gridTypes.Rows[rowIndex].Cells[GridColumnIndex.Type].Value =
                        InventoryUtility.GetLocalizedItemType(typeRow.Type);

                    if (!typeRow.IsCategoryNull())
                    {
                        gridTypes.Rows[rowIndex].Cells[GridColumnIndex.Category].Value =
                            InventoryUtility.GetLocalizedItemCategory(typeRow.Category);
                    }

                    if (!typeRow.IsCommentsNull())
                    {
                        gridTypes.Rows[rowIndex].Cells[GridColumnIndex.Comments].Value =
                            typeRow.Comments;
                    }

                    gridTypes.Rows[rowIndex].Cells[GridColumnIndex.TypeGuid].Value =
                        typeRow.TypeGuid;

                    gridTypes.Rows[rowIndex].Cells[GridColumnIndex.DisplayOrder].Value =
                        typeRow.DisplayOrder;

                    if (InventoryUtility.IsPredefinedItemType(typeRow.Type))
                    {
                        gridTypes.Rows[rowIndex].ReadOnly = true;
                    }
                }
            }
        }

        private void UpdateDataSet()
        {
            //
            // Keep track of added types to ensure no duplicate types will be added.
            // This problem will occur when user modifies a type name after the user added
            // a new type name but discarded the edited value. For local resource, the
            // type name will be null. The user can just simply discard and delete the
            // newly added type.
            //
            List<string> types = new List<string>();

            // Rows are visited in their on-screen order, so each row's index becomes its
            // DisplayOrder. For example, a type moved to the third grid row gets DisplayOrder 2.
            foreach (DataGridViewRow row in gridTypes.Rows)
            {
                if (!row.IsNewRow)
                {
                    // A non-empty TypeGuid means the row came from the data set. Rows added in the
                    // grid have no guid and go to the else branch as new types.
                    if (!string.IsNullOrEmpty(row.Cells[GridColumnIndex.TypeGuid].Value as string))
                    {
                        string typeGuid = row.Cells[GridColumnIndex.TypeGuid].Value as string;
                        NetworkDataSet.ItemTypeRow typeRow = _dataSet.ItemType.FindByTypeGuid(typeGuid);
                        string type = row.Cells[GridColumnIndex.Type].Value as string;
                        string category = row.Cells[GridColumnIndex.Category].Value as string;
                        string comment = row.Cells[GridColumnIndex.Comments].Value as string;

                        if (comment == null)
                        {
                            comment = "";
                        }

                        // A row with an empty type or category is left as it was in the data set.
                        if (!string.IsNullOrEmpty(type) && !string.IsNullOrEmpty(category))
                        {
                            types.Add(type);

                            // The grid holds localized text, while the data set stores unlocalized
                            // values, so both are converted before being compared.
                            type = InventoryUtility.GetUnlocalizedItemType(type);
                            category = InventoryUtility.GetUnlocalizedItemCategory(category);

                            // Each field is assigned only when it differs, so rows the user did
                            // not touch are not written to.
                            if (typeRow.Type != type)
                            {
                                typeRow.Type = type;
                            }

                            if (typeRow.IsCategoryNull() || typeRow.Category != category)
                            {
                                typeRow.Category = category;
                            }

                            if (typeRow.IsCommentsNull() || typeRow.Comments != comment)
                            {
                                typeRow.Comments = comment;
                            }

                            if (typeRow.DisplayOrder != row.Index)
                            {
                                typeRow.DisplayOrder = row.Index;
                            }
                        }
                    }
                    else
                    {
                        // Create a new Guid
                        NetworkDataSet.ItemTypeRow typeRow = _dataSet.ItemType.NewItemTypeRow();
                        // The "B" format produces a braced guid string for the new row's key.
                        typeRow.TypeGuid = Guid.NewGuid().ToString("B");

                        string type = row.Cells[GridColumnIndex.Type].Value as string;
                        string category = row.Cells[GridColumnIndex.Category].Value as string;
                        string comment = row.Cells[GridColumnIndex.Comments].Value as string;

                        if (comment == null)
                        {
                            comment = "";
                        }

                        // A new row is added only if it has a type and a category, its name was
                        // not already seen earlier in this pass, and it is not a predefined type.
                        // Otherwise it is silently dropped.
                        if (!string.IsNullOrEmpty(type) &&
                            !string.IsNullOrEmpty(category) &&
                            !types.Contains(type) &&
                            !InventoryUtility.IsPredefinedItemType(
                              InventoryUtility.GetUnlocalizedItemType(type)))
                        {
                            types.Add(type);

                            type = InventoryUtility.GetUnlocalizedItemType(type);
                            category = InventoryUtility.GetUnlocalizedItemCategory(category);
                            typeRow.Type = type;
                            typeRow.Category = category;
                            typeRow.Comments = comment;
                            typeRow.DisplayOrder = row.Index;
                            // Setting Deleted to false explicitly lets the row pass the "Deleted =
                            // 'false'" filter on the next load.
                            typeRow.Deleted = false;

                            _dataSet.ItemType.AddItemTypeRow(typeRow);
                        }
                    }
                }
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The grid is copied into the data set first, so the changes are in place before
            // GetChanges collects them.
            UpdateDataSet();

            // GetChanges returns null when nothing changed, and in that case nothing is saved.
            NetworkDataSet changedDataSet = _dataSet.GetChanges() as NetworkDataSet;

            if (changedDataSet != null)
            {
                // The service keeps the copy with the later LastUpdatedTicks, so every changed row
                // is stamped.
                foreach (NetworkDataSet.ItemTypeRow row in changedDataSet.ItemType)
                    row.LastUpdatedTicks = DateTime.UtcNow.Ticks;
                _inventoryManager.SaveItemTypes(changedDataSet);
            }
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            HelpUtility.ShowTopic("DefineTypesForm.html");
        }

        /// <summary>
        /// A row with an empty type is deleted without a prompt. A predefined type, a type in use,
        /// or a declined confirmation cancels the deletion.
        /// </summary>
        private void gridTypes_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            string type = e.Row.Cells[GridColumnIndex.Type].Value as string;

            if (!string.IsNullOrEmpty(type))
            {
                if (InventoryUtility.IsPredefinedItemType(InventoryUtility.GetUnlocalizedItemType(type)) || !ConfirmDelete(type))
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// After the grid removes a row, its data row is flagged Deleted rather than removed, so
        /// the deletion shows up as a modified row in GetChanges. Rows without a guid have no data
        /// row to flag.
        /// </summary>
        private void gridTypes_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Row.Cells[GridColumnIndex.TypeGuid].Value as string))
            {
                NetworkDataSet.ItemTypeRow row = _dataSet.ItemType.FindByTypeGuid(
                    e.Row.Cells[GridColumnIndex.TypeGuid].Value as string);

                if (row != null)
                {
                    row.Deleted = true;
                }
            }
        }

        private void typeMenu_Opening(object sender, CancelEventArgs e)
        {
            _currentRowSelected = -1;

            // The mouse position is hit-tested in grid coordinates to find which row was
            // right-clicked.
            Point clientPoint = gridTypes.PointToClient(MousePosition);
            DataGridView.HitTestInfo hitTest = gridTypes.HitTest(clientPoint.X, clientPoint.Y);

            if (hitTest != null && hitTest.RowIndex >= 0)
            {
                _currentRowSelected = hitTest.RowIndex;
            }

            // The menu is suppressed when the click was not on a row or was on the placeholder row
            // for new entries.
            if (_currentRowSelected == -1 || gridTypes.Rows[_currentRowSelected].IsNewRow)
            {
                e.Cancel = true;
                return;
            }

            gridTypes.ClearSelection();
            gridTypes.Rows[_currentRowSelected].Selected = true;

            typeMenu_Insert.Enabled = _currentRowSelected >= 0;
            typeMenu_MoveUp.Enabled = _currentRowSelected > 0;
            // The last grid row is the new-row placeholder, so the last data row is Count - 2.
            // With Count 5, rows 0 to 3 hold data and row 3 cannot move down, because 3 < 3 is
            // false.
            typeMenu_MoveDown.Enabled = (_currentRowSelected >= 0 && _currentRowSelected < gridTypes.Rows.Count - 2);

            string type = gridTypes.Rows[_currentRowSelected].Cells[GridColumnIndex.Type].Value as string;
            // A predefined type cannot be deleted from the menu.
            bool removable = !InventoryUtility.IsPredefinedItemType(InventoryUtility.GetUnlocalizedItemType(type));
            typeMenu_Delete.Enabled = (_currentRowSelected >= 0) ? removable : false;

            typeMenu_Separator.Available = typeMenu_Delete.Available;
        }

        private void typeMenu_Insert_Click(object sender, EventArgs e)
        {
            // Inserts one blank row above the selected row. It has no guid, so UpdateDataSet
            // treats it as a new type.
            gridTypes.Rows.Insert(_currentRowSelected, 1);
        }

        private void typeMenu_MoveUp_Click(object sender, EventArgs e)
        {
            // The row is removed and reinserted one place higher. Its DisplayOrder is recomputed
            // from its grid position in UpdateDataSet.
            DataGridViewRow row = gridTypes.Rows[_currentRowSelected];
            gridTypes.Rows.RemoveAt(_currentRowSelected);
            gridTypes.Rows.Insert(_currentRowSelected - 1, row);
        }

        private void typeMenu_MoveDown_Click(object sender, EventArgs e)
        {
            DataGridViewRow row = gridTypes.Rows[_currentRowSelected];
            gridTypes.Rows.RemoveAt(_currentRowSelected);
            gridTypes.Rows.Insert(_currentRowSelected + 1, row);
        }

        private void typeMenu_Delete_Click(object sender, EventArgs e)
        {
            string type = gridTypes.Rows[_currentRowSelected].Cells[GridColumnIndex.Type].Value as string;

            // A row with no type name is removed without confirmation. A row with a name passes
            // through ConfirmDelete, which refuses types that are in use.
            if (string.IsNullOrEmpty(type) || ConfirmDelete(type))
            {
                string typeGuid = gridTypes.Rows[_currentRowSelected].Cells[GridColumnIndex.TypeGuid].Value as string;
                // Rows added in the grid have no guid and no data row, so for them only the grid
                // row is removed.
                NetworkDataSet.ItemTypeRow row = _dataSet.ItemType.FindByTypeGuid(typeGuid);

                if (row != null)
                {
                    row.Deleted = true;
                }

                gridTypes.Rows.RemoveAt(_currentRowSelected);
            }
        }

        /// <summary>
        /// Returns false after showing a message when the type is in use. Otherwise it returns the
        /// user's answer to a confirmation that includes the type name.
        /// </summary>
        private bool ConfirmDelete(string type)
        {
            if (TypeInUse(type))
            {
                MessageBox.Show(
                    Resources.typeInUse,
                    Resources.defineTypes,
                    MessageBoxButtons.OK);

                return false;
            }
            else
            {
                string confirmationMessage = string.Format(
                    Resources.confirmDelete, type);

                return MessageUtility.Confirm(confirmationMessage, MessageID.DeleteInventoryType);
            }
        }

        /// <summary>
        /// Scans every item definition row on each call and does an exact, case-sensitive
        /// comparison of its Type with the given name.
        /// </summary>
        private bool TypeInUse(string type)
        {
            bool result = false;
            IList<NetworkDataSet.ItemDefinitionRow> typesInUse =
              InventoryManager.Instance.GetAllItemDefinitionRows();

            foreach (NetworkDataSet.ItemDefinitionRow row in typesInUse)
            {
                if (row.Type.Equals(type))
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Only the Type and Category columns are guarded, so comments stay editable even for types
        /// in use.
        /// </summary>
        private void gridTypes_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (e.ColumnIndex == GridColumnIndex.Type || e.ColumnIndex == GridColumnIndex.Category)
            {
                // Prevent users from changing the type name or category for any type that is in use
                string type = gridTypes.Rows[e.RowIndex].Cells[GridColumnIndex.Type].Value as string;

                if (!string.IsNullOrEmpty(type) && TypeInUse(type))
                {
                    MessageBox.Show(
                      Resources.typeInUse,
                      Resources.defineTypes,
                      MessageBoxButtons.OK);

                    e.Cancel = true;
                }
            }
        }
    }
}

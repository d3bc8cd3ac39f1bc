/*
 * Holds one shared in-memory copy of the inventory tables (item definitions, types, locations,
 * inventory and associations) and sends local edits out through a PrintManagerProxy. Callers read
 * rows through the Find and Get methods and build new rows with the New and Add methods. The
 * Remove methods only set the Deleted flag and stamp LastUpdatedTicks, so every removed row stays
 * in its table and filtered queries skip it. Edits stay pending as DataSet changes until
 * ApplyInventoryChanges sends GetChanges() and accepts what was sent, while UpdateData merges
 * received rows and accepts them so they are not sent back. Work on whole tables takes
 * inventorySync, and the XML and usage-gauge helpers turn rows into documents or markup and back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.DirectoryServices;
using System.Collections;
using System.Xml;
using System.ComponentModel;

using Microsoft.Win32;

using Maestro.Library;
using Maestro.Library.Communications;
using Maestro.Library.Drivers;
using Maestro.Library.Networking;

namespace Maestro.Application
{
    public class InventoryManager
    {
        #region Singleton mechanics


        /// <summary>
        /// The only instance, created once when the type is first used. The CLR runs a static
        /// constructor once per type, so no extra locking is needed to create it.
        /// </summary>
        private static readonly InventoryManager instance;

        static InventoryManager()
        {
            instance = new InventoryManager();
        }

        public static InventoryManager Instance
        {
            get
            {
                return instance;
            }
        }
        #endregion

        /// <summary>
        /// Guards _dataSet wherever whole tables are merged, copied or read for changes. Some
        /// single-row edits below run without it.
        /// </summary>
        private object inventorySync = new object();
        /// <summary>
        /// The live tables behind every query in this class. Rows are soft-deleted through their
        /// Deleted column, and their DataRowState records which edits are still waiting to be sent
        /// by ApplyInventoryChanges.
        /// </summary>
        private NetworkDataSet _dataSet;

        /// <summary>
        /// Private, so Instance is the only way to reach the tables.
        /// </summary>
        private InventoryManager()
        {
            _dataSet = new NetworkDataSet();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted DataTable filter literal;
        /// for example, ab'c becomes ab''c. A null stays null, and concatenating null gives an
        /// empty string, so the filter then compares against ''.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Empties every table in place without taking inventorySync. Cleared rows are removed
        /// rather than marked as deleted, so GetChanges afterwards holds nothing for them and no
        /// removal is sent.
        /// </summary>
        public void ClearData()
        {
            _dataSet.Clear();
        }

        /// <summary>
        /// Gets the printer inventory.
        /// </summary>
        /// <param name="ownerGuid"></param>
        /// <returns></returns>
        public NetworkDataSet.ItemAssociationRow[] GetPrinterInventory(String ownerGuid)
        {
            // The filter has no Deleted test, so rows marked Deleted are returned along with the
            // rest.
            string query = "OwnerGuid = '" + EscapeFilterValue(ownerGuid) + "' ";
            // The as conversion gives null instead of throwing if Select's array is not of the
            // typed row type.
            return (_dataSet.ItemAssociation.Select(query) as NetworkDataSet.ItemAssociationRow[]);
        }


        /// <summary>
        /// Soft delete of a single association. An unknown GUID is ignored. The change stays
        /// pending until the next ApplyInventoryChanges call.
        /// </summary>
        public void RemoveAssociation(String AssociationGuid)
        {
            NetworkDataSet.ItemAssociationRow row =
                _dataSet.ItemAssociation.FindByAssociationGuid(AssociationGuid);
            if (row != null)
            {
                row.Deleted = true;
                row.LastUpdatedTicks = DateTime.UtcNow.Ticks;
            }
        }

        /// <summary>
        /// Same soft delete for each GUID in turn. GUIDs with no matching row are skipped, and a
        /// null list throws as soon as foreach starts.
        /// </summary>
        public void RemoveAssociations(List<string> AssociationGuids)
        {
            NetworkDataSet.ItemAssociationRow row;

            foreach (string AssociationGuid in AssociationGuids)
            {
                row = _dataSet.ItemAssociation.FindByAssociationGuid(AssociationGuid);
                if (row != null)
                {
                    row.Deleted = true;
                    row.LastUpdatedTicks = DateTime.UtcNow.Ticks;
                }
            }
        }

        /// <summary>
        /// Removes the associations by item GUID.
        /// </summary>
        /// <param name="itemGuid">The item GUID.</param>
        public void RemoveAssociationsByItemGuid(String itemGuid)
        {
            NetworkDataSet.ItemAssociationRow[] rows =
                _dataSet.ItemAssociation.FindByItemGuid(itemGuid);

            // Each matched row becomes a pending modification. Nothing is sent until
            // ApplyInventoryChanges runs.
            foreach (NetworkDataSet.ItemAssociationRow row in rows)
            {
                row.Deleted = true;
                row.LastUpdatedTicks = DateTime.UtcNow.Ticks;
            }
        }

        /// <summary>
        /// Removes the associations by owner GUID.
        /// </summary>
        /// <param name="ownerGuid">The GUID.</param>
        public void RemoveAssociationsByOwnerGuid(String ownerGuid)
        {
            NetworkDataSet.ItemAssociationRow[] rows =
                _dataSet.ItemAssociation.FindByOwnerGuid(ownerGuid);

            foreach (NetworkDataSet.ItemAssociationRow row in rows)
            {
                row.Deleted = true;
                row.LastUpdatedTicks = DateTime.UtcNow.Ticks;
            }
        }

        /// <summary>
        /// Marks the rows passed in directly, with no lookup. The rows are expected to belong to
        /// this manager's ItemAssociation table for ApplyInventoryChanges to pick them up.
        /// </summary>
        public void RemoveAssociations(NetworkDataSet.ItemAssociationRow[] associationRows)
        {
            foreach (NetworkDataSet.ItemAssociationRow row in associationRows)
            {
                row.Deleted = true;
                row.LastUpdatedTicks = DateTime.UtcNow.Ticks;
            }
        }

        public void RemoveItemInventoryRows(String itemGuid)
        {
            // FindItemInventoryRows already leaves out rows whose Deleted flag is set, so only
            // live rows get marked and stamped again.
            NetworkDataSet.ItemInventoryRow[] rows = FindItemInventoryRows(itemGuid);
            foreach (NetworkDataSet.ItemInventoryRow row in rows)
            {
                row.Deleted = true;
                row.LastUpdatedTicks = DateTime.UtcNow.Ticks;
            }
        }

        public void RemoveItemInventory(String itemGuid, String location)
        {
            // The lookup is by the pair of item GUID and location, and a missing pair is ignored.
            NetworkDataSet.ItemInventoryRow row = FindItemInventoryRow(itemGuid, location);
            if (row != null)
            {
                row.Deleted = true;
                row.LastUpdatedTicks = DateTime.UtcNow.Ticks;
            }
        }

        public bool IsAlreadyInstalled(String ownerGuid, String ItemGuid)
        {
            bool result = false;
            // True as soon as at least one association row links the owner to the item. A null
            // result or an empty array both give false.
            NetworkDataSet.ItemAssociationRow[] rows = _dataSet.ItemAssociation.FindByOwnerGuidItemGuid(ownerGuid, ItemGuid);
            if (rows != null && rows.Length > 0)
            {
                result = true;
            }
            return result;
        }

        public void ExportToXML(String fileName)
        {
            // Writes the live set as it stands, without taking inventorySync.
            _dataSet.WriteXml(fileName);
        }

        public void ImportFromXML(String fileName)
        {
            // Reads into the live set without taking inventorySync, adding to the rows already
            // present.
            _dataSet.ReadXml(fileName);
        }

        public void RemoveItem(String guid)
        {
            NetworkDataSet.ItemDefinitionRow row = _dataSet.ItemDefinition.FindByItemGuid(guid);
            if (row != null)
            {
                row.Deleted = true;
                row.LastUpdatedTicks = DateTime.UtcNow.Ticks;
            }
        }

        /// <summary>
        /// Returns null when the table has no rows at all. If every row is marked Deleted, the
        /// result is a document with an empty Inventory root. Deleted, LastUpdatedTicks and null
        /// columns are left out, so the output can be read back by SetXml_ItemDefinitions.
        /// </summary>
        public XmlDocument GetXml_ItemDefinitions()
        {
            XmlDocument doc = null;

            if (_dataSet.ItemDefinition.Rows.Count > 0)
            {
                doc = new XmlDocument();
                XmlDeclaration declaration = doc.CreateXmlDeclaration("1.0", "utf-8", null);
                doc.AppendChild(declaration);
                XmlElement root = doc.CreateElement("Inventory");
                doc.AppendChild(root);

                NetworkDataSet.ItemDefinitionRow row;
                XmlElement node;
                XmlElement item;
                // Walks the live table without the lock, so it reads rows while other threads may
                // edit them.
                foreach (DataRow rd in _dataSet.ItemDefinition.Rows)
                {
                    row = (NetworkDataSet.ItemDefinitionRow)rd;
                    if (!row.Deleted)
                    {
                        node = doc.CreateElement("ItemDefinition");
                        root.AppendChild(node);
                        foreach (DataColumn column in _dataSet.ItemDefinition.Columns)
                        {
                            if ((column.Caption != "Deleted") && (column.Caption != "LastUpdatedTicks") && (!row.IsNull(column)))
                            {
                                item = doc.CreateElement(column.Caption);
                                // Each value is written by its runtime type. The numbers use the
                                // current culture's ToString, and SetXml_ItemDefinitions parses
                                // them with Convert in the same culture. Any type that is not
                                // string, double or bool is cast as int.
                                if (row[column.Caption] is String)
                                {
                                    item.InnerText = (String)row[column.Caption];
                                }
                                else if (row[column.Caption] is double)
                                {
                                    item.InnerText = ((double)row[column.Caption]).ToString();
                                }
                                else if (row[column.Caption] is bool)
                                {
                                    item.InnerText = ((bool)row[column.Caption]).ToString();
                                }
                                else
                                {
                                    item.InnerText = ((int)row[column.Caption]).ToString();
                                }
                                node.AppendChild(item);
                            }
                        }
                    }
                }
            }

            return doc;
        }

        public XmlDocument GetXml_ItemTypes()
        {
            // Works on the copy GetItemTypes takes under the lock, so the loop below runs without
            // holding it.
            NetworkDataSet dataSet = GetItemTypes();

            XmlDocument doc = null;

            if (dataSet.ItemType.Rows.Count > 0)
            {
                doc = new XmlDocument();
                XmlDeclaration declaration = doc.CreateXmlDeclaration("1.0", "utf-8", null);
                doc.AppendChild(declaration);
                XmlElement root = doc.CreateElement("InventoryType");
                doc.AppendChild(root);

                NetworkDataSet.ItemTypeRow row;
                XmlElement node;
                XmlElement item;
                foreach (DataRow rd in dataSet.ItemType.Rows)
                {
                    row = (NetworkDataSet.ItemTypeRow)rd;
                    if (!row.Deleted)
                    {
                        node = doc.CreateElement("ItemType");
                        root.AppendChild(node);
                        foreach (DataColumn column in dataSet.ItemType.Columns)
                        {
                            // Same filtering and formatting as for item definitions: one child
                            // element per non-null column, named by the column caption.
                            if ((column.Caption != "Deleted") && (column.Caption != "LastUpdatedTicks") && (!row.IsNull(column)))
                            {
                                item = doc.CreateElement(column.Caption);
                                if (row[column.Caption] is String)
                                {
                                    item.InnerText = (String)row[column.Caption];
                                }
                                else if (row[column.Caption] is double)
                                {
                                    item.InnerText = ((double)row[column.Caption]).ToString();
                                }
                                else if (row[column.Caption] is bool)
                                {
                                    item.InnerText = ((bool)row[column.Caption]).ToString();
                                }
                                else
                                {
                                    item.InnerText = ((int)row[column.Caption]).ToString();
                                }
                                node.AppendChild(item);
                            }
                        }
                    }
                }
            }

            return doc;
        }

        /// <summary>
        /// Parses into a separate NetworkDataSet first, so nothing reaches the live tables unless
        /// every element parses. Each child element name has to be a column name; an unknown name
        /// leaves newColumn null and throws before the merge. The result is the number of
        /// ItemDefinition elements read, for example 3 for three elements, not the number of rows
        /// the merge changed.
        /// </summary>
        public int SetXml_ItemDefinitions(XmlDocument xmlDoc)
        {
            NetworkDataSet dataSet = new NetworkDataSet();
            NetworkDataSet.ItemDefinitionDataTable itemDefTable = dataSet.ItemDefinition;
            XmlNodeList itemDefNodes = xmlDoc.GetElementsByTagName("ItemDefinition");
            NetworkDataSet.ItemDefinitionRow newItemDef;
            DataColumn newColumn;
            foreach (XmlNode currentItemDef in itemDefNodes)
            {
                newItemDef = itemDefTable.NewItemDefinitionRow();
                foreach (XmlNode currentItem in currentItemDef.ChildNodes)
                {
                    newColumn = itemDefTable.Columns[currentItem.Name];
                    if (newColumn.DataType == typeof(System.String))
                    {
                        newItemDef[currentItem.Name] = currentItem.InnerText;
                    }
                    else if (newColumn.DataType == typeof(System.Double))
                    {
                        // Convert uses the current culture, matching the ToString in
                        // GetXml_ItemDefinitions. Text that does not parse throws a
                        // FormatException and stops the whole import.
                        double doubleValue = System.Convert.ToDouble(currentItem.InnerText);
                        newItemDef[currentItem.Name] = doubleValue;
                    }
                    else if (newColumn.DataType == typeof(System.Boolean))
                    {
                        bool doubleValue = System.Convert.ToBoolean(currentItem.InnerText);
                        newItemDef[currentItem.Name] = doubleValue;
                    }
                    else
                    {
                        int intValue = System.Convert.ToInt32(currentItem.InnerText);
                        newItemDef[currentItem.Name] = intValue;
                    }
                }
                // Deleted and LastUpdatedTicks are set here because the export omits them.
                newItemDef.Deleted = false;
                newItemDef.LastUpdatedTicks = DateTime.UtcNow.Ticks;
                itemDefTable.Rows.Add(newItemDef);
            }

            lock (this.inventorySync)
            {
                // MergeExternal runs under the lock. ApplyInventoryChanges follows outside it,
                // because it takes the lock itself and must not hold it during the send.
                _dataSet.MergeExternal(dataSet);
            }

            ApplyInventoryChanges();
            return itemDefTable.Rows.Count;
        }

        /// <summary>
        /// Same parsing as SetXml_ItemDefinitions, for ItemType elements. SaveItemTypes then merges
        /// the rows under the lock and sends the changes.
        /// </summary>
        public int SetXml_ItemTypes(XmlDocument xmlDoc)
        {
            NetworkDataSet dataSet = new NetworkDataSet();
            NetworkDataSet.ItemTypeDataTable itemDefTable = dataSet.ItemType;
            XmlNodeList itemDefNodes = xmlDoc.GetElementsByTagName("ItemType");
            NetworkDataSet.ItemTypeRow newItemDef;
            DataColumn newColumn;
            foreach (XmlNode currentItemDef in itemDefNodes)
            {
                newItemDef = itemDefTable.NewItemTypeRow();
                foreach (XmlNode currentItem in currentItemDef.ChildNodes)
                {
                    newColumn = itemDefTable.Columns[currentItem.Name];
                    if (newColumn.DataType == typeof(System.String))
                    {
                        newItemDef[currentItem.Name] = currentItem.InnerText;
                    }
                    else if (newColumn.DataType == typeof(System.Double))
                    {
                        double doubleValue = System.Convert.ToDouble(currentItem.InnerText);
                        newItemDef[currentItem.Name] = doubleValue;
                    }
                    else if (newColumn.DataType == typeof(System.Boolean))
                    {
                        bool doubleValue = System.Convert.ToBoolean(currentItem.InnerText);
                        newItemDef[currentItem.Name] = doubleValue;
                    }
                    else
                    {
                        int intValue = System.Convert.ToInt32(currentItem.InnerText);
                        newItemDef[currentItem.Name] = intValue;
                    }
                }
                newItemDef.Deleted = false;
                newItemDef.LastUpdatedTicks = DateTime.UtcNow.Ticks;
                itemDefTable.Rows.Add(newItemDef);
            }

            SaveItemTypes(dataSet);
            return itemDefTable.Rows.Count;
        }

        /// <summary>
        /// Resource Table
        /// </summary>
        public NetworkDataSet.ItemDefinitionDataTable ResourceTable
        {
            // Returns the live table, not a copy. Reads through it bypass inventorySync.
            get
            {
                return _dataSet.ItemDefinition;
            }
        }

        public NetworkDataSet.ItemInventoryRow[] FindItemInventoryRows(String itemGuid)
        {
            // Only rows whose Deleted flag is false match, and the GUID is escaped for the filter
            // literal.
            string query = "ItemGuid = '" + EscapeFilterValue(itemGuid) + "' AND Deleted = 'false'";
            return (_dataSet.ItemInventory.Select(query) as NetworkDataSet.ItemInventoryRow[]);
        }
        /// <summary>
        /// Key lookup on item GUID and location. Unlike the Select-based queries here, it has no
        /// Deleted filter.
        /// </summary>
        public NetworkDataSet.ItemInventoryRow FindItemInventoryRow(String ItemGuid, string location)
        {
            return _dataSet.ItemInventory.FindByItemGuidLocation(ItemGuid, location);
        }

        public NetworkDataSet.ItemAssociationRow[] FindItemAssociationRows(String ownerGuid, String ItemGuid)
        {
            NetworkDataSet.ItemAssociationRow[] foundRows =
                _dataSet.ItemAssociation.FindByOwnerGuidItemGuid(ownerGuid, ItemGuid);

            return foundRows as NetworkDataSet.ItemAssociationRow[];
        }

        public NetworkDataSet.ItemAssociationRow[] FindItemAssociationRows(String ownerGuid)
        {
            NetworkDataSet.ItemAssociationRow[] foundRows =
                _dataSet.ItemAssociation.FindByOwnerGuid(ownerGuid);

            return foundRows as NetworkDataSet.ItemAssociationRow[];
        }

        public NetworkDataSet.ItemAssociationRow[] FindItemAssociationRowsByItemDefinition(String itemDefinitionGuid)
        {
            NetworkDataSet.ItemAssociationRow[] foundRows =
                _dataSet.ItemAssociation.FindByItemGuid(itemDefinitionGuid);

            return foundRows as NetworkDataSet.ItemAssociationRow[];
        }

        public NetworkDataSet.ItemAssociationRow[] FindItemAssociationRowsByItemDefinition(String itemDefinitionGuid, bool includeDeletedRows)
        {
            NetworkDataSet.ItemAssociationRow[] foundRows = _dataSet.ItemAssociation.FindByItemGuid(itemDefinitionGuid, includeDeletedRows);

            return foundRows as NetworkDataSet.ItemAssociationRow[];
        }

        /// <summary>
        /// Returns the first non-deleted row with that GUID, or null when Select finds none or its
        /// array cannot be converted to the typed row array.
        /// </summary>
        public NetworkDataSet.ItemAssociationRow FindItemAssociationRow(String associationGuid)
        {
            string query = "AssociationGuid = '" + EscapeFilterValue(associationGuid) + "' AND Deleted = 'false'";

            NetworkDataSet.ItemAssociationRow[] foundRows =
                _dataSet.ItemAssociation.Select(query) as NetworkDataSet.ItemAssociationRow[];

            if (foundRows == null)
                return null;
            else if (foundRows.Length > 0)
                return foundRows[0];

            return null;
        }

        public NetworkDataSet.ItemDefinitionRow FindItemDefinitionRow(String ItemGuid)
        {
            return _dataSet.ItemDefinition.FindByItemGuid(ItemGuid);
        }

        public NetworkDataSet.ItemTypeRow FindItemTypeByName(string itemName)
        {
            // The first non-deleted type whose Type column equals the name is returned, and null
            // when none matches.
            NetworkDataSet.ItemTypeRow[] foundRows = _dataSet.ItemType.Select("Deleted = 'false' AND Type = '" + EscapeFilterValue(itemName) + "'") as NetworkDataSet.ItemTypeRow[];
            if (foundRows != null && foundRows.Length > 0) return foundRows[0];

            return null;
        }

        public NetworkDataSet.ItemDefinitionRow[] GetAllItemDefinitionRows()
        {
            string query = "Deleted = 'false'";
            return (_dataSet.ItemDefinition.Select(query) as NetworkDataSet.ItemDefinitionRow[]);
        }

        public NetworkDataSet.ItemDefinitionRow NewResourceRow()
        {
            // The row is created detached. It joins the table only when passed to
            // AddItemDefinitionRow.
            NetworkDataSet.ItemDefinitionRow resourceRow =
                _dataSet.ItemDefinition.NewItemDefinitionRow();

            // Format "B" gives the GUID in braces, such as {xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}.
            resourceRow.ItemGuid = Guid.NewGuid().ToString("B");
            resourceRow.Deleted = false;

            return resourceRow;
        }

        /// <summary>
        /// Creates a new associated inventory row.
        /// </summary>
        public NetworkDataSet.ItemInventoryRow NewItemInventoryRow()
        {
            // Only a detached row is built; the caller fills the key columns and Deleted before
            // AddItemInventoryRow.
            return _dataSet.ItemInventory.NewItemInventoryRow();
        }

        public NetworkDataSet.ItemAssociationRow NewItemAssociationRow()
        {
            NetworkDataSet.ItemAssociationRow row = _dataSet.ItemAssociation.NewItemAssociationRow();
            // Only the key is filled in. The caller sets the owner, item and tracking columns
            // before calling AddItemAssociationRow.
            row.AssociationGuid = Guid.NewGuid().ToString("B");

            return row;
        }

        public void AddItemDefinitionRow(NetworkDataSet.ItemDefinitionRow row)
        {
            
            // The stamp and the add happen together under the lock. The new row stays in the Added
            // state until ApplyInventoryChanges sends and accepts it.
            lock (inventorySync)
            {
                row.LastUpdatedTicks = DateTime.UtcNow.Ticks;
                _dataSet.ItemDefinition.AddItemDefinitionRow(row);
            }

        }

        public void AddItemInventoryRow(NetworkDataSet.ItemInventoryRow row)
        {
            
            lock (inventorySync)
            {
                row.LastUpdatedTicks = DateTime.UtcNow.Ticks;
                _dataSet.ItemInventory.AddItemInventoryRow(row);
            }
        }

        public void AddItemAssociationRow(NetworkDataSet.ItemAssociationRow row)
        {
            
            lock (inventorySync)
            {
                row.LastUpdatedTicks = DateTime.UtcNow.Ticks;
                _dataSet.ItemAssociation.AddItemAssociationRow(row);
            }
        }

        public NetworkDataSet.ItemInventoryRow[] GetAllItemInventoryRows()
        {
            string query = "Deleted = 'false'";
            return (_dataSet.ItemInventory.Select(query) as NetworkDataSet.ItemInventoryRow[]);
        }

        /// <summary>
        /// Gets the total quantity in inventory.
        /// </summary>
        /// <param name="itemGuid">The item GUID.</param>
        /// <param name="totalQuantity">The total quantity.</param>
        /// <returns></returns>
        public bool GetTotalQuantityInInventory(String itemGuid, out int totalQuantity)
        {
            lock (inventorySync)
            {
                // The lock keeps the rows from changing while the GetTotalInventory call on the
                // table works out the total.
                return _dataSet.ItemInventory.GetTotalInventory(itemGuid, out totalQuantity);
            }
        }

        /// <summary>
        /// Copies all the rows from an existing ItemInventoryDataTable and merges them into the 
        /// local ItemInventoryDataTable.
        /// </summary>
        /// <param name="table"></param>
        public void LoadItemInventoryTable(NetworkDataSet.ItemInventoryDataTable table)
        {
            lock (inventorySync)
            {
                foreach (NetworkDataSet.ItemInventoryRow row in table.Rows)
                {
                    // With Upsert, a row whose key already exists gets the incoming values as its
                    // current version and becomes Modified; an unknown key is added as Added.
                    // Either way the rows count as pending changes, and nothing here sends them.
                    _dataSet.ItemInventory.LoadDataRow(row.ItemArray, LoadOption.Upsert);
                }
            }
        }

        /// <summary>
        /// Merges the inventory items into the _dataSet existing settings.
        /// </summary>
        /// <param name="inventoryItems">The inventory items.</param>
        public void MergeInventoryItems(NetworkDataSet inventoryItems)
        {
            lock (inventorySync)
            {
                foreach (NetworkDataSet.ItemDefinitionRow row in inventoryItems.ItemDefinition.Rows)
                {
                    // Passing false leaves the loaded rows pending, as Added or Modified.
                    // ApplyInventoryChanges below can then find them with GetChanges and send
                    // them.
                    _dataSet.ItemDefinition.LoadDataRow(row.ItemArray, false);
                }

            }

            ApplyInventoryChanges();
        }

        /// <summary>
        /// Resets to defaults for the definitions, types, and the system locations
        /// </summary>
        public void ResetToDefaults()
        {
            // The type and location defaults are written into a copy and brought back through
            // SaveItemTypes and SaveItemLocations. Each of these calls ApplyInventoryChanges, so
            // by the final call only the definition reset can still be pending.
            NetworkDataSet itemTypeSet = GetItemTypes();

            SettingsManager.ResetInventoryTypesToDefaults(itemTypeSet);
            SettingsManager.ResetInventoryLocationsToDefaults(itemTypeSet);

            SaveItemTypes(itemTypeSet);
            SaveItemLocations(itemTypeSet);

            lock (inventorySync)
            {
                // Definitions are reset on the live set, so this call is the one that must run
                // under the lock.
                SettingsManager.ResetInventoryDefinitionsToDefaults(_dataSet);
            }

            ApplyInventoryChanges();
        }

        public NetworkDataSet GetItemTypes()
        {
            // Merging into an empty table copies every row with its row state. Callers can then
            // edit the copy without the lock and hand it back through SaveItemTypes or
            // SaveItemLocations.
            NetworkDataSet newSet = new NetworkDataSet();

            lock (inventorySync)
            {
                newSet.ItemType.Merge(_dataSet.ItemType);
                newSet.ItemLocation.Merge(_dataSet.ItemLocation);
            }

            return newSet;
        }

        public NetworkDataSet.ItemLocationRow[] GetItemLocations()
        {
            // Non-deleted locations sorted by DisplayOrder ascending, read without the lock.
            return _dataSet.ItemLocation.Select("Deleted = 'false'", "DisplayOrder ASC") as NetworkDataSet.ItemLocationRow[];
        }

        public void SaveItemTypes(NetworkDataSet itemTypeSet)
        {
            lock (inventorySync)
            {
                // Rows are matched by primary key. Incoming values replace local ones, and
                // unmatched rows are added, then the result is sent.
                _dataSet.ItemType.Merge(itemTypeSet.ItemType);
            }
            ApplyInventoryChanges();
        }

        public void SaveItemLocations(NetworkDataSet itemLocationSet)
        {
            lock (inventorySync)
            {
                _dataSet.ItemLocation.Merge(itemLocationSet.ItemLocation);
            }
            ApplyInventoryChanges();
        }

        /// <summary>
        /// Merges each non-empty table of received data into the live set. Unlike the Save methods,
        /// it does not call ApplyInventoryChanges. If a merge throws, the tables merged before it
        /// keep their merged rows, and the exception is logged and swallowed without being passed
        /// on.
        /// </summary>
        public void UpdateData(NetworkDataSet updateSet)
        {
            try
            {
                bool localDataChanged = false;

                lock (inventorySync)
                {
                    if (updateSet.ItemDefinition.Rows.Count > 0)
                    {
                        localDataChanged = true;
                        // Merge without preserveChanges lets the received values replace the
                        // current values of rows with the same key.
                        _dataSet.ItemDefinition.Merge(updateSet.ItemDefinition);
                    }

                    if (updateSet.ItemAssociation.Rows.Count > 0)
                    {
                        localDataChanged = true;
                        _dataSet.ItemAssociation.Merge(updateSet.ItemAssociation);
                    }

                    if (updateSet.ItemInventory.Rows.Count > 0)
                    {
                        localDataChanged = true;
                        _dataSet.ItemInventory.Merge(updateSet.ItemInventory);
                    }

                    if (updateSet.ItemType.Rows.Count > 0)
                    {
                        localDataChanged = true;
                        _dataSet.ItemType.Merge(updateSet.ItemType);
                    }

                    if (updateSet.ItemLocation.Rows.Count > 0)
                    {
                        localDataChanged = true;
                        _dataSet.ItemLocation.Merge(updateSet.ItemLocation);
                    }

                    // Accepting here marks the merged rows as unchanged, so ApplyInventoryChanges
                    // does not send the received data back. Local edits still pending in other
                    // rows stay pending.
                    if (localDataChanged)
                    {
                        AcceptRows(updateSet);
                    }
                }
            }
            catch (Exception ex)
            {
                if( TraceControl.TraceLevelSwitch.TraceError) System.Diagnostics.Trace.TraceError("InventoryManager.UpdateData   Exception message {0}\n", ex.Message);
            }
        }

        public void ApplyInventoryChanges()
        {
            try
            {

                // The proxy is built outside the lock. Only the snapshot and the accept below hold
                // inventorySync, so other threads are not blocked while the send runs.
                PrintManagerProxy proxy = new PrintManagerProxy(Program.ComputerName);
                Hashtable results = new Hashtable();
                NetworkDataSet changeSet = null;

                lock (inventorySync)
                {
                    // GetChanges returns null when nothing is pending, and then nothing is sent.
                    changeSet = _dataSet.GetChanges() as NetworkDataSet;
                }

                if (changeSet != null)
                {

                    proxy.UpdateNetworkDataSet(changeSet, NetworkDataType.Inventory, results);
                    // Accepting only after a successful send means that if the send throws, the
                    // changes stay pending and go out with the next call. Rows edited or added
                    // while the send ran stay pending too.
                    lock (inventorySync)
                    {
                        AcceptRows(changeSet);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged, not rethrown. Callers such as SetXml_ItemDefinitions
                // therefore return normally even when the send fails.
                if(TraceControl.TraceLevelSwitch.TraceError) System.Diagnostics.Trace.TraceError("Error: Cannot execute UpdateNetworkDataSet().  Exception message: {0}\n", ex.Message);
            }
        }

        /// <summary>
        /// Accepts each row of _dataSet that still holds the values of its copy in rows; every
        /// other pending change stays pending. Called under the lock.
        /// </summary>
        private void AcceptRows(DataSet rows)
        {
            foreach (DataTable table in rows.Tables)
            {
                foreach (DataRow row in table.Rows)
                {
                    // Rows deleted from a table with DataRow.Delete cannot have their values read,
                    // so they get no local match and are never accepted here. Their deletion stays
                    // pending.
                    DataRow localRow = row.RowState == DataRowState.Deleted ? null :
                        _dataSet.Tables[table.TableName].Rows.Find(Array.ConvertAll(table.PrimaryKey, column => row[column]));
                    // ItemArrays are compared element by element. For example, if Quantity was 5
                    // in the snapshot but a local edit set it to 6 during the send, the arrays
                    // differ and the row stays pending for the next send.
                    if (localRow != null && StructuralComparisons.StructuralEqualityComparer.Equals(localRow.ItemArray, row.ItemArray))
                    {
                        localRow.AcceptChanges();
                    }
                }
            }
        }

        public double GetAssociatedItemUsed_Unadjusted(NetworkDataSet.ItemAssociationRow associationRow)
        {
            // Passes the row to the shared DataManager data as it is, without the InventoryUtility
            // step the next overload adds.
            return DataManager.Instance.Data.GetAssociatedItemUsed(associationRow);
        }

        public double GetAssociatedItemUsed(NetworkDataSet.ItemAssociationRow associationRow)
        {
            return InventoryUtility.GetAssociatedItemUsed(DataManager.Instance.Data, associationRow);
        }

        /// <summary>
        /// Worked example with maximum 200 and usage 50: PercentageRemaining gives (200 - 50) / 200
        /// * 100 = 75, and LifetimeRemaining or LengthRemaining give 150. PercentageUsed,
        /// LifetimeUsed, LengthUsed and any unlisted string return 50 unchanged.
        /// </summary>
        public double GetAssociatedItemUsed(NetworkDataSet.ItemAssociationRow associationRow, string displayAs)
        {
            double maximum = InventoryUtility.ConvertToTrackingUnits(
                                associationRow.Tracking,
                                associationRow.UsageLevelMaximum);
            double totalUsage = GetAssociatedItemUsed(associationRow);

            switch (displayAs)
            {
                case "PercentageRemaining":
                    // A maximum of 0 gives an infinity or NaN in double arithmetic, not an
                    // exception.
                    totalUsage = (maximum - totalUsage) / maximum * 100;
                    break;

                case "PercentageUsed":
                    break;

                case "LifetimeRemaining":
                case "LengthRemaining":
                    totalUsage = maximum - totalUsage;
                    break;

                case "LifetimeUsed":
                case "LengthUsed":
                    break;
            }

            return totalUsage;
        }

        /// <summary>
        /// Returns an empty string when the association has no maximum, and also when any step
        /// throws; a missing association or definition makes a null dereference that the catch
        /// swallows. Values are truncated to int, so 74.9 units become 74.
        /// </summary>
        public string GenerateUsageTrackingGauge(string associationGuid)
        {
            try
            {
                NetworkDataSet.ItemAssociationRow assocRow =
                    FindItemAssociationRow(associationGuid);
                NetworkDataSet.ItemDefinitionRow resourceRow =
                    FindItemDefinitionRow(assocRow.ItemGuid);

                if (!assocRow.IsUsageLevelMaximumNull())
                {
                    int maximum = (int)InventoryUtility.ConvertToTrackingUnits(
                                        assocRow.Tracking,
                                        assocRow.UsageLevelMaximum);
                    int usage = (int)GetAssociatedItemUsed(assocRow);
                    string text = InventoryUtility.GenerateUsageTrackingText(DataManager.Instance.Data, assocRow, resourceRow);
                    string color = Properties.Resources.ProgressBar_Green;

                    // Colour is chosen on units used. For example, with maximum 100, yellow 70 and
                    // red 90, usage 75 gives yellow, 95 gives red and 100 or more gives red
                    // whatever the thresholds are.
                    if (usage >= maximum)
                    {
                        color = Properties.Resources.ProgressBar_Red;
                    }
                    else
                    {
                        int yellow = (int)InventoryUtility.ConvertToTrackingUnits(
                                            assocRow.Tracking,
                                            assocRow.UsageLevelYellow);
                        int red = (int)InventoryUtility.ConvertToTrackingUnits(
                                            assocRow.Tracking,
                                            assocRow.UsageLevelRed);
                        if (usage >= red)
                        {
                            color = Properties.Resources.ProgressBar_Red;
                        }
                        else if (usage >= yellow)
                        {
                            color = Properties.Resources.ProgressBar_Yellow;
                        }
                    }

                    // For the Used display modes the bar value is flipped after the colour is
                    // picked. With maximum 100 and usage 30 the bar shows 70, while the colour
                    // still reflects the 30 units used.
                    switch (resourceRow.DisplayAs)
                    {
                        case "LifetimeUsed":
                        case "LengthUsed":
                            usage = maximum - usage;
                            break;
                    }

                    return Controls.MarkupUtility.GenerateProgressBar(color, text, usage, maximum);
                }
            }
            catch (Exception)
            {
            }

            return "";
        }

        public string GenerateUsageTrackingGaugeTextBar(string associationGuid)
        {
            // There is no try block here, so an unknown association GUID makes the ItemGuid read
            // throw to the caller.
            NetworkDataSet.ItemAssociationRow assocRow =
                FindItemAssociationRow(associationGuid);
            NetworkDataSet.ItemDefinitionRow resourceRow =
                FindItemDefinitionRow(assocRow.ItemGuid);

            return InventoryUtility.GenerateUsageTrackingText(DataManager.Instance.Data, assocRow, resourceRow);
        }

        /// <summary>
        /// Builds tooltip markup with a label and gauge for each tracking-enabled association of
        /// the printer. The result is an empty string when there are no associations or none has
        /// tracking on.
        /// </summary>
        public string GenerateUsageTrackingTooltip(string printerGuid)
        {
            string tooltip = "";

            DataManager.Instance.FindPrinterStatus(printerGuid);
            NetworkDataSet.ItemAssociationRow[] assocRows =
                FindItemAssociationRows(printerGuid);

            if (assocRows != null && assocRows.Length > 0)
            {
                StringBuilder body = new StringBuilder();
                NetworkDataSet.ItemDefinitionRow resourceRow;

                foreach (NetworkDataSet.ItemAssociationRow assocRow in assocRows)
                {
                    if (assocRow.TrackingEnabled)
                    {
                        resourceRow = FindItemDefinitionRow(assocRow.ItemGuid);
                        body.Append("<TextBlock Margin='2,2,0,0'>");
                        // The description is escaped, so it shows as text inside the markup.
                        body.Append(System.Security.SecurityElement.Escape(resourceRow.Description));
                        body.Append(":</TextBlock>");
                        // The gauge can be an empty string, for example for an association without
                        // a maximum, and then only the label appears.
                        body.Append(GenerateUsageTrackingGauge(assocRow.AssociationGuid));
                    }
                }

                if (body.Length > 0)
                {
                    // The wrapper panel is added only around some content, so an empty body stays
                    // an empty string.
                    body.Insert(0, "<StackPanel Margin='2,0,2,0' MinWidth='180'>");
                    body.Append("</StackPanel>");
                }

                tooltip = body.ToString();
            }

            return tooltip;
        }

        /// <summary>
        /// Each read returns a full copy made under the lock, with its row states. Edits to the
        /// copy do not touch the manager's tables.
        /// </summary>
        public NetworkDataSet DataSet
        {
            get
            {
                NetworkDataSet copyOfInventory = null;

                lock (this.inventorySync)
                {
                    copyOfInventory = (_dataSet.Copy() as NetworkDataSet);
                }
                return copyOfInventory;
            }
        }
    }
}

using System;
using System.Data;
using System.Globalization;
using System.Xml;
using Maestro.Application.Properties;

namespace Maestro.Application
{
    /// <summary>
    /// The settings file of Network Setup (root MaestroSettings): inventory items, types and
    /// locations, each row an element named after its table with one child element per column,
    /// as InventoryManager writes them; and the defaults that Reset puts back.
    /// </summary>
    public static class SettingsManager
    {
        private const string DefaultEventSettings =
            "<EventRouter>" +
                "<Target Name='Event Log' Enabled='Yes'>" +
                    "<Channel Name='EventLog'><Configuration/></Channel>" +
                    "<Filter><FilterGroup Operator='And'><Criteria Field='Severity' Condition='NotEquals'><Value>All</Value></Criteria></FilterGroup></Filter>" +
                "</Target>" +
            "</EventRouter>";

        public static string GetEventSettingsDefaults()
        {
            return DefaultEventSettings;
        }

        public static void ExportInventoryItems(XmlDocument settingsDoc, NetworkDataSet nds)
        {
            Export(settingsDoc, "InventoryItems", nds.ItemDefinition);
        }

        public static void ExportInventoryTypes(XmlDocument settingsDoc, NetworkDataSet nds)
        {
            Export(settingsDoc, "InventoryTypes", nds.ItemType);
        }

        public static void ExportInventoryLocations(XmlDocument settingsDoc, NetworkDataSet nds)
        {
            Export(settingsDoc, "InventoryLocations", nds.ItemLocation);
        }

        /// <summary>
        /// Null when the document holds no ItemDefinition.
        /// </summary>
        public static NetworkDataSet ImportInventoryItems(XmlDocument settingsDoc)
        {
            return Import(settingsDoc, "ItemDefinition");
        }

        public static NetworkDataSet ImportInventoryTypes(XmlDocument settingsDoc)
        {
            return Import(settingsDoc, "ItemType");
        }

        public static NetworkDataSet ImportInventoryLocations(XmlDocument settingsDoc)
        {
            return Import(settingsDoc, "ItemLocation");
        }

        /// <summary>
        /// Deletes the types other than the predefined ones and brings those back.
        /// </summary>
        public static void ResetInventoryTypesToDefaults(NetworkDataSet nds)
        {
            foreach (NetworkDataSet.ItemTypeRow row in nds.ItemType)
                row.Deleted = !InventoryUtility.IsPredefinedItemType(row.Type);

            int displayOrder = 0;
            foreach (var type in InventoryUtility.PredefinedTypes)
            {
                NetworkDataSet.ItemTypeRow row = null;
                foreach (NetworkDataSet.ItemTypeRow existing in nds.ItemType)
                {
                    if (existing.Type == type.Key)
                        row = existing;
                }
                if (row == null)
                {
                    row = nds.ItemType.NewItemTypeRow();
                    row.TypeGuid = Guid.NewGuid().ToString("B");
                    row.Type = type.Key;
                    nds.ItemType.AddItemTypeRow(row);
                }
                row.Category = type.Value;
                row.DisplayOrder = displayOrder++;
                row.Deleted = false;
                row.LastUpdatedTicks = DateTime.UtcNow.Ticks;
            }
        }

        /// <summary>
        /// Deletes every location but the default one, which is made if missing.
        /// </summary>
        public static void ResetInventoryLocationsToDefaults(NetworkDataSet nds)
        {
            NetworkDataSet.ItemLocationRow defaultRow = null;
            foreach (NetworkDataSet.ItemLocationRow row in nds.ItemLocation)
            {
                row.Deleted = row.Location != Resources.defaultLocation;
                row.LastUpdatedTicks = DateTime.UtcNow.Ticks;
                if (!row.Deleted)
                    defaultRow = row;
            }
            if (defaultRow == null)
            {
                defaultRow = nds.ItemLocation.NewItemLocationRow();
                defaultRow.LocationGuid = Guid.NewGuid().ToString("B");
                defaultRow.Location = Resources.defaultLocation;
                defaultRow.DisplayOrder = 0;
                defaultRow.Deleted = false;
                defaultRow.LastUpdatedTicks = DateTime.UtcNow.Ticks;
                nds.ItemLocation.AddItemLocationRow(defaultRow);
            }
        }

        /// <summary>
        /// Deletes every item definition.
        /// </summary>
        public static void ResetInventoryDefinitionsToDefaults(NetworkDataSet nds)
        {
            foreach (NetworkDataSet.ItemDefinitionRow row in nds.ItemDefinition)
            {
                row.Deleted = true;
                row.LastUpdatedTicks = DateTime.UtcNow.Ticks;
            }
        }

        private static void Export(XmlDocument settingsDoc, string sectionName, DataTable table)
        {
            XmlElement section = settingsDoc.CreateElement(sectionName);
            foreach (DataRow row in table.Rows)
            {
                if (row.RowState == DataRowState.Deleted || (bool)row["Deleted"])
                    continue;
                XmlElement rowElement = settingsDoc.CreateElement(table.TableName);
                foreach (DataColumn column in table.Columns)
                {
                    if (column.ColumnName != "Deleted" && column.ColumnName != "LastUpdatedTicks" && !row.IsNull(column))
                        rowElement.AppendChild(settingsDoc.CreateElement(column.ColumnName)).InnerText = Convert.ToString(row[column], CultureInfo.InvariantCulture);
                }
                section.AppendChild(rowElement);
            }
            settingsDoc.DocumentElement.AppendChild(section);
        }

        private static NetworkDataSet Import(XmlDocument settingsDoc, string tableName)
        {
            XmlNodeList rowElements = settingsDoc.GetElementsByTagName(tableName);
            if (rowElements.Count == 0)
                return null;

            NetworkDataSet nds = new NetworkDataSet();
            DataTable table = nds.Tables[tableName];
            foreach (XmlElement rowElement in rowElements)
            {
                DataRow row = table.NewRow();
                foreach (XmlElement value in rowElement.ChildNodes)
                {
                    DataColumn column = table.Columns[value.Name];
                    if (column != null)
                        row[column] = Convert.ChangeType(value.InnerText, column.DataType, CultureInfo.InvariantCulture);
                }
                row["Deleted"] = false;
                row["LastUpdatedTicks"] = DateTime.UtcNow.Ticks;
                table.Rows.Add(row);
            }
            return nds;
        }
    }
}

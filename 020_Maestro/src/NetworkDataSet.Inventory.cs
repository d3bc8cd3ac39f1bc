using System;
using System.Data;

namespace Maestro
{
	/// <summary>
	/// The inventory tables: item definitions, stock by location, locations, item types and the
	/// items loaded in printers (associations).
	/// </summary>
	public partial class NetworkDataSet
	{
		/// <summary>
		/// What an installed item has used, in base units: pages or meters on its printer's
		/// odometer, or days, since it was installed.
		/// </summary>
		public double GetAssociatedItemUsed(ItemAssociationRow associationRow)
		{
			return GetAssociatedItemUsed(associationRow, FindPrinterStatus(associationRow.OwnerGuid));
		}

		public static double GetAssociatedItemUsed(ItemAssociationRow associationRow, PrinterStatusRow statusRow)
		{
			switch (associationRow.Tracking)
			{
				case "Days":
				case "Weeks":
					return (double)(DateTime.UtcNow.Ticks - associationRow.InitialTime) / TimeSpan.TicksPerDay;
				case "Pages":
					return statusRow == null ? 0 : statusRow.OdometerPages - (double)associationRow.InitialOdometerPages;
			}
			return statusRow == null ? 0 : statusRow.OdometerDistance - associationRow.InitialOdometerDistance;
		}

		public class ItemDefinitionDataTable : NetworkDataTable<ItemDefinitionRow>
		{
			public ItemDefinitionDataTable() : base("ItemDefinition", 1, "ItemGuid PartNumber Description Category Type DisplayAs DefaultLocation Notes Attributes Tracking TrackingEnabled:bool Deleted:bool UsageLevelMaximum:double UsageLevelRed:double UsageLevelYellow:double UsageLevelAdjustment:double UsageLevelRedEnabled:bool UsageLevelYellowEnabled:bool UsageAlertEnabled:bool UsageAlertFlags:int UsageAlertReminderEnabled:bool UsageAlertReminderInterval:int InventoryAlertEnabled:bool InventoryAlertEventGenerated:bool InventoryAlertFlags:int InventoryAlertReminderEnabled:bool InventoryAlertReminderInterval:int InventoryLevelWarning:int LastUpdatedTicks:long") { }
			public ItemDefinitionRow NewItemDefinitionRow() { return (ItemDefinitionRow)NewRow(); }
			public void AddItemDefinitionRow(ItemDefinitionRow row) { Rows.Add(row); }
			public ItemDefinitionRow FindByItemGuid(string itemGuid) { return FindByKey(itemGuid); }
		}

		public class ItemDefinitionRow : NetworkDataRow
		{
			internal ItemDefinitionRow(DataRowBuilder builder) : base(builder) { }
			public string ItemGuid { get { return Get<string>("ItemGuid"); } set { this["ItemGuid"] = value; } }
			public string PartNumber { get { return Get<string>("PartNumber"); } set { this["PartNumber"] = value; } }
			public string Description { get { return Get<string>("Description"); } set { this["Description"] = value; } }
			public string Category { get { return Get<string>("Category"); } set { this["Category"] = value; } }
			public string Type { get { return Get<string>("Type"); } set { this["Type"] = value; } }
			public string DisplayAs { get { return Get<string>("DisplayAs"); } set { this["DisplayAs"] = value; } }
			public string DefaultLocation { get { return Get<string>("DefaultLocation"); } set { this["DefaultLocation"] = value; } }
			public string Notes { get { return Get<string>("Notes"); } set { this["Notes"] = value; } }
			public string Attributes { get { return Get<string>("Attributes"); } set { this["Attributes"] = value; } }
			public string Tracking { get { return Get<string>("Tracking"); } set { this["Tracking"] = value; } }
			public bool TrackingEnabled { get { return Get<bool>("TrackingEnabled"); } set { this["TrackingEnabled"] = value; } }
			public bool Deleted { get { return Get<bool>("Deleted"); } set { this["Deleted"] = value; } }
			public double UsageLevelMaximum { get { return Get<double>("UsageLevelMaximum"); } set { this["UsageLevelMaximum"] = value; } }
			public double UsageLevelRed { get { return Get<double>("UsageLevelRed"); } set { this["UsageLevelRed"] = value; } }
			public double UsageLevelYellow { get { return Get<double>("UsageLevelYellow"); } set { this["UsageLevelYellow"] = value; } }
			public double UsageLevelAdjustment { get { return Get<double>("UsageLevelAdjustment"); } set { this["UsageLevelAdjustment"] = value; } }
			public bool UsageLevelRedEnabled { get { return Get<bool>("UsageLevelRedEnabled"); } set { this["UsageLevelRedEnabled"] = value; } }
			public bool UsageLevelYellowEnabled { get { return Get<bool>("UsageLevelYellowEnabled"); } set { this["UsageLevelYellowEnabled"] = value; } }
			public bool UsageAlertEnabled { get { return Get<bool>("UsageAlertEnabled"); } set { this["UsageAlertEnabled"] = value; } }
			public int UsageAlertFlags { get { return Get<int>("UsageAlertFlags"); } set { this["UsageAlertFlags"] = value; } }
			public bool UsageAlertReminderEnabled { get { return Get<bool>("UsageAlertReminderEnabled"); } set { this["UsageAlertReminderEnabled"] = value; } }
			public int UsageAlertReminderInterval { get { return Get<int>("UsageAlertReminderInterval"); } set { this["UsageAlertReminderInterval"] = value; } }
			public bool InventoryAlertEnabled { get { return Get<bool>("InventoryAlertEnabled"); } set { this["InventoryAlertEnabled"] = value; } }
			public bool InventoryAlertEventGenerated { get { return Get<bool>("InventoryAlertEventGenerated"); } set { this["InventoryAlertEventGenerated"] = value; } }
			public int InventoryAlertFlags { get { return Get<int>("InventoryAlertFlags"); } set { this["InventoryAlertFlags"] = value; } }
			public bool InventoryAlertReminderEnabled { get { return Get<bool>("InventoryAlertReminderEnabled"); } set { this["InventoryAlertReminderEnabled"] = value; } }
			public int InventoryAlertReminderInterval { get { return Get<int>("InventoryAlertReminderInterval"); } set { this["InventoryAlertReminderInterval"] = value; } }
			public int InventoryLevelWarning { get { return Get<int>("InventoryLevelWarning"); } set { this["InventoryLevelWarning"] = value; } }
			public long LastUpdatedTicks { get { return Get<long>("LastUpdatedTicks"); } set { this["LastUpdatedTicks"] = value; } }
			public bool IsPartNumberNull() { return IsNull("PartNumber"); }
			public bool IsDescriptionNull() { return IsNull("Description"); }
			public bool IsCategoryNull() { return IsNull("Category"); }
			public bool IsTypeNull() { return IsNull("Type"); }
			public bool IsDisplayAsNull() { return IsNull("DisplayAs"); }
			public bool IsDefaultLocationNull() { return IsNull("DefaultLocation"); }
			public bool IsNotesNull() { return IsNull("Notes"); }
			public bool IsAttributesNull() { return IsNull("Attributes"); }
			public bool IsTrackingNull() { return IsNull("Tracking"); }
			public bool IsUsageLevelMaximumNull() { return IsNull("UsageLevelMaximum"); }
			public bool IsUsageLevelRedNull() { return IsNull("UsageLevelRed"); }
			public bool IsUsageLevelYellowNull() { return IsNull("UsageLevelYellow"); }
			public bool IsUsageLevelAdjustmentNull() { return IsNull("UsageLevelAdjustment"); }
			public bool IsUsageAlertFlagsNull() { return IsNull("UsageAlertFlags"); }
			public bool IsUsageAlertReminderIntervalNull() { return IsNull("UsageAlertReminderInterval"); }
			public bool IsInventoryAlertFlagsNull() { return IsNull("InventoryAlertFlags"); }
			public bool IsInventoryAlertReminderIntervalNull() { return IsNull("InventoryAlertReminderInterval"); }
			public bool IsInventoryLevelWarningNull() { return IsNull("InventoryLevelWarning"); }

			/// <summary>
			/// A detached copy of the row's values, to compare with after an edit.
			/// </summary>
			public object Clone()
			{
				DataRow copy = Table.NewRow();
				copy.ItemArray = ItemArray;
				return copy;
			}
		}

		public class ItemInventoryDataTable : NetworkDataTable<ItemInventoryRow>
		{
			public ItemInventoryDataTable() : base("ItemInventory", 2, "ItemGuid Location Quantity:int Deleted:bool LastUpdatedTicks:long") { }
			public ItemInventoryRow NewItemInventoryRow() { return (ItemInventoryRow)NewRow(); }
			public void AddItemInventoryRow(ItemInventoryRow row) { Rows.Add(row); }
			public ItemInventoryRow FindByItemGuidLocation(string itemGuid, string location) { return FindByKey(itemGuid, location); }

			/// <summary>
			/// The quantity of an item over all locations; false when no location holds a row of it.
			/// </summary>
			public bool GetTotalInventory(string itemGuid, out int totalQuantity)
			{
				ItemInventoryRow[] rows = FindRows(row => row.ItemGuid == itemGuid && !row.Deleted);
				totalQuantity = 0;
				foreach (ItemInventoryRow row in rows)
				{
					if (!row.IsQuantityNull())
						totalQuantity += row.Quantity;
				}
				return rows.Length > 0;
			}
		}

		public class ItemInventoryRow : NetworkDataRow
		{
			internal ItemInventoryRow(DataRowBuilder builder) : base(builder) { }
			public string ItemGuid { get { return Get<string>("ItemGuid"); } set { this["ItemGuid"] = value; } }
			public string Location { get { return Get<string>("Location"); } set { this["Location"] = value; } }
			public int Quantity { get { return Get<int>("Quantity"); } set { this["Quantity"] = value; } }
			public bool Deleted { get { return Get<bool>("Deleted"); } set { this["Deleted"] = value; } }
			public long LastUpdatedTicks { get { return Get<long>("LastUpdatedTicks"); } set { this["LastUpdatedTicks"] = value; } }
			public bool IsQuantityNull() { return IsNull("Quantity"); }
		}

		public class ItemLocationDataTable : NetworkDataTable<ItemLocationRow>
		{
			public ItemLocationDataTable() : base("ItemLocation", 1, "LocationGuid Location Comments DisplayOrder:int Deleted:bool LastUpdatedTicks:long") { }
			public ItemLocationRow NewItemLocationRow() { return (ItemLocationRow)NewRow(); }
			public void AddItemLocationRow(ItemLocationRow row) { Rows.Add(row); }
			public ItemLocationRow FindByLocationGuid(string locationGuid) { return FindByKey(locationGuid); }
		}

		public class ItemLocationRow : NetworkDataRow
		{
			internal ItemLocationRow(DataRowBuilder builder) : base(builder) { }
			public string LocationGuid { get { return Get<string>("LocationGuid"); } set { this["LocationGuid"] = value; } }
			public string Location { get { return Get<string>("Location"); } set { this["Location"] = value; } }
			public string Comments { get { return Get<string>("Comments"); } set { this["Comments"] = value; } }
			public int DisplayOrder { get { return Get<int>("DisplayOrder"); } set { this["DisplayOrder"] = value; } }
			public bool Deleted { get { return Get<bool>("Deleted"); } set { this["Deleted"] = value; } }
			public long LastUpdatedTicks { get { return Get<long>("LastUpdatedTicks"); } set { this["LastUpdatedTicks"] = value; } }
			public bool IsCommentsNull() { return IsNull("Comments"); }
		}

		public class ItemTypeDataTable : NetworkDataTable<ItemTypeRow>
		{
			public ItemTypeDataTable() : base("ItemType", 1, "TypeGuid Type Category Comments DisplayOrder:int Deleted:bool LastUpdatedTicks:long") { }
			public ItemTypeRow NewItemTypeRow() { return (ItemTypeRow)NewRow(); }
			public void AddItemTypeRow(ItemTypeRow row) { Rows.Add(row); }
			public ItemTypeRow FindByTypeGuid(string typeGuid) { return FindByKey(typeGuid); }
		}

		public class ItemTypeRow : NetworkDataRow
		{
			internal ItemTypeRow(DataRowBuilder builder) : base(builder) { }
			public string TypeGuid { get { return Get<string>("TypeGuid"); } set { this["TypeGuid"] = value; } }
			public string Type { get { return Get<string>("Type"); } set { this["Type"] = value; } }
			public string Category { get { return Get<string>("Category"); } set { this["Category"] = value; } }
			public string Comments { get { return Get<string>("Comments"); } set { this["Comments"] = value; } }
			public int DisplayOrder { get { return Get<int>("DisplayOrder"); } set { this["DisplayOrder"] = value; } }
			public bool Deleted { get { return Get<bool>("Deleted"); } set { this["Deleted"] = value; } }
			public long LastUpdatedTicks { get { return Get<long>("LastUpdatedTicks"); } set { this["LastUpdatedTicks"] = value; } }
			public bool IsCategoryNull() { return IsNull("Category"); }
			public bool IsCommentsNull() { return IsNull("Comments"); }
		}

		public class ItemAssociationDataTable : NetworkDataTable<ItemAssociationRow>
		{
			public ItemAssociationDataTable() : base("ItemAssociation", 1, "AssociationGuid ItemGuid OwnerGuid ComputerGuid Deleted:bool Tracking TrackingEnabled:bool UsageLevelMaximum:double UsageLevelRed:double UsageLevelYellow:double UsageLevelAdjustment:double UsageAlertLevelRedEnabled:bool UsageAlertLevelYellowEnabled:bool UsageAlertReminderEnabled:bool UsageAlertReminderInterval:int InitialOdometerDistance:double InitialOdometerPages:int InitialTime:long LastUpdatedTicks:long") { }
			public ItemAssociationRow NewItemAssociationRow() { return (ItemAssociationRow)NewRow(); }
			public void AddItemAssociationRow(ItemAssociationRow row) { Rows.Add(row); }
			public ItemAssociationRow FindByAssociationGuid(string associationGuid) { return FindByKey(associationGuid); }
			// Rows marked Deleted stay in the table until the peers have them; they are left out
			// unless asked for.
			public ItemAssociationRow[] FindByItemGuid(string itemGuid) { return FindByItemGuid(itemGuid, false); }
			public ItemAssociationRow[] FindByItemGuid(string itemGuid, bool includeDeletedRows) { return FindRows(row => row.ItemGuid == itemGuid && (includeDeletedRows || !row.Deleted)); }
			public ItemAssociationRow[] FindByOwnerGuid(string ownerGuid) { return FindRows(row => row.OwnerGuid == ownerGuid && !row.Deleted); }
			public ItemAssociationRow[] FindByOwnerGuidItemGuid(string ownerGuid, string itemGuid) { return FindRows(row => row.OwnerGuid == ownerGuid && row.ItemGuid == itemGuid && !row.Deleted); }
		}

		public class ItemAssociationRow : NetworkDataRow
		{
			internal ItemAssociationRow(DataRowBuilder builder) : base(builder) { }
			public string AssociationGuid { get { return Get<string>("AssociationGuid"); } set { this["AssociationGuid"] = value; } }
			public string ItemGuid { get { return Get<string>("ItemGuid"); } set { this["ItemGuid"] = value; } }
			public string OwnerGuid { get { return Get<string>("OwnerGuid"); } set { this["OwnerGuid"] = value; } }
			public string ComputerGuid { get { return Get<string>("ComputerGuid"); } set { this["ComputerGuid"] = value; } }
			public bool Deleted { get { return Get<bool>("Deleted"); } set { this["Deleted"] = value; } }
			public string Tracking { get { return Get<string>("Tracking"); } set { this["Tracking"] = value; } }
			public bool TrackingEnabled { get { return Get<bool>("TrackingEnabled"); } set { this["TrackingEnabled"] = value; } }
			public double UsageLevelMaximum { get { return Get<double>("UsageLevelMaximum"); } set { this["UsageLevelMaximum"] = value; } }
			public double UsageLevelRed { get { return Get<double>("UsageLevelRed"); } set { this["UsageLevelRed"] = value; } }
			public double UsageLevelYellow { get { return Get<double>("UsageLevelYellow"); } set { this["UsageLevelYellow"] = value; } }
			public double UsageLevelAdjustment { get { return Get<double>("UsageLevelAdjustment"); } set { this["UsageLevelAdjustment"] = value; } }
			public bool UsageAlertLevelRedEnabled { get { return Get<bool>("UsageAlertLevelRedEnabled"); } set { this["UsageAlertLevelRedEnabled"] = value; } }
			public bool UsageAlertLevelYellowEnabled { get { return Get<bool>("UsageAlertLevelYellowEnabled"); } set { this["UsageAlertLevelYellowEnabled"] = value; } }
			public bool UsageAlertReminderEnabled { get { return Get<bool>("UsageAlertReminderEnabled"); } set { this["UsageAlertReminderEnabled"] = value; } }
			public int UsageAlertReminderInterval { get { return Get<int>("UsageAlertReminderInterval"); } set { this["UsageAlertReminderInterval"] = value; } }
			public double InitialOdometerDistance { get { return Get<double>("InitialOdometerDistance"); } set { this["InitialOdometerDistance"] = value; } }
			public int InitialOdometerPages { get { return Get<int>("InitialOdometerPages"); } set { this["InitialOdometerPages"] = value; } }
			public long InitialTime { get { return Get<long>("InitialTime"); } set { this["InitialTime"] = value; } }
			public long LastUpdatedTicks { get { return Get<long>("LastUpdatedTicks"); } set { this["LastUpdatedTicks"] = value; } }
			public bool IsUsageLevelMaximumNull() { return IsNull("UsageLevelMaximum"); }
			public bool IsUsageLevelRedNull() { return IsNull("UsageLevelRed"); }
			public bool IsUsageLevelYellowNull() { return IsNull("UsageLevelYellow"); }
			public ItemDefinitionRow ItemDefinitionRow { get { return (ItemDefinitionRow)GetParentRow("ItemDefinition_ItemAssociation"); } }
		}
	}
}

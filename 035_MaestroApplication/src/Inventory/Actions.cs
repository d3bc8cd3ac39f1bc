/*
 * Carries out the commands of the Inventory list. Each *Allowed predicate decides from the
 * selected item GUIDs whether a command is available, and the matching action opens a modal form,
 * commits through InventoryManager.ApplyInventoryChanges, and only then routes event messages
 * built by EventUtility. The receive and use actions take a snapshot of per-location quantities
 * before the dialog opens and compare it with the edited table afterwards, raising one event per
 * location whose quantity moved in their direction. Editing detects real changes by comparing a
 * cloned row with the edited one. Creating an item needs the create permission, and the storeroom
 * permission only controls what the form lets the user change.
 */
namespace Maestro.Application.Inventory
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Security.Principal;
    using System.Windows.Forms;
    using Maestro.Application;
    using Maestro.Library.Networking;
    using Seagull.Security;

    /// <summary>
    /// Actions that apply to items in the Inventory list.
    /// </summary>
    public static class Actions
    {
        #region Constants

        /// <summary>
        /// Event identifiers passed to EventUtility.RouteEvent, one for each kind of inventory
        /// change raised below.
        /// </summary>
        private const int InventoryNewEventId = 713;
        private const int InventoryDeleteEventId = 714;
        private const int InventoryChangeEventId = 715;
        private const int InventoryReceiveEventId = 716;
        private const int InventoryUseEventId = 717;

        #endregion

        #region Methods

        public static bool NewItemAllowed(List<string> ItemGuids)
        {
            return (true);
        }

        public static NetworkDataSet.ItemDefinitionRow NewItem(List<string> ItemGuids, IWin32Window parent)
        {
            List<SecurityPermission> securityPermissions = new List<SecurityPermission>();
            securityPermissions.Add(SecurityPermission.CreateInventoryItem);
            securityPermissions.Add(SecurityPermission.ManageStoreroom);

            // The result is used as the subset of the requested permissions that the current user
            // holds.
            List<SecurityPermission> result = MainForm.SecurityManager.HasPermissions(securityPermissions) as List<SecurityPermission>;

            if (result.Contains(SecurityPermission.CreateInventoryItem))
            {
                InventoryManager inventoryManager = InventoryManager.Instance;

                // Add a new item
                //
                ItemPropertiesForm form = new ItemPropertiesForm();
                NetworkDataSet.ItemDefinitionRow item = inventoryManager.NewResourceRow();
                // Inside this branch the create permission is known to be held, so this is true;
                // storeroom levels are unlocked separately.
                form.CanModifyItem = result.Contains(SecurityPermission.CreateInventoryItem);
                form.CanModifyStoreroomLevels = result.Contains(SecurityPermission.ManageStoreroom);
                form.Item = item;
                if (form.ShowDialog(parent) == DialogResult.OK)
                {
                    inventoryManager.AddItemDefinitionRow(form.Item);

                    // Changes are applied before the total is read, so the event carries the
                    // quantity stored after the new definition was committed.
                    inventoryManager.ApplyInventoryChanges();

                    int totalQuantity;
                    inventoryManager.GetTotalQuantityInInventory(item.ItemGuid, out totalQuantity);

                    EventParameters eventParameters = EventUtility.GetInventoryDefinitionEventParameters(item, totalQuantity);

                    EventUtility.RouteEvent(InventoryNewEventId, eventParameters.GetXml());

                    return form.Item;
                }
            }
            else
            {
                // Denial shows the Windows account name, the missing permission and the
                // application in a warning box, then falls through to return null.
                string message = string.Format(Maestro.Application.Properties.Resources.denyMessage,
                    WindowsIdentity.GetCurrent().Name, SecurityManager.SecurityPermissionText(SecurityPermission.CreateInventoryItem), SecurityManager.SecurityApplicationText(SecurityApplication.MaestroPrinting));
                MessageBox.Show(MainForm.Instance, message, Identity.Product.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return null;
        }

        public static bool EditItemAllowed(List<string> ItemGuids)
        {
            // Edit, receive and use all work on a single item, so exactly one selected GUID is
            // required.
            return (ItemGuids.Count == 1);
        }

        public static void EditItem(List<string> ItemGuids, IWin32Window parent)
        {
            List<SecurityPermission> securityPermissions = new List<SecurityPermission>();
            securityPermissions.Add(SecurityPermission.CreateInventoryItem);
            securityPermissions.Add(SecurityPermission.ManageStoreroom);

            List<SecurityPermission> result = MainForm.SecurityManager.HasPermissions(securityPermissions) as List<SecurityPermission>;

            InventoryManager inventoryManager = InventoryManager.Instance;
            // The GUID must name an existing definition row; otherwise item is null and the Clone
            // call below throws.
            NetworkDataSet.ItemDefinitionRow item = inventoryManager.ResourceTable.FindByItemGuid(ItemGuids[0]);
            // The snapshot is taken before the dialog, which is given the live row, so IsRowEquals
            // can tell afterwards whether anything actually changed.
            NetworkDataSet.ItemDefinitionRow originalItem = (NetworkDataSet.ItemDefinitionRow)item.Clone();

            // Edit item.
            //
            ItemPropertiesForm form = new ItemPropertiesForm();
            form.Item = item;
            form.CanModifyItem = result.Contains(SecurityPermission.CreateInventoryItem);
            form.CanModifyStoreroomLevels = result.Contains(SecurityPermission.ManageStoreroom);
            if (form.ShowDialog(parent) == DialogResult.OK)
            {
                inventoryManager.ApplyInventoryChanges();

                // The change event is raised only when some field differs from the snapshot; the
                // view refresh below runs after every OK, changed or not.
                if (!IsRowEquals(originalItem, item))
                {
                    int totalQuantity;
                    inventoryManager.GetTotalQuantityInInventory(item.ItemGuid, out totalQuantity);

                    EventParameters eventParameters = EventUtility.GetInventoryDefinitionEventParameters(item, totalQuantity);

                    EventUtility.RouteEvent(InventoryChangeEventId, eventParameters.GetXml());
                }

                // Tell the view to refresh.
                MainForm.Instance.PrintersPane.InventoryItemChange(item.ItemGuid);
            }
        }
        /// <summary>
        /// Compares two rows returns true if all DataRow fields are identical, otherwise returns false .
        /// </summary>
        private static bool IsRowEquals(NetworkDataSet.ItemDefinitionRow row1, NetworkDataSet.ItemDefinitionRow row2)
        {
            if (Object.ReferenceEquals(row1, row2))
            {
                return true;
            }
            else if (Object.ReferenceEquals(row1, null) || Object.ReferenceEquals(row2, null))
            {
                return false;
            }
            else
            {
                // Columns that allow null are compared first by null-ness and then by value only
                // when both are present, because reading a null column through a typed DataSet
                // accessor throws. For example, a null Attributes against "x" returns false
                // without reading either value. Non-nullable columns are compared directly. A
                // column added to the definition table needs its own check here, or edits to it
                // will raise no change event.
                if (row1.IsAttributesNull() != row2.IsAttributesNull() || (!row1.IsAttributesNull() && !row2.IsAttributesNull() && row1.Attributes != row2.Attributes))
                {
                    return false;
                }
                if (row1.Category != row2.Category)
                {
                    return false;
                }
                if (row1.IsDefaultLocationNull() != row2.IsDefaultLocationNull() || (!row1.IsDefaultLocationNull() && !row2.IsDefaultLocationNull() && row1.DefaultLocation != row2.DefaultLocation))
                {
                    return false;
                }
                if (row1.Deleted != row2.Deleted)
                {
                    return false;
                }
                if (row1.Description != row2.Description)
                {
                    return false;
                }
                if (row1.IsDisplayAsNull() != row2.IsDisplayAsNull() || (!row1.IsDisplayAsNull() && !row2.IsDisplayAsNull() && row1.DisplayAs != row2.DisplayAs))
                {
                    return false;
                }
                if (row1.InventoryAlertEnabled != row2.InventoryAlertEnabled)
                {
                    return false;
                }
                if (row1.InventoryAlertEventGenerated != row2.InventoryAlertEventGenerated)
                {
                    return false;
                }
                if (row1.IsInventoryAlertFlagsNull() != row2.IsInventoryAlertFlagsNull() || (!row1.IsInventoryAlertFlagsNull() && !row2.IsInventoryAlertFlagsNull() && row1.InventoryAlertFlags != row2.InventoryAlertFlags))
                {
                    return false;
                }
                if (row1.InventoryAlertReminderEnabled != row2.InventoryAlertReminderEnabled)
                {
                    return false;
                }
                if (row1.IsInventoryAlertReminderIntervalNull() != row2.IsInventoryAlertReminderIntervalNull() || (!row1.IsInventoryAlertReminderIntervalNull() && !row2.IsInventoryAlertReminderIntervalNull() && row1.InventoryAlertReminderInterval != row2.InventoryAlertReminderInterval))
                {
                    return false;
                }
                if (row1.IsInventoryLevelWarningNull() != row2.IsInventoryLevelWarningNull() || (!row1.IsInventoryLevelWarningNull() && !row2.IsInventoryLevelWarningNull() && row1.InventoryLevelWarning != row2.InventoryLevelWarning))
                {
                    return false;
                }
                if (row1.ItemGuid != row2.ItemGuid)
                {
                    return false;
                }
                if (row1.Notes != row2.Notes)
                {
                    return false;
                }
                if (row1.PartNumber != row2.PartNumber)
                {
                    return false;
                }
                if (row1.IsTrackingNull() != row2.IsTrackingNull() || (!row1.IsTrackingNull() && !row2.IsTrackingNull() && row1.Tracking != row2.Tracking))
                {
                    return false;
                }
                if (row1.IsTypeNull() != row2.IsTypeNull() || (!row1.IsTypeNull() && !row2.IsTypeNull() && row1.Type != row2.Type))
                {
                    return false;
                }
                if (row1.UsageAlertEnabled != row2.UsageAlertEnabled)
                {
                    return false;
                }
                if (row1.IsUsageAlertFlagsNull() != row2.IsUsageAlertFlagsNull() || (!row1.IsUsageAlertFlagsNull() && !row2.IsUsageAlertFlagsNull() && row1.UsageAlertFlags != row2.UsageAlertFlags))
                {
                    return false;
                }
                if (row1.UsageAlertReminderEnabled != row2.UsageAlertReminderEnabled)
                {
                    return false;
                }
                if (row1.IsUsageAlertReminderIntervalNull() != row2.IsUsageAlertReminderIntervalNull() || (!row1.IsUsageAlertReminderIntervalNull() && !row2.IsUsageAlertReminderIntervalNull() && row1.UsageAlertReminderInterval != row2.UsageAlertReminderInterval))
                {
                    return false;
                }
                if (row1.IsUsageLevelAdjustmentNull() != row2.IsUsageLevelAdjustmentNull() || (!row1.IsUsageLevelAdjustmentNull() && !row2.IsUsageLevelAdjustmentNull() && row1.UsageLevelAdjustment != row2.UsageLevelAdjustment))
                {
                    return false;
                }
                if (row1.IsUsageLevelMaximumNull() != row2.IsUsageLevelMaximumNull() || (!row1.IsUsageLevelMaximumNull() && !row2.IsUsageLevelMaximumNull() && row1.UsageLevelMaximum != row2.UsageLevelMaximum))
                {
                    return false;
                }
                if (row1.IsUsageLevelRedNull() != row2.IsUsageLevelRedNull() || (!row1.IsUsageLevelRedNull() && !row2.IsUsageLevelRedNull() && row1.UsageLevelRed != row2.UsageLevelRed))
                {
                    return false;
                }
                if (row1.UsageLevelRedEnabled != row2.UsageLevelRedEnabled)
                {
                    return false;
                }
                if (row1.IsUsageLevelYellowNull() != row2.IsUsageLevelYellowNull() || (!row1.IsUsageLevelYellowNull() && !row2.IsUsageLevelYellowNull() && row1.UsageLevelYellow != row2.UsageLevelYellow))
                {
                    return false;
                }
                if (row1.UsageLevelYellowEnabled != row2.UsageLevelYellowEnabled)
                {
                    return false;
                }
            }
            // Reached only after every listed column matched.
            return true;
        }

        public static bool DeleteAllowed(List<string> ItemGuids)
        {
            // Delete accepts any non-empty selection; the others need exactly one item or none.
            return (ItemGuids.Count > 0);
        }

        public static void Delete(List<string> ItemGuids)
        {
            InventoryManager inventoryManager = InventoryManager.Instance;

            List<EventMessage> eventMessages = new List<EventMessage>();

            foreach (string itemGuid in ItemGuids)
            {
                // The delete event is built before RemoveItem because its parameters are read from
                // the definition row; the total quantity is reported as 0.
                NetworkDataSet.ItemDefinitionRow item = inventoryManager.FindItemDefinitionRow(itemGuid);

                // Clean up inventory as well.
                //
                if (item != null)
                {
                    eventMessages.Add(new EventMessage(InventoryDeleteEventId,
                        EventUtility.GetInventoryDefinitionEventParameters(item, 0).GetXml()));
                }
                // Inventory rows, associations and the item are removed for every GUID, even one
                // whose definition row was not found.
                inventoryManager.RemoveItemInventoryRows(itemGuid);
                inventoryManager.RemoveAssociationsByItemGuid(itemGuid);
                inventoryManager.RemoveItem(itemGuid);
            }

            // One apply covers all deletions, and the batched events are routed only after the
            // changes are committed.
            inventoryManager.ApplyInventoryChanges();

            if (eventMessages.Count > 0)
            {
                EventUtility.RouteEvent(eventMessages);
            }
        }

        public static bool ReceiveItemAllowed(List<string> ItemGuids)
        {
            return (ItemGuids.Count == 1);
        }

        public static bool ReceiveItemByPartNumberAllowed()
        {
            return (true);
        }

        public static bool ReceiveItem(List<string> ItemGuids, IWin32Window parent)
        {
            InventoryManager inventoryManager = InventoryManager.Instance;

            NetworkDataSet itemInventory = new NetworkDataSet();
            // Works on a separate NetworkDataSet holding just this item's inventory rows, so the
            // dialog edits a copy until OK loads it back.
            EventUtility.FillInventorySet(ItemGuids[0], itemInventory.ItemInventory);

            // Save the locations and quantities in a dictionary for alert event checks.
            //
            int originalTotalQuantity = 0;
            Dictionary<string, int> originalLocationQuantities = new Dictionary<string, int>();
            foreach (NetworkDataSet.ItemInventoryRow itemInventoryRow in itemInventory.ItemInventory.Rows)
            {
                // Dictionary.Add throws on a repeated key, so each location must appear at most
                // once among the item's inventory rows.
                originalLocationQuantities.Add(itemInventoryRow.Location, itemInventoryRow.Quantity);
                originalTotalQuantity += itemInventoryRow.Quantity;
            }

            ReceiveItemForm form = new ReceiveItemForm();
            form.ItemGuid = ItemGuids[0];
            form.Inventory = itemInventory;
            if (form.ShowDialog(MainForm.Instance) == DialogResult.OK)
            {
                // The edited rows are loaded into the manager and committed before any receive
                // event is built.
                inventoryManager.LoadItemInventoryTable(itemInventory.ItemInventory);

                inventoryManager.ApplyInventoryChanges();

                NetworkDataSet.ItemDefinitionRow itemDefinitionRow = inventoryManager.ResourceTable.FindByItemGuid(ItemGuids[0]);
                if (itemDefinitionRow != null)
                {
                    List<EventMessage> eventMessages = new List<EventMessage>();

                    // Check for new inventory items.
                    // If more than the original total then new inventory was added.
                    //
                    int locationQuantity;
                    foreach (NetworkDataSet.ItemInventoryRow itemInventoryRow in itemInventory.ItemInventory.Rows)
                    {
                        // A location added in the dialog is missing from the snapshot, so
                        // TryGetValue leaves 0 and its whole quantity counts as received.
                        originalLocationQuantities.TryGetValue(itemInventoryRow.Location, out locationQuantity);

                        // If item was received, check alert.
                        if (itemInventoryRow.Quantity != locationQuantity)
                        {
                            // Only increases produce events; a location whose quantity dropped is
                            // ignored here.
                            int quantityReceived = itemInventoryRow.Quantity - locationQuantity;
                            if (quantityReceived > 0)
                            {
                                // The total is a running sum across locations. For example,
                                // starting from A=5 and B=3 (total 8), ending with B=7 and a new
                                // C=2 gives a B event with total 12 and then a C event with total
                                // 14.
                                originalTotalQuantity = originalTotalQuantity + quantityReceived;
                                EventParameters eventParameters = EventUtility.GetEventParametersForItemReceived(
                                    itemDefinitionRow,
                                    originalTotalQuantity,
                                    itemInventoryRow.Location,
                                    quantityReceived,
                                    itemInventoryRow.Quantity);

                                eventMessages.Add(new EventMessage(InventoryReceiveEventId, eventParameters.GetXml()));
                            }
                        }
                    }

                    if (eventMessages.Count > 0)
                    {
                        EventUtility.RouteEvent(eventMessages);
                    }
                }

                // OK returns true even when the definition row is missing and no events were
                // raised; cancel returns false.
                return (true);
            }

            return (false);
        }

        public static bool ReceiveItemByPartNumber()
        {
            ReceiveItemByPartNumberForm form = new ReceiveItemByPartNumberForm();
            // The form carries out the whole receive; only the dialog result is passed back.
            if (form.ShowDialog(MainForm.Instance) == DialogResult.OK)
            {
                return (true);
            }

            return (false);
        }

        public static bool UseItemAllowed(List<string> ItemGuids)
        {
            bool allowed = false;

            if (ItemGuids.Count == 1)
            {
                InventoryManager inventoryManager = InventoryManager.Instance;

                NetworkDataSet.ItemInventoryRow[] itemInventoryRows = inventoryManager.FindItemInventoryRows(ItemGuids[0]);

                // Verify at least one inventory location has a quantity > 0.
                foreach (NetworkDataSet.ItemInventoryRow itemInventoryRow in itemInventoryRows)
                {
                    // A null quantity counts as empty, so Use is offered only when some location
                    // holds at least one unit.
                    if (!itemInventoryRow.IsQuantityNull() && itemInventoryRow.Quantity > 0)
                    {
                        allowed = true;
                        break;
                    }
                }
            }

            return (allowed);
        }

        public static bool UseItem(List<string> ItemGuids, IWin32Window parent)
        {
            InventoryManager inventoryManager = InventoryManager.Instance;

            NetworkDataSet itemInventory = new NetworkDataSet();
            // Built the same way as in ReceiveItem; the same one-row-per-location rule applies to
            // the snapshot.
            EventUtility.FillInventorySet(ItemGuids[0], itemInventory.ItemInventory);

            // Save the locations and quantities in a dictionary for alert event checks.
            //
            int originalTotalQuantity = 0;
            Dictionary<string, int> originalLocationQuantities = new Dictionary<string, int>();
            foreach (NetworkDataSet.ItemInventoryRow itemInventoryRow in itemInventory.ItemInventory.Rows)
            {
                originalLocationQuantities.Add(itemInventoryRow.Location, itemInventoryRow.Quantity);
                originalTotalQuantity += itemInventoryRow.Quantity;
            }

            UseItemForm form = new UseItemForm();
            form.ItemGuid = ItemGuids[0];
            form.Inventory = itemInventory;
            if (form.ShowDialog(MainForm.Instance) == DialogResult.OK)
            {
                inventoryManager.LoadItemInventoryTable(itemInventory.ItemInventory);

                inventoryManager.ApplyInventoryChanges();

                NetworkDataSet.ItemDefinitionRow itemDefinitionRow = inventoryManager.ResourceTable.FindByItemGuid(ItemGuids[0]);
                if (itemDefinitionRow != null)
                {
                    List<EventMessage> eventMessages = new List<EventMessage>();

                    foreach (NetworkDataSet.ItemInventoryRow itemInventoryRow in itemInventory.ItemInventory.Rows)
                    {
                        // The indexer throws for a location not in the snapshot, so every row left
                        // after the dialog must have existed before it.
                        int locationQuantity = originalLocationQuantities[itemInventoryRow.Location];

                        // If item was used then check alert.
                        if (itemInventoryRow.Quantity != locationQuantity)
                        {
                            // Only decreases produce events; increases are ignored here.
                            int quantityUsed = locationQuantity - itemInventoryRow.Quantity;
                            if (quantityUsed > 0)
                            {
                                // The running total goes down with each location's usage and is
                                // held at 0 from below. For example, a total of 8 with A going 5
                                // to 2 and B going 3 to 0 gives events carrying 5 and then 2.
                                if (originalTotalQuantity > 0)
                                {
                                    originalTotalQuantity = originalTotalQuantity - quantityUsed;
                                }
                                if (originalTotalQuantity < 0)
                                {
                                    originalTotalQuantity = 0;
                                }
                                EventParameters eventParameters = EventUtility.GetInventoryDefinitionEventParameters(itemDefinitionRow, originalTotalQuantity);
                                // On top of the definition parameters, each use event records the
                                // location, the amount used and the quantity remaining at that
                                // location.
                                eventParameters.Set("Inventory.Location", itemInventoryRow.Location);
                                eventParameters.Set("Inventory.QuantityUsed", quantityUsed.ToString());
                                eventParameters.Set("Inventory.Quantity", itemInventoryRow.Quantity.ToString());

                                eventMessages.Add(new EventMessage(InventoryUseEventId, eventParameters.GetXml()));
                            }
                        }
                    }

                    if (eventMessages.Count > 0)
                    {
                        EventUtility.RouteEvent(eventMessages);
                    }
                }

                return (true);
            }

            return (false);
        }

        public static void ShowDefineLocations(IWin32Window parent)
        {
            DefineLocationsForm form = new DefineLocationsForm();
            // Modal dialogs whose result is not checked; nothing is applied or routed here.
            form.ShowDialog(parent);
        }

        public static void ShowDefineTypes(IWin32Window parent)
        {
            DefineTypesForm form = new DefineTypesForm();
            form.ShowDialog(parent);
        }

        #endregion
    }
}

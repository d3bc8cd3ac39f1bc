using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using EventSystem.Router;
using Maestro.Library.Networking;

namespace Maestro.Service
{
	/// <summary>
	/// Watches the items loaded in the printers (inventory associations that track usage): what is
	/// left is the item's maximum plus its adjustment less what the printer's odometer has run
	/// since the item was loaded. Falling to the yellow level raises ItemLow, to the red level
	/// ItemCriticallyLow, once per level.
	/// </summary>
	internal class ResourceMonitor
	{
		private const int ItemLow = 711;
		private const int ItemCriticallyLow = 712;

		private EventRouter _eventRouter;
		private NetworkDataSet _inventory = new NetworkDataSet();
		private DateTime _inventorySince = DateTime.MinValue;
		private Dictionary<string, int> _alertedLevels = new Dictionary<string, int>();

		public ResourceMonitor(EventRouter eventRouter)
		{
			_eventRouter = eventRouter;
		}

		/// <summary>
		/// Takes in the inventory changed since the last call and checks every printer.
		/// </summary>
		public void RefreshResourceData(NetworkDataSet nds)
		{
			NetworkDataSetBuffer buffer = MaestroService.networkDataSetBuffer;
			if (buffer == null || !buffer.DatabaseDataReady)
				return;
			Hashtable filter = new Hashtable();
			filter["sinceTime"] = _inventorySince;
			using (NetworkDataSet changes = buffer.GetNetworkDataSet(NetworkDataType.Inventory, filter))
			{
				_inventorySince = DateTime.FromBinary((long)changes.ExtendedProperties["LastUpdatedTimeUTC"]);
				lock (_inventory)
				{
					_inventory.MergeExternal(changes);
				}
			}
			foreach (NetworkDataSet.PrinterStatusRow status in nds.PrinterStatus.Rows)
			{
				NetworkDataSet.PrintersRow printer = nds.Printers.FindByPrinterGuid(status.PrinterGuid);
				if (printer != null)
					Update(printer.PrinterName, status, nds);
			}
		}

		public void Update(string printerName, NetworkDataSet.PrinterStatusRow statusRow, NetworkDataSet nds)
		{
			List<EventParameters> alerts = new List<EventParameters>();
			List<int> alertIds = new List<int>();
			lock (_inventory)
			{
				foreach (NetworkDataSet.ItemAssociationRow item in _inventory.ItemAssociation.Select("OwnerGuid = '" + statusRow.PrinterGuid.Replace("'", "''") + "'"))
				{
					if (item.Deleted || !item.TrackingEnabled || item.IsUsageLevelMaximumNull())
						continue;
					double used = NetworkDataSet.GetAssociatedItemUsed(item, statusRow);
					double left = item.UsageLevelMaximum + (item.IsNull("UsageLevelAdjustment") ? 0 : item.UsageLevelAdjustment) - used;
					int level = 0;
					if (item.UsageAlertLevelRedEnabled && !item.IsUsageLevelRedNull() && left <= item.UsageLevelRed)
						level = 2;
					else if (item.UsageAlertLevelYellowEnabled && !item.IsUsageLevelYellowNull() && left <= item.UsageLevelYellow)
						level = 1;
					int alerted;
					_alertedLevels.TryGetValue(item.AssociationGuid, out alerted);
					_alertedLevels[item.AssociationGuid] = level;
					if (level <= alerted)
						continue;

					EventParameters parameters = new EventParameters();
					parameters.Set("Computer.Name", MaestroService.ComputerName);
					parameters.Set("Computer.GUID", MaestroService.ComputerGuid);
					parameters.Set("Printer.Name", printerName);
					parameters.Set("Printer.GUID", statusRow.PrinterGuid);
					NetworkDataSet.ItemDefinitionRow definition = _inventory.ItemDefinition.FindByItemGuid(item.ItemGuid);
					parameters.Set("Inventory.PartNumber", definition == null || definition.IsPartNumberNull() ? item.ItemGuid : definition.PartNumber);
					parameters.Set("Inventory.Remaining", left.ToString());
					alerts.Add(parameters);
					alertIds.Add(level == 2 ? ItemCriticallyLow : ItemLow);
				}
			}
			for (int i = 0; i < alerts.Count; i++)
				_eventRouter.Event(alertIds[i], alerts[i].GetXml());
		}
	}
}

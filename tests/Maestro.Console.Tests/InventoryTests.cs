using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AxXtremeReportControl;
using Maestro.Application;
using Maestro.Application.Controls;
using Maestro.Application.Information;
using Maestro.Application.Inventory;
using Maestro.Library.Networking;
using XtremePropertyGrid;
using Xunit;
using Actions = Maestro.Application.Inventory.Actions;

namespace Maestro.Console.Tests
{
	[Collection("Console")]
	public class InventoryTests
	{
		readonly ConsoleFixture _console;

		public InventoryTests(ConsoleFixture console)
		{
			_console = console;
		}

		static void AddGridRow(DataGridView grid, params object[] values)
		{
			int index = grid.Rows.Add();
			for (int i = 0; i < values.Length; i++)
				grid.Rows[index].Cells[i].Value = values[i];
		}

		static void Click(Form form, string button)
		{
			ConsoleFixture.Field<Button>(form, button).PerformClick();
		}

		int Quantity(string itemGuid, string location)
		{
			NetworkDataSet.ItemInventoryRow row = InventoryManager.Instance.FindItemInventoryRow(itemGuid, location);
			return row == null ? 0 : row.Quantity;
		}

		/// <summary>
		/// The quantity the service holds and the console shows (the console's own change shows at
		/// once, the service's copy a moment later).
		/// </summary>
		bool Stocked(string itemGuid, string location, int quantity)
		{
			NetworkDataSet service = new NetworkDataSet();
			service.MergeExternal(_console.Proxy.GetNetworkDataSet(NetworkDataType.Inventory, new Hashtable()));
			NetworkDataSet.ItemInventoryRow row = service.ItemInventory.FindByItemGuidLocation(itemGuid, location);
			return row != null && row.Quantity == quantity && Quantity(itemGuid, location) == quantity;
		}

		NetworkDataSet.ItemAssociationRow[] Installed(string printerGuid, string itemGuid)
		{
			return InventoryManager.Instance.FindItemAssociationRows(printerGuid, itemGuid);
		}

		/// <summary>
		/// The inventory's life through the console: a location and a type are defined, an item
		/// with no name is refused and then made, received, used, moved, installed on a printer
		/// and removed from it; each step comes back from the service.
		/// </summary>
		[Fact]
		public void InventoryItemFromDefinitionToPrinterAndBack()
		{
			// The service keeps its inventory from run to run: this run's names are its own.
			string run = " " + Guid.NewGuid().ToString("N").Substring(0, 8);
			string shelfA = "Shelf A" + run, shelfB = "Shelf B" + run, type = "Thermal Ribbon" + run;
			_console.Answer<DefineLocationsForm>(form => { DataGridView grid = ConsoleFixture.Field<DataGridView>(form, "gridLocations"); AddGridRow(grid, shelfA); AddGridRow(grid, shelfB); Click(form, "buttonOK"); });
			_console.Run(delegate { Actions.ShowDefineLocations(_console.Window); });
			ConsoleFixture.WaitFor(() => Array.Exists(InventoryManager.Instance.GetItemLocations(), l => l.Location == shelfA), "the location was not defined");

			_console.Answer<DefineTypesForm>(form => { AddGridRow(ConsoleFixture.Field<DataGridView>(form, "gridTypes"), type, "Pigment"); Click(form, "buttonOK"); });
			_console.Run(delegate { Actions.ShowDefineTypes(_console.Window); });
			ConsoleFixture.WaitFor(() => InventoryManager.Instance.FindItemTypeByName(type) != null, "the type was not defined");

			// No name: refused with a message and the dialog stays; then named.
			DialogWatch refused = null;
			_console.Answer<ItemPropertiesForm>(form =>
			{
				refused = _console.Answer<Form>(box => box.DialogResult = DialogResult.OK, box => box.GetType().Name == "MessageForm");
				Click(form, "buttonOK");
				Assert.True(refused.Answered && form.Visible);
				ConsoleFixture.Field<TextBox>(form, "textBoxDescription").Text = "Ribbon 110 mm" + run;
				ConsoleFixture.Field<ComboBox>(form, "comboBoxType").Text = type;
				Click(form, "buttonOK");
			});
			NetworkDataSet.ItemDefinitionRow item = _console.Get(() => Actions.NewItem(new List<string>(), _console.Window));
			Assert.Contains("Enter a name", refused.Text);
			string itemGuid = item.ItemGuid;
			ConsoleFixture.WaitFor(() => _console.Get(() => _console.Window.InventoryPane.CurrentSelection.Count == 0 && InventoryManager.Instance.FindItemDefinitionRow(itemGuid) != null), "the item was not made");
			Assert.Equal("Pigment", InventoryManager.Instance.FindItemDefinitionRow(itemGuid).Category);

			List<string> items = new List<string> { itemGuid };
			_console.Answer<ReceiveItemForm>(form => { ConsoleFixture.Field<ComboBox>(form, "comboBoxLocation").Text = shelfA; ConsoleFixture.Field<NumericUpDown>(form, "numericUpDownQuantityReceived").Value = 5; Click(form, "buttonOK"); });
			_console.Run(delegate { Actions.ReceiveItem(items, _console.Window); });
			ConsoleFixture.WaitFor(() => Stocked(itemGuid, shelfA, 5), "not received");

			_console.Answer<UseItemForm>(form => { ConsoleFixture.Field<ComboBox>(form, "comboBoxLocation").Text = shelfA; ConsoleFixture.Field<NumericUpDown>(form, "numericUpDownQuantityUsed").Value = 1; Click(form, "buttonOK"); });
			_console.Run(delegate { Actions.UseItem(items, _console.Window); });
			ConsoleFixture.WaitFor(() => Stocked(itemGuid, shelfA, 4), "not used");
			// An answer the console fetched before the service had the use may still be merged (it
			// would put back 5): the move starts once that has passed.
			Thread.Sleep(2500);
			ConsoleFixture.WaitFor(() => Stocked(itemGuid, shelfA, 4), "not used");

			// Moved from the Tools menu, with the item selected in the inventory pane.
			ConsoleFixture.WaitFor(() => _console.Get(() => Select(ConsoleFixture.Field<AxReportControl>(_console.Window.InventoryPane, "inventoryReport"), itemGuid)), "the item is not in the inventory pane");
			DialogWatch move = _console.Answer<MoveItemForm>(form => { ConsoleFixture.Field<ComboBox>(form, "comboBoxFromLocation").Text = shelfA; ConsoleFixture.Field<ComboBox>(form, "comboBoxToLocation").Text = shelfB; ConsoleFixture.Field<NumericUpDown>(form, "numericUpDownQuantityMoved").Value = 1; Click(form, "buttonOK"); });
			_console.Run(delegate { ((ToolStripMenuItem)_console.Window.MainMenuStrip.Items[4]).DropDownItems[5].PerformClick(); });
			Assert.True(move.Answered && move.Error == null, "move dialog: " + move.Answered + " " + move.Error);
			ConsoleFixture.WaitFor(() => Stocked(itemGuid, shelfA, 3) && Stocked(itemGuid, shelfB, 1), "not moved");

			// Installed by dropping the item on a printer, removed with the information pane's button.
			string printerGuid = _console.Printer("Shipping Labels").PrinterGuid;
			_console.Answer<MoveItemToPrinterForm>(form => { ConsoleFixture.Field<ComboBox>(form, "comboBoxLocation").Text = shelfA; Click(form, "buttonOK"); });
			_console.Run(delegate { DropOnPrinter(items, printerGuid); });
			ConsoleFixture.WaitFor(() => Installed(printerGuid, itemGuid).Length == 1, "not installed");

			// This edition lists no installed items in the information pane (no Remove button there):
			// an item is removed from the printer by replacing it.
			string associationGuid = Installed(printerGuid, itemGuid)[0].AssociationGuid;
			_console.Run(delegate { MainForm.Information.SelectedPrinter = printerGuid; });
			AxXtremePropertyGrid.AxPropertyGrid grid = ConsoleFixture.Field<AxXtremePropertyGrid.AxPropertyGrid>(MainForm.Information, "informationPropertyGrid");
			Assert.Null(_console.Get(() => FindButton(((TreeView)grid.Controls[0]).Nodes, associationGuid)));

			DialogWatch replace = _console.Answer<MoveItemToPrinterForm>(form =>
			{
				_console.Answer<RemoveItemFromPrinterForm>(remove => { ConsoleFixture.Field<RadioButton>(remove, "radioButtonDiscard").Checked = true; Click(remove, "buttonOK"); });
				ConsoleFixture.Field<RadioButton>(form, "radioButtonReplaceItem").Checked = true;
				ConsoleFixture.Field<ComboBox>(form, "comboBoxReplace").SelectedIndex = 0;
				ConsoleFixture.Field<ComboBox>(form, "comboBoxLocation").Text = shelfA;
				Click(form, "buttonOK");
			});
			_console.Run(delegate { DropOnPrinter(items, printerGuid); });
			Assert.Null(replace.Error);
			ConsoleFixture.WaitFor(() => InventoryManager.Instance.FindItemAssociationRow(associationGuid) == null, "the replaced item was not removed");
			Assert.NotEqual(associationGuid, Assert.Single(Installed(printerGuid, itemGuid)).AssociationGuid);

			_console.Run(delegate { Actions.Delete(items); });
			ConsoleFixture.WaitFor(() => InventoryManager.Instance.FindItemDefinitionRow(itemGuid).Deleted && Installed(printerGuid, itemGuid).Length == 0, "the item was not deleted");
		}

		static NetworkDataSet ServiceInventory(ConsoleFixture console)
		{
			NetworkDataSet service = new NetworkDataSet();
			service.MergeExternal(console.Proxy.GetNetworkDataSet(NetworkDataType.Inventory, new Hashtable()));
			return service;
		}

		static NetworkDataSet.ItemDefinitionRow NewItem(string description, string defaultLocation)
		{
			NetworkDataSet.ItemDefinitionRow item = InventoryManager.Instance.NewResourceRow();
			item.Description = description;
			item.DefaultLocation = defaultLocation;
			item.PartNumber = item.Notes = "";
			item.Type = "Labels";
			item.Category = "Media";
			item.Tracking = "Pages";
			item.DisplayAs = "PercentageRemaining";
			return item;
		}

		static NetworkDataSet.ItemInventoryRow NewStock(string itemGuid, string location, int quantity)
		{
			NetworkDataSet.ItemInventoryRow row = InventoryManager.Instance.NewItemInventoryRow();
			row.ItemGuid = itemGuid;
			row.Location = location;
			row.Quantity = quantity;
			row.Deleted = false;
			return row;
		}

		/// <summary>
		/// Two stocked locations swap names in the locations dialog: each keeps its own stock, now
		/// under its new name, and the item still defaults to the same location.
		/// </summary>
		[Fact]
		public void LocationsSwappingNamesKeepTheirStock()
		{
			string run = " " + Guid.NewGuid().ToString("N").Substring(0, 8);
			string north = "North" + run, south = "South" + run;
			_console.Answer<DefineLocationsForm>(form => { DataGridView grid = ConsoleFixture.Field<DataGridView>(form, "gridLocations"); AddGridRow(grid, north); AddGridRow(grid, south); Click(form, "buttonOK"); });
			_console.Run(delegate { Actions.ShowDefineLocations(_console.Window); });
			NetworkDataSet.ItemDefinitionRow item = NewItem("Labels 4 x 6" + run, north);
			_console.Run(delegate
			{
				InventoryManager.Instance.AddItemDefinitionRow(item);
				InventoryManager.Instance.AddItemInventoryRow(NewStock(item.ItemGuid, north, 5));
				InventoryManager.Instance.AddItemInventoryRow(NewStock(item.ItemGuid, south, 2));
				InventoryManager.Instance.ApplyInventoryChanges();
			});
			ConsoleFixture.WaitFor(() => ServiceInventory(_console).ItemInventory.FindByItemGuidLocation(item.ItemGuid, south) != null, "not stocked");

			DialogWatch error = _console.Answer<Form>(box => box.Close(), box => box.GetType().Name == "MessageBoxForm");
			DialogWatch swap = _console.Answer<DefineLocationsForm>(form =>
			{
				// The service's locations, stock and items as the dialog loads them (this service
				// hands them out only to a request for the whole inventory).
				NetworkDataSet loaded = ConsoleFixture.Field<NetworkDataSet>(form, "_dataSet");
				loaded.MergeExternal(ServiceInventory(_console));
				loaded.AcceptChanges();
				form.GetType().GetMethod("FillGrid", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
				foreach (DataGridViewRow row in ConsoleFixture.Field<DataGridView>(form, "gridLocations").Rows)
				{
					string name = row.Cells[0].Value as string;
					if (name == north || name == south)
						row.Cells[0].Value = name == north ? south : north;
				}
				Click(form, "buttonOK");
			});
			_console.Run(delegate { Actions.ShowDefineLocations(_console.Window); });
			Assert.Null(swap.Error);
			Assert.False(error.Answered, error.Text);

			ConsoleFixture.WaitFor(() =>
			{
				NetworkDataSet service = ServiceInventory(_console);
				NetworkDataSet.ItemInventoryRow atNorth = service.ItemInventory.FindByItemGuidLocation(item.ItemGuid, north);
				NetworkDataSet.ItemInventoryRow atSouth = service.ItemInventory.FindByItemGuidLocation(item.ItemGuid, south);
				return !atNorth.Deleted && atNorth.Quantity == 2 && !atSouth.Deleted && atSouth.Quantity == 5
					&& service.ItemDefinition.FindByItemGuid(item.ItemGuid).DefaultLocation == south
					&& service.ItemLocation.Select("Location = '" + north + "' AND Deleted = false").Length == 1;
			}, "the stock did not follow the locations");
			_console.Run(delegate { InventoryManager.Instance.RemoveItem(item.ItemGuid); InventoryManager.Instance.ApplyInventoryChanges(); });
		}

		/// <summary>
		/// A type renamed in the types dialog is renamed at the service too.
		/// </summary>
		[Fact]
		public void TypeRenamedInTheTypesDialogReachesTheService()
		{
			string run = " " + Guid.NewGuid().ToString("N").Substring(0, 8);
			string type = "Wristband" + run, renamed = "Wristband 25 mm" + run;
			_console.Answer<DefineTypesForm>(form => { AddGridRow(ConsoleFixture.Field<DataGridView>(form, "gridTypes"), type, "Media"); Click(form, "buttonOK"); });
			_console.Run(delegate { Actions.ShowDefineTypes(_console.Window); });
			ConsoleFixture.WaitFor(() => InventoryManager.Instance.FindItemTypeByName(type) != null, "the type was not defined");
			string typeGuid = InventoryManager.Instance.FindItemTypeByName(type).TypeGuid;

			_console.Answer<DefineTypesForm>(form =>
			{
				foreach (DataGridViewRow row in ConsoleFixture.Field<DataGridView>(form, "gridTypes").Rows)
				{
					if (row.Cells[0].Value as string == type)
						row.Cells[0].Value = renamed;
				}
				Click(form, "buttonOK");
			});
			_console.Run(delegate { Actions.ShowDefineTypes(_console.Window); });
			ConsoleFixture.WaitFor(() => { NetworkDataSet.ItemTypeRow row = ServiceInventory(_console).ItemType.FindByTypeGuid(typeGuid); return row != null && row.Type == renamed; }, "the service does not have the new name");
		}

		/// <summary>
		/// A change made here and not yet sent outlives an update that arrives from the service,
		/// and goes out with the next send.
		/// </summary>
		[Fact]
		public void ChangesNotYetSentOutliveAnUpdateFromTheService()
		{
			NetworkDataSet.ItemDefinitionRow item = NewItem("Tags 2 x 1", null);
			NetworkDataSet update = new NetworkDataSet();
			update.ItemType.LoadDataRow(new object[] { Guid.NewGuid().ToString("B"), "Tag Stock", "Media", "", 0, true, DateTime.UtcNow.Ticks }, true);
			_console.Run(delegate
			{
				InventoryManager.Instance.AddItemDefinitionRow(item);
				InventoryManager.Instance.UpdateData(update);
				InventoryManager.Instance.ApplyInventoryChanges();
			});
			ConsoleFixture.WaitFor(() => ServiceInventory(_console).ItemDefinition.FindByItemGuid(item.ItemGuid) != null, "the item was not sent");
			_console.Run(delegate { InventoryManager.Instance.RemoveItem(item.ItemGuid); InventoryManager.Instance.ApplyInventoryChanges(); });
		}

		/// <summary>
		/// Rows added while changes are being sent from another thread go out with a later send.
		/// </summary>
		[Fact]
		public void RowsAddedWhileChangesAreSentAreSentLater()
		{
			string itemGuid = Guid.NewGuid().ToString("B");
			List<NetworkDataSet.ItemInventoryRow> rows = new List<NetworkDataSet.ItemInventoryRow>();
			for (int i = 0; i < 20; i++)
				rows.Add(NewStock(itemGuid, "Bin " + i, i));
			bool sending = true;
			Thread sender = new Thread(delegate () { while (sending) InventoryManager.Instance.ApplyInventoryChanges(); });
			sender.Start();
			foreach (NetworkDataSet.ItemInventoryRow row in rows)
				_console.Run(delegate { InventoryManager.Instance.AddItemInventoryRow(row); });
			sending = false;
			sender.Join();
			InventoryManager.Instance.ApplyInventoryChanges();
			ConsoleFixture.WaitFor(() => ServiceInventory(_console).ItemInventory.Select("ItemGuid = '" + itemGuid + "'").Length == rows.Count, "rows added during a send were not sent");
		}

		/// <summary>
		/// Dragging the selected item out of the inventory pane starts a drag that carries the item
		/// (what a printer takes when the item is dropped on it).
		/// </summary>
		[Fact]
		public void ItemsDragOutOfTheInventoryPane()
		{
			NetworkDataSet.ItemDefinitionRow item = NewItem("Ribbon 60 mm", null);
			_console.Run(delegate { InventoryManager.Instance.AddItemDefinitionRow(item); InventoryManager.Instance.ApplyInventoryChanges(); });
			AxReportControl report = ConsoleFixture.Field<AxReportControl>(_console.Window.InventoryPane, "inventoryReport");
			ConsoleFixture.WaitFor(() => _console.Get(() => Select(report, item.ItemGuid)), "the item is not in the inventory pane");
			DragTracker.Object = null;
			ListView list = _console.Get(() => (ListView)((Control)report.GetOcx()).Controls[0]);
			_console.Window.BeginInvoke((MethodInvoker)delegate { typeof(ListView).GetMethod("OnItemDrag", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { new ItemDragEventArgs(MouseButtons.Left) }); });
			try
			{
				ConsoleFixture.WaitFor(() => DragTracker.Source == DragTracker.SourceType.InventoryPane && DragTracker.Object is List<string> && ((List<string>)DragTracker.Object).Contains(item.ItemGuid), "no drag started");
			}
			finally
			{
				// Escape ends the drag.
				_console.Run(delegate { SendKeys.SendWait("{ESC}"); InventoryManager.Instance.RemoveItem(item.ItemGuid); InventoryManager.Instance.ApplyInventoryChanges(); });
			}
		}

		/// <summary>
		/// The usage tooltip of a printer shows an item's description as written, "&amp;" included.
		/// </summary>
		[Fact]
		public void UsageTooltipShowsTheDescriptionAsText()
		{
			NetworkDataSet.ItemDefinitionRow item = NewItem("Ribbons & Labels", null);
			string printerGuid = Guid.NewGuid().ToString("B");
			string tooltip = _console.Get(() =>
			{
				InventoryManager.Instance.AddItemDefinitionRow(item);
				NetworkDataSet.ItemAssociationRow association = InventoryManager.Instance.NewItemAssociationRow();
				association.ItemGuid = item.ItemGuid;
				association.OwnerGuid = printerGuid;
				association.Deleted = false;
				association.TrackingEnabled = true;
				InventoryManager.Instance.AddItemAssociationRow(association);
				string markup = InventoryManager.Instance.GenerateUsageTrackingTooltip(printerGuid);
				InventoryManager.Instance.RemoveAssociation(association.AssociationGuid);
				InventoryManager.Instance.RemoveItem(item.ItemGuid);
				return markup;
			});
			System.Xml.XmlDocument markup = new System.Xml.XmlDocument();
			markup.LoadXml(tooltip);
			Assert.Equal("Ribbons & Labels:", markup.DocumentElement.FirstChild.InnerText);
		}

		static bool Select(AxReportControl report, string tag)
		{
			report.SelectedRows.DeleteAll();
			foreach (XtremeReportControl.ReportRow row in report.Rows)
			{
				if (row.Record != null && (string)row.Record.Tag == tag)
				{
					row.Selected = true;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Drops the item on the printer's row the way the printers pane's drag and drop does.
		/// </summary>
		void DropOnPrinter(List<string> items, string printerGuid)
		{
			DragTracker.Source = DragTracker.SourceType.InventoryPane;
			DragTracker.Object = items;
			AxReportControl report = ConsoleFixture.Field<AxReportControl>(_console.Window.PrintersPane, "printersReport");
			ListView list = (ListView)((Control)report.GetOcx()).Controls[0];
			foreach (ListViewItem row in list.Items)
			{
				if (row.Tag is XtremeReportControl.ReportRow && ((XtremeReportControl.ReportRow)row.Tag).Record != null && (string)((XtremeReportControl.ReportRow)row.Tag).Record.Tag == printerGuid)
				{
					_DReportControlEvents_OLEDragDropEvent drop = new _DReportControlEvents_OLEDragDropEvent(null, 0, 1, 0, row.Bounds.Left + 4, row.Bounds.Top + 4);
					_console.Window.PrintersPane.GetType().GetMethod("printersReport_OLEDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_console.Window.PrintersPane, new object[] { report, drop });
					return;
				}
			}
			throw new InvalidOperationException("the printer's row is not shown");
		}

		static PropertyGridInplaceButton FindButton(TreeNodeCollection nodes, string associationGuid)
		{
			foreach (TreeNode node in nodes)
			{
				PropertyGridInplaceButton button = node.Tag as PropertyGridInplaceButton;
				if (button != null && button.Id == 2 && (string)button.Item.Tag == associationGuid)
					return button;
				button = FindButton(node.Nodes, associationGuid);
				if (button != null)
					return button;
			}
			return null;
		}
	}
}

/*
 * Builds name/value event parameter sets that describe the local computer, inventory items, stored
 * computers and printers, and forwards events to a print manager proxy. The static constructor
 * queries a print server object once and caches the machine description, plus either its domain
 * and DNS data or its workgroup, in static fields. GetInventoryDefinitionEventParameters copies
 * that cached data into new parameters. The Add methods append keys to a parameter set supplied by
 * the caller, so GetEventParametersForItemReceived layers item-received keys on top of the
 * computer and inventory keys. Each RouteEvent call opens a fresh proxy and logs failures instead
 * of throwing them.
 */
using System;
using System.Collections.Generic;

using Maestro.Library.Networking;

namespace Maestro.Application
{
    public static class EventUtility
    {
        #region Private vars

        /// <summary>
        /// Cached machine description; it stays null if the static constructor fails.
        /// </summary>
        static string _comment;

        /// <summary>
        /// The domain and both DNS fields are filled only when the print server reports a non-empty
        /// network domain; otherwise only the workgroup is filled, so the two groups are never set
        /// together.
        /// </summary>
        static string _domain;
        static string _dnsName;
        static string _dnsDomain;

        static string _workgroup;
        #endregion

        #region Constructor
        /// <summary>
        /// Static constructor for this class; initializes fields
        /// </summary>
        static EventUtility()
        {
            // Any exception is swallowed and leaves the fields null. An exception escaping a
            // static constructor would make the whole type unusable, while the callers below
            // simply skip null values.
            try
            {
                DriverAutomationLibrary.PrintServer printServer = new DriverAutomation.PrintServerClass();

                _comment = printServer.Description;

                if (printServer.NetworkDomain.Length > 0)
                {
                    _domain = printServer.NetworkDomain;
                    _dnsDomain = printServer.DNSDomain;
                    _dnsName = printServer.DNSName;
                }
                else
                {
                    _workgroup = printServer.NetworkWorkgroup;
                }
            }
            catch
            {
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Creates a proxy for Program.ComputerName on every call. Errors are traced only when
        /// error tracing is enabled and are never rethrown, so the caller gets no signal that
        /// delivery failed.
        /// </summary>
        public static void RouteEvent(int messageID, byte[] eventXml)
        {
            try
            {
                PrintManagerProxy proxy = new PrintManagerProxy(Program.ComputerName);

                proxy.RouteEvent(messageID, eventXml);
            }
            catch(Exception ex)
            {
                if (TraceControl.TraceLevelSwitch.TraceError)
                    System.Diagnostics.Trace.TraceError("EventUtility.RouteEvent  Exception message: {0}\n", ex.Message);
            }
        }
        /// <summary>
        /// Batch form of the overload above, with the same per-call proxy and the same swallowed
        /// errors.
        /// </summary>
        public static void RouteEvent(List<EventMessage> eventMessages)
        {
            try
            {
                PrintManagerProxy proxy = new PrintManagerProxy(Program.ComputerName);

                proxy.RouteEvent(eventMessages);
            }
            catch (Exception ex)
            {
                if (TraceControl.TraceLevelSwitch.TraceError)
                    System.Diagnostics.Trace.TraceError("EventUtility.RouteEvent list...   Exception message: {0}\n", ex.Message);
            }
        }

        /// <summary>
        /// The GUID, name and IP address are read live on each call. The optional computer keys
        /// come from the static cache and are added only when that value is non-empty.
        /// </summary>
        public static EventParameters GetInventoryDefinitionEventParameters(NetworkDataSet.ItemDefinitionRow itemDefinitionRow, int totalQuantity)
        {
            EventParameters eventParameters = new EventParameters();

            eventParameters.Set("Computer.GUID", PrinterUtility.GetLocalComputerGuid());
            eventParameters.Set("Computer.Name", ComputerUtility.ComputerName);
            eventParameters.Set("Computer.IPAddress", ComputerUtility.ComputerIpAddress);

            if (!String.IsNullOrEmpty(_domain)) eventParameters.Set("Computer.Domain", _domain);
            if (!String.IsNullOrEmpty(_workgroup)) eventParameters.Set("Computer.Workgroup", _workgroup);
            if (!String.IsNullOrEmpty(_dnsName)) eventParameters.Set("Computer.DNSName", _dnsName);
            if (!String.IsNullOrEmpty(_dnsDomain)) eventParameters.Set("Computer.DNSDomain", _dnsDomain);
            if (!String.IsNullOrEmpty(_comment)) eventParameters.Set("Computer.Comment", _comment);

            AddInventoryInformation(eventParameters, itemDefinitionRow, totalQuantity);

            return eventParameters;
        }

        /// <summary>
        /// A null description, type or part number is stored as an empty string, so those keys are
        /// always present. Notes and attributes are added only when not null. A totalQuantity of 12
        /// is stored as "12".
        /// </summary>
        public static void AddInventoryInformation(EventParameters eventParameters, NetworkDataSet.ItemDefinitionRow itemDefinitionRow, int totalQuantity)
        {
            eventParameters.Set("Inventory.UserName", Environment.UserName);
            eventParameters.Set("Inventory.GUID", itemDefinitionRow.ItemGuid);
            eventParameters.Set("Inventory.Description", itemDefinitionRow.IsDescriptionNull() ? "" : itemDefinitionRow.Description);
            eventParameters.Set("Inventory.Type", itemDefinitionRow.IsTypeNull() ? "" : itemDefinitionRow.Type);
            eventParameters.Set("Inventory.PartNumber", itemDefinitionRow.IsPartNumberNull() ? "" : itemDefinitionRow.PartNumber);
            eventParameters.Set("Inventory.TotalQuantity", totalQuantity.ToString());

            if (!itemDefinitionRow.IsNotesNull())
                eventParameters.Set("Inventory.Notes", itemDefinitionRow.Notes);
            if (!itemDefinitionRow.IsAttributesNull())
                eventParameters.Set("Inventory.UserDefinedAttributes", itemDefinitionRow.Attributes);
        }

        /// <summary>
        /// Sets the same computer keys as GetInventoryDefinitionEventParameters but reads them from
        /// a stored row, so it can describe any recorded computer. Each optional column is skipped
        /// when it is null in the row.
        /// </summary>
        public static void AddComputerInformation(EventParameters eventParameters, NetworkDataSet.ComputersRow computersRow)
        {
            eventParameters.Set("Computer.GUID", computersRow.ComputerGuid);
            eventParameters.Set("Computer.Name", computersRow.ComputerName);
            eventParameters.Set("Computer.IPAddress", computersRow.IpAddress);
            if (!computersRow.IsDomainNull()) eventParameters.Set("Computer.Domain", computersRow.Domain);
            if (!computersRow.IsWorkgroupNull()) eventParameters.Set("Computer.Workgroup", computersRow.Workgroup);
            if (!computersRow.IsDnsNameNull()) eventParameters.Set("Computer.DNSName", computersRow.DnsName);
            if (!computersRow.IsDnsDomainNull()) eventParameters.Set("Computer.DNSDomain", computersRow.DnsDomain);
            if (!computersRow.IsCommentNull()) eventParameters.Set("Computer.Comment", computersRow.Comment);
        }

        /// <summary>
        /// Status and comment come from the status row and every other key from the printers row,
        /// so both rows must describe the same printer.
        /// </summary>
        public static void AddPrinterInformation(EventParameters eventParameters, NetworkDataSet.PrintersRow printersRow, NetworkDataSet.PrinterStatusRow printerStatusRow)
        {
            eventParameters.Set("Printer.Name", printersRow.PrinterName);
            eventParameters.Set("Printer.GUID", printersRow.PrinterGuid);
            eventParameters.Set("Printer.Port", printersRow.PortName);
            eventParameters.Set("Printer.Model", printersRow.ModelName);
            eventParameters.Set("Printer.DriverVersion", printersRow.DriverVersion);
            eventParameters.Set("Printer.Status", printerStatusRow.Status);
            eventParameters.Set("Printer.Location", printersRow.Location);
            eventParameters.Set("Printer.Comment", printerStatusRow.Comment);
        }

        /// <summary>
        /// Copies each row found for itemGuid into inventoryTable; ImportRow adds a copy and leaves
        /// the source rows unchanged, and an empty result adds nothing.
        /// </summary>
        public static void FillInventorySet(string itemGuid, NetworkDataSet.ItemInventoryDataTable inventoryTable)
        {
            InventoryManager manager = InventoryManager.Instance;

            NetworkDataSet.ItemInventoryRow[] inventoryRows = manager.FindItemInventoryRows(itemGuid);

            foreach (NetworkDataSet.ItemInventoryRow inventoryRow in inventoryRows)
            {
                inventoryTable.ImportRow(inventoryRow);
            }
        }

        /// <summary>
        /// Starts from the computer and inventory keys and then adds the receipt keys. For example,
        /// receiving 5 at location "A" with quantity 20 sets QuantityReceived "5" and Quantity
        /// "20".
        /// </summary>
        public static EventParameters GetEventParametersForItemReceived(NetworkDataSet.ItemDefinitionRow itemDefinitionRow, int totalQuantity, string location, int quantityReceived, int quantity)
        {
            EventParameters eventParameters = EventUtility.GetInventoryDefinitionEventParameters(
                itemDefinitionRow, totalQuantity);

            eventParameters.Set("Inventory.Location", location);
            eventParameters.Set("Inventory.QuantityReceived", quantityReceived.ToString());
            eventParameters.Set("Inventory.Quantity", quantity.ToString());

            return eventParameters;
        }
        #endregion
    }
}

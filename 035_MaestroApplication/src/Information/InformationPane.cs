/*
 * Shows the details of one selected computer, printer, job, event or inventory item in a property
 * grid, with one tool strip button per kind. Each kind keeps its own remembered guid. A Selected*
 * setter or a button click calls the matching Show* method, which looks up rows through
 * DataManager or InventoryManager, builds an ObjectProperties tree and passes it to
 * DisplayProperties to rebuild the grid and the button states. A failed lookup makes that Show*
 * method forget the guid and lets ShowValidType move to another kind. UpdateView redraws the
 * displayed kind when a change set touches it, and the in-place Usage and Remove buttons edit
 * printer inventory and then redraw.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Diagnostics;
using System.IO;
using AxXtremePropertyGrid;
using Maestro.Application.Properties;
using Maestro.Library;
using DriverInteropLibrary;
using System.Xml.XPath;
using XtremePropertyGrid;
using System.Drawing;

namespace Maestro.Application.Information
{
    public partial class InformationPane : UserControl
    {
        // private class members
        private static readonly char[] trimSlashes = { '\\' };
        /// <summary>
        /// Singletons captured once per pane: the inventory manager serves item definitions and
        /// printer associations, and the data manager serves computer, printer, job and event rows.
        /// The Show* methods read current rows from these, while the Is*Updated checks look mainly
        /// at the NetworkDataSet passed to UpdateView.
        /// </summary>
        InventoryManager _inventoryManager = InventoryManager.Instance;
        DataManager _dataManager = DataManager.Instance;

        // public class enumerations
        public enum InformationType
        {
            /// <summary>
            /// None is the enum's default value, so a new pane starts with nothing displayed and no
            /// button checked. ShowValidType also returns to None when no remembered item can be
            /// shown. The other five values match the five tool strip buttons.
            /// </summary>
            None,
            Computer,
            Printer,
            Job,
            Event,
            Inventory
        }

        // private class members
        private InformationType _displayedInformationType;
        /// <summary>
        /// Each guid field remembers the last item of its kind that was shown successfully. It
        /// stays set while another kind is displayed, so that kind's button can switch back to it.
        /// Only the matching Show* method sets a field, and only after its rows were found.
        /// Failures and deletions set it back to null, which disables the button.
        /// </summary>
        private string _selectedPrinterGuid;
        private string _selectedComputerGuid;
        private string _selectedJobGuid;
        private string _selectedEventGuid;
        private string _selectedInventoryGuid;
        /// <summary>
        /// Used by ShowEvent to translate an event's Category into text. The constructor sets its
        /// message path before any event can be shown.
        /// </summary>
        private EventSystem.Configuration.EventConfiguration _eventConfiguration;
        /// <summary>
        /// Job count of the selected printer as of the last ShowPrinter call. IsPrinterUpdated
        /// compares the current count with it, so a job added or removed redraws the printer view
        /// even when no printer row changed. For example, 3 jobs shown and 4 now gives true.
        /// </summary>
        private int _lastJobCount;

        // constructors
        public InformationPane()
        {
            // InitializeView sets properties on the grid and buttons that InitializeComponent
            // creates, so the designer call has to come first.
            InitializeComponent();
            InitializeView();

            // event configuration
            _eventConfiguration = new EventSystem.Configuration.EventConfiguration();
            _eventConfiguration.MessagesPath = Identity.Component.MessagePath;
        }

        /// <summary>
        /// Applies the grid look, the tool strip renderer and the button images, then syncs the
        /// buttons. At construction every guid is null and the displayed type is None, so all
        /// buttons start disabled and unchecked. Calling it again later only reapplies the same
        /// settings and button state.
        /// </summary>
        public void InitializeView()
        {
            // initialize the property grid
            informationPropertyGrid.VisualTheme = XtremePropertyGrid.XTPPropertyGridVisualTheme.xtpGridThemeWhidbey;
            // DisplayGroupProperties makes plain value rows read-only, so this colour sets how
            // most values are drawn.
            informationPropertyGrid.ViewReadOnlyForeColor = Color.Black;
            informationPropertyGrid.HelpVisible = false;
            informationPropertyGrid.EnableMarkup = true; 
            // Keeps the in-place Usage and Remove buttons that DisplayGroupProperties adds shown
            // on their rows.
            informationPropertyGrid.ShowInplaceButtonsAlways = true;

            // set the style for the tool strip
            infoItemToolStrip.Renderer = new Controls.WhidbeyToolStripRenderer();

            // set the tool strip images
            computerInfoToolStripItem.Image = Drawing.ImageManager.GetMenuImage(Menus.MenuImageIndex.ComputerInfo);
            printerInfoToolStripItem.Image = Drawing.ImageManager.GetMenuImage(Menus.MenuImageIndex.PrinterInfo);
            jobInfoToolStripItem.Image = Drawing.ImageManager.GetMenuImage(Menus.MenuImageIndex.JobInfo);
            eventInfoToolStripItem.Image = Drawing.ImageManager.GetMenuImage(Menus.MenuImageIndex.EventInfo);
            inventoryInfoToolStripItem.Image = Drawing.ImageManager.GetMenuImage(Menus.MenuImageIndex.InventoryInfo);

            // update the item selection state
            UpdateToolStripHighlight();
        }

        // public properties
        public string SelectedComputer
        {
            // Reading returns the remembered guid, but writing goes through ShowComputer. That
            // method stores the guid only if the computer row exists, and it also switches the
            // grid to that computer. Setting null, an empty string or an unknown guid clears the
            // field and falls back through ShowValidType, so reading right after a set can return
            // null.
            get { return _selectedComputerGuid; }
            set { ShowComputer(value); }
        }

        /// <summary>
        /// Same contract as SelectedComputer. ShowPrinter needs the printer row, its status, its
        /// capabilities and its job list before it accepts the guid.
        /// </summary>
        public string SelectedPrinter
        {
            get { return _selectedPrinterGuid; }
            set { ShowPrinter(value); }
        }

        /// <summary>
        /// Same contract. ShowJob also accepts a guid that is found only among recent jobs.
        /// </summary>
        public string SelectedJob
        {
            get { return _selectedJobGuid; }
            set { ShowJob(value); }
        }

        /// <summary>
        /// Same contract. The event must be found through the data manager's FindEvent.
        /// </summary>
        public string SelectedEvent
        {
            get { return _selectedEventGuid; }
            set { ShowEvent(value); }
        }

        /// <summary>
        /// Same contract. Only the item definition has to exist; the inventory rows and attributes
        /// are optional.
        /// </summary>
        public string SelectedInventory
        {
            get { return _selectedInventoryGuid; }
            set { ShowInventory(value); }
        }

        // public methods
        public void UpdateView(NetworkDataSet updateData)
        {
            // Kinds are handled in the order computer, printer, job, inventory, and the event view
            // is not revisited here. Any exception is caught below and only traced, so a failure
            // in one kind leaves the later kinds unchecked for this change set.
            try
            {
                // update computer
                if (_selectedComputerGuid != null)
                {
                    // A deleted computer is dropped; when it is displayed, ShowComputer(null) also
                    // picks another view.
                    if (updateData.DeletedComputers.FindByComputerGuid(_selectedComputerGuid) != null)
                    {
                        if (_displayedInformationType == InformationType.Computer)
                        {
                            ShowComputer(null);
                        }
                        else
                        {
                            // The deleted computer is not on screen, so only its guid and its
                            // button state change. The grid keeps showing the other kind.
                            _selectedComputerGuid = null;
                            UpdateToolStripHighlight();
                        }
                    }
                    else
                    {
                        // A selected but hidden computer is not redrawn; its data is read fresh
                        // when its button is clicked. The displayed computer is redrawn only when
                        // its row or its status row appears in the change set.
                        if (_displayedInformationType == InformationType.Computer && IsComputerUpdated(updateData))
                        {
                            ShowComputer(_selectedComputerGuid);
                        }
                    }
                }

                // update printer
                if (_selectedPrinterGuid != null)
                {
                    // Printers follow the same rules as computers, using the change set's deleted
                    // printer table.
                    if (updateData.DeletedPrinters.FindByPrinterGuid(_selectedPrinterGuid) != null)
                    {
                        if (_displayedInformationType == InformationType.Printer)
                        {
                            ShowPrinter(null);
                        }
                        else
                        {
                            _selectedPrinterGuid = null;
                            UpdateToolStripHighlight();
                        }
                    }
                    else
                    {
                        // IsPrinterUpdated counts more than printer rows as updates: a changed job
                        // count or a changed association also triggers a redraw.
                        if (_displayedInformationType == InformationType.Printer && IsPrinterUpdated(updateData))
                        {
                            ShowPrinter(_selectedPrinterGuid);
                        }
                    }
                }

                // update job
                if (_selectedJobGuid != null)
                {
                    // Jobs have no deleted table here. Instead the job is looked up among active
                    // jobs and then among recent jobs in the data manager, so a finished job that
                    // moved to the recent table still counts as present.
                    NetworkDataSet.JobsRow job = _dataManager.FindJob(_selectedJobGuid);
                    //if the job was not in the active job table its possible it went recent. If it is there then we clean up and close it down.
                    if (job == null)
                    {
                        job = _dataManager.FindRecentJob(_selectedJobGuid);
                    }
                    if (job != null)
                    {
                        if (_displayedInformationType == InformationType.Job && IsJobUpdated(updateData))
                        {
                            ShowJob(_selectedJobGuid);
                        }
                    }
                    else if (_displayedInformationType == InformationType.Job)
                    {
                        ShowJob(null);
                    }
                    else
                    {
                        _selectedJobGuid = null;
                        UpdateToolStripHighlight();
                    }
                }
                // No deletion check is made for inventory items. If a redraw finds the definition
                // gone, ShowInventory clears the guid itself.
                if (_selectedInventoryGuid != null)
                {
                    if (_displayedInformationType == InformationType.Inventory && IsInventoryUpdated(updateData))
                    {
                        ShowInventory(_selectedInventoryGuid);
                    }
                }
            }
            catch (Exception x)
            {
                // The error is traced only when the trace switch enables the error level;
                // otherwise the exception is dropped without output.
                if (TraceControl.TraceLevelSwitch.TraceError)
                {
                    Trace.TraceError("InformationPane.UpdateView   Exception message {0}\n", x.Message);
                }
            }
        }

        /// <summary>
        /// Redraws the displayed kind from the managers' current data, without any change set; the
        /// event view is not included. It is called after an inventory edit from an in-place button
        /// so the printer's item rows reflect the change.
        /// </summary>
        private void RefreshView()
        {
            if ((_selectedComputerGuid != null) &&
                (_displayedInformationType == InformationType.Computer))
            {
                ShowComputer(_selectedComputerGuid);
            }

            if ((_selectedPrinterGuid != null) &&
                (_displayedInformationType == InformationType.Printer))
            {
                ShowPrinter(_selectedPrinterGuid);
            }

            if ((_selectedJobGuid != null) &&
                (_displayedInformationType == InformationType.Job))
            {
                ShowJob(_selectedJobGuid);
            }

            if ((_selectedInventoryGuid != null) &&
                (_displayedInformationType == InformationType.Inventory))
            {
                ShowInventory(_selectedInventoryGuid);
            }
        }

        // class methods
        public bool IsComputerUpdated(NetworkDataSet updateData)
        {
            // True when the change set holds the selected computer's row or its status row. The
            // guid comes from the field, so UpdateView calls this only while a computer is
            // selected and displayed.
            if (updateData.FindComputer(_selectedComputerGuid) != null)
            {
                return true;
            }

            if (updateData.FindComputerStatus(_selectedComputerGuid) != null)
            {
                return true;
            }

            return false;
        }

        public bool IsPrinterUpdated(NetworkDataSet updateData)
        {
            // Checks, in order, the printer row, its status, its capabilities, the job count and
            // the printer's item associations. The first hit returns true.
            if (updateData.FindPrinter(_selectedPrinterGuid) != null)
            {
                return true;
            }

            if (updateData.FindPrinterStatus(_selectedPrinterGuid) != null)
            {
                return true;
            }

            if (updateData.FindPrinterCapabilities(_selectedPrinterGuid) != null)
            {
                return true;
            }

            // Unlike the checks above, the job list comes from the data manager's current data
            // rather than from the change set. It is compared with the count recorded by the last
            // ShowPrinter call.
            NetworkDataSet.JobsRow[] jobs = _dataManager.GetPrinterJobs(_selectedPrinterGuid);

            if (jobs.Length != _lastJobCount)
            {
                return true;
            }

            // added or removed item association
            NetworkDataSet.ItemAssociationRow[] associationRows = updateData.ItemAssociation.FindByOwnerGuid(_selectedPrinterGuid);

            // Associations are matched by owner guid, so any association row for this printer in
            // the change set counts as a change. A null or empty result means no change.
            if (associationRows != null)
            {
                if (associationRows.Length > 0)
                {
                    return true;
                }
            }

            return false;
        }

        public bool IsJobUpdated(NetworkDataSet updateData)
        {
            // True when the change set holds the job's row or its status row.
            if (updateData.FindJob(_selectedJobGuid) != null)
            {
                return true;
            }

            if (updateData.FindJobStatus(_selectedJobGuid) != null)
            {
                return true;
            }

            // The job view also shows the printer's status and location, so changes to the job's
            // printer count as well. FindJob searches only active jobs, so a job known only among
            // recent jobs skips these printer checks.
            NetworkDataSet.JobsRow job = _dataManager.FindJob(_selectedJobGuid);

            if (job != null)
            {
                if (updateData.FindPrinter(job.PrinterGuid) != null)
                {
                    return true;
                }

                if (updateData.FindPrinterStatus(job.PrinterGuid) != null)
                {
                    return true;
                }

                if (updateData.FindPrinterCapabilities(job.PrinterGuid) != null)
                {
                    return true;
                }
            }

            return false;
        }

        public bool IsInventoryUpdated(NetworkDataSet updateData)
        {
            // True when the change set holds the item's definition row.
            if (updateData.ItemDefinition.FindByItemGuid(_selectedInventoryGuid) != null)
            {
                return true;
            }

            // Otherwise every inventory row in the change set is scanned for the item guid, since
            // the inventory view lists stock per location.
            foreach (NetworkDataSet.ItemInventoryRow row in updateData.ItemInventory.Rows)
            {
                if (row.ItemGuid == _selectedInventoryGuid)
                {
                    return true;
                }
            }

            return false;
        }

        // private class methods
        private string GetLocalizedNodeStatus(string nodeStatus)
        {
            // Only the exact text Up maps to the localized Up. Any other value, including an empty
            // string, is shown as Down.
            switch (nodeStatus)
            {
                case "Up":
                    return Resources._Up;
                default:
                    return Resources._Down;
            }
        }

        /// <summary>
        /// Parses the computer's ClusterInfo XML and adds three groups: the cluster name, one row
        /// per node with its status, and the active node with the computer's comment and operating
        /// system. The XML is read by position. The first Cluster element supplies the Name and
        /// ActiveNode attributes, and each following Node element supplies a name and a status
        /// attribute.
        /// </summary>
        private void ShowClusterInformation(NetworkDataSet.ComputersRow computersRow, ObjectProperties computerProperties)
        {
            using (StringReader xmlStringReader = new StringReader(computersRow.ClusterInfo))
            {
                XPathDocument document = new XPathDocument(xmlStringReader);
                XPathNavigator navigator = document.CreateNavigator();

                // Missing attributes leave these values empty, so the groups are still added with
                // blank values.
                string clusterName = "";
                string activeNodeName = "";

                // MoveToFollowing searches forward in document order, so starting at the root
                // finds the first Cluster element anywhere in the XML.
                navigator.MoveToRoot();

                // move navigator to the Cluster node
                if (navigator.MoveToFollowing("Cluster", ""))
                {
                    // get the name
                    if (navigator.MoveToAttribute("Name", ""))
                    {
                        clusterName = navigator.InnerXml;
                    }

                    // get the active node
                    navigator.MoveToParent();
                    // MoveToParent stepped from the Name attribute back to the Cluster element, so
                    // ActiveNode is read from the same element.
                    if (navigator.MoveToAttribute("ActiveNode", ""))
                    {
                        activeNodeName = navigator.InnerXml;
                    }
                }

                // the cluster name
                ObjectProperties clusterNameProperty = computerProperties.AddPropertyGroup(Resources._Cluster);
                clusterNameProperty.AddProperty(Resources._Name, clusterName);

                // the cluster nodes
                ObjectProperties clusterNodesProperty = computerProperties.AddPropertyGroup(Resources._ClusterNodes);
                // Each Node element found after the current position adds one row, named by its
                // Name attribute with the localized status as its value. Nodes keep their XML
                // order.
                while (navigator.MoveToFollowing("Node", ""))
                {
                    string nodeName = "";
                    string nodeStatus = "";

                    // get the name of the node
                    if (navigator.MoveToAttribute("Name", ""))
                    {
                        nodeName = navigator.InnerXml;
                    }

                    // move to the next attribute to get the Node status
                    if (navigator.MoveToNextAttribute())
                    {
                        // The status is whatever attribute comes right after Name, matched by
                        // position rather than by name. It is then passed through
                        // GetLocalizedNodeStatus.
                        nodeStatus = GetLocalizedNodeStatus(navigator.InnerXml);
                    }

                    clusterNodesProperty.AddProperty(nodeName, nodeStatus);
                }

                // the active node
                ObjectProperties clusterActiveNodeProperty = computerProperties.AddPropertyGroup(Resources._ActiveNode);
                // In the cluster case this group stands in for the plain Computer group, so the
                // row's comment and operating system are shown here.
                clusterActiveNodeProperty.AddProperty(Resources._Name, activeNodeName);
                clusterActiveNodeProperty.AddProperty(Resources._Comment, computersRow.Comment);
                clusterActiveNodeProperty.AddProperty(Resources._OperatingSystem, computersRow.OsName);
            }
        }

        /// <summary>
        /// A null or empty guid and a guid with no computer row both raise ItemNotFoundException.
        /// The catch at the end turns that into clearing the guid and falling back through
        /// ShowValidType.
        /// </summary>
        private void ShowComputer(string computerGuid)
        {
            try
            {
                // see if the computer guid is valid
                if (string.IsNullOrEmpty(computerGuid))
                {
                    throw new ItemNotFoundException();
                }

                // get the computer information
                NetworkDataSet.ComputersRow computersRow = _dataManager.FindComputer(computerGuid);

                if (computersRow == null)
                {
                    throw new ItemNotFoundException();
                }

                // set this to be the selected computer
                _displayedInformationType = InformationType.Computer;
                // The displayed type and guid are set before the grid is built, so
                // UpdateToolStripHighlight, called from DisplayProperties, checks the computer
                // button.
                _selectedComputerGuid = computerGuid;

                // generate the computer info
                ObjectProperties objectProperties = new ObjectProperties();

                // get the information
                if (!computersRow.IsClusterInfoNull())
                {
                    // Cluster info, when present, replaces the plain Computer group with the
                    // cluster groups.
                    ShowClusterInformation(computersRow, objectProperties);
                }
                else
                {
                    // the computer info
                    ObjectProperties httpGroup = objectProperties.AddPropertyGroup(Resources._Computer);
                    httpGroup.AddProperty(Resources._Name, computersRow.ComputerName);
                    httpGroup.AddProperty(Resources._Comment, computersRow.Comment);
                    httpGroup.AddProperty(Resources._OperatingSystem, computersRow.OsName);
                }

                // the network setttings
                ObjectProperties networkGroup = objectProperties.AddPropertyGroup(Resources._NetworkSettings);
                // Nullable columns are checked with their Is...Null methods first, since reading a
                // DBNull column through a typed DataSet property throws. Missing values show as
                // empty strings.
                networkGroup.AddProperty(Resources.networkIPAddress, computersRow.IsIpAddressNull() ? "" : computersRow.IpAddress);

                // Domain wins over workgroup. A computer with neither gets no domain or workgroup
                // row.
                if (!computersRow.IsDomainNull())
                {
                    networkGroup.AddProperty(Resources.networkDomain, computersRow.Domain);
                }
                else if (!computersRow.IsWorkgroupNull())
                {
                    networkGroup.AddProperty(Resources.networkWorkgroup, computersRow.Workgroup);
                }
                networkGroup.AddProperty(Resources.networkDNSName, computersRow.IsDnsNameNull() ? "" : computersRow.DnsName);
                networkGroup.AddProperty(Resources.networkDNSDomain, computersRow.IsDnsDomainNull() ? "" : computersRow.DnsDomain);
                
                // the computer status
                ObjectProperties statusGroup = objectProperties.AddPropertyGroup(Resources._Status);
                statusGroup.AddProperty(Resources._Status, Formatting.GetDisplayedPeerStatus(computersRow.Status));
                if (!computersRow.IsServiceVersionNull())
                {
                    statusGroup.AddProperty(Resources._ServiceVersion, computersRow.ServiceVersion);
                }
                NetworkDataSet.ComputerStatusRow computerStatusRow = _dataManager.FindComputerStatus(computerGuid);

                // The value is empty when there is no status row or no response time. Otherwise
                // the UTC time is converted to local time, and only the short time, without the
                // date, is shown.
                var hasLastResponse = ((computerStatusRow != null) && (!computerStatusRow.IsLastResponseTimeUTCNull()));
                statusGroup.AddProperty(Resources.lastResponded, (hasLastResponse ? computerStatusRow.LastResponseTimeUTC.ToLocalTime().ToShortTimeString() : ""));

                // the processor stuff
                ObjectProperties processorGroup = objectProperties.AddPropertyGroup(Resources._Processor);
                processorGroup.AddProperty(Resources._Name, computersRow.IsProcessorNameNull() ? "" : computersRow.ProcessorName);
                processorGroup.AddProperty(Resources.processorCores, computersRow.IsProcessorCountNull() ? "" : computersRow.ProcessorCount.ToString());

                // display the properties
                DisplayProperties(objectProperties);
            }
            catch (ItemNotFoundException)
            {
                _selectedComputerGuid = null;
                ShowValidType();
            }
        }

        /// <summary>
        /// Builds the printer view. It needs the printer row, its status row, its capabilities row
        /// and a non-null job list; if any is missing, the printer is dropped like an unknown guid.
        /// Item associations are optional and are only used for licensed accounting.
        /// </summary>
        private void ShowPrinter(string printerGuid)
        {
            try
            {
                // see if the printer guid is valid
                if (string.IsNullOrEmpty(printerGuid))
                {
                    throw new ItemNotFoundException();
                }

                // get the printer information
                NetworkDataSet.PrintersRow printersRow = _dataManager.FindPrinter(printerGuid);

                if (printersRow == null)
                {
                    throw new ItemNotFoundException();
                }

                NetworkDataSet.PrinterStatusRow printerStatusRow = _dataManager.FindPrinterStatus(printerGuid);

                if (printerStatusRow == null)
                {
                    throw new ItemNotFoundException();
                }

                NetworkDataSet.PrinterCapabilitiesRow printerCapabilitiesRow = _dataManager.FindPrinterCapabilities(printerGuid);

                if (printerCapabilitiesRow == null)
                {
                    throw new ItemNotFoundException();
                }

                NetworkDataSet.JobsRow[] jobs = _dataManager.GetPrinterJobs(printerGuid);

                if (jobs == null)
                {
                    throw new ItemNotFoundException();
                }

                NetworkDataSet.ItemAssociationRow[] associationRows = _inventoryManager.FindItemAssociationRows(printerGuid);

                // set this to be the selected printer
                _displayedInformationType = InformationType.Printer;
                _selectedPrinterGuid = printerGuid;
                // Recorded as the baseline that IsPrinterUpdated compares against on later change
                // sets.
                _lastJobCount = jobs.Length;

                // generate the printer info
                ObjectProperties properties = new ObjectProperties();

                ObjectProperties printerGroup = properties.AddPropertyGroup(Resources._Printer);
                printerGroup.AddProperty(Resources._Name, printersRow.PrinterName);
                printerGroup.AddProperty(Resources._Computer, printersRow.ComputerName);
                printerGroup.AddProperty(Resources._Port, printersRow.PortName);
                printerGroup.AddProperty(Resources._ShareName, printersRow.ShareName);
                printerGroup.AddProperty(Resources._Location, printersRow.Location);
                printerGroup.AddProperty(Resources._Comment, printerStatusRow.Comment);

                ObjectProperties statusGroup = properties.AddPropertyGroup(Resources._Status);
                statusGroup.AddProperty(Resources._Status, printerStatusRow.Status);
                // The Jobs row shows the same count that was just saved in _lastJobCount.
                statusGroup.AddProperty(Resources._Jobs, _lastJobCount.ToString());
                statusGroup.AddProperty(Resources._Schedule, Formatting.Schedule(printersRow.ScheduleStartTime,
                    printersRow.ScheduleUntilTime));

                ObjectProperties driver = properties.AddPropertyGroup(Resources._Driver);
                driver.AddProperty(Resources._Model, printersRow.ModelName);
                driver.AddProperty(Resources._Version, printersRow.DriverVersion);
                driver.AddProperty(Resources._Date, printersRow.DriverDate);

                // Attributes is a bit field. The Fax bit is tested with a mask, so other set bits
                // do not affect the result.
                PrinterAttributes attributes = (PrinterAttributes)printersRow.Attributes;

                ObjectProperties capabilities = properties.AddPropertyGroup(Resources._Capabilities);
                // Each capability row appears only when its column is non-null, so the
                // Capabilities group can end up empty.
                if (!printerCapabilitiesRow.IsMaximumResolutionNull())
                {
                    capabilities.AddProperty(Resources._Resolution, printerCapabilitiesRow.MaximumResolution.ToString());
                }
                if (!printerCapabilitiesRow.IsSupportsColorNull())
                {
                    capabilities.AddProperty(Resources._Color, Formatting.YesNo(printerCapabilitiesRow.SupportsColor));
                }
                if (!printerCapabilitiesRow.IsCanCollateNull())
                {
                    capabilities.AddProperty(Resources._Collate, Formatting.YesNo(printerCapabilitiesRow.CanCollate));
                }
                if (!printerCapabilitiesRow.IsCanStapleNull())
                {
                    capabilities.AddProperty(Resources._Staple, Formatting.YesNo(printerCapabilitiesRow.CanStaple));
                }
                if (!printerCapabilitiesRow.IsCanDuplexNull())
                {
                    capabilities.AddProperty(Resources._Duplex, Formatting.YesNo(printerCapabilitiesRow.CanDuplex));
                }
                if ((attributes & PrinterAttributes.Fax) == PrinterAttributes.Fax)
                {
                    capabilities.AddProperty(Resources._Fax, Resources._Yes);
                }
                // Print speed needs both the number and its units. They are joined with a space,
                // so 30 and "ppm" give "30 ppm".
                if (!printerCapabilitiesRow.IsMaximumPrintSpeedNull() && !printerCapabilitiesRow.IsMaximumPrintSpeedUnitsNull())
                {
                    capabilities.AddProperty(Resources._PrintSpeed,
                        printerCapabilitiesRow.MaximumPrintSpeed.ToString() + " " + printerCapabilitiesRow.MaximumPrintSpeedUnits);
                }

                // Item rows are added only when printer level accounting is licensed and the
                // association lookup returned an array.
                if (Licensing.IsFeatureLicensed(Licensing.MaestroFeature.PrinterLevelAccounting) && associationRows != null)
                {
                    // Groups items by their definition Type text, creating each group on the first
                    // item of that type, so groups appear in the order their types are first met.
                    // For types A, B, A the result is two groups, with A holding two items.
                    Dictionary<string, ObjectProperties> itemGroupMap = new Dictionary<string, ObjectProperties>();
                    ObjectProperties itemGroupObjectProperties = null;

                    foreach (NetworkDataSet.ItemAssociationRow associationRow in associationRows)
                    {
                        NetworkDataSet.ItemDefinitionRow itemDefinitionRow = _inventoryManager.FindItemDefinitionRow(associationRow.ItemGuid);
                        // if a group does not exist to contain this item, make one
                        if (!itemGroupMap.TryGetValue(itemDefinitionRow.Type, out itemGroupObjectProperties))
                        {
                            itemGroupObjectProperties = properties.AddPropertyGroup(itemDefinitionRow.Type);
                            itemGroupMap[itemDefinitionRow.Type] = itemGroupObjectProperties;
                        }

                        // setup the item properties
                        string usageLevelPercentageString = "";
                        // The gauge text becomes the item row's value. For PercentageRemaining it
                        // is used as is; otherwise the two-argument GetFormattedValueText attaches
                        // the tracking unit. Untracked items get an empty value.
                        if (associationRow.TrackingEnabled)
                        {
                            if (itemDefinitionRow.DisplayAs == "PercentageRemaining")
                            {
                                usageLevelPercentageString = _inventoryManager.GenerateUsageTrackingGaugeTextBar(associationRow.AssociationGuid);
                            }
                            else
                            {
                                usageLevelPercentageString = GetFormattedValueText(_inventoryManager.GenerateUsageTrackingGaugeTextBar(associationRow.AssociationGuid), associationRow.Tracking);
                            }
                        }

                        ObjectProperties itemObjectProperties = itemGroupObjectProperties.AddPropertyGroup(itemDefinitionRow.Description, usageLevelPercentageString);
                        // Marking the group as a string type makes DisplayGroupProperties create a
                        // text item for it rather than a button item. The item starts collapsed.
                        itemObjectProperties.Type = ObjectProperty.PropertyType.PropertyItemString;
                        itemObjectProperties.Expanded = false;

                        if (associationRow.TrackingEnabled)
                        {
                            string tracking = associationRow.Tracking;
                            string displayAs = itemDefinitionRow.DisplayAs;
                            // One format string, chosen from the tracking unit and the display
                            // mode, is reused for the maximum, the usage value and both alert
                            // levels, so they all show the same precision.
                            string formatString = GetFormattingString(tracking, displayAs);

                            double max = InventoryUtility.ConvertToTrackingUnits(tracking, associationRow.UsageLevelMaximum);
                            // The maximum is converted to tracking units and always formatted with
                            // the two-argument overload, so it carries a unit even for percentage
                            // items.
                            string estimatedMaximum = GetFormattedValueText(max.ToString(formatString), tracking);
                            itemObjectProperties.AddProperty(Resources.estimatedMaximum, estimatedMaximum);

                            double used = _inventoryManager.GetAssociatedItemUsed(associationRow, displayAs);
                            // The used value is also formatted with the display mode, so
                            // PercentageRemaining items get the percent format instead of a unit.
                            string usageValue = GetFormattedValueText(used.ToString(formatString), tracking, displayAs);
                            string usageText = GetUsageText(associationRow.Tracking, displayAs);
                            itemObjectProperties.AddProperty(usageText, usageValue);

                            if (associationRow.UsageAlertLevelYellowEnabled && !associationRow.IsUsageLevelYellowNull())
                            {
                                // Alert levels are stored as amounts below the maximum. The
                                // remaining fraction is worked out here and handed to
                                // ComputeLevelValue. With maximum 1000 and yellow level 200,
                                // levelValue is 800 and levelPercent is 0.8.
                                double levelValue = associationRow.UsageLevelMaximum - associationRow.UsageLevelYellow;
                                double levelPercent = levelValue / associationRow.UsageLevelMaximum;
                                double convertedValue = Convert.ToDouble(ComputeLevelValue(associationRow, levelPercent));
                                string levelText = GetFormattedValueText(convertedValue.ToString(formatString), tracking, displayAs);
                                itemObjectProperties.AddProperty(Resources._LowLevel, levelText);
                            }
                            if (associationRow.UsageAlertLevelRedEnabled && !associationRow.IsUsageLevelRedNull())
                            {
                                // The critical level is derived the same way from the red level.
                                // With maximum 1000 and red level 50, alertPercent is 0.95.
                                double alertValue = associationRow.UsageLevelMaximum - associationRow.UsageLevelRed;
                                double alertPercent = alertValue / associationRow.UsageLevelMaximum;
                                double convertedValue = Convert.ToDouble(ComputeLevelValue(associationRow, alertPercent));
                                string alertText = GetFormattedValueText(convertedValue.ToString(formatString), tracking, displayAs);
                                itemObjectProperties.AddProperty(Resources._CriticalLevel, alertText);
                            }
                        }

                        // The Actions row carries the Usage and Remove buttons. HasRemoveButton is
                        // set for every item, while Usage is enabled only for tracked items. The
                        // association guid in Tag is what
                        // informationPropertyGrid_InplaceButtonDown reads to find the row.
                        ObjectProperty propertyButtons = itemObjectProperties.AddProperty(Resources._Actions, null);
                        propertyButtons.HasUsageButton = true;
                        propertyButtons.HasRemoveButton = true;
                        propertyButtons.UsageButtonEnabled = associationRow.TrackingEnabled;
                        propertyButtons.Tag = associationRow.AssociationGuid;
                    }
                }

                // display the properties
                DisplayProperties(properties);
            }
            catch (ItemNotFoundException)
            {
                _selectedPrinterGuid = null;
                ShowValidType();
            }
        }

        /// <summary>
        /// Turns a remaining fraction into the number shown for an alert level, according to the
        /// item's DisplayAs. Take maximum 1000 and fraction 0.8. The used modes give 1000 - 800 =
        /// 200 before unit conversion, capped at the maximum. The remaining modes give 800
        /// converted, floored at 0. Any other mode gives 80, capped at 100.
        /// </summary>
        private decimal ComputeLevelValue(NetworkDataSet.ItemAssociationRow row, double levelPercent)
        {
            NetworkDataSet.ItemDefinitionRow itemDefinitionRow = _inventoryManager.FindItemDefinitionRow(row.ItemGuid);
            string displayAsValue = itemDefinitionRow.DisplayAs;
            switch (displayAsValue)
            {
                case "LengthUsed":
                case "LifetimeUsed":
                    double usedValue = row.UsageLevelMaximum - (row.UsageLevelMaximum * levelPercent);
                    decimal usedConvertedValue = Convert.ToDecimal(InventoryUtility.ConvertToTrackingUnits(row.Tracking, usedValue));
                    return Math.Min(usedConvertedValue, Convert.ToDecimal(row.UsageLevelMaximum));
                case "LengthRemaining":
                case "LifetimeRemaining":
                    decimal remainingConvertedValue = Convert.ToDecimal(InventoryUtility.ConvertToTrackingUnits(row.Tracking, (row.UsageLevelMaximum * levelPercent)));
                    return Math.Max(remainingConvertedValue, 0);
                default:
                    // This branch covers PercentageRemaining and unknown modes. For example, 0.95
                    // becomes 95.
                    return Math.Min(Convert.ToDecimal(levelPercent * 100), 100);
            }
        }

        /// <summary>
        /// Picks the label for the usage row from the display mode and tracking unit: page, length
        /// or time wording, either remaining or used. PercentageRemaining ignores the tracking
        /// unit. An unknown combination, such as an unlisted unit, falls out of the switch and
        /// gives an empty label.
        /// </summary>
        private string GetUsageText(string tracking, string displayAs)
        {
            switch (displayAs)
            {
                case "LifetimeRemaining":
                case "LengthRemaining":
                    {
                        switch (tracking)
                        {
                            case "Pages":
                                return Resources.pagesRemaining;
                            case "Centimeters":
                            case "Feet":
                            case "Inches":
                            case "Meters":
                                return Resources.lengthRemaining;
                            case "Weeks":
                            case "Days":
                                return Resources.timeRemaining;
                        }
                        break;
                    }
                case "LifetimeUsed":
                case "LengthUsed":
                    {
                        switch (tracking)
                        {
                            case "Pages":
                                return Resources.pagesPrinted;
                            case "Centimeters":
                            case "Feet":
                            case "Inches":
                            case "Meters":
                                return Resources.lengthPrinted;
                            case "Weeks":
                            case "Days":
                                return Resources.timeUsed;
                        }
                        break;
                    }
                case "PercentageRemaining":
                    return Resources.percentRemaining;
            }

            return "";
        }

        // GetFormattingString returns the format string to use based on the tracking and display as values.
        private string GetFormattingString(string tracking, string displayAs)
        {
            // Percentages use one decimal, whatever the tracking unit.
            if (displayAs == "PercentageRemaining")
            {
                return "N1";
            }

            // Page, day and week counts are whole numbers, meters and feet get two decimals, and
            // inches and centimeters get one. The N formats use the current culture's group
            // separator, so 1234.5 meters shows as 1,234.50 under an English culture.
            switch (tracking)
            {
                case "Pages":
                case "Weeks":
                case "Days":
                    return "N0";
                case "Meters":
                case "Feet":
                    return "N2";
                case "Inches":
                case "Centimeters":
                    return "N1";
            }

            // unknown tracking type, default it.
            return "N0";
        }

        /// <summary>
        /// For PercentageRemaining the value is wrapped in the percent format resource. Every other
        /// display mode falls back to the unit-based overload below, which ignores displayAs.
        /// </summary>
        private string GetFormattedValueText(string estimatedMaximum, string tracking, string displayAs)
        {
            // if the tracking type is percent remaining, no special processing is necessary
            if (displayAs == "PercentageRemaining")
            {
                return string.Format(Resources.estimatedMaximumPercentFormat, estimatedMaximum);
            }

            // otherwise use the basic tracking type routine below
            return GetFormattedValueText(estimatedMaximum, tracking);
        }

        private string GetFormattedValueText(string value, string tracking)
        {
            // Pairs the already formatted number with the unit abbreviation through one shared
            // format resource. An unknown tracking value returns the number unchanged, without a
            // unit.
            switch (tracking)
            {
                case "Meters":
                    return string.Format(Resources.estimatedMaximumFormat, value, Resources.measurementAbbrevMeters);
                case "Centimeters":
                    return string.Format(Resources.estimatedMaximumFormat, value, Resources.measurementAbbrevCentimeters);
                case "Feet":
                    return string.Format(Resources.estimatedMaximumFormat, value, Resources.measurementAbbrevFeet);
                case "Inches":
                    return string.Format(Resources.estimatedMaximumFormat, value, Resources.measurementAbbrevInches);
                case "Weeks":
                    return string.Format(Resources.estimatedMaximumFormat, value, Resources.measurementAbbrevWeeks);
                case "Days":
                    return string.Format(Resources.estimatedMaximumFormat, value, Resources.measurementAbbrevDays);
                case "Pages":
                    return string.Format(Resources.estimatedMaximumFormat, value, Resources.measurementAbbrevPages);
                default:
                    return value;
            }
        }

        /// <summary>
        /// Looks for an active job first. When either its row or its status row is missing, both
        /// are taken from the recent tables instead, and the job is marked as recent so a finish
        /// time is shown. The job's printer and printer status must still exist; otherwise the job
        /// is dropped like an unknown guid.
        /// </summary>
        private void ShowJob(string jobGuid)
        {
            try
            {
                // see if the job guid is valid
                if (string.IsNullOrEmpty(jobGuid))
                {
                    throw new ItemNotFoundException();
                }

                // get the job information
                NetworkDataSet.JobsRow jobsRow = _dataManager.FindJob(jobGuid);

                NetworkDataSet.JobStatusRow jobStatusRow = _dataManager.FindJobStatus(jobGuid);

                bool isRecentJob = false;
                // can't find the active job, so look for it among the recent jobs
                if (jobsRow == null || jobStatusRow == null)
                {
                    jobsRow = _dataManager.FindRecentJob(jobGuid);
                    jobStatusRow = _dataManager.FindRecentJobStatus(jobGuid);
                    isRecentJob = true;
                }

                //most likely was deleted or purged
                if (jobsRow == null || jobStatusRow == null)
                {
                    throw new ItemNotFoundException();
                }

                // get the printer information
                NetworkDataSet.PrintersRow printersRow = _dataManager.FindPrinter(jobsRow.PrinterGuid);

                if (printersRow == null)
                {
                    throw new ItemNotFoundException();
                }

                NetworkDataSet.PrinterStatusRow printerStatusRow = _dataManager.FindPrinterStatus(jobsRow.PrinterGuid);

                if (printerStatusRow == null)
                {
                    throw new ItemNotFoundException();
                }

                // set this to be the selected job
                _displayedInformationType = InformationType.Job;
                // As in the other Show methods, the selection is committed only after every lookup
                // has succeeded.
                _selectedJobGuid = jobGuid;

                // generate the job info
                ObjectProperties properties = new ObjectProperties();

                ObjectProperties jobGroup = properties.AddPropertyGroup(Resources._Job);
                jobGroup.AddProperty(Resources._Name, jobsRow.DocumentName);
                jobGroup.AddProperty(Resources._ID, jobsRow.SpoolerID.ToString());
                jobGroup.AddProperty(Resources._Pages, Formatting.PagesPrinted(jobStatusRow.PagesTotal, jobStatusRow.PagesPrinted));
                jobGroup.AddProperty(Resources._Size, Formatting.FileSize(jobStatusRow.Size));
                jobGroup.AddProperty(Resources._DataType, jobsRow.DataType);
                jobGroup.AddProperty(Resources._PrintProcessor, jobsRow.PrintProcessor);

                ObjectProperties statusGroup = properties.AddPropertyGroup(Resources._Status);
                statusGroup.AddProperty(Resources._Status, jobStatusRow.Status);

                if (isRecentJob)
                {
                    // The recent status row's LastUpdatedTicks is read as DateTime ticks. The
                    // resulting value has an unspecified kind, which ToLocalTime treats as UTC.
                    DateTime finishTime = new DateTime(jobStatusRow.LastUpdatedTicks).ToLocalTime();
                    statusGroup.AddProperty(Resources._Finished, finishTime.ToString());
                }
                statusGroup.AddProperty(Resources._Submitted, jobsRow.SubmittedTime.ToString());
                statusGroup.AddProperty(Resources._Errors, jobStatusRow.Errors.ToString());
                statusGroup.AddProperty(Resources._Warnings, jobStatusRow.Warnings.ToString());
                statusGroup.AddProperty(Resources._Schedule, Formatting.Schedule(jobsRow.ScheduleStartTime,
                    jobsRow.ScheduleUntilTime));
                statusGroup.AddProperty(Resources._Priority, jobsRow.SchedulePriority.ToString());

                ObjectProperties userGroup = properties.AddPropertyGroup(Resources._User);
                userGroup.AddProperty(Resources._Owner, jobsRow.UserName);
                // Leading backslashes are stripped from the client name, so \\PC01 becomes PC01.
                userGroup.AddProperty(Resources._Client, jobsRow.MachineName.TrimStart(trimSlashes));

                userGroup.AddProperty(Resources._Notify, jobsRow.NotifyUser);

                ObjectProperties printerGroup = properties.AddPropertyGroup(Resources._Printer);
                printerGroup.AddProperty(Resources._Printer, jobsRow.PrinterName);
                printerGroup.AddProperty(Resources._Status, printerStatusRow.Status);
                printerGroup.AddProperty(Resources._Computer, jobsRow.ComputerName);
                printerGroup.AddProperty(Resources._Location, printersRow.Location);

                // display the properties
                DisplayProperties(properties);
            }
            catch (ItemNotFoundException)
            {
                _selectedJobGuid = null;
                ShowValidType();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Shows one event: its own fields first, then computer, printer and job groups when the
        /// event row or its context data provide them. Context data is optional and is parsed once
        /// into a key lookup that the later groups use.
        /// </summary>
        private void ShowEvent(string eventGuid)
        {
            try
            {
                // see if the event guid is valid
                if (string.IsNullOrEmpty(eventGuid))
                {
                    throw new ItemNotFoundException();
                }

                // get the event information
                NetworkDataSet.EventsRow eventsRow = _dataManager.FindEvent(eventGuid);

                if (eventsRow == null)
                {
                    throw new ItemNotFoundException();
                }

                // set this to be the selected event
                _displayedInformationType = InformationType.Event;
                _selectedEventGuid = eventGuid;

                // create a context data parser if there is context data
                ContextDataParser contextParser = null;
                if (!eventsRow.IsContextDataNull())
                {
                    contextParser = new ContextDataParser(eventsRow.ContextData);
                }

                // generate the event info
                ObjectProperties properties = new ObjectProperties();

                ObjectProperties eventGroup = properties.AddPropertyGroup(Resources._Event);
                eventGroup.AddProperty(Resources._Message, eventsRow.Message);
                // A MessageID of 0 is treated as having no id, and the ID row is left out.
                if (eventsRow.MessageID != 0)
                {
                    eventGroup.AddProperty(Resources._ID, eventsRow.MessageID.ToString());
                }
                eventGroup.AddProperty(Resources._Time, eventsRow.UtcTimestamp.ToString());
                eventGroup.AddProperty(Resources._Severity, Formatting.Severity(eventsRow.Severity));
                // The category passes through TranslateMessageResource of the configuration that
                // the constructor set up.
                eventGroup.AddProperty(Resources._Category, _eventConfiguration.TranslateMessageResource(eventsRow.Category));
                
                // The computer and printer groups appear only when their name column is both
                // non-null and non-empty.
                if (!eventsRow.IsComputerNameNull() && !String.IsNullOrEmpty(eventsRow.ComputerName))
                {
                    ObjectProperties computerGroup = properties.AddPropertyGroup(Resources._Computer);
                    computerGroup.AddProperty(Resources._Name, eventsRow.ComputerName);
                }
                
                if (!eventsRow.IsPrinterNameNull() && !String.IsNullOrEmpty(eventsRow.PrinterName))
                {
                    ObjectProperties printerGroup = properties.AddPropertyGroup(Resources._Printer);
                    printerGroup.AddProperty(Resources._Name, eventsRow.PrinterName);
                    // Port, location, comment and status are not in the event row. They come from
                    // the context data and are shown only when context data exists.
                    if (contextParser != null)
                    {
                        printerGroup.AddProperty(Resources._Port, contextParser["Printer.Port"]);
                        printerGroup.AddProperty(Resources._Location, contextParser["Printer.Location"]);
                        printerGroup.AddProperty(Resources._Comment, contextParser["Printer.Comment"]);
                        printerGroup.AddProperty(Resources._Status, contextParser["Printer.Status"]);
                    }
                }

                // render the job status message if the job info is provided in ContextData
                if (contextParser != null)
                {
                    // The job group depends only on a non-empty Job.Name in the context. The count
                    // fields are parsed with uint.Parse, so a value that is not an unsigned
                    // integer throws. Only ItemNotFoundException is caught here, so that exception
                    // leaves ShowEvent before the grid is redrawn.
                    string jobName = contextParser["Job.Name"];
                    if (!String.IsNullOrEmpty(jobName))
                    {
                        uint totalPages = uint.Parse(contextParser["Job.TotalPages"]);
                        uint pagesPrinted = uint.Parse(contextParser["Job.PagesPrinted"]);
                        uint size = uint.Parse(contextParser["Job.Size"]);
                        string machineName = contextParser["Job.MachineName"];

                        ObjectProperties jobGroup = properties.AddPropertyGroup(Resources._Job);
                        jobGroup.AddProperty(Resources._Name, jobName);
                        jobGroup.AddProperty(Resources._ID, contextParser["Job.ID"]);
                        jobGroup.AddProperty(Resources._Pages, Formatting.PagesPrinted(totalPages, pagesPrinted));
                        jobGroup.AddProperty(Resources._Size, Formatting.FileSize(size));
                        jobGroup.AddProperty(Resources._Status, contextParser["Job.Status"]);
                        jobGroup.AddProperty(Resources._Submitted, contextParser["Job.SubmittedTime"]);
                        jobGroup.AddProperty(Resources._Owner, contextParser["Job.User"]);
                        // The same backslash trimming as in the job view.
                        jobGroup.AddProperty(Resources._Client, machineName.TrimStart(trimSlashes));
                    }
                }

                // display the properties
                DisplayProperties(properties);
            }
            catch (ItemNotFoundException)
            {
                _selectedEventGuid = null;
                ShowValidType();
            }
        }

        /// <summary>
        /// Needs only the item definition. The per-location inventory rows and the attributes XML
        /// are optional extras.
        /// </summary>
        private void ShowInventory(string itemGuid)
        {
            try
            {
                // see if the item guid is valid
                if (string.IsNullOrEmpty(itemGuid))
                {
                    throw new ItemNotFoundException();
                }

                // get the item definition information
                NetworkDataSet.ItemDefinitionRow definitionRow = InventoryManager.Instance.FindItemDefinitionRow(itemGuid);

                if (definitionRow == null)
                {
                    throw new ItemNotFoundException();
                }

                // get the item inventory information
                NetworkDataSet.ItemInventoryRow[] inventoryRows = InventoryManager.Instance.FindItemInventoryRows(itemGuid);

                // set this to be the selected inventory item
                _displayedInformationType = InformationType.Inventory;
                _selectedInventoryGuid = itemGuid;

                // generate the inventory info
                ObjectProperties properties = new ObjectProperties();

                ObjectProperties itemGroup = properties.AddPropertyGroup(Resources._Item);
                itemGroup.AddProperty(Resources._Description, definitionRow.Description);
                itemGroup.AddProperty(Resources._PartNumber, definitionRow.PartNumber);
                itemGroup.AddProperty(Resources._Notes, definitionRow.Notes);
                itemGroup.AddProperty(Resources._Type, InventoryUtility.GetLocalizedItemType(definitionRow.Type));

                // Adds one row per inventory row, named by its location with the quantity as its
                // value. The group is left out when there are no rows.
                if (inventoryRows.Length > 0)
                {
                    ObjectProperties inventoryGroup = properties.AddPropertyGroup(Resources._Inventory);
                    foreach (NetworkDataSet.ItemInventoryRow inventoryRow in inventoryRows)
                    {
                        inventoryGroup.AddProperty(inventoryRow.Location, inventoryRow.Quantity.ToString());
                    }
                }

                if (!definitionRow.IsAttributesNull())
                {
                    XmlDocument doc = new XmlDocument();
                    // With no resolver set, loading the attributes XML does not fetch any external
                    // DTD or entity.
                    doc.XmlResolver = null;
                    doc.LoadXml(definitionRow.Attributes);

                    // GetElementsByTagName finds Attribute elements at any depth. GetAttribute
                    // returns an empty string for a missing Name or Value, so such rows show
                    // blank. Malformed XML makes LoadXml throw, and the ItemNotFoundException
                    // handler does not catch that.
                    XmlNodeList attributes = doc.GetElementsByTagName("Attribute");

                    if (attributes.Count > 0)
                    {
                        ObjectProperties attributesGroup = properties.AddPropertyGroup(Resources._Attributes);
                        foreach (XmlElement attribute in attributes)
                        {
                            string name = attribute.GetAttribute("Name");
                            string value = attribute.GetAttribute("Value");
                            attributesGroup.AddProperty(name, value);
                        }
                    }
                }

                // display the properties
                DisplayProperties(properties);
            }
            catch (ItemNotFoundException)
            {
                _selectedInventoryGuid = null;
                ShowValidType();
            }
        }

        /// <summary>
        /// Empties the grid inside a BeginUpdate/EndUpdate pair, handing the same context back,
        /// then refreshes the buttons. ShowValidType uses it when no kind can be shown.
        /// </summary>
        private void ClearProperties()
        {
            PropertyGridUpdateContext updateContext = informationPropertyGrid.BeginUpdate();

            informationPropertyGrid.Categories.Clear();

            informationPropertyGrid.EndUpdate(updateContext);

            UpdateToolStripHighlight();
        }

        /// <summary>
        /// Every redraw clears and rebuilds all categories. Row expansion therefore comes from the
        /// ObjectProperties Expanded flags each time, not from what the user last opened.
        /// </summary>
        private void DisplayProperties(ObjectProperties objectProperties)
        {
            PropertyGridUpdateContext updateContext = informationPropertyGrid.BeginUpdate();

            informationPropertyGrid.Categories.Clear();

            DisplayGroupProperties(null, objectProperties);

            informationPropertyGrid.EndUpdate(updateContext);

            // update the item selection state
            UpdateToolStripHighlight();
        }

        /// <summary>
        /// Walks the ObjectProperties tree recursively. At the top level, where rootItem is null,
        /// each group becomes a grid category and plain properties are skipped. Below that, groups
        /// become child items that can hold values, buttons and further children, and plain
        /// properties become read-only text rows. In-place button id 1 is Usage and id 2 is Remove,
        /// which are the ids the button handler checks.
        /// </summary>
        private void DisplayGroupProperties(PropertyGridItem rootItem, ObjectProperties groupProperties)
        {
            foreach (ObjectProperty property in groupProperties.Properties)
            {
                if (property is ObjectProperties)
                {
                    PropertyGridItem item;
                    if (rootItem == null)
                    {
                        item = informationPropertyGrid.AddCategory(property.Name);
                    }
                    else
                    {
                        PropertyItemType itemType;
                        // Groups typed as strings, such as the item rows from ShowPrinter, become
                        // text items. Any other group becomes a button item.
                        if (property.IsProportyTypeString())
                        {
                            itemType = PropertyItemType.xtpItemTypeText;
                        }
                        else
                        {
                            itemType = PropertyItemType.xtpItemTypeButton;
                        }

                        item = rootItem.AddChildItem(itemType, property.Name, property.Value);

                        if (property.HasUsageButton)
                        {
                            PropertyGridInplaceButton inplaceButton = item.AddInplaceButton(1);
                            inplaceButton.Caption = " " + Resources.buttonUsage + " ";
                            inplaceButton.Enabled = property.UsageButtonEnabled;
                        }
                        if (property.HasRemoveButton)
                        {
                            PropertyGridInplaceButton inplaceButton = item.AddInplaceButton(2);
                            inplaceButton.Caption = " " + Resources.buttonRemove + " ";
                            inplaceButton.Enabled = property.RemoveButtonEnabled;
                        }
                    }

                    DisplayGroupProperties(item, property as ObjectProperties);

                    item.Expanded = property.Expanded;
                    if (property.Tag != null)
                    {
                        item.Tag = property.Tag;
                    }
                }
                else
                {
                    if (rootItem != null)
                    {
                        PropertyGridItem item = rootItem.AddChildItem(PropertyItemType.xtpItemTypeText, property.Name, property.Value);
                        item.Expanded = property.Expanded;
                        item.ReadOnly = true;

                        if (property.HasUsageButton)
                        {
                            // A row that carries an in-place button is left editable instead of
                            // read-only.
                            item.ReadOnly = false;
                            PropertyGridInplaceButton inplaceButton = item.AddInplaceButton(1);
                            inplaceButton.Caption = " " + Resources.buttonUsage + " ";
                            inplaceButton.Enabled = property.UsageButtonEnabled;
                        }

                        if (property.HasRemoveButton)
                        {
                            item.ReadOnly = false;
                            PropertyGridInplaceButton inplaceButton = item.AddInplaceButton(2);
                            inplaceButton.Caption = " " + Resources.buttonRemove + " ";
                            inplaceButton.Enabled = property.RemoveButtonEnabled;
                        }

                        if (property.Tag != null)
                        {
                            // For the Actions rows built in ShowPrinter, this is the association
                            // guid that informationPropertyGrid_InplaceButtonDown reads from
                            // e.button.Item.Tag.
                            item.Tag = property.Tag;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The computer and event buttons are always visible, the printer and job buttons need the
        /// Spooler feature, and the inventory button needs printer level accounting. A button is
        /// enabled when its kind has a remembered guid and checked when its kind is displayed, so
        /// with None no button is checked.
        /// </summary>
        private void UpdateToolStripHighlight()
        {
            computerInfoToolStripItem.Visible = true;
            computerInfoToolStripItem.Enabled = _selectedComputerGuid != null;
            computerInfoToolStripItem.Checked = (_displayedInformationType == InformationType.Computer);

            printerInfoToolStripItem.Visible = Licensing.IsFeatureLicensed(Licensing.MaestroFeature.Spooler);
            printerInfoToolStripItem.Enabled = _selectedPrinterGuid != null;
            printerInfoToolStripItem.Checked = (_displayedInformationType == InformationType.Printer);

            jobInfoToolStripItem.Visible = Licensing.IsFeatureLicensed(Licensing.MaestroFeature.Spooler);
            jobInfoToolStripItem.Enabled = _selectedJobGuid != null;
            jobInfoToolStripItem.Checked = (_displayedInformationType == InformationType.Job);

            eventInfoToolStripItem.Visible = true;
            eventInfoToolStripItem.Enabled = _selectedEventGuid != null;
            eventInfoToolStripItem.Checked = (_displayedInformationType == InformationType.Event);

            inventoryInfoToolStripItem.Visible = Licensing.IsFeatureLicensed(Licensing.MaestroFeature.PrinterLevelAccounting);
            inventoryInfoToolStripItem.Checked = (_displayedInformationType == InformationType.Inventory);
            inventoryInfoToolStripItem.Enabled = _selectedInventoryGuid != null;
        }

        /// <summary>
        /// Picks another kind to show after a Show method failed. It starts from the type displayed
        /// before that call and steps through Computer, Printer, Job, Event, Inventory and back to
        /// Computer, showing the first next kind with a remembered guid, for at most four steps.
        /// For example, with Computer displayed, no printer and a job remembered, the first step
        /// moves to Printer and the second calls ShowJob. If that call fails too, it comes back
        /// here, but its guid is already cleared, so the nesting ends.
        /// </summary>
        private void ShowValidType()
        {
            bool found = false;
            int ix = 0;
            InformationType nextType = _displayedInformationType;
            while (!found && ix < 4)
            {
                switch (nextType)
                {
                    case InformationType.None:
                        // None uses up one step just to move to Printer, which then checks for a
                        // remembered job.
                        nextType = InformationType.Printer;
                        break;
                    case InformationType.Computer:
                        if (_selectedPrinterGuid != null)
                        {
                            ShowPrinter(_selectedPrinterGuid);
                            found = true;
                        }
                        else
                        {
                            nextType = InformationType.Printer;
                        }
                        break;
                    case InformationType.Printer:
                        if (_selectedJobGuid != null)
                        {
                            ShowJob(_selectedJobGuid);
                            found = true;
                        }
                        else
                        {
                            nextType = InformationType.Job;
                        }
                        break;
                    case InformationType.Job:
                        if (_selectedEventGuid != null)
                        {
                            ShowEvent(_selectedEventGuid);
                            found = true;
                        }
                        else
                        {
                            nextType = InformationType.Event;
                        }
                        break;
                    case InformationType.Event:
                        if (_selectedInventoryGuid != null)
                        {
                            ShowInventory(_selectedInventoryGuid);
                            found = true;
                        }
                        else
                        {
                            nextType = InformationType.Inventory;
                        }
                        break;
                    case InformationType.Inventory:
                        if (_selectedComputerGuid != null)
                        {
                            ShowComputer(_selectedComputerGuid);
                            found = true;
                        }
                        else
                        {
                            nextType = InformationType.Computer;
                        }
                        break;
                }

                ix++;
            }

            // Nothing can be shown, so the grid is emptied and the displayed type returns to None.
            if (!found)
            {
                ClearProperties();

                _displayedInformationType = InformationType.None;
            }
        }

        /// <summary>
        /// Each button re-shows the remembered item of its kind with fresh data. If the item has
        /// vanished in the meantime, the Show method falls back as usual.
        /// </summary>
        private void computerInfoToolStripItem_Click(object sender, EventArgs e)
        {
            ShowComputer(_selectedComputerGuid);
        }

        private void printerInfoToolStripItem_Click(object sender, EventArgs e)
        {
            ShowPrinter(_selectedPrinterGuid);
        }

        private void jobInfoToolStripItem_Click(object sender, EventArgs e)
        {
            ShowJob(_selectedJobGuid);
        }

        private void eventInfoToolStripItem_Click(object sender, EventArgs e)
        {
            ShowEvent(_selectedEventGuid);
        }

        private void inventoryInfoToolStripItem_Click(object sender, EventArgs e)
        {
            ShowInventory(_selectedInventoryGuid);
        }

        /// <summary>
        /// Used only as a signal inside the Show methods. Each one throws it for a missing guid or
        /// row and catches it itself, so it never leaves them.
        /// </summary>
        private class ItemNotFoundException : ApplicationException
        {
            public ItemNotFoundException() { }
        }

        /// <summary>
        /// Handles the Usage (id 1) and Remove (id 2) buttons on printer item rows; other ids are
        /// ignored. Without the inventory modify permission, the click does nothing. The item's Tag
        /// gives the association guid, and the owner printer guid is read before any removal so the
        /// meter can be redrawn at the end.
        /// </summary>
        private void informationPropertyGrid_InplaceButtonDown(object sender, _DPropertyGridEvents_InplaceButtonDownEvent e)
        {
            if ((e.button.Id == 1) || (e.button.Id == 2))
            {
                // Check if we have permission to modify inventory, and bail if we do not
                if (!MainForm.HasPermission(Seagull.Security.SecurityPermission.Action_Modify_Resource_Inventory))
                {
                    return;
                }

                bool inventoryModified = false;

                string associationGuid = e.button.Item.Tag as string;

                NetworkDataSet.ItemAssociationRow associationRow = _inventoryManager.FindItemAssociationRow(associationGuid);
                // printerGuid stays null only when no association row was found, and in that case
                // neither branch below modifies anything.
                string printerGuid = associationRow != null ? associationRow.OwnerGuid : null;

                if (e.button.Id == 1)
                {
                    // usage button
                    if (associationRow != null && associationRow.TrackingEnabled)
                    {
                        // Usage opens the item usage dialog only for tracked associations, and an
                        // OK result counts as a change.
                        Maestro.Application.Inventory.ItemUsageForm form = new Inventory.ItemUsageForm(associationGuid);
                        if (form.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                        {
                            inventoryModified = true;
                        }
                    }
                }
                else if (e.button.Id == 2)
                {
                    // remove button
                    if (associationRow != null)
                    {
                        Maestro.Application.Inventory.RemoveItemFromPrinterForm form = new Inventory.RemoveItemFromPrinterForm();
                        form.AssociationGuid = associationGuid;
                        // Only an OK in the removal dialog removes the association; cancelling
                        // leaves everything as it was.
                        if (form.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                        {
                            // actually remove the item
                            _inventoryManager.RemoveAssociation(associationGuid);

                            // Remove from track items
                            if (_selectedPrinterGuid != null)
                            {
                                // The printers pane is told using the selected printer guid, not
                                // the association's owner guid.
                                MainForm.Instance.PrintersPane.RemoveTrackItem(_selectedPrinterGuid, associationGuid);
                            }

                            // get the quantity for the related item
                            int quantityOnHand;
                            // The total quantity across all locations is read after the removal,
                            // and it goes into the removal event.
                            _inventoryManager.GetTotalQuantityInInventory(associationRow.ItemGuid, out quantityOnHand);

                            NetworkDataSet.PrintersRow printersRow = _dataManager.FindPrinter(associationRow.OwnerGuid);
                            NetworkDataSet.PrinterStatusRow printerStatusRow = _dataManager.FindPrinterStatus(associationRow.OwnerGuid);
                            // The ResourceRemoved event is routed only when the owner printer, its
                            // status and its computer rows all exist. Otherwise the removal still
                            // stands, but no event is sent.
                            if (printersRow != null && printerStatusRow != null)
                            {
                                NetworkDataSet.ComputersRow computersRow = _dataManager.FindComputer(printersRow.ComputerGuid);
                                if (computersRow != null)
                                {
                                    EventParameters eventData = new EventParameters();
                                    EventUtility.AddComputerInformation(eventData, computersRow);
                                    EventUtility.AddPrinterInformation(eventData, printersRow, printerStatusRow);
                                    EventUtility.AddInventoryInformation(eventData, associationRow.ItemDefinitionRow, quantityOnHand);
                                    EventUtility.RouteEvent((int)EventMessages.EventMessage.ResourceRemoved, eventData.GetXml());
                                }
                            }

                            if (form.ItemMovedBackToInventory)
                            {
                                // the quantity on hand represents the total quantity across all locations
                                // we need to add the moved item back to the correct location
                                if (quantityOnHand > 0)
                                {
                                    // Reports one unit received at the location picked in the
                                    // dialog, together with the dialog's new quantity for that
                                    // location. Nothing is reported when the total on hand is 0.
                                    EventParameters eventData = EventUtility.GetInventoryDefinitionEventParameters(associationRow.ItemDefinitionRow, quantityOnHand);
                                    eventData.Set("Inventory.Location", form.ItemLocation);
                                    eventData.Set("Inventory.QuantityReceived", "1");
                                    eventData.Set("Inventory.Quantity", form.ItemQuantityAtLocation.ToString());
                                    EventUtility.RouteEvent((int)EventMessages.EventMessage.InventoryReceived, eventData.GetXml());
                                }
                            }

                            inventoryModified = true;
                        }
                    }
                }

                // After any accepted dialog, the inventory changes are applied, the owner
                // printer's usage meter in the printers pane is redrawn, and this pane redraws its
                // displayed kind.
                if (inventoryModified)
                {
                    // sync up inventory related data
                    _inventoryManager.ApplyInventoryChanges();
                    MainForm.Instance.PrintersPane.RedrawPrinterItemUsageMeter(printerGuid);

                    // refresh the information pane
                    RefreshView();
                }
            }
        }
    }
}

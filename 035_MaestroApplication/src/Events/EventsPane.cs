/*
 * Shows a capped, newest-first list of event records in a report control, lets the user filter
 * them by severity and group them, and keeps per-severity counts. Events come in three ways:
 * AddEvent, UpdateView and AddScriptException. Each path puts a row in the shared DataManager
 * event table, then calls InsertRecord, which adds a report record tagged with the event guid.
 * InsertRecord also updates the counters and the last-message text, then calls EnforceMaximum to
 * trim everything past the registry-configured limit. Populate then re-syncs the control while
 * keeping the scroll position, and UpdateMessageCounts writes the counts onto the three filter
 * buttons. Inserts are serialized on _eventSyncObject, the limit is guarded by _eventLimitLock,
 * and the selected event guid is pushed to MainForm.Information.SelectedEvent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using EventSystem.Configuration;
using Maestro.Application.Controls;
using Maestro.Application.Drawing;
using Maestro.Application.Properties;
using Microsoft.Win32;
using XtremeReportControl;

namespace Maestro.Application.Events
{
    /// <summary>
    /// A user control holding the events report, its context menu and the severity filter
    /// toolstrip; most work happens in the insert, trim and populate helpers below.
    /// </summary>
    public class EventsPane : UserControl
    {
        /// <summary>
        /// Item positions inside each report record. InsertRecord adds items in exactly this order,
        /// and the same numbers are passed to Columns.Add and to the grouping calls, so all three
        /// must stay aligned.
        /// </summary>
        private static class ColumnIndex
        {
            public const int Message = 0;
            public const int Time = 1;
            public const int Category = 2;
            public const int Computer = 3;
            public const int Printer = 4;
        }

        /// <summary>
        /// Used only by eventsMenu_Opening to decide which group-by menu item gets a check mark;
        /// Other means grouping is active but is not a single Category, Computer or Printer column.
        /// </summary>
        private enum GroupBy
        {
            None,
            Category,
            Computer,
            Printer,
            Other
        }

        /// <summary>
        /// Section name under which LoadView and SaveView exchange the report's layout properties.
        /// </summary>
        public const string ViewSectionName = "EventsPane";

        private System.ComponentModel.IContainer components;
        private AxXtremeReportControl.AxReportControl eventsReport;
        private System.Windows.Forms.ContextMenuStrip eventsMenu;
        private System.Windows.Forms.ToolStripMenuItem eventsMenu_ClearEvents;
        private System.Windows.Forms.ToolStripSeparator eventsMenu_Separator1;
        private System.Windows.Forms.ToolStripMenuItem eventsMenu_Fields;
        private System.Windows.Forms.ToolStripSeparator eventsMenu_Separator2;
        private System.Windows.Forms.ToolStripMenuItem eventsMenu_GroupBy;
        private System.Windows.Forms.ToolStripMenuItem eventsMenu_GroupBy_None;
        private System.Windows.Forms.ToolStripMenuItem eventsMenu_GroupBy_Category;
        private System.Windows.Forms.ToolStripMenuItem eventsMenu_GroupBy_Printer;
        private System.Windows.Forms.ToolStripMenuItem eventsMenu_GroupBy_Computer;
        private System.Windows.Forms.ToolStripMenuItem eventsMenu_ExpandAllGroups;
        private System.Windows.Forms.ToolStripMenuItem eventsMenu_CollapseAllGroups;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem eventsMenu_GroupBy_UserDefined;
        private System.Windows.Forms.ToolStrip eventsToolStrip;
        private System.Windows.Forms.ToolStripButton filterErrors;
        private System.Windows.Forms.ToolStripButton filterWarnings;
        private System.Windows.Forms.ToolStripButton filterMessages;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem eventsMenu_View;

        private ReportColumn columnMessage;
        private ReportColumn columnTime;
        private ReportColumn columnCategory;
        private ReportColumn columnComputer;
        private ReportColumn columnPrinter;
        /// <summary>
        /// Wraps eventsReport and supplies selection, context-menu handling, grouping, icons and
        /// property exchange for it.
        /// </summary>
        private readonly ReportControlHelper<string> reportHelper;

        /// <summary>
        /// Shared store of event rows; report records point back to these rows only through the
        /// guid kept in each record's Tag.
        /// </summary>
        private DataManager _dataManager = DataManager.Instance;

        private object _eventLimitLock = new object();
        /// <summary>
        /// Default cap on the number of report records, kept when the registry has no value or
        /// cannot be read.
        /// </summary>
        private int _eventLimit = 1000;

        /// <summary>
        /// Serializes changes to the report's record list between the add paths and the clear
        /// handler.
        /// </summary>
        private object _eventSyncObject = new object();
        // Track event counts
        private int errorCount;
        /// <summary>
        /// Counters are incremented in InsertRecord, decremented and floored at zero in
        /// EnforceMaximum, and reset on clear. They count every record held, whether or not its
        /// filter hides it.
        /// </summary>
        private int warningCount;
        private int messageCount;
        /// <summary>
        /// Status text built from the most recently inserted record; it stays empty until the first
        /// insert and after a clear.
        /// </summary>
        private string lastMessage;
        /// <summary>
        /// Record that ShowEvents tries to select first when asked to show the last message.
        /// </summary>
        private ReportRecord lastMessageRecord;

        /// <summary>
        /// Translates stored category keys into display text for the Category column and the status
        /// message.
        /// </summary>
        private EventConfiguration _eventConfiguration;

        #region Component Designer generated code

        /// <summary>
        /// Disposes the components container, which owns the context menu, before the base control
        /// cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the menu, report control and toolstrip. Each filter button starts checked with
        /// CheckOnClick set, so a user click flips Checked before its Click handler reads it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EventsPane));
            this.eventsMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.eventsMenu_ClearEvents = new System.Windows.Forms.ToolStripMenuItem();
            this.eventsMenu_Separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.eventsMenu_View = new System.Windows.Forms.ToolStripMenuItem();
            this.eventsMenu_Fields = new System.Windows.Forms.ToolStripMenuItem();
            this.eventsMenu_Separator2 = new System.Windows.Forms.ToolStripSeparator();
            this.eventsMenu_GroupBy = new System.Windows.Forms.ToolStripMenuItem();
            this.eventsMenu_GroupBy_None = new System.Windows.Forms.ToolStripMenuItem();
            this.eventsMenu_GroupBy_Category = new System.Windows.Forms.ToolStripMenuItem();
            this.eventsMenu_GroupBy_Computer = new System.Windows.Forms.ToolStripMenuItem();
            this.eventsMenu_GroupBy_Printer = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.eventsMenu_GroupBy_UserDefined = new System.Windows.Forms.ToolStripMenuItem();
            this.eventsMenu_ExpandAllGroups = new System.Windows.Forms.ToolStripMenuItem();
            this.eventsMenu_CollapseAllGroups = new System.Windows.Forms.ToolStripMenuItem();
            this.eventsReport = new AxXtremeReportControl.AxReportControl();
            this.eventsToolStrip = new System.Windows.Forms.ToolStrip();
            this.filterErrors = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.filterWarnings = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.filterMessages = new System.Windows.Forms.ToolStripButton();
            this.eventsMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.eventsReport)).BeginInit();
            this.eventsToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // eventsMenu
            // 
            this.eventsMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.eventsMenu_ClearEvents,
            this.eventsMenu_Separator1,
            this.eventsMenu_View,
            this.eventsMenu_Fields,
            this.eventsMenu_Separator2,
            this.eventsMenu_GroupBy,
            this.eventsMenu_ExpandAllGroups,
            this.eventsMenu_CollapseAllGroups});
            this.eventsMenu.Name = "jobMenu";
            resources.ApplyResources(this.eventsMenu, "eventsMenu");
            this.eventsMenu.Opening += new System.ComponentModel.CancelEventHandler(this.eventsMenu_Opening);
            // 
            // eventsMenu_ClearEvents
            // 
            this.eventsMenu_ClearEvents.Name = "eventsMenu_ClearEvents";
            resources.ApplyResources(this.eventsMenu_ClearEvents, "eventsMenu_ClearEvents");
            this.eventsMenu_ClearEvents.Click += new System.EventHandler(this.eventsMenu_ClearEvents_Click);
            // 
            // eventsMenu_Separator1
            // 
            this.eventsMenu_Separator1.Name = "eventsMenu_Separator1";
            resources.ApplyResources(this.eventsMenu_Separator1, "eventsMenu_Separator1");
            // 
            // eventsMenu_View
            // 
            this.eventsMenu_View.Name = "eventsMenu_View";
            resources.ApplyResources(this.eventsMenu_View, "eventsMenu_View");
            // 
            // eventsMenu_Fields
            // 
            this.eventsMenu_Fields.Name = "eventsMenu_Fields";
            resources.ApplyResources(this.eventsMenu_Fields, "eventsMenu_Fields");
            // 
            // eventsMenu_Separator2
            // 
            this.eventsMenu_Separator2.Name = "eventsMenu_Separator2";
            resources.ApplyResources(this.eventsMenu_Separator2, "eventsMenu_Separator2");
            // 
            // eventsMenu_GroupBy
            // 
            this.eventsMenu_GroupBy.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.eventsMenu_GroupBy_None,
            this.eventsMenu_GroupBy_Category,
            this.eventsMenu_GroupBy_Computer,
            this.eventsMenu_GroupBy_Printer,
            this.toolStripMenuItem1,
            this.eventsMenu_GroupBy_UserDefined});
            this.eventsMenu_GroupBy.Name = "eventsMenu_GroupBy";
            resources.ApplyResources(this.eventsMenu_GroupBy, "eventsMenu_GroupBy");
            // 
            // eventsMenu_GroupBy_None
            // 
            this.eventsMenu_GroupBy_None.Name = "eventsMenu_GroupBy_None";
            resources.ApplyResources(this.eventsMenu_GroupBy_None, "eventsMenu_GroupBy_None");
            this.eventsMenu_GroupBy_None.Click += new System.EventHandler(this.eventsMenu_GroupBy_None_Click);
            // 
            // eventsMenu_GroupBy_Category
            // 
            this.eventsMenu_GroupBy_Category.Name = "eventsMenu_GroupBy_Category";
            resources.ApplyResources(this.eventsMenu_GroupBy_Category, "eventsMenu_GroupBy_Category");
            this.eventsMenu_GroupBy_Category.Click += new System.EventHandler(this.eventsMenu_GroupBy_Category_Click);
            // 
            // eventsMenu_GroupBy_Computer
            // 
            this.eventsMenu_GroupBy_Computer.Name = "eventsMenu_GroupBy_Computer";
            resources.ApplyResources(this.eventsMenu_GroupBy_Computer, "eventsMenu_GroupBy_Computer");
            this.eventsMenu_GroupBy_Computer.Click += new System.EventHandler(this.eventsMenu_GroupBy_Computer_Click);
            // 
            // eventsMenu_GroupBy_Printer
            // 
            this.eventsMenu_GroupBy_Printer.Name = "eventsMenu_GroupBy_Printer";
            resources.ApplyResources(this.eventsMenu_GroupBy_Printer, "eventsMenu_GroupBy_Printer");
            this.eventsMenu_GroupBy_Printer.Click += new System.EventHandler(this.eventsMenu_GroupBy_Printer_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // eventsMenu_GroupBy_UserDefined
            // 
            this.eventsMenu_GroupBy_UserDefined.Name = "eventsMenu_GroupBy_UserDefined";
            resources.ApplyResources(this.eventsMenu_GroupBy_UserDefined, "eventsMenu_GroupBy_UserDefined");
            this.eventsMenu_GroupBy_UserDefined.Click += new System.EventHandler(this.eventsMenu_GroupBy_UserDefined_Click);
            // 
            // eventsMenu_ExpandAllGroups
            // 
            this.eventsMenu_ExpandAllGroups.Name = "eventsMenu_ExpandAllGroups";
            resources.ApplyResources(this.eventsMenu_ExpandAllGroups, "eventsMenu_ExpandAllGroups");
            this.eventsMenu_ExpandAllGroups.Click += new System.EventHandler(this.eventsMenuExpandAllGroups_Click);
            // 
            // eventsMenu_CollapseAllGroups
            // 
            this.eventsMenu_CollapseAllGroups.Name = "eventsMenu_CollapseAllGroups";
            resources.ApplyResources(this.eventsMenu_CollapseAllGroups, "eventsMenu_CollapseAllGroups");
            this.eventsMenu_CollapseAllGroups.Click += new System.EventHandler(this.eventsMenuCollapseAllGroups_Click);
            // 
            // eventsReport
            // 
            resources.ApplyResources(this.eventsReport, "eventsReport");
            this.eventsReport.Name = "eventsReport";
            this.eventsReport.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("eventsReport.OcxState")));
            this.eventsReport.SelectionChanged += new System.EventHandler(this.eventsReport_SelectionChanged);
            // 
            // eventsToolStrip
            // 
            this.eventsToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.eventsToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.filterErrors,
            this.toolStripSeparator1,
            this.filterWarnings,
            this.toolStripSeparator2,
            this.filterMessages});
            resources.ApplyResources(this.eventsToolStrip, "eventsToolStrip");
            this.eventsToolStrip.Name = "eventsToolStrip";
            // 
            // filterErrors
            // 
            this.filterErrors.Checked = true;
            this.filterErrors.CheckOnClick = true;
            this.filterErrors.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.filterErrors, "filterErrors");
            this.filterErrors.Name = "filterErrors";
            this.filterErrors.Click += new System.EventHandler(this.filterErrors_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // filterWarnings
            // 
            this.filterWarnings.Checked = true;
            this.filterWarnings.CheckOnClick = true;
            this.filterWarnings.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.filterWarnings, "filterWarnings");
            this.filterWarnings.Name = "filterWarnings";
            this.filterWarnings.Click += new System.EventHandler(this.filterWarnings_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // filterMessages
            // 
            this.filterMessages.Checked = true;
            this.filterMessages.CheckOnClick = true;
            this.filterMessages.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.filterMessages, "filterMessages");
            this.filterMessages.Name = "filterMessages";
            this.filterMessages.Click += new System.EventHandler(this.filterMessages_Click);
            // 
            // EventsPane
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.eventsReport);
            this.Controls.Add(this.eventsToolStrip);
            this.Name = "EventsPane";
            this.eventsMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.eventsReport)).EndInit();
            this.eventsToolStrip.ResumeLayout(false);
            this.eventsToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public EventsPane()
        {
            // Must run first, because the helper and InitializeView both need eventsReport and the
            // menu items to exist.
            InitializeComponent();

            // Set My Report Control Helper
            reportHelper = new ReportControlHelper<string>(eventsReport);
            // Category translation reads its message resources from the component's message path.
            _eventConfiguration = new EventConfiguration();
            _eventConfiguration.MessagesPath = Identity.Component.MessagePath;

            // Initialize the report control
            InitializeView();
            // The limit is read after the view is set up; no records exist yet, so nothing is
            // trimmed here.
            getEventLimit();
        }

        /// <summary>
        /// Number of error records currently held, hidden ones included.
        /// </summary>
        public int ErrorCount
        {
            get
            {
                return errorCount;
            }
        }

        public int WarningCount
        {
            get
            {
                return warningCount;
            }
        }

        public int MessageCount
        {
            get
            {
                return messageCount;
            }
        }

        public string LastMessage
        {
            get
            {
                return lastMessage;
            }
        }

        /// <summary>
        /// Re-reads the limit and immediately trims the report to it, then redraws and refreshes
        /// the button texts. Example: the limit drops from 1000 to 200 while 500 records are held,
        /// so the 300 oldest are removed.
        /// </summary>
        public void UpdateEventLimit()
        {
            getEventLimit();
            EnforceMaximum();
            Populate(0);
            UpdateMessageCounts();
        }

        /// <summary>
        /// Reads the "Maximum Events" value under the user settings key and passes the current
        /// limit as the fallback. Any exception is traced and leaves the limit unchanged.
        /// </summary>
        private void getEventLimit()
        {
            try
            {
                using (RegistryKey settingKey = RegistryUtility.OpenKey("UserRoot:Settings"))
                {
                    // Get the global event limit
                    lock(_eventLimitLock)
                        _eventLimit = RegistryUtility.GetInt(settingKey, "Maximum Events", _eventLimit);
                }

            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError("EventsPane Constructor    Exception message: {0}\n", ex.Message);
            }
        }

        /// <summary>
        /// A helper method to populate the report control with update
        /// information.
        /// </summary>
        /// <param name="topIndexOffset">An offset index from the current
        /// check pointer.</param>
        private void Populate(int topIndexOffset)
        {
            // Get the current top index
            int index = eventsReport.TopRowIndex;

            // Re-Sync the report control with the data
            eventsReport.Populate();

            // If the grid is sorted on a different row then we
            // must account for records that were not at the top of the
            // grid but were injected by insert or receive.
            if (index > 0 && !columnTime.SortAscending)
            {
                // When rows are sorted with newest on top and the user has scrolled down, the new
                // rows push existing ones down. Example: top row 10 with 3 new records gives 13,
                // so the same rows stay in view; at top row 0 the view stays at the top and shows
                // the new rows.
                index += topIndexOffset;
            }
            // Restores the scroll position, because Populate may otherwise move it.
            eventsReport.TopRowIndex = index;
        }
        
        /// <summary>
        /// Updates the view after the table has changed
        /// </summary>
        public void UpdateView(NetworkDataSet updateSet)
        {
            // Holds the insert lock for the whole batch so another add path or a clear cannot
            // interleave records or counts.
            lock (_eventSyncObject)
            {
                try
                {
                    // Sanity check
                    if (updateSet != null && updateSet.Events.Rows.Count > 0)
                    {
                        // Add the new event records
                        foreach (NetworkDataSet.EventsRow e in updateSet.Events.Rows)
                        {
                            // InsertRecord looks each guid up in the data manager and silently
                            // skips guids it cannot find.
                            InsertRecord(e.EventGuid);
                        }

                        // Populate the view with new records
                        Populate(updateSet.Events.Rows.Count);
                        UpdateMessageCounts();
                    }
                }
                catch (Exception e)
                {
                    // Exceptions are swallowed; they are only traced when the trace switch allows
                    // error output.
                    if (TraceControl.TraceLevelSwitch.TraceError)
                    {
                        System.Diagnostics.Trace.TraceError(
                            "EventsPane.UpdateView   Exception message {0}\n", e.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Create a single event record
        /// </summary>
        /// <param name="severity"></param>
        /// <param name="category"></param>
        /// <param name="message"></param>
        /// <param name="computerName"></param>
        /// <param name="printerName"></param>
        public void AddEvent(string severity, string category,
            string message, string computerName, string printerName)
        {
            // Creates the row in the shared table, stamps it with the current UTC time and accepts
            // it, then inserts it at the top. The offset is 1 because exactly one record was
            // added.
            lock (_eventSyncObject)
            {
                NetworkDataSet.EventsRow eventRow = _dataManager.CreateEvent();

                eventRow.Severity = severity;
                eventRow.Message = message;
                eventRow.Category = category;
                eventRow.ComputerName = computerName;
                eventRow.PrinterName = printerName;
                eventRow.UtcTimestamp = DateTime.Now.ToUniversalTime();
                eventRow.AcceptChanges();

                InsertRecord(eventRow.EventGuid);
                Populate(1);
                UpdateMessageCounts();
            }
        }

        /// <summary>
        /// Create event records from the list of script exceptions
        /// </summary>
        /// <param name="exceptions"></param>
        public void AddScriptException(List<string> exceptions)
        {
            // Each non-empty string is parsed as XML, and each Exception element in it may become
            // one event. Child elements other than Command are copied into a new Event element,
            // which is stored as the row's ContextData. Computer and Printer names come from their
            // Name attribute; Category, Type and Message come from inner text; the Message
            // element's ID attribute is parsed as an integer.
            if (exceptions != null && exceptions.Count > 0)
            {
                int count = 0;
                foreach (string str in exceptions)
                {
                    if (str.Length == 0)
                        continue;

                    // Load the xml string
                    XmlDocument doc = new XmlDocument();
                    // No external resources are fetched while the string is loaded.
                    doc.XmlResolver = null;
                    // Malformed XML throws out of LoadXml, and nothing in this method catches it.
                    doc.LoadXml(str);

                    // Walk through all exceptions looking for events
                    XmlNodeList nodeList = doc.GetElementsByTagName("Exception");
                    if (nodeList.Count > 0)
                    {
                        foreach (XmlNode exceptionNode in nodeList)
                        {
                            XmlElement eventElement = doc.CreateElement("Event");
                            string computerName = "";
                            string printerName = "";
                            string category = "";
                            // An exception with no Type child is recorded as an Error.
                            string severity = "Error";
                            string message = "";
                            // Stays -1 when there is no Message child, which skips the message-ID
                            // tracking check below.
                            int id = -1;
                            for (int i = 0; i < exceptionNode.ChildNodes.Count; i++)
                            {
                                XmlNode childNode = exceptionNode.ChildNodes[i];
                                string childNodeName = childNode.Name;
                                // A clone is appended instead of the original node, because
                                // appending the original would move it out of exceptionNode and
                                // change ChildNodes while the loop is walking it.
                                XmlNode newChildNode = childNode.Clone();

                                if (childNodeName != "Command")
                                {
                                    eventElement.AppendChild(newChildNode);
                                }

                                if (childNodeName == "Computer")
                                {
                                    computerName = childNode.Attributes.GetNamedItem("Name").Value;
                                }
                                else if (childNodeName == "Printer")
                                {
                                    printerName = childNode.Attributes.GetNamedItem("Name").Value;
                                }
                                else if (childNodeName == "Category")
                                {
                                    category = childNode.InnerText;
                                }
                                else if (childNodeName == "Type")
                                {
                                    severity = childNode.InnerText;
                                    GetIconID(severity);
                                }
                                else if (childNodeName == "Message")
                                {
                                    message = childNode.InnerText;
                                    id = int.Parse(childNode.Attributes.GetNamedItem("ID").Value);
                                }
                            }

                            // Two filters run in turn. The message ID must be tracked, then a
                            // category check applies: Printer or Job events with both names set
                            // ask TrackEvent_PrinterOrJob, and Inventory asks
                            // TrackEvent_Inventory. Any other category passes. Example: category
                            // "Job" with computer "A" and no printer skips the second check and is
                            // kept.
                            bool trackedMessage = true;
                            if (id >= 0)
                            {
                                trackedMessage = _dataManager.TrackMessage(id);
                            }

                            if (trackedMessage)
                            {
                                if (category.Length > 0)
                                {
                                    if (category == "Printer" || category == "Job")
                                    {
                                        if (computerName.Length > 0 && printerName.Length > 0)
                                        {
                                            trackedMessage = _dataManager.TrackEvent_PrinterOrJob(computerName, printerName);
                                        }
                                    }
                                    else if (category == "Inventory")
                                    {
                                        trackedMessage = _dataManager.TrackEvent_Inventory();
                                    }
                                }
                            }
                            
                            if (trackedMessage)
                            {
                                // The lock is taken per event, so other add paths can run between
                                // events; the single Populate happens after all strings are
                                // processed.
                                lock (_eventSyncObject)
                                {
                                    NetworkDataSet.EventsRow eventRow = _dataManager.CreateEvent();

                                    eventRow.Severity = severity;
                                    eventRow.Message = message;
                                    eventRow.Category = category;
                                    eventRow.ComputerName = computerName;
                                    eventRow.PrinterName = printerName;
                                    eventRow.ContextData = eventElement.OuterXml;
                                    eventRow.UtcTimestamp = DateTime.Now.ToUniversalTime();
                                    eventRow.LastUpdatedTicks = DateTime.Now.Ticks;
                                    eventRow.AcceptChanges();
                                    InsertRecord(eventRow.EventGuid);

                                    count++;
                                }
                            }
                        }
                    }
                }
                // Redraws once for the whole batch, using the inserted count as the scroll offset;
                // when nothing was inserted, the view and button texts are left alone.
                if (count > 0)
                {
                    Populate(count);
                    UpdateMessageCounts();
                }
            }
        }

        /// <summary>
        /// Converts a string to an icon.
        /// </summary>
        /// <param name="severity"></param>
        /// <returns></returns>
        private int GetIconID(string severity)
        {
            // Maps only the exact strings "Warning" and "Error"; anything else, including null,
            // lowercase or "Information", gets the information icon.
            int iconId;

            if (severity == "Warning")
            {
                iconId = (int)ImageManager.Icons.Menu_EventWarning;
            }
            else if (severity == "Error")
            {
                iconId = (int)ImageManager.Icons.Menu_EventError;
            }
            else
            {
                iconId = (int)ImageManager.Icons.Menu_EventInformation;
            }

            return iconId;
        }

        /// <summary>
        /// Adds one report record for an event guid; a guid not found in the data manager adds
        /// nothing and changes no counters.
        /// </summary>
        private void InsertRecord(string eventGuid)
        {
            NetworkDataSet.EventsRow eventRecord = _dataManager.FindEvent(eventGuid);

            if (eventRecord != null)
            {
                // We want to insert this event always at the top of the list
                ReportRecord record = eventsReport.Records.Insert(0);
                record.Tag = eventGuid;

                // Determine severity
                int icon = GetIconID(eventRecord.Severity);

                // The message item is the only one given an icon, and the filter and ShowEvents
                // code read severity back from it through record[0].
                ReportRecordItem item = record.AddItem(eventRecord.Message);
                item.Icon = icon;

                // GetIconID returns only these three values, so exactly one case runs: it sets
                // visibility from the matching filter button and bumps that counter.
                switch (icon)
                {
                    // Error?
                    case (int)ImageManager.Icons.Menu_EventError:
                        record.Visible = filterErrors.Checked;
                        errorCount++;
                        break;
                    // Warning?
                    case (int)ImageManager.Icons.Menu_EventWarning:
                        record.Visible = filterWarnings.Checked;
                        warningCount++;
                        break;
                    // Information
                    case (int)ImageManager.Icons.Menu_EventInformation:
                        record.Visible = filterMessages.Checked;
                        messageCount++;
                        break;
                }
                
                // Translate the category
                string category = _eventConfiguration.TranslateMessageResource(eventRecord.Category);

                // Stored times are UTC and are shown in local time.
                record.AddItem(eventRecord.UtcTimestamp.ToLocalTime());
                record.AddItem(category);
                record.AddItem(eventRecord.ComputerName);
                record.AddItem(eventRecord.PrinterName);

                // The status text combines the translated category, the formatted severity and the
                // message, using a resource format string.
                lastMessage = string.Format(
                    Resources.statusMessageFormat,
                    category,
                    Formatting.Severity(eventRecord.Severity),
                    eventRecord.Message);

                lastMessageRecord = record;

                // Check the maximum number of allowed records
                EnforceMaximum();
            }
        }

        /// <summary>
        /// Enforce the maximum number of allowed records
        /// </summary>
        private void EnforceMaximum()
        {
            int limit;
            // The limit is copied under its lock, and the copy is used for the whole loop.
            lock(_eventLimitLock)
                limit = _eventLimit;
            // Records past index limit are the oldest ones because inserts go to index 0. Removing
            // index limit repeatedly trims them all. Example: with limit 3 and 5 records, index 3
            // is removed twice, leaving the three newest.
            while (eventsReport.Records.Count > limit)
            {
                // We just got over the maximum allowed records
                // remove the last record
                string guid = eventsReport.Records[limit].Tag as string;
                string severity = "";
                
                try
                {
                    // Severity normally comes from the data row; when that row is gone from the
                    // data manager, the catch below recovers it from the first item that carries
                    // an icon.
                    severity = _dataManager.FindEvent(guid).Severity;
                }
                catch(NullReferenceException)
                {
                    int icon = -1;
                    // Look the icon so we can determine the type not just the label
                    foreach (ReportRecordItem item in eventsReport.Records[limit])
                    {
                        if (item.Icon != -1)
                        {
                            icon = item.Icon;
                            break;
                        }
                    }

                    // If no item has one of the three icons, severity stays empty and falls
                    // through to the message counter below.
                    switch (icon)
                    {
                        case (int)ImageManager.Icons.Menu_EventError:
                            severity = "Error";
                            break;
                        case (int)ImageManager.Icons.Menu_EventWarning:
                            severity = "Warning";
                            break;
                        case (int)ImageManager.Icons.Menu_EventInformation:
                            severity = "Information";
                            break;
                    }
                }
                
                eventsReport.Records.RemoveAt(limit);
                // The data row is removed only while the event table still holds more rows than
                // the limit.
                if (_dataManager.GetEventTableCount() > limit)
                {
                    _dataManager.RemoveEventRow(guid);
                }

                // Decrements the counter matching the removed record's severity; each counter is
                // floored at zero.
                if (severity == "Warning")
                {
                    warningCount--;
                    if (warningCount < 0)
                        warningCount = 0;
                }
                else if (severity == "Error")
                {
                    errorCount--;
                    if (errorCount < 0)
                        errorCount = 0;
                }
                else
                {
                    messageCount--;
                    if (messageCount < 0)
                        messageCount = 0;
                }
            }
        }

        /// <summary>
        /// Helper function to update the message counters control
        /// </summary>
        private void UpdateMessageCounts()
        {
            // Writes the three counts into the filter buttons through resource format strings; the
            // counts include hidden records.
            filterErrors.Text = string.Format(Resources.eventFormatErrors, errorCount);
            filterWarnings.Text = string.Format(Resources.eventFormatWarnings, warningCount);
            filterMessages.Text = string.Format(Resources.eventFormatMessages, messageCount);
        }

        /// <summary>
        /// Initialize the view
        /// </summary>
        public void InitializeView()
        {
            // Add the list columns
            columnMessage = eventsReport.Columns.Add(
                ColumnIndex.Message,
                Resources._Message,
                240,
                true);
            // Columns are created with the ColumnIndex positions so each column shows the matching
            // record item.
            columnTime = eventsReport.Columns.Add(
                ColumnIndex.Time,
                Resources._Time,
                80,
                true);
            columnCategory = eventsReport.Columns.Add(
                ColumnIndex.Category,
                Resources._Category,
                40,
                true);
            columnComputer = eventsReport.Columns.Add(
                ColumnIndex.Computer,
                Resources._Computer,
                40,
                true);
            columnPrinter = eventsReport.Columns.Add(
                ColumnIndex.Printer,
                Resources._Printer,
                40,
                true);

            // Make the desired columns visible
            columnMessage.Visible = true;
            columnTime.Visible = true;
            columnCategory.Visible = true;
            columnComputer.Visible = true;
            columnPrinter.Visible = true;

            // The message column cannot be removed or grouped, and the time column cannot be
            // grouped, which matches the grouping choices eventsMenu_Opening recognizes.
            columnMessage.AllowRemove = false;
            columnMessage.Groupable = false;
            columnTime.Groupable = false;

            // Set Report Control specific properties
            eventsReport.MultipleSelection = false;

            // Attach reportHelper
            reportHelper.AttachContextMenu(eventsMenu);
            // Lets the helper fill the View and Fields submenus of the context menu.
            reportHelper.InitializeViewMenu(eventsMenu_View);
            reportHelper.InitializeFieldsMenu(
                eventsMenu_Fields,
                Resources._EventFields);

            // Create the icons
            reportHelper.AddIcon((int)ImageManager.Icons.Menu_EventInformation);
            reportHelper.AddIcon((int)ImageManager.Icons.Menu_EventWarning);
            reportHelper.AddIcon((int)ImageManager.Icons.Menu_EventError);

            filterErrors.Image = ImageManager.GetMenuImage((int)ImageManager.Icons.Menu_EventError);
            filterErrors.ToolTipText = Resources.eventsErrorTooltip;
            filterWarnings.Image = ImageManager.GetMenuImage((int)ImageManager.Icons.Menu_EventWarning);
            filterWarnings.ToolTipText = Resources.eventsWarningTooltip;
            filterMessages.Image = ImageManager.GetMenuImage((int)ImageManager.Icons.Menu_EventInformation);
            filterMessages.ToolTipText = Resources.eventsInformationTooltip;

            // Draw the toolstrip with the new-style renderer
            eventsToolStrip.Renderer = new WhidbeyToolStripRenderer();

            // Reset
            lastMessage = "";
            // Starts from empty counts and an empty last message; the report has no records yet at
            // this point.
            errorCount = 0;
            warningCount = 0;
            messageCount = 0;
        }

        /// <summary>
        /// Load a view from registry
        /// </summary>
        /// <param name="viewName"></param>
        public void LoadView(string viewName)
        {
            // Sets up an XML property exchange for loading and applies it to the report only when
            // ViewSettings found stored properties for the view name.
            ReportControlGlobalSettingsClass gset = new ReportControlGlobalSettingsClass();

            PropExchange propExchange = gset.CreatePropExchange();
            propExchange.CreateAsXML(true, ViewSectionName);
            if (ViewSettings.LoadViewProperties(viewName, ViewSectionName, propExchange))
            {
                reportHelper.DoPropExchange(propExchange);
            }
        }

        /// <summary>
        /// Save a view to registry
        /// </summary>
        /// <param name="viewName"></param>
        public void SaveView(string viewName)
        {
            // Sets up an XML property exchange for saving, fills it from the report through the
            // helper, then hands it to ViewSettings under the view name.
            ReportControlGlobalSettingsClass gset = new ReportControlGlobalSettingsClass();

            PropExchange propExchange = gset.CreatePropExchange();
            propExchange.CreateAsXML(false, ViewSectionName);
            reportHelper.DoPropExchange(propExchange);
            ViewSettings.SaveViewProperties(viewName, ViewSectionName, propExchange);
        }

        public void ShowPaneContextMenu(Point screenLocation)
        {
            // Shows the pane's context menu at a screen point through the helper.
            reportHelper.ShowContextMenu(screenLocation);
        }

        public void OnPaneActivated()
        {
            // Acts only when exactly one row is selected and its value already equals MainForm's
            // selected event; it then assigns that same value again.
            List<string> selection = CurrentSelection;
            if (selection.Count == 1 && MainForm.Information.SelectedEvent == selection[0])
            {
                MainForm.Information.SelectedEvent = selection[0];
            }
        }
        
        public void OnPaneClosed()
        {
            // Clears the report selection and MainForm's selected event together, so nothing stays
            // selected for a hidden pane.
            eventsReport.SelectedRows.DeleteAll();
            MainForm.Information.SelectedEvent = null;
        }

        /// <summary>
        /// Get the selected item
        /// </summary>
        public List<string> CurrentSelection
        {
            get
            {
                // The helper's list of selected values; callers compare its entries with event
                // guids stored in record tags.
                return reportHelper.Selection;
            }
        }

        #region Event Menu Events

        private void eventsMenu_Opening(object sender, CancelEventArgs e)
        {
            // Which parts of the menu appear depends on whether it was opened on the pane itself
            // or on a group row, as reported by the helper.
            bool generalMenu = reportHelper.IsPaneContextMenu();
            bool groupMenu = reportHelper.IsGroupContextMenu();

            // clear button only visible when there are rows to clear
            eventsMenu_ClearEvents.Visible = eventsReport.Rows.Count > 0;

            reportHelper.UpdateViewMenu(eventsMenu_View);
            eventsMenu_Fields.Visible = generalMenu;
            eventsMenu_GroupBy.Visible = generalMenu || groupMenu;
            eventsMenu_ExpandAllGroups.Available = reportHelper.ExpandAllGroupsAllowed();
            eventsMenu_CollapseAllGroups.Available = reportHelper.CollapseAllGroupsAllowed();
            
            GroupBy groupBy = GroupBy.Other;
            // Example: grouped by Category alone checks Category; grouped by Category and then
            // Printer gives Other, so no single-column item is checked.
            if (eventsReport.GroupsOrder.Count == 0)
            {
                groupBy = GroupBy.None;
            }
            else if (eventsReport.GroupsOrder.Count == 1)
            {
                int itemIndex = eventsReport.GroupsOrder[0].ItemIndex;
                if (itemIndex == ColumnIndex.Category)
                {
                    groupBy = GroupBy.Category;
                }
                else if (itemIndex == ColumnIndex.Computer)
                {
                    groupBy = GroupBy.Computer;
                }
                else if (itemIndex == ColumnIndex.Printer)
                {
                    groupBy = GroupBy.Printer;
                }
            }
            eventsMenu_GroupBy_None.Checked = groupBy == GroupBy.None;
            eventsMenu_GroupBy_Category.Checked = groupBy == GroupBy.Category;
            eventsMenu_GroupBy_Computer.Checked = groupBy == GroupBy.Computer;
            eventsMenu_GroupBy_Printer.Checked = groupBy == GroupBy.Printer;
            // Reflects whether the group box is visible, independent of the column checks above.
            eventsMenu_GroupBy_UserDefined.Checked = eventsReport.ShowGroupBox;

            // Set the menus visibility
            MenuUtility.UpdateSubMenuVisibility(eventsMenu);
            MenuUtility.UpdateSeparatorVisibility(eventsMenu);
        }

        private void eventsMenu_GroupBy_None_Click(object sender, System.EventArgs e)
        {
            // The call with no column removes all grouping.
            reportHelper.GroupBy();
        }

        private void eventsMenu_GroupBy_Category_Click(object sender, System.EventArgs e)
        {
            reportHelper.GroupBy(ColumnIndex.Category);
        }

        private void eventsMenu_GroupBy_Computer_Click(object sender, System.EventArgs e)
        {
            reportHelper.GroupBy(ColumnIndex.Computer);
        }

        private void eventsMenu_GroupBy_Printer_Click(object sender, System.EventArgs e)
        {
            reportHelper.GroupBy(ColumnIndex.Printer);
        }

        private void eventsMenu_GroupBy_UserDefined_Click(object sender, System.EventArgs e)
        {
            // Checked still holds the state set when the menu opened, so this toggles the group
            // box.
            eventsReport.ShowGroupBox = !eventsMenu_GroupBy_UserDefined.Checked;
        }

        private void eventsMenuExpandAllGroups_Click(object sender, System.EventArgs e)
        {
            reportHelper.ExpandAllGroups();
        }

        private void eventsMenuCollapseAllGroups_Click(object sender, System.EventArgs e)
        {
            reportHelper.CollapseAllGroups();
        }

        private void eventsReport_SelectionChanged(object sender, EventArgs e)
        {
            List<string> selection = CurrentSelection;
            // Publishes the guid only for a single selection; no selection or several selected
            // rows clear MainForm's selected event.
            if (selection.Count == 1)
            {
                MainForm.Information.SelectedEvent = selection[0];
            }
            else
            {
                MainForm.Information.SelectedEvent = null;
            }
        }

        private void eventsMenu_ClearEvents_Click(object sender, System.EventArgs e)
        {
            // Resets counters and the last message, empties the shared event table, then removes
            // every report record under the insert lock.
            errorCount = 0;
            warningCount = 0;
            messageCount = 0;
            lastMessage = "";

            _dataManager.ClearEvents();
            MainForm.Information.SelectedEvent = null;

            lock (_eventSyncObject)
            {
                eventsReport.Records.DeleteAll();
                Populate(0);
            }

            UpdateMessageCounts();
        }
        #endregion

        /// <summary>
        /// Called from MainForm when the view should show or hide a certain severity category.
        /// </summary>
        public void ShowEvents(bool showErrors, bool showWarnings, bool showInformation, bool selectLastMessage)
        {
            // Setting Checked directly does not raise the buttons' Click handlers, so visibility
            // is applied by the loop below.
            filterMessages.Checked = showInformation;
            filterWarnings.Checked = showWarnings;
            filterErrors.Checked = showErrors;

            foreach (ReportRecord record in eventsReport.Records)
            {
                // Severity is read from the first item's icon; any icon other than information or
                // warning is treated as an error.
                if (record[0].Icon == (int)ImageManager.Icons.Menu_EventInformation)
                {
                    record.Visible = filterMessages.Checked;
                }
                else if (record[0].Icon == (int)ImageManager.Icons.Menu_EventWarning)
                {
                    record.Visible = filterWarnings.Checked;
                }
                else
                {
                    record.Visible = filterErrors.Checked;
                }
            }

            Populate(0);

            // Make sure something is selected
            if (eventsReport.Rows.Count > 0)
            {
                // Prefers the last inserted record if it is found among the current rows.
                // Otherwise the first row is selected, and in both cases its guid is passed to
                // MainForm.
                if (selectLastMessage && lastMessageRecord != null)
                {
                    // Try to find last error message
                    ReportRow row = eventsReport.Rows.FindRow(lastMessageRecord);
                    if (row != null)
                    {
                        row.Selected = true;
                        MainForm.Information.SelectedEvent = lastMessageRecord.Tag as string;
                        return;
                    }
                }
                //  Otherwise select first message (at least one has to be there-> checked)
                eventsReport.Rows[0].Selected = true;
                MainForm.Information.SelectedEvent = eventsReport.Rows[0].Record.Tag as string;
            }
        }

        /// <summary>
        /// CheckOnClick has already flipped Checked by the time this runs; only error records are
        /// updated, then Populate applies their visibility.
        /// </summary>
        private void filterErrors_Click(object sender, EventArgs e)
        {
            foreach (ReportRecord record in eventsReport.Records)
            {
                if (record[0].Icon == (int)ImageManager.Icons.Menu_EventError)
                {
                    record.Visible = filterErrors.Checked;
                }
            }

            Populate(0);
        }

        /// <summary>
        /// Same pattern as the error filter, restricted to records whose first item has the warning
        /// icon.
        /// </summary>
        private void filterWarnings_Click(object sender, EventArgs e)
        {
            foreach (ReportRecord record in eventsReport.Records)
            {
                if (record[0].Icon == (int)ImageManager.Icons.Menu_EventWarning)
                {
                    record.Visible = filterWarnings.Checked;
                }
            }

            Populate(0);
        }

        /// <summary>
        /// Same pattern, restricted to records whose first item has the information icon.
        /// </summary>
        private void filterMessages_Click(object sender, EventArgs e)
        {
            foreach (ReportRecord record in eventsReport.Records)
            {
                if (record[0].Icon == (int)ImageManager.Icons.Menu_EventInformation)
                {
                    record.Visible = filterMessages.Checked;
                }
            }

            Populate(0);
        }
    }
}

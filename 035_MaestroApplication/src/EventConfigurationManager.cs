/*
 * Keeps event routing target settings, read and written through PrintManagerProxy for
 * Program.ComputerName, in step with an XML document. GetXML fetches the EventSettings table,
 * keeps it in _nds as a baseline, and renders the rows not flagged deleted as Target elements.
 * UpdateXML and ImportXML compare an edited document with that baseline by target name. They copy
 * only added, revived, changed or removed rows into a separate dataset and send it back; ImportXML
 * never marks rows deleted. GetTargetStatus must run first, because it fills _targetNodes, which
 * the add, update and lookup helpers read.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Data;

using Maestro.Library;
using Maestro.Library.Networking;

namespace Maestro.Application
{
    class EventConfigurationManager
    {
        /// <summary>
        /// Pairs a target name with its deleted flag. GetTargetStatus relies on the default struct
        /// equality, which compares both fields, so a lookup built with deleted false matches only
        /// a row that is not flagged deleted.
        /// </summary>
        private struct DataSetTarget
        {
            public string _targetName;
            public bool _deleted;

            public DataSetTarget(string targetName, bool deleted)
            {
                _targetName = targetName;
                _deleted = deleted;
            }
        }

        /// <summary>
        /// Holds the Target elements of the document last passed to GetTargetStatus.
        /// GetTargetNodeByName searches this list, so it is null or out of date until that method
        /// has run for the current document.
        /// </summary>
        private XmlNodeList _targetNodes;
        /// <summary>
        /// Baseline copy of the server rows; the diff helpers only read it and copy rows out of it.
        /// It starts empty, so an UpdateXML before any GetXML treats every target as new and
        /// deletes nothing.
        /// </summary>
        private NetworkDataSet _nds = new NetworkDataSet();

        /// <summary>
        /// Returns null when the service gives no dataset or the table holds no rows; an exception
        /// is traced and not thrown.
        /// </summary>
        public XmlDocument GetXML()
        {
            XmlDocument xmlDoc = null;

            try
            {
                PrintManagerProxy pm = new PrintManagerProxy(Program.ComputerName);
                System.Collections.Hashtable ht = new System.Collections.Hashtable();

                DataSet returnDataSet = pm.GetNetworkDataSet(NetworkDataType.EventSettings, ht);
                if (returnDataSet != null)
                {
                    // The baseline is replaced only when a dataset arrives; on a null result the
                    // previous _nds stays in place.
                    _nds = new NetworkDataSet();
                    _nds.MergeExternal(returnDataSet);

                    if (_nds.EventSettings.Rows.Count > 0)
                    {
                        xmlDoc = new XmlDocument();

                        XmlDeclaration xmlDeclaration = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
                        xmlDoc.AppendChild(xmlDeclaration);

                        XmlElement er = xmlDoc.CreateElement("EventRouter");
                        xmlDoc.AppendChild(er);

                        foreach (NetworkDataSet.EventSettingsRow row in _nds.EventSettings)
                        {
                            // Soft-deleted rows stay in the table with Deleted set, so they are
                            // left out of the document but still count as baseline for later
                            // comparisons.
                            if (!row.Deleted)
                            {
                                XmlElement targetElem = xmlDoc.CreateElement("Target");
                                targetElem.SetAttribute("Name", row.TargetName);
                                targetElem.SetAttribute("Enabled", (row.Enabled ? "Yes" : "No"));
                                er.AppendChild(targetElem);

                                // The stored channel and filter strings are parsed as XML
                                // fragments and appended in this order. That gives each Target the
                                // layout the helpers read back by position: ChildNodes[0] for
                                // channel information and ChildNodes[1] for the filter.
                                XmlDocumentFragment channelInformationElem = xmlDoc.CreateDocumentFragment();
                                channelInformationElem.InnerXml = row.ChannelInformation;
                                targetElem.AppendChild(channelInformationElem);

                                XmlDocumentFragment filterElem = xmlDoc.CreateDocumentFragment();
                                filterElem.InnerXml = row.Filter;
                                targetElem.AppendChild(filterElem);
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                if (TraceControl.TraceLevelSwitch.TraceError)
                    System.Diagnostics.Trace.TraceError("MainForm.GetEventConfigurationXML  Exception message: {0}\n", e.Message);
            }

            return xmlDoc;
        }

        /// <summary>
        /// Builds a separate dataset holding only changed rows, so the server receives the delta
        /// rather than the whole table. A failed update is traced and thrown on to the caller.
        /// </summary>
        public void UpdateXML(XmlDocument eventConfigurationXML)
        {
            List<string> newTargets = new List<string>();
            List<string> existingTargets = new List<string>();
            List<string> deletedTargets = new List<string>();
            // Must run before the helpers below, since it fills _targetNodes and the three name
            // lists they consume.
            GetTargetStatus(eventConfigurationXML, newTargets, existingTargets, deletedTargets);
            using (NetworkDataSet nds = new NetworkDataSet())
            {
                // A new name may revive a soft-deleted row, an unchanged existing target adds no
                // row, and a removed target is sent as a copy with Deleted set rather than dropped
                // from the table.
                AddNewTargets(newTargets, nds);
                UpdateExistingTargets(existingTargets, nds);
                RemoveDeletedTargets(deletedTargets, nds);
                try
                {
                    PrintManagerProxy pm = new PrintManagerProxy(Program.ComputerName);
                    System.Collections.Hashtable ht = new System.Collections.Hashtable();
                    pm.UpdateNetworkDataSet(nds, NetworkDataType.EventSettings, ht);
                }
                catch (System.Exception e)
                {
                    if (TraceControl.TraceLevelSwitch.TraceError)
                        System.Diagnostics.Trace.TraceError("Error: Cannot execute GetDatabaseConnection().  Exception message: {0}\n", e.Message);
                    throw;
                }
            }
        }

        /// <summary>
        /// Merges a document into the server settings: targets are added or updated but never
        /// removed, unlike UpdateXML. A failed update is traced and thrown on to the caller.
        /// </summary>
        public int ImportXML(XmlDocument eventConfigurationXML)
        {
            // Loads the baseline when none exists or it holds no rows, so an import without an
            // earlier GetXML still compares against the targets already on the server.
            if (_nds == null || _nds.EventSettings.Rows.Count == 0)
            {
                _nds = new NetworkDataSet();

                try
                {
                    PrintManagerProxy pm = new PrintManagerProxy(Program.ComputerName);
                    System.Collections.Hashtable ht = new System.Collections.Hashtable();
                    System.Data.DataSet returnDataSet = pm.GetNetworkDataSet(NetworkDataType.EventSettings, ht);

                    if (returnDataSet != null)
                    {
                        _nds.MergeExternal(returnDataSet);
                    }
                }
                catch (System.Exception e)
                {
                    if (TraceControl.TraceLevelSwitch.TraceError)
                        System.Diagnostics.Trace.TraceError("Error: Cannot execute GetNetworkDataSet().  Exception message: {0}\n", e.Message);
                }
            }

            List<string> newTargets = new List<string>();
            List<string> existingTargets = new List<string>();
            List<string> deletedTargets = new List<string>();
            GetTargetStatus(eventConfigurationXML, newTargets, existingTargets, deletedTargets);
            // The delta table is disposed once the call finishes, whether it succeeds or throws.
            using (NetworkDataSet nds = new NetworkDataSet())
            {
                AddNewTargets(newTargets, nds);
                UpdateExistingTargets(existingTargets, nds);

                try
                {
                    PrintManagerProxy pm = new PrintManagerProxy(Program.ComputerName);
                    System.Collections.Hashtable ht = new System.Collections.Hashtable();
                    pm.UpdateNetworkDataSet(nds, NetworkDataType.EventSettings, ht);

                    // The count covers every name in the document, including existing targets that
                    // needed no change. For example, two new and three unchanged targets return 5,
                    // though only two rows are sent.
                    return (newTargets.Count + existingTargets.Count);
                }
                catch (System.Exception e)
                {
                    if (TraceControl.TraceLevelSwitch.TraceError)
                        System.Diagnostics.Trace.TraceError("Error: Cannot execute UpdateNetworkDataSet().  Exception message: {0}\n", e.Message);
                    throw;
                }
            }

            return 0;
        }

        /// <summary>
        /// A document name that matches a baseline row not flagged deleted is existing; any other
        /// name is new, including a name whose only baseline row is soft-deleted. A baseline name
        /// absent from the document is deleted, even when its row is already flagged deleted. Names
        /// compare with ordinal, case-sensitive equality.
        /// </summary>
        private void GetTargetStatus(XmlDocument eventConfigurationXML, List<string> newTargets, List<string> existingTargets, List<string> deletedTargets)
        {
            newTargets.Clear();
            existingTargets.Clear();
            deletedTargets.Clear();

            List<DataSetTarget> dsTargets = new List<DataSetTarget>();
            foreach (NetworkDataSet.EventSettingsRow row in _nds.EventSettings.Rows)
            {
                DataSetTarget newtarget = new DataSetTarget(row.TargetName, row.Deleted);
                dsTargets.Add(newtarget);
            }

            List<string> xmlTargets = new List<string>();
            // GetElementsByTagName finds Target elements at any depth, not only directly under the
            // root.
            _targetNodes = eventConfigurationXML.GetElementsByTagName("Target");
            foreach (XmlElement targetElem in _targetNodes)
            {
                xmlTargets.Add(targetElem.GetAttribute("Name"));
            }

            foreach (string xmlTargetName in xmlTargets)
            {
                // Built with deleted false so Contains matches only a live baseline row. Example:
                // the baseline has A live and B deleted, and the document has A and B, so A is
                // existing and B is new.
                DataSetTarget target = new DataSetTarget(xmlTargetName, false);
                if (dsTargets.Contains(target))
                {
                    existingTargets.Add(xmlTargetName);
                }
                else
                {
                    newTargets.Add(xmlTargetName);
                }
            }

            // Continuing the example, a baseline C missing from the document goes to
            // deletedTargets, and so would B if the document left it out.
            foreach (DataSetTarget target in dsTargets)
            {
                if (!xmlTargets.Contains(target._targetName))
                {
                    deletedTargets.Add(target._targetName);
                }
            }
        }

        /// <summary>
        /// Expects each Target to hold at least two child nodes, channel information first and
        /// filter second. Each whole child node is stored as OuterXml, matching what GetXML
        /// appends.
        /// </summary>
        private void AddNewTargets(List<string> newTargets, NetworkDataSet nds)
        {
            foreach (string newTargetName in newTargets)
            {
                XmlElement targetElem = GetTargetNodeByName(newTargetName);
                // A name with a soft-deleted baseline row is revived by UpdateDeletedTarget
                // instead of getting a second row.
                if (!UpdateDeletedTarget(newTargetName, targetElem, nds))
                {
                    NetworkDataSet.EventSettingsRow dstarget = nds.EventSettings.NewEventSettingsRow();
                    dstarget.TargetName = newTargetName;
                    dstarget.Enabled = IsTargetNodeEnabled(targetElem);
                    dstarget.ChannelInformation = targetElem.ChildNodes[0].OuterXml;
                    dstarget.Filter = targetElem.ChildNodes[1].OuterXml;
                    // Ticks are 100-nanosecond intervals in UTC, stamped on each row sent.
                    dstarget.LastUpdatedTicks = DateTime.UtcNow.Ticks;
                    dstarget.Deleted = false;
                    nds.EventSettings.AddEventSettingsRow(dstarget);
                }
            }
        }

        /// <summary>
        /// Copies the first baseline row with the name into the delta table only when Enabled, the
        /// channel XML or the filter XML differs. Comparisons use exact string equality, so a
        /// formatting change in the XML counts as a change. Example: Enabled goes from Yes to No
        /// with identical children, so one row is added with Enabled false and a new timestamp.
        /// </summary>
        private void UpdateExistingTargets(List<string> existingTargets, NetworkDataSet nds)
        {
            foreach (string existingTargetName in existingTargets)
            {
                XmlElement targetElem = GetTargetNodeByName(existingTargetName);
                bool newTargetEnabled = IsTargetNodeEnabled(targetElem);

                foreach (NetworkDataSet.EventSettingsRow row in _nds.EventSettings)
                {
                    if (row.TargetName.Equals(existingTargetName))
                    {
                        NetworkDataSet.EventSettingsRow savedRow = null;

                        if (row.Enabled != newTargetEnabled)
                        {
                            savedRow = nds.EventSettings.NewEventSettingsRow();
                            // ItemArray carries every column, including the name, into the new row
                            // before the changed columns are overwritten.
                            savedRow.ItemArray = row.ItemArray;
                            savedRow.Enabled = newTargetEnabled;
                            savedRow.LastUpdatedTicks = DateTime.UtcNow.Ticks;
                        }

                        if (!row.ChannelInformation.Equals(targetElem.ChildNodes[0].OuterXml))
                        {
                            // The row is created at the first difference found, so several changes
                            // still produce a single row.
                            if (savedRow == null)
                            {
                                savedRow = nds.EventSettings.NewEventSettingsRow();
                                savedRow.ItemArray = row.ItemArray;
                            }
                            savedRow.ChannelInformation = targetElem.ChildNodes[0].OuterXml;
                            savedRow.LastUpdatedTicks = DateTime.UtcNow.Ticks;
                        }

                        if (!row.Filter.Equals(targetElem.ChildNodes[1].OuterXml))
                        {
                            if (savedRow == null)
                            {
                                savedRow = nds.EventSettings.NewEventSettingsRow();
                                savedRow.ItemArray = row.ItemArray;
                            }
                            savedRow.Filter = targetElem.ChildNodes[1].OuterXml;
                            savedRow.LastUpdatedTicks = DateTime.UtcNow.Ticks;
                        }
                        
                        // An unchanged target adds nothing, and either way the search stops at the
                        // first row with the name.
                        if (savedRow == null)
                        {
                            break; // No saved row
                        }
                        else
                        {
                            nds.EventSettings.Rows.Add(savedRow);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when a soft-deleted baseline row with this name was found; a copy with
        /// Deleted cleared and the document's values is then added to the delta table. Returns
        /// false otherwise, and the caller adds a fresh row. Unlike UpdateExistingTargets, the
        /// timestamp is set even when no column changed.
        /// </summary>
        private bool UpdateDeletedTarget(string targetName, XmlElement targetElement, NetworkDataSet nds)
        {
            bool isDeleted = false;
            bool targetEnabled = IsTargetNodeEnabled(targetElement);
            foreach (NetworkDataSet.EventSettingsRow row in _nds.EventSettings.Rows)
            {
                if (row.TargetName.Equals(targetName) && row.Deleted)
                {
                    // Undo the deletion of the target.
                    NetworkDataSet.EventSettingsRow savedRow = null;
                    savedRow = nds.EventSettings.NewEventSettingsRow();
                    savedRow.ItemArray = row.ItemArray;

                    if (savedRow.Enabled != targetEnabled)
                    {
                        savedRow.Enabled = targetEnabled;
                    }

                    if (!savedRow.ChannelInformation.Equals(targetElement.ChildNodes[0].OuterXml))
                    {
                        savedRow.ChannelInformation = targetElement.ChildNodes[0].OuterXml;
                    }

                    if (!savedRow.Filter.Equals(targetElement.ChildNodes[1].OuterXml))
                    {
                        savedRow.Filter = targetElement.ChildNodes[1].OuterXml;
                    }

                    savedRow.LastUpdatedTicks = DateTime.UtcNow.Ticks;
                    savedRow.Deleted = false;
                    nds.EventSettings.Rows.Add(savedRow);

                    isDeleted = true;
                    break;
                }
            }

            return isDeleted;
        }

        /// <summary>
        /// Removal is a soft delete. The first baseline row with the name is copied with Deleted
        /// set and a new timestamp, so the server keeps the row and GetXML hides it.
        /// </summary>
        private void RemoveDeletedTargets(List<string> deletedTargets, NetworkDataSet nds)
        {
            foreach (string targetName in deletedTargets)
            {
                foreach (NetworkDataSet.EventSettingsRow row in _nds.EventSettings)
                {
                    if (row.TargetName.Equals(targetName))
                    {
                        NetworkDataSet.EventSettingsRow savedRow = null;
                        savedRow = nds.EventSettings.NewEventSettingsRow();
                        savedRow.ItemArray = row.ItemArray;
                        savedRow.Deleted = true;
                        savedRow.LastUpdatedTicks = DateTime.UtcNow.Ticks;
                        nds.EventSettings.Rows.Add(savedRow);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first element whose Name matches exactly, so with duplicate names the later
        /// elements are never read; returns null when none match.
        /// </summary>
        private XmlElement GetTargetNodeByName(string targetName)
        {
            foreach (XmlElement targetElem in _targetNodes)
            {
                if (targetElem.GetAttribute("Name").Equals(targetName))
                {
                    return targetElem;
                }
            }
            return null;
        }

        /// <summary>
        /// Only the exact value Yes counts as enabled; No, yes, a missing attribute or any other
        /// text gives false.
        /// </summary>
        private bool IsTargetNodeEnabled(XmlElement targetNode)
        {
            return (targetNode.GetAttribute("Enabled") == "Yes");
        }
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using XtremeReportControl;

namespace EventSystem.Configuration
{
	/// <summary>
	/// Edits the router's targets: each one is enabled or disabled, and the messages of its
	/// Message.ID filter criteria are picked in a MessageSelectionControl.
	/// </summary>
	public class EventConfigurationForm : Form
	{
		private XmlDocument _eventRouterXml;
		private List<XmlElement> _targets = new List<XmlElement>();
		private XmlElement _currentTarget;
		private CheckedListBox targetList;
		private MessageSelectionControl messageSelection;
		private Button okButton;
		private Button cancelButton;

		public EventConfigurationForm(XmlDocument eventRouterXml, ResourceManager messagesResx, bool usingPrintServerLicense)
		{
			_eventRouterXml = eventRouterXml == null ? new XmlDocument() : (XmlDocument)eventRouterXml.Clone();
			if (_eventRouterXml.DocumentElement == null)
				_eventRouterXml.AppendChild(_eventRouterXml.CreateElement("EventRouter"));

			targetList = new CheckedListBox();
			targetList.Dock = DockStyle.Left;
			targetList.Width = 180;
			targetList.IntegralHeight = false;
			targetList.SelectedIndexChanged += new EventHandler(targetList_SelectedIndexChanged);

			okButton = new Button();
			okButton.Text = "OK";
			okButton.DialogResult = DialogResult.OK;
			okButton.Location = new Point(430, 8);
			cancelButton = new Button();
			cancelButton.Text = "Cancel";
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.Location = new Point(515, 8);
			Panel buttonPanel = new Panel();
			buttonPanel.Dock = DockStyle.Bottom;
			buttonPanel.Height = 40;
			buttonPanel.Controls.Add(okButton);
			buttonPanel.Controls.Add(cancelButton);

			if (messagesResx != null)
			{
				messageSelection = new MessageSelectionControl();
				messageSelection.MessagesResource = messagesResx;
				messageSelection.Dock = DockStyle.Fill;
				Controls.Add(messageSelection);
			}
			Controls.Add(targetList);
			Controls.Add(buttonPanel);

			Text = "Event Configuration";
			ClientSize = new Size(600, 400);
			AcceptButton = okButton;
			CancelButton = cancelButton;
			StartPosition = FormStartPosition.CenterParent;

			foreach (XmlElement target in _eventRouterXml.DocumentElement.GetElementsByTagName("Target"))
			{
				_targets.Add(target);
				targetList.Items.Add(target.GetAttribute("Name"), target.GetAttribute("Enabled") != "No");
			}
			if (_targets.Count > 0)
				targetList.SelectedIndex = 0;
		}

		/// <summary>
		/// The edited copy of the document given to the constructor.
		/// </summary>
		public XmlDocument GetXml()
		{
			SaveSelection();
			for (int i = 0; i < _targets.Count; i++)
				_targets[i].SetAttribute("Enabled", targetList.GetItemChecked(i) ? "Yes" : "No");
			return _eventRouterXml;
		}

		private void targetList_SelectedIndexChanged(object sender, EventArgs e)
		{
			SaveSelection();
			_currentTarget = targetList.SelectedIndex < 0 ? null : _targets[targetList.SelectedIndex];
			if (_currentTarget != null && messageSelection != null)
			{
				XmlElement criteria = FindMessageCriteria(_currentTarget);
				FilterItem filter = new FilterItem();
				filter.Field = "Message.ID";
				filter.Condition = FilterItem.FilterCondition.Equals;
				filter.Value = criteria == null ? "" : criteria.InnerText;
				messageSelection.Filter = filter;
				messageSelection.UpdateView();
			}
		}

		/// <summary>
		/// Writes the ticked messages into the current target's Message.ID criteria; a target
		/// without one gets it in its first filter group only when some message is ticked.
		/// </summary>
		private void SaveSelection()
		{
			if (_currentTarget == null || messageSelection == null)
				return;

			List<string> ids = new List<string>();
			foreach (ReportRow row in messageSelection.SelectedRows)
			{
				if (!row.GroupRow)
					ids.Add(row.Record.Tag as string);
			}

			XmlElement criteria = FindMessageCriteria(_currentTarget);
			if (criteria == null)
			{
				if (ids.Count == 0)
					return;
				XmlElement filter = _currentTarget["Filter"] ?? (XmlElement)_currentTarget.AppendChild(_eventRouterXml.CreateElement("Filter"));
				XmlElement group = filter["FilterGroup"];
				if (group == null)
				{
					group = (XmlElement)filter.AppendChild(_eventRouterXml.CreateElement("FilterGroup"));
					group.SetAttribute("Operator", "And");
				}
				criteria = (XmlElement)group.AppendChild(_eventRouterXml.CreateElement("Criteria"));
			}
			criteria.RemoveAll();
			criteria.SetAttribute("Field", "Message.ID");
			criteria.SetAttribute("Condition", "Equals");
			criteria.AppendChild(_eventRouterXml.CreateElement("Value")).InnerText = String.Join(", ", ids.ToArray());
		}

		private static XmlElement FindMessageCriteria(XmlElement target)
		{
			foreach (XmlElement criteria in target.GetElementsByTagName("Criteria"))
			{
				if (criteria.GetAttribute("Field") == "Message.ID" && criteria.GetAttribute("Condition") == "Equals")
					return criteria;
			}
			return null;
		}
	}
}

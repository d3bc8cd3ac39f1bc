/*
 * Dialog for picking message IDs to filter events by. The constructor wraps the incoming filter
 * string in a FilterItem matching "Message.ID" for equality. It hands that item to a
 * MessageSelectionControl in the layout's first cell, then restores saved column settings.
 * Clicking OK rebuilds the item's value from the selected rows, and FilterString returns it.
 * SaveView writes the control's settings back under the same section name and key used when
 * loading.
 */
#region Using directives

using System;
using System.Collections;
using System.Windows.Forms;
using System.Resources;

#endregion

namespace Maestro.Application.Events 
{
	public partial class EventsFilterForm : System.Windows.Forms.Form
	{
        //
        // SECTIONS
        //
        public static readonly string ViewSectionName = "EventsPaneMessages";
        //
        private System.Resources.ResourceManager _messagesResx;
        /// <summary>
        /// Created in code rather than by the designer, so it is added to layoutPanel by hand in
        /// the constructor.
        /// </summary>
        private EventSystem.Configuration.MessageSelectionControl _messageSelection;
        private EventSystem.Configuration.FilterItem _filterItem;
        private System.Collections.ArrayList _messageIDs = new System.Collections.ArrayList();

		public EventsFilterForm(System.Resources.ResourceManager messageResx, string filterString)
		{
			InitializeComponent();
            //
            _messagesResx = messageResx;
            _messageSelection = new EventSystem.Configuration.MessageSelectionControl();
            _messageSelection.MessagesResource = _messagesResx;
            _filterItem = new EventSystem.Configuration.FilterItem();
            // The filter is filled in before being assigned to the control, so the control
            // receives the full field, condition and value.
            _filterItem.Field     = "Message.ID";
            _filterItem.Condition = EventSystem.Configuration.FilterItem.FilterCondition.Equals;
            _filterItem.Value     = filterString;
            _messageSelection.Filter = _filterItem;
            //
            _messageSelection.Dock = System.Windows.Forms.DockStyle.Fill;
            _messageSelection.AutoSize = false;
            _messageSelection.Margin = new System.Windows.Forms.Padding(6);
            _messageSelection.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowOnly;
            //
            layoutPanel.Controls.Add(_messageSelection, 0, 0);
            //
            UpdateView();
            //
            // Load view properties
            XtremeReportControl.ReportControlGlobalSettings Globals = new XtremeReportControl.ReportControlGlobalSettingsClass();
            XtremeReportControl.PropExchange       PropExch = Globals.CreatePropExchange();
            // The flag is true here and false in SaveView, the only difference between the
            // exchange used for loading and the one used for saving.
            PropExch.CreateAsXML(true, ViewSectionName);
            // When nothing was loaded, the control keeps its default layout.
            if(ViewSettings.LoadViewProperties("{current}", ViewSectionName, PropExch))
            {
                _messageSelection.DoPropExchange(PropExch);
            }
		}

        //
        // PROPERTIES
        //
        public string FilterString
        {
            get
            {
                // Holds the constructor's string until OK is clicked; Cancel never touches it, so
                // the original filter comes back unchanged.
                return _filterItem.Value;
            }
        }

        //
        // METHODS
        //
        public void SaveView()
        {
            //
            // Save view properties
            XtremeReportControl.ReportControlGlobalSettings Globals = new XtremeReportControl.ReportControlGlobalSettingsClass();
            XtremeReportControl.PropExchange       PropExch = Globals.CreatePropExchange();
            PropExch.CreateAsXML(false, ViewSectionName);
            _messageSelection.DoPropExchange(PropExch);
            ViewSettings.SaveViewProperties("{current}", ViewSectionName, PropExch);
        }

        private void UpdateView()
        {
            _messageSelection.UpdateView();
        }

        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // Built as a comma-separated list, e.g. selected rows tagged "12" and "30" give "12,
            // 30".
            string messageIDsFilterString = "";
            //
            foreach(XtremeReportControl.ReportRow row in _messageSelection.SelectedRows)
            {
                // Group rows are skipped; only rows with a record contribute an ID.
                if(! row.GroupRow)
                {
                    XtremeReportControl.ReportRecord record = row.Record;
                    //
                    if(messageIDsFilterString.Length > 0)
                    {
                        messageIDsFilterString += ", ";
                    }
                    messageIDsFilterString += record.Tag as string;
                }
            }
            // With no rows selected this sets the filter to an empty string.
            _filterItem.Value = messageIDsFilterString;
        }

        private void buttonHelp_Click(object sender, System.EventArgs e)
        {
            HelpUtility.ShowTopic("EventsPaneMessages.html");
        }
	}
}

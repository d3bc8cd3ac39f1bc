using System;
using System.Drawing;
using System.Windows.Forms;

namespace Seagull.BtSystem.UI
{
    /// <summary>
    /// Edits a maintenance task of the data service: what it does to old records, how old they
    /// are, where the archive goes and when the task runs.
    /// </summary>
    public class MaintenanceSetupForm : Form
    {
        /// <summary>
        /// The program that opens the form; both get the same form.
        /// </summary>
        public enum CallingApps
        {
            SetupApp,
            ButtonTalk
        }

        private DataServiceMaintenanceTasksTask m_task;
        private ComboBox m_type = new ComboBox();
        private TextBox m_archiveFile = new TextBox();
        private NumericUpDown m_olderThan = new NumericUpDown();
        private ComboBox m_periodUnit = new ComboBox();
        private ComboBox m_recurrence = new ComboBox();
        private ComboBox m_weekday = new ComboBox();
        private DateTimePicker m_time = new DateTimePicker();

        public MaintenanceSetupForm(CallingApps callingApp)
        {
            Text = "Maintenance Plan";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 232);

            m_type.DropDownStyle = ComboBoxStyle.DropDownList;
            m_type.Items.AddRange(new object[] { "Remove old records", "Archive, then remove old records", "Archive and remove all old data" });
            m_type.SelectedIndexChanged += delegate { m_archiveFile.Enabled = m_type.SelectedIndex != (int)DataServiceMaintenanceTasksTaskActionType.Cleanup; };
            m_olderThan.Maximum = 9999;
            m_periodUnit.DropDownStyle = ComboBoxStyle.DropDownList;
            m_periodUnit.Items.AddRange(Enum.GetNames(typeof(PeriodUnitType)));
            m_recurrence.DropDownStyle = ComboBoxStyle.DropDownList;
            m_recurrence.Items.AddRange(new object[] { EMaintenancePeriods.Never.ToString(), EMaintenancePeriods.Daily.ToString(), EMaintenancePeriods.Weekly.ToString() });
            m_recurrence.SelectedIndexChanged += delegate { m_weekday.Enabled = m_recurrence.SelectedIndex == (int)EMaintenancePeriods.Weekly; };
            m_weekday.DropDownStyle = ComboBoxStyle.DropDownList;
            m_weekday.Items.AddRange(Enum.GetNames(typeof(DayOfWeek)));
            m_time.Format = DateTimePickerFormat.Time;
            m_time.ShowUpDown = true;

            AddRow(0, "Action:", m_type, null);
            AddRow(1, "Archive file:", m_archiveFile, null);
            AddRow(2, "Older than:", m_olderThan, m_periodUnit);
            AddRow(3, "Run:", m_recurrence, m_weekday);
            AddRow(4, "At:", m_time, null);

            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.Location = new Point(232, 196);
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.Location = new Point(316, 196);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private void AddRow(int row, string label, Control first, Control second)
        {
            Label prompt = new Label();
            prompt.Text = label;
            prompt.Location = new Point(12, 15 + row * 34);
            prompt.Size = new Size(90, 20);
            first.Location = new Point(108, 12 + row * 34);
            first.Width = second == null ? 280 : 136;
            Controls.Add(prompt);
            Controls.Add(first);
            if (second != null)
            {
                second.Location = new Point(252, 12 + row * 34);
                second.Width = 136;
                Controls.Add(second);
            }
        }

        /// <summary>
        /// Shows the task (a DataServiceMaintenanceTasksTask); the form edits a copy.
        /// </summary>
        public void SetValue(object value)
        {
            DataServiceMaintenanceTasksTask task = value as DataServiceMaintenanceTasksTask;
            m_task = task == null ? new DataServiceMaintenanceTasksTask() : (DataServiceMaintenanceTasksTask)task.Clone();
            m_type.SelectedIndex = (int)m_task.Type;
            m_archiveFile.Text = m_task.ArchiveFile;
            m_olderThan.Value = Math.Min(Math.Max(m_task.OlderThan, 0), m_olderThan.Maximum);
            m_periodUnit.SelectedIndex = (int)m_task.PeriodUnit;
            m_recurrence.SelectedIndex = Math.Min((int)m_task.Recurrence, (int)EMaintenancePeriods.Weekly);
            m_weekday.SelectedIndex = (int)m_task.Weekday;
            if (m_task.ScheduledTime != DateTime.MinValue)
                m_time.Value = DateTime.Today + m_task.ScheduledTime.TimeOfDay;
        }

        /// <summary>
        /// The task as edited.
        /// </summary>
        public object GetValue()
        {
            if (m_task == null)
                SetValue(null);
            m_task.Type = (DataServiceMaintenanceTasksTaskActionType)m_type.SelectedIndex;
            m_task.ArchiveFile = m_archiveFile.Text;
            m_task.OlderThan = (int)m_olderThan.Value;
            m_task.PeriodUnit = (PeriodUnitType)m_periodUnit.SelectedIndex;
            m_task.Recurrence = (EMaintenancePeriods)m_recurrence.SelectedIndex;
            m_task.Weekday = (DayOfWeek)m_weekday.SelectedIndex;
            m_task.ScheduledTime = DateTime.Today + m_time.Value.TimeOfDay;
            return m_task;
        }
    }
}

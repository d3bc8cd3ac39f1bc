using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Seagull.BtSystem.UI
{
    /// <summary>
    /// Edits which messages of the data service are logged to the database and to the event log
    /// (the least severe level kept for each).
    /// </summary>
    public class MessageSetupForm : Form
    {
        private ComboBox m_dbLevel = new ComboBox();
        private ComboBox m_eventLogLevel = new ComboBox();

        public MessageSetupForm()
        {
            Text = "Message Logging";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 120);

            AddRow(0, "Database:", m_dbLevel);
            AddRow(1, "Event log:", m_eventLogLevel);

            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.Location = new Point(152, 84);
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.Location = new Point(236, 84);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private void AddRow(int row, string label, ComboBox levels)
        {
            Label prompt = new Label();
            prompt.Text = label;
            prompt.Location = new Point(12, 15 + row * 34);
            prompt.Size = new Size(90, 20);
            levels.DropDownStyle = ComboBoxStyle.DropDownList;
            levels.Items.AddRange(Enum.GetNames(typeof(TraceLevel)));
            levels.Location = new Point(108, 12 + row * 34);
            levels.Width = 200;
            Controls.Add(prompt);
            Controls.Add(levels);
        }

        /// <summary>
        /// Shows the levels of a MessagesType; a level not given shows as Off.
        /// </summary>
        public void SetValue(object value)
        {
            MessagesType messages = value as MessagesType;
            m_dbLevel.SelectedIndex = (int)Level(messages == null ? null : messages.DbMessage);
            m_eventLogLevel.SelectedIndex = (int)Level(messages == null ? null : messages.EventLogMessage);
        }

        private static TraceLevel Level(MessageType message)
        {
            return message == null || !message.LevelSpecified ? TraceLevel.Off : message.Level;
        }

        /// <summary>
        /// The levels chosen, as a MessagesType.
        /// </summary>
        public object GetValue()
        {
            MessagesType messages = new MessagesType();
            messages.DbMessage = Message(m_dbLevel);
            messages.EventLogMessage = Message(m_eventLogLevel);
            return messages;
        }

        private static MessageType Message(ComboBox levels)
        {
            MessageType message = new MessageType();
            message.Level = (TraceLevel)Math.Max(levels.SelectedIndex, 0);
            message.LevelSpecified = true;
            return message;
        }
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Maestro.Application.Properties;

namespace Maestro.Application
{
    /// <summary>
    /// The console's message boxes. A confirmation or notice can be switched off with its "don't
    /// ask again" box; the choice is kept under UserRoot:Messages by MessageID, and View Settings
    /// resets them all. A switched-off confirmation counts as answered Yes.
    /// </summary>
    public static class MessageUtility
    {
        public static bool Confirm(string message, MessageID messageID)
        {
            return Show(message, Resources.confirmTitle, messageID, MessageBoxButtons.YesNo, SystemIcons.Question) == DialogResult.Yes;
        }

        public static void Notify(string message, MessageID messageID)
        {
            Show(message, Identity.Product.Name, messageID, MessageBoxButtons.OK, SystemIcons.Information);
        }

        public static void Error(string message)
        {
            if (MainForm.Instance != null && MainForm.Instance.InvokeRequired)
            {
                MainForm.Instance.Invoke(new Action<string>(Error), message);
                return;
            }
            using (MessageForm form = new MessageForm(message, Resources.errorTitle, MessageBoxButtons.OK, SystemIcons.Error, false))
            {
                form.ShowDialog(MainForm.Instance);
            }
        }

        private static DialogResult Show(string message, string title, MessageID messageID, MessageBoxButtons buttons, Icon icon)
        {
            // The collector's threads notify too; the box belongs to the window's thread.
            if (MainForm.Instance != null && MainForm.Instance.InvokeRequired)
                return (DialogResult)MainForm.Instance.Invoke(new Func<DialogResult>(delegate { return Show(message, title, messageID, buttons, icon); }));
            using (RegistryKey key = RegistryUtility.CreateKey("UserRoot:Messages"))
            {
                if (RegistryUtility.GetInt(key, messageID.ToString(), 0) != 0)
                    return buttons == MessageBoxButtons.OK ? DialogResult.OK : DialogResult.Yes;

                using (MessageForm form = new MessageForm(message, title, buttons, icon, true))
                {
                    DialogResult result = form.ShowDialog(MainForm.Instance);
                    if (form.Skip && result != DialogResult.No)
                        key.SetValue(messageID.ToString(), 1, RegistryValueKind.DWord);
                    return result;
                }
            }
        }

        /// <summary>
        /// A message box with an optional "don't ask again" box.
        /// </summary>
        internal class MessageForm : Form
        {
            private CheckBox _skip;

            public MessageForm(string message, string title, MessageBoxButtons buttons, Icon icon, bool canSkip)
            {
                Text = title;
                FormBorderStyle = FormBorderStyle.FixedDialog;
                MaximizeBox = false;
                MinimizeBox = false;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.CenterParent;
                AutoSize = true;
                AutoSizeMode = AutoSizeMode.GrowAndShrink;

                TableLayoutPanel layout = new TableLayoutPanel();
                layout.AutoSize = true;
                layout.ColumnCount = 2;
                layout.Padding = new Padding(10);
                layout.Controls.Add(new PictureBox { Image = icon.ToBitmap(), SizeMode = PictureBoxSizeMode.AutoSize }, 0, 0);
                layout.Controls.Add(new Label { Text = message, AutoSize = true, MaximumSize = new Size(420, 0), Margin = new Padding(8) }, 1, 0);

                FlowLayoutPanel buttonPanel = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Anchor = AnchorStyles.Right };
                if (buttons == MessageBoxButtons.YesNo)
                {
                    buttonPanel.Controls.Add(NewButton(Resources._No, DialogResult.No));
                    AcceptButton = NewButton(Resources._Yes, DialogResult.Yes);
                    buttonPanel.Controls.Add((Control)AcceptButton);
                }
                else
                {
                    AcceptButton = NewButton(Resources._OK, DialogResult.OK);
                    buttonPanel.Controls.Add((Control)AcceptButton);
                }
                if (canSkip)
                {
                    _skip = new CheckBox { Text = Resources.confirmationSkipText, AutoSize = true };
                    layout.Controls.Add(_skip, 1, 1);
                }
                layout.Controls.Add(buttonPanel, 1, 2);
                Controls.Add(layout);
            }

            public bool Skip
            {
                get { return _skip != null && _skip.Checked; }
            }

            private static Button NewButton(string text, DialogResult result)
            {
                return new Button { Text = text, DialogResult = result };
            }
        }
    }
}

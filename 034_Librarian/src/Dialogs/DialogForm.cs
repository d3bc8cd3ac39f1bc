using System.Drawing;
using System.Windows.Forms;

namespace Seagull.Librarian.Controls
{
    /// <summary>
    /// A dialog laid out top to bottom, with its buttons in a row at the bottom right.
    /// </summary>
    public class DialogForm : Form
    {
        protected readonly FlowLayoutPanel Buttons = new FlowLayoutPanel();

        protected DialogForm(string title)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 200);
            Padding = new Padding(10);
            Buttons.Dock = DockStyle.Bottom;
            Buttons.FlowDirection = FlowDirection.RightToLeft;
            Buttons.Height = 36;
            Controls.Add(Buttons);
        }

        protected Button AddButton(string text, DialogResult result)
        {
            Button button = new Button { Text = text, DialogResult = result, AutoSize = true };
            Buttons.Controls.Add(button);
            if (result == DialogResult.Cancel)
                CancelButton = button;
            else if (AcceptButton == null)
                AcceptButton = button;
            return button;
        }

        /// <summary>
        /// Adds a control below the ones added before.
        /// </summary>
        protected T AddRow<T>(T control) where T : Control
        {
            control.Dock = DockStyle.Top;
            Controls.Add(control);
            control.BringToFront();
            return control;
        }

        protected static Label Caption(string text)
        {
            return new Label { Text = text, AutoSize = false, Height = 24, TextAlign = ContentAlignment.BottomLeft };
        }
    }
}

using System.Drawing;
using System.Windows.Forms;

namespace Seagull.Security
{
    /// <summary>
    /// Password prompt of a denied check: the name and password of a user who holds the permission.
    /// </summary>
    class PasswordForm : Form
    {
        TextBox m_user = new TextBox();
        TextBox m_password = new TextBox();

        public PasswordForm(string permission)
        {
            Text = "Password required";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 130);
            Label prompt = new Label { Text = "Permission required: " + permission, Location = new Point(10, 10), Size = new Size(300, 20) };
            Label user = new Label { Text = "User name:", Location = new Point(10, 40), Size = new Size(80, 20) };
            Label password = new Label { Text = "Password:", Location = new Point(10, 68), Size = new Size(80, 20) };
            m_user.SetBounds(95, 38, 215, 20);
            m_password.SetBounds(95, 66, 215, 20);
            m_password.UseSystemPasswordChar = true;
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(150, 98) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(235, 98) };
            Controls.AddRange(new Control[] { prompt, user, m_user, password, m_password, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public string UserName
        {
            get { return m_user.Text; }
        }

        public string Password
        {
            get { return m_password.Text; }
        }
    }
}

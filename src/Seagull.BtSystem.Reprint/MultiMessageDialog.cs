using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Server;

namespace Seagull.BtSystem.Reprint
{
	/// <summary>
	/// Lists messages of the data service or of this program: severity, text, program and computer.
	/// Its size is kept per dialog under the program's registry path.
	/// </summary>
	public class MultiMessageDialog : Form
	{
		private static string s_registryPath;

		private readonly ListView m_list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.Nonclickable };
		protected readonly Label Prompt = new Label { Dock = DockStyle.Bottom, Height = 30, Visible = false, TextAlign = ContentAlignment.MiddleLeft };
		protected readonly FlowLayoutPanel ButtonPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
		protected readonly Button OkButton = new Button { Text = BtStrings.IDS_OK, DialogResult = DialogResult.OK };

		public MultiMessageDialog()
		{
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(560, 260);
			MinimizeBox = false;
			ShowInTaskbar = false;
			m_list.Columns.Add(Properties.Resources.Severity, 70);
			m_list.Columns.Add(Properties.Resources.Message, 300);
			m_list.Columns.Add(Properties.Resources.Application, 90);
			m_list.Columns.Add(Properties.Resources.Computer, 90);
			ButtonPanel.Controls.Add(OkButton);
			Controls.Add(m_list);
			Controls.Add(Prompt);
			Controls.Add(ButtonPanel);
			AcceptButton = OkButton;
			Messages = new List<PmtMessage>();
		}

		/// <summary>
		/// The HKCU key under which the dialogs keep their size.
		/// </summary>
		public static void SetBaseRegistryPath(string path)
		{
			s_registryPath = path;
		}

		public List<PmtMessage> Messages { get; set; }

		private string RegistryPath
		{
			get { return string.IsNullOrEmpty(s_registryPath) ? null : s_registryPath + "\\" + GetType().Name; }
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			foreach (PmtMessage message in Messages ?? new List<PmtMessage>())
			{
				if (message != null)
					m_list.Items.Add(new ListViewItem(new[] { message.Severity, message.Text, message.Application, message.Server }));
			}
			if (RegistryPath == null)
				return;
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath))
			{
				if (key != null && key.GetValue("Width") is int && key.GetValue("Height") is int)
					Size = new Size((int)key.GetValue("Width"), (int)key.GetValue("Height"));
			}
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);
			if (RegistryPath == null)
				return;
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath))
			{
				key.SetValue("Width", Width);
				key.SetValue("Height", Height);
			}
		}
	}

	/// <summary>
	/// The messages of a reprint.
	/// </summary>
	public class ReprintResultDialog : MultiMessageDialog
	{
		public ReprintResultDialog(ReprintJobBase job)
		{
			Text = Properties.Resources.ReprintResults;
			if (job.Messages != null)
				Messages.AddRange(job.Messages);
		}
	}

	/// <summary>
	/// What the data services found about the jobs before a reprint; OK goes on with it, which the
	/// service's setting may forbid.
	/// </summary>
	public class ReprintValidationDialog : MultiMessageDialog
	{
		public ReprintValidationDialog(IEnumerable<PmtMessage> problems, bool enforced)
		{
			Text = Properties.Resources.ReprintValidation;
			Messages.AddRange(problems);
			Prompt.Text = enforced ? Properties.Resources.ValidationEnforced : Properties.Resources.ContinueReprint;
			Prompt.Visible = true;
			Button cancel = new Button { Text = Properties.Resources.Cancel, DialogResult = DialogResult.Cancel };
			ButtonPanel.Controls.Add(cancel);
			CancelButton = cancel;
			OkButton.Visible = !enforced;
		}
	}
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.Diagnostics;
using Seagull.BtSystem.Network;
using Seagull.BtSystem.Server;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Reprint
{
	/// <summary>
	/// Asks where the jobs of a reprint are to print (a computer's data service and one of its
	/// printers), has that service check them (Validate) and resubmit them (Resubmit).
	/// </summary>
	public class ReprintDialog : Form
	{
		/// <summary>
		/// Makes the dialog that shows a reprint's messages.
		/// </summary>
		public static class SupportDialogProvider
		{
			public static Form CreateResultsDialog(ReprintJobBase job)
			{
				return new ReprintResultDialog(job);
			}
		}

		private readonly ReprintJobBase m_job;
		private readonly ListView m_jobs = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
		private readonly TextBox m_server = new TextBox { Width = 300 };
		private readonly ComboBox m_printer = new ComboBox { Width = 300 };
		private string m_printersOf;

		public ReprintDialog(ReprintJobBase job)
		{
			m_job = job;
			Text = BtStrings.IDS_REPRINT;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(480, 320);
			MinimizeBox = false;
			ShowInTaskbar = false;
			m_jobs.Columns.Add(BtStrings.IDS_JOB_NAME, 260);
			m_jobs.Columns.Add(BtStrings.IDS_LABELS, 90);
			foreach (ReprintInfo reprint in job.Reprints)
				m_jobs.Items.Add(new ListViewItem(new[] { reprint.JobName, reprint.LabelIds == null ? Properties.Resources.AllLabels : reprint.LabelIds.Length.ToString() }));

			TableLayoutPanel target = new TableLayoutPanel { Dock = DockStyle.Bottom, Height = 64, ColumnCount = 2 };
			target.Controls.Add(new Label { Text = BtStrings.IDS_SERVERNAME + ":", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
			target.Controls.Add(m_server, 1, 0);
			target.Controls.Add(new Label { Text = BtStrings.IDS_PRINTER + ":", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
			target.Controls.Add(m_printer, 1, 1);
			m_printer.DropDown += OnPrinterDropDown;

			Button ok = new Button { Text = BtStrings.IDS_REPRINT };
			Button cancel = new Button { Text = Properties.Resources.Cancel, DialogResult = DialogResult.Cancel };
			ok.Click += OnReprintClick;
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
			buttons.Controls.Add(cancel);
			buttons.Controls.Add(ok);
			Controls.Add(m_jobs);
			Controls.Add(target);
			Controls.Add(buttons);
			AcceptButton = ok;
			CancelButton = cancel;
		}

		/// <summary>
		/// Where to print when not where the first job printed.
		/// </summary>
		public Peer PreferredPeer { get; set; }

		public string PreferredPrinterName { get; set; }

		/// <summary>
		/// The messages of the reprint, after OK.
		/// </summary>
		public PmtMessage[] ReprintMessages { get; private set; }

		/// <summary>
		/// The preferred target, else the job's default, else where the first job is to print.
		/// </summary>
		private Peer DefaultPeer
		{
			get { return PreferredPeer ?? m_job.DefaultServer ?? m_job.Reprints.Select(r => r.TargetServer).FirstOrDefault(); }
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			m_server.Text = DefaultPeer == null ? Utils.LocalMachineName : DefaultPeer.GetFullName();
			m_printer.Text = new[] { PreferredPrinterName, m_job.DefaultPrinter }.Concat(m_job.Reprints.Select(r => r.TargetPrinter)).FirstOrDefault(p => !string.IsNullOrEmpty(p));
		}

		private Peer TargetPeer
		{
			get
			{
				string name = m_server.Text.Trim();
				if (DefaultPeer != null && Utils.EqualInvariantCultureIgnoreCase(DefaultPeer.GetFullName(), name))
					return DefaultPeer;
				return new Peer(name);
			}
		}

		/// <summary>
		/// The printers of the chosen computer, asked for once per computer.
		/// </summary>
		private void OnPrinterDropDown(object sender, EventArgs e)
		{
			if (m_printersOf == m_server.Text)
				return;
			m_printersOf = m_server.Text;
			m_printer.Items.Clear();
			try
			{
				ServerStatelessConnection connection = ReprintSupport.GetConnection(TargetPeer);
				XmlPrinters printers = connection == null ? null : XmlPrinters.Deserialize(connection.GetPrinters());
				foreach (PrintersPrintersList list in printers?.PrintersList ?? new PrintersPrintersList[0])
					m_printer.Items.AddRange((list.Printer ?? new PrintersPrintersListPrinter[0]).Where(p => p != null).Select(p => (object)p.Name).ToArray());
			}
			catch (Exception)
			{
			}
		}

		private void OnReprintClick(object sender, EventArgs e)
		{
			Peer peer = TargetPeer;
			string printer = m_printer.Text.Trim();
			Cursor = Cursors.WaitCursor;
			try
			{
				ServerStatelessConnection connection = ReprintSupport.GetConnection(peer);
				if (connection == null)
				{
					Refuse(string.Format(Properties.Resources.NoDataService, BtStrings.IDS_DATASERVICE_NAME, peer.GetFullName()));
					return;
				}
				if (!string.IsNullOrEmpty(m_job.ConnectionString) && !ServerStatelessConnection.AreDatasourceAndDatabaseEquivalent(m_job.ConnectionString, connection.ConnectionString))
				{
					Refuse(string.Format(Properties.Resources.OtherDatabase, BtStrings.IDS_DATASERVICE_NAME, peer.GetFullName()));
					return;
				}
				if (!Validated(connection))
					return;
				m_job.SetTargetForAllPrintJobs(peer, printer);
				ReprintMessages = Resubmit(connection, printer);
			}
			catch (Exception ex)
			{
				ReprintMessages = new[] { UiHelper.CreateError(BtStrings.IDS_REPRINT_FAIL + ": " + ex.Message, MsgNum.IDSCR_REPRINT_ERROR) };
			}
			finally
			{
				Cursor = Cursors.Default;
			}
			m_job.Messages = ReprintMessages;
			DialogResult = DialogResult.OK;
		}

		private void Refuse(string text)
		{
			MessageBox.Show(this, text, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Has the service check each job; what it finds is shown, and the user goes on or not
		/// (not at all when the service enforces its checks or refuses reprints).
		/// </summary>
		private bool Validated(ServerStatelessConnection connection)
		{
			List<PmtMessage> problems = new List<PmtMessage>();
			bool enforced = false;
			foreach (ReprintInfo reprint in m_job.Reprints)
			{
				string xml = ReprintSupport.Validate(connection, reprint.PrintJobId, Guid.NewGuid());
				if (string.IsNullOrEmpty(xml))
				{
					problems.Add(UiHelper.CreateError(reprint.JobName + ": " + string.Format(BtStrings.IDS_REPRINT_ERROR_NO_RESPONSE, BtStrings.IDS_DATASERVICE_NAME), MsgNum.IDSCR_REPRINT_ERROR));
					continue;
				}
				XmlValidationResult valid = XmlValidationResult.Deserialize(xml);
				List<string> found = new List<string>();
				if (!valid.ReprintAllowed)
					found.Add(string.Format(BtStrings.IDS_REPRINT_DENY, BtStrings.IDS_DATASERVICE_NAME));
				if (!valid.HasLabelData)
					found.Add(BtStrings.IDS_UNABLE_TO_REPRINT_NO_LABEL_DATA);
				if (!valid.Exists && !valid.FormatBlobInDatabase)
					found.Add(BtStrings.IDS_VALIDATE_FILE + ": " + valid.Name);
				if (valid.ChecksumDiff != null)
					found.Add(BtStrings.IDS_THE_ORIGINAL_LABEL_FORMAT_FILE_HAS_BEEN_MODIFIED + ": " + valid.Name);
				foreach (FlaggedObjectType flagged in valid.FlaggedObjects ?? new FlaggedObjectType[0])
					found.Add(BtStrings.IDS_PREVIEW_VALIDATE_DATA_SOURCED_PICTURE + ": " + flagged.Name);
				enforced |= !valid.ReprintAllowed || found.Count > 0 && valid.EnforceValidation;
				problems.AddRange(found.Select(text => UiHelper.CreateError(reprint.JobName + ": " + text, MsgNum.IDSCR_VALIDATE_FAILED)));
			}
			if (problems.Count == 0)
				return true;
			using (ReprintValidationDialog dialog = new ReprintValidationDialog(problems, enforced))
				return dialog.ShowDialog(this) == DialogResult.OK && !enforced;
		}

		/// <summary>
		/// Sends the jobs to the printer through the service; the service's messages and each job's
		/// success come back.
		/// </summary>
		private PmtMessage[] Resubmit(ServerStatelessConnection connection, string printer)
		{
			XmlResubmit request = new XmlResubmit();
			request.PrintJobs = m_job.Reprints.Select(r => new ResubmitPrintJob
			{
				Id = r.PrintJobId,
				Printer = printer,
				Labels = r.LabelIds == null ? null : r.LabelIds.Select(id => new ResubmitPrintJobLabelsLabel { Value = id }).ToArray()
			}).ToArray();
			string xml = connection.Resubmit(XmlResubmit.Serialize(request), Guid.NewGuid());
			if (string.IsNullOrEmpty(xml))
				return new[] { UiHelper.CreateError(string.Format(BtStrings.IDS_REPRINT_ERROR_NO_RESPONSE, BtStrings.IDS_DATASERVICE_NAME), MsgNum.IDSCR_REPRINT_ERROR) };
			XmlResubmitResult result = XmlResubmitResult.Deserialize(xml);
			List<PmtMessage> messages = new List<PmtMessage>();
			if (result.Request != null && result.Request.Messages != null)
				messages.AddRange(result.Request.Messages);
			for (int i = 0; i < m_job.Reprints.Count; i++)
			{
				PmtResult job = result.Jobs != null && i < result.Jobs.Length ? result.Jobs[i] : null;
				m_job.Reprints[i].WasJobSuccessfullyPrinted = job != null && job.Success;
				if (job != null && job.Messages != null)
					messages.AddRange(job.Messages);
			}
			return messages.ToArray();
		}
	}
}

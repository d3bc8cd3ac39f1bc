using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Seagull.BtSystem.Network;
using Seagull.BtSystem.Server;

namespace Seagull.BtSystem.Reprint
{
	/// <summary>
	/// One logged print job to print again: all its labels (LabelIds null) or the ones listed, and
	/// where it printed and is to print.
	/// </summary>
	public class ReprintInfo
	{
		internal ReprintInfo(int printJobId, int[] labelIds, string jobName, Peer server, string printer)
		{
			PrintJobId = printJobId;
			LabelIds = labelIds;
			JobName = jobName;
			TargetServer = server;
			TargetPrinter = printer;
		}

		public int PrintJobId { get; private set; }
		public int[] LabelIds { get; private set; }
		public string JobName { get; private set; }
		public Peer TargetServer { get; internal set; }
		public string TargetPrinter { get; internal set; }
		public bool WasJobSuccessfullyPrinted { get; internal set; }
	}

	/// <summary>
	/// The jobs (or labels of jobs) of one reprint, all from the system database the program reads.
	/// </summary>
	public abstract class ReprintJobBase
	{
		private readonly List<ReprintInfo> m_reprints = new List<ReprintInfo>();

		/// <summary>
		/// The system database the jobs were logged in; a data service that reprints must use it.
		/// </summary>
		public abstract string ConnectionString { get; }

		public Peer DefaultServer { get; set; }

		public string DefaultPrinter { get; set; }

		public ReadOnlyCollection<ReprintInfo> Reprints
		{
			get { return m_reprints.AsReadOnly(); }
		}

		/// <summary>
		/// The messages of the last reprint, for its results dialog.
		/// </summary>
		internal PmtMessage[] Messages { get; set; }

		public bool ContainsReprint(int printJobId)
		{
			return m_reprints.Exists(r => r.PrintJobId == printJobId);
		}

		/// <summary>
		/// True when a reprint of the job already holds all these labels (a whole job holds all).
		/// </summary>
		public bool ContainsReprint(int printJobId, int[] labelIds)
		{
			return m_reprints.Exists(r => r.PrintJobId == printJobId && (r.LabelIds == null || labelIds != null && labelIds.All(r.LabelIds.Contains)));
		}

		public void AddReprint(int printJobId, int[] labelIds, string jobName, Peer server, string printer)
		{
			m_reprints.Add(new ReprintInfo(printJobId, labelIds, jobName, server, printer));
		}

		public void AddReprint(int printJobId, string jobName, Peer server, string printer)
		{
			AddReprint(printJobId, null, jobName, server, printer);
		}

		public void SetTargetForAllPrintJobs(Peer server, string printer)
		{
			foreach (ReprintInfo reprint in m_reprints)
			{
				reprint.TargetServer = server;
				reprint.TargetPrinter = printer;
			}
		}
	}
}

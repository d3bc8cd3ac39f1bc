/*
 * Collects reprint requests from print-job history records and runs them through the reprint
 * dialog. Each AddReprint overload loads the PrintJob by ID from the shared XPO connection. It
 * seeds DefaultServer and DefaultPrinter from the first job added, skips entries already queued,
 * and hands the IDs, job name, original server peer and printer to the base class. Execute checks
 * reprint permission, shows the dialog, shows a results dialog when messages come back, and
 * triggers the application's auto-refresh.
 */
using Seagull.BtSystem.Reprint;
using Seagull.DataViewer.DataAccess;
using Seagull.BtSystem.Network;
using Seagull.BtSystem.Server;
using Seagull.DataViewer.BarTender.Reprint;
using Seagull.DataViewer.BarTender.Reprint.View;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.SerializableEnums;
using System.Windows.Forms;


namespace Seagull.DataViewer.BarTender
{
	public class ReprintJob : ReprintJobBase
	{
		public override string ConnectionString
		{
			get
			{
				return XpoDbConnection.Instance.ConnectionString.ToString();
			}
		}

		private Peer GetOriginalPeer( PrintJob printJob )
		{
			// The domain flag is derived from the job's domain, so an empty or null domain yields
			// a peer marked as not domain-joined.
			return new Peer( printJob.ServerName, printJob.Domain, !string.IsNullOrEmpty( printJob.Domain ), null );
		}

		public void AddReprint( LabelDetails labelDetails, int[] labelIds )
		{
			PrintJob printJob = XpoDbConnection.Instance.GetObjectByKey<PrintJob>( labelDetails.PrintJobID );
			Peer originalPeer = GetOriginalPeer( printJob );

			// Only the first added job sets the defaults; later jobs from other servers or
			// printers keep the earlier values.
			if ( DefaultServer == null )
			{
				DefaultServer = originalPeer;
			}

			if ( string.IsNullOrEmpty( DefaultPrinter ) )
			{
				DefaultPrinter = printJob.PrinterName;
			}

			// The duplicate check comes after the defaults, so repeating a call adds nothing but
			// still fills any unset default.
			if ( ContainsReprint( labelDetails.PrintJobID, labelIds ) )
			{
				return;
			}

			AddReprint( labelDetails.PrintJobID, labelIds, printJob.JobName, originalPeer, printJob.PrinterName );
		}

		public void AddReprint( LabelObject labelObject, int[] labelIds )
		{
			PrintJob printJob = XpoDbConnection.Instance.GetObjectByKey<PrintJob>( labelObject.PrintJobID );
			Peer originalPeer = GetOriginalPeer( printJob );

			if ( DefaultServer == null )
			{
				DefaultServer = originalPeer;
			}

			if ( string.IsNullOrEmpty( DefaultPrinter ) )
			{
				DefaultPrinter = printJob.PrinterName;
			}

			if ( ContainsReprint( labelObject.PrintJobID, labelIds ) )
			{
				return;
			}

			AddReprint( labelObject.PrintJobID, labelIds, printJob.JobName, originalPeer, printJob.PrinterName );
		}

		public void AddReprint( LabelObject labelObject )
		{
			PrintJob printJob = XpoDbConnection.Instance.GetObjectByKey<PrintJob>( labelObject.PrintJobID );
			Peer originalPeer = GetOriginalPeer( printJob );

			if ( DefaultServer == null )
			{
				DefaultServer = originalPeer;
			}

			if ( string.IsNullOrEmpty( DefaultPrinter ) )
			{
				DefaultPrinter = printJob.PrinterName;
			}

			// A single label is wrapped into a one-element ID array, matching the form used by the
			// array overloads.
			if ( ContainsReprint( labelObject.PrintJobID, new int[] { labelObject.PrintedLabelID } ) )
			{
				return;
			}

			AddReprint( labelObject.PrintJobID, new int[] { labelObject.PrintedLabelID }, printJob.JobName,
				originalPeer, printJob.PrinterName );
		}

		public void AddReprint( DataAccess.Label label )
		{
			PrintJob printJob = XpoDbConnection.Instance.GetObjectByKey<PrintJob>( label.PrintJobID );
			Peer originalPeer = GetOriginalPeer( printJob );

			if ( DefaultServer == null )
			{
				DefaultServer = originalPeer;
			}

			if ( string.IsNullOrEmpty( DefaultPrinter ) )
			{
				DefaultPrinter = printJob.PrinterName;
			}

			if ( ContainsReprint( label.PrintJobID, new int[] { label.PrintedLabelID } ) )
			{
				return;
			}

			AddReprint( label.PrintJobID, new int[] { label.PrintedLabelID }, printJob.JobName, originalPeer,
				printJob.PrinterName );
		}

		public void AddReprint( PrintJobSummary jobSummary )
		{
			// Resolves the summary to its full PrintJob record and reuses the whole-job overload.
			PrintJob printJob = XpoDbConnection.Instance.GetObjectByKey<PrintJob>( jobSummary.PrintJobID );

			AddReprint( printJob );
		}

		public void AddReprint( PrintJob printJob )
		{
			Peer originalPeer = GetOriginalPeer( printJob );

			if ( DefaultServer == null )
			{
				DefaultServer = originalPeer;
			}

			if ( string.IsNullOrEmpty( DefaultPrinter ) )
			{
				DefaultPrinter = printJob.PrinterName;
			}

			// The whole-job check uses only the job ID.
			if ( ContainsReprint( printJob.PrintJobID ) )
			{
				return;
			}

			AddReprint( printJob.PrintJobID, printJob.JobName, originalPeer, printJob.PrinterName );
		}

		public bool Execute()
		{
			// Without permission, returns false without showing any dialog, the same result as a
			// failure below.
			if ( !SecuritySupport.HasReprintPermission() )
			{
				return false;
			}

			try
			{
				ReprintDialog reprintDialog = new ReprintDialog( this );
				DialogResult result = reprintDialog.ShowDialog();

				if ( result == DialogResult.OK )
				{
					PmtMessage[] messages = reprintDialog.ReprintMessages;

					// A results dialog is shown only when the reprint produced at least one
					// message.
					if ( messages != null && messages.Length > 0 )
					{
						Form results = ReprintDialog.SupportDialogProvider.CreateResultsDialog( this );
						results.ShowDialog();
					}

					// Refresh happens only after OK; a cancelled dialog still returns true with no
					// refresh.
					GeneralPreferences.DoAutoRefresh();
				}
			}
			catch
			{
				// Any exception from the dialogs is swallowed and reported as false.
				return false;
			}

			return true;
		}

	}
}

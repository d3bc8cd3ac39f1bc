using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using Maestro.Library;
using Maestro.Library.Networking;
using Maestro.Library.Scripting;
using Xunit;

namespace Maestro.Tests
{
	[CollectionDefinition("Maestro service", DisableParallelization = true)]
	public class MaestroServiceCollection
	{
	}

	/// <summary>
	/// A console's requests to the print server over TCP. The stand-in spooler holds the printers
	/// "Shipping Labels" (jobs 1 "Pallet 17" and 2 "Pallet 18") and "Office Laser".
	/// </summary>
	[Collection("Maestro service")]
	public class PrintServerTests : IClassFixture<MaestroServiceProcess>
	{
		readonly MaestroServiceProcess _service;

		public PrintServerTests(MaestroServiceProcess service)
		{
			_service = service;
		}

		NetworkDataSet.PrintersRow Printer(string name)
		{
			return _service.GetNetworkDataSet(NetworkDataType.Printers).Printers.FirstOrDefault(p => p.PrinterName == name);
		}

		static byte[] Script(string printer, params string[] commands)
		{
			XScript script = new XScript();
			script.BeginScript("PrintScript", "1.0");
			script.WriteStartElement("Printer");
			script.WriteAttribute("name", printer);
			foreach (string command in commands)
			{
				string[] parts = command.Split('=');
				if (parts.Length > 1)
					script.WriteElement(parts[0], parts[1]);
				else
					script.WriteElement(command);
			}
			script.WriteEndElement("Printer");
			script.EndScript();
			return script.Script;
		}

		[Fact]
		public void NetworkDataSetShowsThisComputerItsPrintersAndJobs()
		{
			NetworkDataSet nds = _service.GetNetworkDataSet(NetworkDataType.Computers | NetworkDataType.Printers | NetworkDataType.Jobs);

			NetworkDataSet.ComputersRow computer = nds.FindComputerByName(Dns.GetHostName());
			Assert.NotNull(computer);
			Assert.Equal("ServiceRunning", computer.Status);
			NetworkDataSet.PrintersRow labels = nds.Printers.Single(p => p.PrinterName == "Shipping Labels");
			Assert.Equal(computer.ComputerGuid, labels.ComputerGuid);
			Assert.Contains(nds.Jobs, j => j.DocumentName == "Pallet 17" && j.PrinterGuid == labels.PrinterGuid && j.SpoolerID == 1);
		}

		[Fact]
		public void PrintScriptPausesResumesRenamesPrinterAndCancelsJob()
		{
			string guid = Printer("Office Laser").PrinterGuid;
			Func<bool> paused = () => _service.GetNetworkDataSet(NetworkDataType.Printers).FindPrinterStatus(guid).Paused;

			_service.Proxy.ExecutePrintScript(Script("Office Laser", "Printer.Pause"));
			MaestroServiceProcess.WaitFor(paused, "the printer was not paused");
			_service.Proxy.ExecutePrintScript(Script("Office Laser", "Printer.Resume"));
			MaestroServiceProcess.WaitFor(() => !paused(), "the printer was not resumed");

			_service.Proxy.ExecutePrintScript(Script("Office Laser", "Printer.Name.Set=Front Laser"));
			MaestroServiceProcess.WaitFor(() => _service.GetNetworkDataSet(NetworkDataType.Printers).FindPrinter(guid).PrinterName == "Front Laser", "the printer was not renamed");
			_service.Proxy.ExecutePrintScript(Script("Front Laser", "Printer.Name.Set=Office Laser"));

			XScript cancel = new XScript();
			cancel.BeginScript("PrintScript", "1.0");
			cancel.WriteStartElement("Printer");
			cancel.WriteAttribute("name", "Shipping Labels");
			cancel.WriteStartElement("Job");
			cancel.WriteAttribute("id", "2");
			cancel.WriteElement("Job.Cancel");
			cancel.WriteEndElement("Job");
			cancel.WriteEndElement("Printer");
			cancel.EndScript();
			_service.Proxy.ExecutePrintScript(cancel.Script);
			MaestroServiceProcess.WaitFor(() =>
			{
				NetworkDataSet nds = _service.GetNetworkDataSet(NetworkDataType.Jobs);
				NetworkDataSet.JobsRow job = nds.Jobs.FirstOrDefault(j => j.DocumentName == "Pallet 18");
				NetworkDataSet.JobStatusRow status = job == null ? null : nds.FindJobStatus(job.JobGuid);
				return status != null && ((status.StatusFlags & 1) != 0 || status.Finalized);
			}, "the job was not cancelled");
		}

		[Fact]
		public void BadScriptCommandComesBackAsScriptError()
		{
			PrintScriptFailException failure = Assert.Throws<PrintScriptFailException>(() => _service.Proxy.ExecutePrintScript(Script("Shipping Labels", "Printer.Explode")));

			string exception = Assert.Single(failure.Exceptions);
			Assert.Contains("Name=\"Printer.Explode\"", exception);
			Assert.Contains("<Category ID=\"Printer\">", exception);
		}

		// A printer that cannot be opened fails once: its commands are not run.
		[Fact]
		public void UnknownPrinterGivesOneAccessError()
		{
			PrintScriptFailException failure = Assert.Throws<PrintScriptFailException>(() => _service.Proxy.ExecutePrintScript(Script("No Such Printer", "Printer.Pause", "Printer.Resume")));

			Assert.Contains("Could not open No Such Printer on ", Assert.Single(failure.Exceptions));
		}

		// A job that cannot be opened (here: no printer is open) is reported as a job error; its
		// commands are not run.
		[Fact]
		public void JobThatCannotBeOpenedGivesOneJobError()
		{
			XScript script = new XScript();
			script.BeginScript("PrintScript", "1.0");
			script.WriteStartElement("Job");
			script.WriteAttribute("id", "1");
			script.WriteElement("Job.Cancel");
			script.WriteEndElement("Job");
			script.EndScript();

			PrintScriptFailException failure = Assert.Throws<PrintScriptFailException>(() => _service.Proxy.ExecutePrintScript(script.Script));

			string exception = Assert.Single(failure.Exceptions);
			Assert.Contains("Name=\"Job\"", exception);
			Assert.Contains("<Category ID=\"Job\">", exception);
		}

		[Fact]
		public void FilesArePutGotAndDeleted()
		{
			string remotePath = "%TRANSFER%\\" + Guid.NewGuid().ToString("N") + ".txt";
			string local = Path.GetTempFileName();
			try
			{
				File.WriteAllText(local, "label data");
				FileTransfer put = new FileTransfer(remotePath);
				put.LoadLocalFile(local);
				_service.Proxy.PutFile(put);

				FileTransfer got = new FileTransfer(remotePath);
				_service.Proxy.GetFile(ref got);
				got.SaveLocalFile(local);
				Assert.Equal("label data", File.ReadAllText(local));

				_service.Proxy.DeleteFile(remotePath);
				Assert.Throws<FileNotFoundException>(() => _service.Proxy.DeleteFile(remotePath));
				Assert.Throws<InvalidFileTransferPathException>(() => _service.Proxy.PutFile(new FileTransfer("/etc/motd")));
			}
			finally
			{
				File.Delete(local);
			}
		}

		[Fact]
		public void RoutedEventReachesConfiguredSmtpTarget()
		{
			using (SmtpListener smtp = new SmtpListener())
			{
				NetworkDataSet settings = new NetworkDataSet();
				NetworkDataSet.EventSettingsRow target = settings.EventSettings.NewEventSettingsRow();
				target.TargetName = "Mail";
				target.ChannelInformation = "<Channel Name='SMTP'><Configuration><SMTP Server='127.0.0.1' User='maestro' Password='secret'/>" +
					"<Mail To='admin@example.com' From='maestro@example.com' Subject='{Message}' Body='From {Computer.Name}' Cc='' Bcc='' Importance='Automatic' Encoding='us-ascii'/></Configuration></Channel>";
				target.Enabled = true;
				target.Deleted = false;
				target.LastUpdatedTicks = TimestampProvider.GetCurrentTimeTicks();
				settings.EventSettings.AddEventSettingsRow(target);
				_service.Proxy.UpdateNetworkDataSet(settings, NetworkDataType.EventSettings, new System.Collections.Hashtable());
				try
				{
					EventParameters context = new EventParameters();
					context.Set("Computer.Name", "PRINTHOST");
					string mail = null;
					// The service takes up new event settings within a few seconds; mails of other
					// events (its own start) may come first.
					for (int i = 0; i < 10 && (mail == null || !mail.Contains("PRINTHOST")); i++)
					{
						_service.Proxy.RouteEvent(1, context.GetXml());
						mail = smtp.WaitForMail(2000);
					}
					Assert.NotNull(mail);
					Assert.Contains("Subject: Service started on PRINTHOST", mail);
					Assert.Contains("admin@example.com", mail);
				}
				finally
				{
					// The settings stay in the service's database: the target is taken off again.
					target.Deleted = true;
					target.LastUpdatedTicks = TimestampProvider.GetCurrentTimeTicks();
					_service.Proxy.UpdateNetworkDataSet(settings, NetworkDataType.EventSettings, new System.Collections.Hashtable());
				}
			}
		}
	}
}

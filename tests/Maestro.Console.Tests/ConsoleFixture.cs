using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Maestro;
using Maestro.Application;
using Maestro.Library.Networking;
using Xunit;

namespace Maestro.Console.Tests
{
	[CollectionDefinition("Console")]
	public class ConsoleCollection : ICollectionFixture<ConsoleFixture>
	{
	}

	/// <summary>
	/// The security service and the Maestro service from out/ on free 127.0.0.1 ports, with the
	/// registry in a temp folder this process shares, and the console started by its own Main on a
	/// window thread of this process.
	/// </summary>
	public sealed class ConsoleFixture : IDisposable
	{
		static readonly string TempFolder = Path.Combine(Path.GetTempPath(), "maestro-console-tests-" + Process.GetCurrentProcess().Id);
		public static readonly string OutFolder;

		Process _securityService;
		Process _service;
		Thread _windowThread;

		static ConsoleFixture()
		{
			Directory.CreateDirectory(TempFolder);
			// Mono keeps LocalMachine under MONO_REGISTRY_PATH and CurrentUser under $HOME/.mono (HOME
			// is set by the run settings).
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(TempFolder, "registry"));
			string folder = Path.GetDirectoryName(typeof(ConsoleFixture).Assembly.Location);
			while (!File.Exists(Path.Combine(folder, "out", "Maestro.Service.exe")))
				folder = Path.GetDirectoryName(folder);
			OutFolder = Path.Combine(folder, "out");
		}

		public ConsoleFixture()
		{
			try
			{
				// Both ports are taken before either service starts, so they differ.
				int securityPort = FreePort(), servicePort = FreePort(securityPort);
				SecuritySettings = Path.Combine(TempFolder, "security.settings");
				File.WriteAllText(SecuritySettings, "");
				_securityService = Start("mono", string.Format("{0} {1} {2}", Path.Combine(OutFolder, "SecurityService.exe"), securityPort, SecuritySettings));
				Environment.SetEnvironmentVariable("SEAGULL_SECURITY_URL", string.Format("tcp://127.0.0.1:{0}/SecurityService", securityPort));

				Channel.SetPort(servicePort);
				_service = Start("mono", string.Format("/usr/lib/mono/4.5/mono-service.exe -l:{0} -d:{1} {1}/Maestro.Service.exe", Path.Combine(TempFolder, "service.lock"), OutFolder));
				Proxy = new PrintManagerProxy("127.0.0.1");
				WaitFor(() => { try { return Proxy.GetProtocolVersion() != null; } catch (Exception) { return false; } }, "the service did not open its channel");

				// The console as its Main starts it: the permission check, then the main window.
				_windowThread = new Thread(delegate () { typeof(MainForm).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] }); });
				_windowThread.SetApartmentState(ApartmentState.STA);
				_windowThread.Start();
				WaitFor(() => MainForm.Instance != null && MainForm.Instance.IsHandleCreated, "the main window did not open");
				Window = MainForm.Instance;
			}
			catch (Exception)
			{
				Dispose();
				throw;
			}
		}

		public MainForm Window { get; private set; }
		public PrintManagerProxy Proxy { get; private set; }
		public string SecuritySettings { get; private set; }

		static int FreePort(int other = 0)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			if (port == other)
				port = FreePort(other);
			listener.Stop();
			return port;
		}

		static Process Start(string program, string arguments)
		{
			ProcessStartInfo start = new ProcessStartInfo(program, arguments);
			start.UseShellExecute = false;
			start.EnvironmentVariables["MONO_IOMAP"] = "all";
			return Process.Start(start);
		}

		/// <summary>
		/// Runs on the window's thread; a dialog the action opens blocks until it is answered.
		/// </summary>
		public void Run(Action action)
		{
			Window.Invoke(action);
		}

		public T Get<T>(Func<T> read)
		{
			return (T)Window.Invoke(read);
		}

		// Met once is enough: a console answer fetched before the service's change can still put
		// back an older value for a moment.
		public static void WaitFor(Func<bool> condition, string failure)
		{
			bool met = condition();
			for (int i = 0; i < 150 && !met; i++)
			{
				Thread.Sleep(200);
				met = condition();
			}
			Assert.True(met, failure);
		}

		/// <summary>
		/// Answers the next dialog of the given type (opened by an action that Run blocks on) and
		/// records its text.
		/// </summary>
		public DialogWatch Answer<TForm>(Action<TForm> answer, Func<TForm, bool> match = null) where TForm : Form
		{
			DialogWatch watch = new DialogWatch();
			ThreadPool.QueueUserWorkItem(delegate
			{
				for (int i = 0; i < 300 && !watch.Answered; i++)
				{
					Thread.Sleep(100);
					Window.BeginInvoke((MethodInvoker)delegate
					{
						foreach (Form form in new ArrayList(System.Windows.Forms.Application.OpenForms))
						{
							if (!watch.Answered && form is TForm && form != Window && form.Visible && form.Modal && form.IsHandleCreated && (match == null || match((TForm)form)))
							{
								watch.Answered = true;
								watch.Text = form.Text + "|" + AllText(form);
								form.BeginInvoke((MethodInvoker)delegate
								{
									try
									{
										answer((TForm)form);
									}
									catch (Exception e)
									{
										// Closed, so the action that opened it goes on and the test fails.
										watch.Error = e;
										form.Close();
									}
								});
							}
						}
					});
				}
			});
			return watch;
		}

		/// <summary>
		/// Answers the console's next message box (MessageUtility).
		/// </summary>
		public DialogWatch AnswerMessage(DialogResult result)
		{
			return Answer<Form>(form => form.DialogResult = result, form => form.GetType().Name == "MessageForm");
		}

		static string AllText(Control control)
		{
			string text = control.Text;
			foreach (Control child in control.Controls)
				text += "|" + AllText(child);
			return text;
		}

		public static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
		}

		public NetworkDataSet Data
		{
			get { return DataManager.Instance.Data; }
		}

		public NetworkDataSet.PrintersRow Printer(string name)
		{
			foreach (NetworkDataSet.PrintersRow row in Data.Printers)
			{
				if (row.PrinterName == name)
					return row;
			}
			return null;
		}

		public void Dispose()
		{
			try
			{
				if (Window != null)
					Window.Invoke((MethodInvoker)delegate { Window.Close(); });
				_windowThread.Join(20000);
			}
			catch (Exception)
			{
			}
			foreach (Process process in new Process[] { _service, _securityService })
			{
				if (process == null)
					continue;
				if (!process.HasExited)
				{
					using (Process kill = Process.Start("kill", "-TERM " + process.Id))
						kill.WaitForExit();
					if (!process.WaitForExit(20000))
						process.Kill();
				}
				process.Dispose();
			}
			Directory.Delete(TempFolder, true);
			string home = Environment.GetEnvironmentVariable("HOME");
			if (home.StartsWith(Path.GetTempPath()) && Directory.Exists(home))
				Directory.Delete(home, true);
		}
	}

	public class DialogWatch
	{
		public volatile bool Answered;
		public string Text;
		public Exception Error;
	}
}

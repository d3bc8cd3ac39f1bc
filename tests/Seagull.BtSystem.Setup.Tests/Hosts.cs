using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting.Channels;
using System.Windows.Forms;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.Server.Tests;
using Seagull.Security;

namespace Seagull.BtSystem.Setup.Tests
{
	/// <summary>
	/// The data service (a temp copy run under mono-service on free ports, see ServiceHost) and the
	/// security service stand-in, in this process, on free 127.0.0.1 ports; the client library is
	/// pointed at the data service's port.
	/// </summary>
	public sealed class Services : IDisposable
	{
		public readonly ServiceHost Host = new ServiceHost();
		readonly string m_securitySettings = Path.GetTempFileName();
		readonly IChannel m_security;

		public Services()
		{
			Host.Start();
			ServerStatelessConnection.Settings["TcpPortDataService"] = Host.Port;
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			m_security = SecurityService.SecurityService.Start(port, m_securitySettings);
			Environment.SetEnvironmentVariable(SecurityManager.UrlVariable, "tcp://127.0.0.1:" + port + "/SecurityService");
		}

		/// <summary>
		/// Gives the data service this database, set up or not, through the client.
		/// </summary>
		public void SetDatabase(string connectionString, bool setUp)
		{
			ServiceClientHelper helper = new ServiceClientHelper();
			if (!helper.Connect() || !helper.SetConnectionString(connectionString))
				throw new InvalidOperationException("The data service did not take the connection string.");
			helper.Settings.SystemDbIsSetup = setUp;
			if (!helper.SubmitServiceProperties())
				throw new InvalidOperationException("The data service did not take its settings.");
		}

		public XmlDataService Read()
		{
			return new ServerStatelessConnection(new Network.Peer("localhost")).GetDataServiceOptions(false, -1);
		}

		public void Dispose()
		{
			ChannelServices.UnregisterChannel(m_security);
			File.Delete(m_securitySettings);
			Host.Dispose();
		}
	}

	[Xunit.CollectionDefinition("services")]
	public class ServicesCollection : Xunit.ICollectionFixture<Services>
	{
	}

	/// <summary>
	/// Runs a modal window's message loop with a script: the script runs once the window of type T
	/// is shown; message boxes that open meanwhile are closed and their texts kept.
	/// </summary>
	public sealed class FormDriver<T> : IDisposable where T : Form
	{
		public readonly List<string> Messages = new List<string>();
		readonly Timer m_timer = new Timer();
		readonly Timer m_boxes = new Timer();
		readonly DateTime m_end = DateTime.Now.AddSeconds(60);
		Action<T> m_script;
		Exception m_failure;

		public FormDriver(Action<T> script)
		{
			m_script = script;
			m_timer.Interval = 100;
			m_timer.Tick += OnTick;
			m_timer.Start();
			// A timer's handler is not entered again while it runs, so boxes opened by the script
			// are closed by another timer.
			m_boxes.Interval = 100;
			m_boxes.Tick += OnBoxesTick;
			m_boxes.Start();
		}

		void OnBoxesTick(object sender, EventArgs e)
		{
			foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
			{
				FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
				if (text != null)
				{
					Messages.Add((string)text.GetValue(form));
					form.Close();
				}
				else if (DateTime.Now > m_end)
				{
					form.Close();
				}
			}
		}

		void OnTick(object sender, EventArgs e)
		{
			T window = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
			if (window == null || m_script == null)
				return;
			Action<T> script = m_script;
			m_script = null;
			try
			{
				script(window);
			}
			catch (Exception ex)
			{
				m_failure = ex;
				window.Close();
			}
		}

		/// <summary>
		/// Throws what the script threw.
		/// </summary>
		public void Check()
		{
			if (m_failure != null)
				throw new Exception("The script failed: " + m_failure.Message, m_failure);
			if (m_script != null)
				throw new Exception("The window was never shown; messages: " + string.Join(" | ", Messages));
		}

		/// <summary>
		/// Lets the window handle its messages for a while (timers, threads reporting back).
		/// </summary>
		public static void Pump(int milliseconds, Func<bool> until)
		{
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			while (DateTime.Now < end && !until())
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
		}

		public void Dispose()
		{
			m_timer.Dispose();
			m_boxes.Dispose();
		}
	}
}

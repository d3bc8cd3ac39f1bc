using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Maestro.Tests
{
	/// <summary>
	/// SMTP listener on 127.0.0.1 at the given port (25 for the service, whose config names no
	/// other); it accepts every command and keeps the data of each mail. EventSystem.Tests shares it.
	/// </summary>
	sealed class SmtpListener : IDisposable
	{
		readonly TcpListener _listener;
		readonly BlockingCollection<string> _mails = new BlockingCollection<string>();

		public SmtpListener(int port = 25)
		{
			_listener = new TcpListener(IPAddress.Loopback, port);
			_listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		public string WaitForMail(int milliseconds)
		{
			string mail;
			return _mails.TryTake(out mail, milliseconds) ? mail : null;
		}

		void Serve()
		{
			try
			{
				while (true)
				{
					using (TcpClient client = _listener.AcceptTcpClient())
					using (NetworkStream stream = client.GetStream())
					{
						StreamReader reader = new StreamReader(stream, Encoding.ASCII);
						StreamWriter writer = new StreamWriter(stream, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
						writer.WriteLine("220 localhost");
						StringBuilder data = null;
						string line;
						while ((line = reader.ReadLine()) != null)
						{
							if (data != null)
							{
								if (line == ".")
								{
									_mails.Add(data.ToString());
									data = null;
									writer.WriteLine("250 OK");
								}
								else
									data.AppendLine(line);
							}
							else if (line.StartsWith("DATA", StringComparison.OrdinalIgnoreCase))
							{
								data = new StringBuilder();
								writer.WriteLine("354 Send data");
							}
							else if (line.StartsWith("QUIT", StringComparison.OrdinalIgnoreCase))
							{
								writer.WriteLine("221 Bye");
								break;
							}
							else
								writer.WriteLine("250 OK");
						}
					}
				}
			}
			catch (Exception)
			{
				// The listener was stopped.
			}
		}

		public void Dispose()
		{
			_listener.Stop();
		}
	}
}

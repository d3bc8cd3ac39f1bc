using System;
using Microsoft.Win32;

namespace Maestro.Library.Networking
{
	/// <summary>
	/// Where the print server listens: the TCP port (registry Root:Settings "Port"), the local IPC
	/// pipe and the remoting object name.
	/// </summary>
	public static class Channel
	{
		public const int DefaultPort = 8360;
		public const string Pipe = "MaestroService";
		public const string Name = "PrintManagerService";

		public static int Port
		{
			get
			{
				using (RegistryKey key = RegistryUtility.OpenKey("Root:Settings"))
				{
					return RegistryUtility.GetInt(key, "Port", DefaultPort);
				}
			}
		}

		// Mono's TCP and IPC channels have no secure (Kerberos/NTLM) mode.
		public static bool Secure
		{
			get { return false; }
		}

		public static void SetPort(int port)
		{
			using (RegistryKey key = RegistryUtility.CreateKey("Root:Settings"))
			{
				key.SetValue("Port", port, RegistryValueKind.DWord);
			}
		}
	}
}

using System;
using System.IO;

namespace Maestro
{
	/// <summary>
	/// Names of the product and the paths of its programs, which sit beside this library.
	/// </summary>
	public static class Identity
	{
		public static class Product
		{
			public const string Name = "Maestro";
			public const string ShortName = "Maestro";
			public const string Guid = "6f1f3e2a-8d4b-4c51-9a47-2b0e5d7c9a13";
		}

		public static class Service
		{
			public const string Name = "MaestroService";
			public const string DisplayName = "Maestro Service";
		}

		public static class Component
		{
			public const string ServiceFile = "Maestro.Service.exe";

			private static string Directory
			{
				get { return Path.GetDirectoryName(typeof(Identity).Assembly.Location); }
			}

			public static string ApplicationPath
			{
				get { return Path.Combine(Directory, "Maestro.Application.exe"); }
			}

			public static string ServicePath
			{
				get { return Path.Combine(Directory, ServiceFile); }
			}

			public static string MessagePath
			{
				get { return Path.Combine(Directory, "Maestro.Messages.dll"); }
			}

			public static string HelpPath
			{
				get { return Path.Combine(Directory, "Maestro.chm"); }
			}
		}

		public static class RemoteUser
		{
			// Password of the local peer cache database.
			public const string Password = "Maestro";
		}
	}
}

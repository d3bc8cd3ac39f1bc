using System;

namespace Seagull.Interop
{
	/// <summary>
	/// Adds programs to, and removes them from, the Windows Firewall's authorized applications of
	/// the current profile. Where the firewall's COM server is absent there is nothing to change.
	/// </summary>
	public class FirewallManager
	{
		public void RegisterApplication(string path, string name)
		{
			dynamic applications = AuthorizedApplications();
			if (applications == null)
				return;
			dynamic application = Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwAuthorizedApplication"));
			application.ProcessImageFileName = path;
			application.Name = name;
			application.Enabled = true;
			applications.Add(application);
		}

		public void UnregisterApplication(string path)
		{
			dynamic applications = AuthorizedApplications();
			if (applications != null)
				applications.Remove(path);
		}

		private static object AuthorizedApplications()
		{
			Type type = Type.GetTypeFromProgID("HNetCfg.FwMgr");
			if (type == null)
				return null;
			dynamic manager = Activator.CreateInstance(type);
			return manager.LocalPolicy.CurrentProfile.AuthorizedApplications;
		}
	}
}

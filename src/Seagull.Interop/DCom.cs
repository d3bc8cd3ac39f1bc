using Microsoft.Win32;

namespace Seagull.Interop
{
	/// <summary>
	/// DCOM registration of an application: its AppID key (HKCR\AppID\{id}) and the key of its
	/// executable that points at it.
	/// </summary>
	public static class DCom
	{
		/// <summary>
		/// For a service, the AppID also names the service (LocalService) so COM starts it through
		/// the service manager.
		/// </summary>
		public static void RegisterApplication(string exeName, string appName, string appId, bool isService)
		{
			using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(@"AppID\" + appId))
			{
				key.SetValue(string.Empty, appName);
				if (isService)
					key.SetValue("LocalService", appName);
			}
			using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(@"AppID\" + exeName))
				key.SetValue("AppID", appId);
		}

		public static void UnregisterApplication(string exeName, string appId)
		{
			Registry.ClassesRoot.DeleteSubKeyTree(@"AppID\" + appId, false);
			Registry.ClassesRoot.DeleteSubKeyTree(@"AppID\" + exeName, false);
		}
	}
}

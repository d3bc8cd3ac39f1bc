using System;
using System.Security.Principal;
using System.Windows.Forms;
using Seagull.BtSystem.UI;
using Seagull.Security;

namespace Seagull.DataViewer
{
	/// <summary>
	/// The viewer's permission checks through the security service; a denial is told to the user here.
	/// </summary>
	public static class SecuritySupport
	{
		private static SecurityManager s_manager;

		/// <summary>
		/// The security client, created on first use and kept until Cleanup.
		/// </summary>
		public static SecurityManager SecurityManager
		{
			get
			{
				if (s_manager == null)
					s_manager = new SecurityManager();
				return s_manager;
			}
		}

		/// <summary>
		/// Running the reprint console is reprinting; the viewer reads the data server's database.
		/// </summary>
		public static bool HasRunPermission()
		{
			return HasPermission(GeneralPreferences.RunAsReprintConsole ? SecurityPermission.SubmitJob : SecurityPermission.DBAdminister);
		}

		/// <summary>
		/// A reprint submits the logged job again, as the console's reprint does.
		/// </summary>
		public static bool HasReprintPermission()
		{
			return HasPermission(SecurityPermission.SubmitJob);
		}

		public static void Cleanup()
		{
			if (s_manager != null)
			{
				s_manager.Dispose();
				s_manager = null;
			}
		}

		private static bool HasPermission(SecurityPermission permission)
		{
			bool granted;
			try
			{
				SecurityManager.ParentWindow = Application.OpenForms.Count == 0 ? IntPtr.Zero : Application.OpenForms[0].Handle;
				granted = SecurityManager.HasPermission(permission);
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message, UiHelper.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			if (!granted)
				SeagullMessage.Show(SeagullMessage.MsgNum.E_SECURITY_PERMISSION, WindowsIdentity.GetCurrent().Name,
					SecurityManager.SecurityPermissionText(permission), SecurityManager.SecurityApplicationText(permission));
			return granted;
		}
	}
}

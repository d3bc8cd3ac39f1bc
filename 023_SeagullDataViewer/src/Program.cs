using System;
using System.Windows.Forms;

using Seagull.Framework.About;

using Seagull.BtSystem.Client;

using Seagull.BtSystem.BtStringResources;

namespace Seagull.DataViewer
{
	/// <summary>
	/// Startup class
	/// </summary>
	public class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		private static void Main(string[] args)
		{
			// Specify a registry path used to store application settings
			Viewer.RegistryPath = @"Software\Seagull Scientific\System\Explorer\1.0";

			Application.EnableVisualStyles();
			// This must run before any window is created, including any the edition and permission
			// checks below might show; otherwise Windows Forms throws InvalidOperationException.
			Application.SetCompatibleTextRenderingDefault(false);
			//Required edition check
			if (!Viewer.IsRequiredEdition()) return;

			//Security check
			if (!SecuritySupport.HasRunPermission())
				return;

			// Reference static to trigger its initialization
			_ = GeneralPreferences.DecimalSeparator;

			// Create a singleton splash instance
			Splash.Instance.Title = BtStrings.IDS_BARTENDER_HISTORY_EXPLORER_SHORTNAME;
			Splash.Instance.SubTitle = BtStrings.IDS_ABOUT_SUBTITLE_HISTORYEXPLORER;
			Splash.Instance.CollectData();
			Splash.Instance.Show();

			// Parse command-line
			Viewer.ParseCommandLine(args);

			// The splash stays up while the network singleton is first reached in the Viewer
			// constructor below.
			Splash.Instance.LoadingProgressText = BtStrings.IDS_INITIALIZING_NETWORK;

			Viewer viewer = new Viewer(BssNetwork.Instance);
			viewer.AboutDialogClicked += new EventHandler(AboutDialogClicked);

			// Any exception escaping the message loop is absorbed, so the network singleton below
			// is still released.
			try
			{
			    Application.Run(viewer);
			}
			catch (Exception)
			{
			}

			// Drop the reference the BssNetwork
			BssNetwork.DisposeSingleton();
		}

		/// <summary>
		/// Handles the AboutDialogClicked event of the Viewer instance.
		/// </summary>
		/// <param name="sender">Object that sent the event.</param>
		/// <param name="e">EventArgs for the event.</param>
		private static void AboutDialogClicked(object sender, EventArgs e)
		{
			AboutDialog dialog = new AboutDialog();
			dialog.Title = BtStrings.IDS_BARTENDER_HISTORY_EXPLORER_SHORTNAME;
			dialog.SubTitle = BtStrings.IDS_ABOUT_SUBTITLE_HISTORYEXPLORER;
			dialog.CollectData();
			// The cast assumes the event is raised by the Viewer form; any other sender throws
			// InvalidCastException. Passing the form as owner keeps the dialog modal over it.
			dialog.ShowDialog((Form)sender);
		}
	}
}

/*
 * Starts a Windows Forms data viewer in reprint-console mode. It first sets the viewer's registry
 * location and mode flag, and registers callbacks that supply the app name, about graphic and
 * icon. It returns early unless the edition and run-permission checks pass. It then shows a splash
 * screen, parses the arguments, builds the main viewer over the network singleton and runs the
 * message loop. Once the loop ends, the network singleton and security support are torn down.
 */
using System;
using System.Windows.Forms;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.UI;
using Seagull.Framework.About;

namespace Seagull.ReprintConsole
{
    public class Program
    {
        public const string DatabaseCommandLine = "/database=";

        /// <summary>
        /// Windows Forms needs a single-threaded apartment for its UI thread.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Set first, before the viewer is queried or built below.
            DataViewer.Viewer.RegistryPath = @"Software\Seagull Scientific\System\Reprint\1.0";
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            DataViewer.GeneralPreferences.RunAsReprintConsole = true;

            UiHelper.OnQueryAppName += new DelegateRetString(GetAppName);

            Seagull.DataViewer.GeneralPreferences.QueryAboutGraphic += GeneralPreferences_OnQueryAboutGraphic;
            Seagull.DataViewer.GeneralPreferences.QueryAppIcon += GeneralPreferences_OnQueryAppIcon;

            // If either check fails, Main ends before any splash or window appears and before
            // anything exists to clean up.
            if (DataViewer.Viewer.IsRequiredEdition() == false)
                return;

            if (DataViewer.SecuritySupport.HasRunPermission() == false)
                return;

            Splash.Instance.Title = BtStrings.IDS_REPRINT_CONSOLE_APP_SHORTNAME;
            Splash.Instance.SubTitle = BtStrings.IDS_ABOUT_SUBTITLE_REPRINTCONSOLE;
            Splash.Instance.CollectData();
            Splash.Instance.Show();
            // Arguments are parsed while the splash is visible and before the main viewer is
            // constructed.
            DataViewer.Viewer.ParseCommandLine(args);

            Splash.Instance.LoadingProgressText = BtStrings.IDS_INITIALIZING_NETWORK;

            Seagull.DataViewer.Viewer viewMain = new Seagull.DataViewer.Viewer(BssNetwork.Instance);
            viewMain.AboutDialogClicked += new EventHandler(AboutDialogClicked);
            try
            {
                // Blocks until the main form closes; any exception escaping the loop is caught so
                // the teardown below still runs.
                Application.Run(viewMain);
            }
            catch (Exception)
            {

            }

            BssNetwork.DisposeSingleton();
            DataViewer.SecuritySupport.Cleanup();
        }

        private static System.Drawing.Image GeneralPreferences_OnQueryAboutGraphic()
        {
            return Seagull.DataViewer.Properties.Resources.ReprintConsole;
        }

        private static System.Drawing.Icon GeneralPreferences_OnQueryAppIcon()
        {
            return Seagull.DataViewer.Properties.Resources.ReprintConsole_Icon;
        }

        private static string GetAppName()
        {
            return BtStrings.IDS_REPRINT_CONSOLE_APP_NAME;
        }


        /// <summary>
        /// Show the About window, when about button is clicked
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        private static void AboutDialogClicked(object sender, EventArgs e)
        {
              Seagull.Framework.About.AboutDialog about = new Seagull.Framework.About.AboutDialog();
              about.Title = BtStrings.IDS_REPRINT_CONSOLE_APP_SHORTNAME;
              about.SubTitle = BtStrings.IDS_ABOUT_SUBTITLE_REPRINTCONSOLE;
              about.CollectData();
              // The sender is cast to Form to own the modal dialog, so this handler expects a Form
              // as sender.
              about.ShowDialog((Form)sender);
        }
    }
}

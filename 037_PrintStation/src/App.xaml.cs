using System.Globalization;
using System.Threading;
using System.Windows;
using PrintStation.Support;
using Seagull.Framework.About;

namespace PrintStation
{
    /// <summary>
    /// Starts the station: loads the settings, sets the UI language, shows the splash and opens the
    /// main window, which closes the splash when it has loaded. The print engine is stopped on exit.
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            AppData appData = new AppData();
            CultureInfo culture = GetUICulture(appData.Language);
            if (culture != null)
                Thread.CurrentThread.CurrentUICulture = culture;

            Splash splash = Splash.Instance;
            splash.Title = Localize.GetString("Control_MainWindowTitle");
            splash.SubTitle = Localize.GetString("Control_AboutSubTitle");
            splash.CollectData();
            splash.Show();

            Main main = new Main(appData);
            main.Title = Localize.GetString("Control_MainWindowTitle");
            MainWindow = main;
            main.Show();
        }

        private void Application_Exit(object sender, ExitEventArgs e)
        {
            TaskManagerSingleton.DeleteInstance();
        }

        //
        // The language chosen in setup, else the installer's; null keeps the system's.
        //
        private static CultureInfo GetUICulture(string language)
        {
            if (string.IsNullOrEmpty(language))
            {
                language = Localize.GetInstallerLanguage();
                if (language.Length == 0)
                    return null;
                if (language != "English")
                    return new CultureInfo(language);
            }
            return Localize.GetCulture(language);
        }
    }
}

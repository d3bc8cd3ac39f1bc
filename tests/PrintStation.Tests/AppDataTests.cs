using System;
using System.Configuration;
using System.IO;
using PrintStation.Support;
using Xunit;

namespace PrintStation.Tests
{
    public class AppDataTests
    {
        private static string SettingsFile(Environment.SpecialFolder folder)
        {
            return Path.Combine(Environment.GetFolderPath(folder), @"Seagull\Print Station\Settings.config");
        }

        [Fact]
        public void SavedSettingsAreReadBackFromTheUserAndAllUsersFiles()
        {
            string home = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
            string allUsers = SettingsFile(Environment.SpecialFolder.CommonApplicationData);
            string allUsersBefore = File.Exists(allUsers) ? File.ReadAllText(allUsers) : null;
            string allUsersFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Seagull", "Print Station");
            bool allUsersFolderBefore = Directory.Exists(allUsersFolder);
            try
            {
                AppData appData = new AppData();
                Assert.Equal(1.0, appData.ZoomLevel);
                appData.SiteFolder = home;
                appData.ZoomLevel = 1.5;
                appData.Save();

                AppData reloaded = new AppData();
                Assert.Equal(home, reloaded.SiteFolder);
                Assert.Equal(1.5, reloaded.ZoomLevel);
                Assert.Contains("<ZoomLevel>1.5</ZoomLevel>", File.ReadAllText(SettingsFile(Environment.SpecialFolder.ApplicationData)));
                Assert.Contains("<SiteFolder>" + home + "</SiteFolder>", File.ReadAllText(allUsers));
            }
            finally
            {
                if (allUsersBefore == null)
                    File.Delete(allUsers);
                if (allUsersBefore == null && !allUsersFolderBefore && Directory.Exists(allUsersFolder))
                    Directory.Delete(allUsersFolder);
                if (allUsersBefore != null)
                    File.WriteAllText(allUsers, allUsersBefore);
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
                if (Directory.Exists(home))
                    Directory.Delete(home, true);
            }
        }

        [Fact]
        public void ASettingsFileThatCannotBeWrittenFailsTheSave()
        {
            string home = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
            try
            {
                // A folder where the user's settings file belongs makes writing it fail.
                Directory.CreateDirectory(SettingsFile(Environment.SpecialFolder.ApplicationData));
                AppData appData = new AppData();
                appData.ZoomLevel = 1.5;
                Assert.Throws<ConfigurationErrorsException>(() => appData.Save());
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
                Directory.Delete(home, true);
            }
        }
    }
}

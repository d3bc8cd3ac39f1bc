using Microsoft.Win32;

namespace Seagull.Librarian.Core
{
    /// <summary>
    /// The user's display options, kept under "UserRoot:Settings".
    /// </summary>
    public class GeneralSettings
    {
        public enum DisplayStyle
        {
            Username,
            DomainUsername,
            RealName,
            UserPrincipalName
        }

        // Polling interval bounds, in seconds.
        public const int MinimumDataPollingInterval = 5;
        public const int MaximumDataPollingInterval = 3600;

        const string KeyPath = "UserRoot:Settings";

        public bool DataPollingEnabled { get; set; }
        public int DataPollingInterval { get; set; }
        public DisplayStyle UserNameStyle { get; set; }

        public void Load()
        {
            using (RegistryKey key = RegistryUtility.OpenKey(KeyPath))
            {
                DataPollingEnabled = RegistryUtility.GetInt(key, "DataPollingEnabled", 1) != 0;
                int interval = RegistryUtility.GetInt(key, "DataPollingInterval", 30);
                DataPollingInterval = interval < MinimumDataPollingInterval ? MinimumDataPollingInterval : interval > MaximumDataPollingInterval ? MaximumDataPollingInterval : interval;
                UserNameStyle = (DisplayStyle)RegistryUtility.GetInt(key, "UserNameStyle", (int)DisplayStyle.DomainUsername);
            }
        }

        public void Save()
        {
            using (RegistryKey key = RegistryUtility.CreateKey(KeyPath))
            {
                key.SetValue("DataPollingEnabled", DataPollingEnabled ? 1 : 0, RegistryValueKind.DWord);
                key.SetValue("DataPollingInterval", DataPollingInterval, RegistryValueKind.DWord);
                key.SetValue("UserNameStyle", (int)UserNameStyle, RegistryValueKind.DWord);
            }
        }
    }

    /// <summary>
    /// The vault's system setup, kept in the vault store and shared by all its users.
    /// </summary>
    public class VaultSettings
    {
        public bool ConfirmOnCheckOut { get; set; }
        public bool RequireCommentOnCheckIn { get; set; }
        public bool PromptForCheckIn { get; set; }

        public static VaultSettings Load()
        {
            VaultSettings settings = new VaultSettings();
            VaultStore.Read(catalog =>
            {
                settings.ConfirmOnCheckOut = catalog.ConfirmOnCheckOut;
                settings.RequireCommentOnCheckIn = catalog.RequireCommentOnCheckIn;
                settings.PromptForCheckIn = catalog.PromptForCheckIn;
            });
            return settings;
        }

        public void Save()
        {
            VaultStore.Write(catalog =>
            {
                catalog.ConfirmOnCheckOut = ConfirmOnCheckOut;
                catalog.RequireCommentOnCheckIn = RequireCommentOnCheckIn;
                catalog.PromptForCheckIn = PromptForCheckIn;
            });
        }
    }
}

namespace Seagull.BtSystem.Setup
{
    /// <summary>
    /// A tab of the setup dialog: it is initialized from the dialog, shown and hidden, checked,
    /// and saved into the dialog's service settings or left unsaved.
    /// </summary>
    public interface ILogDBSetupTabPage
    {
        bool ReadOnly { get; set; }
        void Init(LogDBSetupForm theForm);
        void Active(bool bOnOff);
        bool IsValid();
        void Save();
        void CancelSave();
    }

    public enum ServiceStatus
    {
        Stopped,
        Running
    }
}

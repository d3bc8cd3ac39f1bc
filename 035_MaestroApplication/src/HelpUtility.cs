namespace Maestro.Application
{
    using System.Windows.Forms;

    /// <summary>
    /// Provide access to Help files for this application.
    /// </summary>
    public static class HelpUtility
    {
        /// <summary>
        /// Display the Help viewer showing a specific topic.
        /// </summary>
        /// <param name="url">URL for the topic to show in the Help viewer.</param>
        public static void ShowTopic(string url)
        {
            Help.ShowHelp(MainForm.Instance, Identity.Component.HelpPath, "Application/" + url);
        }
    }
}

using System.IO;
using System.Windows.Forms;

namespace Seagull.Librarian
{
    /// <summary>
    /// Picks local files or a folder for the vault's add, get, check-out and check-in, on the
    /// system's file dialogs. With SelectOnlyDirectories a folder is picked and FileNames come back
    /// as the given names inside it. The view options are kept for the caller to save.
    /// </summary>
    public class FileDialog
    {
        public enum ViewType
        {
            List,
            Table
        }

        public string Title { get; set; }
        public string AcceptButtonText { get; set; }
        public string Filter { get; set; }
        public string DefaultExt { get; set; }
        public string InitialDirectory { get; set; }
        public string FileName { get; set; }
        public string[] FileNames { get; set; }
        public string SelectedDirectory { get; private set; }
        public bool Multiselect { get; set; }
        public bool CheckFileExists { get; set; }
        public bool OverwritePrompt { get; set; }
        public bool CreatePrompt { get; set; }
        public bool SelectOnlyDirectories { get; set; }
        public bool ShowBasicView { get; set; }
        public bool ShowPreview { get; set; }
        public bool ShowDetails { get; set; }
        public ViewType FileView { get; set; }

        public DialogResult Open()
        {
            return Open(null);
        }

        public DialogResult Open(IWin32Window owner)
        {
            if (SelectOnlyDirectories)
                return PickDirectory(owner);
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Multiselect = Multiselect;
                dialog.CheckFileExists = CheckFileExists;
                return Show(dialog, owner);
            }
        }

        public DialogResult Save()
        {
            return Save(null);
        }

        public DialogResult Save(IWin32Window owner)
        {
            if (SelectOnlyDirectories)
                return PickDirectory(owner);
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.OverwritePrompt = OverwritePrompt;
                dialog.CreatePrompt = CreatePrompt;
                return Show(dialog, owner);
            }
        }

        DialogResult Show(System.Windows.Forms.FileDialog dialog, IWin32Window owner)
        {
            dialog.Title = Title;
            dialog.Filter = Filter ?? string.Empty;
            dialog.DefaultExt = DefaultExt ?? string.Empty;
            dialog.InitialDirectory = InitialDirectory ?? string.Empty;
            dialog.FileName = FileName ?? string.Empty;
            DialogResult result = dialog.ShowDialog(owner);
            if (result == DialogResult.OK)
            {
                FileName = dialog.FileName;
                FileNames = dialog.FileNames;
                SelectedDirectory = Path.GetDirectoryName(dialog.FileName);
            }
            return result;
        }

        DialogResult PickDirectory(IWin32Window owner)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.Description = Title;
                if (!string.IsNullOrEmpty(InitialDirectory))
                    dialog.SelectedPath = InitialDirectory;
                DialogResult result = dialog.ShowDialog(owner);
                if (result == DialogResult.OK)
                {
                    SelectedDirectory = dialog.SelectedPath;
                    if (FileNames != null)
                    {
                        for (int i = 0; i < FileNames.Length; i++)
                            FileNames[i] = Path.Combine(SelectedDirectory, Path.GetFileName(FileNames[i]));
                    }
                }
                return result;
            }
        }
    }
}

using System.Collections.ObjectModel;

namespace Seagull.Librarian.Core
{
    public enum ItemType
    {
        Directory,
        File,
        History
    }

    /// <summary>
    /// The vault's files and folders. Paths are vault paths (Constants.VaultRootString + "dir/file");
    /// a file path may end in "?N" or "?rN" (revision N) or "?tN" (history entry N).
    /// </summary>
    public interface IFileRepository
    {
        void Connect();
        bool Exists(string path);
        /// <summary>Writes the file's data to a local file. publishedOnly takes the newest published revision.</summary>
        void Get(string path, string localFile, bool publishedOnly);
        /// <summary>Returns the item with the properties that request holds; null when publishedOnly finds no published revision.</summary>
        VaultItem Get(string path, VaultItem request, bool publishedOnly);
        /// <summary>Adds or checks in the file when item holds data, else sets the comment of the revision or history entry.</summary>
        void Put(string path, VaultItem item, bool leaveCheckedOut);
        void MakeDirectory(string path);
        /// <summary>Copies the file or folder into the destination folder.</summary>
        void Copy(string path, string destinationFolder, string comment);
        void Rename(string path, string newPath, string comment);
        void Delete(string path, string comment);
        void Undelete(string path, string comment);
        void Lock(string path);
        void Unlock(string path);
        void Purge(string path);
        void PurgeDeleted();
        void Rollback(string revisionPath, string comment, int? stateId);
    }

    public interface IWorkflow
    {
        ReadOnlyCollection<FileState> GetStates();
        void SetFileState(string revisionPath, int stateId, string comment);
        void UpdateWorkflow(Seagull.Librarian.WorkflowChange change);
    }
}

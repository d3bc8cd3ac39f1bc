using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Seagull.Librarian.Core;
using Entry = Seagull.Librarian.VaultCatalog.Entry;
using Revision = Seagull.Librarian.VaultCatalog.Revision;
using Transaction = Seagull.Librarian.VaultCatalog.Transaction;

namespace Seagull.Librarian
{
    /// <summary>
    /// The vault on the store folder of this machine (see VaultStore). Every change of a file is a
    /// history entry (transaction); data changes make a new revision.
    /// </summary>
    public class Vault : IFileRepository
    {
        internal const string ActionAdded = "Added";
        internal const string ActionCheckedIn = "Checked In";
        internal const string ActionCheckedOut = "Checked Out";
        internal const string ActionUndoCheckOut = "Check Out Undone";
        internal const string ActionCommented = "Comment Added";
        internal const string ActionStateChanged = "State Changed";
        internal const string ActionCopied = "Copied";
        internal const string ActionRenamed = "Renamed";
        internal const string ActionDeleted = "Deleted";
        internal const string ActionUndeleted = "Undeleted";
        internal const string ActionRolledBack = "Rolled Back";

        #region Paths

        /// <summary>
        /// Splits a vault path into its path below the root and its "?..." suffix.
        /// </summary>
        internal static string Relative(string path, out string query)
        {
            if (path == null)
                throw new VaultException(VaultException.Code.InvalidPath, "(null)");
            int mark = path.IndexOf('?');
            query = mark < 0 ? null : path.Substring(mark + 1);
            if (mark >= 0)
                path = path.Substring(0, mark);
            if (path.StartsWith(Constants.VaultPrefix, StringComparison.OrdinalIgnoreCase))
                path = path.Substring(Constants.VaultPrefix.Length);
            return string.Join("/", path.Split(new char[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries));
        }

        internal static string Relative(string path)
        {
            string query;
            return Relative(path, out query);
        }

        internal static string FullPath(string relative)
        {
            return Constants.VaultRootString + relative;
        }

        static string Parent(string relative)
        {
            int slash = relative.LastIndexOf('/');
            return slash < 0 ? "" : relative.Substring(0, slash);
        }

        static string NameOf(string relative)
        {
            return relative.Substring(relative.LastIndexOf('/') + 1);
        }

        static bool Same(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        static bool IsBelow(string relative, string folder)
        {
            return folder.Length == 0 || relative.StartsWith(folder + "/", StringComparison.OrdinalIgnoreCase);
        }

        static string CurrentUser
        {
            get { return Utility.GetDomainUserName(); }
        }

        #endregion

        #region Catalog helpers

        internal static Entry Find(VaultCatalog catalog, string relative)
        {
            return catalog.Entries.FirstOrDefault(e => Same(e.Path, relative));
        }

        static Entry FindExisting(VaultCatalog catalog, string relative)
        {
            Entry entry = Find(catalog, relative);
            if (entry == null)
                throw new VaultException(VaultException.Code.NotFound, FullPath(relative) + " does not exist in the vault.");
            return entry;
        }

        static Entry FindFile(VaultCatalog catalog, string relative)
        {
            Entry entry = FindExisting(catalog, relative);
            if (entry.IsDirectory)
                throw new VaultException(VaultException.Code.InvalidPath, FullPath(relative) + " is a folder.");
            return entry;
        }

        /// <summary>
        /// The entry and every entry below it.
        /// </summary>
        static List<Entry> Tree(VaultCatalog catalog, Entry entry)
        {
            return catalog.Entries.Where(e => e == entry || (entry.IsDirectory && IsBelow(e.Path, entry.Path))).ToList();
        }

        static void CheckNotLocked(Entry entry)
        {
            if (entry.LockUser != null && !Same(entry.LockUser, CurrentUser))
                throw new VaultException(VaultException.Code.Locked, FullPath(entry.Path) + " is checked out by " + entry.LockUser + ".");
        }

        static void CheckNotDeleted(Entry entry)
        {
            if (entry.Deleted)
                throw new VaultException(VaultException.Code.IsDeleted, FullPath(entry.Path) + " is deleted.");
        }

        /// <summary>
        /// Makes the folder and any missing folder above it; an existing one must be a live folder.
        /// </summary>
        static void EnsureFolder(VaultCatalog catalog, string relative)
        {
            if (relative.Length == 0)
                return;
            Entry entry = Find(catalog, relative);
            if (entry == null)
            {
                EnsureFolder(catalog, Parent(relative));
                catalog.Entries.Add(new Entry { Id = catalog.NextEntryId++, Path = relative, IsDirectory = true });
                return;
            }
            if (!entry.IsDirectory)
                throw new VaultException(VaultException.Code.AlreadyExists, FullPath(relative) + " is a file.");
            CheckNotDeleted(entry);
        }

        static Revision GetRevision(Entry entry, string query)
        {
            if (string.IsNullOrEmpty(query) || query.StartsWith("t", StringComparison.OrdinalIgnoreCase))
            {
                if (!string.IsNullOrEmpty(query))
                    return entry.Revisions.First(r => r.Number == GetTransaction(entry, query).Revision);
                return entry.Revisions[entry.Revisions.Count - 1];
            }
            int number;
            string text = query.StartsWith("r", StringComparison.OrdinalIgnoreCase) ? query.Substring(1) : query;
            Revision revision = int.TryParse(text, out number) ? entry.Revisions.FirstOrDefault(r => r.Number == number) : null;
            if (revision == null)
                throw new VaultException(VaultException.Code.NotFound, FullPath(entry.Path) + " has no revision " + text + ".");
            return revision;
        }

        static Transaction GetTransaction(Entry entry, string query)
        {
            int id;
            Transaction transaction = int.TryParse(query.Substring(1), out id) ? entry.Transactions.FirstOrDefault(t => t.Id == id) : null;
            if (transaction == null)
                throw new VaultException(VaultException.Code.NotFound, FullPath(entry.Path) + " has no history entry " + query.Substring(1) + ".");
            return transaction;
        }

        static Transaction AddTransaction(VaultCatalog catalog, Entry entry, string action, Revision revision, string comment)
        {
            Transaction transaction = new Transaction
            {
                Id = catalog.NextTransactionId++,
                Action = action,
                Revision = revision.Number,
                StateId = revision.StateId,
                Comment = comment,
                Time = DateTime.UtcNow,
                User = CurrentUser,
                Computer = Environment.MachineName
            };
            entry.Transactions.Add(transaction);
            return transaction;
        }

        static Transaction AddTransaction(VaultCatalog catalog, Entry entry, string action, string comment)
        {
            return AddTransaction(catalog, entry, action, entry.Revisions[entry.Revisions.Count - 1], comment);
        }

        static Revision AddRevision(VaultCatalog catalog, string folder, Entry entry, byte[] data, byte[] preview, int stateId)
        {
            Revision revision = new Revision
            {
                Number = entry.Revisions.Count == 0 ? 1 : entry.Revisions[entry.Revisions.Count - 1].Number + 1,
                StateId = stateId,
                Size = data.Length,
                HasPreview = preview != null,
                Time = DateTime.UtcNow,
                User = CurrentUser,
                Computer = Environment.MachineName
            };
            File.WriteAllBytes(VaultStore.DataFile(folder, entry.Id, revision.Number, false), data);
            if (preview != null)
                File.WriteAllBytes(VaultStore.DataFile(folder, entry.Id, revision.Number, true), preview);
            entry.Revisions.Add(revision);
            return revision;
        }

        static void RemoveEntries(VaultCatalog catalog, string folder, List<Entry> entries)
        {
            foreach (Entry entry in entries)
            {
                catalog.Entries.Remove(entry);
                foreach (Revision revision in entry.Revisions)
                {
                    File.Delete(VaultStore.DataFile(folder, entry.Id, revision.Number, false));
                    File.Delete(VaultStore.DataFile(folder, entry.Id, revision.Number, true));
                }
            }
        }

        internal static string StateName(VaultCatalog catalog, int stateId)
        {
            VaultCatalog.State state = catalog.States.FirstOrDefault(s => s.Id == stateId);
            return state == null ? string.Empty : state.Name;
        }

        #endregion

        #region Items

        /// <summary>
        /// The item for a folder, or for a file at its newest revision, a given revision or a given
        /// history entry. Only the properties that request holds are filled (all but the data when
        /// it holds none).
        /// </summary>
        internal static VaultItem Describe(VaultCatalog catalog, string folder, Entry entry, string query, VaultItem request)
        {
            VaultItem item = new VaultItem();
            string relative = entry == null ? "" : entry.Path;
            item.Path = FullPath(relative);
            item.Name = entry == null ? "" : NameOf(relative);
            item[VaultItem.Property.FileName] = item.Name;
            item.IsDirectory = entry == null || entry.IsDirectory;
            item.IsDeleted = entry != null && entry.Deleted;
            item.IsInDraft = false;
            item[VaultItem.Property.DocumentID] = entry == null ? 0 : entry.Id;
            item[VaultItem.Property.FileBranches] = null;
            if (item.IsDirectory)
            {
                item.Locked = entry != null && Tree(catalog, entry).Any(e => !e.Deleted && e.LockUser != null);
                return Select(item, request);
            }

            Revision revision = GetRevision(entry, query);
            Transaction transaction = query != null && query.StartsWith("t", StringComparison.OrdinalIgnoreCase)
                ? GetTransaction(entry, query) : null;
            // Without a history entry, the item shows the revision and the newest comment made on it.
            Transaction shown = transaction ?? (string.IsNullOrEmpty(query) ? entry.Transactions[entry.Transactions.Count - 1]
                : entry.Transactions.Last(t => t.Revision == revision.Number));
            Transaction commented = entry.Transactions.LastOrDefault(t => t.Revision == revision.Number && !string.IsNullOrEmpty(t.Comment));

            item.Revision = revision.Number;
            item.Size = revision.Size;
            item.Locked = entry.LockUser != null;
            item.LockUser = entry.LockUser ?? string.Empty;
            item.Action = shown.Action;
            if (transaction == null)
            {
                item.State = StateName(catalog, revision.StateId);
                item.Comment = commented == null ? string.Empty : commented.Comment;
                SetAuthor(item, revision.Time, revision.User, revision.Computer);
            }
            else
            {
                item.State = StateName(catalog, transaction.StateId);
                item.Comment = transaction.Comment ?? string.Empty;
                SetAuthor(item, transaction.Time, transaction.User, transaction.Computer);
            }
            item.Transaction = shown.Id;
            item.TransactionID = shown.Id;

            if (request == null || request.Keys.Contains(VaultItem.Property.Filedata))
                item.FileData = File.ReadAllBytes(VaultStore.DataFile(folder, entry.Id, revision.Number, false));
            if (request == null || request.Keys.Contains(VaultItem.Property.PreviewData))
                item.PreviewData = revision.HasPreview ? File.ReadAllBytes(VaultStore.DataFile(folder, entry.Id, revision.Number, true)) : null;
            return Select(item, request);
        }

        static void SetAuthor(VaultItem item, DateTime time, string user, string computer)
        {
            item.ModifiedTime = time.ToLocalTime();
            item.DomainUserName = user;
            item.UserName = user.Substring(user.LastIndexOf('\\') + 1);
            item.UserDisplayName = item.UserName;
            item.UserPrincipalName = string.Empty;
            item.Computer = computer;
        }

        static VaultItem Select(VaultItem item, VaultItem request)
        {
            if (request == null || request.Keys.Count == 0)
                return item;
            VaultItem selected = new VaultItem();
            foreach (VaultItem.Property key in request.Keys)
                selected[key] = item[key];
            return selected;
        }

        /// <summary>
        /// Every folder of the vault, parents before children.
        /// </summary>
        internal static List<VaultItem> ListDirectories(VaultCatalog catalog, string folder, bool showDeleted, VaultItem request)
        {
            return catalog.Entries.Where(e => e.IsDirectory && (showDeleted || !e.Deleted))
                .OrderBy(e => e.Path.Count(c => c == '/'))
                .Select(e => Describe(catalog, folder, e, null, request)).ToList();
        }

        /// <summary>
        /// The files of a folder; null when the folder does not exist or is hidden as deleted.
        /// </summary>
        internal static List<VaultItem> ListFiles(VaultCatalog catalog, string folder, string directory, bool showDeleted, VaultItem request)
        {
            string relative = Relative(directory);
            Entry parent = Find(catalog, relative);
            if (relative.Length > 0 && (parent == null || !parent.IsDirectory || (parent.Deleted && !showDeleted)))
                return null;
            return catalog.Entries.Where(e => !e.IsDirectory && Same(Parent(e.Path), relative) && (showDeleted || !e.Deleted))
                .Select(e => Describe(catalog, folder, e, null, request)).ToList();
        }

        /// <summary>
        /// The history entries of a file; null when the file does not exist.
        /// </summary>
        internal static List<VaultItem> ListHistory(VaultCatalog catalog, string folder, string file, VaultItem request)
        {
            Entry entry = Find(catalog, Relative(file));
            if (entry == null || entry.IsDirectory)
                return null;
            return entry.Transactions.Select(t => Describe(catalog, folder, entry, "t" + t.Id, request)).ToList();
        }

        #endregion

        #region IFileRepository

        public void Connect()
        {
            VaultStore.Read(catalog => { });
        }

        public bool Exists(string path)
        {
            string relative = Relative(path);
            bool exists = relative.Length == 0;
            if (!exists)
                VaultStore.Read(catalog => exists = Find(catalog, relative) != null);
            return exists;
        }

        public void Get(string path, string localFile, bool publishedOnly)
        {
            VaultItem request = new VaultItem();
            request.FileData = null;
            VaultItem item = Get(path, request, publishedOnly);
            if (item == null)
                throw new VaultException(VaultException.Code.NotFound, path + " has no published revision.");
            File.WriteAllBytes(localFile, item.FileData);
        }

        public VaultItem Get(string path, VaultItem request, bool publishedOnly)
        {
            string query;
            string relative = Relative(path, out query);
            VaultItem item = null;
            VaultStore.Use(false, (catalog, folder) =>
            {
                Entry entry = relative.Length == 0 ? null : FindExisting(catalog, relative);
                if (publishedOnly && entry != null && !entry.IsDirectory)
                {
                    Revision published = entry.Revisions.LastOrDefault(r => r.StateId == 0 || catalog.States.Any(s => s.Id == r.StateId && s.Published));
                    if (published == null)
                        return;
                    query = "r" + published.Number;
                }
                item = Describe(catalog, folder, entry, query, request);
            });
            return item;
        }

        public void Put(string path, VaultItem item, bool leaveCheckedOut)
        {
            string query;
            string relative = Relative(path, out query);
            if (relative.Length == 0)
                throw new VaultException(VaultException.Code.InvalidPath, path);
            VaultStore.Use(true, (catalog, folder) =>
            {
                Entry entry = Find(catalog, relative);
                if (item.FileData == null)
                {
                    entry = FindFile(catalog, relative);
                    if (query != null && query.StartsWith("t", StringComparison.OrdinalIgnoreCase))
                        GetTransaction(entry, query).Comment = item.Comment;
                    else
                        AddTransaction(catalog, entry, ActionCommented, GetRevision(entry, query), item.Comment);
                    return;
                }

                bool added = entry == null;
                int stateId = 0;
                if (added)
                {
                    EnsureFolder(catalog, Parent(relative));
                    entry = new Entry { Id = catalog.NextEntryId++, Path = relative };
                    catalog.Entries.Add(entry);
                    VaultCatalog.State defaultState = catalog.States.FirstOrDefault(s => s.DefaultOnCheckIn);
                    stateId = defaultState == null ? 0 : defaultState.Id;
                }
                else
                {
                    if (entry.IsDirectory)
                        throw new VaultException(VaultException.Code.AlreadyExists, path + " is a folder.");
                    CheckNotDeleted(entry);
                    CheckNotLocked(entry);
                    stateId = entry.Revisions[entry.Revisions.Count - 1].StateId;
                }
                if (!string.IsNullOrEmpty(item.State))
                {
                    VaultCatalog.State state = catalog.States.FirstOrDefault(s => Same(s.Name, item.State));
                    if (state == null)
                        throw new VaultException(VaultException.Code.NotFound, "There is no file state " + item.State + ".");
                    stateId = state.Id;
                }
                Revision revision = AddRevision(catalog, folder, entry, item.FileData, item.PreviewData, stateId);
                AddTransaction(catalog, entry, added ? ActionAdded : ActionCheckedIn, revision, item.Comment);
                entry.LockUser = leaveCheckedOut ? CurrentUser : null;
            });
        }

        public void MakeDirectory(string path)
        {
            string relative = Relative(path);
            VaultStore.Write(catalog =>
            {
                Entry entry = Find(catalog, relative);
                if (relative.Length == 0 || entry != null)
                {
                    if (entry != null && entry.Deleted)
                        CheckNotDeleted(entry);
                    throw new VaultException(VaultException.Code.AlreadyExists, path + " already exists.");
                }
                EnsureFolder(catalog, relative);
            });
        }

        public void Copy(string path, string destinationFolder, string comment)
        {
            string relative = Relative(path);
            string destination = Relative(destinationFolder);
            VaultStore.Use(true, (catalog, folder) =>
            {
                Entry source = FindExisting(catalog, relative);
                CheckNotDeleted(source);
                if (source.IsDirectory && (Same(destination, relative) || IsBelow(destination, relative)))
                    throw new VaultException(VaultException.Code.InvalidPath, destinationFolder + " is inside " + path + ".");
                EnsureFolder(catalog, destination);
                string target = destination.Length == 0 ? NameOf(relative) : destination + "/" + NameOf(relative);
                if (Find(catalog, target) != null)
                    throw new VaultException(VaultException.Code.AlreadyExists, FullPath(target) + " already exists.");
                foreach (Entry entry in Tree(catalog, source).Where(e => !e.Deleted).OrderBy(e => e.Path.Length))
                {
                    string copyPath = target + entry.Path.Substring(relative.Length);
                    if (entry.IsDirectory)
                    {
                        EnsureFolder(catalog, copyPath);
                        continue;
                    }
                    Entry copy = new Entry { Id = catalog.NextEntryId++, Path = copyPath };
                    catalog.Entries.Add(copy);
                    Revision latest = entry.Revisions[entry.Revisions.Count - 1];
                    byte[] preview = latest.HasPreview ? File.ReadAllBytes(VaultStore.DataFile(folder, entry.Id, latest.Number, true)) : null;
                    Revision revision = AddRevision(catalog, folder, copy, File.ReadAllBytes(VaultStore.DataFile(folder, entry.Id, latest.Number, false)), preview, latest.StateId);
                    AddTransaction(catalog, copy, ActionCopied, revision, comment);
                }
            });
        }

        public void Rename(string path, string newPath, string comment)
        {
            string relative = Relative(path);
            string target = Relative(newPath);
            VaultStore.Write(catalog =>
            {
                Entry entry = FindExisting(catalog, relative);
                CheckNotDeleted(entry);
                List<Entry> tree = Tree(catalog, entry);
                if (tree.Any(e => !e.Deleted && e.LockUser != null))
                    throw new VaultException(VaultException.Code.Locked, path + " is checked out.");
                Entry existing = Find(catalog, target);
                if (target.Length == 0 || (existing != null && existing != entry))
                    throw new VaultException(VaultException.Code.AlreadyExists, newPath + " already exists.");
                if (entry.IsDirectory && IsBelow(target, relative))
                    throw new VaultException(VaultException.Code.InvalidPath, newPath + " is inside " + path + ".");
                EnsureFolder(catalog, Parent(target));
                foreach (Entry moved in tree)
                    moved.Path = target + moved.Path.Substring(relative.Length);
                if (!entry.IsDirectory)
                    AddTransaction(catalog, entry, ActionRenamed, comment);
            });
        }

        public void Delete(string path, string comment)
        {
            string relative = Relative(path);
            if (relative.Length == 0)
                throw new VaultException(VaultException.Code.InvalidPath, path);
            VaultStore.Write(catalog =>
            {
                Entry entry = FindExisting(catalog, relative);
                CheckNotDeleted(entry);
                List<Entry> tree = Tree(catalog, entry).Where(e => !e.Deleted).ToList();
                if (tree.Any(e => e.LockUser != null))
                    throw new VaultException(VaultException.Code.Locked, path + " is checked out.");
                foreach (Entry deleted in tree)
                {
                    deleted.Deleted = true;
                    if (!deleted.IsDirectory)
                        AddTransaction(catalog, deleted, ActionDeleted, comment);
                }
            });
        }

        public void Undelete(string path, string comment)
        {
            string relative = Relative(path);
            VaultStore.Write(catalog =>
            {
                Entry entry = FindExisting(catalog, relative);
                // The folders above come back too, so the item can be reached again.
                for (string above = Parent(relative); above.Length > 0; above = Parent(above))
                    FindExisting(catalog, above).Deleted = false;
                foreach (Entry restored in Tree(catalog, entry).Where(e => e.Deleted))
                {
                    restored.Deleted = false;
                    if (!restored.IsDirectory)
                        AddTransaction(catalog, restored, ActionUndeleted, comment);
                }
            });
        }

        public void Lock(string path)
        {
            string relative = Relative(path);
            VaultStore.Write(catalog =>
            {
                Entry entry = FindExisting(catalog, relative);
                CheckNotDeleted(entry);
                if (!entry.IsDirectory)
                    CheckNotLocked(entry);
                foreach (Entry file in Tree(catalog, entry).Where(e => !e.IsDirectory && !e.Deleted && e.LockUser == null))
                {
                    file.LockUser = CurrentUser;
                    AddTransaction(catalog, file, ActionCheckedOut, null);
                }
            });
        }

        public void Unlock(string path)
        {
            string relative = Relative(path);
            VaultStore.Write(catalog =>
            {
                Entry entry = FindExisting(catalog, relative);
                if (!entry.IsDirectory)
                    CheckNotLocked(entry);
                foreach (Entry file in Tree(catalog, entry).Where(e => !e.IsDirectory && e.LockUser != null && Same(e.LockUser, CurrentUser)))
                {
                    file.LockUser = null;
                    AddTransaction(catalog, file, ActionUndoCheckOut, null);
                }
            });
        }

        public void Purge(string path)
        {
            string relative = Relative(path);
            if (relative.Length == 0)
                throw new VaultException(VaultException.Code.InvalidPath, path);
            VaultStore.Use(true, (catalog, folder) => RemoveEntries(catalog, folder, Tree(catalog, FindExisting(catalog, relative))));
        }

        public void PurgeDeleted()
        {
            VaultStore.Use(true, (catalog, folder) =>
                RemoveEntries(catalog, folder, catalog.Entries.Where(e => e.Deleted).SelectMany(e => Tree(catalog, e)).Distinct().ToList()));
        }

        public void Rollback(string revisionPath, string comment, int? stateId)
        {
            string query;
            string relative = Relative(revisionPath, out query);
            VaultStore.Use(true, (catalog, folder) =>
            {
                Entry entry = FindFile(catalog, relative);
                CheckNotDeleted(entry);
                CheckNotLocked(entry);
                Revision old = GetRevision(entry, query);
                byte[] preview = old.HasPreview ? File.ReadAllBytes(VaultStore.DataFile(folder, entry.Id, old.Number, true)) : null;
                Revision revision = AddRevision(catalog, folder, entry, File.ReadAllBytes(VaultStore.DataFile(folder, entry.Id, old.Number, false)), preview, stateId ?? old.StateId);
                AddTransaction(catalog, entry, ActionRolledBack, revision, comment);
            });
        }

        #endregion

        /// <summary>
        /// Sets the state of a file revision (Workflow.SetFileState).
        /// </summary>
        internal static void SetState(string revisionPath, int stateId, string comment)
        {
            string query;
            string relative = Relative(revisionPath, out query);
            VaultStore.Write(catalog =>
            {
                Entry entry = FindFile(catalog, relative);
                if (!catalog.States.Any(s => s.Id == stateId))
                    throw new VaultException(VaultException.Code.NotFound, "There is no file state " + stateId + ".");
                Revision revision = GetRevision(entry, query);
                revision.StateId = stateId;
                AddTransaction(catalog, entry, ActionStateChanged, revision, comment);
            });
        }
    }
}

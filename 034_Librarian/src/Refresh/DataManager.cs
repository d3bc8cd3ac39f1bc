using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using Seagull.Librarian.Core;

namespace Seagull.Librarian.Refresh
{
    public enum ChangeType
    {
        // Files and history entries.
        Add,
        Update,
        Delete,
        // Folders.
        New,
        Updated,
        Removed,
        // A history whose file is gone.
        Deleted
    }

    public interface IRefreshChange<T>
    {
        List<RefreshItem<T>> Items { get; }
    }

    /// <summary>
    /// A changed item; for a folder, Items holds the changes below it.
    /// </summary>
    public class RefreshItem<T> : IRefreshChange<T>
    {
        public RefreshItem(ChangeType changeType, T data)
        {
            ChangeType = changeType;
            Data = data;
            Items = new List<RefreshItem<T>>();
        }

        public ChangeType ChangeType { get; private set; }
        public T Data { get; private set; }
        public List<RefreshItem<T>> Items { get; private set; }
    }

    /// <summary>
    /// The changes of one listing (folder tree, files of a folder, history of a file).
    /// </summary>
    public class RefreshChange<T> : IRefreshChange<T>
    {
        public RefreshChange(string path, ChangeType changeType)
        {
            Path = path;
            ChangeType = changeType;
            Items = new List<RefreshItem<T>>();
        }

        public string Path { get; private set; }
        public ChangeType ChangeType { get; private set; }
        public List<RefreshItem<T>> Items { get; private set; }
    }

    public class RefreshChanges
    {
        public RefreshChange<VaultItem> Directories { get; set; }
        public RefreshChange<VaultItem> Files { get; set; }
        public RefreshChange<VaultItem> Transactions { get; set; }
    }

    public delegate void RefreshedEventHandler(object sender, RefreshChanges changes, Exception exception);

    /// <summary>
    /// Keeps what the panes show (the folder tree, the files of one folder, the history of one
    /// file) and tells what changed in the vault since the last refresh, on request or by polling.
    /// </summary>
    public class DataManager
    {
        readonly object _lock = new object();
        readonly Dictionary<string, VaultItem> _directories = new Dictionary<string, VaultItem>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, VaultItem> _files = new Dictionary<string, VaultItem>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, VaultItem> _history = new Dictionary<string, VaultItem>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<ItemType, VaultItem> _requested = new Dictionary<ItemType, VaultItem>();
        string _filesPath;
        string _historyPath;
        Timer _timer;
        ReadOnlyCollection<FileState> _fileStates;

        public event RefreshedEventHandler Refreshed;

        /// <summary>Polling interval in milliseconds.</summary>
        public int RefreshInterval { get; set; }
        public bool ShowDeleted { get; set; }

        public ReadOnlyCollection<FileState> FileStates
        {
            get { lock (_lock) return _fileStates; }
        }

        public void Start()
        {
            lock (_lock)
            {
                if (_timer == null && RefreshInterval > 0)
                    _timer = new Timer(Poll, null, RefreshInterval, RefreshInterval);
            }
        }

        public void Stop()
        {
            lock (_lock)
            {
                if (_timer != null)
                {
                    _timer.Dispose();
                    _timer = null;
                }
            }
        }

        void Poll(object state)
        {
            RefreshChanges changes = null;
            Exception exception = null;
            try
            {
                changes = FullRefresh();
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            RefreshedEventHandler handler = Refreshed;
            if (handler != null)
                handler(this, changes, exception);
        }

        public void SetRequestedProperties(ItemType type, VaultItem properties)
        {
            lock (_lock)
                _requested[type] = properties;
        }

        public void SetFilesPath(string path)
        {
            lock (_lock)
                _filesPath = path;
        }

        public void SetHistoryPath(string path)
        {
            lock (_lock)
                _historyPath = path;
        }

        public void Clear()
        {
            lock (_lock)
            {
                _directories.Clear();
                _files.Clear();
                _history.Clear();
            }
        }

        public void Clear(ItemType type)
        {
            lock (_lock)
                Cache(type).Clear();
        }

        /// <summary>
        /// The item a pane shows, by its path (history entries: path?tN); null when not shown.
        /// </summary>
        public VaultItem GetVaultItem(string path)
        {
            if (path == null)
                return null;
            lock (_lock)
            {
                VaultItem item;
                if (_files.TryGetValue(path, out item) || _history.TryGetValue(path, out item) || _directories.TryGetValue(path, out item))
                    return item;
                return null;
            }
        }

        /// <summary>
        /// Reads the file again from the vault; null when it is gone or hidden as deleted.
        /// </summary>
        public VaultItem UpdateVaultItem(string path)
        {
            lock (_lock)
            {
                VaultItem item = null;
                VaultStore.Use(false, (catalog, folder) =>
                {
                    VaultCatalog.Entry entry = Vault.Find(catalog, Vault.Relative(path));
                    if (entry != null && !entry.IsDirectory && (ShowDeleted || !entry.Deleted))
                        item = Vault.Describe(catalog, folder, entry, null, Requested(ItemType.File));
                });
                if (item == null)
                    _files.Remove(path);
                else
                    _files[path] = item;
                return item;
            }
        }

        public RefreshChanges FullRefresh()
        {
            return Refresh(new ItemType[] { ItemType.Directory, ItemType.File, ItemType.History });
        }

        public RefreshChanges Refresh(ItemType[] types)
        {
            RefreshChanges changes = new RefreshChanges();
            lock (_lock)
            {
                VaultStore.Use(false, (catalog, folder) =>
                {
                    _fileStates = Workflow.States(catalog);
                    if (types.Contains(ItemType.Directory))
                        changes.Directories = RefreshDirectories(Vault.ListDirectories(catalog, folder, ShowDeleted, Requested(ItemType.Directory)));
                    if (types.Contains(ItemType.File) && _filesPath != null)
                        changes.Files = RefreshList(_files, _filesPath, Vault.ListFiles(catalog, folder, _filesPath, ShowDeleted, Requested(ItemType.File)), ChangeType.Delete, item => item.Path);
                    if (types.Contains(ItemType.History) && !string.IsNullOrEmpty(_historyPath))
                        changes.Transactions = RefreshList(_history, _historyPath, Vault.ListHistory(catalog, folder, _historyPath, Requested(ItemType.History)), ChangeType.Deleted, item => item.Path + "?t" + item.Transaction);
                });
            }
            return changes;
        }

        Dictionary<string, VaultItem> Cache(ItemType type)
        {
            return type == ItemType.Directory ? _directories : type == ItemType.File ? _files : _history;
        }

        VaultItem Requested(ItemType type)
        {
            VaultItem request;
            _requested.TryGetValue(type, out request);
            return request;
        }

        /// <summary>
        /// Compares a listing with the cache. Items no longer listed, and a listing that is gone
        /// (null), are reported with goneType.
        /// </summary>
        static RefreshChange<VaultItem> RefreshList(Dictionary<string, VaultItem> cache, string path, List<VaultItem> listing, ChangeType goneType, Func<VaultItem, string> key)
        {
            if (listing == null)
            {
                cache.Clear();
                return new RefreshChange<VaultItem>(path, goneType);
            }
            RefreshChange<VaultItem> change = new RefreshChange<VaultItem>(path, ChangeType.Update);
            HashSet<string> seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (VaultItem item in listing)
            {
                string itemKey = key(item);
                seen.Add(itemKey);
                VaultItem cached;
                if (!cache.TryGetValue(itemKey, out cached))
                    change.Items.Add(new RefreshItem<VaultItem>(ChangeType.Add, item));
                else if (!cached.SameAs(item))
                    change.Items.Add(new RefreshItem<VaultItem>(ChangeType.Update, item));
                else
                    continue;
                cache[itemKey] = item;
            }
            foreach (string gone in cache.Keys.Where(k => !seen.Contains(k)).ToList())
            {
                change.Items.Add(new RefreshItem<VaultItem>(goneType, cache[gone]));
                cache.Remove(gone);
            }
            return change;
        }

        /// <summary>
        /// The changed folders as a tree below the root; the folders above a change come along as
        /// Updated so the tree can be walked down to it.
        /// </summary>
        RefreshChange<VaultItem> RefreshDirectories(List<VaultItem> listing)
        {
            RefreshChange<VaultItem> root = new RefreshChange<VaultItem>(Constants.VaultRootString, ChangeType.Update);
            Dictionary<string, RefreshItem<VaultItem>> nodes = new Dictionary<string, RefreshItem<VaultItem>>(StringComparer.OrdinalIgnoreCase);
            Dictionary<string, VaultItem> current = listing.ToDictionary(item => item.Path, StringComparer.OrdinalIgnoreCase);

            foreach (VaultItem item in listing)
            {
                VaultItem cached;
                if (!_directories.TryGetValue(item.Path, out cached))
                    Node(root, nodes, current, item.Path, ChangeType.New);
                else if (!cached.SameAs(item))
                    Node(root, nodes, current, item.Path, ChangeType.Updated);
                _directories[item.Path] = item;
            }
            foreach (string gone in _directories.Keys.Where(k => !current.ContainsKey(k)).ToList())
            {
                string parent = VaultParent(gone);
                IRefreshChange<VaultItem> owner = parent == null ? (IRefreshChange<VaultItem>)root : Node(root, nodes, current, parent, ChangeType.Updated);
                if (owner != null)
                    owner.Items.Add(new RefreshItem<VaultItem>(ChangeType.Removed, _directories[gone]));
                _directories.Remove(gone);
            }
            return root;
        }

        /// <summary>
        /// The tree node of a folder that is listed now, made (with the nodes above it) when missing.
        /// </summary>
        static RefreshItem<VaultItem> Node(RefreshChange<VaultItem> root, Dictionary<string, RefreshItem<VaultItem>> nodes, Dictionary<string, VaultItem> current, string path, ChangeType changeType)
        {
            RefreshItem<VaultItem> node;
            if (nodes.TryGetValue(path, out node))
                return node;
            if (!current.ContainsKey(path))
                return null;
            string parent = VaultParent(path);
            IRefreshChange<VaultItem> owner = parent == null ? (IRefreshChange<VaultItem>)root : Node(root, nodes, current, parent, ChangeType.Updated);
            if (owner == null)
                return null;
            node = new RefreshItem<VaultItem>(changeType, current[path]);
            owner.Items.Add(node);
            nodes[path] = node;
            return node;
        }

        /// <summary>
        /// The parent folder's path; null for a folder in the root.
        /// </summary>
        static string VaultParent(string path)
        {
            string relative = Vault.Relative(path);
            int slash = relative.LastIndexOf('/');
            return slash < 0 ? null : Vault.FullPath(relative.Substring(0, slash));
        }
    }
}

using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Threading;
using System.Xml.Serialization;

namespace Seagull.Librarian
{
    /// <summary>
    /// What the vault holds, saved as catalog.xml in the store folder; file data lives beside it in
    /// data\&lt;entry&gt;.&lt;revision&gt;.bin (and .preview).
    /// </summary>
    public class VaultCatalog
    {
        public int NextEntryId = 1;
        public int NextTransactionId = 1;
        public int NextStateId = 1;
        public bool ConfirmOnCheckOut = true;
        public bool RequireCommentOnCheckIn = true;
        public bool PromptForCheckIn = true;
        public List<Entry> Entries = new List<Entry>();
        public List<State> States = new List<State>();

        public class Entry
        {
            public int Id;
            // Relative to the root, '/' separated: "Docs/a.btw".
            public string Path;
            public bool IsDirectory;
            public bool Deleted;
            public string LockUser;
            public List<Revision> Revisions = new List<Revision>();
            public List<Transaction> Transactions = new List<Transaction>();
        }

        public class Revision
        {
            public int Number;
            public int StateId;
            public int Size;
            public bool HasPreview;
            public DateTime Time;
            public string User;
            public string Computer;
        }

        public class Transaction
        {
            public int Id;
            public string Action;
            public int Revision;
            public int StateId;
            public string Comment;
            public DateTime Time;
            public string User;
            public string Computer;
        }

        public class State
        {
            public int Id;
            public string Name;
            public bool Published;
            public bool AllowedOnCheckIn;
            public bool DefaultOnCheckIn;
            public int[] AllowedPreviousStates = new int[0];
        }
    }

    /// <summary>
    /// Reads and writes the catalog of the store folder that appSettings "VaultFolder" names
    /// (environment variables expanded; relative to the program folder; default "Vault"). Each
    /// call holds catalog.lock, so programs sharing the folder take turns.
    /// </summary>
    internal static class VaultStore
    {
        public const string FolderSetting = "VaultFolder";
        static readonly XmlSerializer s_serializer = new XmlSerializer(typeof(VaultCatalog));
        static readonly object s_lock = new object();

        public static string Folder
        {
            get
            {
                string folder = Environment.ExpandEnvironmentVariables(ConfigurationManager.AppSettings[FolderSetting] ?? "Vault");
                return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder));
            }
        }

        public static string DataFile(string folder, int entryId, int revision, bool preview)
        {
            return Path.Combine(Path.Combine(folder, "data"), entryId + "." + revision + (preview ? ".preview" : ".bin"));
        }

        public static void Read(Action<VaultCatalog> action)
        {
            Use(false, (catalog, folder) => action(catalog));
        }

        public static void Write(Action<VaultCatalog> action)
        {
            Use(true, (catalog, folder) => action(catalog));
        }

        /// <summary>
        /// Runs the action on the catalog with the store folder; a write saves the catalog after it.
        /// </summary>
        public static void Use(bool write, Action<VaultCatalog, string> action)
        {
            string folder = Folder;
            lock (s_lock)
            {
                try
                {
                    System.IO.Directory.CreateDirectory(Path.Combine(folder, "data"));
                }
                catch (Exception ex)
                {
                    throw new VaultException(VaultException.Code.StoreUnavailable, folder + ": " + ex.Message, ex);
                }
                using (FileStream lockFile = OpenLock(Path.Combine(folder, "catalog.lock")))
                {
                    string catalogFile = Path.Combine(folder, "catalog.xml");
                    VaultCatalog catalog;
                    if (File.Exists(catalogFile))
                    {
                        using (FileStream stream = File.OpenRead(catalogFile))
                            catalog = (VaultCatalog)s_serializer.Deserialize(stream);
                    }
                    else
                    {
                        catalog = new VaultCatalog();
                    }
                    action(catalog, folder);
                    if (write)
                    {
                        string temp = catalogFile + ".new";
                        using (FileStream stream = File.Create(temp))
                            s_serializer.Serialize(stream, catalog);
                        if (File.Exists(catalogFile))
                            File.Delete(catalogFile);
                        File.Move(temp, catalogFile);
                    }
                }
            }
        }

        static FileStream OpenLock(string lockFile)
        {
            FileStream stream = new FileStream(lockFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    // A record lock, which other processes see too.
                    stream.Lock(0, 1);
                    return stream;
                }
                catch (IOException ex)
                {
                    if (attempt >= 200)
                    {
                        stream.Dispose();
                        throw new VaultException(VaultException.Code.StoreUnavailable, lockFile + ": " + ex.Message, ex);
                    }
                    Thread.Sleep(50);
                }
            }
        }
    }
}

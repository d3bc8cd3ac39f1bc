/*
 * Keeps one process-wide copy of the data service configuration and moves it between memory, a
 * config file and the running service. The static constructor fills in defaults. Load reads the
 * config file, decrypts the stored database connection string and passes the result to Update on
 * the shared object. Save serializes a clone with the connection string encrypted as AES-256.
 * Apply pushes the current connection string and trace levels into the database provider and
 * tracing singletons, optionally pausing the worker threads while it does so. Save and Apply lock
 * the shared XmlDataService instance.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Security.Principal;
using System.Security.Cryptography;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.Diagnostics;
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.Server
{
    /// <summary>
    /// Static holder, so every caller in the process reads and changes the same configuration
    /// object.
    /// </summary>
    public static class ServiceProperties
    {
        /// <summary>
        /// Always placed directly inside the folder returned by Utils.GetConfigPath, for both
        /// reading and writing.
        /// </summary>
        private const string DefaultFileName = "Config.xml";

        /// <summary>
        /// Runs once, before the first use of any member, and builds the defaults used when no
        /// config file exists; Load later overlays the file's values through Update.
        /// </summary>
        static ServiceProperties()
        {
            m_xmlDataService = new XmlDataService();
            // m_settings is created before the Settings section below reads the ServerPort and
            // ClientPort defaults.
            m_settings = new Settings();

            Key = new byte[32];
            IV = new byte[16];

            m_xmlDataService.Database = new DataServiceDatabase();
            // Each value paired with a Specified flag set to true, so that XmlSerializer writes
            // the value instead of omitting it.
            m_xmlDataService.Database.SaveRequestedPreviews = false;
            m_xmlDataService.Database.SaveRequestedPreviewsSpecified = true;

            m_xmlDataService.Database.ConnectionString = new DataServiceDatabaseConnectionString();
            // Starts from the connection string the provider already holds, so a first Save writes
            // the string currently in use.
            m_xmlDataService.Database.ConnectionString.Value = DbProviderProperties.Instance.ConnectionString;

            m_xmlDataService.Database.Cache = new DataServiceDatabaseCache();
            // Cache stops when free disk space falls below 1000, in whatever unit the cache
            // settings use; the cache itself stays enabled.
            m_xmlDataService.Database.Cache.StopIfFreeDiskSpaceLessThan = 1000;
            m_xmlDataService.Database.Cache.StopIfFreeDiskSpaceLessThanSpecified = true;
            m_xmlDataService.Database.Cache.Enable = true;

            m_xmlDataService.Database.Messages = new MessagesType();
            m_xmlDataService.Database.Messages.DbMessage = new MessageType();
            // Database messages default to Warning and event log messages to Error; Apply copies
            // these levels into the tracing defaults.
            m_xmlDataService.Database.Messages.DbMessage.Level = System.Diagnostics.TraceLevel.Warning;
            m_xmlDataService.Database.Messages.DbMessage.LevelSpecified = true;
            m_xmlDataService.Database.Messages.EventLogMessage = new MessageType();
            m_xmlDataService.Database.Messages.EventLogMessage.Level = System.Diagnostics.TraceLevel.Error;
            m_xmlDataService.Database.Messages.EventLogMessage.LevelSpecified = true;

            m_xmlDataService.Settings = new DataServiceSettings();
            m_xmlDataService.Settings.ServerPort = DataServiceSettings.ServerPort;
            m_xmlDataService.Settings.ServerPortSpecified = true;
            m_xmlDataService.Settings.ClientPort = DataServiceSettings.ClientPort;
            m_xmlDataService.Settings.ClientPortSpecified = true;
            m_xmlDataService.Settings.UseImpersonatedAccountForReprint = false;
            m_xmlDataService.Settings.UseImpersonatedAccountForReprintSpecified = true;
            m_xmlDataService.Settings.UseImpersonatedAccountForPreview = false;
            m_xmlDataService.Settings.UseImpersonatedAccountForPreviewSpecified = true;
            m_xmlDataService.Settings.SystemDbIsSetup = false;
            m_xmlDataService.Settings.SystemDbIsSetupSpecified = true;
            m_xmlDataService.Settings.ServiceName = "BarTender System Service";
            // Service version is the product version of the running executable, and the account is
            // the Windows identity the process runs under.
            string version = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileVersionInfo.ProductVersion;
            m_xmlDataService.Settings.ServiceVersion = version;
            m_xmlDataService.Settings.ServiceAccount = System.Security.Principal.WindowsIdentity.GetCurrent().Name;

            // Three printer models whose status is ignored by default; a loaded file can replace
            // this array.
            m_xmlDataService.Settings.IgnoreStatusPrinters = new DataServiceSettingsPrinter[3];
            m_xmlDataService.Settings.IgnoreStatusPrinters[0] = new DataServiceSettingsPrinter();
            m_xmlDataService.Settings.IgnoreStatusPrinters[0].ModelName = "Microsoft XPS Document Writer";
            m_xmlDataService.Settings.IgnoreStatusPrinters[1] = new DataServiceSettingsPrinter();
            m_xmlDataService.Settings.IgnoreStatusPrinters[1].ModelName = "Microsoft Office Document Image Writer Driver";
            m_xmlDataService.Settings.IgnoreStatusPrinters[2] = new DataServiceSettingsPrinter();
            m_xmlDataService.Settings.IgnoreStatusPrinters[2].ModelName = "Send To Microsoft OneNote Driver";
        }

        public static void SetDataServiceSingleton()
        {
        }

        /// <summary>
        /// Returns the live shared object rather than a copy, so callers that change it without
        /// locking it bypass the lock taken by Save and Apply.
        /// </summary>
        public static XmlDataService DataServiceOptions
        {
            get { return m_xmlDataService; }
        }

        public static Settings DataServiceSettings
        {
            get { return m_settings; }
        }

        /// <summary>
        /// Reads the config file, if one exists, into the shared configuration. It throws if the
        /// config folder cannot be found, and leaves the defaults untouched if the file is missing.
        /// Deserialization and decryption errors propagate to the caller, and the finally block
        /// still closes the file.
        /// </summary>
        public static void Load()
        {
            string sPath;
            XmlSerializer deserializer = new XmlSerializer(typeof(XmlDataService));
            FileStream fs = null;

            try
            {
                if (!Utils.GetConfigPath(out sPath))
                    throw new Exception(BtStrings.IDS_CANNOT_FIND_CONFIG_PATH);

                // Builds the path as folder + "\" + "Config.xml" by string concatenation, so the
                // folder is expected without a trailing separator.
                sPath += "\\" + DefaultFileName;
                if (File.Exists(sPath))
                {
                    fs = new FileStream(sPath, FileMode.Open);
                    XmlDataService deserializedObj = deserializer.Deserialize(fs) as XmlDataService;

                    // Only a file that has a Database section with a ConnectionString element
                    // needs decryption handling.
                    if (deserializedObj.Database != null && deserializedObj.Database.ConnectionString != null)
                    {
                        // Decrypts only when no plaintext Value was stored and the full
                        // EncryptedData/CipherData/CipherValue chain is present; a plaintext Value
                        // in the file is kept as it is.
                        if (deserializedObj.Database.ConnectionString.Value == null
                            && deserializedObj.Database.ConnectionString.EncryptedData != null
                            && deserializedObj.Database.ConnectionString.EncryptedData.CipherData != null
                            && deserializedObj.Database.ConnectionString.EncryptedData.CipherData.CipherValue != null)
                        {
                            // decryption
                            RijndaelManaged rijAlg = new RijndaelManaged();
                            // Must match Save exactly (256-bit key, same Key and IV, default CBC
                            // mode and PKCS7 padding), or the stored cipher text cannot be read
                            // back.
                            rijAlg.KeySize = 256;
                            rijAlg.Key = Key;
                            rijAlg.IV = IV;

                            // CipherValue holds Base64 text; malformed text throws FormatException
                            // out of Load.
                            byte[] buffer = Convert.FromBase64String(deserializedObj.Database.ConnectionString.EncryptedData.CipherData.CipherValue);
                            ICryptoTransform decryptor = rijAlg.CreateDecryptor(ServiceProperties.Key, ServiceProperties.IV);

                            // Sized to the cipher text, because padded plaintext is never longer.
                            // Example: a 10-character string is 20 UTF-16 bytes, saved as 32
                            // padded bytes, so the buffer holds 32 and the read count of 20 bounds
                            // the decoded text.
                            byte[] decryptedBytes = new byte[buffer.Length];
                            int decryptedByteCount = 0;

                            using (MemoryStream msDecrypt = new MemoryStream(buffer))
                            {
                                using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                                {
                                    // The decrypted bytes will be stored in this byte array
                                    decryptedByteCount = csDecrypt.Read(decryptedBytes, 0, decryptedBytes.Length);
                                }
                            }

                            // Decoded as UTF-16 (Encoding.Unicode) because Save encrypts the
                            // string's UTF-16 bytes.
                            deserializedObj.Database.ConnectionString.Value = System.Text.Encoding.Unicode.GetString(decryptedBytes, 0, decryptedByteCount);
                        }

                        // Cleared whether or not decryption ran, so the in-memory configuration
                        // carries only the plaintext form and never stale cipher data.
                        deserializedObj.Database.ConnectionString.EncryptedData = null;
                    }
                    // Merges into the existing shared instance rather than replacing it, so
                    // references already handed out through DataServiceOptions stay valid.
                    m_xmlDataService.Update(deserializedObj);
                }
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }
        }

        /// <summary>
        /// Writes the shared configuration to Config.xml, overwriting any earlier file. Database,
        /// ConnectionString and its Value must be non-null; a null Value makes the UTF-16 encoding
        /// call throw before the file is opened.
        /// </summary>
        public static void Save()
        {
            string sPath;
            XmlSerializer serializer = new XmlSerializer(typeof(XmlDataService));
            FileStream fs = null;

            try
            {
                if (!Utils.GetConfigPath(out sPath))
                    throw new Exception(BtStrings.IDS_CANNOT_FIND_CONFIG_PATH);

                sPath += "\\" + DefaultFileName;

                // Lock is held across clone, encryption and the file write, so Apply cannot change
                // the configuration halfway through a save.
                lock (m_xmlDataService)
                {
                    // Works on a clone so that nulling Value below does not erase the plaintext
                    // connection string the running service uses.
                    XmlDataService serializedObj = (XmlDataService)m_xmlDataService.Clone();
                    RijndaelManaged rijAlg = new RijndaelManaged();
                    rijAlg.KeySize = 256;
                    rijAlg.Key = ServiceProperties.Key;
                    rijAlg.IV = ServiceProperties.IV;

                    // Type and Algorithm use the XML Encryption element and AES-256-CBC
                    // identifiers, describing how CipherValue was produced.
                    DataServiceDatabaseConnectionStringEncryptedData encrypteddata = new DataServiceDatabaseConnectionStringEncryptedData();
                    encrypteddata.Type = "http://www.w3.org/2001/04/xmlenc#Element";
                    encrypteddata.EncryptionMethod = new DataServiceDatabaseConnectionStringEncryptedDataEncryptionMethod();
                    encrypteddata.EncryptionMethod.Algorithm = "http://www.w3.org/2001/04/xmlenc#aes256-cbc";
                    encrypteddata.CipherData = new DataServiceDatabaseConnectionStringEncryptedDataCipherData();

                    ICryptoTransform encryptor = rijAlg.CreateEncryptor(ServiceProperties.Key, ServiceProperties.IV);

                    // Create the streams used for encryption. 
                    using (MemoryStream msEncrypt = new MemoryStream())
                    {
                        using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                        {
                            byte[] toEncrypt = System.Text.Encoding.Unicode.GetBytes(serializedObj.Database.ConnectionString.Value);

                            // write to the crypto stream
                            csEncrypt.Write(toEncrypt, 0, toEncrypt.Length);
                            // Writes the padded final block before the memory stream is read;
                            // without it the last block would be missing from CipherValue and Load
                            // could not decrypt it.
                            csEncrypt.FlushFinalBlock();

                            // set the cipherdata
                            encrypteddata.CipherData.CipherValue = System.Convert.ToBase64String(msEncrypt.ToArray());
                        }
                    }
                    serializedObj.Database.ConnectionString.EncryptedData = encrypteddata;
                    // Drops the plaintext from the clone, so only the encrypted form reaches the
                    // file, which is the case Load decrypts.
                    serializedObj.Database.ConnectionString.Value = null;

                    // FileMode.Create truncates an existing Config.xml or creates a new one.
                    fs = new FileStream(sPath, FileMode.Create);
                    serializer.Serialize(fs, serializedObj);
                }
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }
        }

        /// <summary>
        /// Pushes the current configuration into the running service and returns true on success.
        /// On any exception it traces the error, resumes threads it suspended, and returns false
        /// instead of throwing. With suspendService true, worker threads are paused during the
        /// change and peer discovery is started afterwards.
        /// </summary>
        public static bool Apply(bool suspendService)
        {
            // Tracks whether threads are currently suspended, so the catch block resumes them only
            // when the failure happened while they were paused.
            bool suspended = false;
            try
            {
                lock (m_xmlDataService)
                {
                    if (suspendService)
                        DataServiceSingleton.SuspendAllThreads();
                    suspended = suspendService;

                    if (DataServiceOptions.Database != null)
                    {
                        if (DataServiceOptions.Database.ConnectionString != null)
                        {
                            if (DataServiceOptions.Database.ConnectionString.Value != null)
                            {
                                // A new connection string makes cached data and the deadlock
                                // reporter's state refer to the old database, so both are reset
                                // right after the switch.
                                DbProviderProperties.Instance.ConnectionString = DataServiceOptions.Database.ConnectionString.Value;
                                DataServiceSingleton.ClearAllCaches();
                                DbDeadlockReporter deadlockReporter = DbDeadlockReporter.Instance;
                                deadlockReporter.Reset();
                            }
                        }

                        // Trace levels are copied only when their Specified flag is set, so absent
                        // values leave the current tracing levels in place.
                        if (DataServiceOptions.Database.Messages != null)
                        {
                            if (DataServiceOptions.Database.Messages.DbMessage != null
                                && DataServiceOptions.Database.Messages.DbMessage.LevelSpecified)
                            {
                                DataServiceTrace.DefaultOptions.DbTraceLevel = DataServiceOptions.Database.Messages.DbMessage.Level;
                            }

                            if (DataServiceOptions.Database.Messages.EventLogMessage != null
                                && DataServiceOptions.Database.Messages.EventLogMessage.LevelSpecified)
                            {
                                DataServiceTrace.DefaultOptions.EventLogTraceLevel = DataServiceOptions.Database.Messages.EventLogMessage.Level;
                            }
                        }
                    }

                    // Only the first maintenance task's message levels are applied, to the
                    // maintenance trace options. An empty Tasks array or a task without Messages
                    // raises an exception, which the catch turns into a false return.
                    if (DataServiceOptions.Maintenance != null && DataServiceOptions.Maintenance.Tasks != null)
                    {
                        DataServiceMaintenanceTasksTask task = DataServiceOptions.Maintenance.Tasks[0];

                        MessagesType messages = task.Messages;
                        TraceOptions options = DataServiceTrace.GetOptions("BarTender System Maintenance");

                        if (options != null && messages.DbMessage != null && messages.DbMessage.LevelSpecified)
                            options.DbTraceLevel = messages.DbMessage.Level;

                        if (options != null && messages.EventLogMessage != null && messages.EventLogMessage.LevelSpecified)
                            options.EventLogTraceLevel = messages.EventLogMessage.Level;
                    }

                    // Cleared right after resuming, so a failure in StartPeerDiscoveryServer does
                    // not trigger a second resume in the catch block.
                    if (suspendService)
                        DataServiceSingleton.ResumeAllThreads();
                    suspended = false;

                    // Peer discovery starts only when this call suspended the service and Settings
                    // exist.
                    if (suspendService && DataServiceOptions.Settings != null)
                        DataServiceSingleton.StartPeerDiscoveryServer();
                }
                return true;
            }
            catch (Exception ex)
            {
                DataServiceTrace.TraceErrorNoDb(MsgNum.IDS_AN_ERROR_OCCURRED_WHILE_CHANGING_SERVER_CONFIGURATION, BtStrings.IDS_AN_ERROR_OCCURRED_WHILE_CHANGING_SERVER_CONFIGURATION, ex);
                if (suspended)
                    DataServiceSingleton.ResumeAllThreads();
            }
            return false;
        }

        private static XmlDataService m_xmlDataService;
        private static Settings m_settings;

        /// <summary>
        /// Shared by Load and Save; both must use the same Key and IV for a saved file to decrypt.
        /// </summary>
        private static byte[] Key;
        private static byte[] IV;
    }
}

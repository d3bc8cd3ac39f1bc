/*
 * Shares image bytes between labels as reference-counted temporary files keyed by SHA1Key. AddFile
 * writes the bytes to a new temp file the first time a key is seen and otherwise just raises the
 * count. GetFileName looks up an existing entry and also raises its count. Release lowers the
 * count and deletes the file and entry once it reaches zero, while Clear deletes every file
 * regardless of count. All access to the shared dictionary and to the counters happens under a
 * lock on m_files.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

using Seagull.BtSystem.Support;
using Seagull.BtSystem.Diagnostics;

namespace Seagull.BtSystem.Server
{
    /// <summary>
    /// Static methods for all labels to use to share image content.
    /// </summary>
    public static class ImageFileCache
    {
        /// <summary>
        /// Some objects save image data that they need throughout their lifetime.
        /// This is those objects chance to temporarily save this file.
        /// </summary>
        /// <param name="file">File content</param>
        /// <returns>Temporary file name.</returns>
        public static string AddFile(SHA1Key key, byte[] file, string fileType)
        {
            FileReferenceCounter counter = null;
            lock (m_files)
            {
                // For a key already cached, the passed bytes and fileType are ignored and the
                // existing file is returned; two AddFile calls give a count of 2, so two Release
                // calls are needed before the file is deleted.
                if (!m_files.TryGetValue(key, out counter))
                {
                    FileStream file1 = null;
                    BinaryWriter writer1 = null;
                    // GetTempFileName creates an empty file, which is then overwritten; if writing
                    // throws, the exception propagates and no entry is stored for the key.
                    string tempFile1 = Path.GetTempFileName();
                    try
                    {
                        file1 = new FileStream(tempFile1, FileMode.Create, FileAccess.Write);
                        writer1 = new BinaryWriter(file1);
                        writer1.Write(file);
                    }
                    finally
                    {
                        if (writer1 != null) writer1.Close();
                        if (file1 != null) file1.Close();
                    }
                    counter = new FileReferenceCounter(tempFile1, fileType);
                    m_files[key] = counter;
                }
                else
                {
                    counter.Add();
                }
                return counter.FileName;
            }
        }
        /// <summary>
        /// Retrieve the temp file name given the SHA1Key.
        /// </summary>
        /// <param name="key">Unique key.</param>
        /// <param name="fileName">temporary file name.</param>
        /// <param name="fileType">file type</param>
        public static void GetFileName(SHA1Key key, out string fileName, out string fileType)
        {
            fileName = null;
            fileType = null;
            FileReferenceCounter counter = null;
            lock (m_files)
            {   
                // An unknown key leaves both outputs null and changes nothing; a found key counts
                // as a new reference, so each successful call needs a matching Release.
                m_files.TryGetValue(key, out counter);
                if (counter != null)
                {
                    counter.Add();
                    fileName = counter.FileName;
                    fileType = counter.FileType;
                }
            }
        }
        /// <summary>
        /// Release the file cache.
        /// </summary>
        /// <param name="key">key of cached object</param>
        public static void Release(SHA1Key key)
        {
            lock (m_files)
            {
                // Releasing an unknown key does nothing.
                m_files.Release(key);
            }
        }
        /// <summary>
        /// Clear file referenced in <see cref="m_files"/> and remove all from the <see cref="m_files"/> dictionary.
        /// </summary>
        public static void Clear()
        {
            lock (m_files)
            {
                foreach (KeyValuePair<SHA1Key, FileReferenceCounter> fileCounter in m_files)
                {
                    try
                    {
                        // Deletion failures are ignored so one locked file does not stop the rest;
                        // the dictionary is emptied regardless, so later Release calls on old keys
                        // do nothing.
                        File.Delete(fileCounter.Value.FileName);
                    }
                    catch { }
                }
                m_files.Clear();
            }
        }

        [Conditional("DEBUG")]
        private static void DebugInfo()
        {
            // Traces the entry count only when it is a multiple of ten, including zero; the
            // Conditional attribute removes calls to this method in non-DEBUG builds.
            if ((m_files.Count % 10) == 0)
                DataServiceTrace.TraceVerbose(MsgNum.cnMsgImageFileDictionaryDebug,
                    DataServiceTrace.CategoryBtSystemService,
                    "Image File Dictionary: " + m_files.Count.ToString());
        }

        private static ImageFileDictionary m_files = new ImageFileDictionary();

        /// <summary>
        /// Holds a temp file path, its type and a reference count that starts at 1 for the AddFile
        /// call that created it.
        /// </summary>
        private class FileReferenceCounter
        {
            private string m_fileName;
            private string m_fileType;
            private int m_counter;

            public FileReferenceCounter(string fileName, string fileType)
            {
                m_fileName = fileName;
                m_fileType = fileType;
                m_counter = 1;
            }

            public string FileName { get { return m_fileName; } }

            public string FileType { get { return m_fileType; } }

            public int Counter { get { return m_counter; } }

            public void Add()
            {
                // Monitor locks are reentrant, so taking m_files again here is harmless when the
                // caller already holds it, as every caller in this class does.
                lock (ImageFileCache.m_files)
                {
                    ++m_counter;
                }
            }

            public void Release()
            {
                lock (ImageFileCache.m_files)
                {
                    --m_counter;
                }
            }
        }

        private class ImageFileDictionary : Dictionary<SHA1Key, FileReferenceCounter>
        {
            public void Release(SHA1Key key)
            {
                FileReferenceCounter counter = null;
                if (this.TryGetValue(key, out counter))
                {
                    counter.Release();
                    // Deletion happens only at exactly zero; a failed File.Delete still removes
                    // the entry and leaves the file on disk.
                    if (counter.Counter == 0)
                    {
                        try
                        {
                            File.Delete(counter.FileName);
                        }
                        catch { }
                        this.Remove(key);
                    }
                }
            }

        }
    }
}

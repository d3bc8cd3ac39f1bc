/*
 * Stores one image in the image-blob table within a single transaction, keyed by a supplied key or
 * one that SHA1Key.GenerateKey makes from the image. The constructor records the image, its type
 * and key, plus creation times, and adds up an approximate byte size that DataSize reports.
 * Execute takes its work item from the state argument, tries a unique insert, and if a row with
 * that key already exists it updates that row with a fresh modified time, then commits.
 */
using System;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.Server
{
    [Serializable]
    internal class LogImageWorkItem : BaseUserWorkItem
    {
        private byte[] m_image = null;
        private byte[] m_key = null;
        private string m_imageType = null;
        private int m_size = 0;
        /// <summary>
        /// Both timestamps are taken when the object is created, not when Execute runs.
        /// </summary>
        private DateTime m_dateTime = DateTime.Now;
        private DateTime m_utc = DateTime.UtcNow;

        // Constructor
        public LogImageWorkItem(byte[] image, string imageType, byte[] key)
        {
            Image = image;
            ImageType = imageType;
            Key = key;
            if (m_image != null)
            {
                m_size += m_image.Length;
            }
            if (m_imageType != null)
            {
                // The type string counts two bytes per character, so "png" adds 6 to the size.
                m_size += (m_imageType.Length * 2);
            }
            if (m_key != null)
            {
                m_size += m_key.Length;
            }
        }
        public byte[] Image
        {
            get { return m_image; }
            set { m_image = value; }
        }
        
        public string ImageType
        {
            get { return m_imageType; }
            set { m_imageType = value; }
        }
        
        public byte[] Key
        {
            get { return m_key; }
            set { m_key = value; }
        }

        public DateTime DateTime
        {
            get { return m_dateTime; }
            set { m_dateTime = value; }
        }
        public DateTime Utc
        {
            get { return m_utc; }
            set { m_utc = value; }
        }

        protected override bool Execute(object stateInfo)
        {
            // parse out the state object
            LogImageWorkItem item = stateInfo as LogImageWorkItem;

            // A null or non-LogImageWorkItem state cancels retry mode, logs, and returns false
            // before any connection is opened.
            if (item == null)
            {
                CancelRetryMode();
                LogErrorMessage("NULL command arguments");
                return false;
            }

            // The connection is kept in the inherited field, and the transaction opened here is
            // committed only after the insert or update below.
            m_connection = EntityFactory.CreateConnection(true);
            m_connection.BeginTransaction();

            BtImageBlobsEntity imageBlobEntity = EntityFactory.CreateEntity<BtImageBlobsEntity>(m_connection);

            if (item.Key == null)
            {
                // The generated key is written back onto the item, so the same key is used for the
                // insert and for any update.
                item.Key = SHA1Key.GenerateKey(item.Image);
            }
            // if the press has multiple trays sharing the same glf then this unique item may already 
            // be in the table, in which case we must allow the insertion of the selected
            //item in the table to update.
            imageBlobEntity.SecondaryKey = item.Key;
            imageBlobEntity.FlagSelectedForSubKey(true);
            imageBlobEntity.Blob = item.Image;
            imageBlobEntity.Type = item.ImageType;
            // The modified time is stored as UTC ticks, not as a DateTime.
            imageBlobEntity.ModifiedUtc = DateTime.UtcNow.Ticks;
            bool alreadyExists = false;
            imageBlobEntity.SaveEntityUnique(1, out alreadyExists);

            if (alreadyExists)
            {
                // Selection is cleared and set again on the key alone, so the update is matched by
                // item.Key and gets a new ModifiedUtc.
                imageBlobEntity.ToggleAllSelected(false);
                imageBlobEntity.SecondaryKey = item.Key;
                imageBlobEntity.FlagSelectedForSubKey(true);
                imageBlobEntity.ModifiedUtc = DateTime.UtcNow.Ticks;
                imageBlobEntity.Update(true, true);
            }

            m_connection.CommitTransaction();

            return true;
        }

        public override string MessagePrefix
        {
            // Prefixes this work item's messages with the cannot-log-image text and a colon.
            get { return BtStrings.IDS_CANNOT_LOG_IMAGE + ": "; }
        }

        public override int DataSize
        {
            get { return m_size; }
        }
    }
}

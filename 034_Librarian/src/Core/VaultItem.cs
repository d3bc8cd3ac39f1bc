using System;
using System.Collections.Generic;

namespace Seagull.Librarian.Core
{
    /// <summary>
    /// A folder, file, revision or history entry of the vault as a set of properties. A key that is
    /// present (even with a null value) is a property the caller asks for or the vault gives.
    /// </summary>
    public class VaultItem
    {
        public enum Property
        {
            Path,
            Name,
            FileName,
            IsDirectory,
            IsDeleted,
            IsInDraft,
            Revision,
            Size,
            State,
            Comment,
            Action,
            ModifiedTime,
            UserName,
            DomainUserName,
            UserDisplayName,
            UserPrincipalName,
            Computer,
            Locked,
            LockUser,
            Transaction,
            TransactionID,
            DocumentID,
            FileBranches,
            Filedata,
            PreviewData
        }

        readonly Dictionary<Property, object> _properties = new Dictionary<Property, object>();

        public object this[Property property]
        {
            get
            {
                object value;
                _properties.TryGetValue(property, out value);
                return value;
            }
            set { _properties[property] = value; }
        }

        public ICollection<Property> Keys
        {
            get { return _properties.Keys; }
        }

        T Get<T>(Property property)
        {
            object value = this[property];
            return value is T ? (T)value : default(T);
        }

        public string Path { get { return Get<string>(Property.Path); } set { this[Property.Path] = value; } }
        public string Name { get { return Get<string>(Property.Name); } set { this[Property.Name] = value; } }
        public bool IsDirectory { get { return Get<bool>(Property.IsDirectory); } set { this[Property.IsDirectory] = value; } }
        public bool IsDeleted { get { return Get<bool>(Property.IsDeleted); } set { this[Property.IsDeleted] = value; } }
        public bool IsInDraft { get { return Get<bool>(Property.IsInDraft); } set { this[Property.IsInDraft] = value; } }
        public int Revision { get { return Get<int>(Property.Revision); } set { this[Property.Revision] = value; } }
        public int Size { get { return Get<int>(Property.Size); } set { this[Property.Size] = value; } }
        public string State { get { return Get<string>(Property.State); } set { this[Property.State] = value; } }
        public string Comment { get { return Get<string>(Property.Comment); } set { this[Property.Comment] = value; } }
        public string Action { get { return Get<string>(Property.Action); } set { this[Property.Action] = value; } }
        public DateTime ModifiedTime { get { return Get<DateTime>(Property.ModifiedTime); } set { this[Property.ModifiedTime] = value; } }
        public string UserName { get { return Get<string>(Property.UserName); } set { this[Property.UserName] = value; } }
        public string DomainUserName { get { return Get<string>(Property.DomainUserName); } set { this[Property.DomainUserName] = value; } }
        public string UserDisplayName { get { return Get<string>(Property.UserDisplayName); } set { this[Property.UserDisplayName] = value; } }
        public string UserPrincipalName { get { return Get<string>(Property.UserPrincipalName); } set { this[Property.UserPrincipalName] = value; } }
        public string Computer { get { return Get<string>(Property.Computer); } set { this[Property.Computer] = value; } }
        public bool Locked { get { return Get<bool>(Property.Locked); } set { this[Property.Locked] = value; } }
        public string LockUser { get { return Get<string>(Property.LockUser); } set { this[Property.LockUser] = value; } }
        public int Transaction { get { return Get<int>(Property.Transaction); } set { this[Property.Transaction] = value; } }
        public int TransactionID { get { return Get<int>(Property.TransactionID); } set { this[Property.TransactionID] = value; } }
        public byte[] FileData { get { return Get<byte[]>(Property.Filedata); } set { this[Property.Filedata] = value; } }
        public byte[] PreviewData { get { return Get<byte[]>(Property.PreviewData); } set { this[Property.PreviewData] = value; } }

        /// <summary>
        /// True when every property but the data blobs holds the same value in both items.
        /// </summary>
        internal bool SameAs(VaultItem other)
        {
            if (other == null || other._properties.Count != _properties.Count)
                return false;
            foreach (KeyValuePair<Property, object> pair in _properties)
            {
                if (pair.Key == Property.Filedata || pair.Key == Property.PreviewData)
                    continue;
                object value;
                if (!other._properties.TryGetValue(pair.Key, out value) || !object.Equals(pair.Value, value))
                    return false;
            }
            return true;
        }
    }
}

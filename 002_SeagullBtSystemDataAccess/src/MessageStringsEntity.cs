namespace Seagull.BtSystem.DataAccess
{
    /// <summary>
    /// Summary description for MessageStringsEntity.
    /// </summary>
    public class MessageStringsEntity : BaseDataEntity
    {
        /// <summary>
        /// int.MinValue is the default id until a lookup or insert stores the key returned by the
        /// base class.
        /// </summary>
        private DbField<int>        m_stringId      = new DbField<int>     ("StringId",        int.MinValue,   DbFlags.Key);
        private DbBlob              m_secondaryKey  = new DbBlob               ("SecondaryKey",    DbFlags.None);
        private DbField<string>     m_text          = new DbField<string>  ("Text",            DbFlags.None);

        /// <summary>
        /// Constructor.
        /// </summary>
        public MessageStringsEntity() : base ("MessageStrings")
        {
            // Assign fields
            m_dbFields = new IDbField[] {m_stringId, m_secondaryKey, m_text};
        }

        //----------------------------------------------------------------------------
        // Properties
        //----------------------------------------------------------------------------
        public int StringId
        {
            // Every property reads and writes the field object directly, so the value is the one
            // the base class uses when it builds SQL.
            get {return m_stringId.Val;}
            set {m_stringId.Val = value;}
        }

        public byte[] SecondaryKey
        {
            get {return m_secondaryKey.Val;}
            set {m_secondaryKey.Val = value;}
        }

        public string Text
        {
            get {return m_text.Val;}
            set {m_text.Val = value;}
        }

        //----------------------------------------------------------------------------
        // Public functions
        //----------------------------------------------------------------------------
        /// <summary>
        /// Search on the secondary key.
        /// </summary>
        /// <param name="bTransactional"></param>
        /// <param name="bUseLock"></param>
        /// <returns></returns>
        public int LookupKey(bool bTransactional, bool bUseLock)
        {
            // The result of FindKey is stored before it is returned, so the entity keeps whatever
            // id the search produced, even on a miss.
            m_stringId.Val = FindKey(bTransactional, bUseLock, false);
            return m_stringId.Val;
        }

        /// <summary>
        /// Save unconditionally.
        /// </summary>
        /// <returns>Returns the new primary key.</returns>
        public int Save()
        {
            // Insert is called with true, so the save is transactional; the returned key replaces
            // the id held in this entity.
            m_stringId.Val = Insert(true);
            return m_stringId.Val;
        }

        /// <summary>
        /// Save if the record does not already exist.
        /// </summary>
        /// <returns>Returns the new primary key.</returns>
        public int SaveUnique(out bool bExisted)
        {
            // DbFlags.Selected decides which fields count as the match for an existing record;
            // bExisted reports whether one was found.
            m_stringId.Val = InsertIfNotFound(true, DbFlags.Selected, out bExisted);
            return m_stringId.Val;
        }

        /// <summary>
        /// Save unconditionally.
        /// </summary>
        public override void SaveEntity()
        {
            // This does the same work as Save but returns nothing, to satisfy the base-class
            // override.
            m_stringId.Val = Insert(true);
        }

        /// <summary>
        /// Save if the record does not already exist (according to the given key flag).
        /// </summary> 
        public override void SaveEntityUnique(int keyFlag, out bool bExisted)
        {
            // The caller chooses the flag that defines uniqueness here, unlike SaveUnique, which
            // always uses Selected.
            m_stringId.Val = InsertIfNotFound(true, keyFlag, out bExisted);
        }
    }
}

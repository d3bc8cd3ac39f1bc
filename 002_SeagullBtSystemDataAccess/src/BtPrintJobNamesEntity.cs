using System;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.Interfaces;
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.DataAccess
{
    /// <summary>
	/// Entity for BarTender Job Name in the BtPrintJobNames table.
    /// </summary>
    public class BtPrintJobNamesEntity : BaseDataEntity
    {
        /// <summary>
        /// The key starts at Int32.MinValue (-2147483648) and differs from the 0 stored by a failed
        /// lookup.
        /// </summary>
        private DbField<Int32>  m_printJobNameID = new DbField<Int32>("PrintJobNameID", unchecked((Int32)0x80000000), 1);
        private DbField<String>  m_name = new DbField<String>("Name", 0);
        private DbBlob m_secondaryKey = new DbBlob("SecondaryKey", 0);
       
        /// <summary>
        /// Constructor that sets all the field metadata for the Bt support table PrintJobNames.
        /// </summary>
        public BtPrintJobNamesEntity():base("BtPrintJobNames")
        {
            // Key first, then the name and its secondary key blob; the base class sees only the
            // columns listed here.
            m_dbFields = new IDbField[] { 
                m_printJobNameID,
                m_name,
                m_secondaryKey};
        }
        
        public Int32 PrintJobNameID
        {
            get{return m_printJobNameID.Val;}
            set{m_printJobNameID.Val = value;}
        }
        public String Name
        {
            get{return m_name.Val;}
            set{m_name.Val = value;}
        }
        public byte[] SecondaryKey
        {
            get{return m_secondaryKey.Val;}
            set{m_secondaryKey.Val = value;}
        }

        /// <summary>
        /// Do an exact match lookup on the field values in the instance.
        /// </summary>
        /// <param name="bTransactional">true implies use the current global transaction</param>
        /// <param name="bUseLock">true implies lock the found entity for update</param>
        /// <returns>The key of the found item, 0 if not found</returns>
        public int LookupKey(bool bTransactional, bool bUseLock)
        {
            // Overwrites PrintJobNameID; on a miss it becomes 0.
            m_printJobNameID.Val = FindKey(bTransactional, bUseLock, false);
            return m_printJobNameID.Val;
        }
        public int Save()
        {
            // Inserts unconditionally, even if the same name is already stored; SaveUnique reuses
            // an existing row instead.
            m_printJobNameID.Val = Insert(true);
            return m_printJobNameID.Val;
        }
        public int SaveUnique(out bool bExisted)
        {
            // Fixed key flag 3; the stored key is the found or the new row's key, as bExisted
            // reports.
            m_printJobNameID.Val = InsertIfNotFound(true, 3, out bExisted);
            return m_printJobNameID.Val;
        }

        #region BaseDataEntity
        public override void SaveEntity()
        {
            m_printJobNameID.Val = Insert(true);
        }
        /// <summary>
        /// Caller-chosen key flag variant of SaveUnique.
        /// </summary>
        public override void SaveEntityUnique(Int32 keyFlag, out bool bExisted)
        {
            m_printJobNameID.Val = InsertIfNotFound(true, keyFlag, out bExisted);
        }
        #endregion BaseDataEntity
    }
}

using System;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.Interfaces;
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.DataAccess
{
    /// <summary>
	/// Entity for the PrintResponses table.
    /// </summary>
    public class BtPrintResponsesEntity : BaseDataEntity
    {
        /// <summary>
        /// The key starts at Int32.MinValue (-2147483648), separate from the 0 stored when a lookup
        /// fails.
        /// </summary>
        private DbField<Int32>  m_printResponseID = new DbField<Int32>("PrintResponseID", unchecked((Int32)0x80000000), 1);
        private DbField<Int32>  m_printJobID = new DbField<Int32>("PrintJobID", 0);
        private DbBlob m_xmlResponse = new DbBlob("XmlResponse", 0);
       
        /// <summary>
        /// Constructor that sets all the field metadata for the Bt support table PrintResponses.
        /// </summary>
        public BtPrintResponsesEntity():base("BtPrintResponses")
        {
            // Key first, then the owning job key and the response blob; every column must be
            // listed here to reach the base class.
            m_dbFields = new IDbField[] { 
                m_printResponseID,
                m_printJobID,
                m_xmlResponse};
        }
        
        public Int32 PrintResponseID
        {
            get{return m_printResponseID.Val;}
            set{m_printResponseID.Val = value;}
        }
        public Int32 PrintJobID
        {
            get{return m_printJobID.Val;}
            set{m_printJobID.Val = value;}
        }
        /// <summary>
        /// The response is held as raw bytes; this entity does no encoding or parsing of it.
        /// </summary>
        public byte[] XmlResponse
        {
            get{return m_xmlResponse.Val;}
            set{m_xmlResponse.Val = value;}
        }

        /// <summary>
        /// Do an exact match lookup on the field values in the instance.
        /// </summary>
        /// <param name="bTransactional">true implies use the current global transaction</param>
        /// <param name="bUseLock">true implies lock the found entity for update</param>
        /// <returns>The key of the found item, 0 if not found</returns>
        public int LookupKey(bool bTransactional, bool bUseLock)
        {
            // The lookup overwrites PrintResponseID, setting it to 0 on a miss.
            m_printResponseID.Val = FindKey(bTransactional, bUseLock, false);
            return m_printResponseID.Val;
        }
        public int Save()
        {
            // Always inserts, so repeated calls store repeated responses for the same job.
            m_printResponseID.Val = Insert(true);
            return m_printResponseID.Val;
        }
        public int SaveUnique(out bool bExisted)
        {
            // Fixed key flag 3; bExisted reports whether an existing row's key was returned.
            m_printResponseID.Val = InsertIfNotFound(true, 3, out bExisted);
            return m_printResponseID.Val;
        }

        #region BaseDataEntity
        public override void SaveEntity()
        {
            m_printResponseID.Val = Insert(true);
        }
        /// <summary>
        /// Caller-supplied key flag; otherwise the same as SaveUnique.
        /// </summary>
        public override void SaveEntityUnique(Int32 keyFlag, out bool bExisted)
        {
            m_printResponseID.Val = InsertIfNotFound(true, keyFlag, out bExisted);
        }
        #endregion BaseDataEntity
    }
}

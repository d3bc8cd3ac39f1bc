using System;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.Interfaces;
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.DataAccess
{
    /// <summary>
	/// Entity class used to link messages to print jobs.
    /// </summary>
    public class BtPrintJobMessagesEntity : BaseDataEntity
    {
        /// <summary>
        /// The key starts at Int32.MinValue (-2147483648), not 0, so an unsaved entity and a failed
        /// lookup show different keys.
        /// </summary>
        private DbField<Int32>  m_printJobMessageID = new DbField<Int32>("PrintJobMessageID", unchecked((Int32)0x80000000), 1);
        private DbField<Int32>  m_messageEventID = new DbField<Int32>("MessageEventID", 0);
        private DbField<Int32>  m_printJobID = new DbField<Int32>("PrintJobID", 0);
       
        /// <summary>
        /// Constructor that sets all the field metadata for the Bt support table PrintJobMessages.
        /// </summary>
        public BtPrintJobMessagesEntity():base("BtPrintJobMessages")
        {
            // Key first, then the two keys this row links; both link keys must be set before
            // saving so the row joins a message to a job.
            m_dbFields = new IDbField[] { 
                m_printJobMessageID,
                m_messageEventID,
                m_printJobID};
        }
        
        public Int32 PrintJobMessageID
        {
            get{return m_printJobMessageID.Val;}
            set{m_printJobMessageID.Val = value;}
        }
        /// <summary>
        /// Key of the message sent for this print job.
        /// </summary>
        public Int32 MessageEventID
        {
            get{return m_messageEventID.Val;}
            set{m_messageEventID.Val = value;}
        }
        /// <summary>
        /// Key of the print job for which the message is sent.
        /// </summary>
        public Int32 PrintJobID
        {
            get{return m_printJobID.Val;}
            set{m_printJobID.Val = value;}
        }

        /// <summary>
        /// Do an exact match lookup on the field values in the instance.
        /// </summary>
        /// <param name="bTransactional">true implies use the current global transaction</param>
        /// <param name="bUseLock">true implies lock the found entity for update</param>
        /// <returns>The key of the found item, 0 if not found</returns>
        public int LookupKey(bool bTransactional, bool bUseLock)
        {
            // The key field is replaced by the lookup result, 0 when nothing matches.
            m_printJobMessageID.Val = FindKey(bTransactional, bUseLock, false);
            return m_printJobMessageID.Val;
        }
        /// <summary>
        /// Always inserts, so calling it twice with the same message and job pair stores two link
        /// rows.
        /// </summary>
        public int Save()
        {
            m_printJobMessageID.Val = Insert(true);
            return m_printJobMessageID.Val;
        }
        /// <summary>
        /// Key flag fixed at 3; bExisted is true when a matching row already existed and its key
        /// was reused.
        /// </summary>
        public int SaveUnique(out bool bExisted)
        {
            m_printJobMessageID.Val = InsertIfNotFound(true, 3, out bExisted);
            return m_printJobMessageID.Val;
        }

        #region BaseDataEntity
        /// <summary>
        /// Same insert as Save; the new key is left in PrintJobMessageID.
        /// </summary>
        public override void SaveEntity()
        {
            m_printJobMessageID.Val = Insert(true);
        }
        /// <summary>
        /// Key flag comes from the caller, unlike SaveUnique.
        /// </summary>
        public override void SaveEntityUnique(Int32 keyFlag, out bool bExisted)
        {
            m_printJobMessageID.Val = InsertIfNotFound(true, keyFlag, out bExisted);
        }
        #endregion BaseDataEntity
    }
}

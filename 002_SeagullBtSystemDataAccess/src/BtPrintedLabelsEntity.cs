using System;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.Interfaces;
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.DataAccess
{
    /// <summary>
	/// Data entity for label information for a PrintJob as it was actually printed.
    /// </summary>
    public class BtPrintedLabelsEntity : BaseDataEntity
    {
        /// <summary>
        /// The key starts at Int32.MinValue (-2147483648), which differs from the 0 that a failed
        /// LookupKey stores.
        /// </summary>
        private DbField<Int32>  m_printedLabelID = new DbField<Int32>("PrintedLabelID", unchecked((Int32)0x80000000), 1);
        private DbField<Int32>  m_jobLabelNumber = new DbField<Int32>("JobLabelNumber", 0);
        private DbField<Int32>  m_labelNumber = new DbField<Int32>("LabelNumber", 0);
        private DbField<Int32>  m_mediaHandlingAction = new DbField<Int32>("MediaHandlingAction", 0);
        private DbField<Int32>  m_printedPageNumber = new DbField<Int32>("PrintedPageNumber", 0);
        private DbField<Int32>  m_printJobID = new DbField<Int32>("PrintJobID", 0);
       
        /// <summary>
        /// Constructor that sets all the field metadata for the Bt support table PrintedLabels.
        /// </summary>
        public BtPrintedLabelsEntity():base("BtPrintedLabels")
        {
            // Column list for the base class, key first. A field declared above but left out of
            // this array would not take part in the base class's handling of columns.
            m_dbFields = new IDbField[] { 
                m_printedLabelID,
                m_jobLabelNumber,
                m_labelNumber,
                m_mediaHandlingAction,
                m_printedPageNumber,
                m_printJobID};
        }
        
        public Int32 PrintedLabelID
        {
            get{return m_printedLabelID.Val;}
            set{m_printedLabelID.Val = value;}
        }
        public Int32 JobLabelNumber
        {
            get{return m_jobLabelNumber.Val;}
            set{m_jobLabelNumber.Val = value;}
        }
        public Int32 LabelNumber
        {
            get{return m_labelNumber.Val;}
            set{m_labelNumber.Val = value;}
        }
        /// <summary>
        /// Stored as a plain Int32 with no range check here; callers supply the value.
        /// </summary>
        public Int32 MediaHandlingAction
        {
            get{return m_mediaHandlingAction.Val;}
            set{m_mediaHandlingAction.Val = value;}
        }
        /// <summary>
        /// This is the page on which the label was actually printed (it may have been redirected).
        /// </summary>
        public Int32 PrintedPageNumber
        {
            get{return m_printedPageNumber.Val;}
            set{m_printedPageNumber.Val = value;}
        }
        /// <summary>
        /// This is the print job ID for the print job to which this label belongs.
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
            // The key is overwritten even on a miss, so after a failed lookup PrintedLabelID reads
            // 0, not its starting value.
            m_printedLabelID.Val = FindKey(bTransactional, bUseLock, false);
            return m_printedLabelID.Val;
        }
        /// <summary>
        /// Inserts a row and replaces PrintedLabelID with the key returned by Insert.
        /// </summary>
        public int Save()
        {
            m_printedLabelID.Val = Insert(true);
            return m_printedLabelID.Val;
        }
        /// <summary>
        /// Always passes key flag 3; use SaveEntityUnique to pass a different flag. bExisted
        /// reports whether an existing row supplied the key.
        /// </summary>
        public int SaveUnique(out bool bExisted)
        {
            m_printedLabelID.Val = InsertIfNotFound(true, 3, out bExisted);
            return m_printedLabelID.Val;
        }

        #region BaseDataEntity
        /// <summary>
        /// Same insert as Save, but the key is only available afterwards through PrintedLabelID.
        /// </summary>
        public override void SaveEntity()
        {
            m_printedLabelID.Val = Insert(true);
        }
        /// <summary>
        /// The caller chooses the key flag here, unlike SaveUnique, which fixes it at 3.
        /// </summary>
        public override void SaveEntityUnique(Int32 keyFlag, out bool bExisted)
        {
            m_printedLabelID.Val = InsertIfNotFound(true, keyFlag, out bExisted);
        }
        #endregion BaseDataEntity
    }
}

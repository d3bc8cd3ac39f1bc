using System;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.Interfaces;
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.DataAccess
{
    /// <summary>
	/// Entity for a BarTender command line in the BtPrintJobCommandLines table
    /// </summary>
    public class BtPrintJobCommandLinesEntity : BaseDataEntity
    {
        /// <summary>
        /// The key starts at Int32.MinValue (-2147483648), set apart from the 0 that a failed
        /// lookup writes back.
        /// </summary>
        private DbField<Int32>  m_commandLineID = new DbField<Int32>("CommandLineID", unchecked((Int32)0x80000000), 1);
        private DbField<String>  m_commandLine = new DbField<String>("CommandLine", 0);
        private DbBlob m_secondaryKey = new DbBlob("SecondaryKey", 0);
       
        /// <summary>
        /// Constructor that sets all the field metadata for the Bt support table PrintJobCommandLines.
        /// </summary>
        public BtPrintJobCommandLinesEntity():base("BtPrintJobCommandLines")
        {
            // Key first, then the command line text and its secondary key blob; every column must
            // be listed here to reach the base class.
            m_dbFields = new IDbField[] { 
                m_commandLineID,
                m_commandLine,
                m_secondaryKey};
        }
        
        public Int32 CommandLineID
        {
            get{return m_commandLineID.Val;}
            set{m_commandLineID.Val = value;}
        }
        public String CommandLine
        {
            get{return m_commandLine.Val;}
            set{m_commandLine.Val = value;}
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
            // A miss stores 0 in CommandLineID, discarding whatever key the instance held before.
            m_commandLineID.Val = FindKey(bTransactional, bUseLock, false);
            return m_commandLineID.Val;
        }
        public int Save()
        {
            // Inserts a new row even when the same command line is already stored; use SaveUnique
            // to reuse an existing row.
            m_commandLineID.Val = Insert(true);
            return m_commandLineID.Val;
        }
        public int SaveUnique(out bool bExisted)
        {
            // Fixed key flag 3. The returned key is the existing row's key when bExisted is true,
            // otherwise the new row's key.
            m_commandLineID.Val = InsertIfNotFound(true, 3, out bExisted);
            return m_commandLineID.Val;
        }

        #region BaseDataEntity
        public override void SaveEntity()
        {
            m_commandLineID.Val = Insert(true);
        }
        /// <summary>
        /// Caller-supplied key flag; otherwise the same as SaveUnique.
        /// </summary>
        public override void SaveEntityUnique(Int32 keyFlag, out bool bExisted)
        {
            m_commandLineID.Val = InsertIfNotFound(true, keyFlag, out bExisted);
        }
        #endregion BaseDataEntity
    }
}

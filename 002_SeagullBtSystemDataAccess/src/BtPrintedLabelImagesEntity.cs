using System;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.Interfaces;
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.DataAccess
{
    /// <summary>
	/// Data entity for image data stored for PrintedLabels.
    /// </summary>
    public class BtPrintedLabelImagesEntity : BaseDataEntity
    {
        /// <summary>
        /// The key starts at Int32.MinValue (-2147483648), so a fresh entity's key differs from 0,
        /// the value LookupKey stores when no row matches. The trailing 1 is set only on the key
        /// field of each entity.
        /// </summary>
        private DbField<Int32>  m_labelImageID = new DbField<Int32>("LabelImageID", unchecked((Int32)0x80000000), 1);
        private DbBlob m_imageBlob = new DbBlob("ImageBlob", 0);
        private DbField<String>  m_imageType = new DbField<String>("ImageType", 0);
        private DbField<Int32>  m_printedLabelID = new DbField<Int32>("PrintedLabelID", 0);
       
        /// <summary>
        /// Constructor that sets all the field metadata for the Bt support table PrintedLabelImages.
        /// </summary>
        public BtPrintedLabelImagesEntity():base("BtPrintedLabelImages")
        {
            // Every column must appear in this array for the base class to handle it; the key is
            // listed first, as in every entity here.
            m_dbFields = new IDbField[] { 
                m_labelImageID,
                m_imageBlob,
                m_imageType,
                m_printedLabelID};
        }
        
        public Int32 LabelImageID
        {
            get{return m_labelImageID.Val;}
            set{m_labelImageID.Val = value;}
        }
        public byte[] ImageBlob
        {
            get{return m_imageBlob.Val;}
            set{m_imageBlob.Val = value;}
        }
        public String ImageType
        {
            get{return m_imageType.Val;}
            set{m_imageType.Val = value;}
        }
        public Int32 PrintedLabelID
        {
            get{return m_printedLabelID.Val;}
            set{m_printedLabelID.Val = value;}
        }

        /// <summary>
        /// Do an exact match lookup on the field values in the instance.
        /// </summary>
        /// <param name="bTransactional">true implies use the current global transaction</param>
        /// <param name="bUseLock">true implies lock the found entity for update</param>
        /// <returns>The key of the found item, 0 if not found</returns>
        public int LookupKey(bool bTransactional, bool bUseLock)
        {
            // The key field is always overwritten, so a failed lookup leaves it at 0 rather than
            // its starting value; check the result before using the key to link child rows.
            m_labelImageID.Val = FindKey(bTransactional, bUseLock, false);
            return m_labelImageID.Val;
        }
        /// <summary>
        /// Inserts a new row and stores the returned key in LabelImageID, replacing any value set
        /// before the call.
        /// </summary>
        public int Save()
        {
            m_labelImageID.Val = Insert(true);
            return m_labelImageID.Val;
        }
        /// <summary>
        /// Uses a fixed key flag of 3; SaveEntityUnique takes the flag from the caller instead. The
        /// key is stored whether the row was found or inserted, and bExisted tells which.
        /// </summary>
        public int SaveUnique(out bool bExisted)
        {
            m_labelImageID.Val = InsertIfNotFound(true, 3, out bExisted);
            return m_labelImageID.Val;
        }

        #region BaseDataEntity
        /// <summary>
        /// Mirrors Save without returning the key; read LabelImageID afterwards.
        /// </summary>
        public override void SaveEntity()
        {
            m_labelImageID.Val = Insert(true);
        }
        public override void SaveEntityUnique(Int32 keyFlag, out bool bExisted)
        {
            m_labelImageID.Val = InsertIfNotFound(true, keyFlag, out bExisted);
        }
        #endregion BaseDataEntity
    }
}

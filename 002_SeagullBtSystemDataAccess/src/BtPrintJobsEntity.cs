/*
 * Maps one row of the BtPrintJobs table onto a BaseDataEntity, with one typed field object per
 * column: Int32 keys and counts, two Int16 label layout values, Int64 creation times, Guids and
 * DbBit flags. The constructor lists every field in the inherited m_dbFields array, the properties
 * read and write each field's Val, and the lookup and save methods pass the work to the inherited
 * FindKey, Insert and InsertIfNotFound. Each of those methods stores the key it gets back into
 * PrintJobID, so the instance ends up holding the row's key whether it was found or inserted.
 */
using System;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.Interfaces;
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.DataAccess
{
    /// <summary>
	/// Information about a print job that is stored in the logging DB.
    /// </summary>
    public class BtPrintJobsEntity : BaseDataEntity
    {
        /// <summary>
        /// Row key: built with Int32.MinValue from the unchecked cast and a third argument of 1,
        /// while every other field passes 0. The methods at the end of the class overwrite it with
        /// the key the base class returns.
        /// </summary>
        private DbField<Int32>  m_printJobID = new DbField<Int32>("PrintJobID", unchecked((Int32)0x80000000), 1);
        private DbField<Int32>  m_applicationID = new DbField<Int32>("ApplicationID", 0);
        private DbField<Int32>  m_baseFormatFileNameID = new DbField<Int32>("BaseFormatFileNameID", 0);
        /// <summary>
        /// One of two Guid columns, with GUID below; this class never generates a value for either,
        /// they hold what callers assign.
        /// </summary>
        private DbField<Guid>  m_commandGuid = new DbField<Guid>("CommandGuid", 0);
        private DbField<Int32>  m_commandLineID = new DbField<Int32>("CommandLineID", 0);
        /// <summary>
        /// CreatedDateTime and CreatedUTC are Int64 columns stored as given; this class does no
        /// time conversion, and CreatedTimeZone and CreatedDaylightSavings are separate columns it
        /// never derives from them or checks against them.
        /// </summary>
        private DbField<Int64>  m_createdDateTime = new DbField<Int64>("CreatedDateTime", 0);
        private DbBit m_createdDaylightSavings = new DbBit("CreatedDaylightSavings", 0);
        private DbField<Int32>  m_createdTimeZone = new DbField<Int32>("CreatedTimeZone", 0);
        private DbField<Int64>  m_createdUTC = new DbField<Int64>("CreatedUTC", 0);
        /// <summary>
        /// CurrentJobStateID and CurrentJobStatusID are independent Int32 columns; nothing here
        /// keeps them consistent with each other or with ErrorOccurred.
        /// </summary>
        private DbField<Int32>  m_currentJobStateID = new DbField<Int32>("CurrentJobStateID", 0);
        private DbField<Int32>  m_currentJobStatusID = new DbField<Int32>("CurrentJobStatusID", 0);
        private DbBit m_errorOccurred = new DbBit("ErrorOccurred", 0);
        private DbBit m_formatBlobUsed = new DbBit("FormatBlobUsed", 0);
        private DbField<Int32>  m_formatFileNameID = new DbField<Int32>("FormatFileNameID", 0);
        private DbField<Int32>  m_formatID = new DbField<Int32>("FormatID", 0);
        private DbField<Guid>  m_gUID = new DbField<Guid>("GUID", 0);
        /// <summary>
        /// IdenticalCopies, SerializedCopies and the Total counters further down are plain Int32
        /// values; the class enforces no relation between them, so a TotalPagesPrinted larger than
        /// TotalPages is accepted here.
        /// </summary>
        private DbField<Int32>  m_identicalCopies = new DbField<Int32>("IdenticalCopies", 0);
        /// <summary>
        /// LabelColumns and LabelRows are the only Int16 fields, and their properties are Int16
        /// too, so a caller holding an int variable must cast, and a value above 32767 cannot be
        /// stored.
        /// </summary>
        private DbField<Int16>  m_labelColumns = new DbField<Int16>("LabelColumns", 0);
        private DbField<Int32>  m_labelHeight = new DbField<Int32>("LabelHeight", 0);
        private DbField<Int16>  m_labelRows = new DbField<Int16>("LabelRows", 0);
        private DbField<Int32>  m_labelWidth = new DbField<Int32>("LabelWidth", 0);
        private DbField<Int32>  m_nameID = new DbField<Int32>("NameID", 0);
        private DbField<Int32>  m_printerID = new DbField<Int32>("PrinterID", 0);
        /// <summary>
        /// Int32 column; nothing here checks that it matches an existing PrintJobID or that it
        /// differs from this row's own key.
        /// </summary>
        private DbField<Int32>  m_printJobParentID = new DbField<Int32>("PrintJobParentID", 0);
        private DbField<Int32>  m_serializedCopies = new DbField<Int32>("SerializedCopies", 0);
        private DbField<Int32>  m_serverID = new DbField<Int32>("ServerID", 0);
        private DbField<Int32>  m_spoolerID = new DbField<Int32>("SpoolerID", 0);
        private DbField<Int32>  m_totalLabels = new DbField<Int32>("TotalLabels", 0);
        private DbField<Int32>  m_totalPages = new DbField<Int32>("TotalPages", 0);
        private DbField<Int32>  m_totalPagesPrinted = new DbField<Int32>("TotalPagesPrinted", 0);
        private DbField<Int32>  m_userID = new DbField<Int32>("UserID", 0);
       
        /// <summary>
        /// Constructor that sets all the field metadata for the Bt support table PrintJobs.
        /// </summary>
        public BtPrintJobsEntity():base("BtPrintJobs")
        {
            // Lists all the fields declared above in declaration order, key first. Adding a column
            // means adding a field and placing it in this array as well; the class itself never
            // reads this array, it is the set handed to the base class.
            m_dbFields = new IDbField[] { 
                m_printJobID,
                m_applicationID,
                m_baseFormatFileNameID,
                m_commandGuid,
                m_commandLineID,
                m_createdDateTime,
                m_createdDaylightSavings,
                m_createdTimeZone,
                m_createdUTC,
                m_currentJobStateID,
                m_currentJobStatusID,
                m_errorOccurred,
                m_formatBlobUsed,
                m_formatFileNameID,
                m_formatID,
                m_gUID,
                m_identicalCopies,
                m_labelColumns,
                m_labelHeight,
                m_labelRows,
                m_labelWidth,
                m_nameID,
                m_printerID,
                m_printJobParentID,
                m_serializedCopies,
                m_serverID,
                m_spoolerID,
                m_totalLabels,
                m_totalPages,
                m_totalPagesPrinted,
                m_userID};
        }
        
        /// <summary>
        /// Writing this replaces the key held by the instance; LookupKey, Save, SaveUnique and both
        /// overrides all overwrite it with whatever the base class returns.
        /// </summary>
        public Int32 PrintJobID
        {
            get{return m_printJobID.Val;}
            set{m_printJobID.Val = value;}
        }
        public Int32 ApplicationID
        {
            get{return m_applicationID.Val;}
            set{m_applicationID.Val = value;}
        }
        public Int32 BaseFormatFileNameID
        {
            get{return m_baseFormatFileNameID.Val;}
            set{m_baseFormatFileNameID.Val = value;}
        }
        public Guid CommandGuid
        {
            get{return m_commandGuid.Val;}
            set{m_commandGuid.Val = value;}
        }
        public Int32 CommandLineID
        {
            get{return m_commandLineID.Val;}
            set{m_commandLineID.Val = value;}
        }
        public Int64 CreatedDateTime
        {
            get{return m_createdDateTime.Val;}
            set{m_createdDateTime.Val = value;}
        }
        public bool CreatedDaylightSavings
        {
            get{return m_createdDaylightSavings.Val;}
            set{m_createdDaylightSavings.Val = value;}
        }
        public Int32 CreatedTimeZone
        {
            get{return m_createdTimeZone.Val;}
            set{m_createdTimeZone.Val = value;}
        }
        public Int64 CreatedUTC
        {
            get{return m_createdUTC.Val;}
            set{m_createdUTC.Val = value;}
        }
        public Int32 CurrentJobStateID
        {
            get{return m_currentJobStateID.Val;}
            set{m_currentJobStateID.Val = value;}
        }
        public Int32 CurrentJobStatusID
        {
            get{return m_currentJobStatusID.Val;}
            set{m_currentJobStatusID.Val = value;}
        }
        public bool ErrorOccurred
        {
            get{return m_errorOccurred.Val;}
            set{m_errorOccurred.Val = value;}
        }
        public bool FormatBlobUsed
        {
            get{return m_formatBlobUsed.Val;}
            set{m_formatBlobUsed.Val = value;}
        }
        public Int32 FormatFileNameID
        {
            get{return m_formatFileNameID.Val;}
            set{m_formatFileNameID.Val = value;}
        }
        public Int32 FormatID
        {
            get{return m_formatID.Val;}
            set{m_formatID.Val = value;}
        }
        public Guid GUID
        {
            get{return m_gUID.Val;}
            set{m_gUID.Val = value;}
        }
        public Int32 IdenticalCopies
        {
            get{return m_identicalCopies.Val;}
            set{m_identicalCopies.Val = value;}
        }
        public Int16 LabelColumns
        {
            get{return m_labelColumns.Val;}
            set{m_labelColumns.Val = value;}
        }
        public Int32 LabelHeight
        {
            get{return m_labelHeight.Val;}
            set{m_labelHeight.Val = value;}
        }
        public Int16 LabelRows
        {
            get{return m_labelRows.Val;}
            set{m_labelRows.Val = value;}
        }
        public Int32 LabelWidth
        {
            get{return m_labelWidth.Val;}
            set{m_labelWidth.Val = value;}
        }
        public Int32 NameID
        {
            get{return m_nameID.Val;}
            set{m_nameID.Val = value;}
        }
        public Int32 PrinterID
        {
            get{return m_printerID.Val;}
            set{m_printerID.Val = value;}
        }
        public Int32 PrintJobParentID
        {
            get{return m_printJobParentID.Val;}
            set{m_printJobParentID.Val = value;}
        }
        public Int32 SerializedCopies
        {
            get{return m_serializedCopies.Val;}
            set{m_serializedCopies.Val = value;}
        }
        public Int32 ServerID
        {
            get{return m_serverID.Val;}
            set{m_serverID.Val = value;}
        }
        public Int32 SpoolerID
        {
            get{return m_spoolerID.Val;}
            set{m_spoolerID.Val = value;}
        }
        public Int32 TotalLabels
        {
            get{return m_totalLabels.Val;}
            set{m_totalLabels.Val = value;}
        }
        public Int32 TotalPages
        {
            get{return m_totalPages.Val;}
            set{m_totalPages.Val = value;}
        }
        public Int32 TotalPagesPrinted
        {
            get{return m_totalPagesPrinted.Val;}
            set{m_totalPagesPrinted.Val = value;}
        }
        public Int32 UserID
        {
            get{return m_userID.Val;}
            set{m_userID.Val = value;}
        }

        /// <summary>
        /// Do an exact match lookup on the field values in the instance.
        /// </summary>
        /// <param name="bTransactional">true implies use the current global transaction</param>
        /// <param name="bUseLock">true implies lock the found entity for update</param>
        /// <returns>The key of the found item, 0 if not found</returns>
        public int LookupKey(bool bTransactional, bool bUseLock)
        {
            // The key becomes whatever FindKey returns for the caller's transaction and lock flags
            // and a fixed false. For example, with a matching row whose key is 7, PrintJobID
            // becomes 7 and 7 is returned; with no match both are 0, so a key set earlier on the
            // instance is lost.
            m_printJobID.Val = FindKey(bTransactional, bUseLock, false);
            return m_printJobID.Val;
        }
        public int Save()
        {
            // Insert(true) supplies the key; it is stored in PrintJobID before being returned, so
            // the property and the return value agree.
            m_printJobID.Val = Insert(true);
            return m_printJobID.Val;
        }
        public int SaveUnique(out bool bExisted)
        {
            // Uses keyFlag 3 and, unlike SaveEntityUnique, returns the key; bExisted is set by
            // InsertIfNotFound, and PrintJobID is written whether the row already existed or was
            // just inserted.
            m_printJobID.Val = InsertIfNotFound(true, 3, out bExisted);
            return m_printJobID.Val;
        }

        #region BaseDataEntity
        /// <summary>
        /// Same steps as Save without a return value, for callers that only hold a BaseDataEntity;
        /// the key is left in PrintJobID.
        /// </summary>
        public override void SaveEntity()
        {
            m_printJobID.Val = Insert(true);
        }
        public override void SaveEntityUnique(Int32 keyFlag, out bool bExisted)
        {
            // keyFlag comes from the caller here; SaveUnique is this call with 3.
            m_printJobID.Val = InsertIfNotFound(true, keyFlag, out bExisted);
        }
        #endregion BaseDataEntity
    }
}

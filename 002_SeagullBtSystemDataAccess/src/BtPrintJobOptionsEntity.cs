/*
 * Maps one row of the BtPrintJobOptions table onto a BaseDataEntity, with one typed field object
 * per column. The constructor registers every field in the inherited m_dbFields array, and each
 * public property reads or writes its field's Val. The lookup and save methods delegate to the
 * inherited FindKey, Insert and InsertIfNotFound and write the returned key back into
 * PrintJobOptionID, so afterwards the instance holds that key. LookupKey matches on the values
 * already in the fields, so set the properties before calling it.
 */
using System;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.Interfaces;
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.DataAccess
{
    /// <summary>
	/// Printing options stored for a print job.
    /// </summary>
    public class BtPrintJobOptionsEntity : BaseDataEntity
    {
        /// <summary>
        /// Row key, and the only field built with Int32.MinValue (the unchecked cast of 0x80000000)
        /// and a third argument of 1, where every other field passes only 0. Each lookup and save
        /// method below overwrites it with the key the base class returns, so a value set
        /// beforehand does not survive those calls.
        /// </summary>
        private DbField<Int32>  m_printJobOptionID = new DbField<Int32>("PrintJobOptionID", unchecked((Int32)0x80000000), 1);
        /// <summary>
        /// Int32 column stored and returned as given; this class checks no range and resolves no
        /// referenced row, which holds for every Int32 field here.
        /// </summary>
        private DbField<Int32>  m_actionID = new DbField<Int32>("ActionID", 0);
        /// <summary>
        /// First of the DbBit columns; each is read and written as a bool through its property, and
        /// the class keeps no other state for it.
        /// </summary>
        private DbBit m_allowFormatCaching = new DbBit("AllowFormatCaching", 0);
        private DbBit m_allowGraphicCaching = new DbBit("AllowGraphicCaching", 0);
        private DbBit m_allowSerialization = new DbBit("AllowSerialization", 0);
        private DbBit m_allowStaticGraphics = new DbBit("AllowStaticGraphics", 0);
        private DbBit m_allowStaticObjects = new DbBit("AllowStaticObjects", 0);
        private DbBit m_allowVariableDataOptimization = new DbBit("AllowVariableDataOptimization", 0);
        private DbBit m_autoPrintAgain = new DbBit("AutoPrintAgain", 0);
        private DbField<Int32>  m_boxesID = new DbField<Int32>("BoxesID", 0);
        /// <summary>
        /// The only String column in this entity; no null or length check is made here, so whatever
        /// the caller sets is the value left in the field.
        /// </summary>
        private DbField<String>  m_dataItemName = new DbField<String>("DataItemName", 0);
        private DbField<Int32>  m_dataItemTypeID = new DbField<Int32>("DataItemTypeID", 0);
        private DbField<Int32>  m_ellipsesID = new DbField<Int32>("EllipsesID", 0);
        private DbBit m_enablePrinterCodeModifier = new DbBit("EnablePrinterCodeModifier", 0);
        private DbBit m_enablePrompting = new DbBit("EnablePrompting", 0);
        private DbBit m_ignoreCase = new DbBit("IgnoreCase", 0);
        private DbField<Int32>  m_linesID = new DbField<Int32>("LinesID", 0);
        private DbBit m_logPrintJob = new DbBit("LogPrintJob", 0);
        /// <summary>
        /// A plain count; zero or negative values are not rejected by this class.
        /// </summary>
        private DbField<Int32>  m_numberLabels = new DbField<Int32>("NumberLabels", 0);
        private DbField<Int32>  m_occurrenceID = new DbField<Int32>("OccurrenceID", 0);
        /// <summary>
        /// An ordinary column, not the key; the save and lookup methods never write it, unlike
        /// PrintJobOptionID.
        /// </summary>
        private DbField<Int32>  m_printJobID = new DbField<Int32>("PrintJobID", 0);
        private DbBit m_printToFile = new DbBit("PrintToFile", 0);
        private DbBit m_refreshDatabases = new DbBit("RefreshDatabases", 0);
        private DbBit m_showPrinterCode = new DbBit("ShowPrinterCode", 0);
        private DbField<Int32>  m_trueTypeTextID = new DbField<Int32>("TrueTypeTextID", 0);
        private DbField<Int32>  m_unsupported1DBarCodesID = new DbField<Int32>("Unsupported1DBarCodesID", 0);
        private DbField<Int32>  m_unsupported2DBarCodesID = new DbField<Int32>("Unsupported2DBarCodesID", 0);
        private DbBit m_warnWhenUsingTrueTypeFonts = new DbBit("WarnWhenUsingTrueTypeFonts", 0);
       
        /// <summary>
        /// Constructor that sets all the field metadata for the Bt support table PrintJobOptions.
        /// </summary>
        public BtPrintJobOptionsEntity():base("BtPrintJobOptions")
        {
            // Registers every field declared above, key first and the rest in declaration order,
            // in the array the base class works from. A new column needs both a field declaration
            // and an entry here; a field left out of this array is not in m_dbFields and so is not
            // among the fields the base class is given.
            m_dbFields = new IDbField[] { 
                m_printJobOptionID,
                m_actionID,
                m_allowFormatCaching,
                m_allowGraphicCaching,
                m_allowSerialization,
                m_allowStaticGraphics,
                m_allowStaticObjects,
                m_allowVariableDataOptimization,
                m_autoPrintAgain,
                m_boxesID,
                m_dataItemName,
                m_dataItemTypeID,
                m_ellipsesID,
                m_enablePrinterCodeModifier,
                m_enablePrompting,
                m_ignoreCase,
                m_linesID,
                m_logPrintJob,
                m_numberLabels,
                m_occurrenceID,
                m_printJobID,
                m_printToFile,
                m_refreshDatabases,
                m_showPrinterCode,
                m_trueTypeTextID,
                m_unsupported1DBarCodesID,
                m_unsupported2DBarCodesID,
                m_warnWhenUsingTrueTypeFonts};
        }
        
        /// <summary>
        /// Setting this directly replaces the key held by the instance; the next LookupKey, Save or
        /// SaveUnique call replaces it again with the key returned by the base class, even 0 when a
        /// lookup finds nothing.
        /// </summary>
        public Int32 PrintJobOptionID
        {
            get{return m_printJobOptionID.Val;}
            set{m_printJobOptionID.Val = value;}
        }
        public Int32 ActionID
        {
            get{return m_actionID.Val;}
            set{m_actionID.Val = value;}
        }
        /// <summary>
        /// Each bool property from here on passes straight through to its DbBit field and holds no
        /// state of its own.
        /// </summary>
        public bool AllowFormatCaching
        {
            get{return m_allowFormatCaching.Val;}
            set{m_allowFormatCaching.Val = value;}
        }
        public bool AllowGraphicCaching
        {
            get{return m_allowGraphicCaching.Val;}
            set{m_allowGraphicCaching.Val = value;}
        }
        public bool AllowSerialization
        {
            get{return m_allowSerialization.Val;}
            set{m_allowSerialization.Val = value;}
        }
        public bool AllowStaticGraphics
        {
            get{return m_allowStaticGraphics.Val;}
            set{m_allowStaticGraphics.Val = value;}
        }
        public bool AllowStaticObjects
        {
            get{return m_allowStaticObjects.Val;}
            set{m_allowStaticObjects.Val = value;}
        }
        public bool AllowVariableDataOptimization
        {
            get{return m_allowVariableDataOptimization.Val;}
            set{m_allowVariableDataOptimization.Val = value;}
        }
        public bool AutoPrintAgain
        {
            get{return m_autoPrintAgain.Val;}
            set{m_autoPrintAgain.Val = value;}
        }
        public Int32 BoxesID
        {
            get{return m_boxesID.Val;}
            set{m_boxesID.Val = value;}
        }
        /// <summary>
        /// Name of the print job data item (if any) to be merged into a print format.
        /// </summary>
        public String DataItemName
        {
            get{return m_dataItemName.Val;}
            set{m_dataItemName.Val = value;}
        }
        public Int32 DataItemTypeID
        {
            get{return m_dataItemTypeID.Val;}
            set{m_dataItemTypeID.Val = value;}
        }
        public Int32 EllipsesID
        {
            get{return m_ellipsesID.Val;}
            set{m_ellipsesID.Val = value;}
        }
        public bool EnablePrinterCodeModifier
        {
            get{return m_enablePrinterCodeModifier.Val;}
            set{m_enablePrinterCodeModifier.Val = value;}
        }
        public bool EnablePrompting
        {
            get{return m_enablePrompting.Val;}
            set{m_enablePrompting.Val = value;}
        }
        public bool IgnoreCase
        {
            get{return m_ignoreCase.Val;}
            set{m_ignoreCase.Val = value;}
        }
        public Int32 LinesID
        {
            get{return m_linesID.Val;}
            set{m_linesID.Val = value;}
        }
        public bool LogPrintJob
        {
            get{return m_logPrintJob.Val;}
            set{m_logPrintJob.Val = value;}
        }
        public Int32 NumberLabels
        {
            get{return m_numberLabels.Val;}
            set{m_numberLabels.Val = value;}
        }
        public Int32 OccurrenceID
        {
            get{return m_occurrenceID.Val;}
            set{m_occurrenceID.Val = value;}
        }
        /// <summary>
        /// Key of the print job for which this is the set of options to use when printing it.
        /// </summary>
        public Int32 PrintJobID
        {
            get{return m_printJobID.Val;}
            set{m_printJobID.Val = value;}
        }
        public bool PrintToFile
        {
            get{return m_printToFile.Val;}
            set{m_printToFile.Val = value;}
        }
        public bool RefreshDatabases
        {
            get{return m_refreshDatabases.Val;}
            set{m_refreshDatabases.Val = value;}
        }
        public bool ShowPrinterCode
        {
            get{return m_showPrinterCode.Val;}
            set{m_showPrinterCode.Val = value;}
        }
        public Int32 TrueTypeTextID
        {
            get{return m_trueTypeTextID.Val;}
            set{m_trueTypeTextID.Val = value;}
        }
        public Int32 Unsupported1DBarCodesID
        {
            get{return m_unsupported1DBarCodesID.Val;}
            set{m_unsupported1DBarCodesID.Val = value;}
        }
        public Int32 Unsupported2DBarCodesID
        {
            get{return m_unsupported2DBarCodesID.Val;}
            set{m_unsupported2DBarCodesID.Val = value;}
        }
        public bool WarnWhenUsingTrueTypeFonts
        {
            get{return m_warnWhenUsingTrueTypeFonts.Val;}
            set{m_warnWhenUsingTrueTypeFonts.Val = value;}
        }

        /// <summary>
        /// Do an exact match lookup on the field values in the instance.
        /// </summary>
        /// <param name="bTransactional">true implies use the current global transaction</param>
        /// <param name="bUseLock">true implies lock the found entity for update</param>
        /// <returns>The key of the found item, 0 if not found</returns>
        public int LookupKey(bool bTransactional, bool bUseLock)
        {
            // FindKey receives the caller's transaction and lock flags plus a fixed false, and its
            // result is written into the key before being returned. For example, if a row matching
            // the current field values has key 42, PrintJobOptionID becomes 42; if none matches,
            // it becomes 0 and any key held before the call is lost.
            m_printJobOptionID.Val = FindKey(bTransactional, bUseLock, false);
            return m_printJobOptionID.Val;
        }
        public int Save()
        {
            // Insert is called with true, as in every save method here, and whatever key it
            // returns becomes both PrintJobOptionID and the return value.
            m_printJobOptionID.Val = Insert(true);
            return m_printJobOptionID.Val;
        }
        public int SaveUnique(out bool bExisted)
        {
            // Passes a fixed keyFlag of 3, so this does what SaveEntityUnique(3, out bExisted)
            // does but also returns the key; bExisted is whatever InsertIfNotFound reports, and
            // the key is stored whether the row was found or newly inserted.
            m_printJobOptionID.Val = InsertIfNotFound(true, 3, out bExisted);
            return m_printJobOptionID.Val;
        }

        #region BaseDataEntity
        /// <summary>
        /// Override reached through the BaseDataEntity type; it does what Save does but returns
        /// nothing, so read PrintJobOptionID afterwards for the key.
        /// </summary>
        public override void SaveEntity()
        {
            m_printJobOptionID.Val = Insert(true);
        }
        public override void SaveEntityUnique(Int32 keyFlag, out bool bExisted)
        {
            // Same as SaveUnique except that the caller chooses keyFlag instead of the fixed 3.
            m_printJobOptionID.Val = InsertIfNotFound(true, keyFlag, out bExisted);
        }
        #endregion BaseDataEntity
    }
}

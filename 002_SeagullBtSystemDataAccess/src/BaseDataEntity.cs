using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.DataAccess
{
    /// <summary>
    /// Base for table entities. Each derived class fills m_dbFields and passes its table name;
    /// every operation builds SQL from the flags set on those fields, then clears the SELECTED
    /// flags.
    /// </summary>
    public partial class BaseDataEntity: IDataEntity
    {
        /// <summary>
        /// Find, FindFirst and FindLast map to ESqlSelect Fields, Min and Max in ExecScalar; Count
        /// maps to Count.
        /// </summary>
        protected enum ECommandType {Find = 0, FindFirst, FindLast,  Count, Insert, InsertNoKey, Delete, Update};
        #region Public Methods

        public BaseDataEntity()
        {
        }

        /// <summary>
        /// Derived entities pass the table name here; the public parameterless constructor leaves
        /// it empty.
        /// </summary>
        protected BaseDataEntity(string tableName)
        {
            m_sTableName = tableName;
        }
        public string TableName
        {
            get { return m_sTableName; }
        }

        /// <summary>
        /// Yields nothing when m_dbFields has not been assigned, so an entity built with the
        /// parameterless constructor enumerates as empty.
        /// </summary>
        public IEnumerator<IDbField> GetEnumerator()
        {
            if (m_dbFields != null)
            {
                foreach (IDbField field in m_dbFields)
                    yield return field;
            }
            
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

		/// <summary>
		/// Toggle status of all fields in this table at once
		/// </summary>
		/// <param name="bOnOff">Flag indicating state to apply</param>
		public void ToggleAllSelected(bool bOnOff)
		{
            // bRemoveOld has no effect here because filterFlag is zero.
            ToggleAllFlags((int)EDbFieldFlags.EDB_SELECTED, 0, 0, bOnOff, true);
        }

        /// <summary>
        /// Toggle status of all fields in this table except the ones with the specified flags
        /// </summary>
        /// <param name="excludedFlag">Flag indicating status excluded by filter</param>
        /// <param name="bOnOff">Flag indicating state to apply</param>
        
        public void ToggleAllSelectedExcept(int excludedFlag, bool bOnOff)
        {
            ToggleAllFlags((int)EDbFieldFlags.EDB_SELECTED, 0, excludedFlag, bOnOff, true);
        }

        /// <summary>
		/// Toggle status of all selected fields in this table
		/// </summary>
		/// <param name="bOnOff">Flag indicating state to apply</param>
		public void FlagSelectedForWhere(bool bOnOff)
		{
            // Moves the SELECTED flag to WHERE: each selected field gains WHERE and, since
            // bRemoveOld is true, loses SELECTED in the same pass.
            ToggleAllFlags((int)EDbFieldFlags.EDB_WHERE, (int)EDbFieldFlags.EDB_SELECTED, 0, bOnOff, true);
        }

        /// <summary>
		/// Toggle status of all selected fields in this table
		/// </summary>
		/// <param name="bOnOff">Flag indicating state to apply</param>
		public void FlagSelectedForSubKey(bool bOnOff)
		{
            // Adds INSERT to selected non-key fields but keeps their SELECTED flag, because
            // bRemoveOld is false.
            ToggleAllFlags((int)EDbFieldFlags.EDB_INSERT, (int)EDbFieldFlags.EDB_SELECTED, 
                (int)EDbFieldFlags.EDB_KEY, bOnOff, false);
        }

        /// <summary>
        /// Applies flag to every non-null field that carries filterFlag (zero means all fields) and
        /// lacks excludedFlag (zero means none excluded). With bRemoveOld and a nonzero filter, the
        /// filter flag is set to the opposite of bOnOff, so turning WHERE on clears SELECTED.
        /// </summary>
        protected void ToggleAllFlags(int flag, int filterFlag, int excludedFlag, bool bOnOff, bool bRemoveOld)
        {
            if (m_dbFields == null)
                return;

            foreach(IDbField field in m_dbFields)
            {
				if (field == null)
					continue;
				
                if (excludedFlag != 0 && field.Test(excludedFlag))
					continue;

                if (filterFlag != 0 && !field.Test(filterFlag))
					continue;

                 // Runs before the main toggle, so when flag equals filterFlag the final state is
                 // bOnOff.
                 if (bRemoveOld && filterFlag != 0)
					field.Toggle(filterFlag, !bOnOff);

                field.Toggle(flag, bOnOff);
            }
        }

        /// <summary>
		/// Database connection used by all actions on this entity
		/// </summary>
		public EntityConnection Connection
        {
            get { return m_connection; }
            set { m_connection = value; }
        }

        /// <summary>
		/// Helper object to build SQL statements using information within the fields
		/// </summary>
		public ISqlAssistant SqlAssistant
        {
            get { return m_SqlAssistant; }
            set { m_SqlAssistant = value; }
        }
        public virtual void SaveEntity()
        {
        }

        /// <summary>
        /// The base version inserts nothing and only reports that no row existed; entities with a
        /// key field override it.
        /// </summary>
        public virtual void SaveEntityUnique(int keyFlag, out bool bExisted)
        {
            bExisted = false;
        }

		/// <summary>
		/// Fill all fields in entity with info from table
		/// </summary>
        /// <param name="bTransactional">Flag indicating whether entire operation requires a transaction</param>
		/// <param name="bUseSelectedAsKey">Flags that only fields flaged as SELECTED will constitute the key for this entity</param>
        /// <param name="lockType">Method of locking table during operation to provide isolation</param>
        /// <returns>Number of rows affected by this operation</returns>
        /// <exception cref="BaseException">If entire operation fails </exception>
        public int Find(bool bTransactional, bool bUseSelectedAsKey, ETableLockType lockType)
        {
            int count = 0;

            bool bTransaction = false;

            try
            {
                m_connection.Open();

                if (bTransactional)
                {
                    // A transaction already open on the shared connection belongs to an outer
                    // caller and must not be committed here.
                    bTransaction = (m_connection.Transaction == null);
                    if (bTransaction)
                        m_connection.BeginTransaction();
                }

                count = ExecSelectAll(m_connection.Command, bUseSelectedAsKey, lockType);

                if (bTransaction)
                    m_connection.CommitTransaction();

            }
            catch(DbSchemaVersionException)
            {
                throw;
            }
            catch (System.Exception eFind)
            {
                if (bTransaction)
                    m_connection.RollbackTransaction();
                // Whatever SQL text is still on the command is copied into the exception, so it
                // shows the statement that failed.
                throw PrepareEntityException(BtStringResources.BtStrings.IDS_DB_FIND, eFind);
            }
            finally
            {
                // Reusable connections stay open for later operations; others are closed after
                // each call.
                if (!m_connection.Reusable)
                    m_connection.Close();
            }

            return count;
        }

        
		/// <summary>
		/// Find a unique primary key from table that contains this entity
		/// </summary>
        /// <param name="bTransactional">Flag indicating whether entire operation requires a transaction</param>
        /// <param name="bUseLock">Flag that indicates whether table lock is necessary </param>
        /// <param name="bFindLast">Flag that indicates whether to search for max key value instead of the first match</param>
		/// <returns>Requested key value</returns>
		public int FindKey(bool bTransactional, bool bUseLock, bool bFindLast)
        {
            // With bUseSelectedAsKey true, SELECTED fields form the filter and the KEY field is
            // the value read. Returns int.MinValue when no row matches.
            int retval = ExecScalar(bFindLast ? ECommandType.FindLast : ECommandType.Find, 
                bTransactional, bUseLock, true);
            return retval;
        }
        
		/// <summary>
		/// Count all rows in table that match input criteria
		/// </summary>
        /// <param name="bTransactional">Flag indicating whether entire operation requires a transaction</param>
        /// <param name="bUseSelectedAsKey">Flags that only fields flaged as SELECTED will constitute the key for this entity</param>
        /// <returns>Number of rows found</returns>
        public int Count(bool bTransactional, bool bUseSelectedAsKey)
        {
            int retval = ExecScalar(ECommandType.Count, bTransactional, false, bUseSelectedAsKey);

            return retval;
        }

		/// <summary>
		/// Save data in this entity to corresponding table
		/// </summary>
        /// <param name="bTransactional">Flag indicating whether entire operation requires a transaction</param>
        /// <returns>Primary key of row inserted to table</returns>
        /// <exception cref="BaseException">If entire operation fails </exception>
        public int Insert(bool bTransactional)
        {
            int retval = ExecScalar(ECommandType.Insert, bTransactional, false, false);

            return retval;
        }

		/// <summary>
		/// Save data in this entity to corresponding table 
		/// </summary>
        /// <param name="bTransactional">Flag indicating whether entire operation requires a transaction</param>
        /// <returns>Number of rows affected by this operation</returns>
        /// <exception cref="BaseException">If entire operation fails </exception>
        public int InsertNoKey(bool bTransactional)
        {
            int retval = ExecNonQuery(ECommandType.InsertNoKey, bTransactional, true);

            return retval;
        }

        /// <summary>
		/// Delete row(s) from corresponding table that match the primary key/filter values filled in this entity
		/// </summary>
        /// <param name="bTransactional">Flag indicating whether entire operation requires a transaction</param>
        /// <returns>Number of rows affected by this operation</returns>
        /// <exception cref="BaseException">If entire operation fails </exception>
        public int Delete(bool bTransactional)
        {
            return Delete(bTransactional, true);
        }

        /// <summary>
		/// Delete row(s) from corresponding table that match the primary key/filter values filled in this entity
		/// </summary>
        /// <param name="bTransactional">Flag indicating whether entire operation requires a transaction</param>
        /// <param name="bUseKeyFields">Flag indicating that row to be deleted should be specified by key or filter (!key)</param>
        /// <returns>Number of rows affected by this operation</returns>
        /// <exception cref="BaseException">If entire operation fails </exception>
        /// <exception cref="EntityException">Error completing the delete</exception> 
        public int Delete(bool bTransactional, bool bUseKeyFields)
        {
            return ExecNonQuery(ECommandType.Delete, bTransactional, bUseKeyFields);
        }

		/// <summary>
		/// Apply changes to databa row that match the primary key/filter values filled in this entity
		/// </summary>
        /// <param name="bTransactional">Flag indicating whether entire operation requires a transaction</param>
        /// <param name="bUseKeyFields">Flag indicating that row to update is identified by key or filter</param>
		/// <returns>Number of rows affected by this operation</returns>
		/// <exception cref="BaseException">If entire operation fails </exception>
		/// <exception cref="EntityException">Error completing the update</exception>
        public int Update(bool bTransactional, bool bUseKeyFields)
        {
            int retval = ExecNonQuery(ECommandType.Update, bTransactional, bUseKeyFields);

            return retval;
        }

		/// <summary>
		/// Apply changes to database row that matches the fields flagged with input key value
		/// </summary>
        /// <param name="bTransactional">Flag indicating whether entire operation requires a transaction</param>
        /// <param name="keyFlag">Flag with which to select primary key fields for this table, could be KEY or SELECTED </param>
        /// <param name="bExisted">Flag indicating whether row already existed or had to be added to</param>
		/// <returns>Primary key of row that was found or inserted in table</returns>
		/// <exception cref="BaseException">If entire operation fails </exception>
		/// <exception cref="EntityException">Error completing the insert</exception>
        public int InsertIfNotFound(bool bTransactional, int keyFlag, out bool bExisted)
        {
            // int.MinValue is returned if the insert yields no key value.
            int retval = int.MinValue;

            bool bTransaction = false;

            bExisted = false;

            try
            {
                m_connection.Open();

                if (bTransactional)
                {
                    bTransaction = (m_connection.Transaction == null);
                    if (bTransaction)
                        m_connection.BeginTransaction();
                }

                // The select and the insert run on one command, so they share the connection's
                // transaction.
                retval = InsertIfNotFound(m_connection.Command, keyFlag, out bExisted);

                if (bTransaction)
                    m_connection.CommitTransaction();

            }
            catch(DbSchemaVersionException)
            {
                throw;
            }
            catch (System.Exception eInsert)
            {
                if (bTransaction)
                    m_connection.RollbackTransaction();
                throw PrepareEntityException(BtStringResources.BtStrings.IDS_DB_INSERT_UNIQUE_FAIL, eInsert);
            }
            finally
            {
                // Cleared here so the next operation on the shared command does not start from
                // this statement.
                m_connection.Command.CommandText = string.Empty;

                if (!m_connection.Reusable)
                    m_connection.Close();
            }

            return retval;
        }       


		/// <summary>
        /// Returns a list of copies of this entity with the specified data
		/// </summary>
		/// <param name="bTransactional">Flag indicating whether entire operation requires a transaction</param>
		/// <param name="bUseSelectedAsKey">Flag indicating whether to use SELECTED (true) or KEY (false) fields as primary/filter key</param>
        /// <param name="lockType">Type of table lock required for this operation to ensure isolation</param>
		/// <returns>Entities for the rows that matched the criteria, or null if none matched</returns>
		/// <exception cref="BaseException">If entire operation fails </exception>
		/// <exception cref="EntityException">Unable to get data from database</exception>
		public List<T> LoadCollection<T>(bool bTransactional, bool bUseSelectedAsKey, ETableLockType lockType) where T : BaseDataEntity, new()
        {
            DataTable table = new DataTable();
            int numRows = 0;

            bool bTransaction = false;

            try
            {
                m_connection.Open();

                if (bTransactional)
                {
                    bTransaction = (m_connection.Transaction == null);
                    if (bTransaction)
                        m_connection.BeginTransaction();
                }

                // This overload fills the DataTable only and does not assign values to this
                // entity.
                numRows = ExecSelectAll(m_connection.Command, table, bUseSelectedAsKey, lockType);

                if (bTransaction)
                    m_connection.CommitTransaction();
            }
            catch(DbSchemaVersionException)
            {
                throw;
            }
            catch (System.Exception eLoad)
            {
                if (bTransaction)
                    m_connection.RollbackTransaction();
                throw PrepareEntityException(BtStringResources.BtStrings.IDS_DB_LOAD_FAIL, eLoad);
            }
            finally
            {
                if (!m_connection.Reusable)
                    m_connection.Close();
            }

            if (numRows <= 0)
                return null;

            List<T> collection = new List<T>();
            try
            {
                foreach(DataRow row in table.Rows)
                {
                    T item = new T();

                    // Every field of the new item is selected so AssignValues fills all of them,
                    // then cleared so no flags remain afterwards.
                    item.ToggleAllSelected(true);
                    m_SqlAssistant.AssignValues(item, row);
                    item.ToggleAllSelected(false);
                    collection.Add(item);
                }
            }
            catch(DbSchemaVersionException)
            {
                throw;
            }
            catch (System.Exception eCopy)
            {
                throw PrepareEntityException(BtStringResources.BtStrings.IDS_DB_COPY_FAIL, eCopy);
            }

            return collection;
        }


        #endregion



        #region Protected Methods

        /// <summary>
        ///  Set key and value flags for a SELECT query
        /// </summary>
        protected static void SetFlags(ref int keyFlag, ref int fieldFlag, bool bUseSelectedAsKey)
        {
            if (bUseSelectedAsKey)
            {
                keyFlag = (int)EDbFieldFlags.EDB_SELECTED;
                fieldFlag = (int)EDbFieldFlags.EDB_KEY;
            }
            else
            {
                keyFlag = (int)EDbFieldFlags.EDB_KEY;
                fieldFlag = (int)EDbFieldFlags.EDB_SELECTED;
            }
        }

		/// <summary>
		/// Fill all fields in entity with info from table that match the primary/filter key (internal, not transactional)
		/// </summary>
        /// <param name="cmd">existing DbCommand object, meant to reuse connection transaction</param>
		/// <param name="bUseSelectedAsKey">Flags that only fields flaged as SELECTED will constitute the key for this entity</param>
        /// <param name="lockType">Method of locking table during operation to provide isolation</param>
        /// <returns>Number of rows that matched the criteria</returns>
        protected int ExecSelectAll(DbCommand cmd, bool bUseSelectedAsKey, ETableLockType lockType)
        {
            DataTable table = new DataTable();

            int numRows = 0;

            // Only the first row is copied into this entity; any further rows are ignored, and the
            // returned count comes from AssignValues, not from the table.
            ExecSelectAll(cmd, table, bUseSelectedAsKey, lockType);
            if (table.Rows.Count > 0)
            {
                DataRow row = table.Rows[0];
                ToggleAllSelected(true);
                numRows = m_SqlAssistant.AssignValues(this, row);
                ToggleAllSelected(false);
            }
            return numRows;
        }

		/// <summary>
		/// Get a set of rows from table into DataTable 
		/// </summary>
        /// <param name="cmd">existing DbCommand object, meant to reuse connection transaction</param>
        /// <param name="table">DataTable object filled with rows returned</param>
        /// <param name="bUseSelectedAsKey">Flags that only fields flaged as SELECTED will constitute the key for this entity</param>
        /// <param name="lockType">Method of locking table during operation to provide isolation</param>
        /// <returns>Number of rows that matched the criteria</returns>
        protected int ExecSelectAll(DbCommand cmd, DataTable table, bool bUseSelectedAsKey, ETableLockType lockType)
        {
            DbDataAdapter da = EntityFactory.DbFactory.CreateDataAdapter();

            int keyFlag = 0, fieldFlag = 0;

            SetFlags(ref keyFlag, ref fieldFlag, bUseSelectedAsKey);

            cmd.CommandText = m_SqlAssistant.EmitSelect(this, ESqlSelect.All, 
                lockType, fieldFlag, keyFlag);

            // Flags are cleared as soon as the SQL is built, so the selection applies to a single
            // statement and must be set again before the next call.
            ToggleAllSelected(false);


            da.SelectCommand = cmd;
            da.Fill(table);

            // Cleared only when Fill succeeds; after an exception the text stays for
            // PrepareEntityException.
            cmd.CommandText = string.Empty;

			return table.Rows.Count;
        }

		/// <summary>
		/// Perform delete or update operations on the table that correspond to the entity
		/// </summary>
        /// <param name="cmdType">Command to perform (either delete, update or insert without key value in SQL</param>
        /// <param name="bTransactional">Flag indicating whether entire operation requires a transaction</param>
        /// <param name="bUseKeyFields">flag to discrimate between primary/filter key</param>
        /// <returns>Number of rows affected by this operation</returns>
        protected int ExecNonQuery(ECommandType cmdType, bool bTransactional, bool bUseKeyFields)
        {
            // Stays -1 only when an exception is thrown, since the method rethrows instead of
            // returning.
            int rowsAffected = -1;
            bool bTransaction = false;

            try
            {
                m_connection.Open();

                if (bTransactional)
                {
                    bTransaction = (m_connection.Transaction == null);
                    if (bTransaction)
                        m_connection.BeginTransaction();
                }

                switch (cmdType)
                {
                case ECommandType.Delete:
                    // Key mode filters on the KEY field; otherwise it filters on fields flagged
                    // WHERE, as set by FlagSelectedForWhere.
                    m_connection.Command.CommandText = m_SqlAssistant.EmitDelete(this, 
                        bUseKeyFields ? (int)EDbFieldFlags.EDB_KEY : (int)EDbFieldFlags.EDB_WHERE);
                    break;
                case ECommandType.InsertNoKey:
                    m_connection.Command.CommandText = m_SqlAssistant.EmitInsert(this, false);
                    break;
                case ECommandType.Update:
                    m_connection.Command.CommandText = m_SqlAssistant.EmitUpdate(this, 
                        bUseKeyFields ? (int)EDbFieldFlags.EDB_KEY : (int)EDbFieldFlags.EDB_WHERE);
                    break;
                }

                // Flags are cleared before the empty-SQL check, so the selection is lost even when
                // no SQL could be built.
                ToggleAllSelected(false);

                // An empty statement means no usable fields were flagged; Count and Find
                // operations are reported as a find failure.
                if (string.IsNullOrEmpty(m_connection.Command.CommandText))
                    throw new EntityException(m_sTableName, string.Empty,
                        string.Format(BtStringResources.BtStrings.IDS_DB_OP_FAIL_NO_SQL, this.GetCommandText(cmdType)), null);

                rowsAffected = m_connection.Command.ExecuteNonQuery();

                if (bTransaction)
                    m_connection.CommitTransaction();
            }
            catch(DbSchemaVersionException)
            {
                throw;
            }
            catch (System.Exception eNonQuery)
            {
                if (bTransaction)
                    m_connection.RollbackTransaction();

                throw PrepareEntityException(this.GetCommandText(cmdType), eNonQuery);
            }
            finally
            {
                m_connection.Command.CommandText = string.Empty;

                if (!m_connection.Reusable)
                    m_connection.Close();
            }

            return rowsAffected;
        }

		/// <summary>
		/// Perform count operation on table that corresponds to this entity
		/// </summary>
        /// <param name="cmdType">Command to perform (either select, count, insert)</param>
        /// <param name="bTransactional">Flag indicating whether entire operation requires a transaction</param>
        /// <param name="bUseLock">Flag indicating whether to perform lock on table touched during operation</param>
        /// <param name="bUseSelectedAsKey">Flags that only fields flaged as SELECTED will constitute the key for this entity</param>
		/// <returns>Count or specific primary key value returned by execution of SQL statement against table</returns>
		/// <exception cref="BaseException">If entire operation fails </exception>
		/// <exception cref="EntityException">Error completing the insert</exception>
        protected int ExecScalar(ECommandType cmdType, bool bTransactional, bool bUseLock, bool bUseSelectedAsKey) 
        {
            // int.MinValue is the result when the scalar is null or DBNull, for example when Max
            // finds no rows or no row matches.
            int retval = int.MinValue;

            object scalar = null;
            object retobj = null;

            int keyFlag = 0, fieldFlag = 0;

            SetFlags(ref keyFlag, ref fieldFlag, bUseSelectedAsKey);

            bool bTransaction = false;

            try
            {
                m_connection.Open();

                if (bTransactional)
                {
                    bTransaction = (m_connection.Transaction == null);
                    if (bTransaction)
                        m_connection.BeginTransaction();
                }

                if (cmdType == ECommandType.Insert)
                {
                    m_connection.Command.CommandText = m_SqlAssistant.EmitInsert(this, true);
                }
                else
                {

                    ESqlSelect what = ESqlSelect.All;
                    switch (cmdType)
                    {
                    case ECommandType.Count:
                        what = ESqlSelect.Count;
                        break;
                    case ECommandType.Find:
                        what = ESqlSelect.Fields;
                        break;
                    case ECommandType.FindFirst:
                        what = ESqlSelect.Min;
                        break;
                    case ECommandType.FindLast:
                        what = ESqlSelect.Max;
                        break;
                    }
                    ETableLockType lockType = bUseLock ? ETableLockType.ExclusiveRead : ETableLockType.None;
                    m_connection.Command.CommandText = m_SqlAssistant.EmitSelect(this, what, lockType, fieldFlag, keyFlag);
                }

                ToggleAllSelected(false);

                if (string.IsNullOrEmpty(m_connection.Command.CommandText))
                    throw new EntityException(m_sTableName, string.Empty,
                        string.Format(BtStringResources.BtStrings.IDS_DB_OP_FAIL_NO_SQL, this.GetCommandText(cmdType)), null);
                
                scalar = m_connection.Command.ExecuteScalar();

                if (scalar != null && scalar != System.DBNull.Value)
                {
                    // ChangeType accepts numeric types such as decimal or long as well as int; a
                    // value outside the int range throws OverflowException, which is wrapped
                    // below.
                    retobj = System.Convert.ChangeType(scalar, typeof(int));
                    retval = (int)retobj;
                }

                if (bTransaction)
                    m_connection.CommitTransaction();
            }
            catch(DbSchemaVersionException)
            {
                throw;
            }
            catch(System.InvalidOperationException eInvalid)
            {
                if (bTransaction)
                    m_connection.RollbackTransaction();

                EntityException dataFailure = PrepareEntityException(this.GetCommandText(cmdType), eInvalid);
                dataFailure.ConnectionBroken = true;
                throw dataFailure;
            }
            catch (System.Exception eScalar)
            {
                if (bTransaction)
                    m_connection.RollbackTransaction();

                throw PrepareEntityException(this.GetCommandText(cmdType), eScalar);
            }
            finally
            {
                m_connection.Command.CommandText = string.Empty;

                if (!m_connection.Reusable)
                    m_connection.Close();
            }
            return retval;
        }

		/// <summary>
		/// Insert row in table corresponding to this entity if row doesn't exist (internal, not transactional)
		/// </summary>
        /// <param name="bExisted">Flag indicating whether row already existed or had to be added to</param>
        /// <param name="cmd">existing DbCommand object, meant to reuse connection transaction</param>
        /// <param name="keyFlag">Flag with which to select primary key fields for this table, could be KEY or SELECTED </param>
		/// <returns>Primary key of row that was found or inserted in table</returns>
		/// <exception cref="BaseException">If entire operation fails </exception>
		/// <exception cref="EntityException">Error completing the insert</exception>
        protected int InsertIfNotFound(DbCommand cmd, int keyFlag, out bool bExisted)
        {
            bExisted = false;

            // An Exclusive table lock is held while checking for the row, so the check and the
            // insert that follows act on the same table state.
            cmd.CommandText = m_SqlAssistant.EmitSelect(this, ESqlSelect.Fields, 
                ETableLockType.Exclusive, (int)EDbFieldFlags.EDB_KEY, keyFlag);
            
            object retobj = cmd.ExecuteScalar();

            object retrieved = null;

            // Only null means "not found" here; the insert path below also checks for DBNull.
            if (retobj != null)
            {
                bExisted = true;
                retrieved = System.Convert.ChangeType(retobj, typeof(int));
                return (int)retrieved;
            }

            cmd.CommandText = m_SqlAssistant.EmitInsert(this, true);

            // Cleared only after a successful insert; when the row already exists the SELECTED
            // flags stay set on return.
            ToggleAllSelected(false);

            retobj = cmd.ExecuteScalar();
            if (retobj != null && retobj != System.DBNull.Value)
            {
                retrieved = System.Convert.ChangeType(retobj, typeof(int));
                return (int)retrieved;
            }

            // Reached only when the insert returned no key; the caller's finally block clears the
            // text as well.
            cmd.CommandText = string.Empty;

            return int.MinValue;
        }
        
        protected EntityException PrepareEntityException(string sMessage, System.Exception eOuter)
        {
            string failureInfo = string.Format(BtStringResources.BtStrings.IDS_DB_FAIL_FORMAT, BtStringResources.BtStrings.IDS_DATASERVICE_NAME, sMessage);

            // Keeps at most cnMessageLimit characters of SQL; a 3000-character statement is cut to
            // 1024.
            int len = System.Math.Min(m_connection.Command.CommandText.Length, cnMessageLimit);

            return new EntityException(m_sTableName, m_connection.Command.CommandText.Substring(0, len), failureInfo, eOuter);
        }

        protected string GetCommandText(ECommandType cmdType)
        {
            switch (cmdType)
            {
            case ECommandType.Delete:
                return BtStringResources.BtStrings.IDS_DB_DELETE;
            case ECommandType.Find:
            case ECommandType.FindFirst:
            case ECommandType.FindLast:
            case ECommandType.Count:
                return BtStringResources.BtStrings.IDS_DB_FIND;
            case ECommandType.Insert:
            case ECommandType.InsertNoKey:
                return BtStringResources.BtStrings.IDS_DB_INSERT;
            case ECommandType.Update:
                return BtStringResources.BtStrings.IDS_DB_UPDATE;
            default:
                return BtStringResources.BtStrings.IDS_UNKNOWN;
            }
        }

        #endregion



        private const int cnMessageLimit = 1024;        //!< Maximum length of SQL statement recorded in exception

        protected string m_sTableName = string.Empty;

        protected IDbField[] m_dbFields;

        private EntityConnection m_connection;

        private ISqlAssistant m_SqlAssistant;
    }
}

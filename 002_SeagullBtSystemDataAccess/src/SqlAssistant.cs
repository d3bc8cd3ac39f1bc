/*
 * Base for SQL emitters that turn an IDataEntity's fields into statements and copy query results
 * back into those fields. Derived classes write the four Emit methods; the CollectDbFields helpers
 * gather column names and values filtered by flag bits, passing each through ConformColumnName and
 * ConformValue, so a database needing special decoration overrides only those two hooks.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Seagull.BtSystem.DataAccess
{
    /// <summary>
    /// Knowledge of basic SQL commands and options, extendible
    /// </summary>
    public abstract class SqlAssistant : Seagull.BtSystem.DataAccess.ISqlAssistant
    {
        #region Basic interface (implemented here in base class)
        public abstract String EmitDelete(IDataEntity iEntity, int keyFlag);

        public abstract String EmitInsert(IDataEntity iEntity, bool bAutoNumber);

        public abstract String EmitSelect(IDataEntity iEntity, ESqlSelect selectType, ETableLockType lockType, int fieldFlag, int keyFlag);

        public abstract String EmitUpdate(IDataEntity iEntity, int keyFlag);

        public virtual int AssignValues(IDataEntity iEntity, System.Data.DataRow row)
        {
            // Copies only Selected fields whose row value is not DBNull and returns how many were
            // set; a null entity or row yields 0.
            if (iEntity == null || row == null)
                return 0;
            Int32 iResult = 0;

            // try to assign values to all fields in entity
            foreach (IDbField field in iEntity)
            {
                if (field != null)
                    if (field.Selected)
                    {
                        // Columns are looked up by ColumnName, so a selected field with no
                        // matching column makes the DataRow indexer throw.
                        object valueFromDb = row[field.ColumnName];
                        if (valueFromDb.GetType() != typeof(System.DBNull))
                        {
                            // DbField.SetValue casts the boxed value straight to its type, so the
                            // column type must match exactly; for example a bigint column read
                            // into a DbField<int> fails.
                            field.SetValue(valueFromDb);
                            iResult++;
                        }
                    }
            }
            return iResult;
        }
        #endregion

        #region Extensible interface
        /// <summary>
        /// override in derived class only if some RDBMS requires a special decoration code for names and values
        /// </summary>
        protected virtual Int32 CollectDbFields(IDataEntity iEntity, Int32 flag, bool bAllowNulls, Dictionary<String, String> namesValues)
        {
            StringBuilder builder = new StringBuilder();

            // Results go into the caller's dictionary, cleared first; two fields that conform to
            // the same column name make Add throw. The return value is the number of pairs
            // collected.
            namesValues.Clear();

            foreach (IDbField field in iEntity)
            {
                if (field != null)
                {
                    if (field.Test(flag))
                    {
                        if (field.IsNull)
                        {
                            if (bAllowNulls)
                                namesValues.Add(ConformColumnName(field.ColumnName), ConformValue(builder, field));
                        }
                        else
                        {
                            namesValues.Add(ConformColumnName(field.ColumnName), ConformValue(builder, field));
                        }
                    }
                }
            }

            return namesValues.Count;
        }

        /// <summary>
        /// override in derived class only if some RDBMS requires a special decoration code for names and values
        /// </summary>
        protected virtual void CollectDbFields(IDataEntity iEntity, Int32 flag, Dictionary<String, String> namesValues,
            Int32 whereFlag, Dictionary<String, String> wherePairs)
        {
            StringBuilder builder = new StringBuilder();

            namesValues.Clear();
            wherePairs.Clear();

            foreach (IDbField field in iEntity)
            {
                if (field != null)
                {
                    // The where flag wins: a non-null field carrying it goes only to wherePairs,
                    // while a null one falls through, so a key field with a null value that also
                    // has the flag bit set lands in namesValues.
                    if (field.Test(whereFlag) && !field.IsNull)
                    {
                        wherePairs.Add(ConformColumnName(field.ColumnName), ConformValue(builder, field));
                    }
                    else if (field.Test(flag))
                    {
                        namesValues.Add(ConformColumnName(field.ColumnName), ConformValue(builder, field));
                    }
                }
            }
        }

        
        protected virtual String ConformValue(StringBuilder builder, IDbField field)
        {
            // By default the value is the field's own ToString, which for DbField is null when the
            // value is null, so the dictionaries may hold null values; builder is a scratch buffer
            // shared across one collection pass for overrides to use.
            return field.ToString();
        }

        protected virtual String ConformColumnName(String columnName)
        {
            return columnName;
        }
        #endregion

    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;

namespace Seagull.BtSystem.DataAccess.SqlClient
{
    /// <summary>
    /// Builds SQL Server statements from an entity's flagged fields. Values go to parameters of the
    /// entity's command (@p0, @p1 ...); the statement text holds only names.
    /// </summary>
    public class SqlAssistantSQL : SqlAssistant
    {
        public static readonly SqlAssistantSQL Instance = new SqlAssistantSQL();

        [ThreadStatic]
        private static DbCommand t_command;

        public static string QuoteName(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        public override string EmitSelect(IDataEntity iEntity, ESqlSelect selectType, ETableLockType lockType, int fieldFlag, int keyFlag)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            Dictionary<string, string> where = new Dictionary<string, string>();

            Begin(iEntity);
            CollectDbFields(iEntity, fieldFlag, true, fields);
            CollectDbFields(iEntity, keyFlag, true, where);

            string columns;
            switch (selectType)
            {
            case ESqlSelect.Count:
                columns = "COUNT(*)";
                break;
            case ESqlSelect.All:
                columns = "*";
                break;
            default:
                if (fields.Count == 0)
                    return string.Empty;
                string names = string.Join(", ", new List<string>(fields.Keys).ToArray());
                if (selectType == ESqlSelect.Min)
                    columns = "MIN(" + names + ")";
                else if (selectType == ESqlSelect.Max)
                    columns = "MAX(" + names + ")";
                else if (selectType == ESqlSelect.Distinct)
                    columns = "DISTINCT " + names;
                else
                    columns = "TOP 1 " + names;
                break;
            }

            StringBuilder sql = new StringBuilder("SELECT ");
            sql.Append(columns).Append(" FROM ").Append(QuoteName(iEntity.TableName)).Append(LockHint(lockType));
            AppendWhere(sql, where);
            return sql.ToString();
        }

        public override string EmitInsert(IDataEntity iEntity, bool bAutoNumber)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();

            Begin(iEntity);
            foreach (IDbField field in iEntity)
            {
                if (field == null || !field.Selected || (bAutoNumber && field.Key))
                    continue;
                values.Add(ConformColumnName(field.ColumnName), AddParameter(field));
            }

            if (values.Count == 0)
                return string.Empty;

            StringBuilder sql = new StringBuilder("INSERT INTO ");
            sql.Append(QuoteName(iEntity.TableName)).Append(" (");
            sql.Append(string.Join(", ", new List<string>(values.Keys).ToArray()));
            sql.Append(") VALUES (");
            sql.Append(string.Join(", ", new List<string>(values.Values).ToArray()));
            sql.Append(")");
            if (bAutoNumber)
                sql.Append("; SELECT CAST(SCOPE_IDENTITY() AS int)");
            return sql.ToString();
        }

        public override string EmitUpdate(IDataEntity iEntity, int keyFlag)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            Dictionary<string, string> where = new Dictionary<string, string>();

            Begin(iEntity);
            CollectDbFields(iEntity, (int)EDbFieldFlags.EDB_SELECTED, values, keyFlag, where);

            if (values.Count == 0 || where.Count == 0)
                return string.Empty;

            StringBuilder sql = new StringBuilder("UPDATE ");
            sql.Append(QuoteName(iEntity.TableName)).Append(" SET ");
            bool bFirst = true;
            foreach (KeyValuePair<string, string> pair in values)
            {
                if (!bFirst)
                    sql.Append(", ");
                sql.Append(pair.Key).Append(" = ").Append(pair.Value);
                bFirst = false;
            }
            AppendWhere(sql, where);
            return sql.ToString();
        }

        public override string EmitDelete(IDataEntity iEntity, int keyFlag)
        {
            Dictionary<string, string> where = new Dictionary<string, string>();

            Begin(iEntity);
            CollectDbFields(iEntity, keyFlag, false, where);

            // Never a delete without a filter.
            if (where.Count == 0)
                return string.Empty;

            StringBuilder sql = new StringBuilder("DELETE FROM ");
            sql.Append(QuoteName(iEntity.TableName));
            AppendWhere(sql, where);
            return sql.ToString();
        }

        protected override string ConformColumnName(string columnName)
        {
            return QuoteName(columnName);
        }

        /// <summary>
        /// A field's value becomes a parameter; the name of the parameter stands in the statement.
        /// A null value stands as NULL.
        /// </summary>
        protected override string ConformValue(StringBuilder builder, IDbField field)
        {
            return AddParameter(field);
        }

        private void Begin(IDataEntity iEntity)
        {
            t_command = iEntity.Connection.Command;
            t_command.Parameters.Clear();
        }

        private string AddParameter(IDbField field)
        {
            if (field.IsNull)
                return "NULL";

            DbParameter parameter = t_command.CreateParameter();
            parameter.ParameterName = "@p" + t_command.Parameters.Count;
            parameter.Value = field.GetType().GetProperty("Val").GetValue(field, null);
            t_command.Parameters.Add(parameter);
            return parameter.ParameterName;
        }

        private static void AppendWhere(StringBuilder sql, Dictionary<string, string> where)
        {
            bool bFirst = true;
            foreach (KeyValuePair<string, string> pair in where)
            {
                sql.Append(bFirst ? " WHERE " : " AND ");
                sql.Append(pair.Key).Append(pair.Value == "NULL" ? " IS NULL" : " = " + pair.Value);
                bFirst = false;
            }
        }

        private static string LockHint(ETableLockType lockType)
        {
            switch (lockType)
            {
            case ETableLockType.NoLock:
            case ETableLockType.ReadNL:
                return " WITH (NOLOCK)";
            case ETableLockType.Exclusive:
                return " WITH (TABLOCKX, HOLDLOCK)";
            case ETableLockType.ExclusiveRead:
                return " WITH (UPDLOCK, HOLDLOCK)";
            case ETableLockType.RowShareLock:
                return " WITH (ROWLOCK)";
            default:
                return string.Empty;
            }
        }
    }
}

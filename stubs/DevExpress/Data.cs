// Stands in for the outside UI suite's data layer: sort orders, server lists and filter criteria (parsed text, written out as SQL with parameters).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;

namespace DevExpress.Data
{
	public enum ColumnSortOrder { None, Ascending, Descending }
	public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }

	public interface IListServer : IList
	{
		object FindKeyByValue(System.ComponentModel.PropertyDescriptor column, object value);
		int GetRowIndexByKey(object key);
	}
}

namespace DevExpress.Data.Filtering
{
	public class CriteriaOperator
	{
		enum Kind { Name, Value, Op }
		struct Token { public Kind Kind; public string Text; public object Value; }
		readonly List<Token> tokens = new List<Token>();

		public static CriteriaOperator Parse(string criteria, params object[] parameters)
		{
			if (string.IsNullOrWhiteSpace(criteria)) return null;
			var c = new CriteriaOperator();
			int i = 0, arg = 0, n = criteria.Length;
			while (i < n)
			{
				char ch = criteria[i];
				if (char.IsWhiteSpace(ch)) { i++; continue; }
				if (ch == '[')
				{
					int e = criteria.IndexOf(']', i);
					if (e < 0) throw new FormatException("Unclosed [ in criteria: " + criteria);
					c.Add(Kind.Name, criteria.Substring(i + 1, e - i - 1), null); i = e + 1;
				}
				else if (ch == '\'')
				{
					var sb = new StringBuilder(); i++;
					while (true)
					{
						if (i >= n) throw new FormatException("Unclosed string in criteria: " + criteria);
						if (criteria[i] == '\'') { if (i + 1 < n && criteria[i + 1] == '\'') { sb.Append('\''); i += 2; continue; } i++; break; }
						sb.Append(criteria[i++]);
					}
					c.Add(Kind.Value, null, sb.ToString());
				}
				else if (ch == '#')
				{
					int e = criteria.IndexOf('#', i + 1);
					if (e < 0) throw new FormatException("Unclosed date in criteria: " + criteria);
					c.Add(Kind.Value, null, DateTime.Parse(criteria.Substring(i + 1, e - i - 1), CultureInfo.InvariantCulture)); i = e + 1;
				}
				else if (ch == '?')
				{
					if (parameters == null || arg >= parameters.Length) throw new FormatException("Missing parameter in criteria: " + criteria);
					c.Add(Kind.Value, null, parameters[arg++]); i++;
				}
				else if (char.IsDigit(ch) || (ch == '-' && i + 1 < n && char.IsDigit(criteria[i + 1]) && (c.tokens.Count == 0 || c.tokens[c.tokens.Count - 1].Kind == Kind.Op)))
				{
					int s = i++;
					while (i < n && (char.IsDigit(criteria[i]) || criteria[i] == '.')) i++;
					string num = criteria.Substring(s, i - s);
					c.Add(Kind.Value, null, num.Contains(".") ? (object)decimal.Parse(num, CultureInfo.InvariantCulture) : long.Parse(num, CultureInfo.InvariantCulture));
				}
				else if (char.IsLetter(ch) || ch == '_')
				{
					int s = i;
					while (i < n && (char.IsLetterOrDigit(criteria[i]) || criteria[i] == '_' || criteria[i] == '.')) i++;
					string w = criteria.Substring(s, i - s);
					switch (w.ToUpperInvariant())
					{
						case "AND": case "OR": case "NOT": case "IS": case "NULL": case "LIKE": case "IN": case "BETWEEN": c.Add(Kind.Op, w.ToUpperInvariant(), null); break;
						case "TRUE": c.Add(Kind.Value, null, true); break;
						case "FALSE": c.Add(Kind.Value, null, false); break;
						default: c.Add(Kind.Name, w, null); break;
					}
				}
				else
				{
					string op = i + 1 < n ? criteria.Substring(i, 2) : null;
					if (op == "<>" || op == "!=" || op == "<=" || op == ">=" || op == "==") { c.Add(Kind.Op, op == "!=" ? "<>" : op == "==" ? "=" : op, null); i += 2; }
					else if ("=<>(),".IndexOf(ch) >= 0) { c.Add(Kind.Op, ch.ToString(), null); i++; }
					else throw new FormatException("Unexpected '" + ch + "' in criteria: " + criteria);
				}
			}
			return c;
		}

		void Add(Kind kind, string text, object value) { tokens.Add(new Token { Kind = kind, Text = text, Value = value }); }

		internal static CriteriaOperator And(CriteriaOperator left, CriteriaOperator right)
		{
			if (left == null || right == null) return left ?? right;
			var c = new CriteriaOperator();
			c.Add(Kind.Op, "(", null); c.tokens.AddRange(left.tokens); c.Add(Kind.Op, ")", null);
			c.Add(Kind.Op, "AND", null);
			c.Add(Kind.Op, "(", null); c.tokens.AddRange(right.tokens); c.Add(Kind.Op, ")", null);
			return c;
		}

		// SQL text of the criteria; values become parameters of the command, names go through columnOf.
		public string ToSql(IDbCommand command, Func<string, string> columnOf)
		{
			var sb = new StringBuilder();
			foreach (var t in tokens)
			{
				if (sb.Length > 0) sb.Append(' ');
				if (t.Kind == Kind.Name) sb.Append('[').Append(columnOf(t.Text)).Append(']');
				else if (t.Kind == Kind.Op) sb.Append(t.Text);
				else
				{
					var p = command.CreateParameter();
					p.ParameterName = "@p" + command.Parameters.Count;
					p.Value = t.Value ?? DBNull.Value;
					command.Parameters.Add(p);
					sb.Append(p.ParameterName);
				}
			}
			return sb.ToString();
		}

		public override string ToString()
		{
			var sb = new StringBuilder();
			foreach (var t in tokens)
			{
				if (sb.Length > 0) sb.Append(' ');
				if (t.Kind == Kind.Name) sb.Append('[').Append(t.Text).Append(']');
				else if (t.Kind == Kind.Op) sb.Append(t.Text);
				else if (t.Value is string s) sb.Append('\'').Append(s.Replace("'", "''")).Append('\'');
				else if (t.Value is DateTime d) sb.Append('#').Append(d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)).Append('#');
				else if (t.Value is bool b) sb.Append(b ? "True" : "False");
				else sb.Append(Convert.ToString(t.Value, CultureInfo.InvariantCulture));
			}
			return sb.ToString();
		}
	}
}

// Stands in for the outside object-relational layer: persistent classes are read and written through ADO.NET on the
// connection the caller gives, by reflection over their properties and attributes, with parameterised SQL.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.DB.Exceptions;
using DevExpress.Xpo.Metadata;
using DevExpress.Xpo.Metadata.Helpers;

namespace DevExpress.Xpo
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
	public class PersistentAttribute : Attribute
	{
		public PersistentAttribute() { }
		public PersistentAttribute(string mapTo) { MapTo = mapTo; }
		public string MapTo { get; }
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class KeyAttribute : Attribute
	{
		public KeyAttribute() { }
		public KeyAttribute(bool autoGenerate) { AutoGenerate = autoGenerate; }
		public bool AutoGenerate { get; }
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class NonPersistentAttribute : Attribute { }

	public class XPBaseObject
	{
		internal bool loaded;
		public XPBaseObject(Session session) { Session = session; }
		[NonPersistent, Browsable(false)]
		public Session Session { get; }
		public void Save() { Session.Save(this); }
	}

	public enum SortingDirection { Ascending, Descending }

	public class SortProperty
	{
		public SortProperty(string propertyName, SortingDirection direction) { PropertyName = propertyName; Direction = direction; }
		public string PropertyName { get; }
		public SortingDirection Direction { get; }
	}

	public class SortingCollection : List<SortProperty>
	{
		public SortingCollection(params SortProperty[] sorting) : base(sorting) { }
	}

	public class Session : IDisposable
	{
		readonly SimpleDataLayer layer;
		public Session(IDbConnection connection) { layer = new SimpleDataLayer(connection); }
		public IDbConnection Connection => layer.Connection;
		public object DataLayer => layer;
		public XPDictionary Dictionary => layer.Dictionary;

		public T GetObjectByKey<T>(object key) { return (T)GetObjectByKey(typeof(T), key); }

		public object GetObjectByKey(Type type, object key)
		{
			var ci = Dictionary.GetClassInfo(type);
			var cmd = layer.Connection.CreateCommand();
			var p = cmd.CreateParameter();
			p.ParameterName = "@key";
			p.Value = key ?? DBNull.Value;
			cmd.Parameters.Add(p);
			var list = Read(ci, cmd, "[" + ci.KeyMember.MappingField + "] = @key", null, 1);
			return list.Count > 0 ? list[0] : null;
		}

		public ICollection GetObjects(XPClassInfo classInfo, CriteriaOperator criteria, SortingCollection sorting, int topReturned, bool selectDeleted, bool force)
		{
			var cmd = layer.Connection.CreateCommand();
			return Read(classInfo, cmd, criteria?.ToSql(cmd, classInfo.ColumnOf), sorting, topReturned);
		}

		IList Read(XPClassInfo ci, IDbCommand cmd, string where, SortingCollection sorting, int top)
		{
			cmd.CommandText = "SELECT " + string.Join(", ", ci.Members.Select(m => "[" + m.MappingField + "]")) + " FROM [" + ci.TableName + "]"
				+ (string.IsNullOrEmpty(where) ? "" : " WHERE " + where)
				+ (sorting == null || sorting.Count == 0 ? "" : " ORDER BY " + string.Join(", ", sorting.Select(s => "[" + ci.ColumnOf(s.PropertyName) + "]" + (s.Direction == SortingDirection.Descending ? " DESC" : ""))));
			var result = new ArrayList();
			Execute(cmd, c =>
			{
				using (var r = c.ExecuteReader())
					while ((top <= 0 || result.Count < top) && r.Read())
					{
						object o = ci.CreateObject(this);
						for (int i = 0; i < ci.Members.Count; i++)
							ci.Members[i].SetValue(o, r.IsDBNull(i) ? null : r.GetValue(i));
						if (o is XPBaseObject x) x.loaded = true;
						result.Add(o);
					}
				return null;
			});
			return result;
		}

		public void Save(object obj)
		{
			var ci = Dictionary.GetClassInfo(obj.GetType());
			var key = ci.KeyMember;
			var cmd = layer.Connection.CreateCommand();
			var members = ci.Members.Where(m => m != key || !key.AutoGenerate).ToList();
			var names = new List<string>();
			foreach (var m in members)
			{
				var p = cmd.CreateParameter();
				p.ParameterName = "@p" + names.Count;
				p.Value = m.GetValue(obj) ?? DBNull.Value;
				cmd.Parameters.Add(p);
				names.Add(m.MappingField);
			}
			var x = obj as XPBaseObject;
			if (x != null && x.loaded)
			{
				var p = cmd.CreateParameter();
				p.ParameterName = "@key";
				p.Value = key.GetValue(obj);
				cmd.Parameters.Add(p);
				cmd.CommandText = "UPDATE [" + ci.TableName + "] SET " + string.Join(", ", names.Select((f, i) => "[" + f + "] = @p" + i)) + " WHERE [" + key.MappingField + "] = @key";
				Execute(cmd, c => c.ExecuteNonQuery());
				return;
			}
			cmd.CommandText = "INSERT INTO [" + ci.TableName + "] (" + string.Join(", ", names.Select(f => "[" + f + "]")) + ") VALUES (" + string.Join(", ", names.Select((f, i) => "@p" + i)) + ")";
			Execute(cmd, c => c.ExecuteNonQuery());
			if (key.AutoGenerate)
			{
				var id = layer.Connection.CreateCommand();
				id.CommandText = layer.Connection.GetType().Name.IndexOf("Sqlite", StringComparison.OrdinalIgnoreCase) >= 0 ? "SELECT last_insert_rowid()" : "SELECT SCOPE_IDENTITY()";
				key.SetValue(obj, Execute(id, c => c.ExecuteScalar()));
			}
			if (x != null) x.loaded = true;
		}

		object Execute(IDbCommand cmd, Func<IDbCommand, object> run)
		{
			bool opened = false;
			try
			{
				if (layer.Connection.State != ConnectionState.Open) { layer.Connection.Open(); opened = true; }
				return run(cmd);
			}
			catch (Exception e) when (!(e is SqlExecutionErrorException))
			{
				throw new SqlExecutionErrorException(cmd.CommandText, e);
			}
			finally
			{
				if (opened) layer.Connection.Close();
			}
		}

		public void Dispose() { }
	}

	// The loaded objects of one class, in the order the database gives.
	public class XPCollection : CollectionBase, ITypedList, IListServer
	{
		public XPCollection(Session session, Type objectType, CriteriaOperator criteria = null, params SortProperty[] sorting)
		{
			Session = session; ObjectType = objectType; Criteria = criteria; Sorting = new SortingCollection(sorting ?? new SortProperty[0]);
		}
		public Session Session { get; }
		public Type ObjectType { get; }
		public CriteriaOperator Criteria { get; set; }
		public SortingCollection Sorting { get; }
		public object this[int index] => InnerList[index];
		public void Load()
		{
			InnerList.Clear();
			InnerList.AddRange(Session.GetObjects(Session.Dictionary.GetClassInfo(ObjectType), Criteria, Sorting, 0, false, true));
		}
		public object FindKeyByValue(PropertyDescriptor column, object value)
		{
			var key = Session.Dictionary.GetClassInfo(ObjectType).KeyMember;
			foreach (var o in InnerList) if (Equals(column.GetValue(o), value)) return key.GetValue(o);
			return null;
		}
		public int GetRowIndexByKey(object key)
		{
			var k = Session.Dictionary.GetClassInfo(ObjectType).KeyMember;
			for (int i = 0; i < InnerList.Count; i++) if (Equals(k.GetValue(InnerList[i]), key)) return i;
			return -1;
		}
		public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors) { return TypeDescriptor.GetProperties(ObjectType); }
		public string GetListName(PropertyDescriptor[] listAccessors) { return ObjectType.Name; }
	}

	// A source that hands the grid the rows matching its fixed filter, read when the grid asks for them.
	public class XPServerCollectionSource : Component, IListSource
	{
		XPCollection list;
		CriteriaOperator filter;
		public XPServerCollectionSource(Session session, Type objectType, CriteriaOperator fixedFilterCriteria = null)
		{
			Session = session; ObjectType = objectType; FixedFilterCriteria = fixedFilterCriteria;
		}
		public Session Session { get; }
		public Type ObjectType { get; }
		public CriteriaOperator FixedFilterCriteria { get; set; }
		public bool ContainsListCollection => false;
		public IList GetList() { return GetList(filter); }
		// The rows matching the fixed filter and the grid's own filter, read once until Reload.
		internal IList GetList(CriteriaOperator gridFilter)
		{
			if (list == null || !Equals(filter?.ToString(), gridFilter?.ToString()))
			{
				filter = gridFilter;
				list = new XPCollection(Session, ObjectType, CriteriaOperator.And(FixedFilterCriteria, filter));
				list.Load();
			}
			return list;
		}
		public void Reload() { list = null; }
	}
}

namespace DevExpress.Xpo.Metadata
{
	public class XPMemberInfo
	{
		readonly PropertyInfo property;
		internal XPMemberInfo(PropertyInfo p)
		{
			property = p;
			Name = p.Name;
			MappingField = p.GetCustomAttribute<PersistentAttribute>()?.MapTo ?? p.Name;
			var key = p.GetCustomAttribute<KeyAttribute>();
			IsKey = key != null;
			AutoGenerate = key != null && key.AutoGenerate;
		}
		public string Name { get; }
		public string MappingField { get; }
		public bool IsKey { get; }
		public bool AutoGenerate { get; }
		public object GetValue(object o) { return property.GetValue(o); }
		public void SetValue(object o, object value)
		{
			var t = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
			if (value != null && !t.IsInstanceOfType(value))
				value = t.IsEnum ? Enum.ToObject(t, value) : Convert.ChangeType(value, t);
			property.SetValue(o, value);
		}
	}

	public class XPClassInfo
	{
		internal XPClassInfo(Type type)
		{
			ClassType = type;
			TableName = type.GetCustomAttribute<PersistentAttribute>()?.MapTo ?? type.Name;
			Members = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
				.Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && p.GetCustomAttribute<NonPersistentAttribute>() == null)
				.Select(p => new XPMemberInfo(p)).ToList();
			KeyMember = Members.FirstOrDefault(m => m.IsKey) ?? Members.FirstOrDefault(m => m.Name == "Oid");
		}
		public Type ClassType { get; }
		public string TableName { get; }
		public List<XPMemberInfo> Members { get; }
		public XPMemberInfo KeyMember { get; }
		internal string ColumnOf(string propertyName) { return Members.FirstOrDefault(m => m.Name == propertyName)?.MappingField ?? propertyName; }
		internal object CreateObject(Session session)
		{
			var ctor = ClassType.GetConstructor(new[] { typeof(Session) });
			return ctor != null ? ctor.Invoke(new object[] { session }) : Activator.CreateInstance(ClassType, true);
		}
	}

	public class XPDictionary
	{
		readonly Dictionary<Type, XPClassInfo> classes = new Dictionary<Type, XPClassInfo>();
		public XPClassInfo GetClassInfo(Type type)
		{
			lock (classes)
			{
				if (!classes.TryGetValue(type, out var ci)) classes[type] = ci = new XPClassInfo(type);
				return ci;
			}
		}
	}
}

namespace DevExpress.Xpo.Metadata.Helpers
{
	public interface IXPDictionaryProvider
	{
		XPDictionary Dictionary { get; }
	}
}

namespace DevExpress.Xpo.DB
{
	public class SimpleDataLayer : IXPDictionaryProvider
	{
		public SimpleDataLayer(IDbConnection connection) { Connection = connection; }
		public IDbConnection Connection { get; }
		public XPDictionary Dictionary { get; } = new XPDictionary();
	}
}

namespace DevExpress.Xpo.DB.Exceptions
{
	public class SqlExecutionErrorException : Exception
	{
		public SqlExecutionErrorException(string sql, Exception inner) : base(inner.Message + " (" + sql + ")", inner) { }
	}
}

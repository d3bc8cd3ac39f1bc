using System;
using System.Data.SqlClient;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using Seagull.BtSystem.DevExpressUtil;

namespace Seagull.DataViewer.DataAccess
{
	public delegate void DelegateXpoDbConnection(XpoDbConnection sender);

	/// <summary>
	/// The viewer's connection to the system database, shared by the views: sessions, collections of
	/// the persistent classes, and the news that it connected or was lost.
	/// </summary>
	public class XpoDbConnection : ISessionProvider
	{
		private static readonly XpoDbConnection s_instance = new XpoDbConnection();
		private Session m_session = new Session(new SqlConnection());

		public static XpoDbConnection Instance
		{
			get { return s_instance; }
		}

		/// <summary>
		/// Raised (on the connecting thread) when the connection was made, failed or was closed.
		/// </summary>
		public event DelegateXpoDbConnection SessionChanged;

		public bool Connected { get; private set; }

		public string ConnectionString { get; private set; } = "";

		/// <summary>
		/// Why the last connection failed; null when it did not.
		/// </summary>
		public string LastError { get; private set; }

		/// <summary>
		/// Opens the database (once, to check it answers) and makes it the views' source.
		/// </summary>
		public bool Connect(string connectionString)
		{
			try
			{
				using (SqlConnection connection = new SqlConnection(connectionString))
					connection.Open();
				ConnectionString = connectionString;
				m_session = new Session(new SqlConnection(connectionString));
				Connected = true;
				LastError = null;
			}
			catch (Exception e)
			{
				Connected = false;
				LastError = e.Message;
			}
			SessionChanged?.Invoke(this);
			return Connected;
		}

		/// <summary>
		/// Ends the connection without a database reached: the views clear.
		/// </summary>
		public void Disconnect(string reason)
		{
			Connected = false;
			LastError = reason;
			SessionChanged?.Invoke(this);
		}

		/// <summary>
		/// The shared session, or a session of its own (for work off the UI thread).
		/// </summary>
		public Session GetSession(bool newSession)
		{
			return newSession ? new Session(new SqlConnection(ConnectionString)) : m_session;
		}

		public XPCollection CreateCollection(Type type)
		{
			XPCollection collection = new XPCollection(GetSession(false), type);
			collection.Load();
			return collection;
		}

		public XPServerCollectionSource CreateServerCollection(Type type)
		{
			return CreateServerCollection(type, null);
		}

		public XPServerCollectionSource CreateServerCollection(Type type, CriteriaOperator criteria)
		{
			return new XPServerCollectionSource(GetSession(true), type, criteria);
		}

		public T GetObjectByKey<T>(object key)
		{
			T found = GetSession(false).GetObjectByKey<T>(key);
			(found as PrintJob)?.ReadDetails(GetSession(false));
			return found;
		}

		internal bool HasRows(Type type)
		{
			Session session = GetSession(true);
			return session.GetObjects(session.Dictionary.GetClassInfo(type), null, null, 1, false, true).Count > 0;
		}
	}
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;

namespace Seagull.DataViewer.DataAccess
{
	public delegate void DelegateLabelSearch(DbSearchLabels searcher);

	public enum DbSearchError
	{
		None,
		Invalid,
		Format1,
		NoActive,
		CATNonExistant,
		Failed
	}

	/// <summary>
	/// Searches the values of the printed labels' objects (full-text) and gives the jobs, labels and objects
	/// that hold the text as criteria for the views. Searching needs the viewer's licence and the
	/// database's full-text index.
	/// </summary>
	public class DbSearchLabels
	{
		private const string IndexQuery = "SELECT COUNT(*) FROM sys.fulltext_indexes WHERE object_id = OBJECT_ID('BtObjectPropertyValues')";
		private const string SearchQuery =
			"SELECT DISTINCT l.PrintJobID, l.PrintedLabelID, o.ObjectID FROM BtObjectPropertyValues v " +
			"JOIN BtObjectProperties p ON p.ObjectPropertyValueID = v.ObjectPropertyValueID " +
			"JOIN BtObjects o ON o.ObjectID = p.ObjectID " +
			"JOIN BtPrintedLabels l ON l.PrintedLabelID = o.PrintedLabelID WHERE CONTAINS(v.String, @text)";

		private readonly object m_lock = new object();
		private List<int[]> m_hits;

		public event DelegateLabelSearch ApplySearch;
		public event DelegateLabelSearch FailedSearch;

		/// <summary>
		/// The text searched for; empty without a search.
		/// </summary>
		public string Criteria { get; private set; } = "";

		public DbSearchError LastError { get; private set; }

		/// <summary>
		/// Starts searching for the text (off the calling thread); ApplySearch or FailedSearch tells the end.
		/// False when the text can't be searched for.
		/// </summary>
		public bool StartSearch(string criteria)
		{
			if (string.IsNullOrWhiteSpace(criteria))
			{
				LastError = DbSearchError.Invalid;
				FailedSearch?.Invoke(this);
				return false;
			}
			Criteria = criteria.Trim();
			ThreadPool.QueueUserWorkItem(s => Search(Criteria));
			return true;
		}

		public void RefreshSearch()
		{
			if (Criteria.Length > 0)
				Search(Criteria);
		}

		public void ClearSearch()
		{
			lock (m_lock)
				m_hits = null;
			Criteria = "";
			LastError = DbSearchError.None;
		}

		public string GetPrintJobCriteria()
		{
			return InCriteria("PrintJobID", h => true, 0);
		}

		public string GetLabelCriteria(long printJobId)
		{
			return InCriteria("PrintedLabelID", h => h[0] == printJobId, 1);
		}

		public string GetLabelObjectCriteria(long printJobId)
		{
			return InCriteria("ObjectID", h => h[0] == printJobId, 2);
		}

		private string InCriteria(string field, Func<int[], bool> hit, int column)
		{
			lock (m_lock)
			{
				if (m_hits == null)
					return "";
				List<int> ids = m_hits.Where(hit).Select(h => h[column]).Distinct().ToList();
				return ids.Count == 0 ? "[" + field + "] = " + int.MinValue : "[" + field + "] In (" + string.Join(", ", ids) + ")";
			}
		}

		private void Search(string text)
		{
			try
			{
				if (!Viewer.HasRequiredEdition())
				{
					Fail(DbSearchError.NoActive);
					return;
				}
				List<int[]> hits = new List<int[]>();
				using (SqlConnection connection = new SqlConnection(XpoDbConnection.Instance.ConnectionString))
				{
					connection.Open();
					using (SqlCommand index = new SqlCommand(IndexQuery, connection))
					{
						if (Convert.ToInt32(index.ExecuteScalar()) == 0)
						{
							Fail(DbSearchError.CATNonExistant);
							return;
						}
					}
					using (SqlCommand search = new SqlCommand(SearchQuery, connection))
					{
						search.Parameters.Add("@text", SqlDbType.NVarChar).Value = text;
						using (SqlDataReader reader = search.ExecuteReader())
							while (reader.Read())
								hits.Add(new[] { reader.GetInt32(0), reader.GetInt32(1), reader.GetInt32(2) });
					}
				}
				lock (m_lock)
					m_hits = hits;
				LastError = DbSearchError.None;
				ApplySearch?.Invoke(this);
			}
			catch (SqlException e) when (e.Number == 7630)
			{
				Fail(DbSearchError.Format1);
			}
			catch (Exception)
			{
				Fail(DbSearchError.Failed);
			}
		}

		private void Fail(DbSearchError error)
		{
			LastError = error;
			FailedSearch?.Invoke(this);
		}
	}
}

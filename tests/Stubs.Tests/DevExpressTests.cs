using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Mono.Data.Sqlite;
using Xunit;

namespace Stubs.Tests
{
	[Persistent("PrintJobs")]
	public class StoredJob : XPBaseObject
	{
		public StoredJob(Session session) : base(session) { }
		[Key(true)]
		public long JobID { get; set; }
		[Persistent("PrinterName")]
		public string Printer { get; set; }
		public long State { get; set; }
	}

	public class DevExpressTests
	{
		static void WithJobs(System.Action<Session> test)
		{
			string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			using (var connection = new SqliteConnection("Data Source=" + file))
			{
				connection.Open();
				using (var create = connection.CreateCommand())
				{
					create.CommandText = "CREATE TABLE PrintJobs (JobID INTEGER PRIMARY KEY AUTOINCREMENT, PrinterName TEXT, State INTEGER)";
					create.ExecuteNonQuery();
				}
				var session = new Session(connection);
				foreach (var (printer, state) in new[] { ("Zebra", 1L), ("Zebra", 2L), ("Datamax", 2L) })
					new StoredJob(session) { Printer = printer, State = state }.Save();
				try { test(session); }
				finally { connection.Close(); File.Delete(file); }
			}
		}

		[Fact]
		public void SessionSavesAndLoadsObjectsByCriteria()
		{
			WithJobs(session =>
			{
				var info = session.Dictionary.GetClassInfo(typeof(StoredJob));
				var found = session.GetObjects(info, CriteriaOperator.Parse("[Printer] = ? And [State] > 1", "Zebra"), null, 0, false, true).Cast<StoredJob>().ToList();
				Assert.Equal(2L, Assert.Single(found).JobID);
				Assert.Empty(session.GetObjects(info, CriteriaOperator.Parse("[Printer] = ?", "x' OR '1'='1"), null, 0, false, true));

				found[0].State = 5;
				found[0].Save();
				Assert.Equal(5L, session.GetObjectByKey<StoredJob>(2L).State);
			});
		}

		[Fact]
		public void GridShowsTheRowsItsFilterMatches()
		{
			WithJobs(session =>
			{
				var view = new GridView();
				view.Columns.AddRange(new[] { new GridColumn { FieldName = "Printer", VisibleIndex = 0 }, new GridColumn { FieldName = "State", VisibleIndex = 1 } });
				var grid = new GridControl { Dock = DockStyle.Fill, MainView = view };
				using (var form = new Form())
				{
					form.Controls.Add(grid);
					form.Show();
					grid.DataSource = new XPServerCollectionSource(session, typeof(StoredJob), CriteriaOperator.Parse("[State] = 2"));
					Assert.True(view.IsValidRowHandle(1));
					view.ActiveFilterString = "[Printer] = 'Datamax'";
					Assert.False(view.IsValidRowHandle(1));
					Assert.Equal("Datamax", ((StoredJob)view.GetRow(0)).Printer);
				}
			});
		}
	}
}

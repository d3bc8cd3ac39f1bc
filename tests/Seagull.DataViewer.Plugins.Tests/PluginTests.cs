extern alias BarTender;
extern alias UserActions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting.Channels;
using System.Windows.Forms;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraNavBar;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.DevExpressUtil;
using Seagull.BtSystem.Network;
using Seagull.BtSystem.Reprint;
using Seagull.BtSystem.Server;
using Seagull.BtSystem.Server.Tests;
using ViewerPlugin = BarTender::Seagull.DataViewer.ViewerPlugin;
using FilterTypes = BarTender::Seagull.DataViewer.FilterTypes;
using ReprintJob = BarTender::Seagull.DataViewer.BarTender.ReprintJob;
using ReprintPlugin = BarTender::Seagull.DataViewer.BarTender.Reprint.ReprintPlugin;
using Seagull.DataViewer.DataAccess;
using Seagull.DataViewer.InventoryEvents;
using Mono.Data.Sqlite;
using Seagull.Security;
using Xunit;
using Timer = System.Windows.Forms.Timer;
using Application = System.Windows.Forms.Application;

namespace Seagull.DataViewer.Plugins.Tests
{
	public sealed class RegistryCleanup : IDisposable
	{
		public void Dispose()
		{
			Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(PluginTests.TestKey, false);
		}
	}

	public class PluginTests : IClassFixture<RegistryCleanup>
	{
		internal const string TestKey = @"Software\Seagull.DataViewer.Plugins.Tests";

		static PluginTests()
		{
			Viewer.RegistryPath = TestKey + @"\" + Guid.NewGuid();
		}

		private static IEnumerable<T> All<T>(Control control) where T : Control
		{
			foreach (Control child in control.Controls)
			{
				if (child is T)
					yield return (T)child;
				foreach (T inner in All<T>(child))
					yield return inner;
			}
		}

		private static T Named<T>(Control control, string name) where T : Control
		{
			return All<T>(control).First(c => c.Name == name);
		}

		private static NavBarItem Link(IViewerPlugin plugin, object tag)
		{
			return plugin.NavGroup.ItemLinks.Cast<NavBarItemLink>().Select(l => l.Item).First(i => Equals(i.Tag, tag));
		}

		private static GridColumn Column(SGridControl grid, string field)
		{
			return ((SGridView)grid.MainView).Columns[field];
		}

		// Runs a gate that opens modal windows; each new window is answered (once) from the message loop, so that
		// a window the answer opens is answered too.
		private static T Answering<T>(Func<T> gate, Action<Form> answer)
		{
			HashSet<Form> seen = new HashSet<Form>();
			using (Timer timer = new Timer { Interval = 300 })
			{
				timer.Tick += (s, e) =>
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && seen.Add(f)).ToList())
						form.BeginInvoke(new MethodInvoker(() => answer(form)));
				};
				timer.Start();
				return gate();
			}
		}

		[Fact]
		public void TheViewerFindsEachPluginAndSwitchesBetweenThem()
		{
			using (Viewer viewer = new Viewer(BssNetwork.Instance))
			{
				List<IViewerPlugin> plugins = Viewer.FindPlugins(AppDomain.CurrentDomain.BaseDirectory);
				Assert.Equal(6, plugins.Count);
				IViewerPlugin jobs = plugins.First(p => p is ViewerPlugin);
				IViewerPlugin inventory = plugins.First(p => p is InventoryEventsPlugin);
				foreach (IViewerPlugin plugin in new[] { jobs, inventory })
				{
					plugin.InitializeGroup();
					plugin.GetFocus += p => (bool)typeof(Viewer).GetMethod("OnPluginGetFocus", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(viewer, new object[] { p });
					new PluginControl(plugin);
				}
				jobs.Populate(Link(jobs, FilterTypes.Cancelled));
				Assert.Same(jobs, viewer.ActivePlugin);
				Assert.Equal(BtStrings.IDS_CANCELLED_JOBS, jobs.CurrentFilterName);
				inventory.Populate(Link(inventory, InventoryEventFilterTypes.GroupByDescription));
				Assert.Same(inventory, viewer.ActivePlugin);
			}
			GeneralPreferences.RunAsReprintConsole = true;
			try
			{
				List<IViewerPlugin> console = Viewer.FindPlugins(AppDomain.CurrentDomain.BaseDirectory);
				Assert.IsType<ReprintPlugin>(Assert.Single(console));
			}
			finally
			{
				GeneralPreferences.RunAsReprintConsole = false;
			}
		}

		[Fact]
		public void TheJobViewFiltersByTimeSpanAndCustomTextAndAnEmptyFilterShowsAll()
		{
			ViewerPlugin plugin = new ViewerPlugin();
			plugin.InitializeGroup();
			SGridControl grid = All<SGridControl>(plugin.MainControl).First();
			SGridView view = (SGridView)grid.MainView;

			plugin.Populate(Link(plugin, FilterTypes.All));
			((IViewerPlugin)plugin).CurrentTimeSpan = TimeSpans.LastWeek;
			plugin.Refresh(false);
			Assert.StartsWith("[SpooledTimeUTC] >= ", view.ActiveFilterString);

			((IViewerPlugin)plugin).CurrentTimeSpan = TimeSpans.All;
			plugin.Refresh(false);
			Assert.Equal("", view.ActiveFilterString);

			plugin.Populate(Link(plugin, FilterTypes.Custom));
			plugin.Refresh(false);
			Named<DevExpress.XtraEditors.ComboBoxEdit>(plugin.MainControl, "m_view").SelectedIndex = 4;
			SFilterControl filter = All<SFilterControl>(plugin.MainControl).First();
			Button apply = Named<Button>(plugin.MainControl, "m_submit");
			filter.FilterString = "[TotalLabels] > 5";
			apply.PerformClick();
			Assert.Contains("TotalLabels", view.ActiveFilterString);
			filter.FilterString = "";
			apply.PerformClick();
			Assert.Equal("", view.ActiveFilterString);
		}

		[Fact]
		public void JobsByPrinterGroupByComputerThenPrinterAndAllJobsUngroup()
		{
			ViewerPlugin plugin = new ViewerPlugin();
			plugin.InitializeGroup();
			SGridControl grid = All<SGridControl>(plugin.MainControl).First();

			plugin.Populate(Link(plugin, FilterTypes.ByPrinter));
			plugin.Refresh(false);
			Assert.Equal(0, Column(grid, "ServerID").GroupIndex);
			Assert.Equal(1, Column(grid, "PrinterID").GroupIndex);

			plugin.Populate(Link(plugin, FilterTypes.All));
			plugin.Refresh(false);
			Assert.Equal(0, ((SGridView)grid.MainView).GroupCount);
		}

		[Fact]
		public void TheSortChosenIsKeptForTheNextStart()
		{
			ViewerPlugin plugin = new ViewerPlugin();
			Column(All<SGridControl>(plugin.MainControl).First(), "TotalLabels").SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
			plugin.Close();

			ViewerPlugin next = new ViewerPlugin();
			Assert.Equal(DevExpress.Data.ColumnSortOrder.Ascending, Column(All<SGridControl>(next.MainControl).First(), "TotalLabels").SortOrder);
		}

		[Fact]
		public void ASelectedInventoryEventShowsInTheDetailsPane()
		{
			InventoryEventsPlugin plugin = new InventoryEventsPlugin();
			SGridControl grid = All<SGridControl>(plugin.MainControl).First();
			DateTime time = new DateTime(2020, 5, 6, 7, 8, 9);
			InventoryEvent row = new InventoryEvent(null) { DateTime = time.Ticks, QuantityDelta = -3 };

			grid.DataSource = new List<InventoryEvent> { row };

			ListView fields = All<ListView>(plugin.DetailControl).First();
			Assert.Equal(time.ToString("G"), fields.Items[0].SubItems[1].Text);
		}

		[Fact]
		public void ReprintWithoutPermissionIsRefused()
		{
			SecurityStandIn.Rules("deny SubmitJob\n");
			try
			{
				ReprintJob job = new ReprintJob();
				job.AddReprint(1, "Job", new Peer("127.0.0.1"), "Printer");
				List<Form> shown = new List<Form>();
				Assert.False(Answering(job.Execute, f => { shown.Add(f); f.Close(); }));
				Assert.DoesNotContain(shown, f => f is ReprintDialog);
				Assert.Single(shown);
			}
			finally
			{
				SecurityStandIn.Rules("");
			}
		}

		[Fact]
		public void AJobQueuedForReprintFromTheViewerCarriesItsNameServerAndPrinter()
		{
			OnDataModelDatabase(session =>
			{
				new PrintJob(session) { PrintJobID = 7, NameID = 1, ServerID = 2, PrinterID = 3 }.Save();
				new JobName(session) { JobNameID = 1, Name = "Shipping labels" }.Save();
				new Server(session) { ServerID = 2, Name = "PRINTHOST" }.Save();
				new Printer(session) { PrinterID = 3, Name = "Zebra" }.Save();
				ReprintJob job = new ReprintJob();
				job.AddReprint(new PrintJobSummary(session) { PrintJobID = 7 });
				Assert.Equal("Shipping labels", job.Reprints[0].JobName);
				Assert.Equal("PRINTHOST", job.Reprints[0].TargetServer.Name);
				Assert.Equal("Zebra", job.Reprints[0].TargetPrinter);
			});
		}

		[Fact]
		public void TwoLabelsOfOneJobQueuedForReprintFromTheLabelGridAreBothQueued()
		{
			OnDataModelDatabase(session =>
			{
				new PrintJob(session) { PrintJobID = 7, NameID = 1, ServerID = 2, PrinterID = 3 }.Save();
				new DataAccess.Label(session) { PrintedLabelID = 11, PrintJobID = 7 }.Save();
				new DataAccess.Label(session) { PrintedLabelID = 12, PrintJobID = 7 }.Save();
				ReprintJob job = new ReprintJob();
				job.AddReprint(new LabelObject(session) { PrintedLabelID = 11 });
				job.AddReprint(new LabelObject(session) { PrintedLabelID = 12 });
				Assert.Equal(new[] { 11, 12 }, job.Reprints.SelectMany(r => r.LabelIds));
			});
		}

		// Runs a test on a SQLite file holding the data model's tables, as the viewer's shared session.
		static void OnDataModelDatabase(Action<Session> test)
		{
			string file = Path.GetTempFileName();
			System.Reflection.FieldInfo shared = typeof(XpoDbConnection).GetField("m_session", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			object before = shared.GetValue(XpoDbConnection.Instance);
			using (SqliteConnection connection = new SqliteConnection("Data Source=" + file))
			{
				connection.Open();
				Session session = new Session(connection);
				// The data model's tables (the first class of a table gives its columns).
				foreach (Type type in typeof(PrintJob).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(XPBaseObject)) && !t.IsAbstract).OrderBy(t => t != typeof(PrintJob)))
				{
					XPClassInfo info = session.Dictionary.GetClassInfo(type);
					using (var create = connection.CreateCommand())
					{
						create.CommandText = "CREATE TABLE IF NOT EXISTS [" + info.TableName + "] (" + string.Join(", ", info.Members.Select(m => "[" + m.MappingField + "]")) + ")";
						create.ExecuteNonQuery();
					}
				}
				shared.SetValue(XpoDbConnection.Instance, session);
				try
				{
					test(session);
				}
				finally
				{
					shared.SetValue(XpoDbConnection.Instance, before);
					File.Delete(file);
				}
			}
		}

		[Fact]
		public void AfterALanguageChangeThePermissionCheckViewStillOffersEveryView()
		{
			UserActions::Seagull.DataViewer.ViewerPlugin plugin = new UserActions::Seagull.DataViewer.ViewerPlugin();
			DevExpress.XtraEditors.ComboBoxEdit view = Named<DevExpress.XtraEditors.ComboBoxEdit>(plugin.MainControl, "m_view");
			view.SelectedIndex = 4;

			((Seagull.BtSystem.UI.ILocalizable)plugin.MainControl).Localize(System.Globalization.CultureInfo.CurrentUICulture);

			Assert.Equal(5, view.Properties.Items.Count);
			Assert.Equal(4, view.SelectedIndex);
		}

		[Fact]
		public void TheJobSearchNeedsTheLicence()
		{
			ViewerPlugin plugin = new ViewerPlugin();
			IntPtr handle = plugin.MainControl.Handle;
			bool failed = false;
			plugin.FailedSearch += s => failed = true;
			List<string> shown = new List<string>();
			Answering(() =>
			{
				plugin.Search("ABC123");
				DateTime end = DateTime.Now.AddSeconds(10);
				while (!failed && DateTime.Now < end)
					Application.DoEvents();
				return failed;
			}, f => { shown.Add(f.Text + "|" + string.Join("|", All<Control>(f).Select(c => c.Text))); f.Close(); });
			Assert.True(failed);
			Assert.Single(shown);
		}
	}

	/// <summary>
	/// The security service stand-in, started once for the process (its remote name is registered once);
	/// the tests give its rules.
	/// </summary>
	internal static class SecurityStandIn
	{
		private static readonly string s_settings = Path.GetTempFileName();

		static SecurityStandIn()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			SecurityService.SecurityService.Start(port, s_settings);
			Environment.SetEnvironmentVariable(SecurityManager.UrlVariable, "tcp://127.0.0.1:" + port + "/SecurityService");
			AppDomain.CurrentDomain.ProcessExit += (s, e) => File.Delete(s_settings);
		}

		public static void Rules(string rules)
		{
			File.WriteAllText(s_settings, rules);
			SecuritySupport.Cleanup();
		}
	}

	/// <summary>
	/// Reprint and preview through the data service, run on this computer from the built programs.
	/// </summary>
	public class DataServiceTests : IClassFixture<DataServiceTests.Service>
	{
		public sealed class Service : IDisposable
		{
			public readonly ServiceHost Host = new ServiceHost();

			public Service()
			{
				Host.Start();
				ServerStatelessConnection.Settings["TcpPortDataService"] = Host.Port;
			}

			public void Dispose()
			{
				Host.Dispose();
			}
		}

		public DataServiceTests(Service service)
		{
		}

		[Fact]
		public void ReprintResubmitsTheJobToTheDataServiceAndShowsItsAnswer()
		{
			SecurityStandIn.Rules("");
			try
			{
				ReprintJob job = new ReprintJob();
				job.AddReprint(42, "Shipping labels", new Peer("127.0.0.1"), "Printer 1");
				List<PmtMessage> results = new List<PmtMessage>();
				bool validated = false;
				bool done = Answering(job.Execute, form =>
				{
					if (form is ReprintDialog)
						((Button)form.AcceptButton).PerformClick();
					else if (form is ReprintValidationDialog)
					{
						validated = true;
						((Button)form.AcceptButton).PerformClick();
					}
					else if (form is ReprintResultDialog)
					{
						results.AddRange(((ReprintResultDialog)form).Messages);
						form.Close();
					}
				});
				Assert.True(done);
				Assert.True(validated);
				Assert.Contains(results, m => m.Text.StartsWith(BtStrings.IDS_REPRINT_FAIL));
				Assert.False(job.Reprints[0].WasJobSuccessfullyPrinted);
				Assert.Equal("Printer 1", job.Reprints[0].TargetPrinter);
			}
			finally
			{
				SecuritySupport.Cleanup();
			}
		}

		[Fact]
		public void PreviewAsksTheDataServiceToGenerateTheImage()
		{
			ServerStatelessConnection connection = ReprintSupport.GetConnection(new Peer("127.0.0.1"));
			Assert.NotNull(connection);

			PreviewResult preview = ReprintSupport.GeneratePreview(connection, 7, "PNG", "24", "96", Guid.NewGuid());

			Assert.Null(preview.ImageBlob);
			PmtResult result = PmtResult.Deserialize(preview.Result);
			Assert.Contains(result.Messages, m => m.Text.StartsWith(BtStrings.IDS_PREVIEW_FAIL));
		}

		private static T Answering<T>(Func<T> gate, Action<Form> answer)
		{
			HashSet<Form> seen = new HashSet<Form>();
			using (Timer timer = new Timer { Interval = 300 })
			{
				timer.Tick += (s, e) =>
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && seen.Add(f)).ToList())
						form.BeginInvoke(new MethodInvoker(() => answer(form)));
				};
				timer.Start();
				return gate();
			}
		}
	}
}

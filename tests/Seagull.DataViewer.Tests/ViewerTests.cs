using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting.Channels;
using System.Windows.Forms;
using DevExpress.XtraNavBar;
using Seagull.BtSystem.Client;
using Seagull.DataViewer.DataAccess;
using Application = System.Windows.Forms.Application;
using Seagull.Framework.About;
using Seagull.Security;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Seagull.DataViewer
{
	// A plug-in assembly as the viewer finds them: one that loads and one that declines.
	public class ViewerPlugins : List<IViewerPlugin>, IViewerPlugins
	{
		public ViewerPlugins()
		{
			Add(new TestPlugin(true));
			Add(new TestPlugin(false));
		}
	}

	public class TestPlugin : ViewerPluginBase, IViewerPlugin
	{
		private readonly bool m_load;
		private readonly Panel m_main = new Panel();

		public TestPlugin(bool load) { m_load = load; }
		public int Populated { get; private set; }
		public override string Name => "Test view";
		protected override string GetViewSelectorName(object tag) => tag.ToString();
		protected override string GetViewTitleName(object tag) => tag.ToString();
		public bool LoadPlugin() => m_load;
		public void InitializeGroup() { CreateNavBarLinkItem("All", 0, (s, e) => Populate((NavBarItem)s)); }
		public void Populate() { Populated++; }
		public void Populate(NavBarItem item) { if (CallGetFocus()) Populate(); }
		public void Refresh(bool backgroundRefresh) { }
		public void Close() { }
		public string RegistryKey => "Test";
		public int SortPriority => 0;
		public Control MainControl => m_main;
		public Control DetailControl => null;
		public Control PreviewControl => null;
		public string DetailsMenuName => "";
		public string DetailsName => "";
		public string PreviewMenuName => "";
		public string PreviewName => "";
		public string CurrentFilterName => "All";
	}
}

namespace Seagull.DataViewer.Tests
{
	public class ViewerTests
	{
		private static int FreePort()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		// Closes the message boxes a gate shows, from the gate's own message loop.
		private static T Answering<T>(Func<T> gate, List<string> shown)
		{
			using (Timer timer = new Timer { Interval = 200 })
			{
				timer.Tick += (s, e) =>
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
					{
						shown.Add(form.Text);
						form.Close();
					}
				};
				timer.Start();
				return gate();
			}
		}

		[Fact]
		public void DatabaseSwitchPicksTheDatabase()
		{
			Viewer.ParseCommandLine(new[] { "/other", "/DATABASE=Archive2020" });
			Assert.Equal("Archive2020", Viewer.DatabaseName);
			Viewer.ParseCommandLine(new[] { "/database=" });
			Assert.Null(Viewer.DatabaseName);
		}

		[Fact]
		public void PluginsAreFoundInTheFolderAndDeclinedOnesLeftOut()
		{
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(folder);
			try
			{
				string self = typeof(ViewerTests).Assembly.Location;
				File.Copy(self, Path.Combine(folder, Path.GetFileName(self)));
				File.WriteAllText(Path.Combine(folder, "Seagull.DataViewer.Broken.dll"), "not an assembly");
				List<IViewerPlugin> plugins = Viewer.FindPlugins(folder);
				Assert.Single(plugins);
				Assert.Equal("Test view", plugins[0].Name);
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void WithoutALicenceTheEditionCheckStopsTheProgram()
		{
			List<string> shown = new List<string>();
			Assert.False(Answering(Viewer.IsRequiredEdition, shown));
			Assert.Single(shown);
		}

		[Fact]
		public void PermissionGatesAskTheSecurityService()
		{
			string settings = Path.GetTempFileName();
			int port = FreePort();
			IChannel channel = SecurityService.SecurityService.Start(port, settings);
			Environment.SetEnvironmentVariable(SecurityManager.UrlVariable, "tcp://127.0.0.1:" + port + "/SecurityService");
			try
			{
				File.WriteAllText(settings, "deny DBAdminister\n");
				SecuritySupport.Cleanup();
				List<string> shown = new List<string>();
				Assert.False(Answering(SecuritySupport.HasRunPermission, shown));
				Assert.Single(shown);
				Assert.True(SecuritySupport.HasReprintPermission());
			}
			finally
			{
				SecuritySupport.Cleanup();
				ChannelServices.UnregisterChannel(channel);
				File.Delete(settings);
			}
		}

		[Fact]
		public void ReadingAnAbsentDatabaseFailsWithTheReason()
		{
			int changes = 0;
			DelegateXpoDbConnection counted = c => changes++;
			XpoDbConnection.Instance.SessionChanged += counted;
			try
			{
				Assert.False(XpoDbConnection.Instance.Connect("Data Source=127.0.0.1," + FreePort() + ";Initial Catalog=BtSystem;User ID=viewer;Password=none;Connect Timeout=3"));
				Assert.False(string.IsNullOrEmpty(XpoDbConnection.Instance.LastError));
				Assert.Equal(1, changes);
			}
			finally
			{
				XpoDbConnection.Instance.SessionChanged -= counted;
			}
		}

		[Fact]
		public void TimeSpanFilterCountsBackFromNowInTicks()
		{
			Assert.Equal("", ViewerPluginHelper.CreateFilterString(TimeSpans.All, "UTC"));
			string week = ViewerPluginHelper.CreateFilterString(TimeSpans.LastWeek, "UTC");
			long from = long.Parse(week.Substring("[UTC] >= ".Length));
			Assert.InRange(DateTime.UtcNow.Ticks - from, TimeSpan.FromDays(7).Ticks, TimeSpan.FromDays(7).Ticks + TimeSpan.FromMinutes(1).Ticks);
		}

		[Fact]
		public void StartingShowsTheViewsClosesTheSplashAndTellsWhyTheDatabaseIsMissing()
		{
			Viewer.RegistryPath = @"Software\Seagull.DataViewer.Tests\" + Guid.NewGuid();
			Splash splash = Splash.Instance;
			splash.Show();
			using (Viewer viewer = new Viewer(BssNetwork.Instance))
			{
				bool told = false;
				DelegateXpoDbConnection changed = c => told = true;
				XpoDbConnection.Instance.SessionChanged += changed;
				viewer.Show();
				DateTime end = DateTime.Now.AddSeconds(15);
				while (!(told && viewer.ActivePlugin != null) && DateTime.Now < end)
					Application.DoEvents();
				XpoDbConnection.Instance.SessionChanged -= changed;
				Assert.True(splash.IsDisposed || !splash.Visible);
				Assert.False(XpoDbConnection.Instance.Connected);
				Assert.False(string.IsNullOrEmpty(XpoDbConnection.Instance.LastError));
				TestPlugin plugin = Assert.IsType<TestPlugin>(viewer.ActivePlugin);
				Assert.Equal(1, plugin.Populated);
				viewer.Close();
			}
			Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"Software\Seagull.DataViewer.Tests");
		}
	}
}

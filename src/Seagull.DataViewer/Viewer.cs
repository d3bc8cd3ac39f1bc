using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraNavBar;
using Microsoft.Win32;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.Network;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.UI;
using Seagull.DataViewer.DataAccess;
using Seagull.Framework.About;
using Resources = Seagull.DataViewer.Properties.Resources;

namespace Seagull.DataViewer
{
	/// <summary>
	/// The viewer's main window: the plug-ins' groups of views on the left, the chosen view with its details
	/// and preview panes on the right, and the state of the database below.
	/// </summary>
	public class Viewer : Form
	{
		public const string DatabaseCommandLine = "/database=";
		private const string LastViewValue = "LastView";

		// Editions (the licence's edition codes) that hold the system database's programs.
		private static readonly ushort[] s_enterpriseEditions = { 6, 7, 8, 10, 12, 13 };

		private readonly BssNetwork m_network;
		private readonly List<IViewerPlugin> m_plugins;
		private readonly NavBarControl m_navBar = new NavBarControl { Dock = DockStyle.Fill };
		private readonly Panel m_content = new Panel { Dock = DockStyle.Fill };
		private readonly ToolStripStatusLabel m_status = new ToolStripStatusLabel { Spring = true, TextAlign = ContentAlignment.MiddleLeft };
		private readonly ToolStripStatusLabel m_viewName = new ToolStripStatusLabel();
		private readonly ToolStripMenuItem m_detailsItem = new ToolStripMenuItem { CheckOnClick = true, Checked = true };
		private readonly ToolStripMenuItem m_previewItem = new ToolStripMenuItem { CheckOnClick = true, Checked = true };
		private PluginControl m_active;
		private bool m_started;

		static Viewer()
		{
			RegistryPath = @"Software\Seagull Scientific\System\Explorer\1.0";
		}

		/// <summary>
		/// The HKCU key under which the viewer and its plug-ins keep their settings; set by the program first.
		/// </summary>
		public static string RegistryPath { get; set; }

		/// <summary>
		/// The database given with /database=; null for the data service's own.
		/// </summary>
		public static string DatabaseName { get; private set; }

		/// <summary>
		/// Raised when the user asks for the about box; the sender is the viewer.
		/// </summary>
		public event EventHandler AboutDialogClicked;

		public Viewer(BssNetwork network)
		{
			m_network = network;
			Text = UiHelper.AppName;
			Icon icon = GeneralPreferences.AppIcon;
			if (icon != null)
				Icon = icon;
			ClientSize = new Size(1000, 700);
			StartPosition = FormStartPosition.CenterScreen;

			ToolStrip toolbar = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
			toolbar.Items.Add(new ToolStripButton(BtStrings.IDS_REFRESH, null, (s, e) => RefreshView(false)));
			ToolStripDropDownButton view = new ToolStripDropDownButton(Resources.View);
			view.DropDownItems.AddRange(new ToolStripItem[] { m_detailsItem, m_previewItem });
			toolbar.Items.Add(view);
			toolbar.Items.Add(new ToolStripButton(Resources.About, null, (s, e) => AboutDialogClicked?.Invoke(this, EventArgs.Empty)) { Alignment = ToolStripItemAlignment.Right });
			m_detailsItem.CheckedChanged += (s, e) => { if (m_active != null) m_active.DetailsVisible = m_detailsItem.Checked; };
			m_previewItem.CheckedChanged += (s, e) => { if (m_active != null) m_active.PreviewVisible = m_previewItem.Checked; };

			Panel navigation = new Panel { Dock = DockStyle.Left, Width = 240 };
			navigation.Controls.Add(m_navBar);
			Image graphic = GeneralPreferences.AboutGraphic;
			if (graphic != null)
				navigation.Controls.Add(new PictureBox { Image = graphic, Dock = DockStyle.Top, Height = 60, SizeMode = PictureBoxSizeMode.Zoom });
			StatusStrip status = new StatusStrip();
			status.Items.AddRange(new ToolStripItem[] { m_status, m_viewName });
			Controls.Add(m_content);
			Controls.Add(new Splitter { Dock = DockStyle.Left });
			Controls.Add(navigation);
			Controls.Add(toolbar);
			Controls.Add(status);

			m_plugins = FindPlugins(AppDomain.CurrentDomain.BaseDirectory);
			foreach (IViewerPlugin plugin in m_plugins.OrderBy(p => p.DesiredIndex))
			{
				try
				{
					plugin.InitializeGroup();
					plugin.GetFocus += OnPluginGetFocus;
					new PluginControl(plugin);
					m_navBar.Groups.Add(plugin.NavGroup);
				}
				catch (Exception e)
				{
					Trace.TraceError("{0}: {1}", plugin.Name, e);
				}
			}
			m_navBar.RefreshGroups();
			XpoDbConnection.Instance.SessionChanged += OnSessionChanged;
			GeneralPreferences.AutoRefresh += OnAutoRefresh;
		}

		/// <summary>
		/// Takes the options of the command line: /database=name picks the database the viewer reads.
		/// </summary>
		public static void ParseCommandLine(string[] args)
		{
			foreach (string arg in args ?? new string[0])
			{
				if (arg.StartsWith(DatabaseCommandLine, StringComparison.OrdinalIgnoreCase))
				{
					string name = arg.Substring(DatabaseCommandLine.Length).Trim().Trim('"');
					DatabaseName = name.Length == 0 ? null : name;
				}
			}
		}

		/// <summary>
		/// True when this computer's licence holds the system database's programs; else tells the user.
		/// </summary>
		public static bool IsRequiredEdition()
		{
			if (HasRequiredEdition())
				return true;
			MessageBox.Show(string.Format(Resources.RequiredEdition, UiHelper.AppName), UiHelper.AppName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			return false;
		}

		/// <summary>
		/// The licence info the suite keeps in HKLM (edition at byte 12, trial flags at 8, expiry FILETIME at
		/// 16): an Enterprise edition, or a trial that has not expired.
		/// </summary>
		internal static bool HasRequiredEdition()
		{
			byte[] info = null;
			using (RegistryKey suite = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Seagull Scientific"))
			{
				foreach (string product in suite == null ? new string[0] : suite.GetSubKeyNames())
				{
					using (RegistryKey licensing = suite.OpenSubKey(product + @"\Licensing"))
						info = info ?? licensing?.GetValue("Info") as byte[];
				}
			}
			if (info == null || info.Length < 24)
				return false;
			if ((BitConverter.ToUInt32(info, 8) & (1 | 4)) != 0)
			{
				int low = BitConverter.ToInt32(info, 16), high = BitConverter.ToInt32(info, 20);
				return low != -1 && high != -1 && DateTime.FromFileTimeUtc(((long)high << 32) + (uint)low) > DateTime.UtcNow;
			}
			return s_enterpriseEditions.Contains(BitConverter.ToUInt16(info, 12));
		}

		/// <summary>
		/// The plug-ins of the assemblies Seagull.DataViewer.*.dll in the folder that load (each assembly's
		/// class Seagull.DataViewer.ViewerPlugins lists its plug-ins).
		/// </summary>
		public static List<IViewerPlugin> FindPlugins(string folder)
		{
			List<IViewerPlugin> plugins = new List<IViewerPlugin>();
			foreach (string file in Directory.GetFiles(folder, "Seagull.DataViewer.*.dll").OrderBy(f => f))
			{
				try
				{
					Type type = Assembly.LoadFrom(file).GetType("Seagull.DataViewer.ViewerPlugins", false);
					if (type == null || !typeof(IViewerPlugins).IsAssignableFrom(type))
						continue;
					foreach (IViewerPlugin plugin in (IEnumerable<IViewerPlugin>)Activator.CreateInstance(type))
					{
						if (plugin.LoadPlugin())
							plugins.Add(plugin);
					}
				}
				catch (Exception e)
				{
					Trace.TraceError("{0}: {1}", file, e);
				}
			}
			return plugins;
		}

		public IViewerPlugin ActivePlugin
		{
			get { return m_active?.Plugin; }
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			Splash.Instance.Close();
			m_status.Text = Resources.Connecting;
			ThreadPool.QueueUserWorkItem(s => Connect());
		}

		/// <summary>
		/// Asks the local data service for the system database (the one /database= names, on its server)
		/// and connects the views to it.
		/// </summary>
		private void Connect()
		{
			try
			{
				string domain;
				bool partOfDomain;
				Utils.GetDomain(out domain, out partOfDomain);
				ServerStatelessConnection connection = m_network.GetConnection(new Peer(Utils.LocalMachineName, domain, partOfDomain, null));
				if (connection == null)
					throw new InvalidOperationException(string.Format(Resources.NoDataService, BtStrings.IDS_DATASERVICE_NAME, Utils.LocalMachineName));
				bool? setUp = false;
				string connectionString = connection.GetConnectionString(ref setUp);
				if (string.IsNullOrEmpty(connectionString) || setUp != true)
					throw new InvalidOperationException(string.Format(Resources.NoDatabase, BtStrings.IDS_DATASERVICE_NAME, Utils.LocalMachineName));
				if (DatabaseName != null)
					connectionString = new SqlConnectionStringBuilder(connectionString) { InitialCatalog = DatabaseName }.ConnectionString;
				XpoDbConnection.Instance.Connect(connectionString);
			}
			catch (Exception e)
			{
				XpoDbConnection.Instance.Disconnect(e.Message);
			}
		}

		private void OnSessionChanged(XpoDbConnection sender)
		{
			if (IsDisposed || !IsHandleCreated)
				return;
			BeginInvoke(new MethodInvoker(() =>
			{
				m_status.Text = sender.Connected
					? string.Format(Resources.Connected, new SqlConnectionStringBuilder(sender.ConnectionString).InitialCatalog)
					: string.Format(Resources.NotConnected, sender.LastError);
				if (!m_started)
				{
					m_started = true;
					ShowFirstView();
				}
			}));
		}

		/// <summary>
		/// Shows the view used last, else the first (by sort priority) that has data, else the first.
		/// </summary>
		private void ShowFirstView()
		{
			if (m_plugins.Count == 0)
				return;
			string last;
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath))
				last = key?.GetValue(LastViewValue) as string;
			IViewerPlugin first = m_plugins.FirstOrDefault(p => p.RegistryKey == last)
				?? m_plugins.OrderBy(p => p.SortPriority).FirstOrDefault(p => p.IsDataAvailable)
				?? m_plugins.OrderBy(p => p.SortPriority).First();
			Activate(first);
			if (first.NavGroup.ItemLinks.Count > 0)
				first.Populate(first.NavGroup.ItemLinks[0].Item);
			else
				first.Populate();
		}

		private bool OnPluginGetFocus(IViewerPlugin plugin)
		{
			if (InvokeRequired)
				return (bool)Invoke(new DelegateViewerPluginBool(OnPluginGetFocus), plugin);
			Activate(plugin);
			return true;
		}

		private void Activate(IViewerPlugin plugin)
		{
			if (m_active != null && m_active.Plugin == plugin)
			{
				m_viewName.Text = plugin.CurrentFilterName;
				return;
			}
			m_content.Controls.Clear();
			m_active = plugin.MyPluginControl;
			m_content.Controls.Add(m_active);
			m_active.DetailsVisible = m_detailsItem.Checked;
			m_active.PreviewVisible = m_previewItem.Checked;
			m_detailsItem.Text = plugin.DetailsMenuName;
			m_detailsItem.Visible = plugin.DetailControl != null;
			m_previewItem.Text = plugin.PreviewMenuName;
			m_previewItem.Visible = plugin.PreviewControl != null;
			Text = UiHelper.AppName + " - " + plugin.Name;
			m_viewName.Text = plugin.CurrentFilterName;
		}

		private void RefreshView(bool background)
		{
			if (m_active == null)
				return;
			try
			{
				m_active.Plugin.Refresh(background);
			}
			catch (Exception e)
			{
				Trace.TraceError(e.ToString());
			}
		}

		private void OnAutoRefresh(object sender, EventArgs e)
		{
			if (InvokeRequired)
				Invoke(new MethodInvoker(() => RefreshView(true)));
			else
				RefreshView(true);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			if (e.Cancel)
				return;
			foreach (IViewerPlugin plugin in m_plugins)
			{
				try
				{
					plugin.Close();
				}
				catch (Exception error)
				{
					Trace.TraceError(error.ToString());
				}
			}
			if (m_active != null)
			{
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath))
					key.SetValue(LastViewValue, m_active.Plugin.RegistryKey ?? "");
			}
			XpoDbConnection.Instance.SessionChanged -= OnSessionChanged;
			GeneralPreferences.AutoRefresh -= OnAutoRefresh;
		}
	}
}

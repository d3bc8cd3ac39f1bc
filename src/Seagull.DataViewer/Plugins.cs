using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraNavBar;
using Seagull.BtSystem.BtStringResources;
using Seagull.DataViewer.DataAccess;

namespace Seagull.DataViewer
{
	public delegate void DelegateBool(bool value);
	public delegate bool DelegateViewerPluginBool(IViewerPlugin plugin);
	// Raised by a plug-in that needs the viewer's data service connections; no plug-in raises it yet.
	public delegate void QueryConnections(IViewerPlugin plugin);
	public delegate void DelegateISupportSearch(ISupportSearch sender);

	/// <summary>
	/// The time span a view shows, counted back from now; the order of the time span combos' items.
	/// </summary>
	public enum TimeSpans
	{
		Last24Hours,
		LastWeek,
		LastMonth,
		All
	}

	/// <summary>
	/// Places of the plug-ins in the navigation bar (DesiredIndex).
	/// </summary>
	public enum ViewerPluginOrders
	{
		Messages,
		PrintJobs,
		CurrentJobs,
		PrinterEvents,
		InventoryEvents,
		PermissionChecks
	}

	/// <summary>
	/// Images of the navigation links, by index.
	/// </summary>
	public enum ViewListIconIndex
	{
		Custom,
		Alerts,
		InProgress,
		Warnings,
		ProblemComputers,
		ProblemPrinters
	}

	/// <summary>
	/// Images of the navigation links, by name.
	/// </summary>
	public enum IconFile
	{
		Custom,
		EyeGlasses,
		Printer
	}

	/// <summary>
	/// Each plug-in assembly holds one public class Seagull.DataViewer.ViewerPlugins implementing this
	/// (a list of IViewerPlugin); the viewer creates it and takes the plug-ins in it.
	/// </summary>
	public interface IViewerPlugins
	{
	}

	/// <summary>
	/// A view of the viewer: a group of links in the navigation bar, the main control and optional
	/// details and preview panes.
	/// </summary>
	public interface IViewerPlugin
	{
		bool LoadPlugin();
		void InitializeGroup();
		void Populate();
		void Populate(NavBarItem item);
		void Refresh(bool backgroundRefresh);
		void Close();
		void UpdatePanelNames();

		string Name { get; }
		string RegistryKey { get; }
		int SortPriority { get; }
		int DesiredIndex { get; }
		bool IsDataAvailable { get; }
		Control MainControl { get; }
		Control DetailControl { get; }
		Control PreviewControl { get; }
		string DetailsMenuName { get; }
		string DetailsName { get; }
		string PreviewMenuName { get; }
		string PreviewName { get; }
		string CurrentFilterName { get; }
		TimeSpans CurrentTimeSpan { get; set; }
		NavBarGroup NavGroup { get; }
		PluginControl MyPluginControl { get; set; }

		event QueryConnections QueryConnections;
		event DelegateViewerPluginBool GetFocus;
		event DelegateBool OnSetTimespanVisible;
	}

	/// <summary>
	/// A plug-in whose view can be searched.
	/// </summary>
	public interface ISupportSearch
	{
		string Criteria { get; }
		bool Search(string criteria);
		void ClearSearch();
		event DelegateISupportSearch FailedSearch;
		event DelegateISupportSearch SuccessfulSearch;
	}

	/// <summary>
	/// What the plug-ins share: their navigation group and its links, the time span, the host's panes and
	/// the calls back to the host.
	/// </summary>
	public abstract class ViewerPluginBase
	{
		protected NavBarGroup m_navBarGroup;
		private TimeSpans m_currentTimeSpan;

		public event QueryConnections QueryConnections;
		public event DelegateViewerPluginBool GetFocus;
		public event DelegateBool OnSetTimespanVisible;

		protected ViewerPluginBase()
		{
			m_navBarGroup = new NavBarGroup();
			m_navBarGroup.Expanded = true;
		}

		public abstract string Name { get; }

		public virtual int DesiredIndex
		{
			get { return int.MaxValue; }
		}

		public virtual bool IsDataAvailable
		{
			get { return true; }
		}

		public NavBarGroup NavGroup
		{
			get
			{
				if (string.IsNullOrEmpty(m_navBarGroup.Caption))
					m_navBarGroup.Caption = Name;
				return m_navBarGroup;
			}
		}

		public PluginControl MyPluginControl { get; set; }

		public TimeSpans CurrentTimeSpan
		{
			get { return m_currentTimeSpan; }
			set { m_currentTimeSpan = value; }
		}

		/// <summary>
		/// Shows the plug-in's current pane names in the host.
		/// </summary>
		public void UpdatePanelNames()
		{
			if (MyPluginControl != null)
				MyPluginControl.UpdatePanelNames();
		}

		protected abstract string GetViewSelectorName(object typeObj);

		protected abstract string GetViewTitleName(object typeObj);

		/// <summary>
		/// True when the table the type maps holds a row; false without a database.
		/// </summary>
		protected bool CheckForData(Type type)
		{
			try
			{
				return XpoDbConnection.Instance.Connected && XpoDbConnection.Instance.HasRows(type);
			}
			catch
			{
				return false;
			}
		}

		protected NavBarItemLink CreateNavBarLinkItem(object tag, int imageIndex, NavBarLinkEventHandler handler)
		{
			return CreateNavBarLinkItem(tag, GetViewSelectorName(tag), handler);
		}

		protected NavBarItemLink CreateNavBarLinkItem(object tag, uint stringId, NavBarLinkEventHandler handler)
		{
			string caption = BtStrings.ResourceManager.GetString(((BtStringIDS)stringId).ToString(), BtStrings.Culture);
			return CreateNavBarLinkItem(tag, caption ?? GetViewSelectorName(tag), handler);
		}

		protected NavBarItemLink CreateNavBarLinkItem(object tag, IconFile icon, NavBarLinkEventHandler handler)
		{
			return CreateNavBarLinkItem(tag, GetViewSelectorName(tag), handler);
		}

		private NavBarItemLink CreateNavBarLinkItem(object tag, string caption, NavBarLinkEventHandler handler)
		{
			NavBarItem item = new NavBarItem(caption);
			item.Tag = tag;
			item.LinkClicked += handler;
			return m_navBarGroup.ItemLinks.Add(item);
		}

		protected void CallSetTimespanVisible(bool visible)
		{
			OnSetTimespanVisible?.Invoke(visible);
		}

		/// <summary>
		/// Asks the host to show this plug-in; true when it is shown.
		/// </summary>
		protected bool CallGetFocus()
		{
			DelegateViewerPluginBool getFocus = GetFocus;
			return getFocus == null || getFocus(this as IViewerPlugin);
		}
	}
}

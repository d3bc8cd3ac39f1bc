/*
 * Provides the permission-check viewer plugin. Navigation links carry a FilterTypes value; a click
 * stores that filter, and the Main control then fills the grid for it. ViewerPlugins adds the
 * single plugin unless the app runs as the reprint console. Many members forward to
 * ViewerPluginBase or the Main control, and the UI-facing calls swallow any exception they hit.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraNavBar;
using Seagull.BtSystem.UI;
using Seagull.DataViewer.UserActions;
using Seagull.BtSystem.BtStringResources;

namespace Seagull.DataViewer;

/// <summary>
/// Starts with capacity 1 and holds the one plugin, which is left out entirely in reprint-console
/// mode.
/// </summary>
public class ViewerPlugins : List<IViewerPlugin>, IViewerPlugins
{
	public ViewerPlugins()
		: base(1)
	{
		if (!GeneralPreferences.RunAsReprintConsole)
		{
			Add(new ViewerPlugin());
		}
	}
}

public class ViewerPlugin : ViewerPluginBase, IViewerPlugin, ILocalizable
{
	#region Private Fields

	private Main m_actions;
	private FilterTypes m_currentFilterType;
	/// <summary>
	/// Security subkey appended to the viewer's registry path.
	/// </summary>
	internal static readonly string RegistryPath = Viewer.RegistryPath + "\\Security";

	#endregion

	#region Constructor/ Destructor

	public ViewerPlugin()
	{
		// The Main control is created once and given this plugin. It serves as MainControl, and
		// Populate, Refresh and Close all go through it.
		m_actions = new Main(this);
	}

	/// <summary>
	/// Maps each filter to its localized title, and a value outside the enum falls through to an
	/// empty string. typeObj must be a boxed FilterTypes, or the cast throws.
	/// </summary>
	protected override string GetViewTitleName(object typeObj)
	{
		switch ((FilterTypes) typeObj)
		{
			case FilterTypes.All:
				return BtStrings.IDS_PERMISSION_CHECKS_ALL;

			case FilterTypes.ByAction:
				return BtStrings.IDS_PERMISSION_CHECKS_BY_ACTION;

			case FilterTypes.ByUser:
				return BtStrings.IDS_PERMISSION_CHECKS_BY_USER;

			case FilterTypes.ByComputer:
				return BtStrings.IDS_PERMISSION_CHECKS_BY_COMPUTER;

			case FilterTypes.Denied:
				return BtStrings.IDS_PERMISSION_DENIED;

			case FilterTypes.Custom:
				return BtStrings.IDS_CUSTOM;

			case FilterTypes.None:
				return BtStrings.IDS_NONE;
		}

		return "";
	}

	/// <summary>
	/// Selector captions reuse the titles, so link text and view title match.
	/// </summary>
	protected override string GetViewSelectorName(object typeObj)
	{
		return GetViewTitleName(typeObj);
	}

	public override int DesiredIndex => 5;

	/// <summary>
	/// Populate(NavBarItem) and Localize read each link's Tag as a FilterTypes value, so the first
	/// argument here is what a click later selects. The middle argument is passed through
	/// unchanged.
	/// </summary>
	public void InitializeGroup()
	{
		var onLinkClicked = new NavBarLinkEventHandler(OnLinkClicked);

		CreateNavBarLinkItem(FilterTypes.All, 5, onLinkClicked);
		CreateNavBarLinkItem(FilterTypes.ByAction, 0, onLinkClicked);
		CreateNavBarLinkItem(FilterTypes.ByUser, 16, onLinkClicked);
		CreateNavBarLinkItem(FilterTypes.ByComputer, 8, onLinkClicked);
		CreateNavBarLinkItem(FilterTypes.Denied, 1, onLinkClicked);
		CreateNavBarLinkItem(FilterTypes.Custom, 0, onLinkClicked);
	}

	private void OnLinkClicked(object sender, NavBarLinkEventArgs e)
	{
		// Senders other than a NavBarItem are ignored.
		var item = sender as NavBarItem;
		if (item == null)
		{
			return;
		}

		// always switch to Security Events Group before opening Security Events Window
		Populate(item);
	}

	#endregion

	#region IViewerPlugin Members

	/// <summary>
	/// Matches the ViewerPlugins check: in reprint-console mode the plugin declines to load.
	/// </summary>
	public bool LoadPlugin()
	{
		if (GeneralPreferences.RunAsReprintConsole)
		{
			return false;
		}

		return true;
	}

	#region IPlugin Members

	public override string Name => $"{Support.ProductNameSecurityCenter}: {BtStrings.IDS_PERMISSION_CHECKS}";

	#endregion

	#region IPluginPriority Members

	public string RegistryKey => "Security Events";

	public int SortPriority => 2;

	#endregion

	#region IViewerPluginReportHandler Members

	/// <summary>
	/// Stores the clicked filter first, so a choice made without focus still applies on the next
	/// Populate(). Any exception, such as a Tag that is not a FilterTypes, is swallowed.
	/// </summary>
	public void Populate(NavBarItem item)
	{
		try
		{
			CurrentFilterType = (FilterTypes) item.Tag;

			if (CurrentFilterType == FilterTypes.Custom)
			{
				// Custom hides the time span selector; every other filter shows it.
				CallSetTimespanVisible(false);
			}
			else
			{
				CallSetTimespanVisible(true);
			}

			// The grid is filled only when CallGetFocus returns true.
			if (CallGetFocus())
			{
				Populate();
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Re-applies time span visibility from the stored filter before PopulateGrid, so this also
	/// works when called without a link click.
	/// </summary>
	public void Populate()
	{
		try
		{
			if (CurrentFilterType == FilterTypes.Custom)
			{
				CallSetTimespanVisible(false);
			}
			else
			{
				CallSetTimespanVisible(true);
			}
			m_actions.PopulateGrid();
		}
		catch
		{
		}
	}

	/// <summary>
	/// backgroundRefresh is not used; the refresh always goes through the Main control, and errors
	/// are swallowed.
	/// </summary>
	public void Refresh(bool backgroundRefresh)
	{
		try
		{
			m_actions.RefreshGrid();
		}
		catch
		{
		}
	}

	public Control MainControl => m_actions;

	public nint Handle => m_actions.Handle;

	/// <summary>
	/// Lets the Main control persist its state when the view closes.
	/// </summary>
	public void Close()
	{
		m_actions.SaveState();
	}

	#endregion

	#region IViewerPluginPanelHandler Members

	/// <summary>
	/// This plugin has no detail or preview panel.
	/// </summary>
	public Control DetailControl => null;

	public Control PreviewControl => null;

	#endregion

	#region IViewerPluginFilterName Members

	/// <summary>
	/// Title of the active filter; for example, ByUser yields IDS_PERMISSION_CHECKS_BY_USER.
	/// </summary>
	public string CurrentFilterName => GetViewTitleName(m_currentFilterType);

	internal FilterTypes CurrentFilterType
	{
		get => m_currentFilterType;
		set => m_currentFilterType = value;
	}

	#endregion

	#region IViewerPluginPanelHandler Members

	public string DetailsMenuName => "";

	public string DetailsName => "";

	public string PreviewMenuName => "";

	public string PreviewName => "";

	public void PreviewMinSizeChanged()
	{
		// Forwarded only once a plugin control has been set.
		if (MyPluginControl != null)
		{
			MyPluginControl.PreviewMinSizeChanged();
		}
	}

	#endregion

	#region ILocalizable Members

	/// <summary>
	/// Resets the group caption and each link caption from its Tag, so a culture change updates
	/// them without recreating the links. On failure, the captions not yet reached keep their old
	/// text.
	/// </summary>
	public void Localize(CultureInfo culture)
	{
		try
		{
			m_navBarGroup.Caption = Name;
			foreach (NavBarItemLink link in m_navBarGroup.ItemLinks)
			{
				link.Item.Caption = GetViewSelectorName(link.Item.Tag);
			}
		}
		catch
		{
		}
	}

	public void NonResourceManagerLocalize()
	{
	}

	#endregion

	#region IViewerPlugin Members

	/// <summary>
	/// The explicit interface members from here on forward to ViewerPluginBase, exposing its state
	/// and events through IViewerPlugin.
	/// </summary>
	void IViewerPlugin.UpdatePanelNames()
	{
		base.UpdatePanelNames();
	}

	TimeSpans IViewerPlugin.CurrentTimeSpan
	{
		get => base.CurrentTimeSpan;

		set => base.CurrentTimeSpan = value;
	}

	NavBarGroup IViewerPlugin.NavGroup => base.NavGroup;

	PluginControl IViewerPlugin.MyPluginControl
	{
		get => base.MyPluginControl;

		set => base.MyPluginControl = value;
	}

	event QueryConnections IViewerPlugin.QueryConnections
	{
		add => base.QueryConnections += value;

		remove => base.QueryConnections -= value;
	}

	event DelegateViewerPluginBool IViewerPlugin.GetFocus
	{
		add => base.GetFocus += value;

		remove => base.GetFocus -= value;
	}

	event DelegateBool IViewerPlugin.OnSetTimespanVisible
	{
		add => base.OnSetTimespanVisible += value;

		remove => base.OnSetTimespanVisible -= value;
	}

	#endregion

	#endregion
}

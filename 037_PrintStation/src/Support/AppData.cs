using System;
using System.Configuration;
using System.Windows;
using Seagull.Controls.LabelBrowser;
using PrintStation.UI.Windows;

namespace PrintStation.Support
{
  /// <summary>
  /// The station's settings: the site's (application scope) are kept for all users, the window and
  /// view state (user scope) for each user, both through ConfigSettingsProvider. The WPF-typed
  /// values are kept by name, so the settings themselves hold no WPF types.
  /// </summary>
  [SettingsProvider(typeof(ConfigSettingsProvider))]
  public class AppData : ApplicationSettingsBase
  {
    public enum ArrangeItems { ByName, ByType }

    public enum ClickMethod { SingleClick, DoubleClick }

    public enum SiteView { Last, Thumbnails, Tiles }

    public enum SeverityLevel { All, ErrorsAndWarnings, Errors }

    #region Site settings (all users)

    [ApplicationScopedSetting, DefaultSettingValue("")]
    public string SiteFolder
    {
      get { return (string)this["SiteFolder"]; }
      set { this["SiteFolder"] = value; }
    }

    /// <summary>
    /// The localized default title unless OverrideDefaultTitle is set.
    /// </summary>
    [ApplicationScopedSetting, DefaultSettingValue("")]
    public string SiteTitle
    {
      get { return OverrideDefaultTitle ? (string)this["SiteTitle"] : Localize.GetString("Control_DefaultTitle"); }
      set { this["SiteTitle"] = value; }
    }

    [ApplicationScopedSetting, DefaultSettingValue("False")]
    public bool OverrideDefaultTitle
    {
      get { return (bool)this["OverrideDefaultTitle"]; }
      set { this["OverrideDefaultTitle"] = value; }
    }

    [ApplicationScopedSetting, DefaultSettingValue("True")]
    public bool SiteShowPrintWizard
    {
      get { return (bool)this["SiteShowPrintWizard"]; }
      set { this["SiteShowPrintWizard"] = value; }
    }

    [ApplicationScopedSetting, DefaultSettingValue("True")]
    public bool AllowPrinterSelection
    {
      get { return (bool)this["AllowPrinterSelection"]; }
      set { this["AllowPrinterSelection"] = value; }
    }

    [ApplicationScopedSetting, DefaultSettingValue("ErrorsAndWarnings")]
    public SeverityLevel MessageSeverityLevel
    {
      get { return (SeverityLevel)this["MessageSeverityLevel"]; }
      set { this["MessageSeverityLevel"] = value; }
    }

    [ApplicationScopedSetting, DefaultSettingValue("False")]
    public bool ShowFullScreenAtStartup
    {
      get { return (bool)this["ShowFullScreenAtStartup"]; }
      set { this["ShowFullScreenAtStartup"] = value; }
    }

    [ApplicationScopedSetting, DefaultSettingValue("True")]
    public bool ShowToolbarInFullScreen
    {
      get { return (bool)this["ShowToolbarInFullScreen"]; }
      set { this["ShowToolbarInFullScreen"] = value; }
    }

    [ApplicationScopedSetting, DefaultSettingValue("False")]
    public bool RequireAdminPasswordToExitFullscreen
    {
      get { return (bool)this["RequireAdminPasswordToExitFullscreen"]; }
      set { this["RequireAdminPasswordToExitFullscreen"] = value; }
    }

    [ApplicationScopedSetting, DefaultSettingValue("")]
    public string AdminPassword
    {
      get { return (string)this["AdminPassword"]; }
      set { this["AdminPassword"] = value; }
    }

    [ApplicationScopedSetting, DefaultSettingValue("Last")]
    public SiteView DefaultSiteView
    {
      get { return (SiteView)this["DefaultSiteView"]; }
      set { this["DefaultSiteView"] = value; }
    }

    [ApplicationScopedSetting, DefaultSettingValue("2")]
    public int TileViewColumns
    {
      get { return (int)this["TileViewColumns"]; }
      set { this["TileViewColumns"] = value; }
    }

    [ApplicationScopedSetting, DefaultSettingValue("DoubleClick")]
    public ClickMethod ClickPrintMethod
    {
      get { return (ClickMethod)this["ClickPrintMethod"]; }
      set { this["ClickPrintMethod"] = value; }
    }

    [ApplicationScopedSetting, DefaultSettingValue("1000")]
    public int ClickWaitMilliseconds
    {
      get { return (int)this["ClickWaitMilliseconds"]; }
      set { this["ClickWaitMilliseconds"] = value; }
    }

    [ApplicationScopedSetting, DefaultSettingValue("400")]
    public int ThumbnailCreateSize
    {
      get { return (int)this["ThumbnailCreateSize"]; }
      set { this["ThumbnailCreateSize"] = value; }
    }

    [ApplicationScopedSetting, DefaultSettingValue("85")]
    public int ThumbnailDecodeSize
    {
      get { return (int)this["ThumbnailDecodeSize"]; }
      set { this["ThumbnailDecodeSize"] = value; }
    }

    #endregion

    #region User settings

    /// <summary>
    /// A name from Localize.AvailableCultures; empty for the system default.
    /// </summary>
    [UserScopedSetting, DefaultSettingValue("")]
    public string Language
    {
      get { return (string)this["Language"]; }
      set { this["Language"] = value; }
    }

    [UserScopedSetting, DefaultSettingValue("1")]
    public double ZoomLevel
    {
      get { return (double)this["ZoomLevel"]; }
      set { this["ZoomLevel"] = value; }
    }

    [UserScopedSetting, DefaultSettingValue("ByName")]
    public ArrangeItems LastArrangeItems
    {
      get { return (ArrangeItems)this["LastArrangeItems"]; }
      set { this["LastArrangeItems"] = value; }
    }

    [UserScopedSetting, DefaultSettingValue("0,0,0,0")]
    public Rect LastMainWindowPositionAndSize
    {
      get { return (Rect)this["LastMainWindowPositionAndSize"]; }
      set { this["LastMainWindowPositionAndSize"] = value; }
    }

    [UserScopedSetting, DefaultSettingValue("500")]
    public double LastMessageWindowWidth
    {
      get { return (double)this["LastMessageWindowWidth"]; }
      set { this["LastMessageWindowWidth"] = value; }
    }

    [UserScopedSetting, DefaultSettingValue("Normal")]
    public string LastMainWindowStateName
    {
      get { return (string)this["LastMainWindowStateName"]; }
      set { this["LastMainWindowStateName"] = value; }
    }

    [UserScopedSetting, DefaultSettingValue("General")]
    public string LastSetupTabName
    {
      get { return (string)this["LastSetupTabName"]; }
      set { this["LastSetupTabName"] = value; }
    }

    [UserScopedSetting, DefaultSettingValue("Thumbnails")]
    public string LastSiteViewName
    {
      get { return (string)this["LastSiteViewName"]; }
      set { this["LastSiteViewName"] = value; }
    }

    public WindowState LastMainWindowState
    {
      get { return (WindowState)Enum.Parse(typeof(WindowState), LastMainWindowStateName); }
      set { LastMainWindowStateName = value.ToString(); }
    }

    public PrintStationSetupWindow.OptionsTab LastSetupTab
    {
      get { return (PrintStationSetupWindow.OptionsTab)Enum.Parse(typeof(PrintStationSetupWindow.OptionsTab), LastSetupTabName); }
      set { LastSetupTabName = value.ToString(); }
    }

    public LabelBrowser.BrowserView LastSiteView
    {
      get { return (LabelBrowser.BrowserView)Enum.Parse(typeof(LabelBrowser.BrowserView), LastSiteViewName); }
      set { LastSiteViewName = value.ToString(); }
    }

    #endregion
  }
}

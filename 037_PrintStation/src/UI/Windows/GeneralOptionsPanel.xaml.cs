/*
 * Options panel for the site folder, print-wizard behaviour, printer selection, message severity
 * filter, title override and full-screen settings. Assigning AppData copies its values into the
 * controls. WriteSettings copies the controls back into that same object and calls Save. Nothing
 * is persisted while the user edits, and both directions do nothing until AppData has been
 * assigned.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using PrintStation.Support;
using System.Windows.Forms;

namespace PrintStation.UI.Windows
{
  /// <summary>
  /// Control that provides and option dialog for the application.
  /// </summary>
  public partial class GeneralOptionsPanel : System.Windows.Controls.UserControl
  {
    #region Public Constructors

    public GeneralOptionsPanel()
    {
      InitializeComponent();
      _optionShowPrintDialog.Content = Localize.GetString("Control_ShowPrintDialog");
      _checkAllowPrinterSelection.Content = Localize.GetString("Control_AllowPrinterSelection");
      _optionImmediatelyPrint.Content = Localize.GetString("Control_ImmediatelyPrint");
      _checkOverrideDefaultTitle.Content = Localize.GetString("Control_OverrideDefaultTitle");
      _checkViewFullScreen.Content = Localize.GetString("Control_ViewFullScreen");
      _checkAdminToExitFullScreen.Content = Localize.GetString("Control_AdminFullScreenExit");
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// The setter is the only way to bind data, and it reloads every control immediately,
    /// overwriting any unsaved edits.
    /// </summary>
    public AppData AppData
    {
      set
      {
        _appData = value;
        LoadSettings();
      }

    } 

    /// <summary>
    /// Returns the text box contents as typed, which may differ from the saved SiteFolder until
    /// WriteSettings runs.
    /// </summary>
    public string FolderLocation
    {
      get {return this._textSiteFolder.Text;}
    }
    #endregion

    #region Public Methods

    public void SetFolderControlFocus()
    {
      _textSiteFolder.Focus();
      _textSiteFolder.SelectAll();
    }

    /// <summary>
    /// Unlike SetFolderControlFocus, this puts the selection start after the text instead of
    /// selecting all of it.
    /// </summary>
    public void SetFocusFirstItem()
    {
      _textSiteFolder.Focus();
      _textSiteFolder.SelectionStart = _textSiteFolder.Text.Length;
      _textSiteFolder.SelectionLength = _textSiteFolder.Text.Length;
    }

    #endregion

    #region Private Methods

    private void LoadSettings()
    {
      if (_appData != null)
      {
        _textSiteFolder.Text = _appData.SiteFolder;

        // The two radio options encode one boolean: true checks "show print dialog", false checks
        // "immediately print".
        if (_appData.SiteShowPrintWizard)
          _optionShowPrintDialog.IsChecked = true;
        else
          _optionImmediatelyPrint.IsChecked = true;

        _checkAllowPrinterSelection.IsChecked = _appData.AllowPrinterSelection;

        string messageLevel = _appData.MessageSeverityLevel.ToString();
        // Items are matched by comparing their Tag text with the enum name. If no Tag matches, the
        // combo keeps its previous selection.
        foreach(ComboBoxItem item in _comboMessageSeverity.Items)
        {
          if (item.Tag.ToString() == messageLevel)
            _comboMessageSeverity.SelectedItem = item;
        }

        _checkViewFullScreen.IsChecked = _appData.ShowFullScreenAtStartup;
        _checkOverrideDefaultTitle.IsChecked = _appData.OverrideDefaultTitle;
        _textSiteTitle.Text = _appData.SiteTitle;
        _checkAdminToExitFullScreen.IsChecked = _appData.RequireAdminPasswordToExitFullscreen;
      }
    }

    /// <summary>
    /// Each nullable IsChecked is defaulted explicitly: true for the print-wizard and
    /// printer-selection options, false for the full-screen, admin-exit and title-override options.
    /// </summary>
    public void WriteSettings()
    {
      if (_appData != null)
      {
        _appData.SiteFolder = _textSiteFolder.Text;
        _appData.SiteShowPrintWizard = _optionShowPrintDialog.IsChecked.GetValueOrDefault(true);
        _appData.AllowPrinterSelection = _checkAllowPrinterSelection.IsChecked.GetValueOrDefault(true);

        
        // With no item selected, MessageSeverityLevel keeps its stored value.
        ComboBoxItem item = (ComboBoxItem)_comboMessageSeverity.SelectedItem;
        if (item != null)
        {
          try
          {
            // The Tag is parsed case-insensitively. A Tag that names no SeverityLevel falls back
            // to Errors instead of throwing.
            _appData.MessageSeverityLevel = (AppData.SeverityLevel)Enum.Parse(typeof(AppData.SeverityLevel), item.Tag.ToString(), true);
          }
          catch (ArgumentException)
          {
            _appData.MessageSeverityLevel = AppData.SeverityLevel.Errors;
          }
        }

        _appData.RequireAdminPasswordToExitFullscreen = _checkAdminToExitFullScreen.IsChecked.GetValueOrDefault(false);
        _appData.OverrideDefaultTitle = _checkOverrideDefaultTitle.IsChecked.GetValueOrDefault(false);
        _appData.SiteTitle = _textSiteTitle.Text;
        _appData.ShowFullScreenAtStartup = _checkViewFullScreen.IsChecked.GetValueOrDefault(false);

        // save all the settings.
        _appData.Save();
      }
    }

    #endregion

    #region Private Event Handlers
    
    private void ButtonBrowse_Click(object sender, RoutedEventArgs e)
    {
      FolderBrowserDialog dlg = new FolderBrowserDialog();
      dlg.Description = Localize.GetString("Control_BrowseDescription");

      // Preselecting the current text opens the dialog at the folder already entered.
      if(!String.IsNullOrEmpty(_textSiteFolder.Text))
        dlg.SelectedPath = _textSiteFolder.Text;
      
      // The folder is replaced only when the user confirms with OK and a non-empty path comes
      // back, so cancelling keeps the existing text.
      if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        if (!String.IsNullOrEmpty(dlg.SelectedPath))
          _textSiteFolder.Text = dlg.SelectedPath;
      }
    }

    private void CheckOverrideDefaultTitle_Click(object sender, RoutedEventArgs e)
    {
      // Checking the box clears the title and focuses it for a custom entry. Unchecking replaces
      // whatever was typed with the localized default title.
      if(_checkOverrideDefaultTitle.IsChecked.GetValueOrDefault(true))
      {
        _textSiteTitle.Text = "";
        _textSiteTitle.Focus();
      }
      else
        _textSiteTitle.Text = Localize.GetString("Control_DefaultTitle");

    }
    #endregion

    #region Private Fields
    private AppData _appData;
    #endregion
  }
}

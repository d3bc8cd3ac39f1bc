/*
 * Lets the user pick a display language from the available cultures and saves the choice in
 * AppData. The first list entry stands for the default with no override, which is stored as an
 * empty Language. Setting AppData loads the current choice into the list, WriteSettings saves it
 * back, and LanguageChanged compares the two.
 */
using System.Windows.Controls;
using PrintStation.Support;
using System.Globalization;

namespace PrintStation.UI.Windows
{
  public partial class RegionalSettingsPanel : UserControl
  {
    private AppData _appData;

    public RegionalSettingsPanel()
    {
      InitializeComponent();

      // Items keep the order of AvailableCultures, and the code treats index 0 as the default
      // entry.
      foreach (string name in Localize.AvailableCultures)
      {
        ComboBoxItem item = new ComboBoxItem();
        item.Content = name;

        _listLanguage.Items.Add(item);
      }

    }

    public AppData AppData
    {
      // Loading runs on assignment, so the list must already be filled, as it is by the
      // constructor.
      set { _appData = value; LoadSettings(); }
    }

    public bool LanguageChanged
    {
      get
      {
        // check for default language with no override
        if (_listLanguage.SelectedIndex == 0 && string.IsNullOrEmpty(_appData.Language)) return false;
        ComboBoxItem item = (ComboBoxItem)_listLanguage.SelectedItem;
        // For example, a stored "fr-FR" with "de-DE" selected gives true, and the same name
        // selected gives false.
        return _appData.Language != item.Content.ToString();
      }
    }

    public void SetFocusFirstItem()
    {
      _listLanguage.Focus();
    }

    public CultureInfo CultureInfo
    {
      get
      {
        ComboBoxItem item = (ComboBoxItem)_listLanguage.SelectedItem;
        // The default entry, or no selection, falls back to the thread's current culture.
        if (_listLanguage.SelectedIndex == 0 || item == null) return CultureInfo.CurrentCulture;
        return Localize.GetCulture(item.Content.ToString());
      }
    }

    private void LoadSettings()
    {
      if (_appData != null)
      {
        string cultureString = _appData.Language;
        foreach (ComboBoxItem item in _listLanguage.Items)
        {
          if (item.Content.ToString() == cultureString)
            _listLanguage.SelectedItem = item;
        }
        // An empty stored language selects the default entry even when no item matched.
        if (string.IsNullOrEmpty(cultureString))
          _listLanguage.SelectedIndex = 0;
      }
    }

    public void WriteSettings()
    {
      if (_appData != null)
      {
        // Choosing the default entry clears the override instead of storing the entry's text.
        if (_listLanguage.SelectedIndex == 0)
          _appData.Language = string.Empty; 
        else
        {
          ComboBoxItem item = (ComboBoxItem)_listLanguage.SelectedItem;
          if (item != null)
            _appData.Language = item.Content.ToString(); 
        }
      }
    }
  }
}

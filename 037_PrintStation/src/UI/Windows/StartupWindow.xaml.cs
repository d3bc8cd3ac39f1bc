using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using PrintStation.Support;

namespace PrintStation.UI.Windows
{
  /// <summary>
  /// The first-run panel over the main window: asks for the site (label) folder. OK with an existing
  /// folder removes the panel and raises OKButtonClick; Exit raises ExitButtonClick.
  /// </summary>
  public partial class StartupWindow : System.Windows.Controls.UserControl
  {
    public event RoutedEventHandler OKButtonClick;
    public event RoutedEventHandler ExitButtonClick;

    private Grid _owner;

    public StartupWindow(Grid owner)
    {
      InitializeComponent();
      _owner = owner;
      _textWelcome.Text = Localize.GetString("Control_StartupPanelWelcome");
      _textIntroduction.Text = Localize.GetString("Control_StartupPanelIntroduction");
      _labelLocation.Content = Localize.GetString("Control_EnterLocation");
      _buttonBrowse.Content = Localize.GetString("Control_Browse");
      _buttonOK.Content = Localize.GetString("Control_OK");
      _buttonExit.Content = Localize.GetString("Control_Exit");
    }

    public string SiteLocation
    {
      get { return _textLocation.Text; }
      set { _textLocation.Text = value; }
    }

    public void Show()
    {
      _owner.Children.Add(this);
      _textLocation.Focus();
    }

    private void ButtonBrowse_Click(object sender, RoutedEventArgs e)
    {
      FolderBrowserDialog dlg = new FolderBrowserDialog();
      dlg.Description = Localize.GetString("Control_BrowseDescription");
      if (dlg.ShowDialog() == DialogResult.OK && !String.IsNullOrEmpty(dlg.SelectedPath))
        _textLocation.Text = dlg.SelectedPath;
    }

    private void ButtonOK_Click(object sender, RoutedEventArgs e)
    {
      if (!Directory.Exists(SiteLocation))
      {
        string text = string.Format(Localize.GetString("Message_InvalidFolder"), SiteLocation);
        System.Windows.MessageBox.Show(text, Localize.GetString("Control_MainWindowTitle"));
        return;
      }
      _owner.Children.Remove(this);
      if (OKButtonClick != null)
        OKButtonClick(this, e);
    }

    private void ButtonExit_Click(object sender, RoutedEventArgs e)
    {
      if (ExitButtonClick != null)
        ExitButtonClick(this, e);
    }
  }
}

/*
 * Wizard page with preview, header, description and run-button text set by the caller through
 * write-only properties. Run moves the wizard to the next page with no checks, and Cancel ends the
 * wizard.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using PrintStation;
using PrintStation.Support;

namespace PrintStation.UI.PrintWizard
{
  /// <summary>
  /// Interaction logic for RunCommandFilePage.xaml
  /// </summary>
  public partial class RunCommandFilePage : PrintWizardPageItem
  {
    /// <summary>
    /// Raised on every Loaded event so that a handler can fill in the page text and preview before
    /// it is shown.
    /// </summary>
    public event EventHandler Initialize;

    public RunCommandFilePage()
    {
      InitializeComponent();
      _buttonCancel.Content = Localize.GetString("Control_Cancel");
    }

    public string HeaderText
    {
      set { _headerText.Header = value; }
    }

    public string DescriptionText
    {
      set { _descriptionText.Text = value; }
    }

    public string RunButtonDescription
    {
      set { _buttonRun.Content = value; }
    }

    public object PreviewImageDataContext
    {
      set { _labelFormatPreviewPanel.DataContext = value; }
    }

    #region Event Handlers

    private void Run_Click(object sender, RoutedEventArgs e)
    {
      // Unlike the print page, this page advances with no validation.
      IPrintWizard.NextPage();
    }

    private void Cancel_Click(object sender, RoutedEventArgs e)
    {
      IPrintWizard.Cancel();
    }

    private void RunCommandFilePage_Loaded(object sender, RoutedEventArgs e)
    {
      if (Initialize != null)
        Initialize(this, new EventArgs());
    }

    #endregion
  }
}

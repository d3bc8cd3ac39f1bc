using System.Windows.Controls;

namespace PrintStation.UI.PrintWizard
{
  /// <summary>
  /// The status of the running job with a moving progress bar until Stop.
  /// </summary>
  public partial class PrintingPanel : UserControl
  {
    public PrintingPanel()
    {
      InitializeComponent();
    }

    public string StatusMessage
    {
      set { _textStatus.Text = value; }
    }

    public void Stop()
    {
      _progressBar.IsIndeterminate = false;
    }
  }
}

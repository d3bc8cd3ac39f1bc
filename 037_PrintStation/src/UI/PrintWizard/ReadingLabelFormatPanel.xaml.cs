/*
 * Shows or hides its group of controls by setting their opacity, so their layout space stays
 * reserved; the controls start out visible.
 */
using System.Windows;
using System.Windows.Controls;

namespace PrintStation.UI.PrintWizard
{
  /// <summary>
  /// Interaction logic for ReadingLabelFormatPanel.xaml
  /// </summary>
  public partial class ReadingLabelFormatPanel : UserControl
  {
    public ReadingLabelFormatPanel()
    {
      InitializeComponent();
      Start();
    }

    public void Start()
    {
      _stackPanelControls.Opacity = 1.0;
    }

    public void Stop()
    {
      _stackPanelControls.Opacity = 0.0;
    }
  }
}

/*
 * User control with no code of its own beyond loading its markup.
 */
using System.Windows.Controls;

namespace PrintStation.UI.Controls
{
  public partial class LabelFormatPreviewPanel : UserControl
  {
    public LabelFormatPreviewPanel()
    {
      InitializeComponent();
    }
  }
}

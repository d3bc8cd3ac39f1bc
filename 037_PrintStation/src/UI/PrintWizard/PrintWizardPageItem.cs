using System.Windows.Controls;

namespace PrintStation.UI.PrintWizard
{
  /// <summary>
  /// The base of the wizard's pages; the wizard panel sets IPrintWizard when the page is added.
  /// </summary>
  public class PrintWizardPageItem : UserControl
  {
    public IPrintWizard IPrintWizard { get; set; }

    public void NextPage()
    {
      IPrintWizard.NextPage();
    }
  }
}

using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace PrintStation.UI.PrintWizard
{
  /// <summary>
  /// Shows the wizard's pages one at a time; NextPage past the last page finishes the wizard.
  /// </summary>
  public class PrintWizardPanel : UserControl, IPrintWizard
  {
    public event EventHandler WizardFinished;
    public event EventHandler WizardCanceled;

    private readonly List<PrintWizardPageItem> _pages = new List<PrintWizardPageItem>();
    private int _current = -1;

    public void Add(PrintWizardPageItem page)
    {
      page.IPrintWizard = this;
      _pages.Add(page);
      if (_current < 0)
        ShowPage(0);
    }

    public void NextPage()
    {
      if (_current + 1 < _pages.Count)
        ShowPage(_current + 1);
      else
        Finish();
    }

    public void PreviousPage()
    {
      if (_current > 0)
        ShowPage(_current - 1);
    }

    public void Finish()
    {
      if (WizardFinished != null)
        WizardFinished(this, EventArgs.Empty);
    }

    public void Cancel()
    {
      if (WizardCanceled != null)
        WizardCanceled(this, EventArgs.Empty);
    }

    private void ShowPage(int index)
    {
      _current = index;
      Content = _pages[index];
    }
  }
}

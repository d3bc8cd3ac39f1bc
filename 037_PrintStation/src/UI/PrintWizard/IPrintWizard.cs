using Seagull.BarTender.Print;

namespace PrintStation.UI.PrintWizard
{
  // This Interface contains items from PrintWizard that are needed by the wizard PageItems.
  // It must be implemented by all wizards.
  // Done to break circular dependency of PrintWizard.cs and PageItems.cs files..

  public interface IPrintWizard
  {
    void NextPage();
    void PreviousPage();
    void Finish();
    void Cancel();
  }
}

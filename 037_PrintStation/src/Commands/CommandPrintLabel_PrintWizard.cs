using System.Windows.Controls;
using Seagull.Controls.LabelBrowser;
using Seagull.Controls.LabelBrowser.Core;
using PrintStation.Support;
using PrintStation.UI.PrintWizard;

namespace PrintStation.Commands
{
    //
    // Prints a label format: through the wizard (printer, if the site allows choosing it, and copies,
    // then the printing page), or at once with the printer and copies the format names.
    //
    public class CommandPrintLabel_PrintWizard : IBrowserCommand
    {
        public enum WizardMode
        {
            Full,
            InstantPrint
        }

        public CommandPrintLabel_PrintWizard(WizardMode mode, AppData appData, Grid ownerGrid, LabelBrowser labelBrowser)
        {
            _mode = mode;
            _appData = appData;
            _ownerGrid = ownerGrid;
        }

        public bool Execute(BrowserItem browserItem)
        {
            string fileName = browserItem.FileInfo.FullName;
            string title = Localize.GetString("Control_PrintCompleted");
            if (_mode == WizardMode.InstantPrint)
            {
                EngineJob.RunNow(taskManager => PrintTasks.PrintLabelFormat(taskManager, fileName, null, 0, 0), title, _appData);
                return true;
            }

            PrintLabelFormatPage printPage = new PrintLabelFormatPage();
            printPage.PreviewImageDataContext = browserItem;
            printPage.IsPrinterSelectionEnabled = _appData.AllowPrinterSelection;
            printPage.IdenticalCopies = 1;
            printPage.SerializedCopies = 1;
            PrintingPage printingPage = new PrintingPage();
            printingPage.PreviewImageDataContext = browserItem;
            string status = string.Format(Localize.GetString("Message_PrintingStatus"), browserItem.Name);
            EngineJob.ShowWizard(_ownerGrid, printPage, printingPage, status, delegate
            {
                string printerName = _appData.AllowPrinterSelection ? printPage.PrinterName : null;
                int identicalCopies = printPage.IdenticalCopies;
                int serializedCopies = printPage.SerializedCopies;
                return taskManager => PrintTasks.PrintLabelFormat(taskManager, fileName, printerName, identicalCopies, serializedCopies);
            }, title, _appData);
            return true;
        }

        private WizardMode _mode;
        private AppData _appData;
        private Grid _ownerGrid;
    }
}

using System;
using System.Windows.Controls;
using Seagull.BarTender.Print;
using Seagull.BarTender.PrintServer;
using Seagull.Controls.LabelBrowser;
using Seagull.Controls.LabelBrowser.Core;
using PrintStation.Support;
using PrintStation.UI.PrintWizard;

namespace PrintStation.Commands
{
    //
    // Runs an XML script or batch file: through the wizard's run page when the site shows the print
    // wizard, else at once.
    //
    public class CommandRunCommandFile : IBrowserCommand
    {
        public CommandRunCommandFile(AppData appData, Grid ownerGrid, LabelBrowser labelBrowser)
        {
            _appData = appData;
            _ownerGrid = ownerGrid;
        }

        public bool Execute(BrowserItem browserItem)
        {
            bool batch = browserItem.FileType is FileTypeBtBatch;
            string fileName = browserItem.FileInfo.FullName;
            string title = Localize.GetString(batch ? "Control_RunBtBatch" : "Control_RunXMLScript");
            Func<TaskManager, Messages> work = taskManager => PrintTasks.RunCommandFile(taskManager, fileName);
            if (!_appData.SiteShowPrintWizard)
            {
                EngineJob.RunNow(work, title, _appData);
                return true;
            }

            RunCommandFilePage runPage = new RunCommandFilePage();
            runPage.HeaderText = title;
            runPage.DescriptionText = Localize.GetString(batch ? "Control_RunBtBatchDescription" : "Control_RunXMLScriptDescription");
            runPage.RunButtonDescription = Localize.GetString("Control_Run");
            runPage.PreviewImageDataContext = browserItem;
            PrintingPage printingPage = new PrintingPage();
            printingPage.PreviewImageDataContext = browserItem;
            string status = string.Format(Localize.GetString(batch ? "Message_RunBtBatchStatus" : "Message_RunXmlScriptStatus"), browserItem.Name);
            EngineJob.ShowWizard(_ownerGrid, runPage, printingPage, status, () => work, title, _appData);
            return true;
        }

        private AppData _appData;
        private Grid _ownerGrid;
    }
}

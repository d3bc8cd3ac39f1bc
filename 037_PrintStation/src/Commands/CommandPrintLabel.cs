/*
 * Handles a request to print a label from the label browser. A printable item goes to a new print
 * wizard whose mode follows the site setting, while any other item only gets a localized message
 * box.
 */
using Seagull.Controls.LabelBrowser.Core;
using System.Windows.Controls;
using Seagull.Controls.LabelBrowser;
using PrintStation.Support;
using System.Windows;

namespace PrintStation.Commands
{
    //
    // Command class to handle when user requests to print a BTW file (label format file).
    // 
    public class CommandPrintLabel : IBrowserCommand
    {
        // ====================================================================
        #region Constructor
        //
        // Constructor.
        // 
        // ====================================================================
        public CommandPrintLabel(AppData appData, Grid ownerGrid, LabelBrowser labelBrowser)
        {
            _appData = appData;
            _ownerGrid = ownerGrid;
            _labelBrowser = labelBrowser;
        }
        #endregion

        // ====================================================================
        #region Interface Implementations

        public bool Execute(BrowserItem browserItem)
        {
            if (browserItem != null)
            {
                if (browserItem.IsPrintable)
                {
                    CommandPrintLabel_PrintWizard.WizardMode mode;
                    // The mode is read from app data on every call, so a changed site setting
                    // applies to the next print without recreating this command.
                    if (_appData.SiteShowPrintWizard)
                        mode = CommandPrintLabel_PrintWizard.WizardMode.Full;
                    else
                        mode = CommandPrintLabel_PrintWizard.WizardMode.InstantPrint;

                    // Each request builds its own wizard instance, and this command does not keep
                    // it.
                    CommandPrintLabel_PrintWizard wizard = new CommandPrintLabel_PrintWizard(mode, _appData, _ownerGrid, _labelBrowser);
                    wizard.Execute(browserItem);
                }
                else
                {
                    string hasVarChk = Localize.GetString("Message_LabelNotPrintable");
                    string title = Localize.GetString("Control_MainWindowTitle");
                    MessageBox.Show(hasVarChk, title);
                }
            }
            // True is returned in every case, even for a null or non-printable item, so the result
            // never says whether anything printed.
            return true;
        }
        #endregion

        // ====================================================================
        #region Private Member Objects
        private AppData _appData;
        private Grid _ownerGrid;
        private LabelBrowser _labelBrowser;
        #endregion
    }
}

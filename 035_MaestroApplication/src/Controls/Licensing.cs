/*
 * Registers licenses for five ActiveX control libraries: docking panes, property grid, report
 * control, suite controls and task panel. For each library it creates that library's global
 * settings object and assigns a fixed license string to its License property.
 */
namespace Maestro.Application.Controls
{
    public static class Licensing
    {
        /// <summary>
        /// Each settings object is a local variable used only for its one License assignment, and
        /// the method keeps no state of its own.
        /// </summary>
        public static void RegisterCodejock()
        {
            XtremeDockingPane.IDockingPaneGlobalSettings fpmDockingPane = new XtremeDockingPane.DockingPaneGlobalSettingsClass();
            fpmDockingPane.License = "Docking Panes Control Copyright (c) 2003-2008 Codejock Software\r\nPRODUCT-ID: " + "Codejock.DockingPane.ActiveX.v12.1" + "\r\n" + "VALIDATE-CODE: " + "<validate-code>" + "\r\n";

            XtremePropertyGrid.IPropertyGridGlobalSettings fpmPropertyGrid = new XtremePropertyGrid.PropertyGridGlobalSettingsClass();
            fpmPropertyGrid.License = "Property Grid Control Copyright (c) 2003-2008 Codejock Software\r\nPRODUCT-ID: " + "Codejock.PropertyGrid.ActiveX.v12.1" + "\r\n" + "VALIDATE-CODE: " + "<validate-code>" + "\r\n";

            XtremeReportControl.IReportControlGlobalSettings fpmReportControl = new XtremeReportControl.ReportControlGlobalSettingsClass();
            fpmReportControl.License = "Report Control Copyright (c) 2003-2008 Codejock Software\r\nPRODUCT-ID: " + "Codejock.ReportControl.ActiveX.v12.1" + "\r\n" + "VALIDATE-CODE: " + "<validate-code>" + "\r\n";

            XtremeSuiteControls.ISuiteControlsGlobalSettings fpmSuiteControls = new XtremeSuiteControls.SuiteControlsGlobalSettingsClass();
            fpmSuiteControls.License = "Suite Controls Copyright (c) 2003-2008 Codejock Software\r\nPRODUCT-ID: " + "Codejock.Controls.ActiveX.v12.1" + "\r\n" + "VALIDATE-CODE: " + "<validate-code>" + "\r\n";

            XtremeTaskPanel.ITaskPanelGlobalSettings fpmTaskPanelGlobalSettings = new XtremeTaskPanel.TaskPanelGlobalSettingsClass();
            fpmTaskPanelGlobalSettings.License = "TaskPanel Control Copyright (c) 2003-2008 Codejock Software\r\nPRODUCT-ID: " + "Codejock.TaskPanel.ActiveX.v12.1" + "\r\n" + "VALIDATE-CODE: " + "<validate-code>" + "\r\n";
        }

    }
}

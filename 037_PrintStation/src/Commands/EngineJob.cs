using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml;
using Seagull.BarTender.Print;
using Seagull.BarTender.PrintServer;
using PrintStation.Support;
using PrintStation.UI.MessageResponse;
using PrintStation.UI.PrintWizard;

namespace PrintStation.Commands
{
    //
    // Runs the engine work of a browser command on the shared task manager (none when the engine
    // cannot start or is refused), then shows the messages the severity setting lets through.
    //
    static class EngineJob
    {
        //
        // Runs the work at once, with the wait cursor.
        //
        public static void RunNow(Func<TaskManager, Messages> work, string title, AppData appData)
        {
            TaskManager taskManager = TaskManagerSingleton.GetInstance();
            if (taskManager == null)
                return;
            Messages messages = null;
            Exception error = null;
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                messages = work(taskManager);
            }
            catch (Exception ex)
            {
                error = ex;
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
            ShowResult(title, messages, error, appData);
        }

        //
        // Shows the wizard over the owner grid: the first page, then the printing page, which runs
        // the work (made on the UI thread when printing starts) on a worker thread. The wizard is
        // taken off the grid when it ends either way.
        //
        public static void ShowWizard(Grid ownerGrid, PrintWizardPageItem firstPage, PrintingPage printingPage, string status, Func<Func<TaskManager, Messages>> getWork, string title, AppData appData)
        {
            PrintWizardWindow wizard = new PrintWizardWindow(ownerGrid);
            EventHandler remove = delegate { ownerGrid.Children.Remove(wizard); };
            wizard.WizardFinished += remove;
            wizard.WizardCanceled += remove;
            bool canceled = false;
            printingPage.CancelPrinting += delegate { canceled = true; printingPage.IPrintWizard.Cancel(); };
            printingPage.StartPrinting += delegate
            {
                printingPage.StatusMessage = status;
                TaskManager taskManager = TaskManagerSingleton.GetInstance();
                if (taskManager == null)
                {
                    printingPage.IPrintWizard.Cancel();
                    return;
                }
                Func<TaskManager, Messages> work = getWork();
                ThreadPool.QueueUserWorkItem(delegate
                {
                    Messages messages = null;
                    Exception error = null;
                    try
                    {
                        messages = work(taskManager);
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                    printingPage.Dispatcher.BeginInvoke(new Action(delegate
                    {
                        if (canceled)
                            return;
                        printingPage.PrintingIsDone = true;
                        ShowResult(title, messages, error, appData);
                    }));
                });
            };
            wizard.Add(firstPage);
            wizard.Add(printingPage);
            wizard.Show();
        }

        private static void ShowResult(string title, Messages messages, Exception error, AppData appData)
        {
            if (error != null)
            {
                string text = (error is XmlException) ? Localize.GetString("Message_CommandFileNotRunable") : error.Message;
                MessageBox.Show(Application.Current.MainWindow, text, Localize.GetString("Control_MainWindowTitle"));
                return;
            }
            MessagesWindow window = new MessagesWindow(title, messages, appData);
            if (window.HasMessages)
            {
                window.Owner = Application.Current.MainWindow;
                window.ShowDialog();
            }
        }
    }
}

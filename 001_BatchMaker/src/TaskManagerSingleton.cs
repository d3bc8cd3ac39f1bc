/*
 * Keeps one lazily created licensed task manager for the whole application and runs print server
 * tasks on it. Each builder below creates a task, whether an XML script print, a label format read
 * or a preview export, and hands it either to a wait dialog or to ExecuteTask. ExecuteTask starts
 * the engines if none is alive, points the first engine's windows at the parent form, queues the
 * task and blocks until it finishes. Instance creation, task execution and the timer callback all
 * lock on the idle timer object, so these steps never overlap. After each task the idle timer
 * restarts, and if it elapses before another task arrives, the engines are stopped.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Security.Policy;
using System.Windows.Forms;
using System.IO;
using System.Timers;

using Seagull.BarTender.PrintServer;
using Seagull.BarTender.PrintServer.Tasks;
using Seagull.BarTender.Print;
using System.Drawing;
using BatchMaker.Properties;

namespace BatchMaker
{
  class TaskManagerSingleton
  {
    public TaskManagerSingleton() { }
    /// <summary>
    /// Shared manager. GetInstance creates it on first use and returns the same object afterwards.
    /// </summary>
    private static LicensedTaskManager m_licencedTaskManager = null;
    /// <summary>
    /// Idle period in milliseconds: 180000 / 1000 = 180 seconds with no task before the engines are
    /// stopped.
    /// </summary>
    private static int m_timeout = 180000; //3 minutes
    /// <summary>
    /// The timer object also serves as the lock for manager access. It starts stopped and is
    /// started only at the end of ExecuteTask.
    /// </summary>
    private static System.Timers.Timer m_idleTimer = new System.Timers.Timer(m_timeout);

    /// <summary>
    /// Runs once, before any static member is used, so the elapsed handler is wired exactly once.
    /// </summary>
    static TaskManagerSingleton()
    {
      m_idleTimer.Elapsed += new ElapsedEventHandler(m_idleTimer_Elapsed);
    }

    /// <summary>
    /// Creation happens under the lock, so concurrent first callers get the same instance. The
    /// engines are not started here; ExecuteTask starts them.
    /// </summary>
    public static LicensedTaskManager GetInstance()
    {
      lock(m_idleTimer)
      {
        if (m_licencedTaskManager == null)
        {
          m_licencedTaskManager = new LicensedTaskManager();
        }

        return m_licencedTaskManager;
      }
    }

    /// <summary>
    /// Waits up to 1000 ms for the engines to stop, then disposes the task manager. Does nothing if
    /// no manager has been created.
    /// </summary>
    public static void DeleteInstance()
    {
      lock(m_idleTimer)
      {
        if (m_licencedTaskManager != null)
        {
          m_licencedTaskManager.TaskManager.Stop(1000, true);
          m_licencedTaskManager.TaskManager.Dispose();
        }
      }
    }

    /// <summary>
    /// Runs on a timer thread once the idle period passes. Because it takes the same lock as
    /// ExecuteTask, it waits for a running task to end instead of stopping engines mid-task. The
    /// timer is stopped first, so it fires only once per idle period. Any exception from stopping
    /// is ignored.
    /// </summary>
    static void m_idleTimer_Elapsed(object sender, ElapsedEventArgs e)
    {
      lock(m_idleTimer)
      {
        try
        {
          //Stop the timer
          m_idleTimer.Stop();

          //Stop the engines
          GetInstance().TaskManager.Stop(1000, true);
        }
        catch
        { }
      }
    }

    /// <summary>
    /// Interactive print. If the permission check fails it returns without printing or showing
    /// anything. Otherwise it prints with a wait dialog and shows the returned messages, filtered
    /// by the registry setting.
    /// </summary>
    public static void PrintXml(string xml, Form parentForm)
    {
      if (!SecuritySupport.HasPrintBatchPermission())
      {
        return;
      }

      // Get the messages type to show setting.
      PrintMessageTypesToShow printMessagesToShow = BatchPrintingSettings.LoadPrintMessagesToShowSetting();

      // Print the data.
      XMLScriptTask xmlScriptTask = PrintXml(xml, true, parentForm);

      // Determine if messages should be displayed
      if (xmlScriptTask != null)
      {
        // Holds only the messages that pass the severity filter below.
        List<PrintResultMessage> resultMessages = new List<PrintResultMessage>();

        string msgType = String.Empty;
        bool showMessage;

        // Errors always pass. Warnings pass under ErrorsWarnings or ErrorsWarningsInformation.
        // Information passes only under ErrorsWarningsInformation. For example, under
        // ErrorsWarnings the messages Error, Warning and Information add two rows. A message of
        // any other severity is never added.
        foreach (Seagull.BarTender.Print.Message message in xmlScriptTask.Messages)
        {
          showMessage = false;

          // Always show errors.
          if (message.Severity == MessageSeverity.Error)
          {
            msgType = "Error";
            showMessage = true;
          }

          // Show warnings if Errors, Warnings or Errors, Warnings, Information is selected.
          if (message.Severity == MessageSeverity.Warning)
          {
            // Show the message.
            if (printMessagesToShow == PrintMessageTypesToShow.ErrorsWarnings ||
              printMessagesToShow == PrintMessageTypesToShow.ErrorsWarningsInformation)
            {
              msgType = "Warning";
              showMessage = true;
            }
          }

          // Only show Information messages if Errors, Warnings, Information is selected.
          if (message.Severity == MessageSeverity.Information)
          {
            if (printMessagesToShow == PrintMessageTypesToShow.ErrorsWarningsInformation)
            {
              // Show the message.
              msgType = "Information";
              showMessage = true;
            }
          }

          if (showMessage == true)
          {
            // The ID gets a "#" prefix; an ID of 1300 is shown as "#1300".
            resultMessages.Add(new PrintResultMessage(message.Text, "#" + message.ID.ToString(), msgType));
          }
        }

        // Show the messages.
        if (resultMessages.Count > 0)
        {
          // Created only when at least one message passed the filter, so a print with nothing to
          // report shows no form.
          PrintResultForm printResultForm = new PrintResultForm();
          printResultForm.DataSource = resultMessages;

          // Show in center of parent if parent exists (modeless form)
          // or controlling dialog will be used (modal).
          printResultForm.StartPosition =
            parentForm == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
          // Modal, so this method returns only after the user closes the result form.
          printResultForm.ShowDialog(parentForm);
        }
      }
    }


    /// <summary>
    /// Runs the XML as a direct script with engine dialogs allowed. With the wait dialog, the task
    /// goes through TaskDialogForm; otherwise it goes straight to ExecuteTask. The task is returned
    /// so callers can read its Messages afterwards.
    /// </summary>
    public static XMLScriptTask PrintXml(string xml, bool showWaitDialog, Form parentForm)
    {
      XMLScriptTask xmlScriptTask = new XMLScriptTask(xml, XMLSourceType.Direct);

      if (showWaitDialog)
      {
        TaskDialogForm dialog = new TaskDialogForm(null, Resources.IdsPrintingDataPleaseWait, parentForm);
        dialog.Execute(xmlScriptTask, true);
      }
      else
      {
        TaskManagerSingleton.ExecuteTask(xmlScriptTask, true, parentForm);
      }

      return xmlScriptTask;
    }

    /// <summary>
    /// Reads label format data with engine dialogs off. The returned task carries the results.
    /// </summary>
    public static GetLabelFormatTask GetFormatData(string fileName, bool showWaitDialog, Form parentForm)
    {
      GetLabelFormatTask getLabelFormatTask = new GetLabelFormatTask(fileName);

      if (showWaitDialog)
      {
        TaskDialogForm dialog = new TaskDialogForm(Resources.IdsLoadingFormatData, Resources.IdsLoadingDataPleaseWait, parentForm);
        dialog.Execute(getLabelFormatTask, false);
      }
      else
      {
        TaskManagerSingleton.ExecuteTask(getLabelFormatTask, false, parentForm);
      }

      return getLabelFormatTask;
    }

    /// <summary>
    /// Exports a preview of the format as an image into the temp folder. Each named substring value
    /// is applied before the task runs.
    /// </summary>
    public static ExportPrintPreviewToFileTask GetFormatPreview(string fileName, string printer, List<NamedSubStringType> subStrings, string fileNameTemplate)
    {
      ExportPrintPreviewToFileTask exportPrintPreviewToFileTask = new ExportPrintPreviewToFileTask(
        fileName, Path.GetTempPath(), fileNameTemplate);

      if (subStrings != null)
      {
        foreach (NamedSubStringType namedSubString in subStrings)
        {
          exportPrintPreviewToFileTask.LabelFormat.SubStrings.SetSubString(namedSubString.Name, namedSubString.Value);
        }
      }

      // Copies and serialized labels are both forced to 1, so a single label is rendered.
      exportPrintPreviewToFileTask.LabelFormat.PrintSetup.IdenticalCopiesOfLabel = 1;
      exportPrintPreviewToFileTask.LabelFormat.PrintSetup.NumberOfSerializedLabels = 1;

      exportPrintPreviewToFileTask.IncludeBorder = false;
      exportPrintPreviewToFileTask.IncludeMargins = false;
      exportPrintPreviewToFileTask.BackgroundColor = SystemColors.ControlDark;
      // Preview images are rendered at 150 DPI without border or margins.
      exportPrintPreviewToFileTask.Resolution = new Resolution(150);
      // The printer is overridden only when one is given; a null or empty value keeps the format's
      // own printer.
      if(string.IsNullOrEmpty(printer) == false)
      {
        exportPrintPreviewToFileTask.LabelFormat.PrintSetup.PrinterName = printer;
      }

      TaskManagerSingleton.ExecuteTask(exportPrintPreviewToFileTask, false, null);

      return exportPrintPreviewToFileTask;
    }

    /// <summary>
    /// Builds the same preview as an XML script object graph rather than task properties, then
    /// serializes and runs it. The format is closed at the end of the job, and an existing image
    /// file is overwritten.
    /// </summary>
    public static XMLScriptTask GetFormatPreviewNew(string fileName, CommandItem commandItem, string fileNameTemplate)
    {
      XmlScript xmlScript = new XmlScript();
      xmlScript.Version = "2.0";
      xmlScript.Name = "GeneratePreview";
      xmlScript.noNamespaceSchemaLocation = "btxmlscript_internal_2.0.xsd";
      xmlScript.UnlockCode = "{00000000-0000-0000-0000-000000000000}";

      XmlScriptCommand xmlScriptCommand = new XmlScriptCommand();
      xmlScript.Commands = new XmlScriptCommand[] { xmlScriptCommand };

      FormatSetup formatSetup = new FormatSetup();
      xmlScriptCommand.FormatSetup = new FormatSetup[] { formatSetup };
      formatSetup.Format = new FormatType();
      formatSetup.Format.Value = fileName;

      XmlScriptCommandExportPreviewLabel exportPreviewLabel = new XmlScriptCommandExportPreviewLabel();
      xmlScriptCommand.ExportLabelToImage = new XmlScriptCommandExportPreviewLabel[] { exportPreviewLabel };

      // Copies the command's substrings, prompts and print setup while holding a lock on
      // commandItem. Other code that locks the same object cannot run during the copy.
      lock (commandItem)
      {
        // A null or empty list leaves the script's array unset instead of creating an empty one.
        if (commandItem.PrintCommand.NamedSubStrings != null && commandItem.PrintCommand.NamedSubStrings.Count > 0)
        {
          formatSetup.NamedSubStrings = new NamedSubStringType[commandItem.PrintCommand.NamedSubStrings.Count];
          for (int i = 0; i < commandItem.PrintCommand.NamedSubStrings.Count; i++)
          {
            formatSetup.NamedSubStrings[i] = commandItem.PrintCommand.NamedSubStrings[i];
          }
        }

        if (commandItem.PrintCommand.QueryPrompts != null && commandItem.PrintCommand.QueryPrompts.Count > 0)
        {
          formatSetup.QueryPrompts = new QueryPromptType[commandItem.PrintCommand.QueryPrompts.Count];
          for (int i = 0; i < commandItem.PrintCommand.QueryPrompts.Count; i++)
          {
            formatSetup.QueryPrompts[i] = commandItem.PrintCommand.QueryPrompts[i];
          }
        }

        // Only the printer and the paper tray are taken from the command's print setup.
        if (commandItem.PrintCommand.PrintSetup != null)
        {
          exportPreviewLabel.PrintSetup = new PrintSetupBasicType();
          exportPreviewLabel.PrintSetup.Printer = commandItem.PrintCommand.PrintSetup.Printer;
          exportPreviewLabel.PrintSetup.PaperTray = commandItem.PrintCommand.PrintSetup.PaperTray;
        }
      }

      Color backgroundColor = SystemColors.ControlDark;
      // Packs the colour with red in the low byte, then green, then blue. For example, R=1, G=2,
      // B=3 gives 1 + 2*256 + 3*65536 = 197121.
      exportPreviewLabel.BackgroundColor = backgroundColor.R | backgroundColor.G << 8 | backgroundColor.B << 16;
      exportPreviewLabel.Colors = "btColors24Bit";
      exportPreviewLabel.DPI = "150";
      exportPreviewLabel.FileNameTemplate = fileNameTemplate;
      exportPreviewLabel.Format = new FormatForReprintType();
      exportPreviewLabel.Format.CloseAtEndOfJob = true;
      exportPreviewLabel.Format.CloseAtEndOfJobSpecified = true;
      exportPreviewLabel.Format.Name = "Format1";
      exportPreviewLabel.Format.Value = fileName;
      exportPreviewLabel.ReturnImageInResponse = false;
      exportPreviewLabel.Folder = Path.GetTempPath();
      exportPreviewLabel.ImageFormatType = "png";
      exportPreviewLabel.Overwrite = true;
      exportPreviewLabel.Label = new PagesTypePageLabel();
      exportPreviewLabel.Label.JobPosition = 0;
      exportPreviewLabel.Label.Position = 1;
      exportPreviewLabel.HasObjectsData = false;
      exportPreviewLabel.HasObjectsDataSpecified = true;


      // Runs the serialized script with no engine dialogs and no parent window.
      string xml = XmlScript.Serialize(xmlScript);

      XMLScriptTask xmlScriptTask = new XMLScriptTask(xml, XMLSourceType.Direct);

      TaskManagerSingleton.ExecuteTask(xmlScriptTask, false, null);

      return xmlScriptTask;
    }

    /// <summary>
    /// Central runner for every task. The idle timer is stopped first so it cannot shut down the
    /// engines while a task is being prepared or run.
    /// </summary>
    public static void ExecuteTask(Seagull.BarTender.PrintServer.Tasks.Task task, bool showBartenderDialogs, Form parentForm)
    {
      lock (m_idleTimer)
      {
        //Stop idle timer, task is being run
        m_idleTimer.Stop();

        LicensedTaskManager licensedTaskManager = TaskManagerSingleton.GetInstance();
        // Engines start only when none is alive: on first use, or after the idle timer has stopped
        // them.
        if (licensedTaskManager.TaskManager.TaskEngines.AliveCount == 0)
        {
          //Start engines
          licensedTaskManager.Start();
        }

        //In order for controlling dialogs to be displayed
        //in the right spot, need to set parent window and TopMost property.
        if (parentForm == null)
        {
          // Only engine 0 is configured. With no parent form, the engine window has no owner and
          // is made top-most whenever its dialogs are shown. With a parent, it is owned by that
          // form's handle instead.
          licensedTaskManager.TaskManager.TaskEngines[0].ParentWindow = IntPtr.Zero;
          licensedTaskManager.TaskManager.TaskEngines[0].TopMost = showBartenderDialogs;
        }
        else
        {
          licensedTaskManager.TaskManager.TaskEngines[0].ParentWindow = parentForm.Handle;
          licensedTaskManager.TaskManager.TaskEngines[0].TopMost = false;
        }
        // Task dialogs are visible only when requested; otherwise the engine shows no windows.
        licensedTaskManager.TaskManager.TaskEngines[0].VisibleWindows = showBartenderDialogs ? VisibleWindows.Tasks : VisibleWindows.None;

        // A timeout of -1 waits until the task is done. The lock is held for the whole wait, so
        // tasks run one at a time.
        licensedTaskManager.TaskManager.TaskQueue.QueueTaskAndWait(task, -1);

        //Task is done, stop the engines if none follows within the idle period
        m_idleTimer.Start();
      }
    }
  }
}

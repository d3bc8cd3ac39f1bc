using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace BatchMaker
{
  /// <summary>
  /// Wait dialog: shows its message while a task runs through TaskManagerSingleton on a worker
  /// thread, and closes when the task ends. An exception of the task is thrown on to the caller.
  /// </summary>
  class TaskDialogForm : Form
  {
    private Form m_parentForm;
    private Exception m_error;

    public TaskDialogForm(string title, string message, Form parentForm)
    {
      m_parentForm = parentForm;
      Text = title ?? Application.ProductName;
      FormBorderStyle = FormBorderStyle.FixedDialog;
      ControlBox = false;
      ShowInTaskbar = false;
      StartPosition = parentForm == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
      ClientSize = new Size(320, 70);
      Controls.Add(new Label { Text = message, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
    }

    public void Execute(Seagull.BarTender.PrintServer.Tasks.Task task, bool showBartenderDialogs)
    {
      Shown += delegate
      {
        Thread worker = new Thread(delegate()
        {
          try
          {
            TaskManagerSingleton.ExecuteTask(task, showBartenderDialogs, m_parentForm);
          }
          catch (Exception ex)
          {
            m_error = ex;
          }
          BeginInvoke(new MethodInvoker(Close));
        });
        worker.Start();
      };
      using (this)
        ShowDialog(m_parentForm);
      if (m_error != null)
        throw m_error;
    }
  }
}

using System;
using System.IO;
using System.Windows.Forms;

namespace BatchMaker
{
  /// <summary>
  /// Prints the batch script named on the command line and shows the print results.
  /// </summary>
  static class Program
  {
    [STAThread]
    static void Main(string[] args)
    {
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      GeneralPreferences.LoadFromRegistry();

      try
      {
        if (SecuritySupport.HasRunPermission())
        {
          if (args.Length == 1)
            TaskManagerSingleton.PrintXml(File.ReadAllText(args[0]), null);
          else
            MessageBox.Show("Usage: BatchMaker.exe <batch file>", Application.ProductName);
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, Application.ProductName);
      }
      finally
      {
        TaskManagerSingleton.DeleteInstance();
        SecuritySupport.Cleanup();
      }
    }
  }
}

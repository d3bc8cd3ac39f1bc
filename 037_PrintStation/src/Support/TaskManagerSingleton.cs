using System;
using System.Text;
using System.Windows;
using Seagull.BarTender.PrintServer;


namespace PrintStation.Support
{
  /// <summary>
  /// Holds one licensed engine for the whole process; callers must handle a null result from
  /// GetInstance.
  /// </summary>
  class TaskManagerSingleton
  {
    /// <summary>  
    /// Use the parent window to make sure the modal dialog gets centered properly.  
    /// </summary>  
    public static IntPtr ParentWindow { get;  set; }

    private const string RequiredVersion = "9.2";

    /// <summary>
    /// Gets the current shared TaskManager.
    /// </summary>
    /// <returns>The shared TaskManager if successful a null reference otherwise.</returns>
    public static TaskManager GetInstance()
    {
      // Create the shared TaskManager if necessary.
      if (_licencedTaskManager == null)
      {
        try
        {
          // Create the TaskManager using this window as the parent so that modal dialog boxes are centered over this window.
          LicensedTaskManager licensedTaskManager = new LicensedTaskManager();
          // Starts a single engine, which is why only TaskEngines[0] is configured.
          licensedTaskManager.Start(1);
          licensedTaskManager.TaskManager.TaskEngines[0].ParentWindow = ParentWindow;
          licensedTaskManager.TaskManager.TaskEngines[0].VisibleWindows = Seagull.BarTender.Print.VisibleWindows.No;

          // Make sure the engine version is the same as this application... This is NEEDED to ensure that the data models match between versions.
          if (!licensedTaskManager.IsVersionOrBetter(RequiredVersion))
          {
            string caption = Localize.GetString("Control_MainWindowTitle");
            string message = String.Format(Localize.GetString("Message_InvalidBarTenderVersion"), licensedTaskManager.TaskManager.EngineVersion, RequiredVersion);
            MessageBox.Show(Application.Current.MainWindow, message, caption);

            // Stored first so DeleteInstance stops and disposes this rejected engine and clears
            // the field, letting a later call try again.
            _licencedTaskManager = licensedTaskManager;
            DeleteInstance();

            return null;
          }

          _licencedTaskManager = licensedTaskManager;
        }
        catch (Exception ex)
        {
          string message = Localize.GetString("Message_CantStartBarTender");
          string caption = Localize.GetString("Control_MainWindowTitle");

          message = String.Format(message, ex.Message);
          MessageBox.Show(Application.Current.MainWindow, message, caption);

          // The field stays null here, so the next call tries to start the engine again.
          return null;
        }
      }

      return _licencedTaskManager.TaskManager;
    }
    
    /// <summary>
    /// Deletes the current shared TaskManager.
    /// </summary>
    public static void DeleteInstance()
    {
      if (_licencedTaskManager != null)
      {
        // Waits up to 1000 ms for the engine to stop before it is disposed.
        _licencedTaskManager.TaskManager.Stop(1000, true);
        _licencedTaskManager.TaskManager.Dispose();
        _licencedTaskManager = null;
      }
    }


    private static LicensedTaskManager _licencedTaskManager = null;
  }
}

using System;
using System.Diagnostics;
using System.ServiceProcess;

namespace Maestro.Service
{
  public static class SpoolerWatcher
  {
    #region Private Data Members
    private static int _spoolerProcessID = 0;
    private static bool _serviceRestarting = false;
    #endregion

    #region Public Methods
    /// <summary>
    /// Checks whether the spooler process was restarted and, if so,
    /// restarts the service.
    /// </summary>
    public static void CheckForSpoolerRestart()
    {
      if (_serviceRestarting)
        return;

      // check if the spooler process is running
      // if it is initialize the processID variable
      // if it changes restart the printer system
      Process[] spoolerProcess = Process.GetProcessesByName("spoolsv");
      if (spoolerProcess.Length > 0)
      {
        // 0 means no id has been recorded yet, and the first id seen is only stored.
        if (_spoolerProcessID != 0)
        {
          // if the process was restarted restart the printer system
          if (_spoolerProcessID != spoolerProcess[0].Id)
          {
            // The flag is never cleared, so at most one restart is requested per process lifetime.
            _serviceRestarting = true;
            RestartService();
          }
        }
        else
        {
          _spoolerProcessID = spoolerProcess[0].Id;
        }
      }
      else
      {
        // -1 never matches a real process id. A spooler that was absent, including on the first
        // check, and then starts is treated as restarted.
        _spoolerProcessID = -1;
      }
    }

    #endregion

    #region Private Methods
    /// <summary>
    /// If the spooler process was restarted this method is called
    /// to restart the Maestro service.
    /// </summary>
    private static void RestartService()
    {
      try
      {
        Process.Start(Identity.Component.ServicePath, "/restart");
      }
      catch (Exception e)
      {
        if (MaestroService.TraceLevelSwitch.TraceError)
          Trace.TraceError("PrintOverseer.RestartService   Exception: {0}\n", e.Message);
      }
    }
    #endregion
  }
}

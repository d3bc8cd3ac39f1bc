using System;
using Microsoft.Win32;

namespace BatchMaker
{
  public enum PrintMessageTypesToShow
  {
    Errors,
    ErrorsWarnings,
    ErrorsWarningsInformation
  }

  /// <summary>
  /// Reads and writes the message filter setting as a string value under HKEY_LOCAL_MACHINE.
  /// </summary>
  static class BatchPrintingSettings
  {
    // The base SubKey used for the application settings.
    private const string BatchMakerSubKey = @"SOFTWARE\Seagull Scientific\Batch Maker";

    // Setting names
    private const string MessageTypesToShowName = @"Messages To Show";

    // Default Settings
    private const PrintMessageTypesToShow DefaultPrintMessagesToShowSetting = PrintMessageTypesToShow.ErrorsWarnings;

    // Registry access lock.
    private static object registrySyncObject = new object();

    /// <summary>
    /// Loads Print Messages To Show Setting from registry.
    /// </summary>
    /// <returns></returns>
    public static PrintMessageTypesToShow LoadPrintMessagesToShowSetting()
    {
      // Create setting to show default value to read errors.
      // Set to show errors and warnings.
      PrintMessageTypesToShow setting = PrintMessageTypesToShow.ErrorsWarnings;

      RegistryKey localMachineKey = Registry.LocalMachine;

      // The lock serialises registry access within this process only.
      lock (registrySyncObject)
      {
        // try to get the key.
        RegistryKey setupKey = localMachineKey.OpenSubKey(BatchMakerSubKey);
        if (setupKey != null)
        {
          // if exists - load settings.
          string value = setupKey.GetValue(
            MessageTypesToShowName, // key name
            DefaultPrintMessagesToShowSetting.ToString()) as string; // default value
          try
          {
            // A missing value parses the default name. A non-string or unknown value makes Parse
            // throw, and the setting then stays ErrorsWarnings. A numeric string outside the enum
            // is accepted without error.
            setting = (PrintMessageTypesToShow)Enum.Parse(typeof(PrintMessageTypesToShow), value);
          }
          catch (Exception)
          {
            // Intentionally left blank
          }
        }
      }

      return setting;
    }

    /// <summary>
    /// Saves Print Messages To Show Setting to registry.
    /// </summary>
    /// <param name="setting"></param>
    public static void SavePrintMessagesToShowSetting(PrintMessageTypesToShow setting)
    {
      RegistryKey localMachineKey = Registry.LocalMachine;

      lock (registrySyncObject)
      {
        RegistryKey setupKey = localMachineKey.CreateSubKey(BatchMakerSubKey);
        if (setupKey != null)
        {
          // Save setting to registry.
          setupKey.SetValue(MessageTypesToShowName, setting.ToString(), RegistryValueKind.String);
        }
      }
    }
  }
}

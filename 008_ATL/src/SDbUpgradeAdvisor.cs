using System;
using Seagull.BtSystem;

/// <summary>
/// A collection of static methods that provide enable upgrading the BarTender system database.
/// </summary>
internal class SDbUpgradeAdvisor : IDisposable
{
  /// <summary>
  /// Determines whether the upgrade advisor is enabled.
  /// </summary>
  /// <returns>True if enabled, false otherwise.</returns>
  public static bool IsEnabled()
  {
    // Enabled means only that server properties could be fetched right now; nothing is cached.
    try
    {
      if (SDSInterfaceHelper.ServerProperties != null)
      {
        return true;
      }
    }
    catch (Exception e)
    {
    }
    return false;
  }

  /// <summary>
  /// Determines if a database upgrade is required.
  /// </summary>
  /// <returns>True if an upgrade is required, false otherwise.</returns>
  public static bool IsUpgradeRequired()
  {
    // If the service is unavailable or the remote call throws, the answer is false, which reads as
    // "no upgrade needed".
    try
    {
      Seagull.BtSystem.IServerProperties serverProperties = SDSInterfaceHelper.ServerProperties;
      if (serverProperties == null)
      {
        return false;
      }
      return serverProperties.IsDbUpgradeRequired( null );
    }
    catch (Exception e)
    {
    }
    return false;
  }

  #region IDisposable Members

  protected virtual void Dispose( bool disposing )
  {
  }

  public void Dispose()
  {
    Dispose( true );
    GC.SuppressFinalize( this );
  }
  #endregion
}

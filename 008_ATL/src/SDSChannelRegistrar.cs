/*
 * Registers a secure IPC client channel for .NET Remoting once per process, from the static
 * constructor, so that remote service calls can reach the server. The registration runs the first
 * time the type is used; SDSInterfaceHelper creates an instance in a static field, which triggers
 * it. Disposing any instance unregisters the static channel fields, so the effect is process-wide.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Channels;
using Seagull.BtSystem;

/// <summary>
/// A singleton class that registers clients to transfer BarTender messages via IPC.
/// </summary>
class SDSChannelRegistrar : IDisposable
{
  static System.Runtime.Remoting.Channels.Ipc.IpcChannel m_ipcChannel;
  static System.Runtime.Remoting.Channels.Tcp.TcpChannel m_tcpChannel;
  /// <summary>
  /// Static field initializers run before the static constructor body, so this instance already
  /// exists when RegisterChannel reads the timeout.
  /// </summary>
  static Seagull.BtSystem.Settings m_settings = new Settings();

  static SDSChannelRegistrar()
  {
    m_ipcChannel = null;
    m_tcpChannel = null;
    RegisterChannel();
  }

  /// <summary>
  /// Returns false if creating or registering the channel throws, because the exception is caught.
  /// The static constructor ignores the result.
  /// </summary>
  private static bool RegisterChannel()
  {
    System.Collections.IDictionary ipcProperties = null;
    bool status = true;

    try
    {
      m_ipcChannel = new System.Runtime.Remoting.Channels.Ipc.IpcChannel();
      if (m_ipcChannel != null)
      {
        // Add this so that we can support secure communications with the service.
        ipcProperties = new System.Collections.Hashtable();
        // With "secure" set to true and the impersonation level set to Impersonation, the server
        // can act under the caller's identity.
        ipcProperties["name"] = "ipc";
        ipcProperties["secure"] = true;
        ipcProperties["connectionTimeout"] = m_settings.IpcChannelConnectionTimeout;
        ipcProperties["tokenImpersonationLevel"] = System.Security.Principal.TokenImpersonationLevel.Impersonation;

        System.Runtime.Remoting.Channels.ChannelServices.RegisterChannel(new System.Runtime.Remoting.Channels.Ipc.IpcClientChannel(ipcProperties, null), false);
      }
      else
      {
        status = false;
      }
    }
    catch (Exception e)
    {
      status = false;
    }

    return status;
  }

  /// <summary>
  /// Each non-null channel is unregistered and set to null, so a second call does nothing. Any
  /// exception makes the method return false.
  /// </summary>
  private static bool UnregisterChannel()
  {
    bool status = true;
    try
    {
      if (m_ipcChannel != null)
      {
        ChannelServices.UnregisterChannel(m_ipcChannel);
        m_ipcChannel = null;
      }

      if (m_tcpChannel != null)
      {
        ChannelServices.UnregisterChannel(m_tcpChannel);
        m_tcpChannel = null;
      }
    }
    catch (Exception e)
    {
      status = false;
    }
    return status;
  }

  /// <summary>
  /// Only the disposing path unregisters. There is no finalizer, so the false branch never runs
  /// from garbage collection.
  /// </summary>
  protected virtual void Dispose( bool disposing )
  {
    if ( disposing )
    {
      UnregisterChannel();
    }
  }
  #region IDisposable Members

  public void Dispose()
  {
    Dispose(true);
    System.GC.SuppressFinalize(this);
  }

  #endregion

}

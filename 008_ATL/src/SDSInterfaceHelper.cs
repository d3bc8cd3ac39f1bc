using System;
using System.Runtime.Remoting.Channels;

internal class SDSInterfaceHelper : IDisposable
{
  /// <summary>
  /// Creating the registrar here runs its static constructor, so the IPC channel is registered
  /// before DataService is first read.
  /// </summary>
  static SDSChannelRegistrar m_registrar = new SDSChannelRegistrar();
  static Seagull.BtSystem.Settings m_settings = new Seagull.BtSystem.Settings();

  public static Seagull.BtSystem.IDataServices DataService
  {
    get
    {
      Seagull.BtSystem.IDataServices cdsr = null;
      try
      {
        cdsr = ( Seagull.BtSystem.IDataServices )Activator.GetObject( typeof( Seagull.BtSystem.IDataServices ),
            "ipc://" + m_settings.IpcPortDataService + "/" + m_settings.DataServiceSingleton );
      }
      catch(Exception e)
      {
      }

      return cdsr;
    }
  }

  public static Seagull.BtSystem.IServerProperties ServerProperties
  {
    get
    {
      Seagull.BtSystem.IServerProperties serverProperties = null;
      try
      {
        serverProperties = GetSDSObject<Seagull.BtSystem.IServerProperties>();
      }
      catch(Exception e)
      {
      }

      return serverProperties;
    }
  }

  public static Seagull.BtSystem.IMessageLog MessageLog
  {
    get
    {
      Seagull.BtSystem.IMessageLog messageLog = null;
      try
      {
        messageLog = GetSDSObject<Seagull.BtSystem.IMessageLog>();
      }
      catch(Exception e)
      {
      }

      return messageLog;
    }
  }

  public static Seagull.BtSystem.IBtPrintJob BtPrintJob
  {
    get
    {
      Seagull.BtSystem.IBtPrintJob btPrintJob = null;
      try
      {
        btPrintJob = GetSDSObject<Seagull.BtSystem.IBtPrintJob>();
      }
      catch(Exception e)
      {
      }

      return btPrintJob;
    }
  }

  /// <summary>
  /// Each call fetches a new DataService proxy. Any T other than the three listed interfaces
  /// returns null. The cast goes through object because a generic T cannot be cast directly from
  /// the interface types.
  /// </summary>
  static T GetSDSObject<T>() where T : class
  {
    T item = null;

    Seagull.BtSystem.IDataServices DataService = SDSInterfaceHelper.DataService;
    if ( DataService == null )
    {
      return item;
    }
    if ( typeof( T ) == typeof( Seagull.BtSystem.IServerProperties ) )
    {
      // If these remote calls throw, the exception reaches the calling property getter, which
      // catches it and returns null.
      item = ( T )( object )DataService.GetProperties();
    }
    else if ( typeof( T ) == typeof( Seagull.BtSystem.IMessageLog ) )
    {
      item = ( T )( object )DataService.GetMessageLog();
    }
    else if ( typeof( T ) == typeof( Seagull.BtSystem.IBtPrintJob ) )
    {
      item = ( T )( object )DataService.GetBtPrintJob();
    }

    return item;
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

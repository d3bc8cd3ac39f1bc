using System;
using Seagull.BtSystem;

class SDSInterfaceHelper : System.IDisposable
{
	public SDSInterfaceHelper ()
	{
	}
	
	protected virtual void Dispose    ([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool  disposing) {
	}

	public void Dispose    () {
		Dispose(true);
		System.GC.SuppressFinalize(this);
	}

	static SDSChannelRegistrar m_registrar = new SDSChannelRegistrar();
	static Settings m_settings = new Settings();
	
	public static Seagull.BtSystem.IDataServices DataService
	{
		get
		{
			Seagull.BtSystem.IDataServices o = null ;
			
			try
			{
				o = (Seagull.BtSystem.IDataServices)System.Activator.GetObject(typeof(Seagull.BtSystem.IDataServices), "ipc://" + SDSInterfaceHelper.m_settings.IpcPortDataService + "/" + SDSInterfaceHelper.m_settings.DataServiceSingleton ) ;
			}
			catch (System.Exception)
			{
			}
			
			return o ;
		}
	}
	
	public static Seagull.BtSystem.IServerProperties ServerProperties
	{
		get
		{
			Seagull.BtSystem.IServerProperties o = null ;
			
			try
			{
				o = GetServerPropertiesInterface() ;
			}
			catch (System.Exception)
			{
			}
			
			return o ;
		}
	}
	
	public static Seagull.BtSystem.IMessageLog MessageLog
	{
		get
		{
			Seagull.BtSystem.IMessageLog o = null ;
			
			try
			{
				o = GetMessageLogInterface() ;
			}
			catch (System.Exception)
			{
			}
			
			return o ;
		}
	}
	
	public static Seagull.BtSystem.IBtPrintJob BtPrintJob
	{
		get
		{
			Seagull.BtSystem.IBtPrintJob o = null ;
			
			try
			{
				o = GetBtPrintJobInterface() ;
			}
			catch (System.Exception)
			{
			}
			
			return o ;
		}
	}
	
	private static Seagull.BtSystem.IServerProperties GetServerPropertiesInterface()
	{
		Seagull.BtSystem.IServerProperties o = null ;
		
		Seagull.BtSystem.IDataServices dataServices = SDSInterfaceHelper.DataService ;
		
		// A null DataService, whether GetObject failed or returned nothing, ends the lookup with
		// null.
		if (dataServices == null)
		{
			return o ;
		}
		
		// Both operands are the same type, so this test is always true and the method always
		// returns GetProperties(); the other branches never run.
		if ((typeof(Seagull.BtSystem.IServerProperties)) == (typeof(Seagull.BtSystem.IServerProperties)))
		{
			o = dataServices.GetProperties() ;
		}
		else
		{
			if ((typeof(Seagull.BtSystem.IServerProperties)) == (typeof(Seagull.BtSystem.IMessageLog)))
			{
				o = (Seagull.BtSystem.IServerProperties)(object)dataServices.GetMessageLog() ;
			}
			else
			{
				if ((typeof(Seagull.BtSystem.IServerProperties)) == (typeof(Seagull.BtSystem.IBtPrintJob)))
				{
					o = (Seagull.BtSystem.IServerProperties)(object)dataServices.GetBtPrintJob() ;
				}
			}
		}
		
		return o ;
	}
	
	private static Seagull.BtSystem.IMessageLog GetMessageLogInterface()
	{
		Seagull.BtSystem.IMessageLog o = null ;
		
		Seagull.BtSystem.IDataServices dataServices = SDSInterfaceHelper.DataService ;
		
		if (dataServices == null)
		{
			return o ;
		}
		
		if ((typeof(Seagull.BtSystem.IMessageLog)) == (typeof(Seagull.BtSystem.IServerProperties)))
		{
			o = (Seagull.BtSystem.IMessageLog)(object)dataServices.GetProperties() ;
		}
		else
		{
			// Only this branch can match, so the result is always GetMessageLog().
			if ((typeof(Seagull.BtSystem.IMessageLog)) == (typeof(Seagull.BtSystem.IMessageLog)))
			{
				o = dataServices.GetMessageLog() ;
			}
			else
			{
				if ((typeof(Seagull.BtSystem.IMessageLog)) == (typeof(Seagull.BtSystem.IBtPrintJob)))
				{
					o = (Seagull.BtSystem.IMessageLog)(object)dataServices.GetBtPrintJob() ;
				}
			}
		}
		
		return o ;
	}
	
	private static Seagull.BtSystem.IBtPrintJob GetBtPrintJobInterface()
	{
		Seagull.BtSystem.IBtPrintJob o = null ;
		
		Seagull.BtSystem.IDataServices dataServices = SDSInterfaceHelper.DataService ;
		
		if (dataServices == null)
		{
			return o ;
		}
		
		if ((typeof(Seagull.BtSystem.IBtPrintJob)) == (typeof(Seagull.BtSystem.IServerProperties)))
		{
			o = (Seagull.BtSystem.IBtPrintJob)(object)dataServices.GetProperties() ;
		}
		else
		{
			if ((typeof(Seagull.BtSystem.IBtPrintJob)) == (typeof(Seagull.BtSystem.IMessageLog)))
			{
				o = (Seagull.BtSystem.IBtPrintJob)(object)dataServices.GetMessageLog() ;
			}
			else
			{
				// Only this branch can match, so the result is always GetBtPrintJob().
				if ((typeof(Seagull.BtSystem.IBtPrintJob)) == (typeof(Seagull.BtSystem.IBtPrintJob)))
				{
					o = dataServices.GetBtPrintJob() ;
				}
			}
		}
		
		return o ;
	}
}

/*
 * Static entry points that log message XML and label images to the data service and read its
 * server properties, each reaching the service through SDSInterfaceHelper. The logging calls
 * report failure by returning false or by doing nothing, never by throwing.
 */
using System;
using System.Runtime.InteropServices;
using Seagull.BtSystem;

class SMsgDataServices : System.IDisposable
{
	public SMsgDataServices    () {
	}
	
	protected virtual void Dispose    ([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool  disposing) {
	}

	public void Dispose    () {
		Dispose(true);
		System.GC.SuppressFinalize(this);
	}
	
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public unsafe static bool LogMessageXml(char* xml) {
		// Reads a null-terminated UTF-16 string from native memory; a null pointer becomes a null
		// string, which is passed on as is.
		System.IntPtr ptr = new System.IntPtr((void*)xml);
		return LogMessageXml(System.Runtime.InteropServices.Marshal.PtrToStringUni(ptr));
	}
	
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public static bool LogMessageXml(string xml)
	{
		try
		{
			Seagull.BtSystem.IMessageLog messageLog = SDSInterfaceHelper.MessageLog ;
			
			if (messageLog == null)
			{
				return false ;
			}
			
			messageLog.LogMessageXml(xml, null) ;
		}
		catch (System.Exception)
		{
			return false ;
		}
		
		return true ;
	}
	
	public static void LogLabelImage(System.Guid printJobGuid, byte[] image, string imageFormatType, int pageNumber, int labelNumber)
	{
		try
		{
			Seagull.BtSystem.IBtPrintJob printJob = SDSInterfaceHelper.BtPrintJob ;
			
			if (printJob == null)
			{
				return ;
			}
			
			printJob.LogLabelImage(printJobGuid, image, imageFormatType, pageNumber, labelNumber, null) ;
		}
		catch (System.Exception)
		{
		}
	}
	
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public static bool IsEnabled()
	{
		try
		{
			// True only when a print-job proxy can be obtained.
			if (SDSInterfaceHelper.BtPrintJob != null)
			{
				return true ;
			}
		}
		catch (System.Exception)
		{
		}
		
		return false ;
	}
	
	public static Seagull.BtSystem.XmlDataService GetServerProperties()
	{
		// Unlike the logging calls, this method has no catch, so errors from the remote call or
		// from deserialization reach the caller.
		Seagull.BtSystem.IServerProperties serverProperties = SDSInterfaceHelper.ServerProperties ;
		
		if (serverProperties == null)
		{
			return null ;
		}
		
		return Seagull.BtSystem.XmlDataService.Deserialize(serverProperties.GetServiceProperties(false, 0, null)) ;
	}
}

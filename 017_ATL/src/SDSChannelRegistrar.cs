using System;
using System.Collections;
using System.Security.Principal;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Channels.Tcp;

using Seagull.BtSystem;

class SDSChannelRegistrar : IDisposable
{
    private static IpcChannel m_ipcChannel = null;

    private static TcpChannel m_tcpChannel = null;

    private static Seagull.BtSystem.Settings m_settings = new Seagull.BtSystem.Settings();

	public SDSChannelRegistrar    ()
	{
	}
	
	protected virtual void Dispose    ([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool  disposing) {
		if (disposing) {
			UnregisterChannel();
		}
	}

	public void Dispose    () {
		Dispose(true);
		System.GC.SuppressFinalize(this);
	}

    //===========================================================================
    //  FUNCTION: static fRegisterChannel
    //
    //  Register remoting channel
    //===========================================================================
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    static bool RegisterChannel()
    {
        IDictionary properties = null;
        bool retVal = true;

        // Any exception during creation or registration is turned into a false return instead of
        // propagating; for example, ChannelServices throws if a channel with the same name is
        // already registered.
        try
        {
            m_ipcChannel = new IpcChannel();

            if (m_ipcChannel != null)
            {
                // The client channel is named "ipc", asks for a secure connection with a timeout
                // taken from Settings, and lets the server impersonate the caller's token.
                properties = new Hashtable();
                properties["name"] = "ipc";
                properties["secure"] = true;
                properties["connectionTimeout"] = m_settings.IpcChannelConnectionTimeout;
                properties["tokenImpersonationLevel"] = TokenImpersonationLevel.Impersonation;
                ChannelServices.RegisterChannel(new IpcClientChannel(properties, null), false);
            }
            else
            {
                retVal = false;
            }
        }
        catch (Exception)
        {
            retVal = false;
        }

        return retVal;
    }
    //===========================================================================
    //  FUNCTION: static fUnregisterChannel
    //
    //  Unregister remoting channel
    //===========================================================================
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    static bool UnregisterChannel()
    {
        bool retVal = true;

        try
        {
            // Each field is cleared after it is unregistered, so a second call finds both fields
            // null and returns true without touching ChannelServices.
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
        catch (Exception)
        {
            retVal = false;
        }
        
        return retVal;
    }

	static SDSChannelRegistrar()
	{
		RegisterChannel() ;
	}
}

/*
 * Wraps one lazily created, process-wide SecurityManager behind static calls. Every member except
 * Cleanup first creates the manager if m_manager is null, always turning InteractiveSession on,
 * and then reads a setting from it or forwards a call to it. Instances hold no state of their own,
 * so disposing one leaves the shared manager untouched; Cleanup is the only member that disposes
 * it.
 */
using System;
using Seagull.Security;

class SSecurityManagerWrapper : System.IDisposable
{
	public SSecurityManagerWrapper ()
	{
	}
	
	protected virtual void Dispose    ([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool  disposing) {
	}

	public void Dispose    () {
		Dispose(true);
		System.GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Shared by all static members; it stays null until the first call to any member other than
	/// Cleanup.
	/// </summary>
	static Seagull.Security.SecurityManager m_manager = null;
	
	public static Seagull.Security.EncryptionKey EncryptionKey()
	{
		if (m_manager == null)
		{
			m_manager = new Seagull.Security.SecurityManager() ;
			m_manager.InteractiveSession = true ;
		}
		
		if ((Seagull.Security.SecurityManager)m_manager == null)
		{
			return null ;
		}
		
		return m_manager.ActiveFormatEncryptionKey ;
	}
	
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public static bool EncryptLabelFormats()
	{
		// The flag is read from the shared manager at call time, with no caching in this class.
		if (m_manager == null)
		{
			m_manager = new Seagull.Security.SecurityManager() ;
			m_manager.InteractiveSession = true ;
		}
		
		if ((Seagull.Security.SecurityManager)m_manager == null)
		{
			return false ;
		}
		
		return m_manager.EncryptLabelFormats ;
	}
	
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public static bool AllowLoginOverride()
	{
		if (m_manager == null)
		{
			m_manager = new Seagull.Security.SecurityManager() ;
			m_manager.InteractiveSession = true ;
		}
		
		if ((Seagull.Security.SecurityManager)m_manager == null)
		{
			return false ;
		}
		
		return m_manager.AllowLoginOverride ;
	}
	
	public static System.Collections.ObjectModel.ReadOnlyCollection<Seagull.Security.EncryptionKey> FormatEncryptionKeys()
	{
		if (m_manager == null)
		{
			m_manager = new Seagull.Security.SecurityManager() ;
			m_manager.InteractiveSession = true ;
		}
		
		if ((Seagull.Security.SecurityManager)m_manager == null)
		{
			return null ;
		}
		
		return m_manager.FormatEncryptionKeys ;
	}
	
	public static void Cleanup()
	{
		if (m_manager != null)
		{
			// Cleanup leaves m_manager set, so a later call reaches the same disposed instance
			// rather than creating a new one.
			System.IDisposable disposable = (System.IDisposable)(Seagull.Security.SecurityManager)m_manager ;
			
			if (disposable != null)
			{
				disposable.Dispose() ;
			}
		}
	}
	
	public static void SetParentWindow(System.IntPtr parentWindow)
	{
		if (m_manager == null)
		{
			m_manager = new Seagull.Security.SecurityManager() ;
			m_manager.InteractiveSession = true ;
		}
		
		if ((Seagull.Security.SecurityManager)m_manager != null)
		{
			m_manager.ParentWindow = parentWindow ;
		}
	}
	
	public static void SetInteractiveSession([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool  bSet)
	{
		// On the first call the manager is still created with InteractiveSession true and then set
		// to bSet at once, so the final value is always bSet.
		if (m_manager == null)
		{
			m_manager = new Seagull.Security.SecurityManager() ;
			m_manager.InteractiveSession = true ;
		}
		
		if ((Seagull.Security.SecurityManager)m_manager != null)
		{
			m_manager.InteractiveSession = bSet ;
		}
	}
	
	public static void AllowImpersonation()
	{
		if (m_manager == null)
		{
			m_manager = new Seagull.Security.SecurityManager() ;
			m_manager.InteractiveSession = true ;
		}
		
		if ((Seagull.Security.SecurityManager)m_manager != null)
		{
			m_manager.AllowImpersonation() ;
		}
	}
	
	public static void Revert()
	{
		if (m_manager == null)
		{
			m_manager = new Seagull.Security.SecurityManager() ;
			m_manager.InteractiveSession = true ;
		}
		
		if ((Seagull.Security.SecurityManager)m_manager != null)
		{
			m_manager.Revert() ;
		}
	}
	
	/// <summary>
	/// Forwards to the manager; any exception it raises propagates, since no member of this class
	/// catches.
	/// </summary>
	public static void RefreshEditionInformation()
	{
		if (m_manager == null)
		{
			m_manager = new Seagull.Security.SecurityManager() ;
			m_manager.InteractiveSession = true ;
		}
		
		if ((Seagull.Security.SecurityManager)m_manager != null)
		{
			m_manager.RefreshEditionInformation() ;
		}
	}
	
	/// <summary>
	/// Uses the same lazy creation as the public members and returns the shared manager.
	/// </summary>
	private static Seagull.Security.SecurityManager GetManager()
	{
		if (m_manager == null)
		{
			m_manager = new Seagull.Security.SecurityManager() ;
			m_manager.InteractiveSession = true ;
		}
		
		return m_manager ;
	}
}

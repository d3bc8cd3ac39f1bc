/*
 * Shares one process-wide SecurityManager through static methods. Each method creates it lazily
 * with InteractiveSession set to true if it does not exist yet, then reads a setting or forwards a
 * call. Because the instance is shared, anything set on it, such as the parent window or the
 * interactive flag, applies to all later calls. Cleanup disposes it.
 */
using System;
using System.Collections.ObjectModel;
using Seagull.Security;

class SSecurityManagerWrapper : IDisposable
{
  // The object that can be used to encrypt/decrypt format files.
  static SecurityManager m_manager = null;

  static public EncryptionKey EncryptionKey()
  {
    if ( m_manager == null )
    {
      m_manager = new SecurityManager();

      // True is only the default for a newly created manager. SetInteractiveSession can change it
      // afterwards on the shared instance.
      m_manager.InteractiveSession = true;
    }


    if ( m_manager != null )
    {
      return m_manager.ActiveFormatEncryptionKey;
    }
    return null;
  }

  static public bool EncryptLabelFormats()
  {
    if ( m_manager == null )
    {
      m_manager = new SecurityManager();

      m_manager.InteractiveSession = true;
    }

    if ( m_manager != null )
    {
      return m_manager.EncryptLabelFormats;
    }
    return false;
  }

  static public bool AllowLoginOverride()
  {
    if ( m_manager == null )
    {
      m_manager = new SecurityManager();

      m_manager.InteractiveSession = true;
    }

    if ( m_manager != null )
    {
      return m_manager.AllowLoginOverride;
    }
    return false;
  }

  /// <summary>
  /// Returns the manager's full collection of format keys, while EncryptionKey returns only the
  /// active one.
  /// </summary>
  static public ReadOnlyCollection<EncryptionKey> FormatEncryptionKeys()
  {
    if ( m_manager == null )
    {
      m_manager = new SecurityManager();

      m_manager.InteractiveSession = true;
    }

    if ( m_manager != null )
    {
      return m_manager.FormatEncryptionKeys;
    }
    return null;
  }

  /// <summary>
  /// Does nothing if no method has created the manager yet.
  /// </summary>
  static public void Cleanup()
  {
    if ( m_manager != null )
    {
      ( ( IDisposable )m_manager ).Dispose();
    }
  }

  /// <summary>
  /// The handle is stored on the shared manager and stays there for every later call.
  /// </summary>
  static public void SetParentWindow( IntPtr parentWindow )
  {
    if ( m_manager == null )
    {
      m_manager = new SecurityManager();

      m_manager.InteractiveSession = true;
    }

    if ( m_manager != null )
    {
      m_manager.ParentWindow = parentWindow;
    }
  }

  static public void SetInteractiveSession( bool bSet )
  {
    if ( m_manager == null )
    {
      m_manager = new SecurityManager();

      m_manager.InteractiveSession = true;
    }

    if ( m_manager != null )
    {
      m_manager.InteractiveSession = bSet;
    }
  }

  static public void AllowImpersonation()
  {
    if ( m_manager == null )
    {
      m_manager = new SecurityManager();

      m_manager.InteractiveSession = true;
    }

    if ( m_manager != null )
    {
      m_manager.AllowImpersonation();
    }
  }

  /// <summary>
  /// Forwarded to the same shared instance that AllowImpersonation acts on.
  /// </summary>
  static public void Revert()
  {
    if ( m_manager == null )
    {
      m_manager = new SecurityManager();

      m_manager.InteractiveSession = true;
    }

    if ( m_manager != null )
    {
      m_manager.Revert();
    }
  }

  static public void RefreshEditionInformation()
  {
    if ( m_manager == null )
    {
      m_manager = new SecurityManager();

      m_manager.InteractiveSession = true;
    }

    if ( m_manager != null )
    {
      m_manager.RefreshEditionInformation();
    }
  }


  /// <summary>
  /// Repeats the lazy creation done inline in the public methods and returns the shared instance.
  /// </summary>
  static SecurityManager GetManager()
  {
    if ( m_manager == null )
    {
      m_manager = new SecurityManager();

      m_manager.InteractiveSession = true;
    }

    return m_manager;
  }

  #region IDisposable Members

  /// <summary>
  /// Disposing a wrapper instance leaves the static manager untouched. Cleanup is the only call
  /// that releases it.
  /// </summary>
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

using System;
using System.Runtime.InteropServices;

/// <summary>
/// A collection of static methods that provide access to logging and data services to the print engine.
/// </summary>
internal class SMsgDataServices : IDisposable
{
  /// <summary>
  /// Stores the supplied XML string in the message logs/print job monitor.
  /// </summary>
  /// <param name="xml">XML string containing event information.</param>
  /// <returns>True if successful, false otherwise.</returns>
  /// <remarks>
  /// The <paramref name="xml"/> should be a valid log message conforming to the BarTender message log
  /// XML schema.
  /// </remarks>
  unsafe public static bool LogMessageXml(char * xml)
  {
    // The pointer must address a null-terminated UTF-16 string; it is copied into a managed string
    // before the overload below runs.
    System.IntPtr ptr = new System.IntPtr(xml);
    return LogMessageXml(Marshal.PtrToStringUni(ptr));
  }

  /// <summary>
  /// Failures never escape: a missing log service or any exception thrown while logging is reported
  /// as false.
  /// </summary>
  public static bool LogMessageXml(string xml)
  {
    try
    {
      Seagull.BtSystem.IMessageLog messageLog = SDSInterfaceHelper.MessageLog;
      if ( messageLog == null )
      {
        return false;
      }
      // The second argument is always passed as null here.
      messageLog.LogMessageXml( xml, null );
    }
    catch( Exception e )
    {
      return false;
    }
    return true;
  }

  /// <summary>
  /// Saves a label image to the server print job monitor, if enabled.
  /// </summary>
  /// <param name="printJobGuid">Identifies the associated print job that was monitored.</param>
  /// <param name="image">The image to save.</param>
  /// <param name="imageFormatType">A string indicating the image format, i.e. "PNG".</param>
  /// <param name="pageNumber">The page number.</param>
  /// <param name="labelNumber">The sequence label number.</param>
  public static void LogLabelImage(Guid printJobGuid, byte[] image, string imageFormatType, int pageNumber, int labelNumber)
  {
    // Errors are swallowed so that logging an image can never stop a print job; the caller gets no
    // signal of failure.
    try
    {
      Seagull.BtSystem.IBtPrintJob job = SDSInterfaceHelper.BtPrintJob;
      if ( job == null )
      {
        // When the data service cannot be reached the image is dropped without notice.
        return;
      }
      job.LogLabelImage( printJobGuid, image, imageFormatType, pageNumber, labelNumber, null );
    }
    catch (Exception e)
    {
    }
  }

  /// <summary>
  /// Determines whether the message logs/print job monitor is enabled.
  /// </summary>
  /// <returns>True if enabled, false otherwise.</returns>
  public static bool IsEnabled()
  {
    try
    {
      // Enabled means only that a print job object could be fetched through the data service at
      // this moment; it is checked again on every call.
      if ( SDSInterfaceHelper.BtPrintJob != null )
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
  /// Gets the server services properties.
  /// </summary>
  /// <returns>The services properties.</returns>
  public static Seagull.BtSystem.XmlDataService GetServerProperties()
  {
    // Unlike the other methods, a failure in GetServiceProperties or Deserialize is not caught
    // here and reaches the caller.
    Seagull.BtSystem.IServerProperties serviceProperties = SDSInterfaceHelper.ServerProperties;
    if ( serviceProperties == null )
    {
      return null;
    }
    string xmlProps = serviceProperties.GetServiceProperties( false, 0, null );
    return Seagull.BtSystem.XmlDataService.Deserialize( xmlProps );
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

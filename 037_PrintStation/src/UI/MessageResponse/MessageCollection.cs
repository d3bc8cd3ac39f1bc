/*
 * Builds an observable list of BarTenderMessage wrappers from BarTender's Messages, filtered by
 * the chosen severity level: All keeps every message, ErrorsAndWarnings keeps errors and warnings,
 * and Errors keeps only errors.
 */
using Seagull.BarTender.Print;
using System.Collections.ObjectModel;

namespace PrintStation.UI.MessageResponse
{
  public class MessageCollection : ObservableCollection<BarTenderMessage>
  {
    #region Constructor
    public MessageCollection(Messages messages, PrintStation.Support.AppData.SeverityLevel severityLevel)
    {
      bool addMessage;
      foreach (Message message in messages)
      {
        addMessage = false;

        // A level outside these three branches leaves addMessage false, so the collection stays
        // empty.
        if (severityLevel == Support.AppData.SeverityLevel.All)
          addMessage = true;
        else if (severityLevel == Support.AppData.SeverityLevel.ErrorsAndWarnings)
        {
          if (message.Severity == MessageSeverity.Error || message.Severity == MessageSeverity.Warning)
            addMessage = true;
        }
        else if (severityLevel == Support.AppData.SeverityLevel.Errors)
        {
          if (message.Severity == MessageSeverity.Error)
            addMessage = true;
        }
        
        if (addMessage)
          this.Add(new BarTenderMessage(message));
      }
    }
    #endregion
  }
}

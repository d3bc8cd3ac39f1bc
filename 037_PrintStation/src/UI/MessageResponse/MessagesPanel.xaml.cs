/*
 * Shows messages filtered by severity in a list and can copy them as text to the clipboard.
 * SetMessages wraps the messages in a MessageCollection and makes it the list's data context;
 * HasMessages and the copy both read that same collection.
 */
using System.Windows;
using System.Windows.Controls;
using Seagull.BarTender.Print;
using PrintStation.Support;

namespace PrintStation.UI.MessageResponse
{
  /// <summary>
  /// Interaction logic for MessagesPanel.xaml
  /// </summary>
  public partial class MessagesPanel : UserControl
  {
    private MessageCollection _messages;

    /// <summary>
    /// constructor
    /// </summary>
    public MessagesPanel()
    {
      InitializeComponent();
    }

    public bool HasMessages
    {
      // Requires SetMessages to have been called first, because _messages is null until then.
      get { return _messages.Count > 0; }
    }

    /// <summary>
    /// SetMessages
    /// </summary>
    /// <param name="messages"></param>
    public void SetMessages(Messages messages, AppData.SeverityLevel severityFilter )
    {
      _messages = new MessageCollection(messages, severityFilter );
      _listMessages.DataContext = _messages;
    }

    public void CopyMessagesToClipboard()
    {
      string allMessages = "";
      foreach (BarTenderMessage message in _messages)
      {
        // The separator goes only between messages. For two messages the result is the first text,
        // three line breaks, then the second; with no messages the clipboard is set to an empty
        // string.
        if (!string.IsNullOrEmpty(allMessages)) allMessages += "\r\n\r\n\r\n"; // separate messages by more than \r\n 
        allMessages += message.ToString();
      }
      Clipboard.SetText(allMessages);
    }
  }
}

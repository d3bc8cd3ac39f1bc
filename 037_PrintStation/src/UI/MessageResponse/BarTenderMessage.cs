using System.Text;
using Seagull.BarTender.Print;
using System.Windows.Media;
using System.Windows;

namespace PrintStation.UI.MessageResponse
{
  /// <summary>
  /// Encapsulates information about a message sent from BarTender during an action.
  /// </summary>
  public class BarTenderMessage
  {
    #region Public Properties
    /// <summary>
    /// Gets the string that indicates the component in BarTender in which the error, warning, or informational message was generated.
    /// </summary>
    public string Category { get; private set; }

    /// <summary>
    /// Gets the text of the error, warning, or informational message.
    /// </summary>
    public string Text { get; private set; }

    /// <summary>
    /// Gets the identification number of the message.
    /// Returns a preppended string containing the Id returned by BarTender.
    /// </summary>
    public string ID
    {
      // For example an id of 42 is shown as "#42".
      get { return "#" + _id.ToString(); }
    }

    /// <summary>
    /// Gets a value indicating whether or not this object has a message Id greater than zero. 
    /// </summary>
    public bool HasID
    {
      // True for any non-zero id, negative ids included.
      get { return (_id == 0) ? false : true; }
    }

    /// <summary>
    /// Gets whether the message is an error, warning, or informational message.
    /// </summary>
    public MessageSeverity Severity { get; private set; }

    /// <summary>
    /// Gets a localized string that indicates whether the message is an error, warning, or informational message.
    /// </summary>
    public string SeverityText { get; private set; }

    /// <summary>
    /// Gets the image source object for a severity icon.
    /// </summary>
    public ImageSource IconSource { get; private set; }

    #endregion

    #region Public Methods
    /// <summary>
    /// Override's the toString method to return a string that represents the object.
    /// </summary>
    /// <returns>Returns a string that represents the object.</returns>
    public override string ToString()
    {
      string reportFormat = Support.Localize.GetString("Control_MessageReport");
      // The format string receives the numeric id without the "#" prefix, then severity, category
      // and text.
      string output = string.Format(reportFormat, _id, this.Severity, this.Category, this.Text);
      return output;
    }
    #endregion

    #region Constructor
    public BarTenderMessage(Message message)
    {
      this.Category = message.Category;
      this._id = message.ID;
      this.Severity = message.Severity;
      this.Text = message.Text;

      // initialize image source
      ImageSourceConverter converter = new ImageSourceConverter();
      string fileName = "";
      switch (Severity)
      {
        case MessageSeverity.Information:
          fileName = "Information.ico";
          SeverityText = Support.Localize.GetString("Control_Information");
          break;
        // Any severity other than Information or Error is shown with the warning icon and text.
        default:
        case MessageSeverity.Warning:
          fileName = "Warning.ico";
          SeverityText = Support.Localize.GetString("Control_Warning");
          break;
        case MessageSeverity.Error:
          fileName = "Error.png";
          SeverityText = Support.Localize.GetString("Control_Error");
          break;
      }
      // The icon is loaded from the application's Resources folder through a pack URI, so each
      // file name above must exist there.
      IconSource = (ImageSource)converter.ConvertFromString("pack://application:,,,/Resources/" + fileName);
    }
    #endregion

    #region Private Fields
    private int _id;
    #endregion


  }
}

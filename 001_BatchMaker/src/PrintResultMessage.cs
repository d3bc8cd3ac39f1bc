namespace BatchMaker
{
  /// <summary>
  /// One row of PrintResultForm: the fields its columns bind are Severity, Id and Text.
  /// </summary>
  public class PrintResultMessage
  {
    public PrintResultMessage(string text, string id, string severity)
    {
      Text = text;
      Id = id;
      Severity = severity;
    }

    public string Severity { get; private set; }

    public string Id { get; private set; }

    public string Text { get; private set; }
  }
}

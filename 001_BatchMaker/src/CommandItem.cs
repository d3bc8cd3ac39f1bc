namespace BatchMaker
{
  /// <summary>
  /// One command of a batch: the print command whose format, prompts and print setup it holds.
  /// </summary>
  public class CommandItem
  {
    public XmlScriptCommandPrint PrintCommand { get; set; }
  }
}

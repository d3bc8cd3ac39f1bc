using System.IO;
using System.Xml.Serialization;

namespace BatchMaker
{
  /// <summary>
  /// The root of an XML script: its attributes and commands.
  /// </summary>
  [XmlRoot("XMLScript", Namespace = "", IsNullable = false)]
  public class XmlScript
  {
    [XmlAttribute]
    public string Version { get; set; }

    [XmlAttribute]
    public string Name { get; set; }

    [XmlAttribute(Namespace = "http://www.w3.org/2001/XMLSchema-instance")]
    public string noNamespaceSchemaLocation { get; set; }

    [XmlAttribute]
    public string UnlockCode { get; set; }

    [XmlElement("Command")]
    public XmlScriptCommand[] Commands { get; set; }

    public static string Serialize(XmlScript xmlScript)
    {
      using (StringWriter writer = new StringWriter())
      {
        new XmlSerializer(typeof(XmlScript)).Serialize(writer, xmlScript);
        return writer.ToString();
      }
    }
  }

  /// <summary>
  /// One Command element: the formats it sets up and the label images it exports.
  /// </summary>
  public class XmlScriptCommand
  {
    [XmlElement]
    public FormatSetup[] FormatSetup { get; set; }

    [XmlElement]
    public XmlScriptCommandExportPreviewLabel[] ExportLabelToImage { get; set; }
  }
}

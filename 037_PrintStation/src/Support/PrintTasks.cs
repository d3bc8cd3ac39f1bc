using System.Xml;
using Seagull.BarTender.Print;
using Seagull.BarTender.PrintServer;
using Seagull.BarTender.PrintServer.Tasks;

namespace PrintStation.Support
{
  /// <summary>
  /// The engine work of the print wizard and of the command files: each runs an XML script on the
  /// task manager and gives back the engine's messages.
  /// </summary>
  public static class PrintTasks
  {
    private const int Timeout = 600000;

    /// <summary>
    /// Prints the label format; an empty printer name or a copy count below 1 leaves the format's own.
    /// </summary>
    public static Messages PrintLabelFormat(TaskManager taskManager, string fileName, string printerName, int identicalCopies, int serializedCopies)
    {
      XmlDocument script = new XmlDocument();
      XmlElement root = script.CreateElement("XMLScript");
      root.SetAttribute("Version", "2.0");
      root.SetAttribute("Name", "PrintStation");
      _ = script.AppendChild(root);
      XmlElement print = Append(Append(root, "Command"), "Print");
      Append(print, "Format").InnerText = fileName;
      XmlElement printSetup = Append(print, "PrintSetup");
      if (!string.IsNullOrEmpty(printerName))
        Append(printSetup, "Printer").InnerText = printerName;
      if (identicalCopies > 0)
        Append(printSetup, "IdenticalCopiesOfLabel").InnerText = identicalCopies.ToString();
      if (serializedCopies > 0)
        Append(printSetup, "NumberSerializedLabels").InnerText = serializedCopies.ToString();
      return Run(taskManager, script.OuterXml);
    }

    /// <summary>
    /// Runs an XML script or batch file (a batch file is an XML script); a file that is not XML
    /// throws XmlException.
    /// </summary>
    public static Messages RunCommandFile(TaskManager taskManager, string fileName)
    {
      XmlDocument script = new XmlDocument();
      script.XmlResolver = null;
      script.Load(fileName);
      return Run(taskManager, script.OuterXml);
    }

    private static Messages Run(TaskManager taskManager, string xml)
    {
      XMLScriptTask task = new XMLScriptTask(xml, XMLSourceType.Direct);
      taskManager.TaskQueue.QueueTaskAndWait(task, Timeout);
      return task.Messages;
    }

    private static XmlElement Append(XmlElement parent, string name)
    {
      XmlElement child = parent.OwnerDocument.CreateElement(name);
      _ = parent.AppendChild(child);
      return child;
    }
  }
}

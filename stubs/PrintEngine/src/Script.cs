// Stands in for the print engine SDK's XML script runner, shared by the script task and the COM
// automation stand-in: Print and Reprint commands are written to their format's record, and
// Export...ToImage commands make a blank PNG. Other commands are answered empty.
using System;
using System.Drawing;
using System.IO;
using System.Xml;

namespace Seagull.BarTender.Print
{
    internal static class Script
    {
        internal const int IdFileNotFound = 1;
        internal const int IdPrinted = 2;
        internal const int IdExported = 3;

        /// <summary>
        /// Runs the Command elements under the script's root and returns the response document.
        /// </summary>
        internal static string Run(string xml, Messages messages)
        {
            XmlDocument request = new XmlDocument();
            request.LoadXml(xml);
            XmlDocument response = new XmlDocument();
            XmlElement root = response.CreateElement("Response");
            response.AppendChild(root);
            root.SetAttribute("Version", "2.0");
            root.SetAttribute("Name", request.DocumentElement.GetAttribute("Name"));

            foreach (XmlElement command in request.DocumentElement.SelectNodes("Command"))
            {
                XmlElement commandResult = Append(root, "Command");
                foreach (XmlNode node in command.ChildNodes)
                {
                    XmlElement element = node as XmlElement;
                    if (element == null)
                        continue;
                    string name = element.LocalName;
                    bool print = name == "Print" || name == "Reprint";
                    bool export = name.StartsWith("Export") && name.EndsWith("ToImage");
                    if (!print && !export)
                        continue;

                    XmlElement result = Append(commandResult, name);
                    string format = Value(element, "Format");
                    if (!File.Exists(format))
                        AddMessage(result, messages, MessageSeverity.Error, IdFileNotFound, "Label format not found: " + format);
                    else if (print)
                        Print(element, format, result, messages);
                    else
                        Export(element, format, result, messages);
                }
            }

            return response.OuterXml;
        }

        private static void Print(XmlElement command, string format, XmlElement result, Messages messages)
        {
            string copies = Value(command, "PrintSetup/IdenticalCopiesOfLabel");
            string printer = Value(command, "PrintSetup/Printer");
            Record.Write(format, "Printed " + (copies.Length > 0 ? copies : "1") + " copies on printer '" + printer + "'");
            AddMessage(result, messages, MessageSeverity.Information, IdPrinted, "Printed " + format);
        }

        private static void Export(XmlElement command, string format, XmlElement result, Messages messages)
        {
            int dpi;
            if (!int.TryParse(Value(command, "DPI"), out dpi) || dpi <= 0)
                dpi = 96;
            using (Bitmap image = BlankImage.Create(dpi))
            {
                string folder = Value(command, "Folder");
                if (folder.Length > 0)
                {
                    string file = ExportFileName(format, folder, Value(command, "FileNameTemplate"));
                    image.Save(file, System.Drawing.Imaging.ImageFormat.Png);
                    Record.Write(format, "Exported " + file);
                    AddMessage(result, messages, MessageSeverity.Information, IdExported, "Exported " + file);
                }

                if (Value(command, "ReturnImageInResponse") == "true")
                {
                    XmlElement data = Append(result, "ImageData");
                    data.SetAttribute("Page", "1");
                    data.SetAttribute("Label", "1");
                    data.SetAttribute("ImageFormatType", "png");
                    data.InnerText = Convert.ToBase64String(BlankImage.Png(image));
                }
            }
        }

        /// <summary>
        /// The template is the file's name in the folder, ".png" added when it has no extension; with
        /// no template the format's own name is used.
        /// </summary>
        internal static string ExportFileName(string format, string folder, string template)
        {
            string name = string.IsNullOrEmpty(template) ? Path.GetFileNameWithoutExtension(format) : template;
            if (!Path.HasExtension(name))
                name += ".png";
            return Path.Combine(folder, name);
        }

        internal static void AddMessage(XmlElement result, Messages messages, MessageSeverity severity, int id, string text)
        {
            messages.Add(new Message(severity, id, "Print engine stand-in", text));
            if (result == null)
                return;
            XmlElement message = Append(result, "Message");
            message.SetAttribute("Severity", severity.ToString());
            message.SetAttribute("Id", id.ToString());
            Append(message, "Text").InnerText = text;
        }

        /// <summary>
        /// An attribute of the element, else the text of the child element at the path, else "".
        /// </summary>
        private static string Value(XmlElement element, string path)
        {
            if (element.HasAttribute(path))
                return element.GetAttribute(path);
            XmlNode node = element.SelectSingleNode(path);
            return node == null ? "" : node.InnerText.Trim();
        }

        private static XmlElement Append(XmlElement parent, string name)
        {
            XmlElement child = parent.OwnerDocument.CreateElement(name);
            parent.AppendChild(child);
            return child;
        }
    }
}

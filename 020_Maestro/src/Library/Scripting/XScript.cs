using System;
using System.IO;
using System.Text;
using System.Xml;

namespace Maestro.Library.Scripting
{
	/// <summary>
	/// Writes a print script: one root element named after the script, holding command elements
	/// such as &lt;Printer name="..."&gt;&lt;Printer.Pause/&gt;&lt;/Printer&gt;.
	/// </summary>
	public class XScript
	{
		private MemoryStream _stream;
		private XmlWriter _writer;
		private byte[] _script;

		public void BeginScript(string name, string version)
		{
			_stream = new MemoryStream();
			_writer = XmlWriter.Create(_stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) });
			_writer.WriteStartElement(name);
			_writer.WriteAttributeString("Version", version);
		}

		public void WriteStartElement(string name)
		{
			_writer.WriteStartElement(name);
		}

		public void WriteAttribute(string name, string value)
		{
			_writer.WriteAttributeString(name, value);
		}

		public void WriteElement(string name)
		{
			_writer.WriteElementString(name, "");
		}

		public void WriteElement(string name, string value)
		{
			_writer.WriteElementString(name, value);
		}

		// The name is the element being closed; elements close in the order they were opened.
		public void WriteEndElement(string name)
		{
			_writer.WriteEndElement();
		}

		public void EndScript()
		{
			_writer.WriteEndElement();
			_writer.Close();
			_script = _stream.ToArray();
		}

		public byte[] Script
		{
			get { return _script; }
		}
	}
}

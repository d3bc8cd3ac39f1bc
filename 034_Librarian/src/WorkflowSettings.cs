using System;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Librarian
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
	public class WorkflowSettings {
		
		private string versionField;

		private System.Collections.Generic.List<uFileState> fileStatesField = new System.Collections.Generic.List<uFileState>();

		private bool fileStatesFieldSpecified;
		
		/// <remarks/>
		public WorkflowSettings()
		{
		}

		public WorkflowSettings(string version)
		{
			versionField = version;
		}

		public static void Export(WorkflowSettings wfs, string fileName)
		{
			using (TextWriter writer = new StreamWriter(fileName))
			{
				XmlSerializer serializer = new XmlSerializer(typeof(WorkflowSettings));
				serializer.Serialize(writer, wfs);				
				writer.Close();
			}
		}

		public void Export(string fileName)
		{
			WorkflowSettings.Export(this, fileName);
		}

		public static WorkflowSettings Import(string fileName)
		{
			WorkflowSettings wfs = null;
			using (StreamReader reader = new StreamReader(fileName))
			{
				XmlSerializer serializer = new XmlSerializer(typeof(WorkflowSettings));
				XmlReaderSettings settings = new XmlReaderSettings();
				settings.DtdProcessing = DtdProcessing.Prohibit;
				settings.XmlResolver = null;
				using (XmlReader xmlReader = XmlReader.Create(reader, settings))
				{
					wfs = (WorkflowSettings)serializer.Deserialize(xmlReader);
				}
				reader.Close();
			}
			return wfs;
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string Version {
			get {
				return this.versionField;
			}
			set {
				this.versionField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		[System.Xml.Serialization.XmlArrayItemAttribute("FileState", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
		public System.Collections.Generic.List<uFileState> FileStates {
			get {
				return this.fileStatesField;
			}
			set {
				this.fileStatesField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool FileStatesSpecified {
			get {
				return this.fileStatesFieldSpecified;
			}
			set {
				this.fileStatesFieldSpecified = value;
			}
		}
	}
}

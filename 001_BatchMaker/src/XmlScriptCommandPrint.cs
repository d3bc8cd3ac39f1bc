namespace BatchMaker
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public class XmlScriptCommandPrint {
		
		private FormatType formatField;
		
		private MediaHandlingType mediaHandlingField;
		
		private LicenseServerType licenseServerField;
		
		private RecordSetType recordSetField;
		
		private System.Collections.Generic.List<QueryPromptType> queryPromptField;
		
		private System.Collections.Generic.List<NamedSubStringType> namedSubStringField;
		
		private PrintSetupFullType printSetupField;
		
		private bool waitForJobToCompleteField;
		
		private bool waitForJobToCompleteFieldSpecified;
		
		private string timeoutField;
		
		private string jobNameField;
		
		private bool returnPrintDataField;
		
		private bool returnPrintDataFieldSpecified;
		
		private bool returnChecksumField = false;
		
		/// <remarks/>
		public FormatType Format {
			get {
				return this.formatField;
			}
			set {
				this.formatField = value;
			}
		}
		
		/// <remarks/>
		public MediaHandlingType MediaHandling {
			get {
				return this.mediaHandlingField;
			}
			set {
				this.mediaHandlingField = value;
			}
		}
		
		/// <remarks/>
		public LicenseServerType LicenseServer {
			get {
				return this.licenseServerField;
			}
			set {
				this.licenseServerField = value;
			}
		}
		
		/// <remarks/>
		public RecordSetType RecordSet {
			get {
				return this.recordSetField;
			}
			set {
				this.recordSetField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("QueryPrompt")]
		public System.Collections.Generic.List<QueryPromptType> QueryPrompts {
			get {
				return this.queryPromptField;
			}
			set {
				this.queryPromptField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("NamedSubString")]
		public System.Collections.Generic.List<NamedSubStringType> NamedSubStrings {
			get {
				return this.namedSubStringField;
			}
			set {
				this.namedSubStringField = value;
			}
		}
		
		/// <remarks/>
		public PrintSetupFullType PrintSetup {
			get {
				return this.printSetupField;
			}
			set {
				this.printSetupField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool WaitForJobToComplete {
			get {
				return this.waitForJobToCompleteField;
			}
			set {
				this.waitForJobToCompleteField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool WaitForJobToCompleteSpecified {
			get {
				return this.waitForJobToCompleteFieldSpecified;
			}
			set {
				this.waitForJobToCompleteFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute(DataType="positiveInteger")]
		public string Timeout {
			get {
				return this.timeoutField;
			}
			set {
				this.timeoutField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string JobName {
			get {
				return this.jobNameField;
			}
			set {
				this.jobNameField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool ReturnPrintData {
			get {
				return this.returnPrintDataField;
			}
			set {
				this.returnPrintDataField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ReturnPrintDataSpecified {
			get {
				return this.returnPrintDataFieldSpecified;
			}
			set {
				this.returnPrintDataFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		[System.ComponentModel.DefaultValueAttribute(false)]
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool ReturnChecksum {
			get {
				return this.returnChecksumField;
			}
			set {
				this.returnChecksumField = value;
			}
		}
	}

}

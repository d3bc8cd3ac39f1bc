namespace BatchMaker
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public class FormatSetup {
		
		private FormatType formatField;
		
		private MediaHandlingType mediaHandlingField;
		
		private LicenseServerType licenseServerField;
		
		private RecordSetTypeForFormatSetup recordSetField;
		
		private QueryPromptType[] queryPromptField;
		
		private NamedSubStringType[] namedSubStringField;
		
		private PrintSetupFullType printSetupField;
		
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
		public RecordSetTypeForFormatSetup RecordSet {
			get {
				return this.recordSetField;
			}
			set {
				this.recordSetField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("QueryPrompt")]
		public QueryPromptType[] QueryPrompts {
			get {
				return this.queryPromptField;
			}
			set {
				this.queryPromptField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("NamedSubString")]
		public NamedSubStringType[] NamedSubStrings {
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
	}

}

namespace BatchMaker
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public partial class XmlScriptCommandExportPreviewLabel {
		
		private string folderField;
		
		private string fileNameTemplateField;
		
		private string imageFormatTypeField;
		
		private string colorsField;
		
		private string dPIField;
		
		private int backgroundColorField;
		
		private bool overwriteField;
		
		private FormatForReprintType formatField;
		
		private PrintSetupBasicType printSetupField;
		
		private bool returnImageInResponseField;
		
		/// <remarks/>
		public string Folder {
			get {
				return this.folderField;
			}
			set {
				this.folderField = value;
			}
		}
		
		/// <remarks/>
		public string FileNameTemplate {
			get {
				return this.fileNameTemplateField;
			}
			set {
				this.fileNameTemplateField = value;
			}
		}
		
		/// <remarks/>
		public string ImageFormatType {
			get {
				return this.imageFormatTypeField;
			}
			set {
				this.imageFormatTypeField = value;
			}
		}
		
		/// <remarks/>
		public string Colors {
			get {
				return this.colorsField;
			}
			set {
				this.colorsField = value;
			}
		}
		
		/// <remarks/>
		public string DPI {
			get {
				return this.dPIField;
			}
			set {
				this.dPIField = value;
			}
		}
		
		/// <remarks/>
		public int BackgroundColor {
			get {
				return this.backgroundColorField;
			}
			set {
				this.backgroundColorField = value;
			}
		}
		
		/// <remarks/>
		public bool Overwrite {
			get {
				return this.overwriteField;
			}
			set {
				this.overwriteField = value;
			}
		}
		
		/// <remarks/>
		public FormatForReprintType Format {
			get {
				return this.formatField;
			}
			set {
				this.formatField = value;
			}
		}
		
		/// <remarks/>
		public PrintSetupBasicType PrintSetup {
			get {
				return this.printSetupField;
			}
			set {
				this.printSetupField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool ReturnImageInResponse {
			get {
				return this.returnImageInResponseField;
			}
			set {
				this.returnImageInResponseField = value;
			}
		}
	}

}

namespace BatchMaker
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class FormatChecksumType {
		
		private FormatChecksumTypeObject[] itemsField;
		
		private int barTenderVersionField;
		
		private string allField = "0";
		
		private string pageSetupField = "0";
		
		private string regionalSettingsField = "0";
		
		private string objectPrintMethodField = "0";
		
		private string pCMActionsField = "0";
		
		private string pCMScriptField = "0";
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Object")]
		public FormatChecksumTypeObject[] Items {
			get {
				return this.itemsField;
			}
			set {
				this.itemsField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int BarTenderVersion {
			get {
				return this.barTenderVersionField;
			}
			set {
				this.barTenderVersionField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string All {
			get {
				return this.allField;
			}
			set {
				this.allField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string PageSetup {
			get {
				return this.pageSetupField;
			}
			set {
				this.pageSetupField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string RegionalSettings {
			get {
				return this.regionalSettingsField;
			}
			set {
				this.regionalSettingsField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ObjectPrintMethod {
			get {
				return this.objectPrintMethodField;
			}
			set {
				this.objectPrintMethodField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string PCMActions {
			get {
				return this.pCMActionsField;
			}
			set {
				this.pCMActionsField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string PCMScript {
			get {
				return this.pCMScriptField;
			}
			set {
				this.pCMScriptField = value;
			}
		}
	}

}

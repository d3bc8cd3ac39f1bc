namespace BatchMaker
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class PrintSetupFullType {
		
		private string numberSerializedLabelsField;
		
		private string identicalCopiesOfLabelField;
		
		private string printerField;
		
		private bool autoPrintAgainField;
		
		private bool autoPrintAgainFieldSpecified;
		
		private bool enablePromptingField;
		
		private bool enablePromptingFieldSpecified;
		
		private bool useDatabaseField;
		
		private bool useDatabaseFieldSpecified;
		
		private string paperTrayField;
		
		private string recordRangeField;
		
		private PerformanceType performanceField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(DataType="positiveInteger")]
		public string NumberSerializedLabels {
			get {
				return this.numberSerializedLabelsField;
			}
			set {
				this.numberSerializedLabelsField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(DataType="positiveInteger")]
		public string IdenticalCopiesOfLabel {
			get {
				return this.identicalCopiesOfLabelField;
			}
			set {
				this.identicalCopiesOfLabelField = value;
			}
		}
		
		/// <remarks/>
		public string Printer {
			get {
				return this.printerField;
			}
			set {
				this.printerField = value;
			}
		}
		
		/// <remarks/>
		public bool AutoPrintAgain {
			get {
				return this.autoPrintAgainField;
			}
			set {
				this.autoPrintAgainField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool AutoPrintAgainSpecified {
			get {
				return this.autoPrintAgainFieldSpecified;
			}
			set {
				this.autoPrintAgainFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		public bool EnablePrompting {
			get {
				return this.enablePromptingField;
			}
			set {
				this.enablePromptingField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool EnablePromptingSpecified {
			get {
				return this.enablePromptingFieldSpecified;
			}
			set {
				this.enablePromptingFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		public bool UseDatabase {
			get {
				return this.useDatabaseField;
			}
			set {
				this.useDatabaseField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool UseDatabaseSpecified {
			get {
				return this.useDatabaseFieldSpecified;
			}
			set {
				this.useDatabaseFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		public string PaperTray {
			get {
				return this.paperTrayField;
			}
			set {
				this.paperTrayField = value;
			}
		}
		
		/// <remarks/>
		public string RecordRange {
			get {
				return this.recordRangeField;
			}
			set {
				this.recordRangeField = value;
			}
		}
		
		/// <remarks/>
		public PerformanceType Performance {
			get {
				return this.performanceField;
			}
			set {
				this.performanceField = value;
			}
		}
	}

}

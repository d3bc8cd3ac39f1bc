namespace BatchMaker
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class FormatType {
		
		private bool closeAtEndOfJobField;
		
		private bool closeAtEndOfJobFieldSpecified;
		
		private bool saveAtEndOfJobField;
		
		private bool saveAtEndOfJobFieldSpecified;
		
		private string valueField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool CloseAtEndOfJob {
			get {
				return this.closeAtEndOfJobField;
			}
			set {
				this.closeAtEndOfJobField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool CloseAtEndOfJobSpecified {
			get {
				return this.closeAtEndOfJobFieldSpecified;
			}
			set {
				this.closeAtEndOfJobFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool SaveAtEndOfJob {
			get {
				return this.saveAtEndOfJobField;
			}
			set {
				this.saveAtEndOfJobField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool SaveAtEndOfJobSpecified {
			get {
				return this.saveAtEndOfJobFieldSpecified;
			}
			set {
				this.saveAtEndOfJobFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlTextAttribute()]
		public string Value {
			get {
				return this.valueField;
			}
			set {
				this.valueField = value;
			}
		}
	}

}

namespace BatchMaker
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class MediaHandlingType {
		
		private string actionField;
		
		private string dataItemNameField;
		
		private string dataItemTypeField;
		
		private bool ignoreCaseField;
		
		private bool ignoreCaseFieldSpecified;
		
		private string numberLabelsField;
		
		private string occurrenceField;
		
		/// <remarks/>
		public string Action {
			get {
				return this.actionField;
			}
			set {
				this.actionField = value;
			}
		}
		
		/// <remarks/>
		public string DataItemName {
			get {
				return this.dataItemNameField;
			}
			set {
				this.dataItemNameField = value;
			}
		}
		
		/// <remarks/>
		public string DataItemType {
			get {
				return this.dataItemTypeField;
			}
			set {
				this.dataItemTypeField = value;
			}
		}
		
		/// <remarks/>
		public bool IgnoreCase {
			get {
				return this.ignoreCaseField;
			}
			set {
				this.ignoreCaseField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool IgnoreCaseSpecified {
			get {
				return this.ignoreCaseFieldSpecified;
			}
			set {
				this.ignoreCaseFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(DataType="positiveInteger")]
		public string NumberLabels {
			get {
				return this.numberLabelsField;
			}
			set {
				this.numberLabelsField = value;
			}
		}
		
		/// <remarks/>
		public string Occurrence {
			get {
				return this.occurrenceField;
			}
			set {
				this.occurrenceField = value;
			}
		}
	}

}

namespace BatchMaker
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class RecordSetTypeForFormatSetup {
		
		private string userIdField;
		
		private string passwordField;
		
		private string sQLStatementField;
		
		private string fileNameField;
		
		private string delimitationField;
		
		private string fieldDelimiterField;
		
		private string numberOfFieldsField;
		
		private bool useFieldNamesFromFirstRecordField;
		
		private bool useFieldNamesFromFirstRecordFieldSpecified;
		
		private string nameField;
		
		private string typeField;
		
		private bool addIfNoneField;
		
		private bool addIfNoneFieldSpecified;
		
		/// <remarks/>
		public string UserId {
			get {
				return this.userIdField;
			}
			set {
				this.userIdField = value;
			}
		}
		
		/// <remarks/>
		public string Password {
			get {
				return this.passwordField;
			}
			set {
				this.passwordField = value;
			}
		}
		
		/// <remarks/>
		public string SQLStatement {
			get {
				return this.sQLStatementField;
			}
			set {
				this.sQLStatementField = value;
			}
		}
		
		/// <remarks/>
		public string FileName {
			get {
				return this.fileNameField;
			}
			set {
				this.fileNameField = value;
			}
		}
		
		/// <remarks/>
		public string Delimitation {
			get {
				return this.delimitationField;
			}
			set {
				this.delimitationField = value;
			}
		}
		
		/// <remarks/>
		public string FieldDelimiter {
			get {
				return this.fieldDelimiterField;
			}
			set {
				this.fieldDelimiterField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
		public string NumberOfFields {
			get {
				return this.numberOfFieldsField;
			}
			set {
				this.numberOfFieldsField = value;
			}
		}
		
		/// <remarks/>
		public bool UseFieldNamesFromFirstRecord {
			get {
				return this.useFieldNamesFromFirstRecordField;
			}
			set {
				this.useFieldNamesFromFirstRecordField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool UseFieldNamesFromFirstRecordSpecified {
			get {
				return this.useFieldNamesFromFirstRecordFieldSpecified;
			}
			set {
				this.useFieldNamesFromFirstRecordFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Name {
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Type {
			get {
				return this.typeField;
			}
			set {
				this.typeField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool AddIfNone {
			get {
				return this.addIfNoneField;
			}
			set {
				this.addIfNoneField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool AddIfNoneSpecified {
			get {
				return this.addIfNoneFieldSpecified;
			}
			set {
				this.addIfNoneFieldSpecified = value;
			}
		}
	}

}

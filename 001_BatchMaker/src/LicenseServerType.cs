namespace BatchMaker
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class LicenseServerType {
		
		private string addressField;
		
		private string portField;
		
		private string timeoutField;
		
		private string alternateAddressField;
		
		private string alternatePortField;
		
		private string alternateTimeoutField;
		
		/// <remarks/>
		public string Address {
			get {
				return this.addressField;
			}
			set {
				this.addressField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
		public string Port {
			get {
				return this.portField;
			}
			set {
				this.portField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
		public string Timeout {
			get {
				return this.timeoutField;
			}
			set {
				this.timeoutField = value;
			}
		}
		
		/// <remarks/>
		public string AlternateAddress {
			get {
				return this.alternateAddressField;
			}
			set {
				this.alternateAddressField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
		public string AlternatePort {
			get {
				return this.alternatePortField;
			}
			set {
				this.alternatePortField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
		public string AlternateTimeout {
			get {
				return this.alternateTimeoutField;
			}
			set {
				this.alternateTimeoutField = value;
			}
		}
	}

}

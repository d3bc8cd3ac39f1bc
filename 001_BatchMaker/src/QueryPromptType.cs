namespace BatchMaker
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class QueryPromptType {
		
		private string defaultReplyField;
		
		private string userPromptField;
		
		private string valueField;
		
		private string nameField;

        public QueryPromptType()
        {
        }

        public QueryPromptType(string name, string value, string defaultReply)
        {
            this.Name = name;
            this.Value = value;
            this.DefaultReply = defaultReply;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
		public string DefaultReply {
			get {
				return this.defaultReplyField;
			}
			set {
				this.defaultReplyField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public string UserPrompt {
			get {
				return this.userPromptField;
			}
			set {
				this.userPromptField = value;
			}
		}
		
		/// <remarks/>
		public string Value {
			get {
				return this.valueField;
			}
			set {
				this.valueField = value;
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
	}

}

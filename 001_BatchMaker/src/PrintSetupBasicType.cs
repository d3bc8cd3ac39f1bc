namespace BatchMaker
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class PrintSetupBasicType {
		
		private string printerField;
		
		private string paperTrayField;
		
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
		public string PaperTray {
			get {
				return this.paperTrayField;
			}
			set {
				this.paperTrayField = value;
			}
		}
	}

}

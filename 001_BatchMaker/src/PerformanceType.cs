namespace BatchMaker
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class PerformanceType {
		
		private bool allowFormatCachingField;
		
		private bool allowFormatCachingFieldSpecified;
		
		private bool allowGraphicsCachingField;
		
		private bool allowGraphicsCachingFieldSpecified;
		
		private bool allowSerializationField;
		
		private bool allowSerializationFieldSpecified;
		
		private bool allowStaticGraphicsField;
		
		private bool allowStaticGraphicsFieldSpecified;
		
		private bool allowStaticObjectsField;
		
		private bool allowStaticObjectsFieldSpecified;
		
		private bool allowVariableDataOptimizationField;
		
		private bool allowVariableDataOptimizationFieldSpecified;
		
		private bool warnWhenUsingTrueTypeFontsField;
		
		private bool warnWhenUsingTrueTypeFontsFieldSpecified;
		
		/// <remarks/>
		public bool AllowFormatCaching {
			get {
				return this.allowFormatCachingField;
			}
			set {
				this.allowFormatCachingField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool AllowFormatCachingSpecified {
			get {
				return this.allowFormatCachingFieldSpecified;
			}
			set {
				this.allowFormatCachingFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		public bool AllowGraphicsCaching {
			get {
				return this.allowGraphicsCachingField;
			}
			set {
				this.allowGraphicsCachingField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool AllowGraphicsCachingSpecified {
			get {
				return this.allowGraphicsCachingFieldSpecified;
			}
			set {
				this.allowGraphicsCachingFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		public bool AllowSerialization {
			get {
				return this.allowSerializationField;
			}
			set {
				this.allowSerializationField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool AllowSerializationSpecified {
			get {
				return this.allowSerializationFieldSpecified;
			}
			set {
				this.allowSerializationFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		public bool AllowStaticGraphics {
			get {
				return this.allowStaticGraphicsField;
			}
			set {
				this.allowStaticGraphicsField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool AllowStaticGraphicsSpecified {
			get {
				return this.allowStaticGraphicsFieldSpecified;
			}
			set {
				this.allowStaticGraphicsFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		public bool AllowStaticObjects {
			get {
				return this.allowStaticObjectsField;
			}
			set {
				this.allowStaticObjectsField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool AllowStaticObjectsSpecified {
			get {
				return this.allowStaticObjectsFieldSpecified;
			}
			set {
				this.allowStaticObjectsFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		public bool AllowVariableDataOptimization {
			get {
				return this.allowVariableDataOptimizationField;
			}
			set {
				this.allowVariableDataOptimizationField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool AllowVariableDataOptimizationSpecified {
			get {
				return this.allowVariableDataOptimizationFieldSpecified;
			}
			set {
				this.allowVariableDataOptimizationFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		public bool WarnWhenUsingTrueTypeFonts {
			get {
				return this.warnWhenUsingTrueTypeFontsField;
			}
			set {
				this.warnWhenUsingTrueTypeFontsField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool WarnWhenUsingTrueTypeFontsSpecified {
			get {
				return this.warnWhenUsingTrueTypeFontsFieldSpecified;
			}
			set {
				this.warnWhenUsingTrueTypeFontsFieldSpecified = value;
			}
		}
	}

}

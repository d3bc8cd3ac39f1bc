global using PagesTypePageLabel = Seagull.BtSystem.PagesTypePageLabel;

namespace BatchMaker
{
	public partial class XmlScriptCommandExportPreviewLabel {

		/// <remarks/>
		public PagesTypePageLabel Label { get; set; }

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool HasObjectsData { get; set; }

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool HasObjectsDataSpecified { get; set; }
	}
}

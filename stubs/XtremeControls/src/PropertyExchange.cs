// Stands in for the property exchange object of the ActiveX controls, with which the suite saves and
// restores the layouts of its report controls and docking panes: named integer values, kept as XML
// text in Value. ExchangeInt reads a value while Loading, and otherwise writes it unless it equals
// the default given.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace XtremeControls
{
	public class PropertyExchange : XtremeReportControl.PropExchange, XtremeDockingPane.PropExchange
	{
		readonly Dictionary<string, int> values = new Dictionary<string, int>();
		string section;

		public bool Loading { get; private set; }

		public void CreateAsXML(bool Loading, string Section)
		{
			this.Loading = Loading;
			section = Section;
			values.Clear();
		}

		public void ExchangeInt(string PropName, ref int Value, int DefaultValue)
		{
			if (Loading)
			{
				Value = values.TryGetValue(PropName, out int value) ? value : DefaultValue;
			}
			else if (Value != DefaultValue)
			{
				values[PropName] = Value;
			}
		}

		public object Value
		{
			get
			{
				return new XElement("PropExchange", new XAttribute("Section", section ?? ""),
					values.Select(v => new XElement("Property", new XAttribute("Name", v.Key), new XAttribute("Value", v.Value)))).ToString();
			}
			set
			{
				values.Clear();
				foreach (XElement property in XElement.Parse((string)value).Elements("Property"))
				{
					values[(string)property.Attribute("Name")] = (int)property.Attribute("Value");
				}
			}
		}
	}
}

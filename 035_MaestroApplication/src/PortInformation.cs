using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;

namespace Maestro.Application
{
    /// <summary>
    /// Xml example
    /// <Ports>
    ///		<Port Name="Maestro" MonitorName="Maestro Port Monitor" Description="Maestro Port Monitor and Port"/>
    /// </Ports>
    /// </summary>
    public class PortInformation
    {
        private List<PortInformationItem> _ports;

        public PortInformation(string xml)
        {
            ImportXml(xml);
        }

        public void ImportXml(string xml)
        {
            // A fresh list on every import, so calling this again replaces earlier ports instead
            // of adding to them.
            _ports = new List<PortInformationItem>();
            using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
            {
                using (XmlReader reader = XmlReader.Create(ms))
                {
                    while (reader.Read())
                    {
                        XmlNodeType nType = reader.NodeType;
                        // we are only interested in elements
                        if ((nType == XmlNodeType.Element) && (reader.Name == "Port"))
                        {
                            // create item
                            PortInformationItem item = new PortInformationItem();
                            // read all attributes
                            while (reader.MoveToNextAttribute())
                            {
                                item.SetProperty(reader.Name, reader.Value);
                            }
                            // add it to the list
                            _ports.Add(item);
                        }
                    }
                }
            }
        }

        public List<PortInformationItem> Ports
        {
            get { return _ports; }
        }
    }
}

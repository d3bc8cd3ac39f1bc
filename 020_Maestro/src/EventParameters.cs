/*
 * Collects dotted name/value pairs and turns them into an XML Event fragment returned as a byte
 * array. Set stores each value under a key of the form Element.Attribute. GetXml groups the keys
 * by the part before the first dot, then writes one child element per group with one attribute for
 * each remaining name. A value stored under the attribute name UserDefinedAttributes is itself
 * XML. Its Attribute entries are written both as underscore-prefixed attributes on the element and
 * as a nested Attributes block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using Maestro;

namespace Maestro
{
    public class EventParameters
    {
        /// <summary>
        /// Keyed by the full dotted name, so a later Set with the same key replaces the earlier
        /// value and each attribute appears at most once per element.
        /// </summary>
        private Dictionary<string, string> parameters;

        public EventParameters()
        {
            parameters = new Dictionary<string, string>();
        }

        /// <summary>
        /// The key is not checked here; a key without a dot is accepted now but makes GetXml throw
        /// ArgumentOutOfRangeException, because IndexOf returns -1 and Substring(0, -1) is
        /// rejected.
        /// </summary>
        public void Set(string parameterName, string parameterValue)
        {
            parameters[parameterName] = parameterValue;
        }

        public byte[] GetXml()
        {
            /*
              Construct XML section to append to the EventMessage.EventData records 
              EventMessage.EventData.Value looks like this:
              
              <Event>
                <PrinterStatus PrinterName="Front Office Printer">Printer Status Message</PrinterStatus>
                <PrintJobStatus Name="My.btw" Id="226" PrinterName="FrontOffice" Document="" Copies="70" User="Administration" 
                                SubmitMachineIP="AdminPC" SubmitMachineName="Administration" SubmitDate="01/01/1967" SubmitTimeZone="EST">
                  <Message>End Print Job My.btw</Message>
                  <Attributes>
                    <Attribute Name="bob" Value="yoursister"/>
                  </Attributes>
                </PrintJobStatus>
                <NameValuePair Name="AdminName" Value="Administration"/>
                <NameValuePair Name="TimeZone" Value="EST"/>
                <NameValuePair Name="PrintServerIP" Value="TheIP"/>
                <NameValuePair Name="PrinterName" Value="Front Office Printer"/>
                <NameValuePair Name="Title" Value="My.btw"/>
                <NameValuePair Name="PrintSetupName" Value="Default"/>
                <NameValuePair Name="Copies" Value="70"/>
                <NameValuePair Name="RequiresPrintOperationsPrivileges" Value="False"/>
                <NameValuePair Name="IsPagePrintersEvent" Value="False"/>
                <NameValuePair Name="RetryMessageId" Value="10"/>
                <NameValuePair Name="JobTime" Value="01/01/1967 3:00:67"/>
                <NameValuePair Name="PrinterID" Value="226"/>
                <NameValuePair Name="AdminIP" Value="AdminPC"/>
              </Event>
            */
            Dictionary<string, Dictionary<string, string>> xmlElements = new Dictionary<string, Dictionary<string, string>>();
          
            // First pass splits each key at its first dot and buckets it by element name, e.g.
            // PrintJobStatus.Name and PrintJobStatus.Id both land in the PrintJobStatus bucket as
            // Name and Id, while a key a.b.c gives element a with attribute b.c.
            foreach (KeyValuePair<string, string> kvp in parameters)
            {
                int dotPos = kvp.Key.IndexOf('.');
                string elementName = kvp.Key.Substring(0, dotPos);
                string parameterName = kvp.Key.Substring(dotPos + 1);

                Dictionary<string, string> kvpDictionary = null;

                if (xmlElements.ContainsKey(elementName))
                {
                    kvpDictionary = xmlElements[elementName];
                }
                else
                {
                    kvpDictionary = new Dictionary<string, string>();
                    xmlElements[elementName] = kvpDictionary;
                }

                kvpDictionary[parameterName] = kvp.Value;
            }
            
            // Second pass writes the buckets; elements and attributes come out in whatever order
            // the dictionaries enumerate, not necessarily the order of the Set calls.
            MemoryStream ms = new MemoryStream();
            XmlWriter xml = XmlWriter.Create(ms);
            xml.WriteStartElement("Event");
            foreach (KeyValuePair<string, Dictionary<string, string>> kvp in xmlElements)
            {
                xml.WriteStartElement(kvp.Key);
                var kvpDictionary = kvp.Value;

                foreach (KeyValuePair<string, string> xmlAttribute in kvpDictionary)
                {                    
                    // User-defined attributes are expanded into separate attributes on the element
                    // rather than written as one attribute holding raw XML.
                    if(xmlAttribute.Key == "UserDefinedAttributes")
                    {
                        AddUserDefinedAttributes(xml, xmlAttribute.Value);
                    }
                    else
                    {
                        xml.WriteAttributeString(xmlAttribute.Key, xmlAttribute.Value);
                    }
                }

                // The nested Attributes element is written only after every attribute of the
                // current element, since XmlWriter cannot add attributes once child content has
                // started.
                string attributeXml;

                if (kvpDictionary.TryGetValue("UserDefinedAttributes", out attributeXml))
                {
                    AddUserDefinedAttributesElement(xml, attributeXml);
                }

                xml.WriteEndElement();
            }
            
            xml.WriteEndElement();
            // Closing the writer flushes its buffered output into the stream; ToArray still
            // returns the written bytes after the MemoryStream is closed.
            xml.Close();                        
            ms.Close();
                       
            return ms.ToArray();
        }
        /// <summary>
        /// Parses attributeXml, which must be well-formed or LoadXml throws XmlException, and adds
        /// one attribute per Attribute element found at any depth, named from its Name through
        /// FormatAttributeName and valued by its Value; a missing Name or Value reads as an empty
        /// string.
        /// </summary>
        public static void AddUserDefinedAttributes(XmlWriter xml, string attributeXml)
        {            
            XmlDocument xmlDocument = new XmlDocument();
            // With no resolver set, external references in the supplied XML are not fetched while
            // it loads.
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(attributeXml);

            System.Xml.XmlNodeList attributes = xmlDocument.GetElementsByTagName("Attribute");

            foreach (XmlElement attribute in attributes)
            {
                string attributeName = attribute.GetAttribute("Name");
                string attributeValue = attribute.GetAttribute("Value");

                xml.WriteAttributeString(FormatAttributeName(attributeName), attributeValue);
            }
        }
        /// <summary>
        /// Parses the same XML again and writes an Attributes element with one Attribute child per
        /// entry, copying Name and Value verbatim; with no Attribute entries an empty Attributes
        /// element is still written.
        /// </summary>
        public static void AddUserDefinedAttributesElement(XmlWriter xml, string attributeXml)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(attributeXml);

            System.Xml.XmlNodeList attributes = xmlDocument.GetElementsByTagName("Attribute");

            xml.WriteStartElement("Attributes");

            foreach (XmlElement attribute in attributes)
            {
                xml.WriteStartElement("Attribute");   
                xml.WriteAttributeString("Name", attribute.GetAttribute("Name"));
                xml.WriteAttributeString("Value", attribute.GetAttribute("Value"));
                xml.WriteEndElement();
            }
            
            xml.WriteEndElement();
        }

        /// <summary>
        /// Builds an attribute name from free text by removing every character that is not a letter
        /// or digit and prefixing an underscore, so 'Lot #2' becomes '_Lot2' and an empty name
        /// becomes '_'; the prefix also keeps a name such as '2nd' from starting with a digit.
        /// </summary>
        private static string FormatAttributeName(string unformatedAttributeName)
        {
            string ret = unformatedAttributeName;

            // Walking from the end means removing a character never shifts the positions of
            // characters not yet visited.
            for (int i = ret.Length - 1; i >= 0; i--)
            {
                char c = ret[i];

                if(!Char.IsLetterOrDigit(c))
                {
                    ret = ret.Remove(i, 1);
                }
            }

            ret = ret.Insert(0, "_");

            return ret;
        }
    }
}

/*
 * Loads a context XML string into a read-only XPath document and looks up values by a dotted
 * Element or Element.Attribute name, through GetData or the string indexer.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;

namespace Maestro.Library
{
    public class ContextDataParser
    {
        private XPathDocument _xmlDocument;
        private XPathNavigator _xmlNavigator;

        /// <summary>
        /// DTDs are skipped and no resolver is set; malformed XML throws XmlException here.
        /// </summary>
        public ContextDataParser(string contextData)
        {
            StringReader textReader = new StringReader(contextData);
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            readerSettings.DtdProcessing = DtdProcessing.Ignore;
            readerSettings.XmlResolver = null;
            _xmlDocument = new XPathDocument(XmlReader.Create(textReader, readerSettings));
            _xmlNavigator = _xmlDocument.CreateNavigator();
        }

        /// <summary>
        /// Resets the shared navigator to the root, moves to the first element in document order
        /// with that name and no namespace, and for 'Printer.Name' then moves to its Name
        /// attribute. Returns null when either move fails; parts after the second are ignored.
        /// </summary>
        public string GetData(string name)
        {
            string[] ndPath = name.Split(new char[] { '.' });
            _xmlNavigator.MoveToRoot();
            if (!_xmlNavigator.MoveToFollowing(ndPath[0], ""))
                return null;
            if (ndPath.Length > 1 && !_xmlNavigator.MoveToAttribute(ndPath[1], ""))
                return null;
            return _xmlNavigator.InnerXml;
        }

        public string this[string name]
        {
            get
            {
                return GetData(name);
            }
        }
    }
}

/*
 * Reads an XML script file and collects two things: the resolved path from each Format element's
 * text, and each Thumbnail element's src attribute with its PNG data-URI prefix removed. All of
 * the work happens in the constructor. A parsing failure keeps whatever was collected before it.
 * Relative format paths are tried against the script's folder, then against a directory read from
 * the registry, and entries that still cannot be resolved are dropped.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using Microsoft.Win32;
using System.Xml;
using System.Xml.XPath;

namespace Seagull.Drawing.Imaging.Internal
{
    /// <summary>
    /// The properties are filled once during construction and have no public setters.
    /// </summary>
    internal class XmlScriptParser
    {
        private StringCollection _labelFormatFileList;
        /// <summary>
        /// Set true by the first Thumbnail element found, even one whose src is empty.
        /// </summary>
        private bool _hasThumbnailImageTag;
        private StringCollection _thumbnailImagesBase64;

        public StringCollection LabelFormatFileList
        {
            get { return _labelFormatFileList;  }
            private set { _labelFormatFileList = value; }
        }

        public StringCollection ThumbnailImagesBase64
        {
            get { return _thumbnailImagesBase64; }
            private set { _thumbnailImagesBase64 = value; }
        }

        public bool HasThumbnailImageTag
        {
            get { return _hasThumbnailImageTag; }
            private set { _hasThumbnailImageTag = value; }
        }

        public XmlScriptParser(string xmlScriptFilename)
        {
            _labelFormatFileList = new StringCollection();
            _thumbnailImagesBase64 = new StringCollection();
            ExtractXmlValuesFromScript(xmlScriptFilename);
        }

        /// <summary>
        /// Returns an empty string for null or empty input, an unresolvable relative path, or any
        /// exception; rooted paths are returned without checking that the file exists.
        /// </summary>
        private string AddFullPath(string labelFormatFilename, string xmlScriptFilename)
        {
            string fullLabelFilename = string.Empty;

            try
            {
                if (!string.IsNullOrEmpty(labelFormatFilename))
                {
                    // Whitespace around the element text, for example from indented XML, would
                    // otherwise become part of the path.
                    labelFormatFilename = labelFormatFilename.Trim();
                    bool isRelativePath = !Path.IsPathRooted(labelFormatFilename);
                    if (isRelativePath)
                    {
                        string xmlScriptFolder = Path.GetDirectoryName(xmlScriptFilename);
                        fullLabelFilename = Path.Combine(xmlScriptFolder, labelFormatFilename);

                        // The script-relative path is tried first; the registry directories are
                        // only consulted when that file is missing.
                        if (!File.Exists(fullLabelFilename))
                        {
                            // Try registry
                            string formatInstallDirectory = GetRegistryValue(Registry.CurrentUser, @"Software\Seagull Scientific\BarTender\Administrative", "Default Format Directory");
                            // A missing per-user value comes back as null, which Directory.Exists
                            // treats as not existing, so the machine-wide value is tried next.
                            if (!Directory.Exists(formatInstallDirectory))
                            {
                                formatInstallDirectory = GetRegistryValue(Registry.LocalMachine, @"SOFTWARE\Seagull Scientific\BarTender\General", "Format Install Directory");
                            }
                            // Path.Combine throws on null, while an empty string makes it return
                            // the bare relative name, which is then checked against the current
                            // directory.
                            if (formatInstallDirectory == null)
                            {
                                formatInstallDirectory = string.Empty;
                            }

                            fullLabelFilename = Path.Combine(formatInstallDirectory, labelFormatFilename);
                            if (!File.Exists(fullLabelFilename))
                            {
                                fullLabelFilename = string.Empty;
                            }

                        }
                    }
                    else
                    {
                        // full path
                        fullLabelFilename = labelFormatFilename;
                    }
                }
            }
            catch
            {
                // Malformed paths and registry access errors both end in the same dropped entry.
                fullLabelFilename = string.Empty;
            }
            return fullLabelFilename;
        }

        private void ExtractXmlValuesFromScript(string xmlScriptFilename)
        {
            try
            {
                // Use XPathDocument for better performance.
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                // With DTDs ignored and no resolver, the reader does not fetch any external
                // document referenced by the script.
                readerSettings.DtdProcessing = DtdProcessing.Ignore;
                readerSettings.XmlResolver = null;
                XPathDocument xpathDocument;
                using (XmlReader xmlReader = XmlReader.Create(xmlScriptFilename, readerSettings))
                    xpathDocument = new XPathDocument(xmlReader);
                XPathNavigator xpathNavigator = xpathDocument.CreateNavigator();
                XPathExpression xpathExpression;
                XPathNodeIterator xpathNodeIterator;
                
                // Get all format items
                xpathExpression = xpathNavigator.Compile("//Format");
                xpathNodeIterator = xpathNavigator.Select(xpathExpression); 
                foreach (XPathNavigator node in xpathNodeIterator)
                {
                    // node.Value is the element's full text content, including the text of any
                    // child elements.
                    string labelFilename = AddFullPath( node.Value, xmlScriptFilename);
                    if( !string.IsNullOrEmpty(labelFilename) )
                        LabelFormatFileList.Add(labelFilename);
                }

                // Get thumbnails
                xpathExpression = xpathNavigator.Compile("//Thumbnail");
                xpathNodeIterator = xpathNavigator.Select(xpathExpression);
                foreach (XPathNavigator node in xpathNodeIterator)
                {
                    // GetAttribute returns an empty string when src is missing, so an empty entry
                    // is still added.
                    string thumbnailImageBase64 = node.GetAttribute("src", string.Empty);
                    // Removes every occurrence of the prefix, leaving only the base64 payload that
                    // the caller decodes.
                    ThumbnailImagesBase64.Add(thumbnailImageBase64.Replace("data:image/png;base64,", ""));
                    HasThumbnailImageTag = true;
                }
            }
            catch (Exception)
            {
                // This is a best effort attempt at obtaining a thumbnail image. Should an exception occur, there's nothing we can
                // do in the file open persistence object. The calling code will detect that a thumbnail image is not available
                // and will therefore not have a thumbnail image to display.
            }
        }


        private string GetRegistryValue(RegistryKey baseRegKey, string keyFolder, string keyName)
        {
            using (RegistryKey subKey = baseRegKey.OpenSubKey(keyFolder))
            {
                if (subKey == null)
                    return null;

                try
                {
                    // The value name is upper-cased before lookup, which Windows registry name
                    // matching ignores. A value stored as something other than a string fails the
                    // cast and yields null, as does a missing value.
                    return (string)subKey.GetValue(keyName.ToUpperInvariant());
                }
                catch
                {
                    return null;
                }
            }
        }
    }
}

namespace Maestro.Application
{
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;

    /// <summary>
    /// Represents a single item in the list returned by SeagullScriptManager.GetPaperAvailable
    /// </summary>
    public class PaperAvailableItem
    {
        #region Variables

        private string _name;

        #endregion

        #region Constructors

        public PaperAvailableItem()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets a property Name or Value based on the property parameter. The name property must
        /// be spelled exactly as it appears in Seagull.BarTender.Print.SeagullScriptManager.GetPapersAvailable or
        /// will not be set.
        /// </summary>
        /// <param name="property">Property to set</param>
        /// <param name="value">Value to set for property</param>
        public void SetProperty(string property, string value)
        {
            if (Utility.EqualInvariantCultureIgnoreCase(property, "name"))
            {
                _name = value;
            }
        }

        #endregion

        #region Properties

        public string Name
        {
            get { return _name; }
        }
        #endregion
    }

    public class PaperAvailable
    {
        #region Variables

        List<PaperAvailableItem> _paperAvailable;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="xml">Xml output from Seagull.BarTender.Print.SeagullScriptManager.GetPapersAvailable</param>
        public PaperAvailable(string xml)
        {
            ImportXml(xml);
        }

        #endregion

        #region Methods

        public void ImportXml(string xml)
        {
            _paperAvailable = new List<PaperAvailableItem>();

            using (MemoryStream memoryStream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(xml)))
            {
                using (XmlReader reader = XmlReader.Create(memoryStream))
                {
                    while (reader.Read())
                    {
                        PaperAvailableItem paperAvailableItem;
                        switch (reader.NodeType)
                        {
                            case XmlNodeType.Element:
                                // Only interested in "PaperEntry" nodes
                                if (reader.Name != "PaperEntry")
                                {
                                    continue;
                                }

                                paperAvailableItem = new PaperAvailableItem();
                                while (reader.MoveToNextAttribute())
                                {
                                    paperAvailableItem.SetProperty(reader.Name, reader.Value);
                                }
                                _paperAvailable.Add(paperAvailableItem);
                                break;
                            default:
                                // Ignore
                                break;
                        }
                    }
                }
            }
        }

        #endregion

        #region Properties

        public List<PaperAvailableItem> Papers
        {
            get { return _paperAvailable; }
        }
        #endregion
    }
}

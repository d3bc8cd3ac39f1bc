/*
 * Holds one port's name, monitor name and description, filled one attribute at a time through
 * SetProperty and then read through getters.
 */
namespace Maestro.Application
{
    public class PortInformationItem
    {
        private string _name;
        private string _monitorName;
        private string _description;

        public PortInformationItem()
        {
        }

        /// <summary>
        /// Each known key sets one field and returns at once; an unmatched key is ignored, and a
        /// repeated key overwrites the earlier value.
        /// </summary>
        public void SetProperty(string property, string value)
        {
            // name
            if (Utility.EqualInvariantCultureIgnoreCase(property, "name"))
            {
                _name = value;
                return;
            }
            // monitor name
            if (Utility.EqualInvariantCultureIgnoreCase(property, "monitorname"))
            {
                _monitorName = value;
                return;
            }
            // description
            if (Utility.EqualInvariantCultureIgnoreCase(property, "description"))
            {
                _description = value;
                return;
            }
        }

        /// <summary>
        /// Each getter returns null until SetProperty has matched its key.
        /// </summary>
        public string Name
        {
            get { return _name; }
        }
        public string MonitorName
        {
            get { return _monitorName; }
        }
        public string Description
        {
            get { return _description; }
        }
    }
}

using System;
using System.Xml;

namespace EventSystem.Router
{
    /// <summary>
    /// An event filter such as
    /// &lt;Filter&gt;&lt;FilterGroup Operator='Or'&gt;&lt;Criteria Field='Message.ID' Condition='Equals'&gt;&lt;Value&gt;1, 90&lt;/Value&gt;...
    /// Groups join their Criteria and nested groups with And (the default) or Or; the Filter
    /// element is a group too. A Criteria matches when the field equals (Equals) or equals none of
    /// (NotEquals) the comma-separated values, compared without case; other conditions never match.
    /// </summary>
    public class EventTree
    {
        private XmlElement _filter;

        public EventTree(string filterXml)
        {
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.LoadXml(filterXml);
            _filter = document.DocumentElement;
        }

        public bool IsAllowed(EventData eventData)
        {
            return Evaluate(_filter, eventData);
        }

        private bool Evaluate(XmlElement node, EventData eventData)
        {
            if (node.Name == "Criteria")
            {
                return IsMatch(node, eventData);
            }
            bool isOr = String.Equals(node.GetAttribute("Operator"), "Or", StringComparison.OrdinalIgnoreCase);
            foreach (XmlNode child in node.ChildNodes)
            {
                XmlElement element = child as XmlElement;
                if (element != null && Evaluate(element, eventData) == isOr)
                {
                    return isOr;
                }
            }
            return !isOr;
        }

        private bool IsMatch(XmlElement criteria, EventData eventData)
        {
            string fieldValue = GetFieldValue(criteria.GetAttribute("Field"), eventData);
            bool equals = false;
            foreach (XmlElement valueElement in criteria.GetElementsByTagName("Value"))
            {
                foreach (string value in valueElement.InnerText.Split(','))
                {
                    equals |= String.Equals(value.Trim(), fieldValue, StringComparison.OrdinalIgnoreCase);
                }
            }
            switch (criteria.GetAttribute("Condition"))
            {
                case "Equals":
                    return equals;
                case "NotEquals":
                    return !equals;
            }
            return false;
        }

        /// <summary>
        /// Severity and Category are compared by their IDs and XML by the whole event; other fields
        /// are "Element" or "Element.Attribute" of the event.
        /// </summary>
        private static string GetFieldValue(string field, EventData eventData)
        {
            switch (field)
            {
                case "Severity":
                    return eventData.SeverityID;
                case "Category":
                    return eventData.CategoryID;
                case "XML":
                    return eventData.Xml;
            }
            return eventData.GetValue(field);
        }
    }
}

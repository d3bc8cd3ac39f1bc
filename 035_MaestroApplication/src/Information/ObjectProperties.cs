using System;
using System.Collections.Generic;

namespace Maestro.Application
{
    /// <summary>
    /// One named value shown in the information pane's property grid, with the optional usage
    /// and remove buttons of an installed inventory item.
    /// </summary>
    public class ObjectProperty
    {
        public enum PropertyType
        {
            PropertyItemButton,
            PropertyItemString
        }

        private string _name;
        private object _value;
        private PropertyType _type = PropertyType.PropertyItemButton;
        private bool _expanded = true;
        private object _tag;
        private bool _hasRemoveButton;
        private bool _removeButtonEnabled = true;
        private bool _hasUsageButton;
        private bool _usageButtonEnabled = true;

        public ObjectProperty(string name, object value)
        {
            _name = name;
            _value = value;
        }

        public string Name { get { return _name; } }
        public object Value { get { return _value; } }
        public PropertyType Type { get { return _type; } set { _type = value; } }
        public bool Expanded { get { return _expanded; } set { _expanded = value; } }
        public object Tag { get { return _tag; } set { _tag = value; } }
        public bool HasRemoveButton { get { return _hasRemoveButton; } set { _hasRemoveButton = value; } }
        public bool RemoveButtonEnabled { get { return _removeButtonEnabled; } set { _removeButtonEnabled = value; } }
        public bool HasUsageButton { get { return _hasUsageButton; } set { _hasUsageButton = value; } }
        public bool UsageButtonEnabled { get { return _usageButtonEnabled; } set { _usageButtonEnabled = value; } }

        public bool IsProportyTypeString()
        {
            return _type == PropertyType.PropertyItemString;
        }
    }

    /// <summary>
    /// A group of properties: top-level groups are the grid's categories, nested ones its items.
    /// </summary>
    public class ObjectProperties : ObjectProperty
    {
        private List<ObjectProperty> _properties = new List<ObjectProperty>();

        public ObjectProperties() : this(null, null)
        {
        }

        private ObjectProperties(string name, object value) : base(name, value)
        {
        }

        public List<ObjectProperty> Properties { get { return _properties; } }

        public ObjectProperty AddProperty(string name, object value)
        {
            ObjectProperty property = new ObjectProperty(name, value);
            _properties.Add(property);
            return property;
        }

        public ObjectProperties AddPropertyGroup(string name)
        {
            return AddPropertyGroup(name, null);
        }

        public ObjectProperties AddPropertyGroup(string name, object value)
        {
            ObjectProperties group = new ObjectProperties(name, value);
            _properties.Add(group);
            return group;
        }
    }
}

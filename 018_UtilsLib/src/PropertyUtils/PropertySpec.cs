using System;

namespace UtilsLib.PropertyUtils
{
    /// <summary>
    /// One property of a PropertyBag: its shown name, type, category and description, the value
    /// shown when no handler supplies one (DefaultValue), its attributes and a caller's Tag.
    /// </summary>
    public class PropertySpec
    {
        public string Name { get; set; }
        public Type Type { get; set; }
        public string Category { get; set; }
        public string Description { get; set; }
        public object DefaultValue { get; set; }
        public object Tag { get; set; }
        public Attribute[] Attributes { get; set; } = new Attribute[0];

        public PropertySpec(string name, Type type) : this(name, type, null) { }
        public PropertySpec(string name, Type type, string category) : this(name, type, category, null) { }
        public PropertySpec(string name, Type type, string category, string description) : this(name, type, category, description, null) { }
        public PropertySpec(string name, Type type, string category, string description, object defaultValue)
            : this(name, type, category, description, defaultValue, null) { }

        public PropertySpec(string name, Type type, string category, string description, object defaultValue, object tag)
        {
            Name = name;
            Type = type;
            Category = category;
            Description = description;
            DefaultValue = defaultValue;
            Tag = tag;
        }
    }
}

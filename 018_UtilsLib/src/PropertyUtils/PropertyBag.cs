using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace UtilsLib.PropertyUtils
{
    /// <summary>
    /// A set of PropertySpecs shown as properties (ICustomTypeDescriptor, e.g. in a PropertyGrid).
    /// A value is the spec's DefaultValue unless OnGetValue or a GetValue handler sets another;
    /// an edit goes to OnSetValue and the SetValue handlers.
    /// </summary>
    public class PropertyBag : ICustomTypeDescriptor
    {
        /// <summary>
        /// The bag's specs; Contains, IndexOf and Remove also take a spec's Name.
        /// </summary>
        public class PropertySpecCollection : List<PropertySpec>
        {
            public int IndexOf(string name) { return FindIndex(ps => ps.Name == name); }
            public bool Contains(string name) { return IndexOf(name) != -1; }

            public void Remove(string name)
            {
                int index = IndexOf(name);
                if (index != -1)
                    RemoveAt(index);
            }
        }

        private class PropertySpecDescriptor : PropertyDescriptor
        {
            private readonly PropertyBag bag;
            private readonly PropertySpec item;

            public PropertySpecDescriptor(PropertySpec item, PropertyBag bag, Attribute[] attrs)
                : base(item.Name, attrs)
            {
                this.bag = bag;
                this.item = item;
            }

            public override Type ComponentType { get { return bag.GetType(); } }
            public override bool IsReadOnly { get { return Attributes.Matches(ReadOnlyAttribute.Yes); } }
            public override Type PropertyType { get { return item.Type; } }
            public override bool CanResetValue(object component) { return false; }
            public override void ResetValue(object component) { }
            public override bool ShouldSerializeValue(object component) { return false; }
            public override object GetValue(object component) { return bag.GetValueDirect(item); }
            public override void SetValue(object component, object value) { bag.OnSetValue(new PropertySpecEventArgs(item, value)); }
        }

        public PropertySpecCollection Properties { get; } = new PropertySpecCollection();

        /// <summary>
        /// The name of the property a grid selects first when it shows the bag; the first property
        /// when unset or not in the bag.
        /// </summary>
        public string DefaultProperty { get; set; }

        public event PropertySpecEventHandler GetValue;
        public event PropertySpecEventHandler SetValue;

        protected virtual void OnGetValue(PropertySpecEventArgs e)
        {
            if (GetValue != null)
                GetValue(this, e);
        }

        protected virtual void OnSetValue(PropertySpecEventArgs e)
        {
            if (SetValue != null)
                SetValue(this, e);
        }

        /// <summary>
        /// The value of the spec as the bag shows it.
        /// </summary>
        public object GetValueDirect(PropertySpec spec)
        {
            PropertySpecEventArgs e = new PropertySpecEventArgs(spec, spec.DefaultValue);
            OnGetValue(e);
            return e.Value;
        }

        #region ICustomTypeDescriptor
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            List<PropertyDescriptor> props = new List<PropertyDescriptor>();
            foreach (PropertySpec spec in Properties)
            {
                List<Attribute> attrs = new List<Attribute>();
                if (spec.Category != null)
                    attrs.Add(new CategoryAttribute(spec.Category));
                if (spec.Description != null)
                    attrs.Add(new DescriptionAttribute(spec.Description));
                if (spec.Attributes != null)
                    attrs.AddRange(spec.Attributes);
                props.Add(new PropertySpecDescriptor(spec, this, attrs.ToArray()));
            }
            return new PropertyDescriptorCollection(props.ToArray());
        }

        public PropertyDescriptorCollection GetProperties() { return GetProperties(new Attribute[0]); }
        public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
        public string GetClassName() { return TypeDescriptor.GetClassName(this, true); }
        public string GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
        public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this, true); }
        public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
        public PropertyDescriptor GetDefaultProperty()
        {
            PropertyDescriptorCollection props = GetProperties();
            PropertyDescriptor named = DefaultProperty != null ? props.Find(DefaultProperty, false) : null;
            return named ?? (props.Count > 0 ? props[0] : null);
        }
        public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
        public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(this, true); }
        public EventDescriptorCollection GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
        public object GetPropertyOwner(PropertyDescriptor pd) { return this; }
        #endregion
    }
}

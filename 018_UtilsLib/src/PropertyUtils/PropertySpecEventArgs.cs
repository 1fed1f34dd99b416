using System;

namespace UtilsLib.PropertyUtils
{
    /// <summary>
    /// The property being read or written and its value; a GetValue handler sets Value.
    /// </summary>
    public class PropertySpecEventArgs : EventArgs
    {
        public PropertySpec Property { get; private set; }
        public object Value { get; set; }

        public PropertySpecEventArgs(PropertySpec property, object val)
        {
            Property = property;
            Value = val;
        }
    }
}

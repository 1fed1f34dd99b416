/*
 * Stores property values for a PropertyBag in a Hashtable keyed by property name. The get and set
 * overrides read and write that table before calling the base class, and the indexer lets code
 * fill the same table directly.
 */
using System.ComponentModel.Design;
using System.Collections;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using UtilsLib.PropertyUtils;

namespace ViewersLib.Generic.Utils
{
    public class PropertyTable : PropertyBag
    {
        Hashtable propValues;

        public PropertyTable()
        {
            propValues = new Hashtable();
        }

        /// <summary>
        /// Reads and writes the same table as the property grid; a key never set reads as null.
        /// </summary>
        public object this[string key]
        {
            get
            {
                return propValues[key];
            }
            set
            {
                propValues[key] = value;
            }
        }

        protected override void OnGetValue(PropertySpecEventArgs e)
        {
            e.Value = propValues[e.Property.Name];
            base.OnGetValue(e);
        }

        protected override void OnSetValue(PropertySpecEventArgs e)
        {
            propValues[e.Property.Name] = e.Value;
            base.OnSetValue(e);
        }
    }

}

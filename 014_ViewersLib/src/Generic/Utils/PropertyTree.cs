/*
 * Keeps each property's value in its spec's DefaultValue instead of in a separate table. The
 * constructor subscribes to the bag's own GetValue and SetValue events, and the handlers forward
 * to the overrides, which read and write DefaultValue.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using UtilsLib.PropertyUtils;


namespace ViewersLib.Generic.Utils
{
    public class PropertyTree : PropertyBag
    {
        public PropertyTree()
        {
            GetValue += new PropertySpecEventHandler(PropertyTree_GetValue);
            SetValue += new PropertySpecEventHandler(PropertyTree_SetValue);
        }

        void PropertyTree_SetValue(object sender, PropertySpecEventArgs e)
        {
            this.OnSetValue(e);
        }

        void PropertyTree_GetValue(object sender, PropertySpecEventArgs e)
        {
            this.OnGetValue(e);
        }

        /// <summary>
        /// Does not call the base method; the value comes only from the spec.
        /// </summary>
        protected override void OnGetValue(PropertySpecEventArgs e)
        {
            e.Value = e.Property.DefaultValue;
        }

        protected override void OnSetValue(PropertySpecEventArgs e)
        {
            e.Property.DefaultValue = e.Value;
        }
    }
}

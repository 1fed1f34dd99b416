using System;
using System.ComponentModel;
using UtilsLib.PropertyUtils;
using Xunit;

namespace Security.Tests.UtilsLib
{
    public class PropertyBagTests
    {
        [Fact]
        public void ABagShowsDefaultsUnlessAHandlerAnswersAndPassesEditsOn()
        {
            PropertyBag bag = new PropertyBag();
            bag.Properties.Add(new PropertySpec("Size", typeof(long), "File", null, 10L, "size"));
            bag.Properties.Add(new PropertySpec("Name", typeof(string), "File") { Attributes = new Attribute[] { new ReadOnlyAttribute(true) } });
            bag.GetValue += (s, e) => { if (e.Property.Name == "Name") e.Value = "a.txt"; };
            object edited = null;
            bag.SetValue += (s, e) => edited = e.Value;

            PropertyDescriptorCollection props = ((ICustomTypeDescriptor)bag).GetProperties();
            Assert.Equal(10L, props["Size"].GetValue(bag));
            Assert.Equal("a.txt", props["Name"].GetValue(bag));
            Assert.True(props["Name"].IsReadOnly);
            Assert.False(props["Size"].IsReadOnly);
            Assert.Equal("File", props["Size"].Category);
            props["Size"].SetValue(bag, 20L);
            Assert.Equal(20L, edited);

            Assert.Equal(1, bag.Properties.IndexOf("Name"));
            Assert.Equal("size", bag.Properties[0].Tag);
            bag.Properties.Remove("Size");
            Assert.False(bag.Properties.Contains("Size"));
            Assert.Equal(-1, bag.Properties.IndexOf("Size"));
        }
    }
}

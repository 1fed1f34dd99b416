using System;
using System.ComponentModel;

namespace ViewersLib.Generic
{
    /// <summary>
    /// Properties a viewer found in its file, with the caller context of the load.
    /// </summary>
    public class FilePropertiesEventArgs : EventArgs
    {
        public object CallerContext { get; private set; }
        public ICustomTypeDescriptor FileProperties { get; private set; }
        public string PropertiesName { get; private set; }

        public FilePropertiesEventArgs(object callerContext, ICustomTypeDescriptor fileProperties, string propertiesName)
        {
            CallerContext = callerContext;
            FileProperties = fileProperties;
            PropertiesName = propertiesName;
        }
    }
}

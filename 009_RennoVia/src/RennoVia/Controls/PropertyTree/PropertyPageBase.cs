using System;
using System.Windows.Forms;

namespace RennoVia.Controls.PropertyTree
{
    /// <summary>
    /// A page of a property tree: its name in the tree and the path of the folder it goes in
    /// (folder names split by '\', empty for the root).
    /// </summary>
    public class PropertyPageBase : UserControl
    {
        public String PageName = String.Empty;
        public String ParentPath = String.Empty;
        public PropertyTreeControl PropertyTreeControl;

        public PropertyPageBase()
        {
        }

        public PropertyPageBase(String Name)
        {
            PageName = Name;
        }

        public PropertyPageBase(String Name, String ParentPath)
            : this(Name)
        {
            this.ParentPath = ParentPath;
        }
    }
}

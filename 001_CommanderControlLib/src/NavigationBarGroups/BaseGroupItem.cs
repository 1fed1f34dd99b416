using System.Drawing;
using System.Windows.Forms;
using CommanderControlLib.Controls;
using DevExpress.XtraNavBar;

namespace CommanderControlLib.NavigationBarGroups
{
    /// <summary>
    /// What a navigation bar group shows: its caption (read from the header resources by key), its
    /// image, and the container that holds its tree control filling it.
    /// </summary>
    public class BaseGroupItem
    {
        private readonly string caption;
        private readonly Image image;
        private readonly NavBarGroupControlContainer container = new NavBarGroupControlContainer();

        public BaseGroupItem(string caption, string imagePath, BaseTreeViewControl control)
        {
            // A caption with no header resource (a node name, for a branch) is shown as it is.
            string header = Common.ResourceManager.GetHeader(caption);
            this.caption = header == "" ? caption : header;
            this.image = Common.ImageKeeper.GetImage(imagePath);
            control.Dock = DockStyle.Fill;
            container.Controls.Add(control);
        }

        public string Caption
        {
            get { return caption; }
        }

        public Image Image
        {
            get { return image; }
        }

        public NavBarGroupControlContainer Container
        {
            get { return container; }
        }
    }
}

using System.Drawing;
using System.Windows.Forms;

namespace dorlafen.Controls.Common
{
    /// <summary>
    /// Icons by name, in one image list that the lists draw from. The product's icon files are not
    /// in the tree, so each name gets a blank 16x16 placeholder the first time it is asked for.
    /// </summary>
    public class IconsKeeper
    {
        private readonly ImageList images = new ImageList();

        public ImageList ImageList { get { return images; } }

        /// <summary>
        /// Index of the named icon in ImageList; -1 for an empty name (no icon).
        /// </summary>
        public int GetIndex(string name)
        {
            if (string.IsNullOrEmpty(name))
                return -1;
            lock (images)
            {
                if (!images.Images.ContainsKey(name))
                    images.Images.Add(name, new Bitmap(16, 16));
                return images.Images.IndexOfKey(name);
            }
        }

        public Icon GetIcon(string name)
        {
            int index = GetIndex(name);
            Bitmap image = index < 0 ? new Bitmap(16, 16) : (Bitmap)images.Images[index];
            return Icon.FromHandle(image.GetHicon());
        }
    }
}

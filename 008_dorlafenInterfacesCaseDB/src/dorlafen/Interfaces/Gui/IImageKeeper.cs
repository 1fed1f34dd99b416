using System.Drawing;
using System.Windows.Forms;

namespace dorlafen.Interfaces.Gui
{
    /// <summary>
    /// Gives the program's images and icons by name, and the small icon list the views index into.
    /// </summary>
    public interface IImageKeeper
    {
        ImageList SmallIconsList { get; }
        Image GetImage(string name);
        Icon GetIcon(string name);
        int GetIconIndex(string name);
    }
}

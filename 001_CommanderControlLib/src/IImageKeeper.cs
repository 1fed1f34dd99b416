/*
 * Extends the dorlafen IImageKeeper with large-icon, checkbox and plus/minus image lists, icon
 * lookup by name, and adding images from raw byte data.
 */
using System.Windows.Forms;

namespace CommanderControlLib
{
	public interface IImageKeeper : dorlafen.Interfaces.Gui.IImageKeeper
	{
		ImageList LargeIconsList { get; }

		ImageList CheckBoxesIconsList { get; }

		ImageList PlusMinusImagesList { get; }

		int GetIconIndexLarge(string name);

		System.Drawing.Image GetImageEx(string name);

		string AddNativeImage(byte[] imageData, ref bool added);

		void AddNativeIconBig(string key, byte[] imageData);

		void SyncronizeImageLists();
	}
}

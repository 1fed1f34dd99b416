/*
 * Builds a context menu for one given TextBox with Copy, a separator and Select All, the two
 * captions looked up by key from the language manager; both handlers act on that TextBox.
 */
using System;
using System.Windows.Forms;

namespace BraviDex.Controls
{
	///<summary>
	/// Implements command Copy and Select all for given context menu
	///</summary>
	public class TextBoxContextMenu : ContextMenu
	{
		private TextBox textBox;
		private MenuItem menuItemCopy;
		private MenuItem menuItemSep1;
		private MenuItem menuItemSelectAll;

		public TextBoxContextMenu (TextBox textBox){
			this.textBox = textBox;
			menuItemCopy      = new MenuItem (Common.ControlManager.LanguareManager.GetHeader ("menuCopy"), new EventHandler (this.menuItemCopy_Click));
			menuItemSep1      = new MenuItem ("-");
			menuItemSelectAll = new MenuItem (Common.ControlManager.LanguareManager.GetHeader ("menuSelectAll"), new EventHandler (this.menuItemSelectAll_Click));
			this.MenuItems.AddRange (new MenuItem[]{menuItemCopy, menuItemSep1, menuItemSelectAll});
		}
		
		private void menuItemCopy_Click(object sender, EventArgs e){
			// Copies only the selection; passing true keeps the data on the clipboard after the
			// application exits.
			Clipboard.SetDataObject (textBox.SelectedText, true);
		}

		private void menuItemSelectAll_Click(object sender, EventArgs e){
			textBox.SelectAll ();
		}
	}
}

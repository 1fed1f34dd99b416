/*
 * Makes a read-only TextBox whose context menu offers only Copy and Select All, with fixed English
 * captions, each forwarding to the matching TextBox method.
 */
using System;
using System.Windows.Forms;

namespace BraviDex.Controls
{
	public class ReadOnlyTextBox : TextBox
	{
		public ReadOnlyTextBox()
		{
			ContextMenu = new ContextMenu (new MenuItem[]{new MenuItem ("Copy", new EventHandler (this.copyItem_Click)), new MenuItem("Select All", new EventHandler (this.selectItem_Click))});
			ReadOnly = true;
		}

		private void copyItem_Click(object sender, EventArgs args){
			Copy ();
		}

		private void selectItem_Click(object sender, EventArgs args){
			SelectAll ();
		}
	}
}

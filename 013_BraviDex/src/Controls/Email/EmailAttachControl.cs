using System.Windows.Forms;
using dorlafen.Interfaces.Gui;

namespace BraviDex.Controls.Email
{
	/// <summary>
	/// The attachments of a message: a sortable list, with the program's small icons, that the
	/// reading pane's owner fills and that shares the pane's context menu.
	/// </summary>
	public class EmailAttachControl : UserControl
	{
		private readonly ListViewSortedEx listView = new ListViewSortedEx();

		public EmailAttachControl(IGuiManager guiManager)
		{
			listView.Dock = DockStyle.Fill;
			listView.View = View.Details;
			listView.FullRowSelect = true;
			listView.SmallImageList = guiManager.ImageKeeper.SmallIconsList;
			Controls.Add(listView);
		}

		public ListViewSortedEx ListView
		{
			get { return listView; }
		}

		public void SetContextMenu(ContextMenuStrip contextMenu)
		{
			listView.ContextMenuStrip = contextMenu;
		}

		/// <summary>
		/// Another part of the pane took the selection, so no attachment stays selected.
		/// </summary>
		public void DoLostSelection()
		{
			listView.SelectedItems.Clear();
		}
	}
}

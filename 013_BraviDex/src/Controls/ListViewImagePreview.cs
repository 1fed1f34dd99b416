/*
 * Repaints a ListView one item at a time: UpdateItem flags an update, and WndProc then turns the
 * background erase into a no-op and narrows the paint to that item's bounds. RedrawAll invalidates
 * everything and makes the next UpdateItem call only reset the flag.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using RECT = BraviDex.Controls.ListViewEx.RECT;

namespace BraviDex.Controls
{
	public class ListViewImagePreview : ListViewSorted
	{
		private const int WmNull = 0;
		private const int WmSize = 5;
		private const int WmPaint = 15;
		private const int WmEraseBkgnd = 20;

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
			public static extern bool ValidateRect(System.IntPtr handle, ref RECT rect);

		public ListViewImagePreview ()
		{
		}

		private bool updating = false;
		/// <summary>
		/// Set false by RedrawAll; the next UpdateItem call then paints nothing and sets it back to
		/// true.
		/// </summary>
		private bool canupdateitem = true;
		private int itemnumber = 0;
		
		public void UpdateItem(int iIndex) //use this instead of Control.Update for updating one item
		{
			if (canupdateitem)
			{
				this.updating = true;
				this.itemnumber = iIndex;
				// Update processes the pending paint synchronously, so WndProc sees updating as
				// true while it runs.
				this.Update();
				this.updating = false;
			}
			else
			{
				canupdateitem = true;
			}
		}
		
		
		protected override void WndProc(ref Message messg) //overriding window messages 
		{
			if (this.updating)
			{
				if (WmEraseBkgnd == messg.Msg) //prevent background repaint
				{
					// Replacing the message number makes the base procedure treat it as WM_NULL
					// and skip erasing.
					messg.Msg = WmNull;
				}
				else if (WmPaint == messg.Msg) //prevent whole listview repaint
				{
				    RECT update = this.GetWindowRECT ();
					ValidateRect (this.Handle, ref update);
					this.Invalidate(this.Items[this.itemnumber].Bounds);
				}
			}

			if (WmSize == messg.Msg) //WM_SIZE after view changing
			{
				RECT update = this.GetWindowRECT ();
				ValidateRect (this.Handle, ref update);
				this.Invalidate();
			}
			
			base.WndProc (ref messg);
		}
		
		public void RedrawAll () //use this for updating all listview
		{
			this.canupdateitem = false;
			RECT update = this.GetWindowRECT ();
			ValidateRect (this.Handle, ref update);
			this.Invalidate();
		}
		
		private RECT GetWindowRECT( ) //helper function 
		{
			RECT update = new RECT ();
			
			update.left = this.Left;
			update.right = this.Right;
			update.top = this.Top;
			update.bottom = this.Bottom;

			return update;
		}
	}
}

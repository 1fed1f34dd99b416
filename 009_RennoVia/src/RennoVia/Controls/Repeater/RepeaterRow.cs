using System;
using System.Drawing;
using System.Windows.Forms;

namespace RennoVia.Controls.Repeater
{
	/// <summary>
	/// One row of a Repeater: it carries an object and shows its controls side by side, one under
	/// each column of the repeater's header. A click selects the row; its bookmark colour shows
	/// whether it is selected.
	/// </summary>
	public class RepeaterRow : Panel
	{
		private bool isSelected;

		public object Object;
		public Repeater ParentRepeater;

		public event EventHandler SelectedChanged;

		public bool IsSelected
		{
			get { return isSelected; }
			set
			{
				if (isSelected == value)
					return;
				isSelected = value;
				if (ParentRepeater != null)
					BackColor = value ? ParentRepeater.BookmarkSelectColor : ParentRepeater.BookmarkColor;
				SelectedChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		protected override void OnClick(EventArgs e)
		{
			IsSelected = true;
			base.OnClick(e);
		}

		/// <summary>
		/// Puts each control at the left edge of its column, BorderPadding in from the row's top.
		/// </summary>
		public void SetLocation()
		{
			int x = 0;
			for (int i = 0; i < Controls.Count; i++)
			{
				Controls[i].Location = new Point(x + Gap(), Gap());
				x += ColumnWidth(i, Controls[i]);
			}
		}

		/// <summary>
		/// Makes each control as wide as its column, less BorderPadding on each side.
		/// </summary>
		public void SetControlsWidth()
		{
			for (int i = 0; i < Controls.Count; i++)
				Controls[i].Width = Math.Max(0, ColumnWidth(i, Controls[i]) - 2 * Gap());
		}

		/// <summary>
		/// Makes the row as high as its highest control, with BorderPadding above and below.
		/// </summary>
		public void SetPreferedHeight()
		{
			int height = 0;
			foreach (Control control in Controls)
				height = Math.Max(height, control.Height);
			Height = height + 2 * Gap();
		}

		private int Gap()
		{
			return ParentRepeater == null ? 0 : ParentRepeater.BorderPadding;
		}

		// The width of column i; a control with no column keeps its own width.
		private int ColumnWidth(int i, Control control)
		{
			RepeaterColumn column = ParentRepeater == null ? null : ParentRepeater.Columns[i];
			return column == null ? control.Width + 2 * Gap() : column.Width;
		}
	}
}

/*
 * Draws a column header bar and keeps its columns laid out across the parent's width. SetWidth
 * shrinks columns from the last one backward, or widens the last column, until their total matches
 * the width. It then assigns each column's left and right edges, which OnPaint uses to draw names
 * and separators. The mouse handlers let the user drag a resizable column's right edge, and each
 * width change reaches SetSize through the column's WidthChanged event.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using RennoVia.Controls.Common;

namespace RennoVia.Controls.Repeater
{
	/// <summary>
	/// Summary description for Header.
	/// </summary>
	public class Header : Panel
	{
		public event EventHandler ColumnsResize;

		private RepeaterColumnCollection columns = new RepeaterColumnCollection();
        internal int columnPadding = 2;
		/// <summary>
		/// Column being dragged. It is set on mouse down near a right edge and cleared on mouse up,
		/// and while it is set SetWidth does not raise ColumnsResize.
		/// </summary>
		private RepeaterColumn s_MouseColumnMoved;
		private int s_MouseClickPos;
		private int s_OldColWidth;
        private bool f_FreezWidth;

        public Header() : base()
		{
			columns.Cleared += new CollectionClear(OnColumnCleared);
			columns.Inserted += new CollectionChange(OnColumnInserted);
			columns.Removed += new CollectionChange(OnColumnRemoved);
		}

        public RepeaterColumnCollection Columns
		{
			get { return columns; }
			// Handlers move from the old collection and its columns to the new one;
			// OnColumnInserted only subscribes to each column and does not lay them out.
			set
			{
				columns.Cleared -= new CollectionClear(OnColumnCleared);
				columns.Inserted -= new CollectionChange(OnColumnInserted);
				columns.Removed -= new CollectionChange(OnColumnRemoved);
				foreach (RepeaterColumn c in columns)
				{
					c.PropertyChanged -= new EventHandler(colPropertyChanged);
					c.WidthChanged -= new EventHandler(colWidthChanged);
				}
				columns = value;
				columns.Cleared += new CollectionClear(OnColumnCleared);
				columns.Inserted += new CollectionChange(OnColumnInserted);
				columns.Removed += new CollectionChange(OnColumnRemoved);
				foreach (RepeaterColumn c in columns)
					OnColumnInserted(0, c);
			}
		}

		internal void SetSize()
		{
            SetWidth(true);
		}

		internal void SetWidth(bool callEvent)
		{
            // Each column width assignment below raises WidthChanged, which calls back into
            // SetSize; the flag makes those nested calls return at once.
            if (f_FreezWidth || Parent == null)
			{
                return;
			}

            f_FreezWidth = true;

			if (columns.Count == 0)
			{
				Width = Parent.Width/2;
				f_FreezWidth = false;
				return;
			}
			
			Width = Parent.Width;
            int currWidth = 0;

            foreach (RepeaterColumn col in this.Columns)
			{
				currWidth += col.Width;
			}

			// Example: width 300 and widths 100, 150, 120 give a total of 370. The last column
			// could lose 120 - 30 = 90 down to MinWidth, but 370 - 90 = 280 is under 300, so it
			// loses only 370 - 300 = 70 and ends at 50.
			if (currWidth > Width)
			{
				for (int i = Columns.Count - 1; i >=0 ; i--)
				{
					int offset = Columns[i].Width - Columns[i].MinWidth;
					if (offset < 0) offset = 0;

					if ((currWidth - offset) > Width)
					{
						currWidth -= offset;
						Columns[i].Width -= offset;
					}
					else
					{
						int c = currWidth - Width;
						Columns[i].Width -= c;
						break;
					}
				}
			}
			else
			{
				// When the columns total less than the width, the last column absorbs the slack;
				// e.g. a total of 250 against 300 adds 50 to it.
				Columns[Columns.Count - 1].Width += (Width - currWidth); 
			}

            // Example with padding 2 and widths 100 and 150: the first column spans 0 to 102 and
            // the second 101 to 252, so each left edge sits one pixel before the previous right
            // edge.
            int lastPos = columnPadding;
			for (int i = 0; i < columns.Count; i++)
			{
				RepeaterColumn col = columns[i];

				// set column left position
				if (i == 0) 
				{
					col.LeftPosition = 0;
				} 
				else if (col.LeftPosition != lastPos - 1)
				{
					col.LeftPosition = lastPos - 1;
				}

				lastPos += col.Width;

				// set column right position
				if (col.RigthPosition != lastPos)
				{
					col.RigthPosition = lastPos;
				}
			}

            if (callEvent && ColumnsResize != null && s_MouseColumnMoved == null)
            {
                ColumnsResize(this, EventArgs.Empty);
            }

            f_FreezWidth = false;
		}

 
		protected override void OnSizeChanged(EventArgs e)
		{
            // Clearing the guard first lets a size change recompute the layout even if it happened
            // while SetWidth was running.
            f_FreezWidth = false;
            SetWidth(true);
			base.OnSizeChanged (e);
		}
		
		public int HeaderWidth
		{
			get 
			{
                return this.Width;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Pen pShadow = new Pen(SystemColors.ControlDark);
			Pen pLight = new Pen(SystemColors.Window);

            e.Graphics.DrawLine(pLight, 0,0, this.Width - 1, 0);
            e.Graphics.DrawLine(pShadow, 0, this.Height - 1, this.Width - 1, this.Height - 1);
            e.Graphics.DrawLine(pLight, 0,0, 0, this.Height - 1);
			e.Graphics.DrawLine(pShadow, this.Width - 1, 0, this.Width- 1, this.Height - 1);

            base.OnPaint(e);

			StringFormat stringFormat = new StringFormat();
			stringFormat.FormatFlags  |= StringFormatFlags.LineLimit;

			foreach(RepeaterColumn c in columns)
			{
				RectangleF r = new RectangleF(c.LeftPosition + 4, 2, c.RigthPosition - 2 - (c.LeftPosition + 4), Height - 1);
				
				e.Graphics.DrawString(c.Name, Font, new SolidBrush(SystemColors.ControlText), r, stringFormat);
				e.Graphics.DrawLine(pShadow, c.RigthPosition - 1, 2, c.RigthPosition - 1, Height - 3);
				e.Graphics.DrawLine(pLight, c.RigthPosition, 2, c.RigthPosition, Height - 3);
			}
	}

        


		private RepeaterColumn SplitColumn(int x)
		{
			// A column is hit when x lies within 3 pixels either side of its right edge and it can
			// be resized; the first match in collection order wins.
			int splitSize = 3;
			foreach(RepeaterColumn column in columns)
			{
				if (column.CanResize && 
					column.RigthPosition - splitSize <= x && 
					column.RigthPosition + splitSize >= x)
				{
					return column;
				}
			}
			return null;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			// While dragging, the new width is the width at mouse down plus the horizontal
			// distance moved, and base handling is skipped.
			if (s_MouseColumnMoved != null)
			{
				s_MouseColumnMoved.Width = s_OldColWidth + (e.X - s_MouseClickPos);
				return;
			}
			else
            {
			    RepeaterColumn col = SplitColumn(e.X);
			    if (col != null)
				{
					Cursor = Cursors.SizeWE;
				}
				else if (Cursor != Cursors.Default)
				{
					Cursor = Cursors.Default;
				}
			}

            base.OnMouseMove(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			s_MouseColumnMoved = SplitColumn(e.X);
			s_MouseClickPos = e.X;
			if (s_MouseColumnMoved != null)
			{
				s_OldColWidth = s_MouseColumnMoved.Width;
			}

			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (s_MouseColumnMoved != null)
			{
				s_MouseColumnMoved = null;
				// Clearing the drag first lets this SetSize raise ColumnsResize for the finished
				// drag.
				SetSize();
			}

			base.OnMouseUp(e);
		}

		protected void OnColumnInserted(int index, object value)
		{
			RepeaterColumn c = value as RepeaterColumn;

			c.PropertyChanged += new EventHandler(colPropertyChanged);
			c.WidthChanged += new EventHandler(colWidthChanged);
		}


		protected void OnColumnRemoved(int index, object value)
		{
			SetSize();
			RepeaterColumn c = value as RepeaterColumn;
			c.PropertyChanged -= new EventHandler(colPropertyChanged);
			c.WidthChanged -= new EventHandler(colWidthChanged);
		}

		protected void OnColumnCleared()
		{
			SetSize();
		}

		protected void colPropertyChanged(object sender, EventArgs e)
		{
            this.Invalidate();
		}

		protected void colWidthChanged(object sender, EventArgs e)
		{
            SetSize();
			this.Invalidate();
		}
	}
}

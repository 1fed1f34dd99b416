/*
 * Holds one header column's name, optional title, width limits and the pixel edges that Header
 * computes. It raises PropertyChanged for text changes and WidthChanged for widths, so the header
 * can repaint or re-layout.
 */
using System;

namespace RennoVia.Controls.Repeater
{
	/// <summary>
	/// Summary description for RepeaterColumn.
	/// </summary>
	public class RepeaterColumn
	{
		public event EventHandler PropertyChanged;
		public event EventHandler WidthChanged;

		private const string csNoDef = "<no defined>";
		private int width = 80;
		private int minWidth = 30;
		private bool canResize = true;
		private string title;
		private string name;
		private int leftPosition;
		private int rigthPosition;

		internal int LeftPosition
		{
			get 
			{ 
				return leftPosition; 
			}
			set
			{
				if (leftPosition != value)
				{
					leftPosition = value;
				}
			}
		}

		internal int RigthPosition
		{
			get 
			{ 
				return rigthPosition; 
			}
			set
			{
				if (rigthPosition != value)
				{
					rigthPosition = value;
				}
			}
		}


		public bool CanResize
		{
			get { return canResize; }
			set 
			{
				canResize = value;
			}
		}

		/// <summary>
		/// Every set clamps the value to MinWidth and then raises WidthChanged, even when the value
		/// is unchanged; e.g. 10 with MinWidth 30 stores 30. Changing MinWidth later does not
		/// re-clamp the stored width.
		/// </summary>
		public int Width
		{
			get { return width; }
			set 
			{
				width = value;
				if (width < MinWidth) width = MinWidth;
				if (WidthChanged != null)
				{
					WidthChanged(this, EventArgs.Empty);
				}
			}
		}

		public int MinWidth
		{
			get { return minWidth; }
			set { minWidth = value; }
		}

		public string Name
		{
			get { return name; }
			set 
			{
				name = value;
				if (PropertyChanged != null)
				{
					PropertyChanged(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Falls back to Name, then to the fixed placeholder text, when no title was set.
		/// </summary>
		public string Title
		{
			get 
			{ 
				if (title != null) 
				{
					return title;
				}

				if (name != null)
				{
					return name;
				}

				return csNoDef; 
			}
			set 
			{
				title = value;

				if (PropertyChanged != null)
				{
					PropertyChanged(this, EventArgs.Empty);
				}
			}
		}

		public RepeaterColumn()
		{
		}

        public RepeaterColumn(string name, int width):this(name, width, true)
		{
		}

        /// <summary>
        /// Leaves the default width of 80 and resizing on.
        /// </summary>
        public RepeaterColumn(string name)
        {
            this.name = name;
        }

        public RepeaterColumn(string name, int width, bool canResize)
        {
            this.name = name;
            // Going through the property clamps the given width to MinWidth.
            this.Width = width;
            this.canResize = canResize;
        }
	}
}

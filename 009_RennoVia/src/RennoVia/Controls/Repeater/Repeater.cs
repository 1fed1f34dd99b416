/*
 * A scrollable panel that stacks RepeaterRow controls vertically under a column Header, all placed
 * on an inner Canvas panel. Insert, remove and clear events from the items collection add rows to
 * Canvas or take them off it, and then redo the layout. Canvas ControlAdded and ControlRemoved
 * hook and unhook each row's SelectedChanged, so Repeater_SelectedChanged can deselect the other
 * rows and raise SelectedRepeaterItemChanged. RecalculateItemsLocation positions the rows and then
 * calls RecalculateCanvasSize, which sizes Canvas and matches the header width to it.
 * Canvas_LocationChanged moves the header as the canvas scrolls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RennoVia.Controls.Common;

namespace RennoVia.Controls.Repeater
{
	public class Repeater : Panel
	{
		public event SelectedRepeaterItemChangedEvent SelectedRepeaterItemChanged;

        public Repeater() : base()
		{
			// Layout is suspended while the child controls are built; ResumeLayout(false) below
			// resumes it without forcing an immediate layout pass.
			this.SuspendLayout();
			
			header = new Header();
			header.Location = new Point(0, 0); 
			header.Name = "header";
			header.Size = new Size(150, 16);
            header.TabIndex = 0;
			header.BackColor = SystemColors.Control;
            header.ColumnsResize += new EventHandler(headerColumnsResize);

			// The header lives on Canvas next to the rows, so it scrolls with them unless
			// Canvas_LocationChanged moves it back.
			Canvas.Controls.Add(header);
			Canvas.Location = new Point(0, 0);
			Canvas.Size = Size;
			Canvas.LocationChanged += new EventHandler(Canvas_LocationChanged);
			Canvas.ControlAdded += new ControlEventHandler(Canvas_ControlAdded);
			Canvas.ControlRemoved += new ControlEventHandler(Canvas_ControlRemoved);

			Controls.Add(Canvas);
			Name = "Repeater";
			// Setting Size raises OnSizeChanged, which needs header and items, and both already
			// exist at this point.
			Size = new Size(304, 264);

			ResumeLayout(false);

			// Self
			BorderStyle = BorderStyle.Fixed3D;
			BackColor = SystemColors.Window;
			
			// Event Subscription
			items.Clearing += new CollectionClear(OnItemClearing);
			items.Inserted += new CollectionChange(OnItemInserted);
			items.Removed += new CollectionChange(OnItemRemoved);
			// OnItemRemoving is empty; removal work happens in OnItemRemoved after the row has
			// left the collection.
			items.Removing += new CollectionChange(OnItemRemoving);

			AutoScroll = true;
			header.BackColor = SystemColors.Control;
			// This overrides the Window color set above, so the control ends up with the Control
			// color.
			BackColor = SystemColors.Control;
		}

		#region public methods of the Repeater

        public void Clear()
		{
            Items.Clear();
            // After clearing, the header goes back to the top of the canvas, keeping its
            // horizontal position.
            Header.Location = new Point(Header.Location.X, 0);
            RecalculateCanvasSize();
        }

        #region public properties of the Repeater

		RepeaterRowCollection items = new RepeaterRowCollection();
		/// <summary>
		/// Used only when AutoSize is false; otherwise rows size themselves through
		/// SetPreferedHeight.
		/// </summary>
		private int	itemHeight = 70;
		private int	bookmarkWidth = 70;
		private int borderPadding = 2;
		private int cornerSize = 12;

		[
			DefaultValue(true),
			Description(""),
			Category("Data")
		]
        public bool AutoSize
        {
            get { return autoSize; }
            set { autoSize = value; }
        }

		[
			DefaultValue(16),
			Description(""),
			Category("Design")
		]
		public int BorderPadding
		{
			get { return borderPadding; }
			set { borderPadding = value; }
		}


		[
			DefaultValue(20),
			Description(""),
			Category("Design")
		]
		public int ItemHeight
		{
			get	{ return itemHeight; }
			set	{ itemHeight = value; }
		}

		[
			Browsable(false),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public RepeaterRowCollection Items
		{
			get { return items; }
		}    

        RepeaterRow selectedRow = null;

        public RepeaterRow SelectedRow
        {
            get { return selectedRow; }
            set
            {
                // For a row in items, selectedRow is not assigned here; Repeater_SelectedChanged
                // assigns it when the row's SelectedChanged fires. Any value not found in items
                // clears the selection.
                if (items.IndexOf(value) != -1)
                {
                    value.IsSelected = true;
                    return;
                }
                selectedRow = null;
            }
        }

        protected void Repeater_SelectedChanged(object sender, EventArgs e)
        {
            RepeaterRow selectrow = sender as RepeaterRow;
            RepeaterRow oldrow = null;

            // Deselection notifications return here, including those raised by the loop below when
            // it sets IsSelected to false.
            if (!selectrow.IsSelected) return;
            
            selectedRow = selectrow;

            // If several rows were selected, oldrow ends up as the last one found in collection
            // order.
            foreach (RepeaterRow r in items)
            {
                if (r != selectrow && r.IsSelected)
                {
                    oldrow = r;
                    r.IsSelected = false;
                }
            }

            // trigger the event
            this.OnSelectedRepeaterItemChanged(new SelectedRepeaterItemChangedEventArgs(this, selectrow, oldrow));
        }

        [
		DefaultValue(typeof(Color), "255, 255, 255"),
		Description(""),
		Category("Appearance")
		]
		public Color BookmarkColor
		{
			get { return bookmarkColor; }
			set { bookmarkColor = value; }
		}


		[
			DefaultValue(typeof(Color), "255, 255, 220"),
			Description(""),
			Category("Appearance")
		]
		public Color BookmarkSelectColor
		{
			get { return bookmarkSelectColor; }
			set { bookmarkSelectColor = value; }
		}


		[
			DefaultValue(typeof(Size), "32, 32"),
			Description(""),
			Category("Appearance")
		]
		public Size ImageSize
		{
			get { return imageSize; }
			set { imageSize = value; }
		}


		[
			DefaultValue(typeof(Point), "19, 19"),
			Description(""),
			Category("Appearance")
		]
		public Point ImageLocation
		{
			get { return imageLocation; }
			set { imageLocation = value; }
		}


		[
			DefaultValue(12),
			Description(""),
			Category("Appearance")
		]
		public int CornerSize
		{
			get { return cornerSize; }
			set { cornerSize = value; }
		}


		[
			DefaultValue(70),
			Description(""),
			Category("Appearance")
		]
		public int BookmarkWidth
		{
			get { return bookmarkWidth; }
			set { bookmarkWidth = value; }
		}


		[
			Category(
				"Behavior"),
				Description("The Columns collection")
		]
		public RepeaterColumnCollection Columns
		{
			get	{ return Header.Columns; }
			set	{ Header.Columns = value; }
		}

		[
			Browsable(false),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public Header Header
		{
			get	{ return header; }
		}
		#endregion


		#region non-public methods of the Repeater
		protected virtual void OnItemInserted(int index, Object value)
		{
			RepeaterRow item = value as RepeaterRow;
			// The width comes from the header and the height from itemHeight;
			// RecalculateItemsLocation may change both when AutoSize is true.
			item.Size = new Size(header.HeaderWidth, itemHeight);
			item.ParentRepeater = this;
			// Adding the row to Canvas fires Canvas_ControlAdded, which subscribes to its
			// SelectedChanged.
			Canvas.Controls.Add((Control) value);
			RecalculateItemsLocation();
			item.SetLocation();
		}

        protected void OnItemRemoved(int index, Object value)
		{
			Canvas.Controls.Remove(value as Control);
			RecalculateItemsLocation();
		}

        protected void OnItemClearing()
		{
			// Each row is disposed and then removed from Canvas; the removal fires
			// Canvas_ControlRemoved, which unhooks the row.
			foreach(RepeaterRow row in Items)
			{
				row.Dispose();
				Canvas.Controls.Remove(row);
			}
			selectedRow = null;
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			// The canvas is resized before base handling, so size subscribers see the updated
			// canvas.
			RecalculateCanvasSize();
            header.Invalidate();
            base.OnSizeChanged(e);
		}
        protected virtual void OnItemRemoving(int index, Object value)
        {
        }
		#endregion
		#endregion
        protected void headerColumnsResize(object sender, EventArgs e)
        {
            // Column widths set the row widths only in AutoSize mode, so only then does a resize
            // need a new layout.
            if (autoSize)
            {
                RecalculateItemsLocation();
            }
        }

		#region non-public fields and methods of the Repeater
		private	Color bookmarkColor =		SystemColors.Control;
		private Color bookmarkSelectColor =	Color.Ivory;
		private Point imageLocation =		new Point(19, 19);
		private Size imageSize =			new Size(32, 32);

		private Panel Canvas = new Panel();
        private Header header;
        private Boolean autoSize = true;

		private void Canvas_LocationChanged(Object Sender, EventArgs e)
		{
			// When auto-scroll moves Canvas up, its Top goes negative; the header is shifted down
			// by the same amount to stay pinned. Example: Canvas.Top −40 puts the header at Y 40.
			Header.Location = new System.Drawing.Point(Header.Location.X,  -Canvas.Top);
		}

        private void RecalculateItemsLocation()
        {
            // The rows start below the header plus one padding. Example: header 16, padding 2
            // places the first row at 18; with a 70-high row, the second row sits at 90.
            Int32 vt = header.Height + BorderPadding;
            foreach (RepeaterRow item in Items)
            {
                item.Location = new System.Drawing.Point(Header.Location.X + 1, vt);
                if (autoSize)
                {
                    item.Width = Header.HeaderWidth - 2;
                    item.SetControlsWidth();
                    item.SetPreferedHeight();
                    item.SetLocation();
                }
                else
                {
                    item.Height = itemHeight;
                }
                vt += item.Height + BorderPadding;
            }
            RecalculateCanvasSize();
        }

        private	void RecalculateCanvasSize()
		{
			Int32 nuHeight = 0, cHeight = 0, vSb = 0, hSb = 0;
			
			// Content height is the bottom edge of the last row, or just the header height when
			// there are no rows.
			if (Items.Count != 0)
			{
				cHeight = Items[Items.Count - 1].Top;
				cHeight += Items[Items.Count - 1].Height;
			} 
			else
			{
				cHeight = Header.Height;
			}

			// Content that fits makes the canvas fill the visible height. Example: Height 264,
			// padding 2 gives 261. Otherwise the canvas takes the content height and its width
			// shrinks by the vertical scrollbar width.
			if (cHeight < Height - borderPadding)
			{
				nuHeight = Height - borderPadding - 1;
			}
			else
			{
				nuHeight = cHeight;
				vSb = SystemInformation.VerticalScrollBarWidth;
			}

			int cWidth = Width - borderPadding - 1;
			
            {
			    Canvas.Size = new Size(cWidth - vSb, nuHeight - hSb);
            }
            // Keeping the header as wide as the canvas keeps the column area aligned with the
            // rows.
            Header.Width = Canvas.Width;
		}

		private void Canvas_ControlRemoved(object sender, ControlEventArgs e)
		{
			// Only RepeaterRow children carry SelectedChanged; the header and other controls are
			// ignored.
			if (e.Control is RepeaterRow)
			{
				(e.Control as RepeaterRow).SelectedChanged -= new EventHandler(Repeater_SelectedChanged);
			}
		}

		private void Canvas_ControlAdded(object sender, ControlEventArgs e)
		{
			if (e.Control is RepeaterRow)
			{
				(e.Control as RepeaterRow).SelectedChanged += new EventHandler(Repeater_SelectedChanged);
			}
		}
		#endregion

        #region Event Handling

        public virtual void OnSelectedRepeaterItemChanged(SelectedRepeaterItemChangedEventArgs e)
        {
            // The event is raised only when it has subscribers; the null check keeps an
            // unsubscribed repeater from calling a null delegate.
            if (SelectedRepeaterItemChanged != null)
            {
                SelectedRepeaterItemChanged(e);
            }
        }
        #endregion

	}
}

/*
 * Keeps an appended byte buffer and paints it as a grid of monospace characters, showing each byte
 * as its ASCII character or a dot, with per-run colours taken from TextInfo and a highlighted
 * selection range. Layout is recomputed by countingParametrs (visible area, char size, chars per
 * line clamped by the min and max limits, line counts), and buildScrolls then sizes the two scroll
 * bars, whose values are the first visible row and column used by drawing, hit testing and caret
 * moves. OnPaint renders into an off-screen bitmap and copies it to the screen. The selection is
 * two byte indexes, -1 meaning none, changed by mouse drag, arrow keys (Shift extends), select all
 * and selectRegion. Appends grow the buffer, record colours and raise DataChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Text;


namespace RennoVia.Controls.TextRange
{
	/// <summary>
	/// TextRangeControl
	/// Control for displaing text in different foreground and background colors
	/// Readys text is: Text, Binary
	/// 
	/// Control have rules of displaing text:
	/// 
	/// a) MaximumCharsInLine - maximum symbols displaed in one line
	/// b) MinimumCharsInLine - minimum symbols displaed in one line
	/// c) if visibleCharsInLine > MaximumCharsInLine then charsInLine = MaximumCharsInLine
	/// e) if visibleCharsInLine < MinimumCharsInLine then charsInLine = MinimumCharsInLine
	/// </summary>
	public class TextRangeControl : Control
	{
		/// <summary>
		/// const for taking step of mouse wheel
		/// </summary>
		private const int mouseWheelStepDiver = 100;
		// flags to draw scrolls or not to draw
		protected bool		scrollsVisible		= true;
		/// <summary>
		/// -1 means no limit; the MinCharsInLine and MaxCharsInLine setters store -1 for any value
		/// of zero or less, and countingCharsInLine skips the check when it sees -1.
		/// </summary>
		protected int		minCharsInLine		= -1;
		protected int		maxCharsInLine		= -1;
		/// <summary>
		/// Inclusive byte indexes of the selection ends, -1 when nothing is selected. The two ends
		/// are not kept in order: painting and copying take Min and Max of them, and keyboard
		/// selection treats the first as the anchor and the last as the moving end.
		/// </summary>
		protected int		firstSelectedChar	= -1;
		protected int		lastSelectedChar	= -1;

		//text info which store information about colors
		protected TextInfo	textInfo			= null;

		/// <summary>
		/// Data store
		/// </summary>
		protected byte[]	bData				= null;

		// colors and brushes
		protected Color		currentColor;
		protected Color		backgroundColor;
		protected Color		selectionBackgroundColor;
		protected Color		selectionColor;
		protected Brush		currentBrush;
		protected Brush		selectionBrush;
		protected Brush		backgroundBrush;
		/// <summary>
		/// Reused for every painted character: GetCharBrushes recolours these brushes and hands
		/// them out, so a brush it returns is only valid until the next call.
		/// </summary>
		private SolidBrush	charForeBrush		= new SolidBrush( Color.Black );
		private SolidBrush	charBackBrush		= new SolidBrush( Color.White );

		/// <summary>
		/// blockFlag - if its true, reblock control mouse buttons
		/// </summary>
		protected bool		blockFlag			= false;
        /// <summary>
        /// Pixel gaps between the client edges and the text area; visibleRectangle starts at
        /// (leftMargin, topMargin), and the off-screen bitmap includes these gaps.
        /// </summary>
        private int         leftMargin;
        private int         rightMargin;
        private int         topMargin;
        private int         bottomMargin;
        protected MenuItem  copyItem;
        protected MenuItem  selectAllItem;
        protected ContextMenu contextMenu;

		// control parametrs
        protected VScrollBar   vScrollBar;
        protected HScrollBar   hScrollBar;
        /// <summary>
        /// OnResize never lets Width or Height drop below these.
        /// </summary>
        private   int          minWidth;
        private   int          minHeight;

        /// <summary>
        /// Client size minus the visible scroll bars and the margins, recomputed by setVisibleSize
        /// on each layout pass.
        /// </summary>
        protected Size       visibleSize;
        protected StringFormat textFormat;

		// text parametrs
        protected int        linesCount;
        protected int        visibleLinesCount;
        /// <summary>
        /// visibleCharsInLine is how many columns fit on screen; charsInLine is the row stride in
        /// bytes after the min and max limits, so it can exceed the visible count, which is what
        /// enables horizontal scrolling.
        /// </summary>
        protected int        visibleCharsInLine;
        protected int        charsInLine;
        protected Size       charSize;
        /// <summary>
        /// Window into the buffer, copied from the scroll bars at the start of each drawText and
        /// used by hit testing and caret autoscroll between paints.
        /// </summary>
        protected int        firstVisibleChar;
        protected int        lastVisibleChar;
        protected int        firstVisibleRow;
        protected int        firstVisibleColumn;

        /// <summary>
        /// isNowSelect is true while a left-button drag is selecting; isNowKeySelect is true after
        /// a Shift+arrow so that the next plain arrow first collapses the selection onto its moving
        /// end.
        /// </summary>
        protected bool       isNowSelect = false;
        protected bool		 isNowKeySelect = false;
        protected bool       isContextMenuActive= true;


        /// <summary>
        /// Off-screen buffer, rebuilt on every paint; OnMouseMove draws changed cells into it
        /// directly and copies it to the window without a full repaint.
        /// </summary>
        protected Graphics	shadowGraph;
        protected Bitmap	drawBitmap;


        private ScrollBarValueChanged verticalScrollBarChangedHandler;
        public event ScrollBarValueChanged verticalScrollBarChanged {
            add{verticalScrollBarChangedHandler+=value;}
            remove{verticalScrollBarChangedHandler-=value;}
        }
        private ScrollBarValueChanged horizontalScrollBarChangedHandler;
        public event ScrollBarValueChanged horizontalScrollBarChanged {
            add{horizontalScrollBarChangedHandler+=value;}
            remove{horizontalScrollBarChangedHandler-=value;}
        }
        
        /// <summary>
        /// Handlers receive the control's whole buffer after each append.
        /// </summary>
        public delegate void DataChangeDelegate(byte[] bData);
        private DataChangeDelegate dataChangedHandler = null;
        public event DataChangeDelegate DataChanged {
            add{dataChangedHandler+=value;}
            remove{dataChangedHandler-= value;}
        }

        public delegate void ScrollBarValueChanged(int newValue);

        /// <summary>
        /// constructor
        /// </summary>
		public TextRangeControl ()
		{
			// Starts with an empty buffer so the Length checks in painting, copying and moving
			// work before any data is added.
			bData = new byte[ 0 ];
			textInfo = new TextInfo();
			textFormat = new StringFormat();
			textFormat.Trimming = StringTrimming.Character;

			topMargin = 0;
			bottomMargin = 0;
			leftMargin = 0;
			rightMargin = 0;
			minWidth = 50;
			minHeight = 50;

			// Replaces the default font with a monospace one of the same size, because the grid
			// assumes every character has the same advance width.
			Font = new System.Drawing.Font(
                FontFamily.GenericMonospace,
                Font.Size
			);

			currentColor = Color.Black;
			backgroundColor = Color.White;
			currentBrush = new SolidBrush( currentColor );


			selectionColor = Color.White;
			selectionBackgroundColor = Color.DarkBlue;
			selectionBrush = new SolidBrush( selectionBackgroundColor);
			backgroundBrush = new SolidBrush( backgroundColor );
			SetStyle( ControlStyles.DoubleBuffer, true );

			vScrollBar = new VScrollBar();
			vScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
			// Both bars start with a zero range; buildScrolls sets the real ranges on the first
			// layout pass.
			vScrollBar.Maximum = 0;
			vScrollBar.Minimum = 0;
			vScrollBar.Visible = true;
			vScrollBar.ValueChanged += new EventHandler( vScrollBarValueChanged );

			hScrollBar = new HScrollBar();
			hScrollBar.Dock = DockStyle.Bottom;
			hScrollBar.Maximum = 0;
  		        hScrollBar.Minimum = 0;
	    		hScrollBar.ValueChanged += new EventHandler( hScrollBarValueChanged );
			hScrollBar.Visible = true;

			vScrollBar.Height -=  hScrollBar.Height;

			this.Controls.Add( hScrollBar );
			this.Controls.Add( vScrollBar );

            // context menu style
            copyItem = new MenuItem();
            copyItem.Text = "Copy";
            copyItem.Index = 0;
            copyItem.Click +=new EventHandler(copyItemClick);

            selectAllItem = new MenuItem();
            selectAllItem.Text = "Select All...";
            selectAllItem.Index = 1;
            selectAllItem.Click +=new EventHandler(selectAllClick);

            contextMenu = new ContextMenu();
            contextMenu.MenuItems.Add(copyItem);
            contextMenu.MenuItems.Add(selectAllItem);
            // Zero until countingCharSize runs; the layout code divides by these sizes, so they
            // must be measured before any layout.
            charSize  = new Size( 0, 0 );
		}

		/// <summary>
		/// Handler for register event changin scrollBarValue
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void vScrollBarValueChanged(object sender, EventArgs e)
		{
			// Clamps the new value so scrolling stops once the last page is full, then fires the
			// public event with the clamped value. Assigning the clamped value raises ValueChanged
			// again only if it differs, so the second pass finds it in range and stops.
			int newValue = vScrollBar.Value;
			controlVerticalValue( ref newValue );
			vScrollBar.Value = newValue;
			
			if( verticalScrollBarChangedHandler != null )
			{
				verticalScrollBarChangedHandler( vScrollBar.Value );
			}
			Refresh();
		}
		
		/// <summary>
		/// Handler for register event changin scrollBarValue
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void hScrollBarValueChanged(object sender, EventArgs e)
		{
			// No clamping here: the horizontal range is limited through LargeChange in
			// buildHorizontalScrollBar and by OnSizeChanged.
			if( horizontalScrollBarChangedHandler != null )
			{
				horizontalScrollBarChangedHandler( hScrollBar.Value );
			}
			Refresh();
		}

		/// <summary>
		/// Override for onPaint methode
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;

			Brush brush = new SolidBrush( backgroundColor );
			// Layout and scroll bar ranges are recomputed on every paint, so size, font or data
			// changes take effect here even without a resize.
			countingParametrs();

			buildScrolls();
			if( shadowGraph != null )
			{
				shadowGraph.Dispose();
			}
			if( drawBitmap != null )
			{
				drawBitmap.Dispose();
			}
			// A new bitmap is made each time because the visible size may have changed; it covers
			// the text area plus margins, while the scroll bars paint themselves as child
			// controls.
			drawBitmap = new Bitmap( visibleSize.Width + ( leftMargin + rightMargin ),
					visibleSize.Height + ( topMargin + bottomMargin ) );
			shadowGraph = Graphics.FromImage( drawBitmap );

			Rectangle t = new Rectangle( 0, 0, drawBitmap.Width, drawBitmap.Height );
			shadowGraph.FillRectangle( brush, t );
			brush.Dispose();

			// With an empty buffer only the background is painted.
			if( bData.Length != 0 )
			{
				drawText();
			}

			g.DrawImage( drawBitmap, 0, 0 );
			
			base.OnPaint(e);
		}
		
		/// <summary>
	    /// Process key events by buttons
	    /// </summary>
	    /// <param name="e"></param>
	    protected override void OnKeyUp(KeyEventArgs e)
	    {
	    	string s = e.KeyCode.ToString();
	    	int val;
	        switch( e.KeyCode )
	        {
	        case Keys.Next:		// page down
	        	// Page down moves by one screen of rows, capped at Maximum - 1; assigning Value
	        	// then runs vScrollBarValueChanged, which clamps further to the last full page.
	        	// Example: Value 10 with 20 visible rows gives 30.
	        	val = vScrollBar.Value;
	        	val += visibleLinesCount;
	        	vScrollBar.Value = Math.Max( Math.Min( val, vScrollBar.Maximum - 1 ), vScrollBar.Minimum );
	        	break;
	        case Keys.Prior:  // page up
	        	val = vScrollBar.Value;
	        	val -= visibleLinesCount;
	        	vScrollBar.Value = Math.Max( val, vScrollBar.Minimum );
	        	break;
	        // Ctrl+Clear, Ctrl+A and Ctrl+NumPad5 all select everything, and Ctrl+Insert and
	        // Ctrl+C copy. These act on key release and need Control to be the only modifier held.
	        case Keys.Clear:	// ctrl-clear
	        	if( e.Modifiers == Keys.Control )
	        	{
	        		selectAll();
	        	}
	        	break;
	        case Keys.A:		//  ctrl-a
	        	if( e.Modifiers == Keys.Control )
	        	{
	        		selectAll();
	        	}
	        	break;
	        case Keys.NumPad5:	// ctrl-5
	        	if( e.Modifiers == Keys.Control )
	        	{
	        		selectAll();
	        	}
	        	break;
	        case Keys.Insert:	// ctrl insert
	        	if( e.Modifiers == Keys.Control )
	        	{
	        		copyToClipboard();
	        	}
	        	break;
	        case Keys.C:		// ctrl-c
	        	if( e.Modifiers == Keys.Control )
	        	{
	        		copyToClipboard();
	        	}
	        	break;
	        }
	    	base.OnKeyUp(e);
	    }
	    
	    /// <summary>
	    /// redifine input key 
	    /// </summary>
	    /// <param name="msg"></param>
	    /// <param name="keyData"></param>
	    /// <returns></returns>
	    protected override bool ProcessCmdKey ( ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData )
		{
	    	// Arrow keys are caught here because the form would otherwise use them to move focus
	    	// before key events reach the control.
	    	Keys originalKeys = keyData;
	    	if( keyData == Keys.Left )
	    	{
	    		MoveLeft();
	    	}
	    	if( keyData == Keys.Right )
	    	{
	    		MoveRight();
	    	}
	    	if( keyData == Keys.Up )
	    	{
	    		MoveUp();
	    	}
	    	if( keyData == Keys.Down )
	    	{
	    		MoveDown();
	    	}
	    	// decrease 65536 to get shift moving
	    	keyData = (Keys)((int)keyData - 65536);
	    	if( keyData == Keys.Left )
	    	{
	    		MoveShiftLeft();
	    	}
	    	if( keyData == Keys.Right )
	    	{
	    		MoveShiftRight();
	    	}
	    	if( keyData == Keys.Up )
	    	{
	    		MoveShiftUp();
	    	}
	    	if( keyData == Keys.Down )
	    	{
	    		MoveShiftDown();
	    	}
	    	// Arrows with or without Shift are reported as handled so no further processing
	    	// happens; every other key, including Ctrl+arrow, goes to the base class.
	    	Keys code = originalKeys & ~Keys.Shift;
	    	if( code == Keys.Left || code == Keys.Right || code == Keys.Up || code == Keys.Down )
	    	{
	    		return true;
	    	}
	    	return base.ProcessCmdKey( ref msg, originalKeys );
		}

	    /// <summary>
	    /// overrying scroll wheel event
	    /// </summary>
	    /// <param name="e"></param>
	    protected override void OnMouseWheel(MouseEventArgs e)
	    {
	    	// Scrolls one row for every 100 units of wheel delta, using integer division; a
	    	// standard notch of 120 gives 1 row, and a delta of -240 moves down 2 rows. The value
	    	// is clamped like a scroll bar move before it is applied.
	    	int newValue = vScrollBar.Value - e.Delta / mouseWheelStepDiver;
	    	controlVerticalValue( ref newValue );

	    	vScrollBar.Value = newValue;
	    	
	    	base.OnMouseWheel(e);
	    }

	    /// <summary>
	    /// On mouse click syncronize focus
	    /// </summary>
	    /// <param name="e"></param>
	    protected override void OnClick(EventArgs e)
	    {
	    	// Taking focus on click lets the keyboard shortcuts and arrow keys reach this control.
	    	Focus();
	    	base.OnClick(e);
	    }
	    
	    /// <summary>
	    /// Handler of mouse move. proccesing rectangles selecting
	    /// </summary>
	    /// <param name="e"></param>
	    protected override void OnMouseMove(MouseEventArgs e)
	    {

	    	// blockFlag turns off all mouse selection and the context menu.
	    	if( !blockFlag )
	    	{
	    		// select chars
	    		if( isNowSelect == true )
	    		{
	    			// Moves the drag end to the character under the cursor. If either the old or
	    			// the new end is -1, the other end stands in for it so the redraw range below
	    			// is valid.
	    			int charNumber = getCharNumber( e.X, e.Y );
	    			int prevSelectedChar = lastSelectedChar;
	    			LastSelectedChar = charNumber;
	    			if( prevSelectedChar == -1 )
	    			{
	    				prevSelectedChar = lastSelectedChar;
	    			}
	    			if( lastSelectedChar == -1 )
	    			{
	    				lastSelectedChar = prevSelectedChar;
	    			}
	    			
	    			// light drawing
	    			if( prevSelectedChar != -1 && shadowGraph !=null && drawBitmap != null )
	    			{
		    			// Repaints only the characters between the old and new drag end into the
		    			// off-screen buffer, then copies the buffer straight to the window; this
		    			// avoids a full Refresh on every mouse move.
		    			drawText( lastSelectedChar, prevSelectedChar, shadowGraph );
		    			Graphics g = Graphics.FromHwnd( Handle );
		    			g.DrawImage( drawBitmap, 0, 0 );
	    			}
				   	
				   	// autoscroll
				   	if( e.Y < visibleRectangle().Location.Y && vScrollBar.Value > vScrollBar.Minimum )
				   	{
				   		int newValue = vScrollBar.Value;
				   		newValue--;
				   		controlVerticalValue( ref newValue );
				   		vScrollBar.Value = newValue;
				   	}
				   	if( e.Y > visibleRectangle().Location.Y+visibleRectangle().Height && vScrollBar.Value <  vScrollBar.Maximum-1 )
				   	{
				   		int newValue = vScrollBar.Value;
				   		newValue++;
				   		controlVerticalValue( ref newValue );
				   		vScrollBar.Value = newValue;
				   	}
				}
			}
			
			base.OnMouseMove(e);
		}
		
		/// <summary>
		/// Handle mouse button press up
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
		   	try
		   	{
				// A left release takes the drag end from the release point, ends the drag and
				// repaints everything so the buffer matches the final selection.
				if( !blockFlag )
				{
					if( e.Button == MouseButtons.Left )
					{
						if( isNowSelect == true )
				    	{
							int charNumber = getCharNumber( e.X, e.Y );
							LastSelectedChar = charNumber;
				    	}
				   		isNowSelect = false;
				   		Refresh();
					}
				}
			}
			catch(Exception)
			{
			}
			base.OnMouseUp(e);
		}
		
		/// <summary>
		/// Handle mouse button press
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if( !blockFlag )
			{
				if( e.Button == MouseButtons.Left )
				{
					// A new left press clears any selection and repaints before the new one starts
					// at the clicked character.
					FirstSelectedChar = -1;
					LastSelectedChar = -1;
					Refresh();

					int charNumber = getCharNumber( e.X, e.Y );
					if( isNowSelect == false )
					{
						FirstSelectedChar = charNumber;
					}
					LastSelectedChar = charNumber;
					
					// order by char click
					if( LastSelectedChar > FirstSelectedChar )
					{
						int trashCatcher = LastSelectedChar;
						LastSelectedChar = FirstSelectedChar;
						FirstSelectedChar = trashCatcher;
					}
				   	isNowSelect = true;	
				}
				if( e.Button == MouseButtons.Right )
				{
					ShowContextMenu(e);
				}
			}
			base.OnMouseDown(e);
		}

		/// <summary>
		/// Virtual so that derived controls can show a different menu; the menu appears at the
		/// click point only while isContextMenuActive is true.
		/// </summary>
		protected virtual void ShowContextMenu(MouseEventArgs e)
		{
			if (isContextMenuActive)
			{
				Point contextMenuPoint = new Point(e.X, e.Y);
				contextMenu.Show(this, contextMenuPoint);
			}
		}
				
		/// <summary>
		/// if mouse cursor leave control
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
		}
		
		/// <summary>
		/// overrying OnResize
		/// minimum sizes protecting
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(EventArgs e)
		{
			// Setting Width or Height inside the handler enforces the minimum size; layout is then
			// recomputed for the new size.
			Width = Math.Max( minWidth, Width );
			Height = Math.Max( minHeight, Height );
			countingParametrs();
			
			base.OnResize(e);
		}
		
		/// <summary>
		/// Checks that value for vertical scroll is in good diapason
		/// </summary>
		/// <param name="k"></param>
		protected void controlVerticalValue( ref int k )
		{
			// The largest allowed top row is Maximum - visibleLinesCount + 1, so the last page
			// stays full; it is floored at 0 when all rows fit. Example: Maximum 100 and 20
			// visible rows allow 0 to 81.
			if( k < vScrollBar.Minimum )
			{
				k = vScrollBar.Minimum;				
			}
			if( k > vScrollBar.Maximum - visibleLinesCount + 1 )
			{
				k = Math.Max( vScrollBar.Maximum - visibleLinesCount + 1, 0 );
			}
		}

		/// <summary>
		/// overryding resize event
		/// </summary>
		/// <param name="e"></param>
		protected override void OnSizeChanged(EventArgs e)
		{
			// After a resize the horizontal offset is pulled back so the view never starts past
			// the last column that still fills the width. Example: 64 bytes per row with 40
			// visible columns allows offsets 0 to 24.
			countingParametrs();
        	buildScrolls();

        	int maxPos = Math.Max( charsInLine - visibleCharsInLine, 0 );
        	if( hScrollBar.Value > maxPos )
        	{
        		hScrollBar.Value = maxPos;
        	}

			base.OnSizeChanged(e);
		}

		/// <summary>
		///  copy event handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void copyItemClick(object sender,EventArgs e)
        {
        	copyToClipboard();
        }

		/// <summary>
		///  select all event handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void selectAllClick(object sender,EventArgs e)
        {
        	selectAll();
        }

		protected virtual void drawText()
		{
			// Draws every visible character; drawText stops at the end of the buffer, so passing
			// Length as the upper bound is harmless.
			drawText( 0, bData.Length, shadowGraph );
		}

        /// <summary>
        /// Draws text with System.Drawing.Graphics
        /// </summary>
        /// <param name="e"></param>
        protected virtual void drawText( int min, int max, Graphics e )
        {
			// Refreshes the window fields from the scroll bars before drawing, so they are current
			// for drawing and for later hit tests.
			findFirstVisibleChar();
        	findLastVisibleChar(); 
        	findFirstVisibleRow();
        	findFirstVisibleColumn();
        	
        	int currentPos;        	
        	bool flag = false;
        	// Ends are swapped so callers such as OnMouseMove can pass them in either order; the
        	// range is inclusive at both ends.
        	if( max < min )
        	{
        		int temp = max;
        		max = min;
        		min = temp;
        	}
        	// One row past visibleLinesCount is drawn so that a partly visible bottom row is still
        	// painted.
        	for( int i = 0; i <= visibleLinesCount && !flag; ++i )
        	{
        		// Columns stop at the visible width even when rows are longer; the horizontal
        		// offset picks which part of each row is shown.
        		for( int j = 0; j < Math.Min( charsInLine, visibleCharsInLine ) && !flag; ++j )
        		{

			    	// Buffer index of a cell. Example: top row 3, 16 bytes per row, horizontal
			    	// offset 2 and screen cell (j 5, i 0) gives 3*16 + 5 + 2 = 55.
			    	currentPos = ( firstVisibleRow + i ) * charsInLine + j + firstVisibleColumn;
			    	
			    	// The first index past the buffer ends both loops, since every later cell
			    	// would also be past the end.
			    	if( currentPos >= bData.Length )
			    	{
			    		flag = true;
			    		break;
			    	}
        			if( currentPos <= max && currentPos >= min )
			    	{        			
			    		drawChar( currentPos, j, i, e ); 
			    	}
        		}
        	}
        }
        
        protected void findFirstVisibleChar()
        {
        	// find first row vith char how useful
        	int firstRow = vScrollBar.Value;
        	// Index of the first byte in the top visible row: top row times bytes per row.
        	firstVisibleChar = firstRow * charsInLine;
        }
        
        protected void findLastVisibleChar()
        {
        	int lastRow =  vScrollBar.Value;
        	// Covers the visible rows plus one, clamped to the last byte; an empty buffer gives
        	// -1. Example: top row 2, 10 visible rows and 16 bytes per row gives (2+1+10)*16-1 =
        	// 207.
        	lastVisibleChar = ( lastRow + 1 + visibleLinesCount ) * charsInLine - 1;
        	if( lastVisibleChar >= bData.Length )
        	{
        		lastVisibleChar = bData.Length - 1;
        	}
        }

        /// <summary>
        /// draws one char
        /// k         	- number of char in bData
        /// j, i		- x, y place of drawing char
        /// </summary>
        protected virtual void drawChar( int k, int j, int i, Graphics e )
        {
        	int minSelect = Math.Min( FirstSelectedChar, LastSelectedChar );
        	int maxSelect = Math.Max( FirstSelectedChar, LastSelectedChar );
        	try
        	{
        		// Screen position is the grid cell times the character size, offset by the text
        		// area origin.
        		int x = j * charSize.Width + visibleRectangle().Location.X;
        		int y = i * charSize.Height + visibleRectangle().Location.Y;
        		Brush brush, backBrush;
        		GetCharBrushes( k, out brush, out backBrush );
            
        		string str = getStrByte( bData[ k ] );
        		// The cell background is filled first and the character is drawn over it, each
        		// with the brushes chosen for this index.
        		e.FillRectangle( backBrush, x + 2, y, charSize.Width, charSize.Height );
        		e.DrawString( str, Font, brush, x, y );
        	}
        	catch( Exception )
        	{
        	}
		}
        
		protected virtual void GetCharBrushes( int index, out Brush foreBrush, out Brush backBrush )
		{
        	// The selection range is inclusive at both ends. With no selection both ends are -1,
        	// so no real index falls inside it.
        	int minSelect = Math.Min( FirstSelectedChar, LastSelectedChar );
        	int maxSelect = Math.Max( FirstSelectedChar, LastSelectedChar );

            if( index >= minSelect && index <= maxSelect )
            {
                charForeBrush.Color = selectionColor;
                foreBrush = charForeBrush;
                backBrush = selectionBrush;
            }
            else
            {
                // Unselected characters use the colours TextInfo holds for the run this index was
                // appended in.
                charForeBrush.Color = textInfo.getCharForeColor( index );
                foreBrush = charForeBrush;
                charBackBrush.Color = textInfo.getCharBackColor( index );
                backBrush = charBackBrush;
            }
		}
        
        protected void drawBackgroundSquare( int k )
        {
        	int i = ( k - firstVisibleChar ) / charsInLine * charSize.Height + visibleRectangle().Location.X; 
        	int j = ( k - firstVisibleChar ) % charsInLine * charSize.Width + visibleRectangle().Location.Y;

			backgroundBrush = new SolidBrush( backgroundColor  );       	
        	shadowGraph.FillRectangle( backgroundBrush, j + 2, i, charSize.Width, charSize.Height );
        }
		
		/// <summary>
		/// Convert bytes to string by current code table
		/// </summary>
		/// <param name="b"></param>
		/// <returns></returns>
	    private string dataToString( byte[]  b )
	   	{
	   		string s = "";
	   		for(int i = 0; i < b.Length; ++i)
	   		{
	   			if( b[i] < 32 || b[i] > 127 )
	   			{
	   				s += ".";
	   			}
	   			else
	   			{
	   				s +=  (char)b[i];
	   			}
	   		}
	   		return s;
	   	}
		
		/// <summary>
		/// Convert string to bytes by current (now default) code table
		/// </summary>
		/// <param name="b"></param>
		/// <returns></returns>
	  	private byte[] stringToData( string s )
	   	{
	   		byte[] b = new byte[ s.Length];
	   		for(int i = 0; i < s.Length; ++i)
	   		{
	   			b[i] = (byte)s[i];
	   		}
	   		return b;
	   	}
		
		//--------
		// Counters
		//--------
		
		/// <summary>
		/// counting how many chars displaing in one row
		/// </summary>
		protected virtual void countingCharsInLine()
		{
			// Example: a 400 px wide area and 8 px characters give 50 visible columns; with
			// MaxCharsInLine 16 rows hold 16 bytes, and with MinCharsInLine 64 rows hold 64 bytes
			// and scroll horizontally. The minimum is checked last, so it wins when both limits
			// apply.
			visibleCharsInLine = visibleSize.Width / charSize.Width;			
			charsInLine = visibleCharsInLine;
			if( visibleCharsInLine > maxCharsInLine && maxCharsInLine != -1 )
			{
				charsInLine = maxCharsInLine;
			}
			
			if( visibleCharsInLine < minCharsInLine && minCharsInLine != -1 )
			{
				charsInLine = minCharsInLine;
			}
		}
		
		/// <summary>
		/// counting how many display strings
		/// </summary>
		protected virtual void countingRowsInRange()
		{
			// Rounds up so a partial last row still counts. Example: 100 bytes at 16 per row gives
			// 6 full rows plus 4 bytes, so 7 lines.
			linesCount = bData.Length / charsInLine;
			
			if( bData.Length % charsInLine != 0 )
			{
				linesCount++;
			}

			visibleLinesCount = visibleSize.Height / charSize.Height;
		}

		/// <summary>
		/// counting all Parametrs
		/// </summary>
		public virtual void countingParametrs()
		{
			// Order matters: the visible size is found first because countingCharSize measures
			// inside it, and the per-line and row counts need the char size. setTextSize writes
			// linesCount, but countingRowsInRange runs after it and replaces that value with the
			// count based on the bytes.
			setVisibleSize();
		   	countingCharSize();
		   	setTextSize();
			countingCharsInLine();
			countingRowsInRange();
		}

		/// <summary>
		/// bulding vertical scrollBar
		/// </summary>
		protected virtual void buildVerticalScrollBar()
		{
			// With Maximum set to the row count and LargeChange to one page, dragging the bar
			// reaches at most Maximum - LargeChange + 1, the same bound controlVerticalValue
			// applies to other vertical moves.
			vScrollBar.Maximum = linesCount;
			
			if( vScrollBar.Maximum < 0 )
			{
				vScrollBar.Maximum = 0;
			}
			
			vScrollBar.SmallChange = 1;
			
			if( visibleLinesCount < 0 )
			{
				visibleLinesCount = 0;
			}
			
			vScrollBar.LargeChange = visibleLinesCount;
			
			vScrollBar.Minimum = 0;
			
			vScrollBar.Visible = scrollsVisible;
		}
		
		/// <summary>
		/// bulding horisontal scroll bar
		/// </summary>
		protected virtual void buildHorizontalScrollBar()
		{
			// bug-fix bag reference - Maximum = 10, but set LargeChange = 11 and program break 
			int maximum = charsInLine;
			if( maximum > 0 )
			{
				hScrollBar.Maximum =  charsInLine;			
			}
			else
			{
				hScrollBar.Maximum = 0;
			}
			
			hScrollBar.SmallChange = 1;
			
			// visibleCharsInLine is floored at -1 so that LargeChange below is never negative.
			if( visibleCharsInLine < -1 )
			{
				visibleCharsInLine = -1;
			}
			
			// LargeChange is one more than the visible columns, so the farthest drag position is
			// charsInLine - visibleCharsInLine, the same limit OnSizeChanged enforces.
			hScrollBar.LargeChange = visibleCharsInLine  + 1;
			
			hScrollBar.Minimum = 0;
			
			// The horizontal bar is hidden whenever a whole row fits on screen, even when
			// ScrollsVisible is true.
			if(  visibleCharsInLine >= charsInLine )
			{
				hScrollBar.Visible = false;
				return;
			}
			
			hScrollBar.Visible = scrollsVisible;
		}
		
		/// <summary>
		/// build both scrolls
		/// </summary>
		protected virtual void buildScrolls()
		{
			buildVerticalScrollBar();
			buildHorizontalScrollBar();
		}
		
		/// <summary>
		/// set and detect display area
		/// </summary>
		/// <returns></returns>
        protected virtual Rectangle visibleRectangle()
        {
            // The text area starts at the left and top margins and has the size computed by
            // setVisibleSize.
            Point zero = new Point( leftMargin, topMargin );
            Rectangle result = new Rectangle( zero, visibleSize );
            return result;
        }
		
        /// <summary>
        /// set value n display area
        /// </summary>
        protected virtual void setVisibleSize()
        {
        	visibleSize  = new Size( 0, 0 );
			int horWidth = 0;
			// A hidden scroll bar takes no space, so its thickness is subtracted only while it is
			// visible.
			if( hScrollBar.Visible )
			{
			 	horWidth = hScrollBar.Height;							
			}
			
			int vertHeight = 0;
			if( vScrollBar.Visible )
			{
				vertHeight = vScrollBar.Width;								
			}
			
			visibleSize.Height = ClientSize.Height - (horWidth + ( topMargin + bottomMargin ));
			visibleSize.Width = ClientSize.Width - (vertHeight + ( leftMargin+ rightMargin ));
        }
        
        /// <summary>
        /// set textsize
        /// </summary>
        protected virtual void setTextSize()
        {
        	int charsFited;
            // Measures the control's Text wrapped to the visible width; its only output is
            // linesCount, which countingRowsInRange later replaces during countingParametrs.
            Graphics g = Graphics.FromHwnd( Handle );
        	SizeF countingRect = g.MeasureString( Text, Font, visibleSize.Width );  
        	g.MeasureString( Text, Font, countingRect,  textFormat, out charsFited, out linesCount );
        	g.Dispose();
        }
        
        protected override void OnFontChanged(EventArgs e)
        {
            // Keeps only the size of the new font and switches it back to a regular monospace one,
            // so the character grid stays uniform.
            Font = new System.Drawing.Font(
                FontFamily.GenericMonospace,
                Font.Size
			);
			
        	countingCharSize();
			base.OnFontChanged(e);
        }

        /// <summary>
        /// Estimate size of one char in texr
        /// </summary>
        protected virtual void countingCharSize()
        {
        	Graphics g = Graphics.FromHwnd( Handle );
        	// Measures a five-character sample and divides by 5 to get one character's advance,
        	// which is valid because the font is monospace. The width is cast to int before the
        	// division: 40.7 px becomes 40 and then 8.
        	string s = "iopas";
        	SizeF countingRect = g.MeasureString( s, Font,( SizeF )visibleSize, textFormat );  
        	charSize.Height = (int)countingRect.Height;
        	charSize.Width = (int)countingRect.Width / 5;
        	g.Dispose();
        }

        protected void findFirstVisibleRow()
        {
        	firstVisibleRow = vScrollBar.Value;
        }

        /// <summary>
        /// counting first visible column
        /// </summary>
        protected void findFirstVisibleColumn()
        {
        	firstVisibleColumn = hScrollBar.Value;
        }

        /// <summary>
        /// Estimate char number in text over char coordinats in control
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        protected virtual int getCharNumber( int x, int y )
        {
        	int xAxePos, yAxePos;
        	int xOnAxePos, yOnAxePos;
        	int result;
        	xAxePos = visibleRectangle().Location.X;
        	yAxePos = visibleRectangle().Location.Y;
        	
        	// Pixel to cell, then to index. Example: origin (0,0), 8x13 characters and a click at
        	// (50,30) give column 6 and row 2; with top row 10, 16 bytes per row and no horizontal
        	// offset this gives (2+10)*16 + 6 = 198.
        	xOnAxePos = ( x - xAxePos ) / charSize.Width;
        	yOnAxePos = ( y - yAxePos ) / charSize.Height;
        	
        	result = ( yOnAxePos + firstVisibleRow ) * charsInLine + xOnAxePos + firstVisibleColumn;

        	// controling down bound
        	if( result > lastVisibleChar )
        	{
        		result = lastVisibleChar;
        	}
        	return result;
        }
 
        /// <summary>
        /// copy text to clipboard
        /// </summary>
        public virtual void copyToClipboard()
        {
			int vfirst, vlast;
			// The ends are normalised, and nothing is copied when there is no selection or it
			// reaches past the buffer.
			vfirst = Math.Min( FirstSelectedChar, LastSelectedChar );
			vlast = Math.Max( FirstSelectedChar, LastSelectedChar );

			if( vfirst < 0 || vlast < 0 || BinaryData.Length <= vlast )
			{
				return;
			}
			byte[] copyData = new byte[ vlast - vfirst + 1 ];
			Array.Copy( BinaryData, vfirst, copyData, 0, copyData.Length );
			
			int i;
			for( i = 0; i < copyData.Length; ++i )
			{
				// Bytes outside 32..127 become '.' so the ASCII decoding below yields one visible
				// character per byte. Example: bytes 41 00 42 (hex) copy as "A.B".
				if( copyData[ i ] > 127 || copyData[ i ] < 32 )
				{
					copyData[ i ] = 0x2e;
				}
			}
			
			System.Text.ASCIIEncoding dec = new System.Text.ASCIIEncoding();
			string str = dec.GetString( copyData, 0, copyData.Length );
			
			Clipboard.SetDataObject( str );
        }
        
	    /// <summary>
        /// Main text add method
        /// </summary>
        /// <param name="newText"></param>
        /// <param name="fC"></param>
        /// <param name="bC"></param>
        protected virtual void mainAddText( string newText, Color fC, Color bC )
        {
			// Each char is cast to a byte, which keeps only its low 8 bits; 'é' (U+00E9) is stored
			// as 0xE9 and is then shown as a dot.
			byte[] bNewData = new byte[ newText.Length ];
			for( int i = 0; i < newText.Length; ++i )
			{
				bNewData[ i ] = (byte)newText[ i ];
			}
			mainAddBinary( bNewData, fC, bC );
        }
        
        /// <summary>
        /// Main binaty add method
        /// </summary>
        /// <param name="newData"></param>
        protected virtual void mainAddBinary( byte[] newData, Color fC, Color bC )
        {
        	// Every append allocates a new array holding the old bytes followed by the new ones,
        	// then records a colour run whose length equals the new data, so the runs in TextInfo
        	// line up with the buffer in append order.
        	byte[] tData = bData;
        	bData = new byte[ tData.Length + newData.Length ];
        	Array.Copy( tData, 0, bData, 0, tData.Length );
        	Array.Copy( newData, 0, bData, tData.Length, newData.Length );
        	textInfo.addItem( newData.Length, fC, bC );

        	// Handlers get the new buffer itself.
        	DataChange( bData );
        }
        
        protected virtual void DataChange( byte[] b )
        {
        	if( dataChangedHandler != null )
        	{
        		dataChangedHandler( b );
        	}
        }

	   	protected string getStrByte( byte b )
	   	{
            string s;
	   		// Bytes 32 to 127 are shown as that character and every other byte as a dot, the same
	   		// rule copyToClipboard uses.
	   		if( b < 32 || b > 127 )
	   		{
	   			s = ".";
	   		}
	   		else
	   		{
	   			s = "" + (char)b;
	   		}
	   		return s;
	   	}
		
		#region Properties
        public override string Text
        {
            get{return base.Text;}
            set
            {
                // Setting Text replaces the whole buffer with the string's bytes in the current
                // colours, then stores the string in the base control.
                clear();
                addText( value );
                base.Text = value;
            }
        }

        public virtual byte[] BinaryData
        {
			// Returns the control's own buffer; the setter replaces its contents using the current
			// colours.
			get{ return bData; }
			set
			{
				clear();
				addBinary( value );
			}
        }
		
		#region Moving
		/// <summary>
		/// move methods
		/// </summary>
		protected virtual void MoveLeft()
		{
			isNowSelect = false;
			// After a Shift selection a plain arrow first collapses the selection onto its moving
			// end, then moves from there.
			if( isNowKeySelect )
			{
				FirstSelectedChar = LastSelectedChar;
			}
			isNowKeySelect = false;
			// Moving left from index 0, or from no selection (-1), lands on index 0.
			if( FirstSelectedChar <= 0 )
			{
				FirstSelectedChar = 0;
			 	LastSelectedChar = 0;
			}
	    	else
	    	{
				FirstSelectedChar -= 1;
				LastSelectedChar = FirstSelectedChar;
			}
			
			// if needed make autoscroll
			if( FirstSelectedChar % charsInLine < firstVisibleColumn )
			{
				hScrollBar.Value -= 1;
			}

			if( FirstSelectedChar % charsInLine == charsInLine - 1 )
			{
				hScrollBar.Value = Math.Max( hScrollBar.Maximum - visibleCharsInLine, 0 );
			}
			
			// Scrolls up one row when the caret moves above the top visible row.
			if( FirstSelectedChar / charsInLine < firstVisibleRow )
			{
				vScrollBar.Value -= 1;
			}
			
			Refresh();
		}

		protected virtual void MoveRight()
		{
			if( isNowKeySelect )
			{
				FirstSelectedChar = LastSelectedChar;
			}
			
			isNowSelect = false;
			isNowKeySelect = false;
			// Stops at the last byte. From no selection (-1) the caret moves to index 0.
			if( FirstSelectedChar >= BinaryData.Length - 1  )
			{
				FirstSelectedChar = BinaryData.Length - 1;
			 	LastSelectedChar = BinaryData.Length - 1;
			}
	    	else
	    	{
				FirstSelectedChar += 1;
				LastSelectedChar = FirstSelectedChar;
			}
			// if needed make autoscroll

			if( FirstSelectedChar % charsInLine >= firstVisibleColumn + visibleCharsInLine )
			{
				hScrollBar.Value += 1;
			}
			// Wrapping onto a new row resets the view to the left edge.
			if( FirstSelectedChar % charsInLine == 0 )
			{
				hScrollBar.Value = 0;
			}


			if( FirstSelectedChar / charsInLine >= firstVisibleRow + visibleLinesCount )
			{
				vScrollBar.Value += 1;
			}
			Refresh();
		}

		protected virtual void MoveUp()
		{
			if( isNowKeySelect )
			{
				FirstSelectedChar = LastSelectedChar;
			}
			
			isNowSelect = false;
			isNowKeySelect = false;
		    // Moves up a whole row only if one exists above; otherwise the caret stays put.
		    if( FirstSelectedChar - charsInLine >= 0 )
		    {
				FirstSelectedChar -= charsInLine;
			}
			LastSelectedChar = FirstSelectedChar;
			// if needed make autoscroll
			if( FirstSelectedChar / charsInLine < firstVisibleRow )
			{
				vScrollBar.Value -= 1;
			}
			Refresh();
		}
		
		protected virtual void MoveDown()
		{
			if( isNowKeySelect )
			{
				FirstSelectedChar = LastSelectedChar;
			}
			
			isNowSelect = false;
			isNowKeySelect = false;
			// Moves down a whole row only if that position is inside the buffer; otherwise the
			// caret stays put.
			if( FirstSelectedChar + charsInLine < BinaryData.Length )
			{
				FirstSelectedChar += charsInLine;
			}
			LastSelectedChar = FirstSelectedChar;

			// if needed make autoscroll
			if( FirstSelectedChar / charsInLine >= firstVisibleRow + visibleLinesCount )
			{
				vScrollBar.Value += 1;
			}
			Refresh();
		}

		protected virtual void MoveShiftLeft()
		{
			// Shift moves change only LastSelectedChar; FirstSelectedChar stays as the anchor, and
			// the same autoscroll rules follow the moving end.
			isNowKeySelect = true;
			isNowSelect = false;
			if( LastSelectedChar > 0 )
			{
				LastSelectedChar -= 1;
			}
			
			// if needed make autoscroll
			if( LastSelectedChar % charsInLine < firstVisibleColumn )
			{
				hScrollBar.Value -= 1;
			}

			if( LastSelectedChar % charsInLine == charsInLine - 1 )
			{
				hScrollBar.Value = Math.Max( hScrollBar.Maximum - visibleCharsInLine, 0 );
			}
			
			if( LastSelectedChar / charsInLine < firstVisibleRow )
			{
				vScrollBar.Value -= 1;
			}
			Refresh();
		}
		
		protected virtual void MoveShiftRight()
		{
			isNowKeySelect = true;
			isNowSelect = false;
			// The moving end stops at the last byte.
			if( LastSelectedChar < BinaryData.Length - 1 )
			{
				LastSelectedChar += 1;
			}
			
			// if needed make autoscroll
			if( LastSelectedChar % charsInLine >= firstVisibleColumn + visibleCharsInLine )
			{
				hScrollBar.Value += 1;
			}
			if( LastSelectedChar % charsInLine == 0 )
			{
				hScrollBar.Value = 0;
			}
			if( LastSelectedChar / charsInLine >= firstVisibleRow + visibleLinesCount )
			{
				vScrollBar.Value += 1;
			}
			Refresh();
		}
		
		protected virtual void MoveShiftUp()
		{
			isNowKeySelect = true;
			isNowSelect = false;
			// The moving end goes up a row only if one exists above it.
			if( LastSelectedChar - charsInLine >= 0 )
			{
					LastSelectedChar -= charsInLine;
			}
			
			// if needed make autoscroll
			if( LastSelectedChar / charsInLine < firstVisibleRow )
			{
				vScrollBar.Value -= 1;
			}
			Refresh();
		}
		
		
		protected virtual void MoveShiftDown()
		{
			isNowKeySelect = true;
			isNowSelect = false;
			// The moving end goes down a row only if the target is still inside the buffer.
			if( LastSelectedChar + charsInLine <= BinaryData.Length - 1 )
			{
				LastSelectedChar += charsInLine;
			}

			// if needed make autoscroll
			if( LastSelectedChar / charsInLine >= firstVisibleRow + visibleLinesCount )
			{
					vScrollBar.Value += 1;
			}
			Refresh();
		}
        
		#endregion
		
		#region Add methods
		/// <summary>
		/// Add Text data to object
		/// </summary>
		/// <param name="newText"></param>
		public virtual void addText( string newText )
		{
			// These overloads append using the current colours for any colour not given, then
			// repaint.
			mainAddText( newText, currentColor, backgroundColor );
			Refresh();
		}

		public virtual void addText( string newText, Color foreColor )
		{
			mainAddText( newText, foreColor, backgroundColor );
			Refresh();
		}

		public virtual void addText( string newText, Color foreColor, Color backColor )
		{
			mainAddText( newText, foreColor, backColor );
			Refresh();
		}
		/// <summary>
		/// Add byte data to binary
		/// </summary>
		/// <param name="newData"></param>
        public virtual void addBinary( byte[] newData )
        {
        	// Same defaults as addText, without the char-to-byte conversion.
        	mainAddBinary( newData, currentColor, backgroundColor );
        	Refresh();
        }

		public virtual void addBinary( byte[] newData, Color fColor )
		{
			mainAddBinary( newData, fColor, backgroundColor );
			Refresh();
		}

		public virtual void addBinary( byte[] newData, Color fColor, Color bColor )
		{
			mainAddBinary( newData, fColor, bColor );
			Refresh();
		}

		#endregion
 		
		/// <summary>
		/// Clear all bytes in binary and colors
		/// </summary>
		public virtual void clear()
		{
			// Resets the scroll position, selection, buffer and colour runs; it does not repaint
			// or raise DataChanged, and the callers here append right after it.
			vScrollBar.Value = 0;
			firstSelectedChar = -1;
			lastSelectedChar = -1;
			bData = new byte[ 0 ];
			textInfo.clear();
		}

		/// <summary>
		/// Set and get current foreground color
		/// </summary>
		public virtual Color CurrentForeColor
		{
			// Affects only data appended later; text already stored keeps the colours recorded for
			// it.
			get{return currentColor;}
			set{ currentColor = value; }
		}
		
		/// <summary>
		/// Set and get current background color
		/// </summary>
		public virtual Color CurrentBackgroundColor
		{
			// Also used as the fill colour of the whole text area on each paint.
			get{return backgroundColor;}
			set{ backgroundColor = value; }
		}

		/// <summary>
		/// Set and get selected background color
		/// </summary>
		public virtual Color SelectionBackgroundColor
		{
			get{return selectionBackgroundColor;}
			// The selection brush is rebuilt because GetCharBrushes hands out selectionBrush
			// directly rather than a recoloured shared brush.
			set{ selectionBackgroundColor = value; selectionBrush.Dispose(); selectionBrush = new SolidBrush( selectionBackgroundColor ); }
		}

		/// <summary>
		/// Set and get selected foreground color
		/// </summary>
		public virtual Color SelectionColor
		{
			get{return selectionColor;}
			set{ selectionColor = value; }
		}
		
		/// <summary>
		/// Misimum and maximum number of chars in displayed lines
		/// </summary>
		public int MaxCharsInLine
		{
			set
			{
				// Takes effect on the next layout pass; nothing is repainted here.
				maxCharsInLine = value;
				if( maxCharsInLine <= 0 )
				{
					maxCharsInLine = -1;
				}
			}
			get{ return maxCharsInLine; }
		}
		
		public int MinCharsInLine
		{
			set
			{
				minCharsInLine = value;
				if( minCharsInLine <= 0 )
				{
					minCharsInLine = -1;
				}
			}
			get{ return minCharsInLine; }
		}

        public int TopMargin
        {
            set
            {
            	// Each margin change repaints at once, and the paint recomputes the visible area.
            	topMargin = value;
            	Refresh();
            }
        	get {return topMargin; }
        }
        
        public int BottomMargin
        {
            set
            {
            	bottomMargin = value;
            	Refresh();
            }
        	get {return bottomMargin; }
        }

        public int LeftMargin
        {
            set
            {
            	leftMargin = value;
            	Refresh();
            }
        	get {return leftMargin; }
        }

        public int RightMargin
        {
            set
            {
            	rightMargin  = value;
            	Refresh();
            }
        	get {return rightMargin; }
        }
		
        /// <summary>
        /// select all text
        /// </summary>
        public virtual void selectAll()
        {
        	// Selects from the first byte to the last and repaints.
        	FirstSelectedChar = 0;
			LastSelectedChar = BinaryData.Length - 1;
            Refresh();
        }

        /// <summary>
        /// Select region
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="len"></param>
        public virtual void selectRegion( int pos, int len )
        {
        	// Both ends are inclusive. Example: pos 10 with len 4 selects bytes 10 to 13. Any
        	// range reaching past the buffer throws.
        	if( (pos >= bData.Length) || ( pos + len - 1 >= bData.Length ) )
        	{
        		throw new ArgumentOutOfRangeException("Selected out of Text");
        	}
            firstSelectedChar = pos; 
            lastSelectedChar = pos + len - 1;
            Refresh();
        }

        /// <summary>
        /// Scroll text to char with number k
        /// </summary>
        /// <param name="k"></param>
        public virtual void scrollToPosition( int k )
        {
        	// Example: k 100 at 16 bytes per row gives row 6 and column 4. Each scroll value is
        	// capped so the view does not start past the last full page or column window.
        	int newVerticalPos = k / charsInLine;
        	int newHorizontalPos = k % charsInLine;
        	vScrollBar.Value = Math.Min( Math.Max( vScrollBar.Maximum - visibleLinesCount, 0 ), newVerticalPos );
        	hScrollBar.Value = Math.Min( Math.Max( hScrollBar.Maximum - visibleCharsInLine, 0 ), newHorizontalPos );
        	Refresh();
        }
        
        /// <summary>
        /// visible find sub array in Text 
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="len"></param>
        public virtual void find( int pos, int len )
        {
        	try
        	{
        		// Selects the range and scrolls it into view; a range past the buffer is caught
        		// here and the call changes nothing.
        		if( pos + len > bData.Length )
        		{
        			throw new ArgumentOutOfRangeException("Not data in this position");
        		}
            	selectRegion( pos, len );
            	scrollToPosition( pos );
            }
            catch
            {
            }
        }
		
        /// <summary>
        /// Set and get visibale parametr of scrollBars
        /// </summary>
		public bool ScrollsVisible
		{
			set
			{
				// The vertical bar's visibility is applied again on each paint, and the horizontal
				// bar stays hidden while whole rows fit.
				scrollsVisible = value;
				vScrollBar.Visible = scrollsVisible;
				hScrollBar.Visible = scrollsVisible;
				Refresh();
			}
			get{ return scrollsVisible; }
		}
		
		/// <summary>
		/// The row on the top of vertical scroll bar
		/// </summary>
		public int VerticalPosition
		{
			get{ return vScrollBar.Value; }
			set
			{
				// Values outside Minimum to Maximum - 1 are ignored without an error.
				if( vScrollBar.Maximum > value && vScrollBar.Minimum <= value  )
				{
					vScrollBar.Value = value;
				}
			}
		}
		
		/// <summary>
		/// The x-axe of char from left horisontal corner
		/// vil be display on the left of horisontal scroll bar
		/// </summary>
		public int HorizontalPosition
		{
			get{ return hScrollBar.Value; }
			set
			{
				// Unlike VerticalPosition, a value outside Minimum to Maximum - 1 throws.
				if( hScrollBar.Maximum > value && hScrollBar.Minimum <= value )
				{
					hScrollBar.Value = value;
					return;
				}
				throw new ArgumentOutOfRangeException( "Position out of range" );
			}
		}

        /// <summary>
        /// Set and get minimum height
        /// </summary>
        public int MinimumHeight
        {
            // Stores the smaller of value and 50.
            set { minHeight = Math.Min( 50, value ); }
            get { return minHeight; }
        }

        /// <summary>
        /// Set and get minimum width
        /// </summary>
        public int MinimumWidth
        {
            // Stores the smaller of value and 50.
            set { minWidth = Math.Min( 50, value ); }
            get { return minWidth; }
        }
		
		#region View parameters
		
		
		public int fullRowWidth
		{
			// Pixel width of one full row, including any columns scrolled out of view.
			get{ return charSize.Width * charsInLine; }
		}
        
        public int LinesCount
        {
            get{ return linesCount; }
        }
		
        public int VisibleLinesCount
        {
            get{ return visibleLinesCount; }
        }
		
        /// <summary>
        /// Virtual so that derived controls can react to selection changes; all selection code
        /// inside the control except clear and selectRegion goes through these properties.
        /// </summary>
        public virtual int FirstSelectedChar
        {
            get{ return firstSelectedChar; }
    	    set{ firstSelectedChar = value; }
        }
		
        public virtual int LastSelectedChar
        {
            get{ return lastSelectedChar; }
    	    set{ lastSelectedChar = value; }
        }
		
        public int FirstVisibleLine
        {
            get{ return firstVisibleRow; }
        }
		
		public int LastVisibleChar
		{
			// Value from the last drawText, so it can lag behind scrolling until the next paint.
			get{ return lastVisibleChar; }
		}
		
	    /// <summary>
	    /// Use for blocking context menu
	    /// if property setted to false contextMenu dos'nt visible
	    /// if property setted to true contextMenu visible wich right button is pressed
	    /// </summary>
		public bool IsContextMenuActive
	    {
	 		get{ return isContextMenuActive; }
	 		set{ isContextMenuActive = value; }
	    }

		#endregion
		
		
		#endregion

	}
}

/*
 * A hex-dump text control. Appended bytes are kept in a flat buffer and rendered into a screen
 * buffer of fixed-width lines, each holding a 10-char offset, a margin, 16 bytes as two hex digits
 * plus a space, another margin and the same 16 raw bytes. Every append rebuilds the screen buffer
 * from scratch, and drawing and hit-testing work on character indices into it. Mouse drags and
 * arrow keys keep the selection as byte indices, so a selected byte is highlighted in both its hex
 * and raw columns, and dragging in the offset column selects whole lines. An optional HexManager
 * is kept in step both ways, with the freeze flag stopping the two from echoing each other's
 * position changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RennoVia.Controls;
using RennoVia.Controls.TextRange;

namespace RennoVia.Controls.HexView
{
	public class HexViewControl : TextRangeControl
	{
		/// <summary>
		/// Line layout in characters: offset 10 ("0x" plus 8 hex digits), margin 5, hex area 48 (16
		/// bytes × 3), margin 5, raw area 16, giving 84 per line. The hex area therefore starts at
		/// column 15 and the raw area at 68, which are the literals used in CoordsInHex,
		/// CoordsInBinary and the is* tests.
		/// </summary>
		private const int positionCharsCount = 10;
		private const int binaryCharsCount = 16;
		private const int hexChars = 3;
		private const int hexCharsCount = 48;
		private const int firstMarginLength = 5;
		private const int secondMarginLength = 5;

		#region Variables

		// manager
		private HexManager hexManager = null;

		// Свойство для избежания рекурсии
		private bool freeze = false;
		// hex or binary selection
		private Color HighlightSelectionColor = Color.Red;

		// selection flags
		private SelectionType selectType = SelectionType.Hex;
		/// <summary>
		/// The area the current left-button drag began in. It is None between drags, and then
		/// OnMouseMove does nothing.
		/// </summary>
		private NowSelection nowSelectType = NowSelection.None;
		/// <summary>
		/// Anchor line and current line of a drag in the offset column. -1 means no line selection.
		/// </summary>
		private int firstSelectedLine = -1;
		private int lastSelectedLine = -1;
		// text renge values
		private byte[] binary = null;
		private byte[] firstMarginBytes = null;
		private byte[] secondMarginBytes = null;
		/// <summary>
		/// Colour runs for the appended data, one entry per add call with its byte count. They are
		/// looked up by byte index when painting.
		/// </summary>
		private TextInfo binaryInfo = null;
		private int sumCharsCount;
		private Color positionColor = Color.DarkGray;
		private Color positionBackgroundColor = Color.White;

		#endregion

		public HexViewControl()
		{
			int charCount = positionCharsCount + firstMarginLength + hexCharsCount + secondMarginLength + binaryCharsCount;
			this.sumCharsCount = charCount;
			// Minimum and maximum line width are both set to the layout width, so each screen line
			// is exactly one 16-byte row.
			this.MinCharsInLine = charCount;
			this.MaxCharsInLine = charCount;
			BuildMargins();
			this.binary = new byte[0];
			selectType = SelectionType.Hex;
			binaryInfo = new TextInfo();
			blockFlag = true;
			// -1 in both selection ends means nothing is selected.
			firstSelectedChar = -1;
			lastSelectedChar = -1;
		}
		#region Code

		#region Text range functions
		/// <summary>
		/// Concatenates the new bytes onto a fresh copy of the buffer, records their colour run,
		/// then rebuilds the whole screen buffer, so each append costs time proportional to all
		/// data so far.
		/// </summary>
		protected virtual void addBinaryData( byte[] data, Color fC, Color bC )
		{
			binary = sumBytes( binary, data );
			binaryInfo.addItem( data.Length, fC, bC );
			BuildScreenData();
			DataChange( binary );
			Refresh();
		}
		protected override void mainAddText( String newText, Color fC, Color bC )
		{
			// Each char is narrowed to a byte, keeping only its low 8 bits, so text is shown as
			// single bytes.
			byte[] data = new byte[newText.Length];
			for( int i = 0; i < newText.Length; i++ )
				data[i] = (byte) newText[i];
			addBinaryData( data, fC, bC );
		}
		public override void addBinary( byte[] newData )
		{
			addBinaryData( newData, CurrentForeColor, CurrentBackgroundColor );
		}
		public override void addBinary( byte[] newData, Color fC )
		{
			addBinaryData( newData, fC, CurrentBackgroundColor );
		}
		public override void addBinary( byte[] newData, Color fC, Color bC )
		{
			addBinaryData( newData, fC, bC );
		}
		public override void addText( String newText )
		{
			mainAddText( newText, currentColor, CurrentBackgroundColor );
			Refresh();
		}
		public override void addText( String newText, Color foreColor )
		{
			mainAddText( newText, foreColor, CurrentBackgroundColor );
			Refresh();
		}
		public override void addText( String newText, Color foreColor, Color backColor )
		{
			mainAddText( newText, foreColor, backColor );
			Refresh();
		}
		#endregion

		#region Functions called after changing something to build screen data
		/// <summary>
		/// Fills bData with one 84-char line per 16 bytes. For example, 20 bytes give 1 full row
		/// plus a 4-byte partial row, so the length is 84 + 84 = 168.
		/// </summary>
		protected void BuildScreenData()
		{

			base.clear();

			int rows = binary.Length / binaryCharsCount;					// number of full screen rows
			int length = rows * sumCharsCount;					// number of chars in full screen rows
			if( binary.Length % binaryCharsCount != 0 )			// check partitial screen rows here
				length += sumCharsCount;						// number of chars in partitial rows here
			byte[] screenData = new byte[length];					// buffer with screendata, contain all data
			byte[] bytesInLine = new byte[binaryCharsCount];		// buffer for data on one line
			int pos = 0;										// number of current char

			for( int i = 0; i < rows; i++ )							// filling data
			{
				pos = i * sumCharsCount;
				insertBytes( screenData, pos, getPositionBytes( i * binaryCharsCount ) );
				pos += positionCharsCount;
				insertBytes( screenData, pos, firstMarginBytes );
				pos += firstMarginLength;
				Array.Copy( binary, i * binaryCharsCount, bytesInLine, 0, binaryCharsCount );
				insertBytes( screenData, pos, getHexBytes( bytesInLine ) );
				pos += hexCharsCount;
				insertBytes( screenData, pos, secondMarginBytes );
				pos += secondMarginLength;
				insertBytes( screenData, pos, bytesInLine );
			}

			// get full screen for partitial row
			if( binary.Length % binaryCharsCount != 0 )
			{
				// The partial row copies only the remaining bytes. getHexBytes pads the hex area
				// to full width with spaces.
				bytesInLine = new byte[binary.Length % binaryCharsCount];
				pos = rows * sumCharsCount;
				insertBytes( screenData, pos, getPositionBytes( rows * binaryCharsCount ) );
				pos += positionCharsCount;
				insertBytes( screenData, pos, firstMarginBytes );
				pos += firstMarginLength;
				Array.Copy( binary, rows * binaryCharsCount, bytesInLine, 0, bytesInLine.Length );
				insertBytes( screenData, pos, getHexBytes( bytesInLine ) );
				pos += hexCharsCount;
				insertBytes( screenData, pos, secondMarginBytes );
				pos += secondMarginLength;
				insertBytes( screenData, pos, bytesInLine );
				// Blanks the unused tail of the raw area. With 4 bytes left, j runs from 1 to 12
				// and clears the last 12 characters of the buffer.
				for( int j = 1; j < binaryCharsCount - bytesInLine.Length + 1; j++ )
					screenData[screenData.Length - j] = (byte) ' ';
			}
			// The new screen buffer replaces bData only after it is complete.
			bData = screenData;
		}							// end of "BuildScreenData"
		protected String getHex( int b )
		{
			String value = Convert.ToString( b, 16 );
			return value;
		}
		/// <summary>
		/// Each byte becomes two lowercase hex digits and a space, for example 10 gives "0a ".
		/// Missing bytes are padded with three spaces, so the result is always 48 chars.
		/// </summary>
		protected byte[] getHexBytes( byte[] data )
		{
			String str = "";
			String buf = "";
			for( int i = 0; i < data.Length; i++ )
			{
				buf = getHex( data[i] );
				if( buf.Length == 1 )
					buf = "0" + buf;
				str += buf + " ";
			}
			for( int i = data.Length; i < binaryCharsCount; i++ )
				str += "   ";
			return getStrBytes( str );
		}
		/// <summary>
		/// Offset shown as "0x" plus 8 zero-padded hex digits. For example, 32 gives "0x00000020",
		/// which fits the 10-char position column.
		/// </summary>
		protected byte[] getPositionBytes( int pos )
		{
			String tmp1 = "0x";
			String tmp2 = getHex( pos );
			String buf = "00000000";
			String str = tmp1 + buf.Substring( 0, 8 - tmp2.Length ) + tmp2;
			return getStrBytes( str );
		}
		/// <summary>
		/// Same low-8-bit narrowing as mainAddText, valid for the ASCII strings built here.
		/// </summary>
		protected byte[] getStrBytes( String s )
		{
			byte[] TempBytes = new byte[s.Length];
			for( int i = 0; i < s.Length; i++ )
			{
				TempBytes[i] = ( byte ) s[i];
			}
			return TempBytes;
		}
		protected byte[] sumBytes( byte[] b1, byte[] b2 )
		{
			byte[] returning = new byte[b1.Length + b2.Length];
			Array.Copy( b1, 0, returning, 0, b1.Length );
			Array.Copy( b2, 0, returning, b1.Length, b2.Length );
			return returning;
		}
		protected void insertBytes( byte[] b1, int pos, byte[] b2 )
		{
			Array.Copy( b2, 0, b1, pos, b2.Length );
		}
		protected void BuildMargins()
		{
			firstMarginBytes = new byte[firstMarginLength];
			secondMarginBytes = new byte[secondMarginLength];
			for( int i = 0; i < firstMarginBytes.Length; i++ )
				firstMarginBytes[i] = (byte)' ';
			for( int i = 0; i < secondMarginBytes.Length; i++ )
				secondMarginBytes[i] = (byte)' ';
		}
		/// <summary>
		/// Empties the byte buffer and the colour runs before the base state, so later appends
		/// start from offset 0.
		/// </summary>
		public override void clear()
		{
			binary = new byte[0];
			binaryInfo.clear();
			base.clear();
		}

		#endregion

		#region Events
		protected override void OnMouseMove( MouseEventArgs e )
		{
			// Runs only while a drag started by OnMouseDown is active. It maps the pointer to a
			// screen char, then to 1-based column x and line y, then to a byte index.
			if( nowSelectType != NowSelection.None )
			{
				//получаем номер ближайшего к мыше элементов
				int n = getCharNumber( e.X, e.Y );

				//переводим его в координаты
				int x, y;
				GetCoords( n, out x, out y );
				int tmp;
				//переводим номер в номер в массиве байт.
				int num = numInBinary( x, y );
				// Clamped to the last byte. With empty data this gives -1.
				if( num >= binary.Length )
					num = binary.Length - 1;

				// -1 means the pointer is over no hex or raw column, so the selection end stays
				// where it was.
				if( num == -1 )
					num = LastSelectedChar;

				if( nowSelectType == NowSelection.Hex && isHex( x, y ) )
				{
					tmp = LastSelectedChar;
					LastSelectedChar = num;
					// Repaints only the bytes between the old and new selection ends into the
					// shadow bitmap and copies it to the window, instead of a full Refresh.
					DrawHexRegion( tmp, LastSelectedChar, shadowGraph );
					Graphics g = Graphics.FromHwnd( Handle );
					g.DrawImage( drawBitmap, 0, 0 );
				}
				if( nowSelectType == NowSelection.Binary && isBinary( x, y ) )
				{
					tmp = LastSelectedChar;
					LastSelectedChar = num;
					DrawHexRegion( tmp , LastSelectedChar, shadowGraph );
					Graphics g = Graphics.FromHwnd( Handle );
					g.DrawImage( drawBitmap, 0, 0 );
				}
				if( nowSelectType == NowSelection.Position )
				{
					lastSelectedLine = y;
					// Dragging upward flips the ends so both the anchor and current lines are
					// fully covered. For example, anchor 3 and pointer 1 give First 63 and Last
					// 16, which painting orders as 16..63.
					if( lastSelectedLine >= firstSelectedLine )
					{
						FirstSelectedChar = firstSelectedLine * binaryCharsCount;
						LastSelectedChar = ( lastSelectedLine + 1 ) * binaryCharsCount - 1;
					}
					else
					{
						FirstSelectedChar = ( firstSelectedLine + 1 ) * binaryCharsCount - 1;
						LastSelectedChar = lastSelectedLine * binaryCharsCount;
					}
					Refresh();
				}
				// Above the visible area, the view scrolls up one line per mouse move.
				if( e.Y < visibleRectangle().Location.Y && vScrollBar.Value > vScrollBar.Minimum )
				{
					lastVisibleChar = firstVisibleRow * binaryCharsCount;
					int val = vScrollBar.Value;
					val--;
					controlVerticalValue( ref val );
					vScrollBar.Value = val;

				}
				if( e.Y > ( visibleRectangle().Location.Y + visibleRectangle().Height ) && vScrollBar.Value < vScrollBar.Maximum - 1 )
				{
					tmp = LastSelectedChar;
					// Below the visible area, the selection is pushed to the last char of the line
					// after the visible ones, capped at the buffer end, and the view scrolls down
					// one line.
					LastSelectedChar = ( firstVisibleRow + 1 + visibleLinesCount ) * binaryCharsCount - 1;
					if( LastSelectedChar >= bData.Length )
						LastSelectedChar = bData.Length - 1;
					DrawHexRegion( tmp, LastSelectedChar, shadowGraph );
					Graphics g = Graphics.FromHwnd( Handle );
					g.DrawImage( drawBitmap, 0, 0 );

					int val = vScrollBar.Value;
					val++;
					controlVerticalValue( ref val );
					vScrollBar.Value = val;
				}
			}

			base.OnMouseMove( e );
		}
		protected override void OnMouseUp( MouseEventArgs e )
		{
			// Finishes a left-button drag with the same hit-testing as OnMouseMove.
			if( e.Button == MouseButtons.Left )
			{
				int n = getCharNumber( e.X, e.Y );
				int x, y;
				GetCoords( n, out x, out y );
				int num = numInBinary( x, y );
				if( num >= binary.Length )
					num = binary.Length - 1;

				// Caps the end at the screen buffer's last index.
				if( lastSelectedChar >= bData.Length )
					lastSelectedChar = bData.Length - 1;

				if( nowSelectType == NowSelection.Hex && isHex( x, y ) )
				{
					// Assigns the field, not LastSelectedChar, so the Manager's SecondPos is not
					// updated by this step.
					lastSelectedChar = num;
				}
				if( nowSelectType == NowSelection.Binary && isBinary( x, y ) )
				{
					lastSelectedChar = num;
				}
				if( nowSelectType == NowSelection.Position )
				{
					lastSelectedLine = y;
					if( lastSelectedLine >= firstSelectedLine )
					{
						FirstSelectedChar = firstSelectedLine * binaryCharsCount;
						LastSelectedChar = ( lastSelectedLine + 1 ) * binaryCharsCount - 1;
					}
					else
					{
						FirstSelectedChar = ( firstSelectedLine + 1 ) * binaryCharsCount - 1;
						LastSelectedChar = lastSelectedLine * binaryCharsCount;
					}
				}
			}

			// Any button release ends the drag mode.
			nowSelectType = NowSelection.None;
			isNowSelect = false;
			Refresh();
			base.OnMouseUp( e );
		}
		protected override void OnMouseDown( MouseEventArgs e )
		{
			if( e.Button == MouseButtons.Left )
			{
				// A left press drops the old selection before picking a new anchor. The setters
				// also push -1 to the Manager.
				FirstSelectedChar = -1;
				LastSelectedChar = -1;
				firstSelectedLine = -1;
				lastSelectedLine = -1;
				Refresh();
				int n = getCharNumber( e.X, e.Y );
				int x, y;
				GetCoords( n, out x, out y );
				int num = numInBinary( x, y );
				if( num >= binary.Length )
					num = binary.Length - 1;

				// Picks the drag mode from the area under the pointer. The hex, raw and offset
				// column ranges do not overlap, so at most one branch applies.
				if( nowSelectType == NowSelection.None )
				{
					if( isHex( x, y ) )
					{
						FirstSelectedChar = num;
						LastSelectedChar = num;
						nowSelectType = NowSelection.Hex;
					}
					if( isBinary( x, y ) )
					{
						FirstSelectedChar = num;
						LastSelectedChar = num;
						nowSelectType = NowSelection.Binary;
					}
					// Pressing in the offset column selects line y as bytes y*16 to y*16+15.
					if( isPosition( x, y ) )
					{
						firstSelectedLine = y;
						FirstSelectedChar = firstSelectedLine * binaryCharsCount;
						lastSelectedLine = y;
						LastSelectedChar = ( y + 1 ) * binaryCharsCount - 1;
						nowSelectType = NowSelection.Position;
					}
				}
				if( nowSelectType == NowSelection.Hex && isHex( x, y ) )
				{
					LastSelectedChar = num;
				}
				if( nowSelectType == NowSelection.Binary && isBinary( x, y ) )
				{
					LastSelectedChar = num;
				}
				if( nowSelectType == NowSelection.Position )
				{

					lastSelectedLine = y;

					// This branch sets the end from charsInLine, not from the 16-byte line size
					// used for the same case in OnMouseMove and OnMouseUp.
					LastSelectedChar = ( lastSelectedLine + 1 ) * charsInLine;
				}
			}
			// Set for every button, including the right button that opens the context menu.
			isNowSelect = true;

			if( e.Button == MouseButtons.Right )
			{
				ShowContextMenu( e );
			}
			base.OnMouseDown( e );
		}
		#endregion

		#region Working with screen data
		// main drawing function
		protected virtual void DrawHexRegion( int min, int max, Graphics e )
		{
			// Accepts the ends in either order. For each byte index it repaints the raw char and
			// the three hex cells: two digits and the trailing space.
			int posx, posy, abs;
			if( max < min )
			{
				int tmp = max;
				max = min;
				min = tmp;
			}
			for( int i = min; i <= max; i++ )
			{
				CoordsInBinary( i, out posx, out posy, out abs );
				drawChar( abs, posx, posy, e );
				CoordsInHex( i, out posx, out posy, out abs );
				// data
				drawChar( abs, posx, posy, e );
				// space
				drawChar( abs + 1, posx + 1, posy, e );
				// space
				drawChar( abs + 2, posx + 2, posy, e );

			}
		}
		/// <summary>
		/// Draws the whole screen buffer.
		/// </summary>
		protected override void drawText()
		{
			drawText( 0, bData.Length - 1, shadowGraph );
		}						// end of "drawText"
		/// <summary>
		/// Refreshes the visible-range fields first, then walks the visible cells. One more row
		/// than visibleLinesCount is drawn to cover a partly shown line.
		/// </summary>
		protected override void drawText( int min, int max, Graphics e )
		{
			findFirstVisibleChar();
			findLastVisibleChar();
			findFirstVisibleRow();
			findFirstVisibleColumn();
			int num;
			bool flag = false;
			if( max < min )
			{
				int tmp = max;
				max = min;
				min = tmp;
			}
			for( int i = 0; i <= visibleLinesCount && !flag; i++ )
				for( int j = 0; j < Math.Min( charsInLine, visibleCharsInLine ) && !flag; j++ )
				{
					// Visible cell (i, j) maps to buffer index (row + i) * charsInLine + column +
					// j. The first index past the end stops both loops.
					num = ( i + firstVisibleRow ) * charsInLine + j + firstVisibleColumn;
					if( num >= bData.Length )
					{
						flag = true;
					}
					else
						if( num >= min && num <= max )
					{
						drawChar( num, j, i, shadowGraph );
					}
				}
		}
		// get one byte
		protected override void drawChar( int index, int posx, int posy, Graphics e )
		{
			// Converts cell coordinates to pixels inside the visible rectangle. Any exception here
			// is caught and discarded, leaving that cell unpainted.
			try
			{
				int x = posx * charSize.Width + visibleRectangle().Location.X;
				int y = posy * charSize.Height + visibleRectangle().Location.Y;
				Brush fore = new SolidBrush( Color.Firebrick );
				Brush back = new SolidBrush( Color.Firebrick );


				// The Firebrick brushes are replaced here by the brushes for this index.
				GetCharBrushes( index, out fore, out back );
				String str = "";
				if( index < bData.Length && index >= 0 )
				{
					str = getStrByte( bData[index] );
					e.FillRectangle( back, x + 2, y, charSize.Width, charSize.Height );
					e.DrawString( str, Font, fore, x, y );
				}
			}
			catch( Exception e3 ) { e3.ToString(); }

		}
		/// <summary>
		/// Colour precedence, later rules winning: the byte's own colour run, then position-column
		/// colours, then selection colours. The selection ends are ordered with Min and Max because
		/// a drag can leave first greater than last.
		/// </summary>
		protected override void GetCharBrushes( int index, out Brush foreBrush, out Brush backBrush )
		{
			Int32 iSelectionBegin = Math.Min( firstSelectedChar, lastSelectedChar );
			Int32 iSelectionEnd = Math.Max( firstSelectedChar, lastSelectedChar );

			Int32 iLineBegin = Math.Min( firstSelectedLine, lastSelectedLine );
			Int32 iLineEnd = Math.Max( firstSelectedLine, lastSelectedLine );



			int x, y;
			GetCoords( index, out x, out y );
			// Hex and raw cells of the same byte map to the same index here, so both get the same
			// highlight. Other columns give -1.
			int i = numInBinary( x, y );
			backBrush = new SolidBrush( binaryInfo.getCharBackColor( i ) );
			foreBrush = new SolidBrush( binaryInfo.getCharForeColor( i ) );
			if( isPosition( x, y ) )
			{
				backBrush = new SolidBrush( this.PositionBackgroundColor );
				foreBrush = new SolidBrush( this.PositionColor );
			}
			if( selectType == SelectionType.Hex )
			{
				
				if( i >= iSelectionBegin && i <= iSelectionEnd && i != -1 )
				{
					foreBrush = new SolidBrush( selectionColor );
					backBrush = selectionBrush;
				}
				// In the offset column, lines inside the line selection get the red highlight
				// foreground.
				if( y >= iLineBegin && y <= iLineEnd && isPosition( x, y ) )
				{
					foreBrush = new SolidBrush( HighlightSelectionColor );

				}
			}
			// Standart mode compares raw screen indices instead of byte indices. The constructor
			// sets Hex mode.
			if( index >= iSelectionBegin && index <= iSelectionEnd && selectType == SelectionType.Standart )
			{
				foreBrush = new SolidBrush( selectionColor );
				backBrush = selectionBrush;
			}

		}
		#endregion

		#region Functions for scrolling
		public override void scrollToPosition( int k )
		{
			int val = k / binaryCharsCount;
			controlVerticalValue( ref val );
			vScrollBar.Value = val;
		}
		#endregion

		#region Keyboard stuff
		/// <summary>
		/// A plain arrow after shift-selection first collapses to the moving end. It then moves one
		/// byte, clamped at 0. The fields are assigned directly, so the property setters and their
		/// Manager updates do not run.
		/// </summary>
		protected override void MoveLeft()
		{
			isNowSelect = false;
			if( isNowKeySelect) 
				firstSelectedChar = lastSelectedChar;		
			isNowKeySelect = false;

			if( firstSelectedChar <= 0 )					
			{
				firstSelectedChar = 0;
				lastSelectedChar = 0;
			}
			else if( firstSelectedChar > 0 )
			{
				firstSelectedChar--;
				lastSelectedChar = firstSelectedChar;
			}
			if( firstSelectedChar % binaryCharsCount < firstVisibleColumn )
				hScrollBar.Value -= 1;
			// Moving back past a line start lands on byte 15 of the previous line, so horizontal
			// scroll jumps to its far right.
			if( firstSelectedChar % binaryCharsCount == 0xF )
				hScrollBar.Value = hScrollBar.Maximum - visibleCharsInLine;
			if( firstSelectedChar / binaryCharsCount < firstVisibleRow )
				vScrollBar.Value -= 1;
			Refresh();
		}					// end of "MoveLeft"
		protected override void MoveRight()
		{
			if( isNowKeySelect) 
				firstSelectedChar = lastSelectedChar;		
			isNowSelect = false;
			isNowKeySelect = false;

			// Clamped at the last byte. With empty data both ends become -1.
			if( firstSelectedChar >= BinaryData.Length - 1 )
			{
				firstSelectedChar = BinaryData.Length - 1;
				lastSelectedChar = BinaryData.Length - 1;
			}
			else if( firstSelectedChar < BinaryData.Length - 1 )
			{
				firstSelectedChar++;
				lastSelectedChar = firstSelectedChar;
			}

			if( firstSelectedChar % binaryCharsCount >= firstVisibleColumn + visibleCharsInLine )
				hScrollBar.Value += 1;
			// Wrapping onto a new line resets horizontal scroll to the left.
			if( firstSelectedChar % binaryCharsCount == 0 )
				hScrollBar.Value = 0;
			if( firstSelectedChar / binaryCharsCount >= firstVisibleRow + visibleLinesCount )
				vScrollBar.Value += 1;
			Refresh();
		}					// end of "MoveRight"
		protected override void MoveUp()
		{
			if( isNowKeySelect) 
				firstSelectedChar = lastSelectedChar;		
			isNowSelect = false;
			isNowKeySelect = false;

			// Moves by one 16-byte line, and stays put if no line exists above.
			if( firstSelectedChar - binaryCharsCount >= 0 )
				firstSelectedChar -= binaryCharsCount;
			lastSelectedChar = firstSelectedChar;
			if( firstSelectedChar / binaryCharsCount < firstVisibleRow )
				vScrollBar.Value -= 1;
			Refresh();
		}						// end of "MoveUp"
		protected override void MoveDown()
		{
			if( isNowKeySelect) 
				firstSelectedChar = lastSelectedChar;		
			isNowSelect = false;
			isNowKeySelect = false;

			// Stays put unless a byte exists a full line below. For example, with 20 bytes, offset
			// 3 moves to 19 but offset 5 does not move.
			if( firstSelectedChar + binaryCharsCount < BinaryData.Length )
				firstSelectedChar += binaryCharsCount;
			lastSelectedChar = firstSelectedChar;
			if( firstSelectedChar / binaryCharsCount >= firstVisibleRow + visibleLinesCount )
				vScrollBar.Value += 1;
			Refresh();
		}						// end of "MoveDown"
		/// <summary>
		/// Shift variants move only the end, keeping firstSelectedChar as the anchor. They set
		/// isNowKeySelect so the next plain arrow collapses to that end.
		/// </summary>
		protected override void MoveShiftLeft()
		{
			isNowKeySelect = true;
			isNowSelect = false;

			if( lastSelectedChar > 0 )
			{
				lastSelectedChar--;
			}
			if( lastSelectedChar % binaryCharsCount < firstVisibleColumn )
				hScrollBar.Value -= 1;
			if( lastSelectedChar % binaryCharsCount == 0xF )
				hScrollBar.Value = hScrollBar.Maximum - visibleCharsInLine;
			if( lastSelectedChar / binaryCharsCount < firstVisibleRow )
				vScrollBar.Value -= 1;
			Refresh();
		}
		protected override void MoveShiftRight()
		{
			isNowKeySelect = true;
			isNowSelect = false;

			if( lastSelectedChar < BinaryData.Length - 1 )
			{
				lastSelectedChar++;
			}
			if( lastSelectedChar % binaryCharsCount >= firstVisibleColumn + visibleCharsInLine )
				hScrollBar.Value += 1;
			if( lastSelectedChar % binaryCharsCount == 0 )
				hScrollBar.Value = 0;
			if( lastSelectedChar / binaryCharsCount >= firstVisibleRow + visibleLinesCount )
				vScrollBar.Value += 1;
			Refresh();

		}
		protected override void MoveShiftUp()
		{
			isNowKeySelect = true;
			isNowSelect = false;

			if( lastSelectedChar - binaryCharsCount >= 0 )
			{
				lastSelectedChar -= binaryCharsCount;
			}
			if( lastSelectedChar / binaryCharsCount < firstVisibleRow )
				vScrollBar.Value -= 1;
			Refresh();
		}						// end of "MoveShiftUp"
		protected override void MoveShiftDown()
		{
			isNowKeySelect = true;
			isNowSelect = false;
			if( lastSelectedChar + binaryCharsCount <= BinaryData.Length - 1 )
			{
				lastSelectedChar += binaryCharsCount;
			}
			if( lastSelectedChar / binaryCharsCount >= firstVisibleRow + visibleLinesCount )
				vScrollBar.Value += 1;
			Refresh();
		}						// end of "MoveShiftDown"
		#endregion

		#region Getting coordinates
		/// <summary>
		/// Screen index to line y and 1-based column x. The is* tests and numInBinary expect this
		/// 1-based x.
		/// </summary>
		private void GetCoords( int n, out int x, out int y )
		{
			y = n / charsInLine;
			x = n % charsInLine + 1;
		}
		/// <summary>
		/// Byte index to its first hex cell. For example, index 17 gives column 15 + 1*3 = 18 and
		/// row 1. abs is the index into bData, while col and row become relative to the first
		/// visible column and row.
		/// </summary>
		private void CoordsInHex( int index, out int col, out int row, out int abs )
		{
			// 15 is number of chars before hex, 3 - num of chars per byte
			col = 15 + index % binaryCharsCount * 3;
			row = index / binaryCharsCount;
			abs = row * charsInLine + col;
			col = col - firstVisibleColumn;
			row = row - firstVisibleRow;

		}
		/// <summary>
		/// Same mapping for the raw area. For example, index 17 gives column 69 and row 1.
		/// </summary>
		private void CoordsInBinary( int index, out int col, out int row, out int abs )
		{
			// 68 - chars count before binary
			col = 68 + index % binaryCharsCount;
			row = index / binaryCharsCount;
			abs = row * charsInLine + col;
			col = col - firstVisibleColumn;
			row = row - firstVisibleRow;
		}
		/// <summary>
		/// Cell to byte index, or -1 outside the hex and raw areas.
		/// </summary>
		private int numInBinary( int x, int y )
		{

			int num = -1;
			if( isBinary( x, y ) )
				num = y * binaryCharsCount + x - 68 - 1;
			if( isHex( x, y ) )
				num = y * binaryCharsCount + ( x - binaryCharsCount ) / hexChars;
			return num;
		}
		#endregion

		#region Helpers
		/// <summary>
		/// 1-based columns 69 to 84, the 16 raw chars.
		/// </summary>
		private bool isBinary( int x, int y )
		{
			bool ret = false;
			if( x > 68 && x <= 84 )
				ret = true;
			return ret;
		}							// end of "isBinary"
		/// <summary>
		/// 1-based columns 16 to 63, the 48 hex chars.
		/// </summary>
		private bool isHex( int x, int y )
		{
			bool ret = false;
			if( x > 15 && x <= 63 )
				ret = true;
			return ret;
		}							// end of "isHex"
		/// <summary>
		/// Columns 1 to 10, the offset text.
		/// </summary>
		private bool isPosition( int x, int y )
		{
			bool ret = false;
			if( x <= positionCharsCount )
				ret = true;
			return ret;
		}							// end of "isPosition"
		public override Byte[] BinaryData
		{
			get
			{
				return binary;
			}
			set
			{
				// Setting the data replaces all content, because clear runs before the append.
				clear();
				addBinary( value );
			}
		}							// end of "Binary"
		public override String Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				clear();
				addText( value );
			}
		}							// end of "Text"
		public virtual Color PositionColor
		{
			get
			{
				return positionColor;
			}
			set
			{
				positionColor = value;
			}
		}
		public virtual Color PositionBackgroundColor
		{
			get
			{
				return positionBackgroundColor;
			}
			set
			{
				positionBackgroundColor = value;
			}
		}
		#endregion

		#region External manager
		private void UnhookFromManagerEvents()
		{
			hexManager.DataChanged -= new EventHandler( HexManager_DataChanged );
			hexManager.PosChanged -= new EventHandler( HexManager_PosChanged );
		}							// end of "UnhookFromManagerEvents"
		private void HookToManagerEvents()
		{
			hexManager.DataChanged += new EventHandler( HexManager_DataChanged );
			hexManager.PosChanged += new EventHandler( HexManager_PosChanged );
		}							// end of "HookToManagerEvents"
		public HexManager Manager
		{
			get { return hexManager; }
			// Unhooks from the previous manager before switching, so a replaced manager no longer
			// drives this control.
			set
			{
				// If we were already hooked to another manager, unhook
				if( hexManager != null )
					UnhookFromManagerEvents();											// Unhook from the old manager

				// Hook to the new manager
				hexManager = value;
				if( hexManager != null )
					HookToManagerEvents();												// Attach to this new manager
			}
		}							// end of "Manager"
		// A change was made to the data.
		private void HexManager_DataChanged( Object sender, EventArgs e )
		{
			// The control is refilled from the manager's whole data on each change.
			clear();
			addBinary( hexManager.Data );
		}
		// A change was made to the position.
		private void HexManager_PosChanged( Object sender, EventArgs e )
		{
			if( !freeze )
			{
				// The two positions can be in either order. For example, CurrentPos 10 and
				// SecondPos 4 give find(4, 7), an inclusive range.
				int pos = Math.Min( hexManager.SecondPos, hexManager.CurrentPos );
				int len = Math.Max( hexManager.SecondPos, hexManager.CurrentPos );
				find( pos, len - pos + 1 );
			}
		}
		/// <summary>
		/// OnSelect passes to selectRegion and OnGoToSelect passes to find, unchanged.
		/// </summary>
		public virtual void OnSelect( int pos, int len )
		{
			selectRegion( pos, len );
		}
		public virtual void OnGoToSelect( int pos, int len )
		{
			find( pos, len );
		}

		public override int FirstSelectedChar
		{
			get
			{
				return base.FirstSelectedChar;
			}
			set
			{
				// While freeze is set, assignments are ignored. It is raised around the write to
				// the Manager, so a PosChanged raised during that write does not call find back
				// into this control.
				if( !freeze )
				{
					base.FirstSelectedChar = value;
					if( Manager != null )
					{
						freeze = true;
						Manager.CurrentPos = value;
						freeze = false;
					}
				}
			}
		}
		public override int LastSelectedChar
		{
			get
			{
				return base.LastSelectedChar;
			}
			set
			{
				// The selection end is mirrored to Manager.SecondPos under the same freeze guard.
				if( !freeze )
				{
					base.LastSelectedChar = value;
					if( Manager != null )
					{
						freeze = true;
						Manager.SecondPos = value;
						freeze = false;
					}
				}
			}
		}
		#endregion
		#region Enums
		private enum SelectionType
		{
			Standart,
			Hex
		}
		/// <summary>
		/// The area a drag began in decides which columns OnMouseMove and OnMouseUp accept.
		/// </summary>
		private enum NowSelection
		{
			None,
			Hex,
			Binary,
			Position
		}
		#endregion

		#endregion
	}
}

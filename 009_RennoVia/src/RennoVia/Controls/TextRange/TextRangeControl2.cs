/*
 * Shows a growing byte buffer as a grid of fixed-width characters, with bytes below 32 or above
 * 127 drawn as dots, in a WinForms control with its own scroll bars, selection and context menu.
 * addText and addBinary append to bData, and TextInfo records the colours of each appended run.
 * Each OnPaint runs countingParametrs and buildScrolls, then draws the visible rows into an
 * off-screen bitmap that is copied to the window. The vertical bar's value is the first visible
 * row and the horizontal bar's value is the first visible column. Selection is the pair
 * FirstSelectedChar/LastSelectedChar, set by mouse drag, arrow keys, selectAll or selectRegion,
 * and copied to the clipboard as dotted ASCII.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace RennoVia.Controls.TextRange
{
	public class TextRangeControl2 : Control
	{
		/// <summary>
		/// The wheel delta is integer-divided by this, so one standard notch (delta 120) scrolls
		/// one row and delta 240 scrolls two.
		/// </summary>
		const int mouseWheelStepDiver = 100;
		protected bool scrollsVisible = true;
		/// <summary>
		/// -1 means no lower limit on charsInLine; the MinCharsInLine setter turns any value of 0
		/// or less into -1.
		/// </summary>
		protected int minCharsInLine = -1;
		/// <summary>
		/// -1 means no upper limit on charsInLine; the MaxCharsInLine setter turns any value of 0
		/// or less into -1.
		/// </summary>
		protected int maxCharsInLine = -1;
		/// <summary>
		/// Selection ends are byte indexes into bData, -1 meaning none; they may be in either
		/// order, so readers take Math.Min and Math.Max of the pair.
		/// </summary>
		protected int firstSelectedChar = -1;
		protected int lastSelectedChar = -1;
		protected bool isContextMenuActive = true;
		public delegate void DataChangeDelegate(byte[] bData);
		public delegate void ScrollBarValueChanged(int newValue);
		public event ScrollBarValueChanged verticalScrollBarChanged;
		public event ScrollBarValueChanged horizontalScrollBarChanged;
		public event DataChangeDelegate DataChanged;
		//==============================
		protected TextInfo textInfo;
		/// <summary>
		/// Whole content; each append replaces it with a new, longer array.
		/// </summary>
		protected byte[] bData;
		protected Color currentColor;
		protected Color backgroundColor;
		protected Color selectionBackgroundColor;
		protected Color selectionColor;
		protected Brush currentBrush;
		protected Brush selectionBrush;
		protected Brush backgroundBrush;
		//==============================
		protected bool blockFlag;

		protected int leftMargin;
		protected int rightMargin;
		protected int topMargin;
		protected int bottomMargin;
		protected int minWidth;
		protected int minHeight;

		protected MenuItem copyItem;
		protected MenuItem selectAllItem;
		protected ContextMenu contextMenu;

		protected VScrollBar vScrollBar;
		protected HScrollBar hScrollBar;
		protected Size visibleSize;
		protected StringFormat textFormat;

		protected int linesCount;				// line's count in full range 
		protected int visibleLinesCount;		// line visible now
		protected int visibleCharsInLine;		// chars visible in line
		protected int charsInLine;				// count of chars in one line
		protected Size charSize;				// visible char's width and height
		protected int firstVisibleChar;			// number of first visible char
		protected int lastVisibleChar;			// number of last visible char
		protected int firstVisibleRow;			// number of first visible row
		protected int firstVisibleColumn;		// number of first visible column
		/// <summary>
		/// True while a left-button drag selection is in progress, between OnMouseDown and
		/// OnMouseUp.
		/// </summary>
		protected bool isNowSelect;
		/// <summary>
		/// Set by Shift+arrow moves; the next plain arrow then starts from LastSelectedChar, the
		/// moving end, instead of FirstSelectedChar.
		/// </summary>
		protected bool isNowKeySelect;
		/// <summary>
		/// Rebuilt on every OnPaint; OnMouseMove also draws into it and copies it straight to the
		/// window.
		/// </summary>
		protected Graphics shadowGraph;			// ObjectGraphics - screen buffer
		protected Bitmap drawBitmap;
		public TextRangeControl2()
		{
			//+ Initialization variables
			bData = new byte[0];
			textInfo = new TextInfo();
			textFormat = new StringFormat();
			textFormat.Trimming = StringTrimming.Character;
			topMargin = 0;
			bottomMargin = 0;
			leftMargin = 0;
			rightMargin = 0;
			minWidth = 50;
			minHeight = 50;

			// A monospace font keeps every character the same width, which the row and column
			// arithmetic in getCharNumber and drawString depends on.
			Font = new Font(FontFamily.GenericMonospace, this.Font.Size);

			currentColor = Color.Black;
			backgroundColor = Color.White;
			currentBrush = new SolidBrush(currentColor);

			selectionColor = Color.White;
			selectionBackgroundColor = Color.DarkBlue;
			selectionBrush = new SolidBrush(selectionBackgroundColor);

			backgroundBrush = new SolidBrush(backgroundColor);
			//-

			//+ Create scrolls
			SetStyle(ControlStyles.DoubleBuffer, true);

			vScrollBar = new VScrollBar();
			vScrollBar.Dock = DockStyle.Right;
			vScrollBar.Maximum = 0;
			vScrollBar.Minimum = 0;
			vScrollBar.Visible = true;
			vScrollBar.ValueChanged += new EventHandler(vScrollBarValueChanged);

			hScrollBar = new HScrollBar();
			hScrollBar.Dock = DockStyle.Bottom;
			hScrollBar.Maximum = 0;
			hScrollBar.Minimum = 0;
			hScrollBar.ValueChanged += new EventHandler(hScrollBarValueChanged);
			hScrollBar.Visible = true;

			vScrollBar.Height = vScrollBar.Height - hScrollBar.Height;

			this.Controls.Add(hScrollBar);
			this.Controls.Add(vScrollBar);
			//-

			contextMenu = new ContextMenu();
			// Called from the constructor, so an override runs before any derived constructor
			// body.
			InitContextMenu();
			charSize = new Size(0, 0);
		}

		#region Overridables methods
		protected virtual void InitContextMenu()
		{
			//+ Init menu items
			this.copyItem = new MenuItem();
			this.copyItem.Text = "Copy";
			this.copyItem.Index = 0;
			this.copyItem.Click += new EventHandler(this.copyItemClick);

			this.selectAllItem = new MenuItem();
			this.selectAllItem.Text = "Select All...";
			this.selectAllItem.Index = 1;
			this.selectAllItem.Click += new EventHandler(this.selectAllClick);

			this.contextMenu.MenuItems.Add(this.copyItem);
			this.contextMenu.MenuItems.Add(this.selectAllItem);
		}

		/// <summary>
		/// Clamps the value so the last page is not scrolled past; writing the clamped value back
		/// raises ValueChanged once more, but that second pass is already in range.
		/// </summary>
		protected virtual void vScrollBarValueChanged(object sender, EventArgs e)
		{
			int k = vScrollBar.Value;
			controlVerticalValue(ref k);
			vScrollBar.Value = k;
			if (verticalScrollBarChanged != null)
			{
				verticalScrollBarChanged(vScrollBar.Value);
			}
			Refresh();
		}

		protected virtual void hScrollBarValueChanged(object sender, EventArgs e)
		{
			if (horizontalScrollBarChanged != null)
			{
				horizontalScrollBarChanged(hScrollBar.Value);
			}
			Refresh();
		}
		#endregion

		#region Overrides methods
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;

			Brush b = new SolidBrush(backgroundColor);
			// Layout must be counted before the scroll bars are built, since their ranges come
			// from linesCount, visibleLinesCount and charsInLine.
			countingParametrs();
			buildScrolls();

			Bitmap oldBitmap = drawBitmap;
			Graphics oldGraph = shadowGraph;
			// The buffer covers the text area plus all margins; the new bitmap and graphics are
			// made before the old ones are disposed.
			drawBitmap = new Bitmap(visibleSize.Width + (leftMargin + rightMargin), visibleSize.Height + (topMargin + bottomMargin));
			shadowGraph = Graphics.FromImage(drawBitmap);
			if (oldGraph != null) oldGraph.Dispose();
			if (oldBitmap != null) oldBitmap.Dispose();
			Rectangle rect = new Rectangle(0, 0, drawBitmap.Width, drawBitmap.Height);

			shadowGraph.FillRectangle(b, rect);
			b.Dispose();

			// With no data only the background is painted.
			if (bData.Length != 0)
			{
				drawText();
			}

			g.DrawImage(drawBitmap, 0, 0);
			base.OnPaint(e);
		}

		protected void OnPaintBase(PaintEventArgs e)
		{
			base.OnPaint(e);
		}

		#region Control Key: ScrollControl & others

		protected override void OnKeyUp(KeyEventArgs e)
		{
			string str = e.KeyCode.ToString();

			// Keys.Next is Page Down and Keys.Prior is Page Up; each moves one screenful, Page
			// Down stopping at Maximum - 1.
			if (e.KeyCode == Keys.Next)
			{
				int k = vScrollBar.Value;
				k += visibleLinesCount;
				vScrollBar.Value = System.Math.Max(System.Math.Min(k, vScrollBar.Maximum - 1), vScrollBar.Minimum);
			}

			if (e.KeyCode == Keys.Prior)
			{
				int k = vScrollBar.Value;
				k -= visibleLinesCount;
				vScrollBar.Value = System.Math.Max(k, vScrollBar.Minimum);
			}

			// Ctrl+A, Ctrl+NumPad5 and Ctrl+Clear all select everything; Ctrl+C and Ctrl+Insert
			// copy.
			if (e.KeyCode == Keys.Clear)
			{
				if (e.Modifiers == Keys.Control)
				{
					selectAll();
				}
			}

			if (e.KeyCode == Keys.Insert)
			{
				if (e.Modifiers == Keys.Control)
				{
					copyToClipboard();
				}
			}

			if (e.KeyCode == Keys.C)
			{
				if (e.Modifiers == Keys.Control)
				{
					copyToClipboard();
				}
			}

			if (e.KeyCode == Keys.A)
			{
				if (e.Modifiers == Keys.Control)
				{
					selectAll();
				}
			}

			if (e.KeyCode == Keys.NumPad5)
			{
				if (e.Modifiers == Keys.Control)
				{
					selectAll();
				}
			}

			base.OnKeyUp(e);
		}

		/// <summary>
		/// Arrow keys are handled here rather than in key events so they move the caret instead of
		/// focus; returning true marks them as consumed.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			Keys originalKeyData = keyData;
			if (keyData == Keys.Left)
				MoveLeft();
			if (keyData == Keys.Right)
				MoveRight();
			if (keyData == Keys.Up)
				MoveUp();
			if (keyData == Keys.Down)
				MoveDown();

			// shift
			keyData -= 65536;
			if (keyData == Keys.Left)
				MoveShiftLeft();
			if (keyData == Keys.Right)
				MoveShiftRight();
			if (keyData == Keys.Up)
				MoveShiftUp();
			if (keyData == Keys.Down)
				MoveShiftDown();
			if (originalKeyData == Keys.Left || originalKeyData == Keys.Right || originalKeyData == Keys.Up || originalKeyData == Keys.Down
				|| keyData == Keys.Left || keyData == Keys.Right || keyData == Keys.Up || keyData == Keys.Down)
				return true;
			return base.ProcessCmdKey(ref msg, originalKeyData);
		}
		#endregion

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			// A positive delta, the wheel turned away from the user, lowers the top row: delta 120
			// moves up one row, delta -240 moves down two.
			int k = vScrollBar.Value - (e.Delta / mouseWheelStepDiver);
			controlVerticalValue(ref k);
			vScrollBar.Value = k;
			base.OnMouseWheel(e);
		}

		protected override void OnClick(EventArgs e)
		{
			Focus();
			base.OnClick(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (!blockFlag)
			{
				if (isNowSelect)
				{
					// The end under the pointer; if getCharNumber returns -1 the previous end is
					// kept, and a first move with no earlier end takes the new one.
					int newLastSelectedChar = getCharNumber(e.X, e.Y);
					int oldSelectedChar = lastSelectedChar;
					LastSelectedChar = newLastSelectedChar;
					if (oldSelectedChar == -1)
					{
						oldSelectedChar = lastSelectedChar;
					}
					if (lastSelectedChar == -1)
					{
						lastSelectedChar = oldSelectedChar;
					}

					if ((oldSelectedChar != -1) && (shadowGraph != null) && (drawBitmap != null))
					{
						// Redraws the visible rows into the buffer and copies it straight onto the
						// window handle, so the highlight follows the pointer without a full
						// Refresh.
						drawText(lastSelectedChar, oldSelectedChar, shadowGraph);
						Graphics gg = Graphics.FromHwnd(Handle);
						gg.DrawImage(drawBitmap, 0, 0);
						gg.Dispose();
					}

					// Dragging above or below the text area scrolls one row per mouse-move event,
					// so the selection can extend past the visible page.
					if (e.Y < visibleRectangle().Location.Y && vScrollBar.Value > vScrollBar.Minimum)
					{
						int k = vScrollBar.Value;
						k--;
						controlVerticalValue(ref k);
						vScrollBar.Value = k;
					}

					if (e.Y > (visibleRectangle().Location.Y + visibleRectangle().Height) && vScrollBar.Value < (vScrollBar.Maximum - 1))
					{
						int k = vScrollBar.Value;
						k++;
						controlVerticalValue(ref k);
						vScrollBar.Value = k;
					}
				}
			}

			base.OnMouseMove(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Any exception here is discarded so base.OnMouseUp still runs.
			try{

				if (!blockFlag)
				{
					if (e.Button == MouseButtons.Left)
					{
						if (isNowSelect)
						{

							int newLastSelectedChar = getCharNumber(e.X, e.Y);
							LastSelectedChar = newLastSelectedChar;
						} 
						isNowSelect = false;
						Refresh();
					}
				}
			} 
			catch {}

			base.OnMouseUp(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (!blockFlag)
			{
				if (e.Button == MouseButtons.Left)
				{
					// Clearing and refreshing first removes the old highlight before the new
					// anchor is taken.
					FirstSelectedChar = -1;
					LastSelectedChar = -1;

					Refresh();
					int tempSelectedChar = getCharNumber(e.X, e.Y);
					if (!isNowSelect)
					{
						FirstSelectedChar = tempSelectedChar;
					}

					LastSelectedChar = tempSelectedChar;

					// Only changes anything when the two ends differ, that is when a drag was
					// already active; a fresh click leaves both ends on the same byte.
					if (LastSelectedChar > FirstSelectedChar)
					{
						int swapValue = LastSelectedChar;
						LastSelectedChar = FirstSelectedChar;
						FirstSelectedChar = swapValue;
					}

					isNowSelect = true;
				}

				if (e.Button == MouseButtons.Right)
				{
					ShowContextMenu(e);
				}
			}

			base.OnMouseDown(e);
		}

		protected virtual void ShowContextMenu(MouseEventArgs e)
		{
			if (isContextMenuActive == true)
			{
				Point coord = new Point(e.X, e.Y);
				contextMenu.Show(this, coord);
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
		}
		#endregion

		#region Methods for controling values

		/// <summary>
		/// Keeps k between Minimum and the last top row that still fills the page, never below 0:
		/// with Maximum 100 and 20 visible lines, k is capped at 81.
		/// </summary>
		protected void controlVerticalValue(ref int k)
		{
			if (k < vScrollBar.Minimum)
			{
				k = vScrollBar.Minimum;
			}
			if (k > (vScrollBar.Maximum - visibleLinesCount + 1))
			{
				k = System.Math.Max((vScrollBar.Maximum - visibleLinesCount + 1), 0);
			}
		}
		#endregion

		#region Internal Events

		protected override void OnResize(EventArgs e)
		{
				// Enforces the minimum size; assigning Width or Height can raise OnResize again,
				// which is then a no-op.
				Width = System.Math.Max(minWidth, Width);
				Height = System.Math.Max(minHeight, Height);
				Refresh();
				countingParametrs();
			base.OnResize(e);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			countingParametrs();
			buildScrolls();

			int maxHorValue;
			// The largest first column that still fills the view: 80 chars per line with 60
			// visible gives 20, so a larger scroll value is pulled back.
			maxHorValue = System.Math.Max(charsInLine - visibleCharsInLine, 0);

			if (hScrollBar.Value > maxHorValue)
			{
				hScrollBar.Value = maxHorValue;
			}

			base.OnSizeChanged(e);
		}

		protected void copyItemClick(object sender, EventArgs e)
		{
			copyToClipboard();
		}
		protected void selectAllClick(object sender, EventArgs e)
		{
			selectAll();
		}
		#endregion

		#region Draw Methods

		/// <summary>
		/// Draws the visible page; the range arguments are swapped into order but the rows drawn
		/// come from the scroll positions.
		/// </summary>
		protected virtual void drawText()
		{
			drawText(0, bData.Length, shadowGraph);
		}

		protected virtual void drawText(int min, int max, Graphics e)
		{
			findFirstVisibleChar();
			findLastVisibleChar();

			findFirstVisibleRow();
			findFirstVisibleColumn();
			int swap;

			if (max < min)
			{
				swap = max;
				max = min;
				min = swap;
			}

			// Index of the top-left visible byte: row 3, column 0, 16 chars per line gives 48.
			int startData = firstVisibleRow * charsInLine + firstVisibleColumn;
			int endData = (firstVisibleRow + visibleLinesCount) * charsInLine + System.Math.Min(charsInLine, visibleCharsInLine) + firstVisibleColumn;

			if (endData >= bData.Length)
			{
				endData = bData.Length - 1;
			}

			// Bytes drawn per row are the smaller of the line length and the visible columns.
			int sx = System.Math.Min(charsInLine, visibleCharsInLine);
			int sy = visibleLinesCount;

			drawString(startData, endData, sx, sy, e);
		}

		protected virtual void findFirstVisibleChar()
		{
			int k = vScrollBar.Value;
			// Index of the first byte of the top row.
			firstVisibleChar = k * charsInLine;
		}

		protected virtual void findLastVisibleChar()
		{
			int k = vScrollBar.Value;
			// Ends one row past the visible rows, clamped to the last byte: top row 2, 10 visible
			// lines and 16 chars per line give 207; getCharNumber uses this as its upper cap.
			lastVisibleChar = (k + 1 + visibleLinesCount) * charsInLine - 1;
			if (lastVisibleChar >= bData.Length)
			{
				lastVisibleChar = bData.Length - 1;
			}

		}

		/// <summary>
		/// Draws one byte at grid column j, row i, using selection or TextInfo brushes; the
		/// background sits 2 px right, matching the 2 px offset of rows in drawString.
		/// </summary>
		protected virtual void drawChar(int k, int j, int i, Graphics e)
		{
			int selMinIndex = System.Math.Min(FirstSelectedChar, LastSelectedChar);
			int selMaxIndex = System.Math.Max(FirstSelectedChar, LastSelectedChar);
			try 
			{
				int x = j * charSize.Width + visibleRectangle().Location.X;
				int y = i * charSize.Height + visibleRectangle().Location.Y;
				Brush foreBrush, backBrush;

				GetCharBrushes(k, out foreBrush, out backBrush);

				string newChar = getStrByte((byte)bData[k]);

				e.FillRectangle(backBrush, (x + 2), y, charSize.Width, charSize.Height);
				e.DrawString(newChar, Font, foreBrush, x, y);

			} 
			catch(Exception ex) 
			{
				// Only the message is kept; the original exception is not attached.
				throw new TextRangeDrawException(ex.Message);
			}
		}

		/// <summary>
		/// Each of sy rows is drawn as one string in the colours of its first byte, then the
		/// selected part is overlaid from a second bitmap of the row drawn in selection colours.
		/// </summary>
		protected virtual void drawString(int startbyte, int endbyte, int sx, int sy, Graphics e)
		{
			int selMinIndex = System.Math.Min(FirstSelectedChar, LastSelectedChar);
			int selMaxIndex = System.Math.Max(FirstSelectedChar, LastSelectedChar);
			try 
			{
				int x = visibleRectangle().Location.X;
				int y = visibleRectangle().Location.Y;
				
				for (int k = 0; k < sy; k++)
				{
					// row worker
					int korStart = startbyte + k * charsInLine;
					// The row ends after sx bytes or at the end of data; rows past the data end
					// get an empty string.
					int korStop = System.Math.Min((korStart + sx), bData.Length);
					int width = charSize.Width;
					int height = charSize.Height;
					
					// The row takes the colours textInfo holds for its first byte.
					Brush foreBrush = new SolidBrush(textInfo.getCharForeColor(korStart));
					Brush backBrush = new SolidBrush(textInfo.getCharBackColor(korStart));
					
					// begin word
					System.Text.StringBuilder sb = new System.Text.StringBuilder();
					for (int j = korStart; j < korStop; j++)
					{
						// create string 
						sb.Append(getStrByte((byte)bData[j]));
					}

					// draw row as row
					Rectangle rect = new Rectangle(2 + visibleRectangle().Location.X, (k * charSize.Height) + visibleRectangle().Location.Y, charSize.Width * charsInLine, charSize.Height);
					e.FillRectangle(backBrush, rect);
					e.DrawString(sb.ToString(), Font, foreBrush, rect);

					// draw selected word (if need)
					int selectedMinRowIndex = -1;
					int selectedMaxRowIndex = -1;
					// Works out the selected slice of this row as a half-open range. With 16 chars
					// per line and row bytes 32 to 47 (korStop 48): selection 40 to 70 gives 40 to
					// 48, selection 20 to 35 gives 32 to 36. When both ends are equal no highlight
					// is drawn here.
					if (selMinIndex != selMaxIndex)
					{
						if (selMinIndex < korStart && selMaxIndex > korStart)
						{
							selectedMinRowIndex = korStart;
						}
						if (selMaxIndex >= korStop && selMinIndex < korStop)
						{
							selectedMaxRowIndex = korStop;
						}
						if ((korStart <= selMinIndex) && (selMinIndex < korStop))
						{
							selectedMinRowIndex = selMinIndex;
						}
						if ((korStart <= selMaxIndex) && (selMaxIndex < korStop))
						{
							selectedMaxRowIndex = selMaxIndex + 1;
						}
					}

					if ((selectedMinRowIndex != -1) && (selectedMaxRowIndex != -1))
					{
						foreBrush = new SolidBrush(Color.White);
						backBrush = selectionBrush;

						// The whole row is rendered in selection colours, then only the slice from
						// the width of the text before the selection to that plus the width of the
						// selected text is copied over the row.
						Bitmap a = new Bitmap(rect.Width, rect.Height, e);
						Graphics g = Graphics.FromImage(a);
						g.FillRectangle(backBrush, 0, 0, rect.Width, rect.Height);
						g.DrawString(sb.ToString(), Font, foreBrush, new Rectangle(0, 0  , rect.Width, rect.Height));
						selectedMaxRowIndex = System.Math.Min(selectedMaxRowIndex, bData.Length);

						// str1
						sb = new System.Text.StringBuilder();
						for (int j = korStart; j < selectedMinRowIndex; j++)
						{
							// create string 
							sb.Append(getStrByte((byte)bData[j]));
						}
						SizeF str1Size = e.MeasureString(sb.ToString(), Font);

						// str2
						sb = new System.Text.StringBuilder();
						for (int j = selectedMinRowIndex; j < selectedMaxRowIndex; j++)
						{
							// create string 
							sb.Append(getStrByte((byte)bData[j]));
						}
						// Spaces are swapped for underscores before measuring because
						// MeasureString leaves out trailing spaces by default, which would shorten
						// the slice.
						SizeF str2Size = e.MeasureString(sb.ToString().Replace(" ","_"), Font);

						int correction = 0;
						// When the selection starts inside the row, the copied slice starts 3 px
						// further left.
						if (selectedMinRowIndex != korStart)
						{
							correction = 3;
						}

						Rectangle destRect = new Rectangle(rect.Left + (int)str1Size.Width - correction, rect.Top, (int)str2Size.Width, rect.Height);
						Rectangle sourceRect = new Rectangle((int)str1Size.Width - correction, 0, (int)str2Size.Width, rect.Height);
						
						e.DrawImage(a, destRect, sourceRect, GraphicsUnit.Pixel);
						a.Dispose();
						g.Dispose();
					}
						
				}
			} 
			catch(Exception ex) 
			{
				throw new TextRangeDrawException(ex.Message);
			}
		}

		/// <summary>
		/// Index inside the inclusive selection range gets the selection colours; otherwise
		/// TextInfo's colours for that byte.
		/// </summary>
		protected virtual void GetCharBrushes(int index, out Brush foreBrush, out Brush backBrush)
		{
			int selMinIndex = System.Math.Min(FirstSelectedChar, LastSelectedChar);
			int selMaxIndex = System.Math.Max(FirstSelectedChar, LastSelectedChar);

			if ((index >= selMinIndex) && (index <= selMaxIndex))
			{
				foreBrush = new SolidBrush(selectionColor);
				backBrush = selectionBrush;
			} 
			else 
			{
				backBrush = new SolidBrush(textInfo.getCharBackColor(index));
				foreBrush = new SolidBrush(textInfo.getCharForeColor(index));
			}
		}

		/// <summary>
		/// Same dot rule as getStrByte, applied to a whole array.
		/// </summary>
		protected string dataToString(byte[] b)
		{
			string s = "";
			for (int j = 0; j < b.Length; j++)
			{
				if (b[j] < 32 || b[j] > 127)
				{
					s += ".";
				} else 
				{
					s = s + (char)b[j];
				}
			}
			return s;
		}

		/// <summary>
		/// Each char keeps only its low 8 bits: U+00E9 becomes 0xE9, which is later shown as a dot.
		/// </summary>
		protected byte[] stringToData(string s)
		{
			byte[] a = new byte[s.Length];
			for (int j = 0; j < s.Length; j++)
			{
				a[j] = (byte)s[j];
			}
			return a;
		}

		#endregion

		#region Countings methods

		/// <summary>
		/// Columns that fit the width, then limited by Max/MinCharsInLine: 500 px at 8 px per char
		/// gives 62; with a maximum of 16, lines hold 16, and with a minimum of 80, lines hold 80
		/// and need horizontal scrolling.
		/// </summary>
		protected virtual void countingCharsInLine()
		{
			visibleCharsInLine = visibleSize.Width / charSize.Width;
			charsInLine = visibleCharsInLine;
			if ((visibleCharsInLine > maxCharsInLine) && (maxCharsInLine != -1))
			{
				charsInLine = maxCharsInLine;
			}

			if ((visibleCharsInLine < minCharsInLine) && (minCharsInLine != -1))
			{
				charsInLine = minCharsInLine;
			}
		}

		protected virtual void countingRowsInRange()
		{
			// Ceiling division: 100 bytes at 16 per line give 6 full lines plus one partial, 7.
			linesCount = bData.Length / charsInLine;
			if (bData.Length % charsInLine != 0)
			{
				linesCount++;
			}
			visibleLinesCount = visibleSize.Height / charSize.Height;
		}

		/// <summary>
		/// Order matters: char size is measured within the visible size, chars per line needs both,
		/// and rows need chars per line. countingRowsInRange runs after setTextSize, so its
		/// linesCount is the value that remains.
		/// </summary>
		public virtual void countingParametrs()
		{
			setVisibleSize();
			countingCharSize();
			setTextSize();
			countingCharsInLine();
			countingRowsInRange();
		}

		#endregion countings methods

		#region Scroll Builders

		protected virtual void buildVerticalScrollBar()
		{
			// WinForms lets the user reach Maximum - LargeChange + 1 at most, so with LargeChange
			// set to the visible lines this matches the cap in controlVerticalValue.
			vScrollBar.Maximum = linesCount;
			if (vScrollBar.Maximum < 0)
			{
				vScrollBar.Maximum = 0;
			}

			vScrollBar.SmallChange = 1;
			if (visibleLinesCount < 0)
			{
				visibleLinesCount = 0;
			}
			vScrollBar.LargeChange = visibleLinesCount;
			vScrollBar.Minimum = 0;
			vScrollBar.Visible = scrollsVisible;
		}

		protected virtual void buildHorizontalScrollBar()
		{
			int maxChars = charsInLine;
			if (maxChars > 0)
			{
				hScrollBar.Maximum = charsInLine;
			} 
			else 
			{
				hScrollBar.Maximum = 0;
			}

			hScrollBar.SmallChange = 1;
			if (visibleCharsInLine < -1)
			{
				visibleCharsInLine = -1;
			}

			// With LargeChange one above the visible columns, the reachable maximum is charsInLine
			// - visibleCharsInLine: 80 and 60 give 80 - 61 + 1 = 20, the same limit OnSizeChanged
			// enforces.
			hScrollBar.LargeChange = visibleCharsInLine + 1;
			hScrollBar.Minimum = 0;

			// The bar is hidden whenever every column already fits.
			if (visibleCharsInLine >= charsInLine)
			{
				hScrollBar.Visible = false;
			} else hScrollBar.Visible = scrollsVisible;
		}
	
		protected virtual void buildScrolls()
		{
			buildVerticalScrollBar();
			buildHorizontalScrollBar();
		}
		#endregion

		#region Get Visible Parametrs
		/// <summary>
		/// Text area in client coordinates: starts after the left and top margins and has the size
		/// from setVisibleSize.
		/// </summary>
		protected virtual Rectangle visibleRectangle()
		{
			Point p = new Point(leftMargin, topMargin);
			Rectangle r = new Rectangle(p, visibleSize);
			return r;
		}

		protected virtual void setVisibleSize()
		{
			visibleSize = new Size();
			int hsValue = 0;

			if (hScrollBar.Visible == true)
			{
				hsValue = hScrollBar.Height;
			}

			int vsValue = 0;
			if (vScrollBar.Visible == true)
			{
				vsValue = vScrollBar.Width;
			}

			// Scroll bars take space only while visible, so hiding them widens the text area on
			// the next layout pass.
			visibleSize.Height =  this.ClientSize.Height - hsValue - (topMargin + bottomMargin);
			visibleSize.Width = this.ClientSize.Width - vsValue- (leftMargin + rightMargin);
		}

		protected virtual void setTextSize()
		{
			int i;

			Graphics visibleGraphics = Graphics.FromHwnd(Handle);
			// Measures Text wrapped at the visible width and writes the resulting line count into
			// linesCount.
			SizeF layoutSize = visibleGraphics.MeasureString(this.Text, this.Font, visibleSize.Width);

			visibleGraphics.MeasureString(this.Text, this.Font, layoutSize, textFormat, out i, out linesCount);
			visibleGraphics.Dispose();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			// Setting Font inside OnFontChanged raises the event again, so it is set only while
			// the font is not yet the monospace one.
			Font monospace = new Font(FontFamily.GenericMonospace, this.Font.Size);
			if (!monospace.Equals(this.Font)) this.Font = monospace;
			countingCharSize();
			base.OnFontChanged (e);
		}

		protected virtual void countingCharSize()
		{
			Graphics visibleGraphics = Graphics.FromHwnd(Handle);
			string testString = "iopas";
			// Averages the width of a five-character sample; with a monospace font each char has
			// the same width, and integer truncation rounds it down.
			SizeF testStringSize = visibleGraphics.MeasureString(testString, Font, visibleSize, textFormat);
			visibleGraphics.Dispose();

			charSize.Height = (int)testStringSize.Height;
			charSize.Width = ((int)(testStringSize.Width / 5));
		}

		protected void findFirstVisibleRow()
		{
			// These cache the scroll positions; getCharNumber and the Move methods read the values
			// from the last drawText.
			firstVisibleRow = vScrollBar.Value;
		}

		protected void findFirstVisibleColumn()
		{
			firstVisibleColumn = hScrollBar.Value;
		}

		/// <summary>
		/// Pixel to byte index. With zero margins, 8x14 px chars, 16 chars per line and no
		/// scrolling, point (50, 30) is column 6, row 2, index 38. The result is capped at
		/// lastVisibleChar.
		/// </summary>
		protected virtual int getCharNumber(int x, int y)
		{
			int coordX, coordY, relX, relY, charIndex;
			coordX = visibleRectangle().Location.X;
			coordY = visibleRectangle().Location.Y;

			relX = (x - coordX) / charSize.Width;
			relY = (y - coordY) / charSize.Height;

			charIndex = (relY + firstVisibleRow) * charsInLine + relX + firstVisibleColumn;

			if (charIndex > lastVisibleChar)
			{
				charIndex = lastVisibleChar;
			}
			return charIndex;
		}
		#endregion

		#region commands

		public virtual void copyToClipboard()
		{
			int minSelectedIndex = System.Math.Min(FirstSelectedChar, LastSelectedChar);
			int maxSelectedIndex = System.Math.Max(FirstSelectedChar, LastSelectedChar);

			// Both ends -1 means nothing is selected, so nothing is copied.
			if (minSelectedIndex < 0)
			{
				return;
			}

			// Both ends are inclusive, so the length is max - min + 1.
			byte[] tempArray = new byte[maxSelectedIndex - minSelectedIndex + 1];
			Array.Copy(BinaryData, minSelectedIndex, tempArray, 0, tempArray.Length);

			for (int j = 0; j < tempArray.Length; j++)
			{
				if (tempArray[j] > 127 || tempArray[j] < 32)
				{
					tempArray[j] = (byte)'.';
				}
			}
			string temp = new System.Text.ASCIIEncoding().GetString(tempArray, 0, tempArray.Length);
			Clipboard.SetDataObject(temp); 
		}
		#endregion

		#region inner methods

		/// <summary>
		/// Each char is cut to its low byte and appended as one coloured run.
		/// </summary>
		protected virtual void mainAddText(string newText, Color fC, Color bC)
		{
			byte[] tempByte = new byte[newText.Length];

			for (int j = 0; j < newText.Length; j++)
			{
				tempByte[j] = (byte)newText[j];
			}

			mainAddBinary(tempByte, fC, bC);
		}
		/// <summary>
		/// A new array holds the old bytes followed by the new ones; TextInfo records the run
		/// length and colours, and DataChanged receives the whole new array.
		/// </summary>
		protected virtual void mainAddBinary(byte[] newData, Color fC, Color bC)
		{
			byte[] tempArray = bData;

			bData = new byte[tempArray.Length + newData.Length];

			Array.Copy(tempArray, 0, bData, 0, tempArray.Length);

			Array.Copy(newData, 0, bData, tempArray.Length, newData.Length);

			textInfo.addItem(newData.Length, fC, bC);
			DataChange(bData);
	}

		protected virtual void DataChange(byte[] b)
		{
			if (DataChanged != null)
			{
				DataChanged(b);
			}
		}

		#endregion

		#region utils

		protected string getStrByte(byte b)
		{
			string outString;
			if (b < 32 || b > 127)
			{
				outString = ".";
			} else 
			{
				outString = "" + (char)b;
			}
			return outString;
		}

		#endregion

		#region Events-controlling functions

		/// <summary>
		/// A collapsed selection (First equals Last) acts as the caret; after a Shift selection the
		/// caret first jumps to LastSelectedChar. It stops at byte 0.
		/// </summary>
		protected virtual void MoveLeft()
		{
			isNowSelect = false;
			if (isNowKeySelect)
			{
				FirstSelectedChar = LastSelectedChar;
			} 
			isNowKeySelect = false;

			if (FirstSelectedChar <= 0)
			{
				FirstSelectedChar = 0;
				LastSelectedChar = 0;
			} 
			else
			{
				FirstSelectedChar --;
				LastSelectedChar = FirstSelectedChar;
			} 

			// If the caret leaves the view on the left, scroll one column; if it wrapped to the
			// last column of the row above, scroll fully right; if it went above the top row,
			// scroll up one row.
			if (FirstSelectedChar % charsInLine < firstVisibleColumn)
			{
				hScrollBar.Value--;
			}

			if (FirstSelectedChar % charsInLine == charsInLine - 1)
			{
				hScrollBar.Value = System.Math.Max(hScrollBar.Maximum - visibleCharsInLine, 0);
			}

			if ((FirstSelectedChar / charsInLine) < firstVisibleRow)
			{
				vScrollBar.Value--;
			}

			Refresh();
		}

		protected virtual void MoveRight()
		{
			if (isNowKeySelect)
			{
				FirstSelectedChar = LastSelectedChar;
			} 

			isNowSelect = false;
			isNowKeySelect = false;

			// The caret stops at the last byte; wrapping to column 0 resets horizontal scroll, and
			// passing the bottom row scrolls down one.
			if (FirstSelectedChar >= BinaryData.Length - 1)
			{
				FirstSelectedChar = BinaryData.Length - 1;
				LastSelectedChar = BinaryData.Length - 1;
			} 
			else
			{
				FirstSelectedChar ++;
				LastSelectedChar = FirstSelectedChar;
			}

			if (FirstSelectedChar % charsInLine >= firstVisibleColumn + visibleCharsInLine)
			{
				hScrollBar.Value ++;
			}

			if (FirstSelectedChar % charsInLine == 0)
			{
				hScrollBar.Value = 0;
			}

			if ((FirstSelectedChar / charsInLine) >= firstVisibleRow + visibleLinesCount)
			{
				vScrollBar.Value ++;
			}

			Refresh();
		}

		protected virtual void MoveUp()
		{
			if (isNowKeySelect)
			{
				FirstSelectedChar = LastSelectedChar;
			} 

			isNowSelect = false;
			isNowKeySelect = false;

			// Moves one line up only if that stays at or after byte 0; otherwise the caret stays
			// put.
			if (FirstSelectedChar - charsInLine >= 0)
			{
				FirstSelectedChar -= charsInLine;
			}
			LastSelectedChar = FirstSelectedChar;

			if ((FirstSelectedChar / charsInLine) < firstVisibleRow)
			{
				vScrollBar.Value --;
			}

			Refresh();
		}

		protected virtual void MoveDown()
		{
			if (isNowKeySelect)
			{
				FirstSelectedChar = LastSelectedChar;
			} 

			isNowSelect = false;
			isNowKeySelect = false;

			// Moves one line down only if that stays within the data.
			if (FirstSelectedChar + charsInLine < BinaryData.Length)
			{
				FirstSelectedChar += charsInLine;
			}
			LastSelectedChar = FirstSelectedChar;

			if ((FirstSelectedChar / charsInLine) >= firstVisibleRow + visibleLinesCount)
			{
				vScrollBar.Value ++;
			}

			Refresh();
		}

		/// <summary>
		/// Shift moves change only LastSelectedChar; FirstSelectedChar stays as the anchor, with
		/// the same scroll rules as plain moves.
		/// </summary>
		protected virtual void MoveShiftLeft()
		{
			isNowKeySelect = true;
			isNowSelect = false;

			if (LastSelectedChar > 0)
			{
				LastSelectedChar --;
			} 

			if (LastSelectedChar % charsInLine < firstVisibleColumn)
			{
				hScrollBar.Value--;
			}

			if (LastSelectedChar % charsInLine == charsInLine - 1)
			{
				hScrollBar.Value = System.Math.Max(hScrollBar.Maximum - visibleCharsInLine, 0);
			}
			if ((LastSelectedChar / charsInLine) < firstVisibleRow)
			{
				vScrollBar.Value --;
			}

			Refresh();
		}

		protected virtual void MoveShiftRight()
		{
			isNowKeySelect = true;
			isNowSelect = false;
			if (LastSelectedChar < BinaryData.Length - 1)
			{
				LastSelectedChar ++;
			} 

			if (LastSelectedChar % charsInLine >= firstVisibleColumn + visibleCharsInLine)
			{
				hScrollBar.Value ++;
			}

			if (LastSelectedChar % charsInLine == 0)
			{
				hScrollBar.Value = 0;
			}

			if ((LastSelectedChar / charsInLine) >= firstVisibleRow + visibleLinesCount)
			{
				vScrollBar.Value ++;
			}

			Refresh();
		}

		protected virtual void MoveShiftUp()
		{
			isNowKeySelect = true;
			isNowSelect = false;

			if (LastSelectedChar - charsInLine >= 0)
			{
				LastSelectedChar -= charsInLine;
			}

			if ((LastSelectedChar / charsInLine) < firstVisibleRow)
			{
				vScrollBar.Value --;
			}

			Refresh();
		}

		protected virtual void MoveShiftDown()
		{
			isNowKeySelect = true;
			isNowSelect = false;

			// Extends one line down only while the target is still a valid index.
			if (LastSelectedChar + charsInLine <= BinaryData.Length - 1)
			{
				LastSelectedChar += charsInLine;
			}

			if ((LastSelectedChar / charsInLine) >= firstVisibleRow + visibleLinesCount)
			{
				vScrollBar.Value ++;
			}
			Refresh();
		}
		#endregion

		#region public methods
		/// <summary>
		/// These overloads fill in the current fore and background colours when none are given,
		/// append, then repaint.
		/// </summary>
		public virtual void addText(string newText)
		{
			mainAddText(newText, currentColor, backgroundColor);
			Refresh();
		}
		public virtual void addText(string newText, Color foreColor)
		{
			mainAddText(newText, foreColor, backgroundColor);
			Refresh();
		}

		public virtual void addText(string newText, Color foreColor, Color backColor)
		{
			mainAddText(newText, foreColor, backColor);
			Refresh();
		}

		public virtual void addBinary(byte[] newData)
		{
			mainAddBinary(newData, currentColor, backgroundColor);
			Refresh();
		}
		public virtual void addBinary(byte[] newData, Color fColor)
		{
			mainAddBinary(newData, fColor, backgroundColor);
			Refresh();
		}

		public virtual void addBinary(byte[] newData, Color fColor, Color bColor)
		{
			mainAddBinary(newData, fColor, bColor);
			Refresh();
		}

		/// <summary>
		/// Resets content, colours, selection and vertical scroll without repainting; the Text and
		/// BinaryData setters follow it with an add that refreshes.
		/// </summary>
		public virtual void clear()
		{
			vScrollBar.Value = 0;
			firstSelectedChar = -1;
			lastSelectedChar = -1;
			bData = new byte[0];
			textInfo.clear();
		}

		public virtual void selectAll()
		{
			FirstSelectedChar = 0;
			LastSelectedChar = BinaryData.Length - 1;
			Refresh();
		}

		public virtual void selectRegion(int pos, int len)
		{
			// len counts bytes, so the last selected index is pos + len - 1: pos 10, len 4 selects
			// 10 to 13. The fields are written directly, bypassing the virtual selection
			// properties.
			if( pos >= bData.Length || pos + len - 1 >= bData.Length ) 
			{
				throw new ArgumentOutOfRangeException("Selected out of Text");
			}
			firstSelectedChar = pos;
			lastSelectedChar = pos + len - 1;
			Refresh();
		}

		public virtual void scrollToPosition(int k)
		{
			// Splits the index into row and column: 16 chars per line, k = 100 gives row 6, column
			// 4; both are capped at the last full-page position.
			int y = k / charsInLine;
			int x = k % charsInLine;

			vScrollBar.Value = System.Math.Min(System.Math.Max(vScrollBar.Maximum - visibleLinesCount, 0), y);
			hScrollBar.Value = System.Math.Min(System.Math.Max(hScrollBar.Maximum - visibleCharsInLine, 0), x);
			Refresh();
		}

		public virtual void find(int pos , int len)
		{
			// Out-of-range requests throw and are caught here, leaving the selection and scroll
			// position as they were.
			try
			{
				if( pos + len > bData.Length ) 
				{
					throw new ArgumentOutOfRangeException("Not data in this position");
				}

				selectRegion(pos,len);
				scrollToPosition(pos);

			}catch{}
		}

		#endregion

		#region public properties

		public bool ScrollsVisible
		{
			get {return scrollsVisible;}
			set 
			{
				scrollsVisible = value;
				// Sets both bars at once; buildHorizontalScrollBar can still hide the horizontal
				// bar when all columns fit.
				vScrollBar.Visible = scrollsVisible;
				hScrollBar.Visible = scrollsVisible;
				Refresh();
			}
		}

		public int VerticalPosition
		{
			get 
			{
				return vScrollBar.Value;
			}
			set 
			{
				// Only values strictly between Minimum and Maximum are applied; others are ignored
				// without error.
				if(vScrollBar.Maximum > value && vScrollBar.Minimum < value)
				{
					vScrollBar.Value = value;
				}
			}
		}

		public int HorizontalPosition
		{
			get 
			{
				return hScrollBar.Value;
			}
			set 
			{
				// Minimum is allowed but Maximum is not; anything outside throws.
				if(hScrollBar.Maximum > value && hScrollBar.Minimum <= value)
				{
					hScrollBar.Value = value;
				}
				else
				{
					throw new ArgumentOutOfRangeException("Position out of range");
				}
			}
		}

		public int MinimumHeight
		{
            get 
			{
				return minHeight;
			}
			set 
			{
				// The stored minimum never exceeds 50: 80 stores 50, 30 stores 30.
				minHeight = System.Math.Min(50, value);
	        }
		}

		public int MinimumWidth
		{
			get 
			{
				return minWidth;
			}
			set 
			{
				minWidth = System.Math.Min(50, value);
			}
		}

		public int fullRowWidth
		{
			// Pixel width of a full line, which can exceed the visible width when MinCharsInLine
			// applies.
			get {return charSize.Width * charsInLine;}
		}

		public int LinesCount
		{
		    get {return linesCount;}
		}

		public int VisibleLinesCount
		{
			get {return visibleLinesCount;}
		}

		public virtual int FirstSelectedChar
		{
			get {return firstSelectedChar;}
			set {firstSelectedChar = value;}
		}

		public virtual int LastSelectedChar
		{
			get {return lastSelectedChar;}
			set {lastSelectedChar = value;}
		}

		public int FirstVisibleLine
		{
            get {return firstVisibleRow;}
		}

		public int LastVisibleChar
		{
			get {return lastVisibleChar;}
		}

		public bool IsContextMenuActive
		{
			get {return isContextMenuActive;}
			set {isContextMenuActive = value;}
		}
		
		/// <summary>
		/// Used only as the default fore colour for later appends; text already added keeps the
		/// colours TextInfo recorded.
		/// </summary>
		public virtual Color CurrentForeColor
		{
			get {return currentColor;}
			set {currentColor = value;}
		}

		public virtual Color CurrentBackgroundColor
		{
			get {return backgroundColor;}
			set {backgroundColor = value;}
		}

		public virtual Color SelectionBackgroundColor
		{
			get {return selectionBackgroundColor;}
			// Rebuilds the brush so the new colour shows on the next paint.
			set {selectionBackgroundColor = value; selectionBrush = new SolidBrush(value);}
		}

		public virtual Color SelectionColor
		{
			get {return selectionColor;}
			set {selectionColor = value;}
		}

		public int MaxCharsInLine
		{
			get {return maxCharsInLine;}
			set 
			{
				// Takes effect at the next countingParametrs, that is the next paint or resize.
				maxCharsInLine = value;
				if (maxCharsInLine <= 0)
				{
					maxCharsInLine = -1;
				}
			}
		}

		public int MinCharsInLine
		{
			get {return minCharsInLine;}
			set 
			{
				minCharsInLine = value;
				if (minCharsInLine <= 0)
				{
					minCharsInLine = -1;
				}
			}
		}

		public int TopMargin
		{
			get {return topMargin;}
			set 
			{
				// Refresh reruns the layout in OnPaint, so a margin change moves the text area at
				// once.
				topMargin = value;
				Refresh();
			}
		}

		public int BottomMargin
		{
			get {return bottomMargin;}
			set 
			{
				bottomMargin = value;
				Refresh();
			}
		}

		public int LeftMargin
		{
			get {return leftMargin;}
			set 
			{
				leftMargin = value;
				Refresh();
			}
		}
		
		public int RightMargin
		{
			get {return rightMargin;}
			set 
			{
				rightMargin = value;
				Refresh();
			}
		}

		public override string Text
		{
			get 
			{
				return base.Text;
			}
			// Replaces the whole content with the string's bytes, one byte per char; the getter
			// returns base.Text.
			set 
			{
				clear();
				addText(value);
			}
		}

		public virtual byte[] BinaryData
		{
			// Returns the internal array itself, so writing into it changes the shown bytes
			// without raising DataChanged; the setter replaces the whole content.
			get {return bData;}
			set 
			{
				clear();
				addBinary(value);
			}
		}
		#endregion

	}
}

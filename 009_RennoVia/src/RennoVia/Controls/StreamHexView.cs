/*
 * Renders a byte stream as a hex dump control: each row shows an address, the row's bytes in hex
 * (split into two halves in one-byte mode, grouped into words or double words otherwise) and, in
 * the one- and two-byte modes, a decoded text column. Painting builds an offscreen bitmap through
 * DrawStrings and one of the three row painters, then copies the part chosen by the horizontal
 * scroll bar to the screen. Mouse handlers turn a pixel into a cell index with GetCharNumber,
 * split it with GetCoords and map it to a byte with NumInBinary; a left press picks the mode in
 * nowSelectType, moves extend the range and the release clears the mode and raises the selection
 * event. Search hits are stored as Location entries in the shared table, merged or deduplicated
 * under a lock, and painted over each row before the user's own selection.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Text;
using Tarpan.Common;
using RennoVia.Controls.Common;

namespace RennoVia.Controls
{
	/// <summary>
	/// Класс реализует элемент управления для отображения двоичного файла.
	/// </summary>
	public class StreamHexView : StreamTextView
	{
		#region constructors
		/// <summary>
		/// Конструктор
		/// </summary>
		public StreamHexView() : base()
		{
			// MeasureTrailingSpaces makes GDI+ measurements with this format count the blanks at
			// the end of a string, which the default format leaves out.
			stringFormat = new StringFormat(StringFormatFlags.MeasureTrailingSpaces );
		}
		#endregion

		#region overrided_control_events
		/// <summary>
		/// Вызывается на событие перересовки контрола.
		/// </summary>
		/// <param name="e">Набор аргументов.</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics graph = e.Graphics;
			if(StreamIsOk)
			{
				// The bitmap is at least charsInLine plus two characters wide and at least as tall
				// as the visible rows, and never smaller than the client area, so a whole row is
				// drawn even when it is wider than the control.
				using(Bitmap drawBitmap = new Bitmap(Math.Max((charSize.Width * (charsInLine + 2)) + (leftMargin + rightMargin), this.ClientRectangle.Width),
					Math.Max(visibleSize.Height + (topMargin + bottomMargin), this.ClientRectangle.Height)))
				{
					DrawStrings(drawBitmap);
					Rectangle srcRectangel, dest;
					srcRectangel = new Rectangle(0, 0, this.visibleSize.Width + (leftMargin + rightMargin), 
						this.visibleSize.Height + (topMargin + bottomMargin));
					dest = new Rectangle(charSize.Width * HScrollBar.Value, 0, srcRectangel.Width, srcRectangel.Height);
					// DrawImage takes the destination rectangle first and the source second, so
					// the rectangle at (0, 0) is where the image lands and the one shifted by
					// HScrollBar.Value characters is the part of the bitmap shown. Example: with
					// 8-pixel characters and the scroll bar at 3, copying starts 24 pixels into
					// the bitmap.
					graph.DrawImage(drawBitmap, srcRectangel, dest, GraphicsUnit.Pixel);
				}
				return;
			}
			// Without a usable stream only the background is painted.
			e.Graphics.FillRectangle(backBrush, this.ClientRectangle);
			return;
		}
		#endregion

		#region overrided_mouse
		/// <summary>
		/// Вызывается при передвижении мышки
		/// </summary>
		/// <param name="e">Аргументы</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (!StreamIsOk) return;			
			if (nowSelectType != CurrentSelection.None)
			{
				// Moves only matter while a left press has set nowSelectType; the pointer goes
				// from pixel to cell index, then to a (column, row) pair, then to a byte, the same
				// path the press and release handlers use.
				long selectByte = GetCharNumber(e.X, e.Y); 
				
				int x;
				long y;
				GetCoords(selectByte, out x, out y);
				// NumInBinary gives the byte within the visible window or -1 outside both data
				// columns; adding firstVisibleByte makes it absolute, and results past the data
				// are pulled back to the last byte.
				long num = NumInBinary(x, y) + firstVisibleByte;
				if (num >= Length) num = Length - 1;
				// A result of -1, which NumInBinary's miss value gives only when firstVisibleByte
				// is 0, keeps the previous end of the range.
				if (num == -1) num = lastSelectedByte;
				// In hex and text modes the end follows the pointer only while it stays in the
				// column where the drag began; leaving that column freezes the end.
				if (nowSelectType == CurrentSelection.Hex && IsHex(x, y))
				{
					lastSelectedByte = num;
					Refresh();
				}
				if (nowSelectType == CurrentSelection.Binary && IsBinary(x, y))
				{
					lastSelectedByte = num;
					Refresh();
				}
				if (nowSelectType == CurrentSelection.Position)
				{
					// Row mode selects whole rows. Example with 16 bytes per row: anchor row 2 and
					// pointer on row 5 give bytes 32 to 95; pointer on row 0 gives first 47 and
					// last 0, a reversed pair that drawing and copying reorder with Math.Min and
					// Math.Max.
					lastSelectedLine = firstVisibleLine + y;
					if (lastSelectedLine >= firstSelectedLine)
					{
						firstSelectedByte = firstSelectedLine * binaryCharsCount;
						lastSelectedByte = (lastSelectedLine + 1) * binaryCharsCount - 1;
					}
					else
					{
						firstSelectedByte = (firstSelectedLine + 1) * binaryCharsCount - 1;
						lastSelectedByte = lastSelectedLine * binaryCharsCount;
					}
					Refresh();
				}

				// Holding the pointer above the visible area scrolls up one row per move event and
				// pulls the end of the range back.
				if (e.Y < VisibleRectangle().Location.Y && VScrollBar.Value > VScrollBar.Minimum)
				{
					lastVisibleByte = firstVisibleLine * binaryCharsCount;
					long scroll = VScrollBar.Value;
					scroll--;
					ControlVerticalValue(ref scroll);
					// Example with 16 bytes per row: an end at 40 becomes 40 - (16 + 8) = 16, the
					// first byte of the previous row; negative results are clamped to 0.
					lastSelectedByte -= bytesInLine + (lastSelectedByte % bytesInLine);
					if (lastSelectedByte < 0) lastSelectedByte = 0;
					VScrollBar.Value = scroll;
				}
				// Below the visible area the view scrolls down one row per move event, stopping
				// one step short of Maximum.
				if (e.Y > VisibleRectangle().Location.Y + VisibleRectangle().Height && VScrollBar.Value < VScrollBar.Maximum - 1)
				{
					// Example with 16 bytes per row: an end at 40 becomes 40 + 16 - 8 = 48, the
					// first byte of the next row, clamped to the last byte of the data.
					lastSelectedByte += bytesInLine - (lastSelectedByte % bytesInLine);
					if (lastSelectedByte >= Length) lastSelectedByte = Length - 1;
					long scroll = VScrollBar.Value;
					scroll++;					
					ControlVerticalValue(ref scroll);
					VScrollBar.Value = scroll;
				}
			}
		}
		
		/// <summary>
		/// Вызывается при опускании мышки
		/// </summary>
		/// <param name="e">Аргументы</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (!StreamIsOk) return;			
			if (e.Button == MouseButtons.Left)
			{
				// The release repeats the move logic once more so the final pointer position sets
				// the end of the range.
				long selectByte = GetCharNumber(e.X, e.Y);
				int x;
				long y;
				GetCoords(selectByte, out x, out y);
				long num = NumInBinary(x, y) + firstVisibleByte;
				if (num >= Length) num = Length - 1;
				// The stored end is clamped even when no branch below replaces it, for example
				// after a release outside the drag's column.
				if (lastSelectedByte >= Length) lastSelectedByte = Length - 1;
				if (nowSelectType == CurrentSelection.Hex && IsHex(x, y)) 
				{
					lastSelectedByte = num;
				}
				if (nowSelectType == CurrentSelection.Binary && IsBinary(x, y)) 
				{
					lastSelectedByte = num;
				}
				if (nowSelectType == CurrentSelection.Position)
				{
					lastSelectedLine = firstVisibleLine + y;
					if (lastSelectedLine >= firstSelectedLine)
					{
						firstSelectedByte = firstSelectedLine * binaryCharsCount;
						lastSelectedByte = (lastSelectedLine + 1) * binaryCharsCount - 1;
					}
					else
					{
						firstSelectedByte = (firstSelectedLine + 1) * binaryCharsCount - 1;
						lastSelectedByte = lastSelectedLine * binaryCharsCount;
					}
				}
			}
			// Any button ends the drag; CheckFirstAndLastSelection runs before the event is
			// raised, and the event fires only when both ends of the range are set.
			nowSelectType = CurrentSelection.None;
			isNowSelect = false;		
			CheckFirstAndLastSelection();
			if (lastSelectedByte != -1 && firstSelectedByte != -1) OnSelectionChanged();
			Refresh(); 
		}

		/// <summary>
		/// Вызывается при нажатии мышки.
		/// </summary>
		/// <param name="e">Аргументы</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// The context menu is attached only while a stream can be shown, so right-clicking an
			// empty control opens nothing.
			if (!StreamIsOk) 
			{
				this.ContextMenuStrip = null;
				return;
			}
			else
			{
				this.ContextMenuStrip = contextMenu;
			}

			// Any click gives the control keyboard focus before the selection is handled.
			Focus();
			
			if (e.Button == MouseButtons.Left)
			{
				// A left press discards the old selection, including a row selection, before
				// deciding what was hit.
				firstSelectedByte = -1;
				lastSelectedByte = -1;
				firstSelectedLine = -1;
				lastSelectedLine = -1;
				long selectByte = GetCharNumber(e.X, e.Y); 
				int x;
				long y;
				GetCoords(selectByte, out x, out y);
				long num = NumInBinary(x, y) + firstVisibleByte;
				if (num >= Length) num = Length - 1;
				// The column ranges tested below do not overlap: addresses are columns 1 to 12,
				// hex starts at column 15 and text starts two columns after the hex field, so at
				// most one branch sets the mode.
				if (nowSelectType == CurrentSelection.None)
				{
					if (IsHex(x, y))
					{
						firstSelectedByte = num;
						lastSelectedByte = num;
						nowSelectType = CurrentSelection.Hex;
					}
					if (IsBinary(x, y))
					{
						firstSelectedByte = num;
						lastSelectedByte = num;
						nowSelectType = CurrentSelection.Binary;
					}
					if (IsPosition(x, y))
					{
						// Row mode stores the row numbers and the byte range of that row; a row
						// that starts past the data returns with no bytes selected and no mode
						// set.
						firstSelectedLine = firstVisibleLine + y;
						long tmp = firstSelectedLine * binaryCharsCount;
						if (tmp < Length)
						{
							firstSelectedByte = tmp;
						}
						else
						{
							return;
						}
						lastSelectedLine = firstVisibleLine + y;
						// Example with 16 bytes per row: row 3 gives the range 48 to 63; if 63
						// lies past the data, the handler returns with only the first byte set.
						tmp = (firstVisibleLine + y + 1) * binaryCharsCount;
						--tmp;
						if (tmp < Length)
						{
							lastSelectedByte = tmp;
						}
						else
						{
							return;
						}
						nowSelectType = CurrentSelection.Position;
						
					}
				}				
				// The point just classified is applied once more, so a new hex or text range
				// covers the single byte under the pointer.
				if (nowSelectType == CurrentSelection.Hex && IsHex(x, y)) 
				{
					lastSelectedByte = num;
				}
				if (nowSelectType == CurrentSelection.Binary &&  IsBinary(x, y)) 
				{
					lastSelectedByte = num;
				}
				if (nowSelectType == CurrentSelection.Position)
				{
					lastSelectedLine = firstVisibleLine + y;
					lastSelectedByte = (lastSelectedLine + 1) * binaryCharsCount;
					if (lastSelectedByte >= Length) lastSelectedByte = Length - 1;
				}
				Refresh();
			}
			// isNowSelect is set for any button, after the left-button branch.
			isNowSelect = true;
			// A right press cancels any drag mode before the menu opens, so later moves do not
			// change the selection.
			if (e.Button == MouseButtons.Right)
			{
				nowSelectType = CurrentSelection.None;
				ShowContextMenu(e);
			}
		}
		#endregion

		#region overrided_control_function
		/// <summary>
		/// Вызывает диалог "Перейти к ...".
		/// </summary>
		public override void GoTo()
		{
			// The dialog takes up to eight hex digits naming a byte address; the caption shows the
			// valid range up to the last byte's address.
			GoToDialog dialog = new GoToDialog();
			dialog.Type = GoToType.Hex;
			dialog.MaxInputLength = 8;
			dialog.Caption = "Input address of line (0x000000 - " + GetPositionString(this.Length - 1) + "):";
			dialog.ShowDialog(this);
			if (dialog.ClickOk)
			{
				long position = 0;
				try
				{
					// Text that is not base-16 or does not fit a long is caught here and reported
					// with the same message as an out-of-range address.
					position  = Convert.ToInt64(dialog.Result, 16);
				}
				catch
				{
					MessageBox.Show("Number of line is incorrect");
					return;
				}
				if (position > Length - 1)
				{
					MessageBox.Show ("Number of line is incorrect");
					return;
				}
				// The byte address becomes a row number. Example with 16 bytes per row: 0x25 is
				// 37, which is row 2, so the view scrolls to row 2 and bytes 32 to 47 are
				// selected.
				position /= binaryCharsCount;

				if ((position > Length)) 
				{
					MessageBox.Show("Number of line is incorrect");
					return;
				}

				// Rows outside 0 to linesCount - 1 are rejected before the scroll bar is set.
				if ((position < 0)||(position >= linesCount)) 
				{
					MessageBox.Show("Number of line is incorrect");
					return;
				}

				this.VScrollBar.Value = position;
				// On the last row the range ends at lastVisibleByte instead of spanning a full
				// row.
				if (position + 1 == linesCount)
				{
					firstSelectedByte = position * binaryCharsCount;
					lastSelectedByte = lastVisibleByte;
				}
				else
				{
					firstSelectedByte = position * binaryCharsCount;
					lastSelectedByte = (position + 1) * binaryCharsCount - 1;
				}
				// ChangeDrawWindow and Refresh run before SelectTextProc, so the new scroll
				// position is in effect when the range is passed on.
				ChangeDrawWindow();
				Refresh();
				SelectTextProc(firstSelectedByte, lastSelectedByte);
			}
		}

		/// <summary>
		/// Показывает контекстное меню.
		/// </summary>
		/// <param name="e"></param>
		protected override void ShowContextMenu(MouseEventArgs e) 
		{
			if (isContextMenuActive == true) 
			{
				// Both copy items need both ends of the range set and a Length other than -1; the
				// base method then opens the menu. Nothing happens at all while
				// isContextMenuActive is false.
				if (-1 == firstSelectedByte || -1 == lastSelectedByte || (-1 == this.Length)) 
				{
					copyHex.Enabled = false;
					copyUnicode.Enabled = false;
				}
				else 
				{
					copyHex.Enabled = true;
					copyUnicode.Enabled = true;
				}
				
				base.ShowContextMenu(e);
			}
		}

		/// <summary>
		/// Читает данные из потока в виде текста, для последующего поиска.
		/// </summary>
		/// <param name="val">Значения, задающие начало потока.</param>
		public override void ReadDataText(byte[] val)
		{
			try 
			{
				// The stream is scanned in 1000-byte windows that overlap by 100 bytes, so a match
				// no longer than the overlap that crosses a window edge is still found whole in
				// one of the windows.
				int buffSize = 1000;
				int overlap = buffSize / 10;
				int firstByte = 0;
				// The results table is cleared before scanning, so hits from an earlier search are
				// dropped.
				this.table.Clear();
				// A null read marks the end of the stream and stops the loop.
				byte[] b = this.Reader.Read(firstByte, buffSize);
				while (b != null) 
				{
					bool isContinue = true;
					// Progress is the window start as a percentage of Length; example: a start of
					// 900 in 3600 bytes reports 25. The handler can set isContinue to false to
					// cancel the scan.
					OnSearchProcess(this, Convert.ToInt32((((double)firstByte * 100) / (Length))), ref isContinue);
					if (!isContinue) break;
					CheckData(b, val, firstByte);
					// Example: the windows start at 0, 900 and 1800. A match that lies inside an
					// overlap is found twice, but it is stored only once.
					firstByte = firstByte + buffSize - overlap;
					b = this.Reader.Read(firstByte, buffSize); 
				}
			}
			catch(Exception ex) 
			{
				// Read errors are reported through OnExceptionRaise instead of reaching the
				// caller; hits found so far stay in the table.
				OnExceptionRaise(ex);
			}
		}

		/// <summary>
		/// Finds every occurrence of val in one window and stores it at its absolute offset, the
		/// window start plus the index. Each search resumes after the previous match, so
		/// overlapping occurrences are skipped: a two-byte pattern repeated in three equal bytes is
		/// found once, at 0.
		/// </summary>
		private void CheckData(byte[] source, byte[] val, int firstByte) 
		{
			int pos = SearchInHex(source, val, 0);
			while  (pos != -1) 
			{
				// The table holds each match's absolute start offset and length once, so a repeat
				// is not counted twice.
				Location loc = new Location(firstByte + pos, val.Length, firstByte + pos);
				if (!table.Contains(loc))
					table.Add(loc);
				int count = pos + val.Length;
				pos = SearchInHex(source, val, count);
			}
		}

		/// <summary>
		/// A plain scan: from offset on, each start j with room for the whole pattern is compared
		/// byte by byte, and the first full match returns j. -1 comes back when nothing matches,
		/// when source is null or empty, or after an exception has been reported through
		/// OnExceptionRaise.
		/// </summary>
		private int SearchInHex(byte[] source, byte[] Val, int offset) 
		{
			try 
			{
				if (source != null && source.Length > 0) 
				{
					for (int j = offset; j <= source.Length - Val.Length; j++) 
					{
						bool flag = true;
						for (int i = 0; i < Val.Length; i++) 
						{
							if (Val[i] != source[i + j])
							{
								flag = false;
								break;
							}
						}
						if (flag) 
						{
							return j;
						}
					}
				}
			}
			catch (Exception ex) 
			{
				OnExceptionRaise(ex);
			}
			return -1;
		}
		#endregion

		/// <summary>
		/// Builds the menu items and inserts them at positions 0 to 6, ahead of any items
		/// contextMenu already holds. The separator and the search item start hidden; SetSearcher
		/// makes them visible.
		/// </summary>
		protected override void InitContextMenu()
		{
			copyItem = new ToolStripMenuItem();
			copyItem.Text = "Copy text";
			copyItem.Click += new EventHandler(this.CopyItemClick);
			copyUnicode = new ToolStripMenuItem();
			copyUnicode.Text = "Copy unicode data";
			copyUnicode.Click += new EventHandler(this.CopyUnicodeClick);
			copyHex = new ToolStripMenuItem();
			copyHex.Text = "Copy hex";
			copyHex.Click += new EventHandler(this.CopyHexClick);
			selectAllItem = new ToolStripMenuItem();
			selectAllItem.Text = "Select All...";
			selectAllItem.Click += new EventHandler(this.SelectAllClick);
			gotoItem = new ToolStripMenuItem();
			gotoItem.Text = "Go To...";
			gotoItem.Click += new EventHandler(this.GotoItemClick);
			
			splitItem = new ToolStripSeparator();
			splitItem.Visible = false;
			searchItem = new ToolStripMenuItem();
			searchItem.Visible = false;
			searchItem.Text = "Search";
			searchItem.Click += new EventHandler(this.OnSearchItemClick);

			contextMenu.Items.Insert(0, copyItem);
			contextMenu.Items.Insert(1, copyHex);
			contextMenu.Items.Insert(2, new ToolStripSeparator());
			contextMenu.Items.Insert(3, selectAllItem);			
			contextMenu.Items.Insert(4, gotoItem);
			contextMenu.Items.Insert(5, splitItem);
			contextMenu.Items.Insert(6, searchItem);
		}

		#region private_functions
		/// <summary>
		/// Отрисовка битмапа.
		/// </summary>
		/// <param name="drawBitmap">Битмап</param>
		protected override void DrawStrings(Bitmap drawBitmap)
		{
			using (Graphics graphics = Graphics.FromImage(drawBitmap))
			{
				// The whole bitmap is cleared first, so rows past the data appear empty; an
				// unknown bytesview value throws BytesViewException.
				Rectangle rectangle = new Rectangle(0, 0, drawBitmap.Width, drawBitmap.Height);
				graphics.FillRectangle(backBrush, rectangle);
				switch (this.bytesview)
				{
					case BytesView.OneByte:
						DrawStringAsByte(graphics);
						break;
					case BytesView.TwoBytes:
						DrawStringAsWord(graphics);
						break;
					case BytesView.FourBytes:
						DrawStringAsDWord(graphics);
						break;
					default:
						throw new BytesViewException();
				}
			}
		}

		/// <summary>
		/// Функция отрисовки 
		/// </summary>
		/// <param name="e">Объект Graphics</param>
		protected virtual void DrawStringAsByte(Graphics e)
		{
			try
			{
				// The selection ends are ordered and turned into (column, row) pairs once before
				// the loop. GetCoordsView returns the column first, so firstLineMin holds the
				// column and firstLineIndexMin the row of the lowest selected byte.
				long minSelectPos, maxSelectPos, firstLineIndexMax, firstLineIndexMin;
				int firstLineMax, firstLineMin;
				minSelectPos = Math.Min(firstSelectedByte, lastSelectedByte);
				maxSelectPos = Math.Max(firstSelectedByte, lastSelectedByte);
				if (minSelectPos < -1) minSelectPos = -1;
				if (maxSelectPos < -1) maxSelectPos = -1;
				firstLineIndexMin = firstLineMin = -1;
				firstLineIndexMax = firstLineMax = -1;
				if (minSelectPos != -1)	
				{
					GetCoordsView(minSelectPos, out firstLineMin, out firstLineIndexMin);
				}
				if (maxSelectPos != -1) 
				{
					GetCoordsView(maxSelectPos, out firstLineMax, out firstLineIndexMax);
				}
				byte[] cbBytes = new byte[binaryCharsCount];
				for (int que = 0; que < visibleLinesCount; que++)
				{
					// pos is the row's first byte; leftPos is one past its last byte, capped at
					// Length, and bounds the search-hit lookup.
					long pos = firstVisibleByte + (que * binaryCharsCount), leftPos = Math.Min(pos + binaryCharsCount, Length);
					//Цикл отрисовки линии.
					#region istrLoop
					{
						int startFirstLineIndex = 0;
						//строка для вывода в поля типа hex, unicode...
						string out_hex, out_unicode, p; Brush foreBrush, backBrush; SizeF fSize; long val;
						//Позиция выводимых строк (hex, unicode...)
						int hexskip = 14, binskip = 14 + binaryCharsCount / 2 * 3 + 2, untskip = 14 + HexCharsCount + 2;
						// Column offsets are in characters: with 16 bytes per row the hex field
						// starts at 14, the second hex half at 14 + 8 * 3 + 2 = 40, and the text
						// at 14 + 50 + 2 = 66, since HexCharsCount is 50 in this mode.
						p = GetPositionString(pos);
						//Заполнение массива кода
						if ((Length - pos) >= binaryCharsCount) 
						{
							cbBytes = this.Reader.ReadHex(pos, binaryCharsCount);
						} 
						else 
						{
							val = Length - pos;
							// Rows that start past the data are skipped; a row starting exactly at
							// Length gets an empty array and is drawn as blank padding.
							if (val < 0) continue;
							cbBytes = new byte[val];
							cbBytes = this.Reader.ReadHex(pos, (int)val);
						}
						//Вывод hex
						out_hex = GetHexString(cbBytes);
						// GetHexString writes three characters per byte and two extra spaces after
						// the first half, so the left half is characters 0 to 23 and the right
						// half starts at 26, skipping the gap.
						string left = out_hex.Substring(0, binaryCharsCount / 2 * 3);
						string right = out_hex.Substring(binskip - hexskip, binaryCharsCount / 2 * 3);
						// The text column decodes the row's bytes as UTF-16, so 16 bytes yield at
						// most 8 characters.
						out_unicode = GetUnicodeString(pos, cbBytes.Length);
						// GetPositionBrushes marks rows inside a row selection by returning
						// highlightSelectionBrush; the test below recognises them by that brush's
						// colour and paints the whole row as selected.
						GetPositionBrushes(firstVisibleLine + que, out foreBrush, out backBrush);
						//Окрашивание фона для position
						Rectangle rect = new Rectangle(2 + VisibleRectangle().Location.X + (startFirstLineIndex) * charSize.Width, que * charSize.Height + VisibleRectangle().Location.Y, charSize.Width * (p.Length+1), charSize.Height);
						e.FillRectangle(backBrush, rect);
						e.DrawString(p, Font, foreBrush, rect);
						//Если есть выделение выделяем если нет продолжаем проход
						if ((foreBrush as SolidBrush).Color == highlightSelectionColor) 
						{
							#region just_color
							//Выделение
							Brush selectionForeBrush = selectionCharBrush;
							Brush selectionBackBrush = this.selectionBackBrush;
							//Выделение первой позиции
							fSize = e.MeasureString(left, Font);											
							rect = new Rectangle(2 + VisibleRectangle().Location.X + (hexskip) * charSize.Width, que * charSize.Height + VisibleRectangle().Location.Y, (int)fSize.Width + charSize.Width * 4, charSize.Height);
							e.FillRectangle(selectionBackBrush, rect);
							e.DrawString(left, Font, selectionForeBrush, rect);
							fSize = e.MeasureString(right, Font);
							rect = new Rectangle(2 + VisibleRectangle().Location.X + (binskip) * charSize.Width, que * charSize.Height + VisibleRectangle().Location.Y, (int)fSize.Width + charSize.Width, charSize.Height);
							e.FillRectangle(selectionBackBrush, rect);
							e.DrawString(right, Font, selectionForeBrush, rect);

							//Выделение второй позиции
							rect =  new Rectangle(2 + VisibleRectangle().Location.X + (untskip) * charSize.Width, que * charSize.Height + VisibleRectangle().Location.Y, (binaryCharsCount + 1) * charSize.Width, charSize.Height);
							e.FillRectangle(selectionBackBrush, rect);
							e.DrawString(out_unicode, Font, selectionForeBrush, rect);
							#endregion
						} 
						else 
						{
							#region not_selected
							//Окрашивание шарфа для элементов если они попали в(например поиск таблицы юникод)																				
							int m_start = (firstVisibleLine + que == firstLineIndexMin) ? firstLineMin : 0;
							int m_end = firstVisibleLine + que == firstLineIndexMax ? firstLineMax + 1 : out_unicode.Length;

							// The row is first drawn plainly; search hits and then the selection
							// are copied over it, so the selection wins where they overlap.
							Brush selectionForeBrush = charBrush;
							Brush selectionBackBrush = this.backBrush;
							fSize = e.MeasureString(left, Font);											
							rect = new Rectangle(2 + VisibleRectangle().Location.X + (hexskip) * charSize.Width, que * charSize.Height + VisibleRectangle().Location.Y, (int)fSize.Width + charSize.Width, charSize.Height);
							e.FillRectangle(selectionBackBrush, rect);
							e.DrawString(left, Font, selectionForeBrush, rect);
							fSize = e.MeasureString(right, Font);
							rect = new Rectangle(2 + VisibleRectangle().Location.X + (binskip) * charSize.Width, que * charSize.Height + VisibleRectangle().Location.Y, (int)fSize.Width + charSize.Width, charSize.Height);
							e.FillRectangle(selectionBackBrush, rect);
							e.DrawString(right, Font, selectionForeBrush, rect);
							fSize = e.MeasureString(out_unicode, Font);
							rect = new Rectangle(2 + VisibleRectangle().Location.X + (untskip) * charSize.Width, que * charSize.Height + VisibleRectangle().Location.Y, (int)fSize.Width + charSize.Width, charSize.Height);
							e.FillRectangle(selectionBackBrush, rect);
							e.DrawString(out_unicode, Font, selectionForeBrush, rect);
							#endregion
							if(showSerchResults)
							{
								ArrayList al;
								// GetHighlightBounds supplies the stored hits for bytes pos to
								// leftPos; each is clipped to this row like the selection. Example
								// with 16 bytes per row: a hit at 30 of length 4 ends at 33, so it
								// covers columns 14 to 16 on row 1 and columns 0 to 2 on row 2.
								GetHighlightBounds(pos, leftPos, out al);					
								if (al.Count != 0)
								{					
									foreach (Location l in al)
									{
										long beg = l.start;
										long end = l.start + l.length - 1;
										int minx = -1; long miny = -1;
										int maxx = -1; long maxy = -1;
										long mmin, mmax;
										if (beg != -1) GetCoordsView(beg, out minx, out miny);
										if (end != -1) GetCoordsView(end, out maxx, out maxy);
									
										mmin = firstVisibleLine + que == miny ? minx : 0;
										mmax = firstVisibleLine + que == maxy ? maxx + 1 : binaryCharsCount;
										DrawSelection(e, miny, maxy, que, hexskip,
										binskip, untskip, left, right, out_unicode, (int)(mmin), (int)mmax, this.highlightCharBrush, highlightBackBrush);
									}
								}
							}
							DrawSelection(e, firstLineIndexMin, firstLineIndexMax, que, hexskip,
								binskip, untskip, left, right, out_unicode,
								(int)(m_start), (int)m_end, selectionCharBrush, this.selectionBackBrush);
						}
						
					}
					#endregion
				}
			}
			catch (Exception ex)
			{
				// Drawing errors get this control's name as Source and are reported through
				// OnExceptionRaise instead of escaping OnPaint.
				ex.Source = "StreamHexView";
				OnExceptionRaise(new DrawHexViewException("Draw string as byte exception", ex));
			}
		}

		/// <summary>
		/// Выводин результат поиска последовательности.
		/// </summary>
		/// <param name="matches">Результаты поиска</param>
		/// <param name="hex_length">кол-во вымых байт.</param>
		public override void ApplyHexSearchResults(System.Collections.ICollection matches, int hex_length)
		{
			// Each hit spans hex_length bytes. A hit starting inside the current run extends it;
			// one starting elsewhere stores the run in table and opens a new one, so only
			// neighbours in the given order are joined. Example with length 4 and starts 10, 12,
			// 20: the run grows from (10, 4) to (10, 6), then (10, 6) is stored and (20, 4)
			// begins.
			lock(this)
			{
				bool flag = false;
				ArrayList sortedMatches = new ArrayList(matches);
				// A length of 0 means no run has been opened yet.
				Location loc = new Location();
				for(int i=0; i<matches.Count; i++)
				{
					long pos = ((HexLocation)sortedMatches[i]).start;
					// CheckIsVisibleResult sets flag for a hit in the shown range; flag decides
					// whether a repaint is requested at the end.
					this.CheckIsVisibleResult(ref flag, pos, pos+hex_length);
					if (loc.length == 0)
					{
						loc.start = pos;
						loc.length = hex_length;
					}
					else
					{
						if (pos >= loc.start && pos < (loc.start + loc.length))
						{
							loc.length = Math.Max(pos + hex_length, loc.start + loc.length) - loc.start;
						}
						else
						{
							lock(table)
							{
								// A run that is already stored is not added again; the reset
								// below still starts a new run.
								if (!table.Contains(loc)) table.Add(loc);
							}
							loc.start = pos;
							loc.length = hex_length;
						}
					}
				}
				// The last open run is stored after the loop, since inside the loop a run is
				// stored only when the next hit breaks it.
				if (loc.length > 0) 
				{
					lock(table)
					{
						if (!table.Contains(loc)) table.Add(loc);
					}
				}
				// Control.Invoke runs Refresh on the thread that owns the control, and only when a
				// hit touched the visible rows.
				if(flag)
					this.Invoke(new StreamTextView.EmptyHandler(this.Refresh));
			}
		}

		/// <summary>
		/// Выводит результат поиска по шаблону.
		/// </summary>
		/// <param name="matches">Результаты поиска</param>
		public override void ApplyBooleanSearchResults(System.Collections.ICollection matches)
		{
			// Unlike the hex variant, each hit keeps its own start and length; a hit already in
			// table is skipped, with table locked for each check and add.
			lock(this)
			{
				bool flag = false;
				ArrayList sortedMatches = new ArrayList(matches);
				for(int i=0; i<matches.Count; i++)
				{
					long pos = ((Location)sortedMatches[i]).start;
					long len = ((Location)sortedMatches[i]).length;
				
					var m_loc = new Location(pos, len, pos);
					this.CheckIsVisibleResult(ref flag, pos, pos+len);
					lock(table)
					{
						if (table.Contains(m_loc)) continue;
						table.Add(new Location(pos, len, pos));
					}
				}
				if(flag)
					this.Invoke(new StreamTextView.EmptyHandler(this.Refresh));
			}
		}

		private void CovertFromUnicodeCharsToBytes(Location[] matches) 
		{
			lock(table) 
			{
				for(int i = 0; i < matches.Length; i ++)
				{
					matches[i].start = this.Reader.CharToByteFirst(matches[i].u_start);
					matches[i].length = this.Reader.CharToByteLast(matches[i].u_start + matches[i].length) - matches[i].start;
				}
			}
		}

		/// <summary>
		/// Устанавливает поисковик.
		/// </summary>
		/// <param name="searcher">Поисковик.</param>
		public void SetSearcher(IHexSearch searcher)
		{
			// Storing a searcher also shows the separator and search item that InitContextMenu
			// created hidden.
			this.searcher = searcher;
			splitItem.Visible = true;
			searchItem.Visible = true;
		}

		/// <summary>
		/// Показ диалогового окна для поиска.
		/// </summary>
		public override void ShowSearchDialog()
		{
			// Without a searcher the call throws. On OK a running search is stopped and old
			// results cleared before the new expression starts, so hits of two searches do not
			// mix.
			if (this.searcher == null) throw new Exception("View control doesn't support search functionality");
			var search = new HexSearchDialog();
			search.ShowDialog(this);
			if (search.ClickOk)
			{
				this.searcher.StopSearch();
				this.ResetSearchResults();
				this.searcher.StartSearch(search.Expression);
			}
		}

		/// <summary>
		/// Draws one row's share of a byte range in all three columns with the given brushes; the
		/// row must lie between minY and maxY and minY must be set. The text part is rendered whole
		/// into a row-sized bitmap and only the slice from selStartIndex to selEndIndex is copied,
		/// so glyphs keep their places in the row.
		/// </summary>
		private void DrawSelection(Graphics e, long minY, long maxY, int line, int hexColumnOffset1, int hexColumnOffset2, 
			int textColumnOffset, string hexSubString1, string hexSubString2, string lineText, int selStartIndex, 
			int selEndIndex, Brush charBrush, Brush backBrush)
		{
			try
			{
				if (minY != -1 && minY <= firstVisibleLine + line && maxY >= firstVisibleLine + line)
				{
					
					Rectangle r;
					SizeF fsize;
					string ss;
					Rectangle lineRect = new Rectangle(0, 0, (binaryCharsCount + 1) * charSize.Width, charSize.Height);
					using (Bitmap LineBitmap = new Bitmap(lineRect.Width, lineRect.Height, e))
					{						
						using (Graphics g = Graphics.FromImage(LineBitmap))
						{
							g.FillRectangle(backBrush, lineRect);
							g.DrawString(lineText, Font, charBrush, lineRect);
							int lineX = 2 + VisibleRectangle().Location.X + textColumnOffset * charSize.Width;
							int lineY = line * charSize.Height + VisibleRectangle().Location.Y;
							// Spaces are replaced before measuring because MeasureString with the
							// default format ignores trailing spaces, which would shorten the
							// prefix and shift the slice left.
							ss = lineText.Substring(0, selStartIndex).Replace(' ', '.');
							fsize = e.MeasureString(ss, this.Font);						
						
							int length = selEndIndex - selStartIndex;
							if (length <= lineText.Length && lineText.Length >= selStartIndex + length)
							{
								ss = lineText.Substring(selStartIndex, selEndIndex - selStartIndex).Replace(' ', '.');
							}
							SizeF f1size = e.MeasureString(ss, Font);
							// Pixel corrections: a slice that runs to the row end from a later
							// start is trimmed to the characters left in the row, and any other
							// slice not starting at 0 loses 3 pixels.
							int adjust = 0;
							if (selStartIndex > 0 && selEndIndex == binaryCharsCount)
							{
								adjust = (int)f1size.Width - charSize.Width * (binaryCharsCount - selStartIndex % binaryCharsCount);
							}
							else if (selStartIndex != 0)
							{
								adjust +=  3;
							}
							r = new Rectangle(lineX + (int)((fsize.Width) - 1.5f), lineY, (int)(f1size.Width) - adjust, lineRect.Height);
							Rectangle src = new Rectangle((int)((fsize.Width) - 1.5f), 0, (int)(f1size.Width) - adjust, lineRect.Height);
							e.DrawImage(LineBitmap, r, src, GraphicsUnit.Pixel);
						}
					}
					// The hex part is split at binaryCharsCount / 2. Example with 16 bytes per row
					// and columns 5 up to 12: the first half draws columns 5 up to 8 with its tail
					// widened across the gap, and the second half draws its own columns 0 up to 4.
					if (selStartIndex < binaryCharsCount / 2)
					{
						DrawPiece(hexSubString1, hexColumnOffset1, line, 
							selStartIndex, Math.Min(selEndIndex, binaryCharsCount / 2),
							e, selEndIndex > binaryCharsCount / 2, charBrush, backBrush);
					}
					if (selEndIndex > binaryCharsCount / 2)
					{
						DrawPiece(hexSubString2, hexColumnOffset2, line, 
							Math.Max(selStartIndex, binaryCharsCount / 2) - binaryCharsCount / 2, selEndIndex - binaryCharsCount / 2,
							e, false, charBrush, backBrush);
					}
				}
			}
			catch(Exception ex) 
			{
				// Errors are reported, not thrown, as in the row painters.
				ex.Source = "StreamHexView";
				OnExceptionRaise(new DrawHexViewException("Error during drawing of control", ex));						
			}
		}

		private void DrawHexSelection(Graphics e)
		{
			long selStart = firstSelectedByte, 
				selEnd = lastSelectedByte;
			ValidateSelectionPos(ref selStart, ref selEnd);
			if (selEnd == 0) return;			
			DrawSelectedHexLines(selStart, selEnd, e);
		}

		private void ValidateSelectionPos(ref long start, ref long end)
		{
			if (start > end)
			{
				long tmp = start;				
				start = end;
				end = tmp;
			}
			++end;
		}

		private void DrawSelectedHexLines(long selStart, long selEnd, Graphics e)
		{
			try
			{
				for (int i = 0; i < this.visibleLinesCount; ++i)
				{
					long lineEnd = (firstVisibleLine + i + 1) * bytesInLine - 1, 
						lineStart = (firstVisibleLine + i) * bytesInLine;
					int
						hexColumnOffset1 = 0 + 14;
					bool isWithinLine = selStart <= lineEnd && selEnd > lineStart;
					if (isWithinLine)
					{
						byte[] data = this.Reader.ReadHex(lineStart, (int)(lineEnd - lineStart + 1));
						string hexLine = GetHexString(data).Replace("  ", "   ");
						int lineX = VisibleRectangle().Location.X + hexColumnOffset1 * charSize.Width + 2;
						int lineY = i * charSize.Height + VisibleRectangle().Location.Y;
						bool drawWholeLine = selStart <= lineStart && !(selEnd < lineEnd);
						if (drawWholeLine)
						{
							DrawWholeSelectedLine(e, hexLine, lineX, lineY);
						}
						else
						{
							DrawNonWholeSelectedLine(e, hexLine, lineX, lineY, selStart, selEnd, lineStart, lineEnd);
						}
					}					
				}
			}
			catch (Exception ex)
			{
				this.OnExceptionRaise(ex);
			}
		}

		private void DrawWholeSelectedLine(Graphics e, string hexLine, int lineX, int lineY) 
		{
			SizeF lineSize = e.MeasureString(hexLine, this.Font);                                                                
			Rectangle lineRect = new Rectangle(0, 0, (int)(lineSize.Width + charSize.Width * 3), this.charSize.Height);
			using (Bitmap LineBitmap = new Bitmap(lineRect.Width, lineRect.Height, e))
			{						
				using (Graphics g = Graphics.FromImage(LineBitmap))
				{
					g.FillRectangle(selectionBackBrush, lineRect);
					g.DrawString(hexLine, this.Font, selectionCharBrush, lineRect);
					Rectangle r = new Rectangle(lineX, lineY, (lineRect.Width), lineRect.Height);
					Rectangle src = new Rectangle(0, 0, lineRect.Width, lineRect.Height);
					e.DrawImage(LineBitmap, r, src, GraphicsUnit.Pixel);
				}
			}
		}

		private void DrawNonWholeSelectedLine(Graphics e, string hexLine, int lineX, int lineY, 
			long selStart, long selEnd, long lineStart, long lineEnd)
		{
			try
			{
				int selectStartPos = (int)(selStart - lineStart);
				int selectEndPos = (int)(selEnd - lineStart);
				SizeF lineSize = e.MeasureString(hexLine, this.Font);                                                                
				Rectangle lineRect = new Rectangle(0, 0, (int)(lineSize.Width + charSize.Width * 3), this.charSize.Height);
				using (Bitmap LineBitmap = new Bitmap(lineRect.Width, lineRect.Height, e))
				{						
					using (Graphics g = Graphics.FromImage(LineBitmap))
					{
						g.FillRectangle(selectionBackBrush, lineRect);
						g.DrawString(hexLine, this.Font, selectionCharBrush, lineRect);			
						byte[] data1 = this.Reader.ReadHex(lineStart, (int)(selStart - lineStart));

						String tmpString1 = GetHexString(data1).Trim() + " ";
						int x = (int)e.MeasureString(tmpString1, Font).Width;
						if (selectStartPos >= 8) x += (int)e.MeasureString("___", Font).Width;

						byte[] data2 = this.Reader.ReadHex(selStart, (int)(selEnd - selStart));
						String tmpString2 = GetHexString(data2).Trim();
                    					
						int width = (int)e.MeasureString(tmpString2, Font).Width;
						width = Math.Max(width, charSize.Width * 2);
						if (selectStartPos < 8 && selectEndPos > 8) width += (int)e.MeasureString("___", Font).Width;
					
						Rectangle r = new Rectangle(lineX + x, 
							lineY, 
							width, lineRect.Height);
						Rectangle src = new Rectangle(x, 0,
							width, 
							lineRect.Height);

						e.DrawImage(LineBitmap, r, src, GraphicsUnit.Pixel);
					}
				}
			}
			catch (Exception ex)
			{
				this.OnExceptionRaise(new DrawHexViewException("Draw selection exception", ex));
			}
		}

		/// <summary>
		/// Draws bytes seli up to seli2 of one hex half: the half is rendered into a bitmap in the
		/// given brushes and the slice is copied into the row at column offset j2. Each byte takes
		/// three characters, so the slice starts after 3 * seli characters and is 3 * (seli2 -
		/// seli) characters wide.
		/// </summary>
		private void DrawPiece(string s2, int j2, int line, int seli, int seli2, 
			Graphics e, bool tail, Brush charBrush, Brush backBrush)
		{
			SizeF lineSize = e.MeasureString(s2, Font);                                                                
			Rectangle lineRect = new Rectangle(0, 0, (int)lineSize.Width + charSize.Width + (charSize.Width * 4), charSize.Height);
			using (Bitmap LineBitmap = new Bitmap(lineRect.Width, lineRect.Height, e))
			{						
				using (Graphics g = Graphics.FromImage(LineBitmap))
				{
					g.FillRectangle(backBrush, lineRect);
					g.DrawString(s2, Font, charBrush, lineRect);
					int lineX = 2 + VisibleRectangle().Location.X + j2 * charSize.Width;
					int lineY = line * charSize.Height + VisibleRectangle().Location.Y;
					lineSize = e.MeasureString(s2.Substring(0, 3 * seli), Font);
					string ss = s2.Substring(seli, 3 * (seli2 - seli));
					// Underscores stand in for spaces so the measured width keeps trailing blanks,
					// and the width is at least two characters so a single byte is fully covered.
					SizeF fs = e.MeasureString(ss.Replace(" ", "_"), Font);
					fs = new SizeF(Math.Max(fs.Width, charSize.Width * 2), fs.Height);
					// Fixed pixel nudges: a slice at the start of the half shifts less and is
					// trimmed more; with tail set the slice is widened by four characters to reach
					// across the gap toward the second half.
					int left = 5;
					int right = -2;
					if (seli == 0)
					{
						left = 3;
						right = -4;											
					}
					if (tail)
					{
						right += charSize.Width * 4;
					}
					Rectangle r = new Rectangle(lineX + (int)(lineSize.Width + left), lineY, (int)(fs.Width + right), lineRect.Height);
					Rectangle src = new Rectangle((int)(lineSize.Width + left), 0,
						(int)(fs.Width + right), lineRect.Height);
					e.DrawImage(LineBitmap, r, src, GraphicsUnit.Pixel);
				}
			}
		}

		/// <summary>
		/// Отрисовка пложения типа Word.
		/// </summary>
		/// <param name="e">Объект Graphics.</param>
		protected virtual void DrawStringAsWord(Graphics e)
		{
			StringBuilder letter; //Буффер для вывода символов.

			long minSelectPos, maxSelectPos; //минимальное мак. выделенная позиция.
			// Selection ends are taken in bytes and halved later, since each text character and
			// each hex group here covers two bytes.
			minSelectPos = Math.Min(firstSelectedByte, lastSelectedByte);
			maxSelectPos = Math.Max(firstSelectedByte, lastSelectedByte);
			int firstLineMax, firstLineMin; //Номера линий для выделения "unicode"
			long firstLineIndexMax, firstLineIndexMin;// Индексы в линии для выделения "unicode"
			firstLineMin = firstLineMax = -1;
			firstLineIndexMin = firstLineIndexMax = -1;
			if (minSelectPos != -1)					
				GetCoordsView(minSelectPos, out firstLineMin, out firstLineIndexMin);					
			if (maxSelectPos != -1) 					
				GetCoordsView(maxSelectPos, out firstLineMax, out firstLineIndexMax);


			//Обнуляем массив кода.
			byte[] cbBytes = new byte[binaryCharsCount];
	
			try
			{
				//Цикл отрисовки линий.
				for (int que = 0; que < visibleLinesCount; que++)
				{				
					// Rows advance by bytesInLine, which CountingParameters sets equal to
					// binaryCharsCount.
					long pos = firstVisibleByte + (que * bytesInLine);
					if ((pos) <= Length)
					{
						//Заполнение массива кода
						#region Filling code array
						if ((Length - pos) >= binaryCharsCount) cbBytes = this.Reader.ReadHex(pos, binaryCharsCount);
						else 
						{
							var tmp = Length - pos;
							// Rows starting past the data are skipped.
							if (tmp < 0) continue;
							cbBytes = new byte[tmp];
							cbBytes = this.Reader.ReadHex(pos, (int)tmp);
						}
						#endregion

						int startFirstLineIndex = 0;
						//строки для вывода в поля binary, position...
						string p;
						Brush foreBrush, backBrush; long val;
						//Позиция выводимых строк (hex, unicode)
						int binskip = 14, untskip = 14 + HexCharsCount + 2;
						// The hex field starts at column 14 and the text at 14 + HexCharsCount +
						// 2, which is 56 with 16 bytes per row.
						p = GetPositionString(pos);
						string out_binary = GetHexString(cbBytes);
						letter = new StringBuilder();
						// The row's bytes are decoded as UTF-16 straight from the shared buffer,
						// at the index the indexer returns for pos.
						letter.Append(System.Text.Encoding.Unicode.GetChars(buffer, this[pos], (int)Math.Min((long)binaryCharsCount, Length - pos)));
					
						string out_unicode = letter.ToString();
						letter = new StringBuilder(out_unicode.Length);
						for (val = 0; val < out_unicode.Length; val++)
						{
							int k = Convert.ToInt32(out_unicode[(int)val]);
							// Characters below 32 or above 60000 are shown as dots; example: a
							// pair decoding to U+000A appears as '.'.
							bool flag = !((k >= 32 && k <= 60000));
							if (flag) letter.Append('.');
							else letter.Append(out_unicode[(int)val]);
						}
						out_unicode = letter.ToString();
						GetPositionBrushes(firstVisibleLine + que, out foreBrush, out backBrush);
						//Окрашивание фона для position
						Rectangle rect = new Rectangle(2 + VisibleRectangle().Location.X + (startFirstLineIndex) * charSize.Width, que * charSize.Height + VisibleRectangle().Location.Y, charSize.Width * (p.Length+1), charSize.Height);
						e.FillRectangle(backBrush, rect);
						e.DrawString(p, Font, foreBrush, rect);
						SizeF fSize;
						//Если есть выделение выделяем если нет продолжаем проход
						if ((foreBrush as SolidBrush).Color == highlightSelectionColor) 
						{
							#region Highlightning selected data (Foreground selection)
							//Выделение
							Brush selectionForeBrush = this.selectionCharBrush;
							Brush selectionBackBrush = this.selectionBackBrush;
							//Выделение первого окна (Hex)
							fSize = e.MeasureString(out_binary, Font);
							rect =  new Rectangle(2 + VisibleRectangle().Location.X + (binskip) * charSize.Width, que * charSize.Height + VisibleRectangle().Location.Y, (int)fSize.Width + charSize.Width, charSize.Height);
							e.FillRectangle(selectionBackBrush, rect);
							e.DrawString(out_binary, Font, selectionForeBrush, rect);
					
							//Выделение второго окна (Unicode)
							rect =  new Rectangle(2 + VisibleRectangle().Location.X + (untskip) * charSize.Width, que * charSize.Height + VisibleRectangle().Location.Y, (binaryCharsCount / 2 + 1) * charSize.Width, charSize.Height);
							e.FillRectangle(selectionBackBrush, rect);
							e.DrawString(out_unicode, Font, selectionForeBrush, rect);
							#endregion
						} 
						else 
						{
							//else - если нет выделения.
							//Продолжаем проход
							#region Drawning as-is
							int m_start, m_end;
							//Окраска окон (освобождение от выделения).
							if (firstVisibleLine + que == firstLineIndexMin) m_start = firstLineMin / 2;
							else m_start = 0;
							// Byte columns are halved into text positions. Example with bytes 20
							// to 40 selected and 16 bytes per row: row 1 starts at text position
							// 2, and row 2 ends after position 4, at 5.
							if (firstVisibleLine + que == firstLineIndexMax) m_end = firstLineMax / 2 + 1;
							else m_end = binaryCharsCount / 2;
							Brush selectionForeBrush = charBrush;
							Brush selectionBackBrush = this.backBrush;
					
							fSize = e.MeasureString(out_binary, Font);
							rect =  new Rectangle(2 + VisibleRectangle().Location.X + (binskip) * charSize.Width, que * charSize.Height + VisibleRectangle().Location.Y, (int)fSize.Width + charSize.Width, charSize.Height);
							e.FillRectangle(selectionBackBrush, rect);
							e.DrawString(out_binary, Font, selectionForeBrush, rect);
					
							fSize = e.MeasureString(out_unicode, Font);
							rect =  new Rectangle(2 + VisibleRectangle().Location.X + (untskip) * charSize.Width, que * charSize.Height + VisibleRectangle().Location.Y, (int)fSize.Width + charSize.Width, charSize.Height);
							e.FillRectangle(selectionBackBrush, rect);
							e.DrawString(out_unicode, Font, selectionForeBrush, rect);
					
							//Выделение
							if (firstLineIndexMin != -1 && firstLineIndexMin <= firstVisibleLine + que && firstLineIndexMax >= firstVisibleLine + que)
							{
								//Часть - 1
								selectionForeBrush = selectionCharBrush;
								selectionBackBrush = this.selectionBackBrush;
								fSize = e.MeasureString(out_unicode, Font);
								rect = new Rectangle(0, 0, (int)fSize.Width + charSize.Width, charSize.Height);
									
								using (Bitmap LineBitmap = new Bitmap(rect.Width, rect.Height, e))
								{
									using (Graphics g = Graphics.FromImage(LineBitmap))
									{
										g.FillRectangle(selectionBackBrush, rect);
										g.DrawString(out_unicode, Font, selectionForeBrush, rect);	
										long lineX = 2 + VisibleRectangle().Location.X + (untskip) * charSize.Width;
										long lineY = que * charSize.Height + VisibleRectangle().Location.Y;
										fSize = e.MeasureString(out_unicode.Substring(0, (int)m_start).Replace(" ", "_"), Font);                                       
										string ss = out_unicode.Substring((int)m_start, (int)(m_end - m_start));                        
										SizeF ss2Size = e.MeasureString(ss.Replace(" ", "_"), Font);                                                                
										int adjust = m_start != 0 ? 3 : 0;
										Rectangle r = new Rectangle((int)(lineX + (int)(fSize.Width - 1)), (int)lineY, (int)ss2Size.Width - adjust, rect.Height);
										Rectangle src = new Rectangle((int)(fSize.Width  - 1), 0, (int)ss2Size.Width - adjust, rect.Height);
										e.DrawImage(LineBitmap, r, src, GraphicsUnit.Pixel);
									}
								}
									
								//Часть - 2
								out_binary += " ";
								fSize = e.MeasureString(out_binary, Font);                                                                
								rect = new Rectangle(0, 0, (int)fSize.Width + charSize.Width, charSize.Height);
									
								using (Bitmap LineBitmap1 = new Bitmap(rect.Width, rect.Height, e))
								{
									using (Graphics g = Graphics.FromImage(LineBitmap1))
									{
										g.FillRectangle(selectionBackBrush, rect);
										g.DrawString(out_binary, Font, selectionForeBrush, rect);	
										long lineX = 2 + VisibleRectangle().Location.X + (binskip) * charSize.Width;
										long lineY = que * charSize.Height + VisibleRectangle().Location.Y;
										// Each group takes five characters, four digits and a
										// space, so the hex slice runs from 5 * m_start up to 5 *
										// m_end. Example: text positions 2 up to 5 cover hex
										// characters 10 to 24.
										string ss = out_binary.Substring(0, 5 * (int)m_start);
										fSize = e.MeasureString(ss, Font);
										ss = out_binary.Substring(5 * (int)m_start, 5 * ((int)m_end - (int)m_start));
										SizeF ss2Size = e.MeasureString(ss, Font);
										// The slice is at least 22 pixels wide so a short one
										// still shows.
										ss2Size = new SizeF(Math.Max(ss2Size.Width, 22), ss2Size.Height);
										// The same pixel nudges as in DrawPiece: a slice at the
										// start of the row shifts less and is trimmed more.
										int left = (m_start == 0) ? 3 : 5;
										int right = (m_start == 0) ? -4 : -2;
										Rectangle r = new Rectangle((int)(lineX + (int)(fSize.Width + left)), (int)lineY, (int)(ss2Size.Width + right), 
											rect.Height);
										Rectangle src = new Rectangle((int)(fSize.Width + left), 0, (int)(ss2Size.Width + right), 
											rect.Height);

										e.DrawImage(LineBitmap1, r, src, GraphicsUnit.Pixel);
									}
								}
							}
							#endregion
						}
					} 
				}
			}
			catch (Exception ex)
			{
				OnExceptionRaise(new DrawHexViewException("", ex));
			}
		}
	
		/// <summary>
		/// Отрисовка двойных слов
		/// </summary>
		/// <param name="e"></param>
		protected virtual void DrawStringAsDWord(Graphics e)
		{
			string letter; //Буффер для вывода символов.

			long minSelectPos, maxSelectPos; //минимальное мак. выделенная позиция.
			minSelectPos = Math.Min(firstSelectedByte, lastSelectedByte);
			maxSelectPos = Math.Max(firstSelectedByte, lastSelectedByte);
			int firstLineMax, firstLineMin; //Номера линий для выделения "unicode"
			long firstLineIndexMax, firstLineIndexMin;// Индексы в линии для выделения "unicode"
			firstLineMin = firstLineMax = -1;
			firstLineIndexMin = firstLineIndexMax = -1;
			if (minSelectPos != -1)					
				GetCoordsView(minSelectPos, out firstLineMin, out firstLineIndexMin);					
			if (maxSelectPos != -1) 					
				GetCoordsView(maxSelectPos, out firstLineMax, out firstLineIndexMax);


			//Обнуляем массив кода.
			byte[] cbBytes = new byte[binaryCharsCount];
	
			try
			{
				//Цикл отрисовки линий.
				for (int que = 0; que < visibleLinesCount; que++)
				{				
					// Rows advance by bytesInLine; the row's bytes are copied straight from the
					// shared buffer at the index the indexer gives for pos, and a short last row
					// gets a shorter array, while rows starting past the data are skipped.
					long pos = firstVisibleByte + (que * bytesInLine);

					//Заполнение массива кода
					#region code_FILLING
					if ((Length - pos) >= binaryCharsCount) Array.Copy(this.buffer, this[pos], cbBytes, 0, binaryCharsCount);
					else 
					{
						long var = Length - pos;
						if (var < 0) continue;
						cbBytes = new byte[var];
						Array.Copy(this.buffer, this[pos], cbBytes, 0, var);
					}
					#endregion
					Brush foreBrush = this.charBrush;
					Brush backBrush = this.backBrush; 
					long val = 0;
					//Позиция выводимых строк
					long untskip = 14;
					// Only the address and hex columns exist in this mode; the hex field starts at
					// column 14.
					var p = GetPositionString(pos);
					//Вывод hex
					letter = GetHexString(cbBytes);
					//Окрашивание фона для position
					Brush  lForeBrush, lBackBrush;
					GetPositionBrushes(firstVisibleLine + que, out lForeBrush, out lBackBrush);
					Rectangle rect = new Rectangle((int)(2 + VisibleRectangle().Location.X + val * charSize.Width), que * charSize.Height + VisibleRectangle().Location.Y, charSize.Width * (p.Length+1), charSize.Height);
					e.FillRectangle(lBackBrush, rect);
					e.FillRectangle(lBackBrush, rect);
					e.DrawString(p, Font, lForeBrush, rect);
					SizeF fSize;
					//Если есть выделение выделяем если нет продолжаем проход
					if ((lForeBrush as SolidBrush).Color == highlightSelectionColor) 
					{
						//Выделение
						foreBrush = this.selectionCharBrush;
						backBrush = this.selectionBackBrush;
						fSize = e.MeasureString(letter, Font);
						rect =  new Rectangle((int)(2 + VisibleRectangle().Location.X + (untskip) * charSize.Width), que * charSize.Height + VisibleRectangle().Location.Y, (int)fSize.Width + charSize.Width, charSize.Height);
						e.FillRectangle(backBrush, rect);
						e.DrawString(letter, Font, foreBrush, rect);
					} 
					else 
					{
						//else - если нет выделения.
						//Окраска окон (освобождение от выделения).
						long firstPos, lastPos;
						// The byte-column range of the selection in this row, computed as in the
						// other row painters.
						if (firstVisibleLine + que == firstLineIndexMin) firstPos = firstLineMin;
						else firstPos = 0;
						if (firstVisibleLine + que == firstLineIndexMax) lastPos = firstLineMax + 1;
						else lastPos = binaryCharsCount;
						foreBrush = this.charBrush;
						backBrush = this.backBrush;
						
						fSize = e.MeasureString(letter, Font);
						rect =  new Rectangle((int)(2 + VisibleRectangle().Location.X + (untskip) * charSize.Width), que * charSize.Height + VisibleRectangle().Location.Y, (int)fSize.Width + charSize.Width, charSize.Height);
						e.FillRectangle(backBrush, rect);
						e.DrawString(letter, Font, foreBrush, rect);
					
						//Выделение
						if (firstLineIndexMin != -1 && firstLineIndexMin <= firstVisibleLine + que && firstLineIndexMax >= firstVisibleLine + que) 
						{
							foreBrush = selectionCharBrush;
							backBrush = selectionBackBrush;
							fSize = e.MeasureString(letter, Font);
							rect = new Rectangle(0, 0, (int)fSize.Width + charSize.Width, charSize.Height);
									
							using (Bitmap LineBitmap = new Bitmap(rect.Width, rect.Height, e))
							{
								using (Graphics g = Graphics.FromImage(LineBitmap))
								{
									g.FillRectangle(backBrush, rect);
									g.DrawString(letter, Font, foreBrush, rect);	
									long lineX = 2 + VisibleRectangle().Location.X + (untskip) * charSize.Width;
									long lineY = que * charSize.Height + VisibleRectangle().Location.Y;
									// Byte columns become character positions: each double word
									// takes nine characters and each byte two digits. Example:
									// column 6 gives 9 * 1 + 2 * 2 - 1 = 12, and an end at column
									// 8 gives 9 * 2 - 1 - 1 = 16. A negative start is clamped to
									// 0.
									firstPos = 9 * ((int)firstPos / 4) + 2 * ((int)firstPos % 4) - 1;
									lastPos = 9 * ((int)lastPos / 4) + 2 * ((int)lastPos % 4) - 1 + (((int)lastPos % 4 == 0) ? -1 : 0);
									if (firstPos < 0) firstPos = 0;
									SizeF ss1Size = e.MeasureString(letter.Substring(0, (int)firstPos), Font);
									string ss = letter.Substring((int)firstPos, (int)(lastPos - firstPos));
									SizeF ss2Size = e.MeasureString(ss, Font);                                                                
									// The slice is at least two characters wide; a slice at the
									// row start gets its own pixel nudges.
									ss2Size = new SizeF(Math.Max(ss2Size.Width, charSize.Width * 2), ss2Size.Height);
									var leftSide = 5;
									var rightSide = -2;
									if (firstPos == 0)
									{
										leftSide = 3;
										rightSide = 3;
										if (lastPos - firstPos < 2) rightSide = 0;
									}
									Rectangle r = new Rectangle((int)((int)lineX + (int)(ss1Size.Width + leftSide)), (int)lineY, (int)(ss2Size.Width + rightSide), rect.Height);
									Rectangle src = new Rectangle((int)(ss1Size.Width + leftSide), 0, (int)(ss2Size.Width + rightSide), rect.Height);

									e.DrawImage(LineBitmap, r, src, GraphicsUnit.Pixel);
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				OnExceptionRaise(new DrawHexViewException("", ex));
			}
		}

		/// <summary>
		/// Formats an address as "0x" and at least eight hex digits, zero-padded: 255 gives
		/// "0x000000ff", or upper case when bigSymbols is set.
		/// </summary>
		protected string GetPositionString(int pos)
		{
			var skips = "0x";
			string hex = GetHex(pos);
			string zeros = "00000000";
			string result = skips + zeros.Substring(0, 8 - hex.Length) + hex;
			return result;
		}

		/// <summary>
		/// The long overload pads the same way but neither pads nor cuts longer values: 0x123456789
		/// gives "0x123456789".
		/// </summary>
		protected string GetPositionString(long pos)
		{
			var skips = "0x";
			string hex = GetHex(pos);
			string zeros = "00000000";
			string result = skips + zeros.Substring(0, 8 - Math.Min(hex.Length, 8)) + hex;
			return result;
		}

		/// <summary>
		/// Builds a row's hex field in the current mode; DrawStringAsByte and the hit-test offsets
		/// in NumInBinary both depend on its exact spacing.
		/// </summary>
		protected string GetHexString(byte[] data)
		{
			string ret = "";
			string sHex = "";
			string sHex1 = "";
			switch (this.bytesview)
			{
				case BytesView.OneByte:
					for (int i = 0; i < data.Length; i++)
					{
						// After half a row of bytes (24 characters with 16 bytes per row) two
						// extra spaces separate the halves; DrawStringAsByte cuts the halves at
						// this gap.
						if (ret.Length == (binaryCharsCount / 2) * 3) ret += "  ";
						sHex = GetHex(data[i]);
						if (sHex.Length == 1) sHex = "0" + sHex;
						ret += sHex + " ";
					}
					break;
				case BytesView.TwoBytes:
					for (int i = 0; i < data.Length / 2; i++)
					{
						sHex = GetHex(data[2 * i]);
						if (sHex.Length == 1) sHex = "0" + sHex;
						sHex1 = GetHex(data[2 * i + 1]);
						if (sHex1.Length == 1) sHex1 = "0" + sHex1;
						// Each word prints its second byte first, so a little-endian value reads
						// naturally: bytes 34 12 show as "1234". A trailing odd byte is not
						// printed.
						ret += sHex1 + sHex + " ";
					}
					break;
				case BytesView.FourBytes:
					for (int i = 0; i < data.Length / 4; ++i)
					{
						// Four bytes print in storage order without swapping: bytes 78 56 34 12
						// show as "78563412".
						sHex = GetHex(data[4 * i]);
						if (sHex.Length == 1) sHex = "0" + sHex;
						ret += sHex;
						sHex = GetHex(data[4 * i + 1]);
						if (sHex.Length == 1) sHex = "0" + sHex;
						ret += sHex;
						sHex = GetHex(data[4 * i + 2]);
						if (sHex.Length == 1) sHex = "0" + sHex;
						ret += sHex;
						sHex = GetHex(data[4 * i + 3]);
						if (sHex.Length == 1) sHex = "0" + sHex;
						ret += sHex;
						ret += " ";
					}
					break;
				default:
					throw new BytesViewException();
			}
			while (ret.Length < HexCharsCount) ret += " ";
			// Padding to HexCharsCount gives every row's hex field the same width, even a short
			// last row.
			return ret;
		}

		/// <summary>
		/// Bytes from 32 to 127 print as their character and all others as dots: 0x41 gives "A",
		/// 0x0A gives ".".
		/// </summary>
		protected string GetBinaryString(byte[] data)
		{
			string ret = "";
			for (int i = 0; i < data.Length; i++)
			{
				if (data[i] < ' ' || data[i] > 127)
					ret += ".";
				else 
					ret += (char)(data[i]);
			}
			return ret;
		}

		/// <summary>
		/// Отображение бинарных данных
		/// </summary>
		/// <param name="start"></param>
		/// <param name="count"></param>
		/// <returns></returns>
		protected string GetUnicodeString(long start, int count)
		{
			// Reads count bytes from start and decodes them as UTF-16 little-endian; a null read
			// or a reported error yields an empty string.
			try
			{
				byte[] data = Reader.Read(start, count);
				if (data == null) 
					return string.Empty;
				var ret = new StringBuilder();
				ret.Append(new UnicodeEncoding().GetString(data));
				return ret.ToString();
			}
			catch (Exception e) 
			{
				this.OnExceptionRaise(new Exception("Error during acquiring string", e));
				return string.Empty;
			}
		}

		/// <summary>
		/// Decodes the buffer as ASCII; bytes above 127 come out as '?', and null gives an empty
		/// string.
		/// </summary>
		protected string GetUnicodeString(byte[] buffer) 
		{
			string ret;
			if (buffer == null) return string.Empty;
			var letter = new StringBuilder();
			letter.Append(new ASCIIEncoding().GetString(buffer));
			ret = letter.ToString();
			return ret;
		}

		/// <summary>
		/// Gives digits without padding or prefix, in the case bigSymbols selects; callers add the
		/// leading zero. A negative int gives its two's-complement digits, -1 giving "ffffffff".
		/// </summary>
		protected string GetHex(int b)
		{
			string ret = Convert.ToString(b, 16);
			if (bigSymbols) return ret.ToUpper();
			else return ret.ToLower();
		}

		protected string GetHex(long b)
		{
			string ret = Convert.ToString(b, 16);
			if (bigSymbols) return ret.ToUpper();
			else return ret.ToLower();
		}

		/// <summary>
		/// Returns the default address colours; rows between the two selected rows, in either
		/// order, get highlightSelectionBrush as foreground while the background stays. The row
		/// painters detect selected rows by that colour.
		/// </summary>
		protected virtual void GetPositionBrushes(long line, out Brush foreBrush, out Brush backBrush)
		{
			foreBrush = positionBrush;
			backBrush = positionBackgroundBrush;
			if (firstSelectedLine != -1 && lastSelectedLine != -1)
			{
				var minLine = Math.Min(firstSelectedLine, lastSelectedLine);
				var maxLine = Math.Max(firstSelectedLine, lastSelectedLine);
				if (line >= minLine && line <= maxLine)
					foreBrush = highlightSelectionBrush;
			}
		}

		/// <summary>
		/// Splits a byte offset into column and row of the data layout. Example with 16 bytes per
		/// row: 37 gives column 5, row 2.
		/// </summary>
		protected void GetCoordsView(long n, out int x, out long y)
		{
			y = n / binaryCharsCount; 
			x = (int)(n % binaryCharsCount); 
		}

		/// <summary>
		/// Splits a cell index from GetCharNumber into a 1-based column and a row. Example with 82
		/// cells per row: 100 gives row 1, column 19.
		/// </summary>
		protected void GetCoords(long n, out int x, out long y)
		{
			y = n / charsInLine;
			x = (int)(n % charsInLine + 1);
		}

		/// <summary>
		/// Maps a 1-based column and view row to a byte offset relative to firstVisibleByte, or -1
		/// outside the hex and text columns. Continuing the GetCoords example in one-byte mode:
		/// column 19 lies in the first hex half, so the byte is (19 - 15) / 3 = 1 of row 1, offset
		/// 17.
		/// </summary>
		protected long NumInBinary(int x, long y)
		{
			long res = -1;
			if (IsBinary(x, y))
			{
				if (bytesview == BytesView.TwoBytes)
				{
					var binskip = 14 + HexCharsCount + 2;
					// With HexCharsCount 40 the text starts after column 56, and each text
					// character covers two bytes: column 57 gives 2 * 1 - 1 = 1.
					res = y * binaryCharsCount + (x - binskip) * 2 - 1;
				}
				else
				{
					// With 16 bytes per row in one-byte mode the text column starts after column
					// 66, so column 67 is byte 0 of the row.
					res = y * binaryCharsCount + x - (14 + HexCharsCount + 2) - 1;
				}
                                                
			}
			if (IsHex(x, y))
			{
				if (bytesview == BytesView.TwoBytes)
				{
					// Five characters per two-byte group; example: column 20 gives 2 * 5 / 5 = 2,
					// the first byte of the second group.
					int binskip = 2 * (x - 15) / 5;
					res = y * binaryCharsCount + binskip;
				}
				else if (bytesview == BytesView.FourBytes)
				{
					// Nine characters per double word; example: column 24 gives 9 / 2 - 0 = 4, the
					// first byte of the second group.
					int binskip = x - 15;
					int i = binskip / 16;
					res = y * binaryCharsCount + binskip / 2 - i;
				}
				else 
				{
					// The second half starts two characters later because of the gap: column 41
					// gives (41 - 17) / 3 = 8.
					if (IsHex1(x, y)) res = y * binaryCharsCount + (x - 15) / 3;
					else res = y * binaryCharsCount + (x - 17) / 3;
				}
			}
			return res;
		}

		/// <summary>
		/// The text column is 1-based columns 14 + HexCharsCount + 3 through 14 + HexCharsCount + 2
		/// + binaryCharsCount, 67 to 82 with 16 bytes in one-byte mode; the row does not matter.
		/// </summary>
		protected bool IsBinary(int x, long y)
		{
			var res = false;
			if (x > 14 + HexCharsCount + 2 && x <= 14 + HexCharsCount + 2 + binaryCharsCount) 
				res = true;
			return res;
		}

		/// <summary>
		/// The hex field is columns 15 through 13 + HexCharsCount, 15 to 63 in one-byte mode with
		/// 16 bytes per row.
		/// </summary>
		protected bool IsHex(int x, long y)
		{
			var res = false;
			if ((x > 14) && (x < 14 + HexCharsCount)) 
				res = true;
			return res;
		}

		/// <summary>
		/// The first hex half in one-byte mode: columns 15 to 37 with 16 bytes per row.
		/// </summary>
		protected bool IsHex1(int x, long y)
		{
			var res = false;
			if ((x > 14) && (x <= 14 + binaryCharsCount / 2 * 3 - 1)) 
				res = true;
			return res;
		}

		/// <summary>
		/// Any column up to positionCharsCount, 12, counts as the address column.
		/// </summary>
		protected bool IsPosition(int x, long y) 
		{
			bool res = false;
			if (x <= positionCharsCount)
				res = true;
			return res;
		}

		/// <summary>
		/// Turns a pixel into a cell index, row * charsInLine + column. Points left of or above the
		/// visible area are pulled to its edge, the horizontal scroll is added in whole characters
		/// and rows are capped at visibleLinesCount + 1. Example: 8-pixel characters, area at x 10,
		/// pointer at 130 and no scroll give column 15.
		/// </summary>
		protected override long GetCharNumber(int x, int y)
		{
			Rectangle visibleRect = VisibleRectangle();
			Point visibleRectLoc = visibleRect.Location;
			int x0 = visibleRectLoc.X;
			int y0 = VisibleRectangle().Location.Y;
			if(x < x0)
				x = x0;
			if(y < y0)
				y = y0;
			int xIndex = (x - x0 + HScrollBar.Value * charSize.Width) / charSize.Width;
			int yIndex = (y - y0) / charSize.Height;
			if (yIndex > visibleLinesCount + 1) // не может быть двух пустых линий
			{
				yIndex = visibleLinesCount + 1;
			}
			long selectByte = yIndex * charsInLine + xIndex;
			return selectByte;
		}
		#endregion

		#region events
		/// <summary>
		/// Обработка копирования в clipboard в кодировке unicode
		/// </summary>
		protected void CopyUnicodeClick(object sender, EventArgs e)
		{
			try
			{
				if (!StreamIsOk) return;
				// DoUnicodeFixOffset runs first and changes the stored selection so it covers
				// whole two-byte units before the range is read. The end is capped at the last
				// byte, and ranges longer than MAX_CLIPBOARD_COPY_SIZE bytes are refused with a
				// message.
				DoUnicodeFixOffset();
				long firstSel, lastSel; //минимальное мак. выделенная позиция.
				firstSel = System.Math.Min(firstSelectedByte, lastSelectedByte);
				lastSel = System.Math.Min(System.Math.Max(firstSelectedByte, lastSelectedByte), Length - 1);
				if (firstSel != -1 && lastSel != -1)
				{
					long charCount = lastSel - firstSel + 1;
					if (charCount > MAX_CLIPBOARD_COPY_SIZE)
					{
						MessageBox.Show(this, "Sorry, selection is too large. Can't copy to clipboard.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
					byte[] data = Reader.Read(firstSel, (int)charCount);
					StringBuilder sb = new StringBuilder();
					sb.Append(Encoding.Unicode.GetChars(data));
					Clipboard.SetDataObject(sb.ToString());
				}
			}
			catch(System.Runtime.InteropServices.ExternalException)
			{
				// Clipboard, memory and overflow failures all show the same size message; any
				// other error is reported through OnExceptionRaise.
				MessageBox.Show(this, "Sorry, selection is too large. Can't copy to clipboard.", 
					"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch(OutOfMemoryException)
			{
				MessageBox.Show(this, "Sorry, selection is too large. Can't copy to clipboard.", 
					"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch(OverflowException)
			{
				MessageBox.Show(this, "Sorry, selection is too large. Can't copy to clipboard.", 
					"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch
			{
				this.OnExceptionRaise(new Exception("Error during copying to clipboard"));
			}
		}

		/// <summary>
		/// Обработка копирования в clipboard шестнадцатиричных данных
		/// </summary>
		protected void CopyHexClick(object sender, EventArgs e)
		{
			try
			{
				if (!StreamIsOk) return;
				long firstSel, lastSel; //минимальное мак. выделенная позиция.
				firstSel = System.Math.Min(firstSelectedByte, lastSelectedByte);
				lastSel = System.Math.Min(System.Math.Max(firstSelectedByte, lastSelectedByte), Length - 1);
				if (firstSel != -1 && lastSel != -1)
				{
					long charCount = lastSel - firstSel + 1;					
					if (charCount > MAX_CLIPBOARD_COPY_SIZE)
					{
						MessageBox.Show(this, "Sorry, selection is too large. Can't copy to clipboard.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
					byte[] data = Reader.ReadHex(firstSel, (int)charCount);
					// prebytes counts the bytes up to the next multiple of four, so in four-byte
					// mode copied groups line up with the view. Example: a range from 6 gives 2,
					// so bytes 6 and 7 form a short first group and 8 to 11 the next; a range from
					// 8 gives 4, a full first group.
					string linesel = GetHexBytesS(data, 4 - (firstSel  % 4));
					Clipboard.SetDataObject(linesel);
				}
			}
			catch(System.Runtime.InteropServices.ExternalException)
			{
				MessageBox.Show(this, "Sorry, selection is too large. Can't copy to clipboard.", 
					"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch(OutOfMemoryException)
			{
				MessageBox.Show(this, "Sorry, selection is too large. Can't copy to clipboard.", 
					"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch(OverflowException)
			{
				MessageBox.Show(this, "Sorry, selection is too large. Can't copy to clipboard.", 
					"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch
			{
				this.OnExceptionRaise(new Exception("Error during copying to clipboard"));
			}
		}

		#region hex_bytes
		/// <summary>
		/// Formats copied bytes like the hex field but without padding or the gap between halves;
		/// one-byte and two-byte output match GetHexString, and prebytes only matters in four-byte
		/// mode.
		/// </summary>
		protected string GetHexBytesS(byte[] data, long prebytes) 
		{     
			var ret = new StringBuilder(data.Length);
			string sHex = "";
			string sHex1 = "";
			switch (this.bytesview)
			{
				case BytesView.OneByte:
					for (int i = 0; i < data.Length; i++)
					{
						sHex = GetHex(data[i]);
						if (sHex.Length == 1) sHex = "0" + sHex;
						ret.Append(sHex + " ");
					}
					break;
				case BytesView.TwoBytes:
					for (int i = 0; i < data.Length / 2; i++)
					{
						sHex = GetHex(data[2 * i]);
						if (sHex.Length == 1) sHex = "0" + sHex;
						sHex1 = GetHex(data[2 * i + 1]);
						if (sHex1.Length == 1) sHex1 = "0" + sHex1;
						ret.Append(sHex1 + sHex + " ");
					}
					break;
				case BytesView.FourBytes:
				{
					int i = 0;
					// The first group takes up to prebytes bytes with no separator; each later
					// group of up to four starts with a space, and the last group may be short.
					for (i = 0; i < Math.Min(prebytes, data.Length); ++i) 
					{
						sHex = GetHex(data[i]);
						if (sHex.Length == 1) sHex = "0" + sHex;
						ret.Append(sHex);
					}
					for (; i < data.Length; ++i)
					{
						ret.Append(" ");
						sHex = GetHex(data[i]);
						if (sHex.Length == 1) sHex = "0" + sHex;
						ret.Append(sHex);
						++i;
						if (i >= data.Length) break;
						
						sHex = GetHex(data[i]);
						if (sHex.Length == 1) sHex = "0" + sHex;
						ret.Append(sHex);
						++i;
						if (i >= data.Length) break;

						sHex = GetHex(data[i]);
						if (sHex.Length == 1) sHex = "0" + sHex;
						ret.Append(sHex);
						++i;
						if (i >= data.Length) break;

						sHex = GetHex(data[i]);
						if (sHex.Length == 1) sHex = "0" + sHex;
						ret.Append(sHex);
					}
					break;
				}
				default:
					throw new BytesViewException();
			}
			return ret.ToString();
		}
		#endregion

		#endregion

		#region control_functions

		/// <summary>
		/// Recomputes the layout: character and visible sizes come first, since the widths and row
		/// counts below divide by them. With 16 bytes per row in one-byte mode a row is 12 + 50 +
		/// 16 + 4 = 82 characters. linesCount rounds up: 33 bytes give 3 rows.
		/// </summary>
		public override void CountingParameters() 
		{
			CountingCharSize();
			SetVisibleSize();
			visibleCharsInLine = VisibleRectangle().Width / charSize.Width;
			charsInLine = positionCharsCount +  HexCharsCount + binaryCharsCount + 2 + 2;
			bytesInLine = binaryCharsCount;
			visibleLinesCount = VisibleRectangle().Height / charSize.Height;
			linesCount = Length / bytesInLine;
			if (Length % bytesInLine != 0) linesCount++;
		}

		/// <summary>
		/// Puts the range in ascending order, moves an odd start or an even end by the numeric
		/// value of unicodeFixOffset, then clamps to the data; an end clamped to the last byte
		/// steps back one if it is even. It repaints only when both ends are set.
		/// </summary>
		private void DoUnicodeFixOffset()
		{
			var minId = Math.Min(firstSelectedByte, lastSelectedByte);
			var maxId = Math.Max(firstSelectedByte, lastSelectedByte);
			if (minId != -1 && maxId != -1)
			{
				firstSelectedByte = minId;
				lastSelectedByte = maxId;
				var offsetChars = (int)unicodeFixOffset;
				if (firstSelectedByte % 2 == 1) firstSelectedByte += offsetChars;
				if (lastSelectedByte % 2 == 0) lastSelectedByte += offsetChars;
				if(firstSelectedByte < 0) firstSelectedByte = 0;
				if (lastSelectedByte >= Length) 
				{
					lastSelectedByte = Length - 1;
					if (lastSelectedByte % 2 == 0) lastSelectedByte--;
				}
				Refresh();
			}
		}
		#endregion

		#region vars_and_const
		//Character and string handling values
		/// <summary>
		/// Кол-во символов, необходимое для отображения позиции.
		/// </summary>
		private const int positionCharsCount = 12;
		/// <summary>
		/// Кол-во символов до первого скроллобара
		/// </summary>
		private const int firstMarginLength = 2;
		/// <summary>
		/// Кол-во символов между скроллбарами
		/// </summary>
		private const int secondMarginLength = 2;
		/// <summary>
		/// Кол-во символов для отображения hex кода.
		/// </summary>
		private const int hexChars = 3;

		/// <summary>
		/// Возвращает кол-во символов hex кода в строке.
		/// </summary>
		public int HexCharsCount
		{
			// Width of the hex field in characters: three per byte plus the two-character gap in
			// one-byte mode (50 with 16 bytes), five per word (40) or nine per double word (36).
			get
			{
				switch(this.bytesview)
				{
					case BytesView.OneByte:
						return binaryCharsCount * hexChars + 2;
					case BytesView.TwoBytes:
						return (binaryCharsCount/2)*5;
					case BytesView.FourBytes:
						return (binaryCharsCount/4)*9;
					default:
						throw new BytesViewException();
				}
			}
		}

		/// <summary>
		/// Возвращает основной оператор для спсобов отображения Word/DWord.
		/// </summary>
		public BytesView BytesView
		{
			get			
			{
				return bytesview;
			}
			set
			{
				// Setting the current value only repaints. Two-byte mode runs DoUnicodeFixOffset
				// before checking that binaryCharsCount is even, so the selection is adjusted even
				// when the switch is refused; four-byte mode needs a multiple of four.
				if (bytesview == value) 
				{
					this.Refresh();
					return;
				}
				switch(value)
				{
					case BytesView.OneByte:
						bytesview = value;
						this.Refresh();
						break;
					case BytesView.TwoBytes:
						DoUnicodeFixOffset();
						if (binaryCharsCount % 2 == 0) 
						{
							bytesview = value;
							this.Refresh();
						}
						else throw new BytesViewException("To switch two bytes mode binary chars count must be divisible by 2");
						break;
					case BytesView.FourBytes:
						if (binaryCharsCount % 4 == 0) 
						{
							bytesview = value;
							this.Refresh();
						}
						else throw new BytesViewException("To switch four bytes mode binary chars count must be divisible by 4");
						break;
					default:
						throw new BytesViewException();
				}
			}
		}
		//Graphic objects (well, object)
		/// <summary>
		/// Цвет выделения.
		/// </summary>
		protected Color highlightSelectionColor = Color.Red;
		/// <summary>
		/// Цвет позиции.
		/// </summary>
		protected Color positionColor = Color.DarkGray;
		/// <summary>
		/// Цвет фона позиции.
		/// </summary>
		protected Color positionBackgroundColor = Color.White;
		/// <summary>
		/// Кисть выделения.
		/// </summary>
		protected Brush highlightSelectionBrush = new SolidBrush(Color.Red);
		/// <summary>
		/// Кисть позиции.
		/// </summary>
		protected Brush positionBrush = new SolidBrush(Color.DarkGray);
		/// <summary>
		/// Кисть фона позиции.
		/// </summary>
		protected Brush positionBackgroundBrush = new SolidBrush(Color.White);

		//Graphic objects (well, object)
		/// <summary>
		/// Цвет выделения.
		/// </summary>
		public Color HighlightSelectionColor
		{
			get 
			{
				return highlightSelectionColor;
			}
			set 
			{
				// The brush is rebuilt from the colour so the row painters, which compare the
				// brush colour with highlightSelectionColor, keep recognising selected rows.
				if (highlightSelectionColor != value) 
				{
					highlightSelectionColor = value;
					highlightSelectionBrush = new SolidBrush(value);
					Refresh();
				}
			}
		}
		/// <summary>
		/// Цвет позиции.
		/// </summary>
		public Color PositionCharColor
		{
			get 
			{
				return positionColor;
			}
			set 
			{
				// As with the other colour properties, a new brush is built and the control
				// repaints only when the value changes.
				if (positionColor != value) 
				{
					positionColor = value;
					positionBrush = new SolidBrush(value);
					Refresh();
				}
			}
		}
		/// <summary>
		/// Цвет фона позиции.
		/// </summary>
		public Color PositionBackColor
		{
			get 
			{
				return positionBackgroundColor;
			}
			set 
			{
				if (positionBackgroundColor != value) 
				{
					positionBackgroundColor = value;
					positionBackgroundBrush = new SolidBrush(value);
					Refresh();
				}
			}
		}

		/// <summary>
		/// Switches hex digits and addresses between upper and lower case through GetHex; repaints
		/// only on change.
		/// </summary>
		public bool BigSymbols
		{
			get
			{ 
				return bigSymbols;
			}
			set
			{
				if (bigSymbols != value)
				{
					bigSymbols = value;
					Refresh();
				}
			}
		}

		/// <summary>
		/// Объект чтения данных потока.
		/// </summary>
		public override IReader Reader
		{
			get
			{
				return base.Reader;
			}
			set
			{
				// A null reader is refused; the row selection is cleared before the base setter
				// takes the new reader.
				if (value == null) throw new Exception("Can't set reader null. Use EmptyReder");
				firstSelectedLine = -1;
				lastSelectedLine = -1;
				base.Reader = value;
			}
		}

		/// <summary>
		/// Номер первого выделенного байта.
		/// </summary>
		public override long FirstSelectedNumberByte
		{
			get
			{
				// Raw stored value: -1 when nothing is selected, and it may exceed
				// LastSelectedNumberByte after a backward drag.
				return firstSelectedByte;
			}
		}

		/// <summary>
		/// Номер последнего выделенного байта.
		/// </summary>
		public override long LastSelectedNumberByte
		{
			get
			{
				return lastSelectedByte;
			}
		}

		/// <summary>
		/// Хранит в себе количество символов, отображающих бинарные данные. 
		/// </summary>
		virtual protected int binaryCharsCount {
			// Bytes per row, 16 unless a subclass overrides the property; layout, hit-testing and
			// the mode checks in BytesView all read it.
			get {
				return binaryCharsCount_const;
			}
		}

		private int binaryCharsCount_const = 16;
		//Display style vars
		/// <summary>
		/// Опции отображения поля бинарных данных.
		/// </summary>
		protected BytesView bytesview = BytesView.OneByte;
		/// <summary>
		/// Поведение отображения при выделении.
		/// </summary>
		protected SelectionType selectType;
		/// <summary>
		/// Хранит в себе какого типа текущее выделение.
		/// Используется для внутренних нужд.
		/// </summary>
		protected enum SelectionType
		{
			/// <summary>
			/// Обычное выделенеи.
			/// </summary>
			Default,
			/// <summary>
			/// Выделение hex кода.
			/// </summary>
			Hex
		}
		/// <summary>
		/// Укказывает какая область на форме выделена в данный момент.
		/// </summary>
		protected CurrentSelection nowSelectType;
		/// <summary>
		/// Хранит в себе какого типа текущее выделение.
		/// Используется для внутренних нужд.
		/// </summary>
		protected enum CurrentSelection
		{	
			/// <summary>
			/// Не выделяется ничего.
			/// </summary>
			None = 0,
			/// <summary>
			/// Выделяется hex.
			/// </summary>
			Hex = 1,
			/// <summary>
			/// Выделяется бинарный код.
			/// </summary>
			Binary = 2,
			/// <summary>
			/// Выделяется позиция в строке.
			/// </summary>
			Position = 3
		}
		/// <summary>
		/// Поведение представление шестнадцатиричного кода.
		/// </summary>
		protected bool bigSymbols;
		/// <summary>
		/// Формат вывода строки на экран.
		/// </summary>
		protected StringFormat stringFormat;
		/// <summary>
		/// Корректирование смещения для вывода в кодировке Unicode.
		/// </summary>
		protected UnicodeFixOffset unicodeFixOffset = UnicodeFixOffset.ToLeft;
		/// <summary>
		/// Пункт контестного меню для копирования в кодировке Unicode.
		/// </summary>
		protected ToolStripMenuItem copyUnicode;
		/// <summary>
		/// Пункт контекстного меню для копирования.
		/// </summary>
		protected ToolStripMenuItem copyHex;
		/// <summary>
		/// Хранит в себе линию, начиная с которой ведется выделение строк.
		/// </summary>
		protected long firstSelectedLine = -1;
		/// <summary>
		/// Хранит в себе позицию до которой ведется выделение строк.
		/// </summary>
		protected long lastSelectedLine = -1;	
		/// <summary>
		/// Null until SetSearcher is called; ShowSearchDialog throws while it is null.
		/// </summary>
		private IHexSearch searcher;
		#endregion
	}
}

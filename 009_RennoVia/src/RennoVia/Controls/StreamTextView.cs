using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
using System.IO;
using System.Text;

using RennoVia.Controls.Common;
using Tarpan.Common;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace RennoVia.Controls
{
	/// <summary>
	/// Implements text viewer control for streams
	/// </summary>
	public class StreamTextView : System.Windows.Forms.Control, IPositioner
	{
		#region Delegates
		/// <summary>
		/// Represents the method that will handle the scoroll bar changed event
		/// </summary>
		public delegate void ScrollBarValueChangedDelegate(long newValue);

		/// <summary>
		/// Represents the method that will handle the selection changed event
		/// </summary>
		public delegate void SelectionChangedDelegate(Selection selection);

		/// <summary>
		/// Represents the method that will handle the search process event
		/// </summary>
		public delegate void SearchProcessDelegate(object sender, int percent, ref bool Continue);

		/// <summary>
		/// Represents the method that will handle the search process event
		/// </summary>
		public delegate void SearchFinishedDelegate(long Position);

		/// <summary>
		/// Represents the method that will handle the stream changed event
		/// </summary>
		public delegate void StreamChangedDelegate(Stream st);

		/// <summary>
		/// Represents the method that will handle the encoding changed event
		/// </summary>
		public delegate void EncodingChangedDelegate(object sender, string encoding);

		/// <summary>
		/// Represents the method that will handle the requipment of clearing/updating
		/// the queue of drawed strings cache
		/// </summary>
		public delegate void EmptyHandler();

		#endregion

		#region Protected fields
		/// <summary>
		/// Represents the max buffer size in block viewing mode
		/// </summary>
		protected const int maxBufferSize = 11000;

		/// <summary>
		/// Represents the mouse wheel motion step divider
		/// </summary>
		private const int mouseWheelStepDiver = 50;

		/// <summary>
		/// Represents the max size of data can be copied to the Clipboard
		/// </summary>
		protected const long MAX_CLIPBOARD_COPY_SIZE = 1000000L;

		private static Encoding currentEncoding = System.Text.Encoding.Unicode;

		/// <summary>
		/// Represents the object's vertical scroll bar
		/// </summary>
		protected LongVScrollBar VScrollBar;

		/// <summary>
		/// Represents the object's horizontal scroll bar
		/// </summary>
		protected HScrollBar HScrollBar;

		/// <summary>
		/// Represents the context menu's copy item
		/// </summary>
		protected ToolStripMenuItem copyItem;

		/// <summary>
		/// Represents the context menu's goto item
		/// </summary>
		protected ToolStripMenuItem gotoItem;

		/// <summary>
		/// Represents the context menu's search item
		/// </summary>
		protected ToolStripMenuItem searchItem;

		/// <summary>
		/// Represents the context menu's split item
		/// </summary>
		protected ToolStripSeparator splitItem;

		/// <summary>
		/// Represents the context menu's split item
		/// </summary>
		protected ToolStripMenuItem selectAllItem;

		/// <summary>
		/// Represents the editbox context menu
		/// </summary>
		protected ContextMenuStrip contextMenu;

		/// <summary>
		/// Represents the data buffer
		/// </summary>
		protected byte[] buffer;

		/// <summary>
		/// Represents the number of lines visible in the edit box
		/// </summary>
		protected int visibleLinesCount;

		/// <summary>
		/// Represents the number of lines in the edit box
		/// </summary>
		protected long linesCount;

		/// <summary>
		/// Represents the number of bytes in the lines
		/// </summary>
		protected int bytesInLine;

		/// <summary>
		/// Represents how many characters  do lines consists of (string can't be longer than selected editor width)
		/// </summary>
		protected int charsInLine;

		/// <summary>
		/// Represents the number of characters in visible part of the line
		/// </summary>
		protected int visibleCharsInLine;

		/// <summary>
		/// Represents the first visible byte in the edit box
		/// </summary>
		protected long firstVisibleByte;

		/// <summary>
		/// Represents the last visible byte in the edit box
		/// </summary>
		protected long lastVisibleByte;

		/// <summary>
		/// Represents the first visible line in the edit box
		/// </summary>
		protected long firstVisibleLine;

		/// <summary>
		/// Represents the last visible line in the edit box
		/// </summary>
		protected long lastVisibleLine;

		string ss;

		// всё про размеры и отступы
		/// <summary>
		/// Represents the char sizes (hexchar and asciiChar)
		/// </summary>
		protected Size charSize;

		/// <summary>
		/// Represents the visible size in chars
		/// </summary>
		protected Size visibleSize;
		
		/// <summary>
		/// Represents the left margin
		/// </summary>
		protected int leftMargin;

		/// <summary>
		/// Represents the right margin
		/// </summary>
		protected int rightMargin;

		/// <summary>
		/// Represents the top margin
		/// </summary>
		protected int topMargin;

		/// <summary>
		/// Represents the bottom margin
		/// </summary>
		protected int bottomMargin;

		// для выделения
		/// <summary>
		/// Represents the current gragging state
		/// </summary>
		protected bool isNowSelect;
		private Point mouseDownPos = new Point(0,0);
		private Point mouseUpPos = new Point(0,0);
		

		#endregion
		#region Protected fields
		/// <summary>
		/// Represents the encoding submenu of the context menu
		/// </summary>
		protected EncodingMenuItem encodingMenuItem = new EncodingMenuItem();

		protected long searchPosition = 0;

		/// <summary>
		/// Represents the length in bytes of the searched pattern
		/// </summary>
		protected int searchBytesLength = 0;

		/// <summary>
		/// Represents the encoding used by the search
		/// </summary>
		protected Encoding encoding;

		/// <summary>
		/// Represents the buffer used by the search
		/// </summary>
		protected byte[] searchBuffer;

		/// <summary>
		/// Represents the thread the search runs in
		/// </summary>
		protected Thread searchThread;

		/// <summary>
		/// Represents the result of the most recent search
		/// </summary>
		protected long searchResult;

		/// <summary>
		/// Represents the color of the text
		/// </summary>
		protected Color charColor =
			Color.FromKnownColor(KnownColor.WindowText);

		/// <summary>
		/// Represents the color of the left margin
		/// </summary>
		protected Color backColor = 
			Color.FromKnownColor(KnownColor.Window);

		/// <summary>
		/// Represents the color of the selected text
		/// </summary>
		protected Color selectionCharColor =
			Color.FromKnownColor(KnownColor.HighlightText);

		/// <summary>
		/// Represents the color of the selected text
		/// </summary>
		protected Color highlightCharColor =
			Color.FromKnownColor(KnownColor.WindowText);

		/// <summary>
		/// Represents the color of the selected text
		/// </summary>
		protected Color selectionBackColor = 
			Color.FromKnownColor(KnownColor.Highlight);

		/// <summary>
		/// Represents the color of the selected text
		/// </summary>
		protected Color highlightBackColor = 
			Color.Yellow;

		/// <summary>
		/// Represents the color brush by which the text should be painted
		/// </summary>
		protected Brush charBrush = 
			new SolidBrush(
				               Color.FromKnownColor(KnownColor.WindowText)
				);

		/// <summary>
		/// Represents the color brush by which the background should be painted
		/// </summary>
		protected Brush backBrush = 
			new SolidBrush(
				Color.FromKnownColor(KnownColor.Window)
				);

		/// <summary>
		/// Represents the color brush by which the selected text should be painted
		/// </summary>
		protected Brush selectionCharBrush = 
			new SolidBrush(
				Color.FromKnownColor(KnownColor.HighlightText)
				);

		/// <summary>
		/// Represents the color brush by which the selection background should be painted
		/// </summary>
		protected Brush selectionBackBrush = 
			new SolidBrush(
				Color.FromKnownColor(KnownColor.Highlight));

		/// <summary>
		/// Represents the color brush by which the selected text should be painted
		/// </summary>
		protected Brush highlightCharBrush = 
			new SolidBrush(
				Color.FromKnownColor(KnownColor.WindowText)
				);

		/// <summary>
		/// Represents the color brush by which the selection background should be painted
		/// </summary>
		protected Brush highlightBackBrush = 
			new SolidBrush(
				Color.Yellow);

		// для выделения в основном
		/// <summary>
		/// Represents the first selected byte
		/// </summary>
		protected long firstSelectedByte=-1;

		/// <summary>
		/// Represents the last selected byte
		/// </summary>
		protected long lastSelectedByte=-1;
		
		/// <summary>
		/// Represents the is context menu should be shown
		/// </summary>
		protected bool isContextMenuActive = true;

		/// <summary>
		/// Represents the is scrolling bars should be shown
		/// </summary>
		protected bool scrollsVisible = true;
		protected string searchString = "";
		protected SearchDirection searchDirection = SearchDirection.Forward;
		protected int searchbufferlength = 10000;
		private TypeSearch typeSearch = TypeSearch.None;
		private string searchText = string.Empty;
		protected ArrayList table = new ArrayList();
		private int searchIndex = -1;
		private bool firstSearch = true;
		private int beginSearchIndex = -1;
		private bool searchUp;
		protected int[] indexs = new int[0];
		public bool newSearch;     
		public bool MatchCase = false;
		public bool SearchInSelection = false;
		public bool matchWholeWord = false;
		protected EncodingItem[] encodings = new EncodingItem[0];
		protected bool showSerchResults;
		private IBooleanSearch searcher;

		
		#endregion
		#region Protected events
		/// <summary>
		/// Represents the scroll bar value changed event
		/// </summary>
		public event ScrollBarValueChangedDelegate VScrollBarChanged;
		
		/// <summary>
		/// Represents the scroll bar value changed event
		/// </summary>
		public event ScrollBarValueChangedDelegate HScrollBarChanged;

		/// <summary>
		/// Represents the search process event
		/// </summary>
		public event SearchProcessDelegate SearchProcess;

		/// <summary>
		/// Represents the search process event
		/// </summary>
		public event SearchFinishedDelegate SearchFinished;

		/// <summary>
		/// Represents the selection changed event
		/// </summary>
		public event SelectionChangedDelegate SelectionChanged;

		/// <summary>
		/// Represents the encoding changed event
		/// </summary>
		public event EncodingChangedDelegate EncodingChanged;

		/// <summary>
		/// Represents the exception rise event
		/// </summary>
		public event ExceptionHandler ExceptionRaise;

		#endregion
		#region Dependency properties
				
		private IReader reader = new EmptyReader();
		
		/// <summary>
		/// Gets or sets the backgrround colof of the left margin
		/// </summary>
		public static Encoding CurrentEncoding
		{
			get
			{
				return currentEncoding;
			}

			set
			{
				currentEncoding = value;
			}
		}

		/// <summary>
		/// Gets or sets the stream to be visualized
		/// </summary>
		public virtual Tarpan.Common.IReader Reader
		{
			get
			{
				return reader;
			}

			set
			{
				// A null reader is rejected. An empty reader stands for having no data, so
				// StreamIsOk is true after any successful set.
				if (value == null) throw new Exception("Can't set reader null. Use EmptyReder");

				// The scroll bars and selection are reset before the layout is recalculated, so
				// the new stream opens at the top with nothing selected.
				this.reader = value;
				searchPosition = 0;
				VScrollBar.Value = 0;
				HScrollBar.Value = 0;
				newSearch = true;
				searchPosition = 0;
				firstSelectedByte = -1;
				lastSelectedByte = -1; 
				ResetSearchResults();
				UpdateEncodingMenuSate(reader.Encoding);
				OnResize(null);
			}
		}

		/// <summary>
		/// Gets or sets the flag meaning that object is in workable state
		/// </summary>
		public bool StreamIsOk
		{
			get
			{
				return reader != null;
			}
		}
		#endregion
		#region Main functions

		protected virtual void VScrollBarValueChanged(object sender, EventArgs e)
		{
			long tmpVal = VScrollBar.Value;
			ControlVerticalValue(ref tmpVal);
			if (VScrollBar.Value != tmpVal)
				VScrollBar.Value = tmpVal;
        
        	ChangeDrawWindow();

			if (VScrollBarChanged != null)
				VScrollBarChanged(VScrollBar.Value); // fire event

			Refresh();   
		}

		protected virtual void HScrollBarValueChanged(object sender, EventArgs e)
		{
			if (HScrollBarChanged != null)
				HScrollBarChanged(HScrollBar.Value);

			Refresh();
		}

		private void StreamTextRangeControl_Disposed(object sender, EventArgs e)
		{
			if (Reader != null)
				Reader.Close();

			VScrollBar.Dispose();
			HScrollBar.Dispose();
		}

		private void ResetParameters()
		{
			newSearch = true;
			searchPosition = 0;
			firstSelectedByte = -1;
			lastSelectedByte = -1;
			OnSelectionChanged();
		}

		/// <summary>
		/// Recalculates the layout after the encoding of the stream has changed
		/// </summary>
		public void UpdateEncoding()
		{
			CountingParameters();
			ChangeDrawWindow();
			ResetParameters();
			OnResize(null);
		}

		/// <summary>
		/// Recalculates the layout and repaints the control
		/// </summary>
		public void RefreshView()
		{
			OnResize(null);
		}

		public void UpdateEncondingS(long charsOffset, ref bool flag)
		{
			if (charsOffset > bytesInLine * visibleLinesCount)
			{
				VScrollBar.Value = 0;
				ResetParameters();
				OnResize(null);
				flag = true;
			}
		}

		/// <summary>
		/// Updates the vertical scroll bar range from the stream length
		/// </summary>
		public void UpdateScrollBar()
		{
			linesCount = Length / bytesInLine;
			VScrollBar.Maximum = linesCount;
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes all properties
		/// </summary>
		public StreamTextView()
		{
			this.SetStyle(ControlStyles.DoubleBuffer, true);

			VScrollBar = new LongVScrollBar();
			VScrollBar.Dock = DockStyle.Right;
			VScrollBar.Maximum = 0;
			VScrollBar.Minimum = 0;
			VScrollBar.Visible = false;
			VScrollBar.ValueChanged += new EventHandler(VScrollBarValueChanged);
            
            
			HScrollBar = new HScrollBar();	
			HScrollBar.Dock = DockStyle.Bottom;
			HScrollBar.Maximum = 0;
			HScrollBar.Minimum = 0;
			HScrollBar.Visible = false;
			HScrollBar.ValueChanged += new EventHandler(HScrollBarValueChanged);
            
			// The vertical bar is shortened by the horizontal bar's height so the two do not
			// overlap in the corner.
			VScrollBar.Height = VScrollBar.Height - HScrollBar.Height;

			Controls.Add(HScrollBar);
			Controls.Add(VScrollBar);
            
			Disposed += new EventHandler(StreamTextRangeControl_Disposed);
			searchBuffer = new byte[searchbufferlength];
            Font = new Font(FontFamily.GenericMonospace, Font.Size);

			contextMenu = new ContextMenuStrip();
			InitContextMenu();
			ContextMenuStrip = contextMenu;
			// A thread object is made here but each search creates a fresh one, because a Thread
			// cannot be started twice.
			searchThread = new Thread(new ThreadStart(Search));
			
			searchThread.IsBackground=true;
			searchThread.Priority = ThreadPriority.BelowNormal;
			// The static encoding is shared by all instances, and every new control resets it to
			// UTF-16.
			CurrentEncoding = System.Text.Encoding.Unicode;
		}

		#endregion

		#region Main routines

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			if(StreamIsOk)
			{								
				// The off-screen bitmap covers the visible text plus all margins. The finished
				// frame is then drawn in one call.
				using (Bitmap drawBitmap = new Bitmap(visibleSize.Width + (leftMargin + rightMargin),
					visibleSize.Height + (topMargin + bottomMargin)))
				{
					DrawStrings(drawBitmap);
                
					g.DrawImage(drawBitmap, 0, 0);
				}
			}
			else
			{
				g.FillRectangle(this.backBrush, ClientRectangle);
			}
		}

		/// <summary>
		/// Resize event handler
		/// </summary>
		/// <param name="e">Event arguments</param>
		/// <remarks>Hook the base class method. Add code to recalculate the number of
		/// lines and characters per line when the control is resized</remarks>
		protected override void OnResize(EventArgs e)
		{
			// Layout is skipped while the control has zero size, because the per-line math would
			// otherwise divide by a zero cell size.
			if( StreamIsOk && Width != 0 && Height != 0 )
			{
				CountingParameters();	
				
				BuildScrolls();
		        ChangeDrawWindow();
			}
			
            this.Refresh();            	
			
			base.OnResize(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			Focus();

			if (!StreamIsOk)
			{
				ContextMenuStrip = null;
				return;
			}

			ContextMenuStrip = contextMenu;

			if(e.Button == MouseButtons.Left)
			{
				firstSelectedByte = -1;
				lastSelectedByte = -1;

				long start = GetCharNumber(e.X, e.Y);

				// A click past the stream end cancels dragging and leaves the selection cleared.
				if (start > Length)
				{
					isNowSelect = false;
					return;
				}

				if (!isNowSelect)
				{
					firstSelectedByte = start;
				}
							
				mouseDownPos.X = e.X; 
				mouseDownPos.Y = e.Y;  	
				lastSelectedByte = start; 

				CheckSelectionIndexes();

				isNowSelect = true;

				Refresh();
			}

			if(e.Button == MouseButtons.Right)
			{
				isNowSelect = false;
				ShowContextMenu(e);			
			}
                                
			base.OnMouseDown (e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (!StreamIsOk)
				return;

			if (isNowSelect)
			{
				long end = GetCharNumber(e.X, e.Y);       			
				long prev = lastSelectedByte;
				lastSelectedByte = end; // drag

				if(prev == -1)
					prev = lastSelectedByte;

				if (lastSelectedByte == -1)
					lastSelectedByte = prev;

				if (prev != -1)
				{
					Refresh();
				}                

				// Dragging above or below the text area scrolls one line per mouse move, within
				// the allowed range.
				if (e.Y < VisibleRectangle().Location.Y && VScrollBar.Value > VScrollBar.Minimum)
				{
					long tmp = VScrollBar.Value;
					tmp--;
					ControlVerticalValue(ref tmp);
					VScrollBar.Value = tmp;
				}

				if (e.Y > VisibleRectangle().Location.Y + VisibleRectangle().Height && VScrollBar.Value < VScrollBar.Maximum - 1)
				{
					long tmp = VScrollBar.Value;
					tmp++;
					ControlVerticalValue(ref tmp);
					VScrollBar.Value = tmp;
				}

				
			}

			base.OnMouseMove (e);

		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (!StreamIsOk)
				return;

			if(e.Button == MouseButtons.Left)
			{
				if (isNowSelect)
				{			
					long end = GetCharNumber(e.X, e.Y);       			
					lastSelectedByte = end; // drag
					mouseUpPos.Y = e.Y; 
					mouseUpPos.X = e.X;

					CheckFirstAndLastSelection();
					if(SelectionChanged != null)
					{
						Selection sel = new Selection();
						sel.Start = FirstSelectedNumberByte;
						sel.End = LastSelectedNumberByte;
						SelectionChanged(sel);
					}                    
                    
				}

				isNowSelect = false;
				Refresh();
			}
			
			base.OnMouseUp (e);
		}

		protected void CheckFirstAndLastSelection()
		{
			if (lastSelectedByte < firstSelectedByte)
			{
				long tmp = lastSelectedByte;
				lastSelectedByte = firstSelectedByte;
				firstSelectedByte = tmp;
			}
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			long tmp = VScrollBar.Value;
			// A standard wheel notch of 120 moves 120 / 50 = 2 lines, upward for positive delta.
			tmp -= e.Delta / mouseWheelStepDiver;
			ControlVerticalValue(ref tmp);
			VScrollBar.Value = tmp;            

			base.OnMouseWheel (e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (!StreamIsOk)
				return;

			e.KeyCode.ToString();
			
			switch(e.KeyCode)
			{
				case Keys.Next:
					long val = VScrollBar.Value;
					val += visibleLinesCount;
					// Page Down stops one below Maximum. Page Up stops at Minimum.
					VScrollBar.Value = Math.Min(val, VScrollBar.Maximum - 1);
					break;

				case Keys.Prior:
					val = VScrollBar.Value;
					val -= visibleLinesCount;
					VScrollBar.Value = Math.Max(val, VScrollBar.Minimum);
					break;

				case Keys.Home:
					VScrollBar.Value = 0;
					break;

				case Keys.End:
					VScrollBar.Value = Math.Max(linesCount - visibleLinesCount, VScrollBar.Maximum - 1);
					break;

				case Keys.Insert:
					if (e.Modifiers == Keys.Control)
						CopyToClipboard();
					break;

				case Keys.C:
					if (e.Modifiers == Keys.Control)
						CopyToClipboard();
					break;

				case Keys.A:
					if (e.Modifiers == Keys.Control)
						SelectAll();
					break;

				case Keys.NumPad5:
					if (e.Modifiers == Keys.Control)
						SelectAll();
					break;

				case Keys.Clear:
					if (e.Modifiers == Keys.Control)
						SelectAll();
					break;
			}
			base.OnKeyDown (e);
		}

		protected void OnSelectionChanged()
		{
			if(SelectionChanged != null)
			{
				Selection sel = new Selection();
				sel.Start = FirstSelectedNumberByte;
				sel.End = LastSelectedNumberByte;
				SelectionChanged(sel);
			}
		}

		#endregion

		#region Common routines
		/// <summary>
		/// Searches pattern in the stream from the current position to the end
		/// </summary>
		/// <param name="whatSearch"></param>
		/// <param name="encoding"></param>
		/// <returns>
		/// Returns structure that contains result of doing search in the stream
		/// </returns>
		/// <remarks>
		/// Additionaly, fires three events. First is spend when we are trying to 
		/// percent % of data checked, second is "notFound" and, the last is "Found",
		/// pass together with the structure itself
		/// </remarks>
		public SearchResult SearchFirst(byte[] whatSearch, Encoding encoding)
		{	
			if((whatSearch == null) || (whatSearch.Length == 0))
				return new SearchResult(false);
			  this.encoding = encoding;      
			return CommonSearchFirst(whatSearch,encoding);
		}

		/// <summary>
		/// Searches pattern in the stream from the current position to the end
		/// </summary>
		/// <param name="whatSearch">String to search</param>
		/// <param name="encoding"></param>
		/// <returns>
		/// Returns structure that contains result of doing search in the stream
		/// </returns>
		/// <remarks>
		/// Additionaly, fires three events. First is spend when we are trying to 
		/// percent % of data checked, second is "notFound" and, the last is "Found",
		/// pass together with the structure itself
		/// </remarks>
		public SearchResult SearchFirst(string whatSearch, Encoding encoding)
		{
			if((whatSearch == null) || (whatSearch.Length == 0))
				return new SearchResult(false);
			this.encoding = encoding;    
			return CommonSearchFirst(whatSearch,encoding);
		}

		/// <summary>
		/// Searches next of pattern
		/// </summary>
		/// <returns>
		/// Returns structure that contains result of doing search in the stream
		/// </returns>
		/// <remarks>
		/// Additionaly, fires three events. First is spend when we are trying to 
		/// percent % of data checked, second is "notFound" and, the last is "Found",
		/// pass together with the structure itself
		/// </remarks>
		public SearchResult SearchNext()
		{
			return CommonSearchNext();
		}

		/// <summary>
		/// Shows the GoTo dialog and lets the user split the file into
		/// lines of arbitrary length
		/// </summary>
		public virtual void GoTo()
		{
			GoToDialog dlg = new GoToDialog();

			dlg.Type = GoToType.Text;
			dlg.MaxInputLength = linesCount.ToString().Length;
			dlg.Caption = "Input line (1 - "+linesCount.ToString()+"):";
			dlg.ShowDialog(this);

			if (dlg.ClickOk)
			{
				int lineNum = 0;
				try
				{
					lineNum = Convert.ToInt32(dlg.Result);
				}
				catch
				{
					MessageBox.Show("Number of line is incorrect");
					return;
				}
				
				// Entries outside 1..linesCount are refused, as is text Convert.ToInt32 cannot
				// parse.
				if (lineNum < 1 || lineNum > linesCount)
				{
					MessageBox.Show("Number of line is incorrect");
					return;
				}

				// Line N selects bytes (N-1)*bytesInLine through N*bytesInLine - 1. For example,
				// line 3 at 80 per line gives 160..239.
				SelectTextProc((lineNum - 1) * bytesInLine, lineNum * bytesInLine - 1);
				
				OnSelectionChanged();
			}        
		}

		/// <summary>
		/// This maps wildcard tokens to regex. '*' becomes '.*', '?' and '@' become an optional
		/// single char, '[!' becomes '[^', and '&lt;' and '&gt;' become word boundaries. Other
		/// regex characters pass through unchanged.
		/// </summary>
		private string ConvertWildcardsToRegex(string srchCond)
		{
			if (srchCond.IndexOf("*") > -1)
				srchCond=srchCond.Replace("*", ".*");
			
			if (srchCond.IndexOf("?") > -1)
				srchCond=srchCond.Replace("?", ".?");
			
			if (srchCond.IndexOf("@") > -1)
				srchCond=srchCond.Replace("@", ".?");
			
			if (srchCond.IndexOf("[!") > -1)
				srchCond=srchCond.Replace("[!", "[^");
			
			if (srchCond.IndexOf(">") > -1)
				srchCond=srchCond.Replace(">", "\\b");
			
			if (srchCond.IndexOf("<") > -1)
				srchCond=srchCond.Replace("<", "\\b");
			
			return srchCond;
		}
		
		#endregion

		#region Searching
		/// <summary>
		/// Searches next of pattern
		/// </summary>
		/// <returns>
		/// Returns structure that contains result of doing search in the stream
		/// </returns>
		/// <remarks>
		/// Additionaly, fires three events. First is spend when we are trying to 
		/// percent % of data checked, second is "notFound" and, the last is "Found",
		/// pass together with the structure itself
		/// </remarks>
		public SearchResult CommonSearchNext()
		{
			
			if (table.Count == 0)
			{
				searchText = string.Empty;			
				return new SearchResult(false);
			}

			if( searchUp )
			{
				searchIndex--; 
			}
			else
			{
				searchIndex++;
			}
			// searchIndex is one step past the last move, so it may be -2 or Count + 1 here. Both
			// cases, and -1 and Count below, wrap round so that stepping past either end continues
			// from the other end.
			if( searchIndex == -2)
			{
				searchIndex = table.Count-1;
			}
			if( searchIndex == table.Count + 1)
			{
				searchIndex = 0;
			}
			if( searchIndex == -1)
			{
				searchIndex = table.Count-1;
			}
			else if (searchIndex == table.Count)
			{
				searchIndex = 0;
			}
			Location loc;

			lock (table)
			{
				loc = (Location)this.table[searchIndex];
			}
			long start = loc.start;
			
			long length = loc.length;
			SelectTextProc(start,start + length - 1);
			
			// Coming back to the index of the first hit means every match has been visited once.
			// This is reported as ENDFILE rather than FOUND.
			if( beginSearchIndex == searchIndex )
			{	                
				return new SearchResult(RennoVia.Controls.SearchPosition.ENDFILE, new long[] { firstSelectedByte, Length });
			}
			else
			{
				// Only the first hit after a fresh search records the starting index. Later calls
				// compare against it to detect a full cycle.
				if( firstSearch )
				{
					beginSearchIndex = searchIndex;
					firstSearch = false;
				}
				return new SearchResult(RennoVia.Controls.SearchPosition.FOUND, new long[] { firstSelectedByte, Length });
			}

		}

		/// <summary>
		/// Searches pattern in the stream from the current position to the end
		/// </summary>
		/// <param name="whatSearch"></param>
		/// <param name="encoding"></param>
		/// <returns>
		/// Returns structure that contains result of doing search in the stream
		/// </returns>
		/// <remarks>
		/// Additionaly, fires three events. First is spend when we are trying to 
		/// percent % of data checked, second is "notFound" and, the last is "Found",
		/// pass together with the structure itself
		/// </remarks>
		public SearchResult CommonSearchFirst(byte[] whatSearch, Encoding encoding)
		{
			SelectTextProc(-1,-1);
			string val = this.DataToString(whatSearch,0 ,whatSearch.Length);
			// The table is rebuilt only when the pattern text changes or newSearch is set.
			// Otherwise the existing matches are stepped through.
			if (!searchText.Equals(val) || newSearch)
			{
				searchText = val;
				beginSearchIndex = -1;
				searchIndex = -1;
				newSearch = false;
				if (TypeSearch.Equals(TypeSearch.Wildcard) || TypeSearch.Equals(TypeSearch.RegularExpression))
					ReadDataRegularExpression(val,encoding);
				else
					ReadDataText(whatSearch);
				// An empty result clears searchText. The next call with the same text then differs
				// and rescans.
				if( table.Count == 0 )
				{
					searchText = string.Empty;					
					return new SearchResult(false);
				}
				firstSearch = true;
			}
			return CommonSearchNext();
		}

		public SearchResult CommonSearchFirst(string whatSearch, Encoding encoding)
		{
			SelectTextProc(-1,-1);

			string val = whatSearch;
            newSearch=true;
			// newSearch is forced to true, so the string overload always rebuilds the match table
			// even if the text is unchanged.
			if ( (!searchText.Equals (val)) || newSearch )
			{
				searchText = val;
				beginSearchIndex = -1;
				searchIndex = -1;
				newSearch = false;
				if (TypeSearch.Equals(TypeSearch.Wildcard) || TypeSearch.Equals(TypeSearch.RegularExpression))  
					ReadDataRegularExpression(val,encoding);
				else
					ReadDataText(whatSearch);
				if( table.Count == 0 )
				{
					searchText = string.Empty;                 
					this.Refresh();
					return new SearchResult(false);
				}
				firstSearch = true;
			}
			return CommonSearchNext();                     
		}
		
		#endregion

		#region Data read
		// заполняет табло результатами поиска
		public void ReadDataRegularExpression(string searchText, Encoding encoding)
		{
			MatchCollection ms;
			int count = 500;
			int bound = 100;
			int firstByte = 0;

			if (TypeSearch.Equals(TypeSearch.Wildcard))
			{
				searchText = ConvertWildcardsToRegex(searchText);
			}

			Regex rg;
			// Without MatchCase the expression is compiled case-insensitive. Wildcards are
			// converted first, so both modes share this path.
			if (MatchCase)
			{
				rg = new Regex(searchText);
			}
			else
			{
				rg = new Regex(searchText,RegexOptions.IgnoreCase);
			}

			
			table.Clear();
			try
			{
				byte[] data = Reader.Read(firstByte,count);
				while( data.Length != 0)			
				{
					bool cont = true;
					// Progress is the share of the stream already read as a whole percent. A
					// handler that clears the flag ends the scan early and keeps the matches found
					// so far.
					OnSearchProcess(this,Convert.ToInt32(firstByte * 100d / Length),ref cont);
					if (!cont)
						break;
					string val = this.DataToString(data,0,data.Length);

					ms = rg.Matches(val);
					foreach(Match m in ms)
					{
						// Whole-word checks look only at the decoded window, so a neighbour
						// character outside it is not considered.
						if (CheckWholeWord(val,m.Value,m.Index))
						{
							Location loc = new Location(firstByte + m.Index, m.Value.Length, firstByte + m.Index);
							if (!table.Contains(loc))
								table.Add(loc);
						}
					}
					// Each read window starts count - bound bytes after the previous one, so
					// windows overlap by 100 bytes. With count 500, reads start at 0, 400, 800 and
					// so on. A match crossing a window edge lies whole inside the next window.
					firstByte += count - bound;
					data = Reader.Read(firstByte,count);
				}
			}
			catch (Exception ex)
			{
				OnExceptionRaise(ex);
			}
		}

		public virtual void ReadDataText(string val)
		{	
			try
			{
				int count = 1000;
				int bound = 100;
				int firstByte = 0;

				string searchVal = val;
				lock (table)
				{
					table.Clear();
				}
				byte[] data = Reader.Read(firstByte,count);
				while( data != null )
				{
					string searchText = string.Empty;
					searchText = DataToString(data,0,data.Length);
					CheckText(searchText,searchVal,firstByte);

					// Windows overlap by bound bytes. With count 1000 and bound 100, reads start
					// at 0, 900, 1800, so a match crossing a read boundary is seen whole in the
					// next read.
					firstByte += count - bound;
					data = Reader.Read(firstByte,count);
				}

			}
			catch (Exception ex)
			{
				OnExceptionRaise(ex);
			}
		}

		public virtual void ReadDataText(byte[] val)
		{	
			try
			{
				int count = 1000;
				int bound = 100;
				int firstByte = 0;

				
				string searchVal = DataToString(val,0,val.Length);
				lock (table)
				{
					table.Clear();
				}
				byte[] data = Reader.Read(firstByte,count);
				while( data != null )
				{
					string searchText = string.Empty;
					searchText = DataToString(data,0,data.Length);
					CheckText(searchText,searchVal,firstByte);

					firstByte += count - bound;
					data = Reader.Read(firstByte,count);
				}

			}
			catch (Exception ex)
			{
				OnExceptionRaise(ex);
			}
		}

		private void CheckText(string searchText, string searchVal, int firstByte)
		{
			int start = 0;

			if (!MatchCase)
			{
				// Both texts are lowered only when case is ignored, so char offsets stay the same
				// as in the original text.
				searchText = searchText.ToLower();
				searchVal = searchVal.ToLower();
			}

			int index = searchText.IndexOf (searchVal,start,searchText.Length);

			while (index != -1)
			{
				if (CheckWholeWord(searchText,searchVal,index))
				{
					lock (table)
					{
						// The stored start and length are byte positions converted from the char
						// offset and char length by the reader.
						long hitStart = Reader.CharToByteFirst(firstByte+index);
						Location loc = new Location(hitStart, Reader.CharToByteFirst((long)searchVal.Length), hitStart);
						if (!table.Contains(loc))
							table.Add(loc);
					}
				}
				start = index + searchVal.Length;
				index = searchText.IndexOf (searchVal,start,searchText.Length - start);

			}
		}

		/// <summary>
		/// A hit counts as a whole word when the characters just before and just after it are
		/// neither letters nor digits. A hit at either end of the text only checks its other side.
		/// </summary>
		private bool CheckWholeWord(string sourceText, string searchText, int index)
		{
			if (matchWholeWord)
			{
				if (index > 0)
				{
					if (Char.IsLetter(sourceText[index - 1]) || Char.IsNumber(sourceText[index - 1]))
					return false;                          
				}
            

				index += searchText.Length;
			
				if (index < sourceText.Length)
				{
					if (Char.IsLetter(sourceText[index]) || Char.IsNumber(sourceText[index]))
						return false;
				}
			}
			return true;
		}
		#endregion

		#region Threaded byte search
		/// <summary>
		/// Searches pattern in the stream from the current position to the end
		/// with results coming and visualizing as the search progresses
		/// </summary>
		/// <param name="whatSearch"></param>
		/// <param name="encoding"></param>
		/// <returns>
		/// Results of search in bytes
		/// </returns>
		/// <remarks>
		/// Additionaly, fires  two event. First is spend when we are trying to percent % 
		/// of data checked and second is "Found", pass together with the structure itself
		/// </remarks>
		public long SearchFirstAsByte(byte[] whatSearch, Encoding encoding)
		{
			if(!StreamIsOk)
			{
				searchResult = -1;
				if(SearchFinished != null)
					SearchFinished(searchResult);
				return searchResult;
			}

			if(SearchInSelection)
			{
				if(firstSelectedByte == -1 || lastSelectedByte == -1)
				{
					searchResult = -1;
					if(SearchFinished != null)
						SearchFinished(searchResult);
					return searchResult;
				}							
			}

			// A pattern longer than the whole stream cannot match, so the search finishes with -1
			// without starting a thread.
			if(whatSearch.Length > Length)
			{
				searchResult = -1;
				if(SearchFinished != null)
					SearchFinished(searchResult);
				return searchResult;
			}

			// The search buffer grows to the pattern size when the pattern is longer than the
			// default 10000 bytes.
			if(whatSearch.Length > searchbufferlength)
			{
				searchbufferlength = whatSearch.Length;
				searchBuffer = new byte[searchbufferlength];
			}

			this.encoding = encoding;
			
			StringBuilder sb = new StringBuilder(whatSearch.Length);
			sb.Append(this.encoding.GetChars(whatSearch));
			searchString = sb.ToString();
			searchBytesLength = whatSearch.Length;


			// Any running search thread is aborted before a new one starts. Join then makes the
			// call wait, so searchResult is final when SearchFinished fires.
			if(searchThread.IsAlive)
				searchThread.Abort();	
			
			if(SearchInSelection)
			{				
				if(Direction == SearchDirection.Forward)
				{
					searchPosition = firstSelectedByte;
				}
				else
				{
					searchPosition = lastSelectedByte;
				}
				searchThread = new Thread(new ThreadStart(SearchInSel));
			}
			else
			{
				searchThread = new Thread(new ThreadStart(Search));
			}
			searchThread.Start();
			searchThread.Join();
			SkipHitsInsideWords();

			if(SearchFinished != null)
				SearchFinished(searchResult);

			return searchResult;
		}

		/// <summary>
		/// Searches next of pattern
		/// </summary>
		/// <returns>
		/// Results of search in bytes
		/// </returns>
		/// <remarks>
		/// Additionaly, fires two events. First is spend when we are trying to 
		/// percent % of data checked and second is "Found", pass together with 
		/// the structure itself
		/// </remarks>
		public long SearchNextAsByte()
		{
			if(searchThread.IsAlive)
				searchThread.Abort();	
			
			if(SearchInSelection)
			{				
				searchThread = new Thread(new ThreadStart(SearchInSel));
			}
			else
			{
				searchThread = new Thread(new ThreadStart(Search));
			}
			
			searchThread.Start();
			searchThread.Join();
			SkipHitsInsideWords();

			if(SearchFinished != null)
				SearchFinished(searchResult);

			return searchResult;
		}

		/// <summary>
		/// With whole-word matching a byte hit inside a word is passed over: the search goes on
		/// from past it (the search thread leaves searchPosition there) until a whole-word hit or -1.
		/// </summary>
		private void SkipHitsInsideWords()
		{
			while (searchResult != -1 && matchWholeWord && searchString.Length > 0)
			{
				long charBytes = Math.Max(1, searchBytesLength / searchString.Length);
				long begin = Math.Max(0, searchResult - charBytes);
				long end = Math.Min(Length, searchResult + searchBytesLength + charBytes);
				string text = encoding.GetString(Reader.Read(begin, (int)(end - begin)));
				if (CheckWholeWord(text, searchString, (int)((searchResult - begin) / charBytes)))
					return;
				long skipped = searchResult;
				searchThread = new Thread(SearchInSelection ? new ThreadStart(SearchInSel) : new ThreadStart(Search));
				searchThread.Start();
				searchThread.Join();
				// A backward search held at the stream's start finds the same hit again.
				if (searchResult == skipped)
					searchResult = -1;
			}
		}

		/// <summary>
		/// Fires the event which informs that we are trying to percent % of data
		/// checked
		/// </summary>
		public void OnSearchProcess(object sender, int percent, ref bool Continue)
		{
			if(SearchProcess != null)
				SearchProcess(sender, percent, ref Continue);
		}
		#endregion
		#region Context menu functionality
		/// <summary>
		/// Inits context menu by adding items and binding handlers
		/// </summary>
		protected virtual void InitContextMenu()
		{
			copyItem = new ToolStripMenuItem();
			copyItem.Text = "Copy text";
			copyItem.Click += new EventHandler(CopyItemClick);

			selectAllItem = new ToolStripMenuItem();
			selectAllItem.Text = "Select All...";
			selectAllItem.Click += new EventHandler(SelectAllClick);

			gotoItem = new ToolStripMenuItem();
			gotoItem.Text = "Go To...";
			gotoItem.Click += new EventHandler(GotoItemClick);

			splitItem = new ToolStripSeparator();
			splitItem.Visible = false;
            
			searchItem = new ToolStripMenuItem ();
			searchItem.Visible = false;
			searchItem.Text = "Search";
			searchItem.Click += new EventHandler (OnSearchItemClick);
			
			contextMenu.Items.Insert(0, copyItem);
			contextMenu.Items.Insert(1, new ToolStripSeparator());
			contextMenu.Items.Insert(2, selectAllItem);
			contextMenu.Items.Insert(3, gotoItem);
			contextMenu.Items.Insert(4, splitItem);
			contextMenu.Items.Insert(5, searchItem);   
		}

		protected void GotoItemClick(object sender, EventArgs args)
		{
			GoTo();
		}

		protected void CopyItemClick(object sender, EventArgs e)
		{
			CopyToClipboard();
		}

		protected void SelectAllClick(object sender, EventArgs e)
		{
			SelectAll();
		}

		/// <summary>
		/// Adds the context menu items
		/// </summary>
		/// <param name="items">Context menus items array to be added</param>
		public void AddContexMenuItems(ToolStripMenuItem[] items)
		{
			for(int i = 0; i < items.Length; i++)
			{
				contextMenu.Items.Add(items[i]);
			}
		}

		/// <summary>
		/// Adds the context menu item
		/// </summary>
		public void AddContextMenuItem(ToolStripMenuItem item)
		{
			contextMenu.Items.Add(item);
		}

		public void AddMenuItemToEncodingsSubItem(ToolStripMenuItem item)
		{
			encodingMenuItem.DropDownItems.Add(item);
		}

		/// <summary>
		/// Removes the context menu items
		/// </summary>
		public void RemoveContextMenuItem(ToolStripMenuItem item)
		{
			contextMenu.Items.Remove(item);
		}

		/// <summary>
		/// Removes the context menu items
		/// </summary>
		public void RemoveContextMenuItemAt(int index)
		{
			contextMenu.Items.RemoveAt(index);
		}

		// добавляет пункты в подменю
		private void UpdateEncodingMenuItems(EncodingItem[] items)
		{
			// The submenu is rebuilt from scratch. Entries with an empty display or encoding name
			// are dropped, and the submenu is added only when at least one entry remains.
			if (encodingMenuItem != null && contextMenu.Items.Contains(encodingMenuItem))
				contextMenu.Items.Remove(encodingMenuItem);

			encodingMenuItem.DropDownItems.Clear();
			encodingMenuItem.Text = "Encoding";

			foreach (EncodingItem item in items)
			{
				if (item.DisplayName.Length != 0 && item.EncodingName.Length != 0)
				{
					EncodingMenuItem mi = new EncodingMenuItem();
					mi.Encoding = item.EncodingName;
					mi.Text = item.DisplayName;
					mi.Click += new EventHandler(encoding_Item_Click);
					encodingMenuItem.DropDownItems.Add(mi);
				}
			}

			if (encodingMenuItem.DropDownItems.Count != 0)
				contextMenu.Items.Insert(0,encodingMenuItem);  
          
			UpdateEncodingMenuSate(Reader.Encoding);
		}

		// обновить состояние меню
		public void UpdateEncodingMenuSate(string encoding)
		{
			foreach (ToolStripItem item in contextMenu.Items)
			{
				if (item is EncodingMenuItem)
				{
					foreach(ToolStripItem subitem in (item as EncodingMenuItem).DropDownItems)
					{
						if (subitem is EncodingMenuItem)
						{
							EncodingMenuItem menuItem = subitem as EncodingMenuItem;
							// Exactly the entry whose name equals the given encoding is checked,
							// and all others are unchecked.
							if (menuItem.Encoding.Equals(encoding))
							{
								menuItem.Checked = true;
							}
							else if (menuItem.Checked)
							{
								menuItem.Checked = false;
							}
						}
					}
				}
			}
		}

		// при изменении кодировки
		private void encoding_Item_Click(object sender, EventArgs e)
		{
			// Choosing the current encoding does nothing. Otherwise the checkmark moves first,
			// then subscribers are told.
			if (Reader.Encoding != (sender as EncodingMenuItem).Encoding)
			{
				UpdateEncodingMenuSate((sender as EncodingMenuItem).Encoding);
				OnEncodingChanged(this, (sender as EncodingMenuItem).Encoding);
			}
		}
		
		protected virtual void OnEncodingChanged(object sender, string encoding)
		{
			if (EncodingChanged != null)
				EncodingChanged(sender, encoding);
		}
		#endregion

		/// <summary>
		/// Associate current control with accossiatied search object
		/// </summary>
		/// <param name="searcher">Object that implement IBooleanSearch interface</param>
		public void SetSearcher(IBooleanSearch searcher)
		{
			this.searcher = searcher;
			splitItem.Visible = true;
			searchItem.Visible = true;
		}

		protected void OnSearchItemClick (object sender, EventArgs e)
		{
			ShowSearchDialog ();
		}

		/// <summary>
		/// Shows search dialog
		/// </summary>
		public virtual void ShowSearchDialog()
		{
			if (searcher == null)
			{
				throw new Exception("View control doesn't support search functionality");
			}

			TextSearchDialog searchDlg = new TextSearchDialog();
			searchDlg.ShowDialog (this);
			if (searchDlg.ClickOk) 
			{	
				searcher.StopSearch();
				ResetSearchResults();
				searcher.StartSearch(searchDlg.Expression,Reader.Encoding,searchDlg.MatchCase,searchDlg.WholeWord);
			}
		}

		/// <summary>
		/// Gets the character index of the character at (x,y)
		/// </summary>
		/// <param name="x">x coordinate</param>
		/// <param name="y">y coordinate</param>
		/// <returns>The character index of the character at (x,y)</returns>
		/// <remarks>
		/// This function only calculates the position of the character and does not
		/// check whether the character exists at this position
		/// </remarks>
		protected virtual long GetCharNumber2(int x, int y)
		{
			int left,top,positionXLocation;
			long number;
             
			Point p = VisibleRectangle().Location;
			left = p.X;
			top = VisibleRectangle().Location.Y;

			if (x < left) 
			{
				x = left;
			}

			if (y < top) 
			{
				y = top;
			}
			left -= (x - left) / 35;
			// Unlike GetCharNumber, this uses half of bytesInLine as the line stride and column
			// cap.
			positionXLocation = Math.Min((x - left)/ charSize.Width, bytesInLine/2 - 1);
			int pos;
			pos = (y - top) / charSize.Height;
			
			number = (pos + firstVisibleLine) * (bytesInLine/2) + positionXLocation;
            
			if (number > lastVisibleByte) 
				number = lastVisibleByte;
            
			return number;
		}

		/// <summary>
		/// Copy highlighted bytes to the edit buffer and then to the clipboard.
		/// </summary>
		public virtual void CopyToClipboard()
		{
			try 
			{
				if (!StreamIsOk) return;
				
				long start = Math.Min(firstSelectedByte, lastSelectedByte);
				// The end is capped at Length. The selection can then reach at most one byte past
				// the data, since the range is inclusive.
				long end = Math.Min(Math.Max(firstSelectedByte, lastSelectedByte), Length);
				
				if(start != -1 && end != -1)
				{
					long length = end - start + 1;
					// Selections over 1,000,000 bytes are refused before reading, and the user
					// sees the same message as when the clipboard fails.
					if (length > MAX_CLIPBOARD_COPY_SIZE)
					{
						MessageBox.Show(this,"Sorry, selection is too large. Can't copy to clipboard.","Error",
							MessageBoxButtons.OK,MessageBoxIcon.Error);
						return;
					}
				
					byte[] buf = Reader.Read(start,(int)length);
					string val = System.Text.Encoding.Unicode.GetString(buf);
					// Embedded NUL characters become '.' because clipboard text would otherwise
					// end at the first NUL.
					val = val.Replace("\0",".");
					Clipboard.SetDataObject(val);
				}

			}
			catch (ExternalException)
			{
				MessageBox.Show(this,"Sorry, selection is too large. Can't copy to clipboard.","Error",
					MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			catch (OutOfMemoryException)
			{				
				MessageBox.Show(this,"Sorry, selection is too large. Can't copy to clipboard.","Error",
					MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			catch (OverflowException)
			{
				MessageBox.Show(this,"Sorry, selection is too large. Can't copy to clipboard.","Error",
					MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			catch
			{
				OnExceptionRaise(new Exception("Error during copying to clipboard"));
			}
		}

		private void DoUnicodeFixOffset()
		{
			long start = Math.Min(firstSelectedByte, lastSelectedByte);
			long end = Math.Max(firstSelectedByte, lastSelectedByte);
			
			if(start != -1 && end != -1)
			{
				firstSelectedByte = start;
				lastSelectedByte = end;
				int diff = (-1);

				// This aligns the range to two-byte units, with the first byte even and the last
				// byte odd. For example, 5..8 becomes 4..7.
				if (firstSelectedByte % 2 == 1)
				{
					firstSelectedByte += diff;
				}

				if (lastSelectedByte % 2 == 0)
				{
					lastSelectedByte += diff;
				}

				if (firstSelectedByte < 0)
				{
					firstSelectedByte = 0;
				}

				// When the range is clipped to the stream end, the odd-last rule is reapplied.
				if (lastSelectedByte >= Length)
				{
					lastSelectedByte = Length - 1;
					if (lastSelectedByte % 2 == 0)
						lastSelectedByte--;
				}
				this.Refresh();
			}
		}
		
		/// <summary>
		/// Selects entire ANSI and HEX text
		/// </summary>
		protected void SelectAll()
		{
			// Select All toggles. When everything is already selected, the selection is cleared
			// instead.
			if (firstSelectedByte == 0 && lastSelectedByte == Length - 1)
			{
				firstSelectedByte = lastSelectedByte = -1;
			}
			else
			{
				SelectTextProc(0,Length - 1);
				OnSelectionChanged();
			}

			Refresh();
		}

		/// <summary>
		/// Displays the context menu at the current mouse location
		/// </summary>
		protected virtual void ShowContextMenu(MouseEventArgs e)
		{
			if (isContextMenuActive)
			{
				Point p = new Point(e.X, e.Y);
				
				// if no selecton - disable copying
				if (-1 == firstSelectedByte || -1 == lastSelectedByte || -1 == Length)
					copyItem.Enabled = false;
				else
					copyItem.Enabled = true;

				contextMenu.Show(this, p);
			}
		}

		/// <summary>
		/// Converts the UTF-16 encoded data into a string
		/// </summary>
		/// <param name="source">Byte array holding the data</param>
		/// <param name="index">Index into the byte array, 
		/// specifying the first byte to use</param>
		/// <param name="length">Number of bytes to convert into string
		/// starting from index</param>
		/// <returns></returns>
		public static string ConvertBinaryString(byte[] source, int index, int length)
		{
			string res = new UnicodeEncoding().GetString(source, index, length);	
			return res;
		}
        
		public string ConvertANSIString(byte[] source, int index, int length, 
			bool truncate)
		{
			if (index < 0) index = 0;
			if (length > source.Length) length = source.Length;

			if (CurrentEncoding == null)
			{
				return ConvertBinaryString(source, index, length);
			}

			// Here index and length count UTF-16 characters. They are doubled to byte counts
			// before decoding, so 3 chars at index 2 read bytes 4..9.
			index = index*2;
			length = length*2;
			string res = new UnicodeEncoding().GetString(source, index, length);	
            
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			for (int i = 0; i < res.Length; i++)
			{
				// With truncate set, CR and LF each become '.', so one stored line never wraps on
				// screen.
				if (res[i] == '\r' || res[i] == '\n')
				{
					if (truncate)
					{
						sb.Append('.');
						continue;
					}
				}
				sb.Append(res[i]);
			}
			return sb.ToString();
		}
		/// <summary>
		/// Converts the ANSI-encoded data into a string using the current code page
		/// </summary>
		/// <param name="index">Index into the byte array, specifying the first byte to use</param>
		/// <param name="length">Number of bytes to convert into string starting from index</param>
		/// <returns>String converted from ANSI</returns>
		public string DataToString(int index, int length)
		{
			return ConvertANSIString(buffer, index, length, true);
		}

		/// <summary>
		/// Public class interface for ConvertBinaryString(byte[], int, int)
		/// </summary>
		/// <param name="source">Byte array holding the data</param>
		/// <param name="index">Index into the byte array, specifying the first byte to use</param>
		/// <param name="length">Number of bytes to convert into string starting from index</param>
		/// <returns>String converted from ANSI (not truncated)</returns>
		protected string DataToString(byte[] source, int index, int length)
		{
			return ConvertBinaryString(source, index, length);
		}

		/// <summary>
		/// Draws the strings and the selection backgrounds on the given bitmap
		/// </summary>
		/// <param name="drawBitmap">The bitmap to draw on</param>
		protected virtual void DrawStrings(Bitmap drawBitmap)
		{
			// Drawing holds the reader lock, as do Length and ChangeDrawWindow, so reads for one
			// frame are not interleaved with layout reads.
			lock (Reader)
			{
				try
				{
					using (Graphics g = Graphics.FromImage(drawBitmap))
					{
						Rectangle area = new Rectangle(0, 0, drawBitmap.Width, drawBitmap.Height);
						g.FillRectangle(backBrush, area);  

						long firstSelect = Math.Min(firstSelectedByte, lastSelectedByte);
						long lastSelect = Math.Max(firstSelectedByte, lastSelectedByte);

						using (Bitmap shadowBitmap = new Bitmap(visibleSize.Width, visibleSize.Height))
						using (Graphics gShadow = Graphics.FromImage (shadowBitmap))
						{
							Rectangle visRectangle = VisibleRectangle();
							for(int i = 0; i < visibleLinesCount; i++)
							{                    
								long start = firstVisibleByte + i * bytesInLine;

								if( start < Length )
								{
									long end = Math.Min(start + bytesInLine, lastVisibleByte + 1);
									byte[] buf = Reader.Read(start, (int)(end - start));

									// A null read means the data is not available yet. The control
									// shows "Loading..." in the middle, zeroes the scroll range
									// and stops drawing the remaining lines.
									if(buf == null)
									{
										string loadingText = "Loading...";
										int posX = visRectangle.X + visRectangle.Width/2 - charSize.Width*loadingText.Length/2;
										int posY = visRectangle.Y + visRectangle.Height/2;
										Rectangle rec = new Rectangle(posX, posY,
											charSize.Width*(loadingText.Length+1), charSize.Height);
										g.DrawString(loadingText, Font, charBrush, rec);
										VScrollBar.Maximum = 0;
										return;
									}

									string val = System.Text.Encoding.Unicode.GetString(buf);
									// CR and LF are drawn as '.', so each screen line shows
									// exactly one slice of bytesInLine bytes.
									val = val.Replace("\n",".").Replace("\r",".");

									Rectangle r = new Rectangle(visRectangle.X, visRectangle.Y + i * charSize.Height, charSize.Width * bytesInLine, charSize.Height);
									g.DrawString(val, Font, charBrush, r);
									if (showSerchResults)
									{
										ArrayList lst;
										GetHighlightBounds(start,end, out lst);
										if(lst.Count!=0)
										{							
											foreach(Location loc in lst)
											{
												int ls = (int)loc.u_start;
												int le = (int)(loc.u_start + loc.length-1);
												DrawSelection(val,ls,le,start,end,r,highlightCharBrush, highlightBackBrush, g, shadowBitmap, gShadow);
											}
										}
									}

									DrawSelection(val,firstSelect,lastSelect,start,end,r,selectionCharBrush, selectionBackBrush, g, shadowBitmap, gShadow);
								}
							}
						}
					}
				}
				catch (Exception ex)
				{
					OnExceptionRaise(new DrawTextViewException("Error during drawing of control.\n" + ex.Message + "\n" + ex.StackTrace, ex));
				}
			}
		}
		
		/// <summary>
		/// Gets the text between cursor and highlight end
		/// </summary>
		/// <returns>The text extracted</returns>
		public virtual string GetSelectedText()
		{			
			lock(Reader)
			{
				try
				{
					long start = Math.Min(firstSelectedByte, lastSelectedByte);
					long end = Math.Max(firstSelectedByte, lastSelectedByte);
			
					if (start == -1 && end == -1) return string.Empty;

					end++;
					byte[] buf = new byte[end - start];

					buf = Reader.Read(start,(int)(end - start));

					string retval = System.Text.Encoding.Unicode.GetString(buf);
					retval = retval.Replace("\n",".").Replace("\r",".").Replace("\0",".");   
					return retval;
				}
				catch (Exception ex)
				{
					OnExceptionRaise(new Exception("Error during extract selection text", ex));
					return string.Empty;
				}
			}

		}

		public virtual void ResetSearchResults()
		{
			// Clearing happens only when there are matches. An empty table leaves the highlight
			// flag and search index as they are.
			if (table.Count != 0)
			{
				 table = new ArrayList ();
				 searchPosition=0;
				 searchIndex=-1;
				 showSerchResults = false;
				 Refresh();
			}
		}

		public virtual void ShowSearchResults()
		{
			showSerchResults = true;
		}

		public virtual void ApplyBooleanSearchResults(ICollection matches)
		{
			bool isNeedRefresh = false;
		    // The whole apply is locked on the control, and the table itself is locked again for
		    // each add, so painting reads a consistent list.
		    lock(this)
			{
				ArrayList list = new ArrayList(matches);
				for (int i = 0; i < matches.Count; i++)
				{				
					long start = ((Location)list[i]).u_start;                   
					long length = ((Location)list[i]).length;
					Location match =  new Location(start,length,start);
					CheckIsVisibleResult(ref isNeedRefresh,start,start+length);

					lock (this.table)
					{
						if (table.Contains(match))
							continue;
						table.Add(match);
					}
				}

				if (isNeedRefresh)
					Invoke(new EmptyHandler(Refresh));
			}
		}

		public virtual void ApplyHexSearchResults(ICollection matches, int hex_length)
		{
			bool isNeedRefresh = false;
			lock(this)
			{				
				ArrayList list = new ArrayList(matches);
				Location prev = new Location();
				for (int i = 0; i < matches.Count; i++)
				{
					long start = Reader.ByteToChar(((HexLocation)list[i]).start);
					// The match length in chars is taken as the char distance between the hit's
					// start byte and its end byte, not by dividing the hex length.
					long length = Reader.ByteToChar(((HexLocation)list[i]).start + hex_length) - start;

					CheckIsVisibleResult(ref isNeedRefresh,start,start + length);

					// A length of zero means no range is pending yet. Hits that start inside the
					// pending range extend it, so overlapping hex hits become one highlight.
					if(prev.length == 0)
					{
						prev.start = start;
						prev.u_start = start;
						prev.length = length;
					}
					else if(start >= prev.start && start < prev.start + prev.length)
					{
						// "продлить" найденное выделение
						prev.length = Math.Max(start + length, prev.start + prev.length) - prev.start;
					}
					else
					{
						// добавить предыдущее выделение, сделать новое текущим
						lock(table)
						{							
							// A range already in the table is not added again. The current
							// hit then becomes the new pending range.
							if(!table.Contains(prev))
								table.Add(prev);
						}

						prev.start = start;
						prev.u_start = start;
						prev.length = length;
					}
				}
				// The last pending range is added after the loop, because the loop only stores a
				// range when a new one starts.
				if(prev.length > 0)
				{
					lock(table)
					{
						if(!table.Contains(prev))
							table.Add(prev);
					}
				}

				if (isNeedRefresh)
					Invoke(new EmptyHandler(Refresh));
			}
		}

		protected void CheckIsVisibleResult(ref bool isNeedRefresh, long start, long end)
		{
			// The four tests together cover a hit wholly inside the view, one starting in it, one
			// ending in it, and one spanning it entirely.
			if (start >= firstVisibleByte && end <= lastVisibleByte)
			{
				isNeedRefresh = true;
				return;
			}

			if (start >= firstVisibleByte && start <= lastVisibleByte)
			{
				isNeedRefresh = true;
				return;
			}

			if (end >= firstVisibleByte && end <= lastVisibleByte)
			{
				isNeedRefresh = true;
				return;
			}

			if (start < firstVisibleByte && end > lastVisibleByte)
			{
				isNeedRefresh = true;
				return;
			}				
		}

		protected virtual void OnExceptionRaise(Exception ex)
		{
			if (ExceptionRaise != null)
			{
				ex.Source = "StreamView";
				ExceptionRaise(this,new ExceptionEventArgs(ex));
				return;
			}
			// With no ExceptionRaise subscriber the exception is rethrown to the caller. With a
			// subscriber it is handed over and swallowed here.
			throw ex;
		}

		protected void GetHighlightBounds(long lineStart, long lineEnd, out ArrayList matches)
		{
			matches = new ArrayList();
			if (table == null) return;
			if (table.Count == 0) return;
            
			lock(table)
			{
				foreach(Location match in table)
				{
					// A match is taken when its range overlaps [lineStart, lineEnd] at all,
					// including one that only touches an edge.
					if (match.start <= lineEnd && match.start+match.length >= lineStart )
					{
						matches.Add(match);
						if (match.start > lineEnd)
							break;
					}
				}
			}
		}

		private void DrawSelection(string lineText, long selStart, long selEnd, long lineStart, long lineEnd, 
			Rectangle r, Brush selCharBrush, Brush selBackBrush, 
			Graphics shadowGraph, Bitmap bm, Graphics gr)
		{
			Rectangle rect = new Rectangle();
            
			if (selStart != -1 && selEnd != -1)
			{
				long start = -1;
				long end = -1;
				// These three cases cover a selection that starts above the line, ends below it,
				// or lies wholly inside it. Later cases overwrite earlier ones, and the clamps
				// below trim both ends to the line.
				if (selStart <= lineStart && selEnd + 1 >= lineStart) // вылезло выделение из верхней границы текущей строки
				{
					start = lineStart; // начинаем выделять с начала строки
					end = selEnd + 1;
				}
				if (selStart <= lineEnd && selEnd + 1 >= lineEnd) // выделение вылезло из нижней границы строки
				{
					start = selStart; // выделяем до конца строки, нижняя граница (конец выделения) >= конца строки
					end = lineEnd;
				}
				if (selStart >= lineStart && selEnd + 1 <= lineEnd) // выделение полностью в пределах строки
				{					
					start = selStart;
					end = selEnd + 1;
				}
	                
				// погасли хвосты
				if (start != -1 && start <= lineStart)
				{
					start = lineStart;
				}
				if (end != -1 && end >= lineEnd)
				{
					end = lineEnd; 
				}
				if (start != -1 && end != -1)
				{
					// Spaces are swapped for '_' only for measuring, because MeasureString leaves
					// out trailing spaces and widths would come out short.
					string measuredText = lineText.Replace(' ','_');

					SizeF s = shadowGraph.MeasureString(measuredText,Font);
					// When the selection covers the whole line, the line is drawn directly with
					// the selection brushes and the offset work below is skipped.
					if (start == lineStart && end == lineEnd)
					{
						rect = new Rectangle(r.X, r.Y, (int)s.Width + charSize.Width,r.Height);
						shadowGraph.FillRectangle(selBackBrush,rect);
						shadowGraph.DrawString(lineText, Font, selCharBrush, rect);
						return;
					}
	                
					// The whole line is first drawn selected into the scratch bitmap. The piece
					// under the selection is then copied onto the output at the selection's x
					// offset.
					rect = new Rectangle(0, 0, r.Width, r.Height);
					gr.FillRectangle(selBackBrush, rect);
					gr.DrawString(lineText, Font, selCharBrush, rect);

					if (start-lineStart <= measuredText.Length)
						ss = measuredText.Substring(0, (int)(start - lineStart));
					else
						ss = "";
					
					SizeF sizeOfSelStart = shadowGraph.MeasureString(ss,Font);
					
					if (end - start + (start-lineStart) <= measuredText.Length)					
						lineText = measuredText.Substring((int)(start - lineStart), (int)(end - start));
					else 
						lineText = "";

					SizeF sizeOfSel = shadowGraph.MeasureString(lineText,Font);

					int width = (int)sizeOfSel.Width;
					int x = 0;
					int more = 0;

					// A selection running to the line end is widened by one cell past the measured
					// text.
					if(end == lineEnd)
					{
						width = (int)s.Width - (int)sizeOfSelStart.Width + charSize.Width;
					}
					else if (start != lineStart)
					{
						x = -1;
						more = -3;
					}
					rect = new Rectangle((int)sizeOfSelStart.Width + x, 0, width + more, r.Height);                                                                                                                          
					// Only the selected slice of the scratch image is copied, so the unselected
					// start of the line keeps the normal brushes.
					shadowGraph.DrawImage(bm, r.X + (int)sizeOfSelStart.Width + x, r.Y, rect, GraphicsUnit.Pixel);
				}
			}
		}

		protected void CheckSelectionIndexes()
		{
			if (firstSelectedByte > lastSelectedByte)
			{
				long tmp = firstSelectedByte;
				firstSelectedByte = lastSelectedByte;
				lastSelectedByte = tmp;
			}
		}

		/// <summary>
		/// Controls whether the value is within the permitted range
		/// </summary>
		/// <param name="k">The value to control</param>
		/// <remarks>
		/// If too large value is supplied, it is set to the largest permitted
		/// one. Similar for small values
		/// </remarks>
		protected void ControlVerticalValue(ref long k)
		{
			if (k < VScrollBar.Minimum)
			{
				k = VScrollBar.Minimum;
			}

			// The scroll value is kept so that a full page of lines still fits. With Maximum 100
			// and 30 visible lines, the largest value is 70. Max(..., 0) covers streams shorter
			// than one page.
			if (k > VScrollBar.Maximum-visibleLinesCount)
			{
				k = Math.Max(VScrollBar.Maximum - visibleLinesCount, 0);
			}
		}

		/// <summary>
		/// Controls whether the HScrollValue is within the permitted range
		/// </summary>
		protected void ControlHorizontalValue(ref int k)
		{
			if (k < HScrollBar.Minimum)
			{
				k = HScrollBar.Minimum;
			}

			if (k > HScrollBar.Maximum - HScrollBar.LargeChange + 1)
			{
				k = HScrollBar.Maximum - HScrollBar.LargeChange + 1;
			}
		}
		#region Calculating of visualization parameters
		/// <summary>
		/// Calculates the layout parameters
		/// </summary>
		public virtual void CountingParameters() 
		{	
			CountingCharSize();
			SetVisibleSize();

			// One character cell per unit, so chars per line, visible chars and the line stride
			// all get the same value.
			visibleCharsInLine = VisibleRectangle().Width / charSize.Width;
			charsInLine = visibleCharsInLine;
			bytesInLine = charsInLine;
			visibleLinesCount = VisibleRectangle().Height / charSize.Height;

			// bytesInLine is zero when the control is narrower than one character, and then
			// division is skipped.
			if (bytesInLine > 0)
			{
				linesCount = Length / bytesInLine;
				// This rounds the line count up. With Length 1001 and 100 per line, that gives 10
				// full lines plus 1 partial line, so 11.
				if (Length % bytesInLine != 0)
				{
					linesCount++;
				}
			}
		}

		/// <summary>
		/// Calculates the font metrics
		/// </summary>
		protected virtual void CountingCharSize()
		{
			Graphics gr = Graphics.FromHwnd(Handle);
			
			string val = "iopas";
			
			SizeF sz = gr.MeasureString(val,Font);

			charSize.Height = (int)sz.Height + 1;
			// This is the average width of five characters in the monospace font. The +1 on height
			// leaves a pixel gap between lines.
			charSize.Width = (int)sz.Width/5;
		}

		/// <summary>
		/// Returns the size and location of the client area of the control in char counts
		/// </summary>
		/// <returns>The size and location of the client area of the control in char counts</returns>
		protected virtual Rectangle VisibleRectangle()
		{
			Point p = new Point(leftMargin, topMargin);
			Rectangle r = new Rectangle(p, visibleSize);

			return r;
		}
		/// <summary>
		/// Locates the visible text
		/// </summary>
		protected virtual void SetVisibleSize()
		{
			visibleSize = new Size();
			visibleSize.Height =
				ClientSize.Height-(topMargin+bottomMargin);

			visibleSize.Width = 
				ClientSize.Width-(leftMargin+rightMargin)-10;
		}
		#endregion
		#region Scrolling control
		/// <summary>
		/// Sets the boundary coordinates of the scrollbars
		/// </summary>
		protected virtual void ChangeDrawWindow()
		{
			lock (Reader)
			{
				// Update visible bounds
				long tmp = VScrollBar.Value;
				ControlVerticalValue(ref tmp);
				if (VScrollBar.Value != tmp)
					VScrollBar.Value = tmp;

				// The last line is capped at linesCount and the first line is counted back from
				// it. Near the end of the stream the view stays full instead of showing blank
				// lines below the data.
				lastVisibleLine = Math.Min(VScrollBar.Value + visibleLinesCount, 0 + linesCount);
				firstVisibleLine = lastVisibleLine - visibleLinesCount;


				// When the stream has fewer lines than fit in the view, the back-computed first
				// line would be negative.
				if (firstVisibleLine < 0)
					firstVisibleLine = 0;
			
				firstVisibleByte = bytesInLine * firstVisibleLine;

				if (Length == 0)
				{
					lastVisibleByte = firstVisibleByte + visibleLinesCount*bytesInLine;
				}
				else
				{
					// For a non-empty stream the last visible byte never passes Length - 1. For an
					// empty one it is left as a full page past the first byte.
					lastVisibleByte = Math.Min(firstVisibleByte + visibleLinesCount * bytesInLine, Length - 1);          
				}

				BuildBuffer();
			}
		}

		/// <summary>
		/// Sets up scrollbars and stuff
		/// </summary>
		protected virtual void BuildScrolls()
		{			
			BuildVerticalScrollBar();
			BuildHorizontalScrollBar();   
		}

		protected virtual void BuildVerticalScrollBar()
		{
			VScrollBar.Maximum = linesCount;
			VScrollBar.SmallChange = 1;
			VScrollBar.LargeChange = visibleLinesCount;
			VScrollBar.Minimum = 0;


			VScrollBar.Visible = scrollsVisible;            

		}

		protected virtual void BuildHorizontalScrollBar()
		{
			// A horizontal range exists only when at least one character fits.
			int temp = visibleCharsInLine;
			
			if (temp > 0)
			{
				HScrollBar.Maximum = charsInLine;
			}
			else
			{
				HScrollBar.Maximum = 0;
			}
			
			HScrollBar.SmallChange = 1;

			

			// Disable horizontal scrolling if too few room
			if (visibleCharsInLine < -1)
			{
				visibleCharsInLine = -1;
			}

			HScrollBar.LargeChange = visibleCharsInLine;
            
			HScrollBar.Minimum = 0;

			// Lines never exceed the visible width, so the horizontal bar stays hidden in
			// practice.
			if (visibleCharsInLine >= charsInLine)
			{
				HScrollBar.Visible = false;
			}
			else
			{
				HScrollBar.Visible = scrollsVisible;

				temp = HScrollBar.Value;
				ControlHorizontalValue(ref temp);
				HScrollBar.Value = temp;
			}
		}
		#endregion

		protected virtual void BuildBuffer()
		{
			try
			{
				if (StreamIsOk)
				{                    
					// The visible range is read once here, so the reader has it before painting
					// asks for it line by line.
					long size = lastVisibleByte-firstVisibleByte+1;
					Reader.Read(firstVisibleByte, (int)size);
				}
			}
			catch (Exception ex)
			{
				OnExceptionRaise(new Exception("[BuildBuffer]Error during reading from stream", ex));
			}
		}

		/// <summary>
		/// Gets the character index of the character at (x,y)
		/// </summary>
		/// <param name="x">Parameter description</param>
		/// <param name="y">Parameter description</param>
		/// <returns>The character index of the character at (x,y)</returns>
		/// <remarks>
		/// This function only calculates the position of the character and does not
		/// check whether the character exists at this position
		/// </remarks>
		protected virtual long GetCharNumber(int x, int y)
		{
			int left,top,positionXLocation;
			long number;
             
			Point p = VisibleRectangle().Location;
			left = p.X;
			top = VisibleRectangle().Location.Y;

			if (x < left) 
			{
				x = left;
			}

			if (y < top) 
			{
				y = top;
			}
			// The left edge is shifted left by one pixel per 35 pixels of distance from the
			// margin. For example, a click 350 px in moves left by 10. This happens before the
			// column is divided out.
			left -= (x - left) / 35;
			// The column is capped at the last cell of the line, so clicks past the text land on
			// the line's last position.
			positionXLocation = Math.Min((x - left)/ charSize.Width, bytesInLine - 1);
			int pos;
			pos = (y - top) / charSize.Height;
			
			// The position is (row on screen + first visible line) * line stride + column. For
			// example, row 2, first line 10, stride 80 and column 5 give 965. It never exceeds
			// lastVisibleByte.
			number = (pos + firstVisibleLine) * bytesInLine + positionXLocation;
            
			if (number > lastVisibleByte) 
				number = lastVisibleByte;
            
			return number;
		}

		protected void Search()
		{
			try
			{
				searchResult = -1;
				bool cancel = false;

				if(!StreamIsOk)
				{
					searchResult = -1;
					return;
				}

				if(searchString.Length==0 || this.searchBytesLength == 0)
				{
					// With an empty pattern the search reports the current position as the result
					// rather than -1.
					searchResult = searchPosition;
					return;
				}

				long index = -1;

				if(searchDirection == SearchDirection.Forward)
				{
					bool d = false;

					while(!d)
					{
						// Forward reads begin at searchPosition and stop once the position passes
						// the last byte. The last chunk is cut at Length and ends the loop.
						if(searchPosition > Length-1)
							break;

						long SearchBufferBegin = searchPosition;
						long SearchBufferEnd = SearchBufferBegin + searchbufferlength;
						
						if(SearchBufferEnd > Length)
						{
							SearchBufferEnd = Length;
							d = true;
						}
						searchBuffer = Reader.Read(SearchBufferBegin, (int)(SearchBufferEnd - SearchBufferBegin));

						StringBuilder sb = new StringBuilder((int)(SearchBufferEnd - SearchBufferBegin));
						sb.Append(
							encoding.GetChars(searchBuffer,0,(int)(SearchBufferEnd -
							                                       SearchBufferBegin)));
						
						string data = sb.ToString();

						if (MatchCase)
						{
							index = data.IndexOf(searchString);
						}
						else
						{
							index = data.ToLower().IndexOf(searchString.ToLower());
						}

						if(index == -1)
						{
							if( SearchBufferEnd < Length )
							{
								// No match was found in this buffer, so this rereads a small
								// window around its end. The window runs one pattern length on
								// each side of the boundary. This catches a match split across two
								// consecutive buffer reads.
								long SearchBufferBegin2 = SearchBufferEnd - searchBytesLength;
								long SearchBufferEnd2 = SearchBufferEnd + searchBytesLength;
						
								if(SearchBufferEnd2 > Length)
								{
									SearchBufferEnd2 = Length;
								}
								byte [] temp = new byte[SearchBufferEnd2 - SearchBufferBegin2];
								temp = Reader.Read(SearchBufferBegin2, (int)(SearchBufferEnd2 - SearchBufferBegin2));
								sb = new StringBuilder((int)(SearchBufferEnd2 - SearchBufferBegin2));
								sb.Append(
									encoding.GetChars(temp,0,(int)(SearchBufferEnd2 -
									                               SearchBufferBegin2)));
						
								data = sb.ToString();

								if (MatchCase)
								{
									index = data.IndexOf(searchString);
								}
								else
								{
									index = data.ToLower().IndexOf(searchString.ToLower());
								}

								if(index != -1)
								{
									// The match index counts characters, but the stream position
									// counts bytes. Bytes per character comes from the pattern's
									// own byte and char lengths. For example, a 6-byte,
									// 3-character pattern gives 2 bytes per char, so char index 5
									// maps to byte 10 past the buffer start.
									index = SearchBufferBegin2 + index*(searchBytesLength/searchString.Length);
									break;
								}
							}
							
							searchPosition += searchbufferlength;
							continue;
						}
						else
						{
							index = SearchBufferBegin + index*(searchBytesLength/searchString.Length);
						}
						break;
					}
				}
				else if(searchDirection == SearchDirection.Backward)
				{
					bool d = false;

					while(!d)
					{
						if(searchPosition < 0)
							break;
						
						long SearchBufferEnd = searchPosition;
						long SearchBufferBegin = SearchBufferEnd - searchbufferlength;

						if(SearchBufferBegin < 0)
						{
							SearchBufferBegin = 0;
							d = true;
						}

						// Backward reads end at searchPosition and never exceed searchbufferlength
						// bytes. The chunk that reaches 0 ends the loop.
						long sbuffsize = Math.Min(SearchBufferEnd - SearchBufferBegin + 1, searchbufferlength);
						
						searchBuffer = Reader.Read(SearchBufferBegin, (int)sbuffsize);

						StringBuilder sb = new StringBuilder((int)sbuffsize);
						sb.Append(
							encoding.GetChars(searchBuffer,0,(int)sbuffsize));
						
						string data = sb.ToString();

						if (MatchCase)
						{
							index = data.LastIndexOf(searchString);
						}
						else
						{
							index = data.ToLower().LastIndexOf(searchString.ToLower());
						}

						if(index == -1)
						{
							if( SearchBufferBegin > 0 )
							{
								// This is the backward twin of the boundary window. It straddles
								// the buffer start by one pattern length on each side, so a match
								// cut by the previous read is still found.
								long SearchBufferBegin2 = SearchBufferBegin - searchBytesLength;
								long SearchBufferEnd2 = SearchBufferBegin + searchBytesLength;
						
								if(SearchBufferBegin2 < 0)
								{
									SearchBufferBegin2 = 0;
								}
								byte [] temp = new byte[SearchBufferEnd2 - SearchBufferBegin2];
								temp = Reader.Read(SearchBufferBegin2, (int)(SearchBufferEnd2 - SearchBufferBegin2));
								sb = new StringBuilder((int)(SearchBufferEnd2 - SearchBufferBegin2));
								sb.Append(
									encoding.GetChars(temp,0,(int)(SearchBufferEnd2 -
									                               SearchBufferBegin2)));
						
								data = sb.ToString();

								if (MatchCase)
								{
									index = data.LastIndexOf(searchString);
								}
								else
								{
									index = data.ToLower().LastIndexOf(searchString.ToLower());
								}

								if(index != -1)
								{
									index = SearchBufferBegin2 + index*(searchBytesLength/searchString.Length);
									break;
								}
							}

							searchPosition -= searchbufferlength;
							continue;
						}
						else
						{
							index = SearchBufferBegin + index*(searchBytesLength/searchString.Length);
						}
						break;
					}
				}

				if(!cancel)
				{
					// When nothing is found, the position is parked at the end (forward) or at 0
					// (backward), so a repeat search ends at once.
					if( index == -1 )
					{
						if(searchDirection == SearchDirection.Forward)
						{
							searchPosition = Length;
						}
						else
						{
							searchPosition = 0;
						}
					}
					else if(searchDirection == SearchDirection.Forward)
					{
						// After a hit, the next forward search starts just past the match, and the
						// next backward one starts a pattern length before it, but not below 0.
						searchPosition = index + searchBytesLength;
					}
					else
					{
						searchPosition = index - searchBytesLength;
						
						if(searchPosition < 0)
							searchPosition = 0;
					}
				}
				
				searchResult = index;                
			}
			catch(ThreadAbortException ex)
			{
				OnExceptionRaise(ex);
			}
			catch(Exception ex)
			{
				searchResult = -1;
				if (ExceptionRaise != null)
					OnExceptionRaise(ex);
			}
			finally
			{
				if(SearchProcess != null)
				{
					bool CanceledSearch = false;
					// Progress is the share of the stream already passed, from the start when
					// searching forward or from the end when searching backward. For example,
					// position 250 of 1000 gives 25 forward and 75 backward.
					float value = ((float)searchPosition / (float)Length);
					if( searchDirection == SearchDirection.Backward )
					{
						value = ((float)(Length - searchPosition) / (float)Length);
					}

					SearchProcess(this,Convert.ToInt32(value * 100.0F), ref CanceledSearch);
				}
			}
		}
		
		protected void SearchInSel()
		{
			try
			{
				searchResult = -1;
				bool cancel = false;

				if(!StreamIsOk)
				{
					searchResult = -1;
					return;
				}

				if(searchString.Length==0 || this.searchBytesLength == 0)
				{
					searchResult = searchPosition;
					return;
				}

				long index = -1;

				if(searchDirection == SearchDirection.Forward)
				{
					bool d = false;

					// A selection search never starts before the selection, and never runs past
					// lastSelectedByte + 1.
					if(firstSelectedByte > searchPosition)
					{
						searchPosition = firstSelectedByte;
					}
					while(!d)
					{
						if(searchPosition > lastSelectedByte + 1)
							break;

						if(SearchProcess != null)
						{
							// The flag starts true and a handler sets it to false to stop. The
							// search then keeps its position unchanged.
							bool CanceledSearch = true;
							float from = (float)(searchPosition - firstSelectedByte);
							float range = (float)(lastSelectedByte + 1 - firstSelectedByte);

							SearchProcess(this,Convert.ToInt32((from * 100.0F)/range), ref CanceledSearch);

							if(!CanceledSearch)
							{
								cancel = true;
								break;
							}
						}
						
						long SearchBufferBegin = searchPosition;
						long SearchBufferEnd = SearchBufferBegin + searchbufferlength;
						
						if(SearchBufferEnd > lastSelectedByte + 1)
						{
							SearchBufferEnd = lastSelectedByte + 1;
							d = true;
						}
						searchBuffer = Reader.Read(SearchBufferBegin, (int)(SearchBufferEnd - SearchBufferBegin));

						StringBuilder sb = new StringBuilder((int)(SearchBufferEnd - SearchBufferBegin));
						sb.Append(
							encoding.GetChars(searchBuffer,0,(int)(SearchBufferEnd -
							                                       SearchBufferBegin)));
						
						string data = sb.ToString();

						if (MatchCase)
						{
							index = data.IndexOf(searchString);
						}
						else
						{
							index = data.ToLower().IndexOf(searchString.ToLower());
						}

						if(index == -1)
						{
							if( SearchBufferEnd < (lastSelectedByte + 1) )
							{
								long SearchBufferBegin2 = SearchBufferEnd - searchBytesLength;
								// Same boundary window as the whole-stream search, but it stops at
								// the selection's end (lastSelectedByte + 1) rather than at
								// Length.
								long SearchBufferEnd2 = SearchBufferEnd + searchBytesLength;
						
								if(SearchBufferEnd2 > lastSelectedByte + 1)
								{
									SearchBufferEnd2 = lastSelectedByte + 1;
								}
								byte [] temp = new byte[SearchBufferEnd2 - SearchBufferBegin2];
								temp = Reader.Read(SearchBufferBegin2, (int)(SearchBufferEnd2 - SearchBufferBegin2));
								sb = new StringBuilder((int)(SearchBufferEnd2 - SearchBufferBegin2));
								sb.Append(
									encoding.GetChars(temp,0,(int)(SearchBufferEnd2 -
									                               SearchBufferBegin2)));
						
								data = sb.ToString();

								if (MatchCase)
								{
									index = data.IndexOf(searchString);
								}
								else
								{
									index = data.ToLower().IndexOf(searchString.ToLower());
								}

								if(index != -1)
								{
									index = SearchBufferBegin2 + index*(searchBytesLength/searchString.Length);
									break;
								}
							}
							
							searchPosition += searchbufferlength;
							continue;
						}
						else
						{
							index = SearchBufferBegin + index*(searchBytesLength/searchString.Length);
						}
						break;
					}
				}
				else if(searchDirection == SearchDirection.Backward)
				{
					bool d = false;

					if(searchPosition > lastSelectedByte + 1)
					{
						searchPosition = lastSelectedByte + 1;
					}
					while(!d)
					{
						if(searchPosition < firstSelectedByte)
							break;

						if(SearchProcess != null)
						{
							bool CanceledSearch = true;
							float from = (float)(lastSelectedByte + 1 - searchPosition);
							float range = (float)(lastSelectedByte + 1 - firstSelectedByte);

							SearchProcess(this,Convert.ToInt32((from * 100.0F)/range), ref CanceledSearch);
							if(!CanceledSearch)
							{
								cancel = true;
								break;
							}
						}
						
						long SearchBufferEnd = searchPosition;
						long SearchBufferBegin = SearchBufferEnd - searchbufferlength;

						if(SearchBufferBegin < firstSelectedByte)
						{
							SearchBufferBegin = firstSelectedByte;
							d = true;
						}

						long sbuffsize = Math.Min(SearchBufferEnd - SearchBufferBegin + 1, searchbufferlength);
						
						searchBuffer = Reader.Read(SearchBufferBegin, (int)sbuffsize);

						StringBuilder sb = new StringBuilder((int)sbuffsize);
						sb.Append(
							encoding.GetChars(searchBuffer,0,(int)sbuffsize));
						
						string data = sb.ToString();

						if (MatchCase)
						{
							index = data.LastIndexOf(searchString);
						}
						else
						{
							index = data.ToLower().LastIndexOf(searchString.ToLower());
						}

						if(index == -1)
						{
							if( SearchBufferBegin > 0 )
							{
								// This is the backward boundary window inside the selection. Its
								// start is clamped to firstSelectedByte rather than 0.
								long SearchBufferBegin2 = SearchBufferBegin - searchBytesLength;
								long SearchBufferEnd2 = SearchBufferBegin + searchBytesLength;
						
								if(SearchBufferBegin2 < firstSelectedByte)
								{
									SearchBufferBegin2 = firstSelectedByte;
								}
								byte [] temp = new byte[SearchBufferEnd2 - SearchBufferBegin2];
								temp = Reader.Read(SearchBufferBegin2, (int)(SearchBufferEnd2 - SearchBufferBegin2));
								sb = new StringBuilder((int)(SearchBufferEnd2 - SearchBufferBegin2));
								sb.Append(
									encoding.GetChars(temp,0,(int)(SearchBufferEnd2 -
									                               SearchBufferBegin2)));
						
								data = sb.ToString();

								if (MatchCase)
								{
									index = data.LastIndexOf(searchString);
								}
								else
								{
									index = data.ToLower().LastIndexOf(searchString.ToLower());
								}

								if(index != -1)
								{
									index = SearchBufferBegin2 + index*(searchBytesLength/searchString.Length);
									break;
								}
							}

							searchPosition -= searchbufferlength;
							continue;
						}
						else
						{
							index = SearchBufferBegin + index*(searchBytesLength/searchString.Length);
						}
						break;
					}
				}

				if(!cancel)
				{
					if( index == -1 )
					{
						if(searchDirection == SearchDirection.Forward)
						{
							searchPosition = lastSelectedByte + 1;
						}
						else
						{
							searchPosition = firstSelectedByte;
						}
					}
					else if(searchDirection == SearchDirection.Forward)
					{
						searchPosition = index + searchBytesLength;
					}
					else
					{
						searchPosition = index - searchBytesLength;
						
						if(searchPosition < 0)
							searchPosition = 0;
					}
				}
				
				searchResult = index;                
			}
			catch(ThreadAbortException ex)
			{
				OnExceptionRaise(ex);
			}
			catch(Exception ex)
			{
				searchResult = -1;
				if (ExceptionRaise != null)
					OnExceptionRaise(ex);
			}
			finally
			{
				if(SearchProcess != null)
				{
					bool cancel = false;
					// Progress here is measured within the selection. For example, with a
					// selection 100..199 and position 150, it is 50.
					float from = (float)(searchPosition-firstSelectedByte);
					float range = (float)(lastSelectedByte + 1 - firstSelectedByte);
					if( searchDirection == SearchDirection.Backward )
					{
						from = (float)(lastSelectedByte + 1 - searchPosition);
					}

					SearchProcess(this,Convert.ToInt32((from * 100.0F)/range), ref cancel);
				}
			}
		}

		/// <summary>
		/// Highlights text between 'first' and 'last' bytes including those
		/// </summary>
		/// <param name="first">Index of the first byte selected</param>
		/// <param name="last">Index of the last byte selected</param>
		/// <remarks>
		/// Also ensures that highlight is visible. If 'Reader' property
		/// stream is utf-16, then the positions are shifted by one
		/// </remarks>
		public void SelectText(long first, long last)
		{
			// A complete UTF-16 reader shifts both ends by one byte before selecting.
			if(Reader.IsCompleteUTF16)
			{
				SelectTextProc(first+1,last+1);
			}
			else
			{
				SelectTextProc(first,last);
			}
		}


		///<summary>
		///Selects the text between 'first' and 'last' and scrolls to it
		///</summary>
		///<param name="first">Index of the first byte selected</param>
		///<param name="last">Index of the last byte selected</param>
		public void SelectTextProc(long first, long last)
		{            
			// The view scrolls only when the first byte's line exists and that byte is off screen.
			// A selection already in view is left where it is.
			if (first / bytesInLine < linesCount && first / bytesInLine > -1)
			{
				if (first > lastVisibleByte || first < firstVisibleByte)
				{
					VScrollBar.Value = first / bytesInLine;
				}	
			}
			 
			firstSelectedByte = first;
			lastSelectedByte = last;
			ChangeDrawWindow();
			Refresh();
			OnSelectionChanged();
		}
        private void UpdateScrollPosition(long first)
        {
            if (first / bytesInLine < linesCount && first / bytesInLine > -1)
            {
                VScrollBar.Value = first / bytesInLine;
            }
            ChangeDrawWindow();
            Refresh();
        }
		#region Properties

		// основное для поиска и т.п.

		public void MoveSearchPositionToBegin()
		{
			if(StreamIsOk)
			{
				searchPosition = 0;
				searchIndex = -1;
			}
		}

		public void MoveSearchPositionToEnd()
		{
			if(StreamIsOk)
			{
				// Search positions at the end use the last byte, and the index at table.Count
				// makes the next backward step wrap to the last match.
				searchPosition = Length - 1;
				searchIndex = table.Count;
			}
		}

		public void ApplySearchResults(StreamTextView view)
		{
			// The other view gets this same list object, not a copy, so later changes show in
			// both.
			view.table = this.table;
			view.Refresh();
		}

		public SearchDirection Direction
		{
			get
			{
				return searchDirection;
			}
			set
			{
				if(searchDirection != value)
				{
					searchDirection = value;
					if(searchDirection == SearchDirection.Backward)
					{
						// Switching direction moves the start two bytes, one UTF-16 char, the new
						// way, clamped to 0..Length.
						searchPosition -= 2;
						if(searchPosition < 0)
						{
							searchPosition = 0;
						}
						searchUp = true;
					}
					else
					{
						searchPosition += 2;
						if(searchPosition > Length)
						{
							searchPosition = Length;
						}
						searchUp = false;
					}
				}
			}
		}

		/// <summary>
		/// The current position in the stream, set only by Go To function
		/// and used as the next starting position in Find Next
		/// </summary>
		public long SearchPosition
		{
			get
			{
				return searchPosition;
			}
			set
			{
				if (!StreamIsOk)
				{
					searchPosition = 0;
					return;
				}
				
				// The position is clamped to 0..Length - 1.
				searchPosition = (int)value;

				if(searchPosition < 0)
				{
					searchPosition = 0;
				}
				if(searchPosition > Length - 1)
				{
					searchPosition = Length - 1;
				}							
			}
		}

		/// <summary>
		/// The result of the most recent search (byte position)
		/// </summary>
		public long SearchResult
		{
			get
			{
				return searchResult;
			}
		}

		public EncodingItem[] Encodings
		{
			get
			{
				return encodings;
			}
			set
			{
				encodings  = value;
				UpdateEncodingMenuItems(encodings);
			}    
		}

		public bool SearchUp
		{
			// Changing direction makes the current hit the new cycle start. A reversed walk then
			// reports ENDFILE when it comes back here, not at the old start.
			set { if (!this.searchUp.Equals(value)) { this.beginSearchIndex = searchIndex; } this.searchUp = value; }
			get { return this.searchUp; }
		}

		public bool MatchWholeWord
		{
			get { return matchWholeWord; }
			set { matchWholeWord = value; }
		}

		public TypeSearch TypeSearch
		{
			get { return typeSearch; }
			set { typeSearch = value; }
		}

		#endregion

		#region Transformation with Nibble|Byte|Line|Char numbers
		/// <summary>
		/// Moves the main text view window so that it is positioned on the given selection
		/// </summary>
		/// <param name="first">Index of the first character selected</param>
		/// <param name="last">Index of the last character selected</param>
		public void SelectBytes(int first, int last)
		{
			SelectTextProc(ConvertNByteTONSymbol(first),ConvertNByteTONSymbol(last));			
		}

		/// <summary>
		/// Get the byte count in the one char
		/// </summary>
		private long ByteCountInChar
		{
			get
			{
				long res = 2;
				return res;
			}
		}

		/// <summary>
		/// Convert the N symbol to the N byte in the stream
		/// </summary>
		private long ConvertNSymbolTONByte(long NSymbol)
		{
			if (buffer.Length == 0)
				return 0;
			
			return (NSymbol * ByteCountInChar);
		}

		/// <summary>
		/// Convert the N byte to the N symbol in the stream
		/// </summary>
		private long ConvertNByteTONSymbol(long NByte)
		{
			if (Length == 0)
				return 0;
			
			return (NByte / ByteCountInChar);
		}
		#endregion

		/// <summary>
		/// Number of first selected byte in the stream (symbol)
		/// </summary>
		public virtual long FirstSelectedNumberByte
		{
			get { return firstSelectedByte; }
		}

		/// <summary>
		/// Number of last selected byte in the stream (symbol)
		/// </summary>
		public virtual long LastSelectedNumberByte
		{
			get { return lastSelectedByte; }
		}

		/// <summary>
		/// Index of the first highlighted byte (if nothing is highlighted ) and
		/// then same as cursor position are current (property also for get/set) ( return / set
		/// </summary>
		public virtual long FirstSelectedByte
		{
			get
			{
				if (firstSelectedByte > lastSelectedByte)
				{
					long tmp = firstSelectedByte;
					firstSelectedByte = lastSelectedByte;
					lastSelectedByte = tmp;
				}
				return firstSelectedByte;
			}
			set
			{
				firstSelectedByte = value;
			}
		}


		/// <summary>
		/// Index of the last highlighted byte (low bound of highlighted text)
		/// </summary>
		public virtual long LastSelectedByte
		{
			get
			{
				if (firstSelectedByte > lastSelectedByte)
				{
					long tmp = firstSelectedByte;
					firstSelectedByte = lastSelectedByte;
					lastSelectedByte = tmp;
				}
				return lastSelectedByte;
			}
			set
			{
				lastSelectedByte = value;
			}
		}

		/// <summary>
		/// Gets or sets the index of the first byte visible in the control
		/// </summary>
		public long FirstVisibleByte
		{
			get
			{
				return firstVisibleByte;
			}
			set
			{
				firstVisibleByte = value;
                UpdateScrollPosition(value);
			}
		}

		/// <summary>
		/// Gets the index of the last byte visible in the control
		/// </summary>
		public long LastVisibleByte
		{
			get { return lastVisibleByte; }
		}

		/// <summary>
		/// Length of the stream loaded
		/// </summary>
		public long Length
		{
			get
			{
				if (Reader == null) return 0;

				long retval;
				lock (Reader)
				{
					retval = Reader.Length;
				}
				return retval;
			}
		}

		/// <summary>
		/// Get char in position 'i' of buffer of bytes
		/// </summary>
		public int this[long i]
		{
			get
			{
				return (int) (i - firstVisibleByte);
			}
		}

		#region Colors

		/// <summary>
		/// Gets or sets the text color 
		/// </summary>
		public Color CharColor
		{
			get { return charColor; }
			set 
			{
				if (charColor != value)
				{
					charColor = value;
					charBrush = new SolidBrush(value);
					Refresh();
				}
			}
		}

		/// <summary>
		/// Gets or sets the backgrround colof of the left margin
		/// </summary>
		public Color BackColor
		{
			get { return backColor; }
			set
			{
				if (backColor != value)
				{
					backColor = value;
					backBrush = new SolidBrush(value);
					Refresh();
				}
			}
		}

		/// <summary>
		/// Gets or sets the selected text color
		/// </summary>
		public Color SelectionCharColor
		{
			get { return selectionCharColor; }
			set
			{
				if (selectionCharColor != value)
				{
					selectionCharColor = value;
					selectionCharBrush = new SolidBrush(value);
					Refresh();
				}
			}
		}

		/// <summary>
		/// Gets or sets the selection background color
		/// </summary>
		public Color SelectionBackColor
		{
			get { return selectionBackColor; }
			set
			{
				if (selectionBackColor != value)
				{
					selectionBackColor = value;
					selectionBackBrush = new SolidBrush(value);
					Refresh();
				}
			}
		}

		/// <summary>
		/// Gets or sets the highlight background color
		/// </summary>
		public Color HighlightBackColor
		{
			get { return highlightBackColor; }
			set
			{
				if (highlightBackColor != value)
				{
					highlightBackColor = value;
					highlightBackBrush = new SolidBrush(value);
					Refresh();
				}
			}
		}

		/// <summary>
		/// Gets or sets the highlighted text color
		/// </summary>
		public Color HightlightCharColor
		{
			get { return highlightCharColor; }
			set
			{
				if (highlightCharColor != value)
				{
					highlightCharColor = value;
					highlightCharBrush = new SolidBrush(value);
					Refresh();
				}
			}
		}
		#endregion
	}
}

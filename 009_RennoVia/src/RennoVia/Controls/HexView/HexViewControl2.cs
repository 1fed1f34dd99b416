/*
 * Displays the contents of a readable, seekable Stream as a hex dump with a position column, a hex
 * column and a text column. The user can select bytes with the mouse or the arrow keys and copy
 * them as text, UTF-16 or hex. The nested BinaryManager holds only a window of the stream: when
 * the base raises verticalScrollBarChanged, or the control is resized or given a new Stream, it
 * reads binaryCharsCount bytes per visible line from the top line and repaints. OnPaint renders
 * into an offscreen bitmap through drawText and drawString, which picks a one-, two- or four-byte
 * layout from BytesView. Mouse handlers turn pixels into character numbers, then into a 1-based
 * column and line, and finally into byte indexes, while the copy commands read the selected range
 * straight from the stream.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel.Design.Serialization;
using System.IO;
using RennoVia.Controls.TextRange;

namespace RennoVia.Controls.HexView
{
    /// <summary>
    /// Layout of the hex column: one byte per group, two bytes shown as a 16-bit value, or four
    /// bytes per group. The choice also decides how clicks map to bytes and whether a text column
    /// is drawn at all.
    /// </summary>
    public enum BytesView : int { OneByte, TwoBytes, FourBytes };
    /// <summary>
    /// Direction in which doUnicodeFixOffset moves a selection edge that is not on a two-byte
    /// boundary; the underlying values -1 and +1 are added directly to byte indexes.
    /// </summary>
    public enum UnicodeFixOffset : int { ToLeft = -1, ToRight = 1 };

    public class HexViewControl2 : TextRangeControl2
    {
        /// <summary>
        /// The array is passed by ref, so a handler can replace the array the caller holds.
        /// </summary>
        public delegate void HexViewDataChangeDelegate(ref byte[] bData);
        
        /// <summary>
        /// Width in characters of the position column; isPosition treats columns 1 up to this value
        /// as that column, and countingCharsInLine adds it to the full line width.
        /// </summary>
        private const int positionCharsCount = 12;
        /// <summary>
        /// Gap between the hex and text columns: CoordsInBinary, isBinary and numInBinary add it to
        /// the text column start, and the renderers also add it as a pixel offset to the left edge
        /// of everything they draw.
        /// </summary>
        private const int firstMarginLength = 2;
        /// <summary>
        /// Counted only in the total line width charsInLine2.
        /// </summary>
        private const int secondMarginLength = 2;
        /// <summary>
        /// Every index conversion divides by this value or takes the remainder, so byte n sits on
        /// line n / 16 at column n % 16 with the default; BytesView requires it to divide by 2 or
        /// by 4.
        /// </summary>
        private int binaryCharsCount = 16; //Количество байт на строке(для случая UnicodeFixOffsetMode - Hex)
        /// <summary>
        /// Stride used by CoordsInHex and by one-byte hit testing in numInBinary.
        /// </summary>
        private const int hexChars = 3; //В режиме Hex один байт = двум Hex-цифрам + 1 пробел
        /// <summary>
        /// Size of the BinaryManager window buffer; BuildBinary reads binaryCharsCount *
        /// visibleLinesCount bytes into it, so at 16 bytes per line it holds 625 lines.
        /// </summary>
        private int binarysize = 10000;
        /// <summary>
        /// Copied from binaryCharsCount in the constructor and passed to the base as both the
        /// minimum and the maximum characters per line.
        /// </summary>
        private int sumCharsCount;
        
        /// <summary>
        /// Raised through DataChange.
        /// </summary>
        public event HexViewDataChangeDelegate HexViewDataChanged;

        /// <summary>
        /// While true, writes through the FirstSelectedChar and LastSelectedChar properties are
        /// dropped; code that assigns the firstSelectedChar and lastSelectedChar fields directly is
        /// not affected.
        /// </summary>
        private bool freeze = false;
        /// <summary>
        /// BuildBinary clears this during its stream read; OnPaint draws only the plain window
        /// background while it is false.
        /// </summary>
        private bool candraw = true;

        private BytesView bytesview = BytesView.OneByte;

        private UnicodeFixOffset unicodefixoffset = UnicodeFixOffset.ToLeft;

        /// <summary>
        /// Standart compares raw character numbers in GetCharBrushes; Hex compares byte indexes
        /// found by numInBinary and is the mode the constructor sets.
        /// </summary>
        private enum SelectionType { Standart, Hex };
        /// <summary>
        /// Column in which a mouse drag started. OnMouseDown sets it, OnMouseMove and OnMouseUp
        /// consult it, and every mouse-up resets it to None, so a drag extends only while the
        /// pointer stays in its starting column.
        /// </summary>
        private enum NowSelection { None, Hex, Binary, Position };
        
        private SelectionType selectType = SelectionType.Hex;
        private NowSelection nowSelectType = NowSelection.None;

        /// <summary>
        /// Window onto the stream; public, and its implicit conversion hands out the buffer array
        /// itself.
        /// </summary>
        public BinaryManager binary;

        /// <summary>
        /// Used as a marker. GetCharBrushes gives a line's position cell this fore colour when the
        /// line lies in the selected line range, and drawString1, 2 and 4 test the brush colour
        /// against it to paint the whole line as selected.
        /// </summary>
        private Color HighlightSelectionColor = Color.Red;
        /// <summary>
        /// Lines of the position-column drag anchor and of its current end. The value -1 means no
        /// line selection, which makes the line range check in GetCharBrushes fail for every line.
        /// </summary>
        private int firstSelectedLine = -1;
        private int lastSelectedLine = -1;
        
        /// <summary>
        /// Two arrays filled with spaces by BuildMargins.
        /// </summary>
        private byte[] firstMarginBytes;
        private byte[] secondMarginBytes;
        /// <summary>
        /// Largest character number getCharNumber returns; countingCharsInLine sets it to the start
        /// of the line after the last complete line.
        /// </summary>
        private int charslastvisible;
        /// <summary>
        /// Full line width in characters: the position column, the hex column, the text column and
        /// both margins. In one-byte mode this is 12 + 50 + 16 + 2 + 2 = 82.
        /// </summary>
        private int charsInLine2;

        /// <summary>
        /// Column and line of the first and last selected byte, recomputed by drawString1 on every
        /// draw; drawString2 and drawString4 use locals with the same names instead.
        /// </summary>
        private int minx;
        private int miny;
        private int maxx;
        private int maxy;

        private Color positionColor = Color.DarkGray;
        private Color positionBackgroundColor = Color.White;

        /// <summary>
        /// Fixes the line width for the base, builds the margins and then creates the
        /// BinaryManager, whose constructor subscribes to this control's vertical scroll event so
        /// later scroll changes reload the buffer. The selection starts empty at -1.
        /// </summary>
        public HexViewControl2()
        {
            sumCharsCount = binaryCharsCount;

            MinCharsInLine = sumCharsCount; //Минимальное количество символов в строке
            MaxCharsInLine = sumCharsCount; //Максимальное количество символов в строке

            BuildMargins();

            binary = new BinaryManager(binarysize, this);
            
            selectType = SelectionType.Hex;
            blockFlag = true;
            firstSelectedChar = -1;
            lastSelectedChar = -1;
        }

        /// <summary>
        /// Closes the current stream, if one is set, before the base disposal.
        /// </summary>
        public void Dispose()
        {
            if (stream != null)
                stream.Close();

            base.Dispose();
        }

        /// <summary>
        /// Invokes HexViewDataChanged when a handler is attached; because b is passed by ref, an
        /// array a handler assigns becomes the caller's array.
        /// </summary>
        protected void DataChange(ref byte[] b)
        {
            if (HexViewDataChanged != null)
                HexViewDataChanged(ref b);
        }

        /// <summary>
        /// Setting Text empties the base content and then appends the new value through the base
        /// addText; reading returns the base text unchanged.
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                clear();
                addText(value);
            }
        }

        private bool bigsymbols = false;
        /// <summary>
        /// Switches getHex between upper- and lower-case digits and repaints, which affects both
        /// the position labels and the hex column; for example 0xab is shown as "AB" when true.
        /// </summary>
        public bool BigSymbols
        {
            set
            {
                bigsymbols = value;
                Refresh();
            }
            get 
            {
                return bigsymbols;
            }
        }
        /// <summary>
        /// Width in characters of the hex column for the current BytesView. With 16 bytes per line:
        /// one-byte mode gives 16 * 3 + 2 = 50, where the extra 2 is the gap between the halves;
        /// two-byte mode gives 8 * 5 = 40; four-byte mode gives 4 * 9 = 36.
        /// </summary>
        public int hexCharsCount
        {
            get
            {
                switch (bytesview)
                {
                    case BytesView.OneByte:
                        return binaryCharsCount * hexChars + 2;
                    case BytesView.TwoBytes:
                        return (binaryCharsCount / 2) * (2 * 2 + 1);
                    case BytesView.FourBytes:
                        return (binaryCharsCount / 4) * (4 * 2 + 1);
                }
                // Reached only for a BytesView value outside the three named ones.
                throw new BytesViewException();
            }
        }

        /// <summary>
        /// GetCharBrushes uses this for cells in the position column; setting it does not repaint.
        /// </summary>
        public virtual Color PositionColor //Позиция - цвет текста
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
        /// <summary>
        /// GetCharBrushes uses this as the background of position cells; setting it does not
        /// repaint.
        /// </summary>
        public virtual Color PositionBackgroundColor //Позиция - цвет фона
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

        /// <summary>
        /// Passes straight to the base selectRegion.
        /// </summary>
        public virtual void OnSelect(int pos, int len)
        {
            selectRegion(pos, len);
        }

        /// <summary>
        /// Passes straight to the base find.
        /// </summary>
        public virtual void OnGoToSelect(int pos, int len)
        {
            find(pos, len);
        }
        
        /// <summary>
        /// Writes are dropped while freeze is set; reads return the base value.
        /// </summary>
        public override int FirstSelectedChar { 
            get
            {
                return base.FirstSelectedChar;
            }
            set
            {
                if (!freeze)
                    base.FirstSelectedChar = value;
            }
        }
        
        /// <summary>
        /// Reads are clamped to the last byte of the data, so a stored index past the end reports
        /// binary.Length - 1, for example 99 for a 100-byte stream, and -1 for an empty one.
        /// </summary>
        public override int LastSelectedChar {
            get
            {
                return Math.Min(base.LastSelectedChar, binary.Length - 1);
            }
            set
            {
                
                if (!freeze)
                    base.LastSelectedChar = value;
            }
        }

        #region HexViewSettings
               
        /// <summary>
        /// Setting the current mode again only repaints. Validation runs before the field changes,
        /// so a throw leaves the mode as it was. Two-byte mode first aligns the selection to
        /// two-byte boundaries, and that alignment stays even if the divisibility check then
        /// throws.
        /// </summary>
        public BytesView BytesView
        {
            get
            {
                return bytesview;
            }
            set
            {
                if (bytesview == value)
                {
                    Refresh();
                    return;
                }
                switch (value)
                {
                    case BytesView.TwoBytes:
                        doUnicodeFixOffset();
                        if (binaryCharsCount % 2 != 0)
                            throw new BytesViewException("To switch two bytes mode binary chars count must be divisible by 2");
                        break;
                    case BytesView.FourBytes:
                        if (binaryCharsCount % 4 != 0)
                            throw new BytesViewException("To switch four bytes mode binary chars count must be divisible by 4");
                        break;
                    // Values outside the enum fall here.
                    default:
                        throw new BytesViewException();
                    case BytesView.OneByte:
                        break;
                }
                bytesview = value;
                Refresh();
            }
        }       
        
        /// <summary>
        /// Only -1 and 1 are accepted, because an enum variable can hold any int. After the value
        /// is stored, the current selection is realigned at once.
        /// </summary>
        public UnicodeFixOffset UnicodeFixOffset
        {
            get
            {
                return unicodefixoffset;
            }
            set
            {
                if(((int)value != 1) && ((int)value != -1))
                    throw new HexViewException("Wrong hex view unicode offset");
                unicodefixoffset = value;
                doUnicodeFixOffset();
            }
        }
        #endregion
        /// <summary>
        /// Builds the right-click menu that OnMouseDown shows: copy as text, as UTF-16 and as hex,
        /// then select all, with separators between groups. The last item has no Click handler.
        /// </summary>
        protected override void InitContextMenu()
        {
            // 
            // copyItem
            // 
            this.copyItem = new System.Windows.Forms.MenuItem();
            this.copyItem.Text = "Copy text";
            this.copyItem.Index = 0;
            this.copyItem.Click += new System.EventHandler(this.copyItemClick);

            this.copyUnicode = new System.Windows.Forms.MenuItem();
            this.copyUnicode.Text = "Copy unicode";
            this.copyUnicode.Index = 1;
            this.copyUnicode.Click += new System.EventHandler(this.copyUnicodeClick);

            this.copyHex = new System.Windows.Forms.MenuItem();
            this.copyHex.Text = "Copy hex";
            this.copyHex.Index = 2;
            this.copyHex.Click += new System.EventHandler(this.copyHexClick);
            // 
            // selectAllItem
            // 
            this.selectAllItem = new System.Windows.Forms.MenuItem();
            this.selectAllItem.Text = "Select All...";
            this.selectAllItem.Index = 3;
            this.selectAllItem.Click += new System.EventHandler(this.selectAllClick);
            // 
            // contextMenu
            // 
            this.contextMenu.MenuItems.Add(copyItem);
            this.contextMenu.MenuItems.Add(copyUnicode);
            this.contextMenu.MenuItems.Add(copyHex);
            this.contextMenu.MenuItems.Add(new MenuItem("-"));
            this.contextMenu.MenuItems.Add(selectAllItem);
            this.contextMenu.MenuItems.Add(new MenuItem("-"));
            this.contextMenu.MenuItems.Add(new MenuItem("Cansel"));
        }
        protected MenuItem copyUnicode;
        protected MenuItem copyHex;

        protected MenuItem canselItem;

        /// <summary>
        /// Snaps the selection to whole UTF-16 code units, so the first byte is even and the last
        /// is odd. An odd first edge or an even last edge is moved by the offset: with ToLeft, 3..6
        /// becomes 2..5, and with ToRight it becomes 4..7. Nothing happens when either end is -1.
        /// </summary>
        private void doUnicodeFixOffset()
        {
            int min = Math.Min(FirstSelectedChar, LastSelectedChar);
            int max = Math.Max(FirstSelectedChar, LastSelectedChar);
            if(min!=-1&&max!=-1)
            {
                // Writes the fields directly in ascending order, which bypasses the property
                // setters and freeze.
                firstSelectedChar = min;
                lastSelectedChar = max;

                int offset = (int)unicodefixoffset;
                if (firstSelectedChar % 2 == 1)
                {
                    firstSelectedChar += offset;
                }
                if (lastSelectedChar % 2 == 0)
                {
                    lastSelectedChar += offset;
                }
                
                if (firstSelectedChar < 0 )
                    firstSelectedChar = 0;
                // The end is kept inside the data. If clamping leaves it even, it is pulled back
                // one more so it stays odd: with 9 bytes, an end of 9 becomes 8 and then 7.
                if (lastSelectedChar >= binary.Length)
                {
                    lastSelectedChar = binary.Length - 1;
                    if (lastSelectedChar % 2 == 0)
                        lastSelectedChar--;
                }
                // Repaints only when a selection existed.
                Refresh();
            }
        }

        /// <summary>
        /// Copies the selection as ASCII text. Bytes are read from the stream rather than from the
        /// window buffer, so a selection longer than the visible lines is copied whole; the end is
        /// clamped to the last byte of the stream.
        /// </summary>
        public override void copyToClipboard()
        {
            if (!binary.canwork())
                return;
            int min = Math.Min(FirstSelectedChar, LastSelectedChar);
            int max = Math.Min(Math.Max(FirstSelectedChar, LastSelectedChar), (int)stream.Length - 1);
            if (min!=-1&&max!=-1)
            {
                byte[] b = new byte[max - min + 1];
                stream.Seek(min, SeekOrigin.Begin);
                stream.Read(b, 0, max - min + 1);
                
                // Bytes outside 32..127 become '.', the same test getBinaryString uses for the
                // text column.
                for (int i = 0; i < b.Length; i++)
                    if (b[i] > 127 || b[i] < 32)
                        b[i] = (byte)'.';
                string s = (new System.Text.ASCIIEncoding()).GetString(b,0,b.Length);

                Clipboard.SetDataObject(s);
            }
        }

        /// <summary>
        /// Realigns the selection to two-byte units first, which also changes the visible
        /// selection. It then decodes the selected bytes as UTF-16 little-endian (Encoding.Unicode)
        /// and puts the string on the clipboard.
        /// </summary>
        protected void copyUnicodeClick(Object sender, EventArgs e)
        {
            if (!binary.canwork())
                return;
            
            doUnicodeFixOffset();
            
            int min = Math.Min(FirstSelectedChar, LastSelectedChar);
            int max = Math.Min(Math.Max(FirstSelectedChar, LastSelectedChar), (int)stream.Length - 1);
            if (min!=-1&&max!=-1)
            {
                byte[] b = new byte[max - min + 1];
                stream.Seek(min, SeekOrigin.Begin);
                stream.Read(b, 0, max - min + 1);
                
                StringBuilder sb = new StringBuilder();
                sb.Append(Encoding.Unicode.GetChars(b));
                string s = sb.ToString();
                Clipboard.SetDataObject(s);
            }
        }

        /// <summary>
        /// Copies the selected bytes as hex text in the current BytesView. The second argument
        /// counts the bytes left before the next file offset divisible by 4: a start of 6 gives 2
        /// and a start of 8 gives a full 4. Four-byte groups in the copy therefore line up with the
        /// file's four-byte boundaries.
        /// </summary>
        protected void copyHexClick(Object sender, EventArgs e)
        {
            if (!binary.canwork())
                return;

            int min = Math.Min(FirstSelectedChar, LastSelectedChar);
            int max = Math.Min(Math.Max(FirstSelectedChar, LastSelectedChar), (int)stream.Length - 1);
            if (min!=-1&&max!=-1)
            {
                byte[] b = new byte[max - min + 1];
                stream.Seek(min, SeekOrigin.Begin);
                stream.Read(b, 0, max - min + 1);
                string s = getHexBytesS(b, 4 - min % 4);
                Clipboard.SetDataObject(s);
            }
        }
        
        /// <summary>
        /// Selects from byte 0 to the last byte through the properties, so freeze applies.
        /// </summary>
        public override void selectAll()
        {
            FirstSelectedChar = 0;
            LastSelectedChar = binary.Length - 1;
            Refresh();
        }
        #region Binary Manager
        /// <summary>
        /// Paints the client area white directly on the window, then asks for a normal repaint.
        /// </summary>
        public void ClearScreen()
        {
            Graphics graph = Graphics.FromHwnd(this.Handle);
            graph.FillRectangle(new SolidBrush(Color.White), this.ClientRectangle);
            Refresh();
        }
        /// <summary>
        /// Holds the bytes of the visible lines. Buffer index 0 matches the control's
        /// firstVisibleChar, which findFirstVisibleChar sets to the scroll value times
        /// binaryCharsCount, the same offset hv_verticalScrollBarChanged reads from. Length is the
        /// length of the whole stream, not the number of buffered bytes.
        /// </summary>
        public class BinaryManager
        {
            /// <summary>
            /// Allocated once at the size given to the constructor and overwritten in place by each
            /// BuildBinary.
            /// </summary>
            private byte[] binary;
            /// <summary>
            /// Length of the whole stream, set by the Stream property; the renderers compare
            /// absolute indexes against it.
            /// </summary>
            private int binaryLength;
            HexViewControl2 hv;
            
            /// <summary>
            /// Subscribes to the control's vertical scroll event, so each scroll change reloads the
            /// buffer from the new top line.
            /// </summary>
            public BinaryManager(int size, HexViewControl2 _hv)
			{
				binary = new byte[size];
                hv = _hv;
                hv.verticalScrollBarChanged += new RennoVia.Controls.TextRange.TextRangeControl2.ScrollBarValueChanged(hv_verticalScrollBarChanged);
			}
			
			public byte this[int index] 
			{
				get 
				{ 
					return binary[Math.Min((index - hv.firstVisibleChar), binary.Length)]; 
				}
			}
            /// <summary>
            /// Returns the buffer position the indexer would read, so callers can copy ranges out
            /// of the buffer with Array.Copy.
            /// </summary>
            public int geti(int index)
            {
                return Math.Min((index - hv.firstVisibleChar), binary.Length);
            }
            public int Length
            {
                get
                {
                    return binaryLength;
                }
                set
                {
                    binaryLength = value;
                }
            }
			/// <summary>
			/// Lets the renderers pass the manager to Array.Copy and Encoding as a byte array; it
			/// returns the buffer array itself, not a copy.
			/// </summary>
			public static implicit operator byte[](BinaryManager bm)
			{
				return bm.binary;
			}
            /// <summary>
            /// Reads one screenful, binaryCharsCount * visibleLinesCount bytes, from absolute
            /// offset pos into the start of the buffer, then repaints. OnPaint draws no data while
            /// candraw is false.
            /// </summary>
            public void BuildBinary(int pos)
            {
                hv.candraw = false;
                hv.stream.Seek(pos, SeekOrigin.Begin);
                hv.stream.Read(binary, 0, hv.binaryCharsCount * hv.visibleLinesCount);
                hv.candraw = true;
                hv.Refresh();
            }

            /// <summary>
            /// Converts the new top line into a byte offset: a scroll value of 3 at 16 bytes per
            /// line reads from offset 48.
            /// </summary>
            void hv_verticalScrollBarChanged(int newValue)
            {
                BuildBinary(newValue * hv.binaryCharsCount);
            }
            /// <summary>
            /// Requires the stream to be set, readable and seekable; painting, copying and resizing
            /// do nothing with the data otherwise.
            /// </summary>
            public bool canwork()
            {
                return (hv.stream != null) && hv.stream.CanRead && hv.stream.CanSeek;
            }
		}
		Stream stream = null;
        /// <summary>
        /// The value must not be null, since its Length is read at once and cast to int as the data
        /// length. The setter then scrolls to the top and fills the buffer from offset 0.
        /// </summary>
        public Stream Stream
        {
            get
            {
                return stream;
            }
            set
            {
                stream = value;
                binary.Length = (int)stream.Length;
                // Calls the base scrollToPosition, not this class's override, which divides by
                // bytes per line.
                base.scrollToPosition(0);
                binary.BuildBinary(0);
            }
        }
        #endregion
        /// <summary>
        /// Builds the position label from "0x", the offset in hex left-padded with zeros to 8
        /// digits, and a colon. For example 416 gives "0x000001a0:", in upper case when BigSymbols
        /// is set.
        /// </summary>
        protected string getPositionString(int pos)
        {
            string prefix = "0x";
            string poststr = getHex(pos);
            string addstr = "00000000";
            string position=prefix + addstr.Substring(0, 8 - poststr.Length) + poststr + ":";
            return position;
        }
        /// <summary>
        /// Formats one line of bytes for the hex column and pads it with spaces to hexCharsCount.
        /// Every line then has the same width, so drawString1 can cut it into halves at fixed
        /// offsets.
        /// </summary>
        protected string getHexString(byte[] data)
        {
            string res="";
            string th;
            string th2="";
            switch (bytesview)
            {
                case BytesView.OneByte:
                    for (int i = 0; i < data.Length; i++)
                    {
                        // In one-byte mode, two spaces go in once the first half is written (8
                        // bytes * 3 = 24 characters at 16 per line). This gives the 24 + 2 + 24
                        // layout that x1 and x2 in drawString1 rely on.
                        if (res.Length == (binaryCharsCount / 2) * 3)
                            res += "  ";
                        // Convert.ToString gives no leading zero, so single digits are padded to
                        // keep two characters per byte.
                        th = getHex(data[i]);
                        if (th.Length == 1)
                            th = "0" + th;
                        res = res + th + " ";
                    }
                    break;
                case BytesView.TwoBytes:
                    // Each pair is written second byte first, as a little-endian 16-bit value:
                    // bytes 34 12 show as "1234 ".
                    for (int i = 0; i < data.Length / 2; i++)
                    {
                        th = getHex(data[2 * i]);
                        if (th.Length == 1)
                            th = "0" + th;
                        th2 = getHex(data[2 * i + 1]);
                        if (th2.Length == 1)
                            th2 = "0" + th2;
                        res = res + th2 + th + " ";
                    }
                    break;
                case BytesView.FourBytes:
                    // Four bytes are written in file order without swapping and then followed by
                    // one space, giving 9 characters per group.
                    for (int i = 0; i < data.Length / 4; i++)
                    {
                        th = getHex(data[4 * i]);
                        if (th.Length == 1)
                            th = "0" + th;
                        res = res + th;

                        th = getHex(data[4 * i + 1]);
                        if (th.Length == 1)
                            th = "0" + th;
                        res = res + th;

                        th = getHex(data[4 * i + 2]);
                        if (th.Length == 1)
                            th = "0" + th;
                        res = res + th;

                        th = getHex(data[4 * i + 3]);
                        if (th.Length == 1)
                            th = "0" + th;
                        res = res + th;

                        res = res + ' ';
                    }
                    break;
                default:
                    throw new BytesViewException();
            }
            // Pads short last lines so the column keeps its full width.
            while (res.Length < hexCharsCount)
                res += ' ';
            return res;
        }
        /// <summary>
        /// Builds the text column with one character per byte: bytes 32 through 127 become the
        /// character with the same code and all other bytes become '.'.
        /// </summary>
        protected string getBinaryString(byte[] data)
        {
            string res = "";
            for(int i=0; i<data.Length; i++)
            {
                if (data[i] < 32 || data[i] > 127)
                    res += '.';
                else
                    res += (char)data[i];
            }
            return res;
        }
        /// <summary>
        /// Returns the hex digits of b without leading zeros or prefix, cased by BigSymbols;
        /// callers add the zero padding.
        /// </summary>
        protected string getHex(int b)
        {
            string s = Convert.ToString(b, 16);
            if (bigsymbols)
                return s.ToUpper();
            else
                return s.ToLower();
        }
        /// <summary>
        /// Produces the same text as getHexString and returns it with one byte per character
        /// through getStrBytes.
        /// </summary>
        protected byte[] getHexBytes(byte[] data)
        {
            string res = "";
            string th;
            string th2 = "";
            switch (bytesview)
            {
                case BytesView.OneByte:
                    for (int i = 0; i < data.Length; i++)
                    {
                        if (res.Length == (binaryCharsCount / 2) * 3)
                            res += "  ";
                        th = getHex(data[i]);
                        if (th.Length == 1)
                            th = "0" + th;
                        res = res + th + " ";
                    }
                    break;
                case BytesView.TwoBytes:
                    for (int i = 0; i < data.Length / 2; i++)
                    {
                        th = getHex(data[2 * i]);
                        if (th.Length == 1)
                            th = "0" + th;
                        th2 = getHex(data[2 * i + 1]);
                        if (th2.Length == 1)
                            th2 = "0" + th2;
                        res = res + th2 + th + " ";
                    }
                    break;
                case BytesView.FourBytes:
                    for (int i = 0; i < data.Length / 4; i++)
                    {
                        th = getHex(data[4 * i]);
                        if (th.Length == 1)
                            th = "0" + th;
                        res = res + th;

                        th = getHex(data[4 * i + 1]);
                        if (th.Length == 1)
                            th = "0" + th;
                        res = res + th;

                        th = getHex(data[4 * i + 2]);
                        if (th.Length == 1)
                            th = "0" + th;
                        res = res + th;

                        th = getHex(data[4 * i + 3]);
                        if (th.Length == 1)
                            th = "0" + th;
                        res = res + th;

                        res = res + ' ';
                    }
                    break;
                default:
                    throw new BytesViewException();
            }
            while (res.Length < hexCharsCount)
                res += ' ';
            return getStrBytes(res);
        }
        /// <summary>
        /// Formats hex for the clipboard. Unlike getHexString, it inserts no gap between the two
        /// halves of a line and adds no padding; the one-byte and two-byte groups match the screen.
        /// </summary>
        protected string getHexBytesS(byte[] data, int prebytes)
        {
            string res = "";
            string th;
            string th2 = "";
            switch (bytesview)
            {
                case BytesView.OneByte:
                    for (int i = 0; i < data.Length; i++)
                    {
                        th = getHex(data[i]);
                        if (th.Length == 1)
                            th = "0" + th;
                        res = res + th + " ";
                    }
                    break;
                case BytesView.TwoBytes:
                    for (int i = 0; i < data.Length / 2; i++)
                    {
                        th = getHex(data[2 * i]);
                        if (th.Length == 1)
                            th = "0" + th;
                        th2 = getHex(data[2 * i + 1]);
                        if (th2.Length == 1)
                            th2 = "0" + th2;
                        res = res + th2 + th + " ";
                    }
                    break;
                case BytesView.FourBytes:
                    // Four-byte mode first writes prebytes bytes with no separator, then a space
                    // before each following group of up to four bytes, stopping wherever the data
                    // ends. For 10 bytes with prebytes 2, the result is 4 digits, a space, 8
                    // digits, a space and 8 digits.
                    int i1 = 0;
                   
                    for (i1 = 0; i1 < Math.Min(prebytes,data.Length); i1++)
                    {
                        th = getHex(data[i1]);
                        if (th.Length == 1)
                            th = "0" + th;
                        res = res + th;
                    }
                    // The inner increments step through a group; the loop's own increment then
                    // moves past the group's fourth byte.
                    for (; i1 < data.Length; i1++)
                    {
                        res = res + ' ';
                        th = getHex(data[i1]);
                        if (th.Length == 1)
                            th = "0" + th;
                        res = res + th;
                        i1++;
                        if (i1 >= data.Length)
                            break;

                        th = getHex(data[i1]);
                        if (th.Length == 1)
                            th = "0" + th;
                        res = res + th;
                        i1++;
                        if (i1 >= data.Length)
                            break;

                        th = getHex(data[i1]);
                        if (th.Length == 1)
                            th = "0" + th;
                        res = res + th;
                        i1++;
                        if (i1 >= data.Length)
                            break;

                        th = getHex(data[i1]);
                        if (th.Length == 1)
                            th = "0" + th;
                        res = res + th;
                    }
                    break;
                default:
                    throw new BytesViewException();
            }
            return res;
        }
        /// <summary>
        /// Builds the same label as getPositionString, with one byte per character.
        /// </summary>
        protected byte[] getPositionBytes(int pos)
        {
            string prefix = "0x";
            string poststr = getHex(pos);
            string addstr = "00000000";
            string position = prefix + addstr.Substring(0, 8 - poststr.Length) + poststr + ":";
            return getStrBytes(position);
        }
        /// <summary>
        /// Keeps the low 8 bits of each character; hex and position strings contain only ASCII
        /// characters, so nothing is lost for them.
        /// </summary>
        protected byte[] getStrBytes(string s)
        {
            byte[] b = new byte[s.Length];
            for (int i = 0; i < s.Length; i++)
                b[i] = (byte)s[i];
            return b;
        }
      
        /// <summary>
        /// Returns a new array holding b1 followed by b2; neither input is changed.
        /// </summary>
        protected byte[] sumBytes(byte[] b1, byte[] b2)
        {
            byte[] b3 = new byte[b1.Length + b2.Length];
            Array.Copy(b1, 0, b3, 0, b1.Length);
            Array.Copy(b2, 0, b3, b1.Length, b2.Length);
            return b3;
        }

        /// <summary>
        /// Overwrites b1 in place starting at pos, without shifting anything; Array.Copy throws if
        /// b2 does not fit after pos.
        /// </summary>
        protected void insertBytes(byte[] b1, int pos,byte[] b2)
        {
            Array.Copy(b2, 0, b1, pos, b2.Length);
        }

        /// <summary>
        /// Fills both margin arrays with space bytes.
        /// </summary>
        protected void BuildMargins()
        {
            firstMarginBytes = new byte[firstMarginLength];
            secondMarginBytes = new byte[secondMarginLength];
            for (int i = 0; i < firstMarginBytes.Length; i++)
                firstMarginBytes[i] = (byte)' ';
            for (int i = 0; i < secondMarginBytes.Length; i++)
                secondMarginBytes[i] = (byte)' ';
        }

        /// <summary>
        /// Delegates to the base.
        /// </summary>
        public override void clear()
        {
            base.clear();
        }

        /// <summary>
        /// Converts a mouse position in pixels into a character number in the full text grid, with
        /// charsInLine2 characters per row. Row and column inside the visible rectangle are shifted
        /// by the first visible row and column. Column 5 of the second visible row, with
        /// firstVisibleRow 10, firstVisibleColumn 0 and 82-character lines, gives 11 * 82 + 5 =
        /// 907. Positions after the data are capped at charslastvisible.
        /// </summary>
        protected override int getCharNumber(int x, int y)
        {
            int X, Y, Mouserow, Mousecol, ChNumber;
            Rectangle myclient = this.visibleRectangle();
            Point clientloc = myclient.Location;
            X = clientloc.X;
            Y = this.visibleRectangle().Location.Y;
            Mousecol = (x - X) / charSize.Width;
            Mouserow = (y - Y) / charSize.Height;
            ChNumber = ((Mouserow + firstVisibleRow) * charsInLine2) + Mousecol + firstVisibleColumn;
            //Ограничиваем значением
            if (ChNumber > charslastvisible)
                ChNumber = charslastvisible;
            return ChNumber;
        }
        
        /// <summary>
        /// Reverses getCharNumber's grid. The row is n / charsInLine2 and the column is 1-based, so
        /// character 907 on 82-character lines is row 11, column 6. isHex, isBinary, isPosition and
        /// numInBinary all expect this 1-based column.
        /// </summary>
        private void GetCoords(int n, out int x, out int y)
        {
            y = n / charsInLine2;
            x = (n % charsInLine2) + 1;
        }

        private void GetCoordsView(int n, out int x, out int y)
        {
            y = n / binaryCharsCount;
            x = (n % binaryCharsCount);
        }

        private void CoordsInHex(int index,out int col,out int row,out int abs)
        {
            col = 14 + (index % binaryCharsCount) * hexChars;
            row = index / binaryCharsCount;
            abs = row * charsInLine + col;
            col = col - firstVisibleColumn;
            row = row - firstVisibleRow;
        }
        private void CoordsInBinary(int index,out int col,out int row,out int abs)
        {
            col = 14 + (binaryCharsCount * hexChars) + firstMarginLength + (index % binaryCharsCount);
            row = index / binaryCharsCount;
            abs = row * charsInLine + col;
            col = col - firstVisibleColumn;
            row = row - firstVisibleRow;
        }

        /// <summary>
        /// Turns a 1-based column and an absolute line from GetCoords into a byte index, or -1 when
        /// the column is in neither the hex nor the text area. y * binaryCharsCount gives the
        /// line's first byte; the column part depends on BytesView.
        /// </summary>
        private int numInBinary(int x, int y)
        {
            int num = -1;
            if (isBinary(x, y))
            {
                if (bytesview == BytesView.TwoBytes)
                {
                    // In two-byte mode each text character stands for two bytes, so the offset
                    // from startx is doubled.
                    int startx = 14 + hexCharsCount + firstMarginLength;
                    num = y * binaryCharsCount + (x - startx) * 2 - 1;
                }
                else
                    num = y * binaryCharsCount + (x - (14 + hexCharsCount + firstMarginLength)) - 1;
            }
            if (isHex(x, y))
            {
                if (bytesview == BytesView.TwoBytes)
                {
                    // Two-byte hex groups are 5 columns wide from column 15 and each covers two
                    // bytes: column 20 gives byte 2 of the line.
                    int chnum = (x - 15) / 5 * 2;
                    num = y * binaryCharsCount + chnum;
                }
                else
                    if (bytesview == BytesView.FourBytes)
                    {
                        int xoffset = x - 15;
                        //кол-во пробелов
                        int t = xoffset / 9;
                        // Four-byte groups are 9 columns wide. For example, x = 24 (xoffset 9, t
                        // 1) gives byte 4, the first byte of the second group.
                        int chnum = (xoffset - t) / 2;
                        num = y * binaryCharsCount + chnum;
                    }
                    else
                    {
                        // The first half starts at column 15. The second half is shifted by the
                        // two-column gap, so column 41 gives (41 - 17) / 3 = 8, the first byte of
                        // that half.
                        if (isHex1(x, y)) //Начинается с 15 !!!!!
                            num = y * binaryCharsCount + (x - 15) / hexChars;
                        else
                            num = y * binaryCharsCount + (x - 17) / hexChars;
                    }

            }
            return num;
        }
        /// <summary>
        /// True when the column lies in the text column. That column starts after 14 +
        /// hexCharsCount + firstMarginLength (column 66 in one-byte mode) and is binaryCharsCount
        /// wide, or half that in two-byte mode, where one character shows two bytes. Four-byte mode
        /// has no text column.
        /// </summary>
        private bool isBinary(int x, int y)
        {
            bool state = false;
            if (bytesview == BytesView.FourBytes)
                return false;
            if (bytesview == BytesView.TwoBytes)
            {
                if (x > 14 + hexCharsCount + firstMarginLength && x <= 14 + hexCharsCount + firstMarginLength + binaryCharsCount / 2)
                    state = true;
            }
            else
                if (x > 14 + hexCharsCount + firstMarginLength && x <= 14 + hexCharsCount + firstMarginLength + binaryCharsCount)
                    state = true;
            return state;
        }
        /// <summary>
        /// True for the first half of the one-byte hex column, columns 15 to 37 at 16 bytes per
        /// line.
        /// </summary>
        private bool isHex1(int x, int y)
        {
            bool state = false;
            if (x > 14 && x <= 14 + (binaryCharsCount / 2) * 3 - 1)
                state = true;
            return state;
        }
        /// <summary>
        /// True for the second half, columns 41 to 64, which skips the two-column gap.
        /// </summary>
        private bool isHex2(int x, int y)
        {
            bool state = false;
            if (x > 14 + (binaryCharsCount / 2) * 3 + 2 && x <= 14 + hexCharsCount)
                state = true;

            return state;
        }

        /// <summary>
        /// One-byte mode accepts either half but not the gap between them; the other modes accept
        /// the whole hex width after column 14.
        /// </summary>
        private bool isHex(int x, int y)
        {
            bool state = false;
            if (bytesview == BytesView.OneByte)
            {
                if (x > 14 && x <= 14 + (binaryCharsCount / 2) * 3 - 1)//x>14 && x<=16+24 hex1
                    state = true;
                if (x > 14 + (binaryCharsCount / 2) * 3 + 2 && x <= 14 + hexCharsCount) //x>13+28+2 && x<=45 hex2
                    state = true;
            }
            else 
                if (x > 14 && x <= 14 + hexCharsCount)
                    state = true;
            return state;
        }

        /// <summary>
        /// Columns 1 through positionCharsCount form the position column on every line, so y is not
        /// consulted.
        /// </summary>
        private bool isPosition(int x, int y)
        {
            bool state = false;
            if (x <= positionCharsCount )
                state = true;
            return state;
        }

        /// <summary>
        /// While a drag is active, extends the selection in the column where the drag started. A
        /// pointer over any other area yields -1 from numInBinary, which is replaced by the current
        /// end, so the selection does not move. Dragging above or below the visible rectangle
        /// scrolls one line per move event.
        /// </summary>
        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            if (nowSelectType != NowSelection.None)
            {
                int charnum, mousex, mousey, numInBin;
                charnum = getCharNumber(e.X, e.Y);
                GetCoords(charnum, out mousex, out mousey);
                numInBin = numInBinary(mousex, mousey);
                // Clamped to the last byte, so a pointer past the end of a short last line selects
                // up to the end of the data.
                if (numInBin >= binary.Length)
                    numInBin = binary.Length - 1;
                
                if(numInBin==-1)
                    numInBin=LastSelectedChar;
                if (nowSelectType == NowSelection.Hex && isHex(mousex, mousey))
                {
                    LastSelectedChar = numInBin;
                    Refresh();
                }
                if (nowSelectType == NowSelection.Binary && isBinary(mousex, mousey))
                {
                    LastSelectedChar = numInBin;
                    Refresh();
                }
                // Действия указателем мышки над областью position
                if (nowSelectType == NowSelection.Position)
                {
                    lastSelectedLine = mousey;
                    if (lastSelectedLine >= firstSelectedLine)
                    {
                        FirstSelectedChar = firstSelectedLine * binaryCharsCount;
                        LastSelectedChar = (lastSelectedLine + 1) * binaryCharsCount - 1;
                    }
                    else
                    {
                        FirstSelectedChar = (firstSelectedLine + 1) * binaryCharsCount - 1;
                        LastSelectedChar = lastSelectedLine * binaryCharsCount;
                    }
                    Refresh();
                }
                // Если передвинули мышку на ещё 1 строку в сторону скрола
                if (e.Y < visibleRectangle().Location.Y && vScrollBar.Value > vScrollBar.Minimum)
                {
                    // The scroll value is decremented and passed through controlVerticalValue
                    // before it is assigned.
                    lastVisibleChar = firstVisibleRow * binaryCharsCount;
                    int gv = vScrollBar.Value;
                    gv--;
                    controlVerticalValue(ref gv);
                    vScrollBar.Value = gv;
                }
                if (e.Y > visibleRectangle().Location.Y + visibleRectangle().Height && vScrollBar.Value < vScrollBar.Maximum - 1)
                {
                    // Below the view, the end jumps to the last byte of the line just past the
                    // visible lines, clamped to the data. The span from the previous end, held in
                    // lsc, is redrawn into the offscreen bitmap and copied to the window at once,
                    // and then the view scrolls down one line.
                    int lsc = LastSelectedChar;
                    LastSelectedChar = (firstVisibleRow + visibleLinesCount + 1) * binaryCharsCount - 1;
                    if (LastSelectedChar >= binary.Length)
                        LastSelectedChar = binary.Length - 1;
                    
                    DrawHexRegion(lsc, LastSelectedChar, shadowGraph);
                    Graphics.FromHwnd(this.Handle).DrawImage(drawBitmap, 0, 0);
                    
                    int gv = vScrollBar.Value;
                    gv++;
                    controlVerticalValue(ref gv);
                    vScrollBar.Value = gv;
                }
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Completes a left-button drag by writing the final end straight into lastSelectedChar.
        /// For any button it then ends the drag state and repaints. The end is clamped to the last
        /// byte first, even when the pointer is released outside the starting area.
        /// </summary>
        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                int charnum, mousex, mousey;
                charnum = getCharNumber(e.X, e.Y);
                GetCoords(charnum, out mousex, out mousey);
                int numInBin = numInBinary(mousex, mousey);
                if (numInBin >= binary.Length)
                    numInBin = binary.Length - 1;
                if (lastSelectedChar >= binary.Length)
                    lastSelectedChar = binary.Length - 1;
                if(nowSelectType==NowSelection.Hex && isHex(mousex,mousey))
                    lastSelectedChar = numInBin;
                if (nowSelectType == NowSelection.Binary && isBinary(mousex, mousey))
                    lastSelectedChar = numInBin;
                if (nowSelectType == NowSelection.Position )
                {
                    // Applies the same whole-line rule as OnMouseMove to the line under the
                    // pointer at release.
                    lastSelectedLine = mousey;
                    if (lastSelectedLine >= firstSelectedLine)
                    {
                        FirstSelectedChar = firstSelectedLine * binaryCharsCount;
                        LastSelectedChar = (lastSelectedLine + 1) * binaryCharsCount - 1;
                    }
                    else
                    {
                        FirstSelectedChar = (firstSelectedLine + 1) * binaryCharsCount - 1;
                        LastSelectedChar = lastSelectedLine * binaryCharsCount;
                    }
                }
            }
            nowSelectType = NowSelection.None;
            isNowSelect = false;
            Refresh();
            base.OnMouseUp(e);
        }

        /// <summary>
        /// A left press clears the selection and repaints before choosing the new anchor, so every
        /// press starts a fresh selection. The area under the pointer decides the drag kind: hex,
        /// text or position. A press in a margin leaves nowSelectType at None, and later moves do
        /// nothing.
        /// </summary>
        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            // Установка выделения при условии нажатия левой клавишы мыши.
            if (e.Button == MouseButtons.Left)
            {
                // Убираем видимые выделения
                FirstSelectedChar = -1;
                LastSelectedChar = -1;
                firstSelectedLine = -1;
                lastSelectedLine = -1;
                Refresh();
                int charnum, mousex, mousey, numInBin;
                charnum = getCharNumber(e.X, e.Y);
                GetCoords(charnum, out mousex, out mousey);
                numInBin = numInBinary(mousex, mousey);
                if (numInBin >= binary.Length)
                    numInBin = binary.Length - 1;
                // Если в текущий момент выделения не было
                if (nowSelectType == NowSelection.None)
                {
                    // Определяем в какой части контрола было сделано выделение
                    // Выделение было сделано в части Hex
                    if (isHex(mousex, mousey))
                    {
                        // A hex or text press anchors both ends on the byte under the pointer.
                        FirstSelectedChar = numInBin;
                        LastSelectedChar = numInBin;
                        nowSelectType = NowSelection.Hex;
                    }
                    // Выделение было сделано в части Binary
                    if (isBinary(mousex, mousey))
                    {
                        FirstSelectedChar = numInBin;
                        LastSelectedChar = numInBin;
                        nowSelectType = NowSelection.Binary;
                    }
                    // Выделение было сделано в части Position
                    if (isPosition(mousex, mousey))
                    {
                        firstSelectedLine = mousey;
                        FirstSelectedChar = firstSelectedLine * binaryCharsCount;
                        lastSelectedLine = mousey;
                        LastSelectedChar = (mousey+1) * binaryCharsCount-1;
                        nowSelectType = NowSelection.Position;
                    }
                }
                // Выделения уже делались, происходят действия над частями Hex и Binary
                if (nowSelectType == NowSelection.Hex && isHex(mousex, mousey))
                    LastSelectedChar = numInBin;
                // On a fresh press these checks run right after the anchor is set, so for a hex or
                // text press they set the end to the same byte again.
                if (nowSelectType == NowSelection.Binary && isBinary(mousex, mousey))
                    LastSelectedChar = numInBin;
                // Выделение Position
                if (nowSelectType == NowSelection.Position)
                {
                    lastSelectedLine = mousey;
                    LastSelectedChar = (lastSelectedLine + 1) * binaryCharsCount;
                }
            }
            // Set for any button; OnMouseUp clears it.
            isNowSelect = true;
            // Контекстное меню
            if (e.Button == MouseButtons.Right)
            {
                ShowContextMenu(e);
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Redraws every byte from min to max, in either order, through the base drawChar. It draws
        /// the byte's text-column cell and its three hex cells (two digits and the following space)
        /// at the one-byte positions given by CoordsInBinary and CoordsInHex.
        /// </summary>
        protected virtual void DrawHexRegion(int min, int max,Graphics e)
        {
            if (max < min)
            {
                int temp = max;
                max = min;
                min = temp;
            }
            int x, y, n;
            for (int i = min; i <= max; i++)
            {
                CoordsInBinary(i, out x, out y, out n);
                drawChar(n, x, y, e);
                CoordsInHex(i, out x, out y, out n);
                drawChar(n, x, y, e);
                drawChar(n+1, x+1, y, e);
                drawChar(n+2, x+2, y, e);
            }
        }
        /// <summary>
        /// Draws no data until candraw is set and the stream is usable. It then recomputes sizes
        /// and scroll bars, renders the full line width into a new offscreen bitmap, and copies to
        /// the screen the part starting hScrollBar.Value characters in; this is how horizontal
        /// scrolling moves by whole characters.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            if (candraw && binary.canwork())
            {
                Graphics graph = e.Graphics;
                Brush backBrush = new SolidBrush(backgroundColor);
                countingParametrs();
                buildScrolls();
                // The bitmap is at least one full line wide, so the visible part can be cut out at
                // any horizontal scroll position; its height includes the top and bottom margins.
                drawBitmap = new Bitmap(Math.Max(charSize.Width * charsInLine2, visibleSize.Width), visibleSize.Height + (topMargin + bottomMargin));
                shadowGraph = Graphics.FromImage(drawBitmap);
                Rectangle rect = new Rectangle(0, 0, drawBitmap.Width, drawBitmap.Height);
                shadowGraph.FillRectangle(backBrush, rect);
                // With an empty stream only the background is drawn.
                if (binary.Length != 0)
                {
                    drawText();
                }

                Rectangle bitmapRect = new Rectangle(0, 0, visibleSize.Width +(leftMargin + rightMargin),
                    visibleSize.Height + (topMargin + bottomMargin));
                Rectangle correctBitmapRect = new Rectangle(charSize.Width * hScrollBar.Value, 0,
                    visibleSize.Width + (leftMargin + rightMargin), visibleSize.Height + (topMargin + bottomMargin));

                graph.DrawImage(drawBitmap, bitmapRect, correctBitmapRect, GraphicsUnit.Pixel);
            }
            else
                e.Graphics.FillRectangle(new SolidBrush(Color.FromKnownColor(KnownColor.Window)), this.ClientRectangle);
            // Runs in both branches.
            OnPaintBase(e);
        }
        /// <summary>
        /// Names the base scroll bars.
        /// </summary>
        private void InitializeComponent()
        {
            // vScrollBar
            this.vScrollBar.Name = "vScrollBar";
            // hScrollBar
            this.hScrollBar.Name = "hScrollBar";
        }
        /// <summary>
        /// After the base handles the resize, reloads the buffer from the current top line, because
        /// the number of visible lines, and so the number of bytes BuildBinary reads, may have
        /// changed.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if(binary.canwork())
                binary.BuildBinary(VerticalPosition * binaryCharsCount);
        }

        /// <summary>
        /// Scrolls in characters over the full line width charsInLine2. A page is
        /// visibleCharsInLine + 1 characters, with visibleCharsInLine held at -1 or more so the
        /// page is never negative. The bar is hidden when a whole line fits; otherwise its
        /// visibility follows scrollsVisible.
        /// </summary>
        protected override void buildHorizontalScrollBar()
        {
            int hSMax = charsInLine2;
            if (hSMax > 0)
                hScrollBar.Maximum = charsInLine2;
            else
                hScrollBar.Maximum = 0;
            hScrollBar.SmallChange = 1;
            if (visibleCharsInLine < -1)
                visibleCharsInLine = -1;
            hScrollBar.LargeChange = visibleCharsInLine + 1;
            hScrollBar.Minimum = 0;

            if (visibleCharsInLine >= charsInLine2)
                hScrollBar.Visible = false;
            else
                hScrollBar.Visible = scrollsVisible;
        }


        /// <summary>
        /// Dispatches to the renderer for the current BytesView.
        /// </summary>
        protected override void drawString(int startbyte, int endbyte, int sx, int sy, Graphics e)
        {
            switch (bytesview)
            {
                case BytesView.OneByte:
                    drawString1(startbyte, endbyte, sx, sy, e);
                    break;
                case BytesView.TwoBytes:
                    drawString2(startbyte, endbyte, sx, sy, e);
                    break;
                case BytesView.FourBytes:
                    drawString4(startbyte, endbyte, sx, sy, e);
                    break;
                default:
                    throw new BytesViewException();
            }
        }

        /// <summary>
        /// Renders the one-byte layout. For each visible line it copies up to binaryCharsCount
        /// bytes out of the window buffer, draws the position label, both hex halves and the text
        /// column, and then overlays the selected part. Any exception is rethrown as
        /// DrawHexViewException carrying the same message.
        /// </summary>
        protected void drawString1(int startbyte, int endbyte, int sx, int sy, Graphics e)
        {
            int min = Math.Min(FirstSelectedChar, LastSelectedChar);
            int max = Math.Max(FirstSelectedChar, LastSelectedChar);
            minx = -1;
            miny = -1;
            maxx = -1;
            maxy = -1;
            if (min != -1)
                GetCoordsView(min, out minx,out miny);
            if (max != -1)
                GetCoordsView(max, out maxx,out maxy);
            byte[] data = new byte[binaryCharsCount];
            try
            {
                // sy is the number of visible lines; tstartbyte is the absolute index of line y's
                // first byte.
                for (int y = 0; y < sy; y++)
                {
                    int tstartbyte = startbyte + y * binaryCharsCount;
                    int tendbyte = Math.Min(tstartbyte + sx, binary.Length);

                    int sizex = charSize.Width;
                    int sizey = charSize.Height;

                    Brush forebrush,backbrush;
                    int x = 0;
                    //Поз
                    int x1 = 14;
                    //Hex. В два раза меньше символов, в два раза больше пробелов
                    int x2 = 14 + (binaryCharsCount/2) * 3 + 2;
                    //Binary
                    int x3 = 14 + hexCharsCount + 2;
                    // At 16 bytes per line, x1 is 14 (hex column), x2 is 40 (second hex half) and
                    // x3 is 66 (text column).
                    string pos=getPositionString(tstartbyte);

                    // Full lines are copied whole. The last line copies only the bytes that exist,
                    // and a line starting past the end is skipped. geti turns the absolute start
                    // into a buffer index.
                    if (binary.Length - tstartbyte >= binaryCharsCount)
                    {
                        Array.Copy(binary, binary.geti(tstartbyte), data, 0, binaryCharsCount);
                    }
                    else
                    {
                        int l = binary.Length - tstartbyte;
                        if (l < 0)
                            continue;
                        data = new byte[l];
                        Array.Copy(binary, binary.geti(tstartbyte), data, 0, l);
                    }
                    
                    string hexs = getHexString(data);
                    // hexs1 is the first 24 characters; hexs2 starts at x2 - x1 = 26, past the
                    // two-space gap that getHexString inserts.
                    string hexs1 = hexs.Substring(0, (binaryCharsCount / 2) * 3);
                    string hexs2 = hexs.Substring(x2-x1, (binaryCharsCount / 2) * 3);
                    string binarys = getBinaryString(data);

                    Brush fb,b;
                    // Brushes are requested for the line's first byte, which GetCoords places in
                    // the position column, so they carry only the position colours or the
                    // line-highlight marker.
                    GetCharBrushes(tstartbyte, out fb, out b);
                    
                    //Рисование позиции
                    SizeF sz = e.MeasureString(pos, this.Font);
                    // The label sits firstMarginLength pixels right of the visible rectangle's
                    // left edge.
                    Rectangle rect = new Rectangle(firstMarginLength + visibleRectangle().Location.X,
                        y * sizey + visibleRectangle().Location.Y,
                        (int)sz.Width,
                        sizey);
                    e.FillRectangle(b,rect);
                    e.DrawString(pos, this.Font, fb, rect);

                    //Состояние выделения
                    if ((((SolidBrush)fb).Color) == HighlightSelectionColor)
                    {
                        // For a whole-line selection, both hex halves and the text are filled with
                        // the selection brush. The first hex rectangle is four characters wider,
                        // so the fill also covers the gap to the second half.
                        Brush br = new SolidBrush(selectionColor);
                        Brush br2 = selectionBrush;
                        //Hex
                        sz = e.MeasureString(hexs1, this.Font);
                        rect = new Rectangle( firstMarginLength + visibleRectangle().Location.X + x1 * sizex,
                            y * sizey + visibleRectangle().Location.Y,
                            (int)sz.Width + 4 * sizex,
                            sizey);
                        e.FillRectangle(br2, rect);
                        e.DrawString(hexs1, this.Font, br, rect);

                        sz = e.MeasureString(hexs2, this.Font);
                        rect = new Rectangle(firstMarginLength + visibleRectangle().Location.X + x2 * sizex,
                            y * sizey + visibleRectangle().Location.Y,
                            (int)sz.Width + 1 * sizex,
                            sizey);
                        e.FillRectangle(br2, rect);
                        e.DrawString(hexs2, this.Font, br, rect);

                        //Binary
                        sz = e.MeasureString(binarys, this.Font);
                        rect = new Rectangle(firstMarginLength + visibleRectangle().Location.X + x3 * sizex,
                            y * sizey + visibleRectangle().Location.Y,
                            (int)sz.Width + 1 * sizex,
                            sizey);
                        e.FillRectangle(br2, rect);
                        e.DrawString(binarys, this.Font, br, rect);
                    }
                    else
                    {
                        int minsel, maxsel;
                        if (FirstVisibleLine + y == miny)
                            minsel = (minx);
                        else
                            minsel = 0;
                        if (FirstVisibleLine + y == maxy)
                            maxsel = (maxx + 1);
                        else
                            maxsel = binaryCharsCount;
                        

                        Brush brushwhite; 
                        // Normal text uses the system window colours.
                        brushwhite = new SolidBrush(Color.FromKnownColor(KnownColor.Window));
                        //Hex
                        Brush brushblack;
                        brushblack = new SolidBrush(Color.FromKnownColor(KnownColor.WindowText));

                        forebrush = brushblack;
                        backbrush = brushwhite;
                        sz = e.MeasureString(hexs1, this.Font);
                        rect = new Rectangle(firstMarginLength + visibleRectangle().Location.X + x1 * sizex,
                            y * sizey + visibleRectangle().Location.Y,
                            (int)sz.Width + 1 * sizex,
                            sizey);
                        e.FillRectangle(backbrush, rect);
                        e.DrawString(hexs1, this.Font, forebrush, rect);
                        
                        sz = e.MeasureString(hexs2, this.Font);
                        rect = new Rectangle(firstMarginLength + visibleRectangle().Location.X + x2 * sizex,
                            y * sizey + visibleRectangle().Location.Y,
                            (int)sz.Width + 1 * sizex,
                            sizey);
                        e.FillRectangle(backbrush, rect);
                        e.DrawString(hexs2, this.Font, forebrush, rect);

                        //Binary
                        sz = e.MeasureString(binarys, this.Font);
                        rect = new Rectangle(firstMarginLength + visibleRectangle().Location.X + x3 * sizex,
                            y * sizey + visibleRectangle().Location.Y,
                            (int)sz.Width + 1 * sizex,
                            sizey);
                        e.FillRectangle(backbrush, rect);
                        e.DrawString(binarys, this.Font, forebrush, rect);
                        
                        // Overlays only lines between the first and last selected line.
                        if (miny != -1 && miny <= FirstVisibleLine + y && maxy >= FirstVisibleLine + y)
                        {
                            Brush br = new SolidBrush(selectionColor);
                            Brush br2 = selectionBrush;
                            //Binary
                            sz = e.MeasureString(binarys, this.Font);
                            Rectangle tmprect = new Rectangle(0, 0,
                                (int)sz.Width + 1 * sizex,
                                sizey);
                            
                            // The text column is drawn in selection colours into a bitmap of the
                            // same size. Only the slice from minsel to maxsel is then copied onto
                            // the screen at the same horizontal offset, so the selected characters
                            // change colour without the text being laid out again.
                            Bitmap bmp = new Bitmap(tmprect.Width, tmprect.Height, e);
                            Graphics g = Graphics.FromImage(bmp);
                            
                            g.FillRectangle(br2, tmprect);
                            g.DrawString(binarys, this.Font, br, tmprect);

                            x = firstMarginLength + visibleRectangle().Location.X + x3 * sizex;
                            int y1 = y * sizey + visibleRectangle().Location.Y;

                            // The slice offset and width come from measured widths of the text
                            // before and inside the selection; the small pixel shifts are applied
                            // equally to the source and destination rectangles.
                            sz = e.MeasureString(binarys.Substring(0, minsel), this.Font);
                            string s = binarys.Substring(minsel, maxsel - minsel);
                            SizeF sz2 = e.MeasureString(s, this.Font);
                            int leftcut = 0;
                            if (minsel != 0)
                                leftcut = 3;
                            Rectangle rfrom = new Rectangle(x + (int)(sz.Width - 1.5),
                                y1,
                                (int)sz2.Width - leftcut,
                                tmprect.Height);
                            Rectangle rto = new Rectangle((int)(sz.Width-1.5),
                                0,
                                (int)sz2.Width - leftcut,
                                tmprect.Height);
                                
                            e.DrawImage(bmp, rfrom, rto, GraphicsUnit.Pixel);
                            
                            bmp.Dispose();
                            g.Dispose();
                        
                            //Каждый символ Hex выделяется по отдельности. 
                            if (minsel < binaryCharsCount / 2)
                                drawpiece(hexs1, x1, y, minsel, Math.Min(maxsel, binaryCharsCount / 2), e, (maxsel > binaryCharsCount / 2));
                            // Columns 8 and above belong to the second half, so they are shifted
                            // down by 8 before drawpiece. A selection crossing the middle is drawn
                            // in both halves, the first with tail set.
                            if (maxsel > binaryCharsCount / 2)
                                drawpiece(hexs2, x2, y, Math.Max(minsel, binaryCharsCount / 2) - binaryCharsCount / 2, maxsel - binaryCharsCount / 2, e,false);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                throw new DrawHexViewException(ex.Message);
            }
        }

        /// <summary>
        /// Highlights byte columns seli up to seli2 in one hex half s2, drawn at character column
        /// j2 of visible line line. The half is drawn in selection colours into a bitmap, and the
        /// slice after seli * 3 characters is copied over the normal text. Its width is measured on
        /// (seli2 - seli) * 3 - 1 characters, the digits without the last trailing space, and is at
        /// least two characters so a single byte is fully covered.
        /// </summary>
        private void drawpiece(string s2, int j2, int line, int seli, int seli2, Graphics e, bool tail)
        {
            Brush br = new SolidBrush(selectionColor);
            Brush br2 = selectionBrush;
            //Binary
            SizeF sz = e.MeasureString(s2, this.Font);
            // The bitmap is four characters wider than the half, so the tail extension still finds
            // selection colour to copy.
            Rectangle tmprect = new Rectangle(0, 0,
                (int)sz.Width + 1 * charSize.Width+charSize.Width*4,
                charSize.Height);
            Bitmap bmp = new Bitmap(tmprect.Width, tmprect.Height, e);
            Graphics g = Graphics.FromImage(bmp);
            
            g.FillRectangle(br2, tmprect);
            g.DrawString(s2, this.Font, br, tmprect);
            int x = firstMarginLength + visibleRectangle().Location.X + j2 * charSize.Width;
            int y = line * charSize.Height + visibleRectangle().Location.Y;

            sz = e.MeasureString(s2.Substring(0, seli * 3), this.Font);
            string s = s2.Substring(seli, (seli2 - seli) * 3-1);
            // Spaces are measured as underscores because Graphics.MeasureString leaves out
            // trailing spaces by default.
            SizeF sz2 = e.MeasureString(s.Replace(" ", "_"), this.Font);
            sz2 = new SizeF(Math.Max(sz2.Width, charSize.Width*2), sz2.Height);
            int tailext = 5;
            int leftadd = -2;
            if (seli == 0)
            {
                tailext = 3;
                leftadd = -4;
            }
            // When the selection continues into the second half, tail widens the slice by four
            // characters to cover the gap between the halves.
            if(tail)
                leftadd+=charSize.Width*4;
            Rectangle rfrom = new Rectangle(x + (int)(sz.Width + tailext),
                y,
                (int)(sz2.Width+leftadd),
                tmprect.Height);
            Rectangle rto = new Rectangle((int)(sz.Width+tailext),
                0,
                (int)(sz2.Width + leftadd),
                tmprect.Height);

            e.DrawImage(bmp, rfrom, rto, GraphicsUnit.Pixel);
            bmp.Dispose();
            g.Dispose();
        }
        
        /// <summary>
        /// Renders the two-byte layout. The hex column shows 16-bit little-endian groups from
        /// getHexString, and the text column shows the same bytes decoded as UTF-16, so one text
        /// character stands for two bytes. Selection handling follows drawString1 but works in
        /// two-byte units.
        /// </summary>
        protected void drawString2(int startbyte, int endbyte, int sx, int sy, Graphics e)
        {
            int min = Math.Min(FirstSelectedChar, LastSelectedChar);
            int max = Math.Max(FirstSelectedChar, LastSelectedChar);
            int minx = -1, miny = -1;
            int maxx = -1, maxy = -1;
            if (min != -1)
                GetCoordsView(min, out minx, out miny);
            if (max != -1)
                GetCoordsView(max, out maxx, out maxy);
            byte[] data = new byte[binaryCharsCount];
            try
            {
                for (int y = 0; y < sy; y++)
                {
                    int tstartbyte = startbyte + y * charsInLine;
                    int tendbyte = Math.Min(tstartbyte + sx, binary.Length);
                    // Lines that start past the end of the data are not drawn.
                    if (tstartbyte <= binary.Length)
                    {            
                        if (binary.Length - tstartbyte >= binaryCharsCount)
                        {
                            Array.Copy(binary, binary.geti(tstartbyte), data, 0, binaryCharsCount);
                        }
                        else
                        {
                            int l = binary.Length - tstartbyte;
                            if (l < 0)
                                continue;
                            data = new byte[l];
                            Array.Copy(binary, binary.geti(tstartbyte), data, 0, l);
                        }
                        
                        int sizex = charSize.Width;
                        int sizey = charSize.Height;

                        Brush forebrush, backbrush;
                        int x = 0;
                        int x1 = 14;//Позиция
                        //Hex. В два раза меньше символов, в два раза больше пробелов
                        int x2 = 14 + hexCharsCount + 2;
                        //Binary
                        string pos = getPositionString(tstartbyte);

                        // At 16 bytes per line, x1 is 14 (hex column) and x2 is 14 + 40 + 2 = 56
                        // (text column).
                        string hexs = getHexString(data);
                        StringBuilder sb = new StringBuilder();
                            // Decodes min(binaryCharsCount, remaining bytes) bytes from the line's
                            // buffer position as UTF-16 little-endian.
                            sb.Append(Encoding.Unicode.GetChars(binary, binary.geti(tstartbyte), Math.Min(binaryCharsCount, binary.Length - tstartbyte)));

                            // Line breaks and the byte-order mark character U+FEFF become '.', and
                            // NUL becomes a space, so they are drawn as ordinary characters.
                            string binarys = sb.ToString().Replace('\n', '.');//replace all
                            binarys = binarys.Replace('\r', '.');
                            binarys = binarys.Replace((char)0xFEFF, '.');
                            binarys = binarys.Replace('\0', ' ');

                            Brush fb, b;
                            GetCharBrushes(tstartbyte, out fb, out b);
                           
                            SizeF sz = e.MeasureString(pos, this.Font);
                            Rectangle rect = new Rectangle(firstMarginLength + visibleRectangle().Location.X + x * sizex,
                                y * sizey + visibleRectangle().Location.Y,
                                (int)sz.Width,
                                sizey);
                            e.FillRectangle(b, rect);
                            e.DrawString(pos, this.Font, fb, rect);

                            //Состояние выделения
                            if ((((SolidBrush)fb).Color) == HighlightSelectionColor)
                            {
                                Brush br = new SolidBrush(selectionColor);
                                Brush br2 = selectionBrush;
                                //Hex
                                sz = e.MeasureString(hexs, this.Font);
                                rect = new Rectangle(firstMarginLength + visibleRectangle().Location.X + x1 * sizex,
                                    y * sizey + visibleRectangle().Location.Y,
                                    (int)sz.Width + 1 * sizex,
                                    sizey);
                                e.FillRectangle(br2, rect);
                                e.DrawString(hexs, this.Font, br, rect);

                                //Binary
                                sz = e.MeasureString(binarys, this.Font);
                                rect = new Rectangle(firstMarginLength + visibleRectangle().Location.X + x2 * sizex,
                                    y * sizey + visibleRectangle().Location.Y,
                                    (int)sz.Width + 1 * sizex,
                                    sizey);
                                e.FillRectangle(br2, rect);
                                e.DrawString(binarys, this.Font, br, rect);
                            }
                            else
                            {
                                int minsel, maxsel;
                                // Byte columns are halved into character units: bytes 2 to 7 on
                                // one line give minsel 1 and maxsel 4, covering text characters 1
                                // to 3 and hex groups 1 to 3.
                                if (FirstVisibleLine + y == miny)
                                    minsel = (minx/2);
                                else
                                    minsel = 0;
                                if (FirstVisibleLine + y == maxy)
                                    maxsel = (maxx/2 + 1);
                                else
                                    maxsel = binaryCharsCount/2;
                                

                                Brush brushwhite;
                                brushwhite = new SolidBrush(Color.FromKnownColor(KnownColor.Window));
                                //Hex
                                Brush brushblack;
                                brushblack = new SolidBrush(Color.FromKnownColor(KnownColor.WindowText));

                                forebrush = brushblack;
                                backbrush = brushwhite;
                                sz = e.MeasureString(hexs, this.Font);
                                rect = new Rectangle(firstMarginLength + visibleRectangle().Location.X + x1 * sizex,
                                    y * sizey + visibleRectangle().Location.Y,
                                    (int)sz.Width + 1 * sizex,
                                    sizey);
                                e.FillRectangle(backbrush, rect);
                                e.DrawString(hexs, this.Font, forebrush, rect);

                                //Binary
                                sz = e.MeasureString(binarys, this.Font);
                                rect = new Rectangle(firstMarginLength + visibleRectangle().Location.X + x2 * sizex,
                                    y * sizey + visibleRectangle().Location.Y,
                                    (int)sz.Width + 1 * sizex,
                                    sizey);
                                e.FillRectangle(backbrush, rect);
                                e.DrawString(binarys, this.Font, forebrush, rect);
                                
                                if (miny != -1 && miny <= FirstVisibleLine + y && maxy >= FirstVisibleLine + y)
                                {
                                    Brush br = new SolidBrush(selectionColor);
                                    Brush br2 = selectionBrush;
                                    //Binary
                                    sz = e.MeasureString(binarys, this.Font);
                                    Rectangle tmprect = new Rectangle(0, 0,
                                        (int)sz.Width + 1 * sizex,
                                        sizey);

                                    Bitmap bmp = new Bitmap(tmprect.Width, tmprect.Height, e);
                                    Graphics g = Graphics.FromImage(bmp);

                                    g.FillRectangle(br2, tmprect);
                                    g.DrawString(binarys, this.Font, br, tmprect);

                                    
                                    x = firstMarginLength + visibleRectangle().Location.X + x2 * sizex;
                                    int y1 = y * sizey + visibleRectangle().Location.Y;

                                    // Spaces, such as decoded NULs, are measured as underscores so
                                    // they count in the width.
                                    sz = e.MeasureString(binarys.Substring(0,minsel).Replace(" ", "_"), this.Font);
                                    string s=binarys.Substring(minsel,maxsel-minsel);
                                    SizeF sz2=e.MeasureString(s.Replace(" ", "_"), this.Font);
                                    int leftcut = 0;
                                    if (minsel != 0)
                                        leftcut = 3;
                                    Rectangle rfrom = new Rectangle(x + (int)(sz.Width - 1f),
                                        y1,
                                        (int)sz2.Width - leftcut,
                                        tmprect.Height);
                                    Rectangle rto = new Rectangle((int)(sz.Width-1f),
                                        0,
                                        (int)sz2.Width - leftcut,
                                        tmprect.Height); 

                                    e.DrawImage(bmp, rfrom, rto, GraphicsUnit.Pixel);

                                    bmp.Dispose();
                                    g.Dispose();
                                    hexs += " ";
                                    //Hex
                                    sz = e.MeasureString(hexs, this.Font);
                                    tmprect = new Rectangle(0, 0,
                                        (int)sz.Width + 1 * sizex,
                                        sizey);

                                    bmp = new Bitmap(tmprect.Width, tmprect.Height, e);
                                    g = Graphics.FromImage(bmp);

                                    g.FillRectangle(br2, tmprect);
                                    g.DrawString(hexs, this.Font, br, tmprect);

                                    x = firstMarginLength + visibleRectangle().Location.X + x1 * sizex;
                                    y1 = y * sizey + visibleRectangle().Location.Y;

                                    // Each hex group is 5 characters, so the slice starts after 5
                                    // * minsel characters and spans 5 * (maxsel - minsel): for
                                    // minsel 1 and maxsel 4 that is characters 5 to 19.
                                    s = hexs.Substring(0, 5 * minsel);
                                    sz = e.MeasureString(s, this.Font);

                                    s = hexs.Substring(5 * minsel, 5 * (maxsel - minsel));
                                    sz2 = e.MeasureString(s, this.Font);
                                    sz2 = new SizeF(Math.Max(sz2.Width, 22), sz2.Height);
                                    int tailext = 5;
                                    int leftadd = -2;
                                    if (minsel == 0)
                                    {
                                        tailext = 3;
                                        leftadd = -4;
                                    }
                                    rfrom = new Rectangle(x + (int)(sz.Width + tailext),
                                        y1,
                                        (int)(sz2.Width + leftadd),
                                        tmprect.Height);
                                    rto = new Rectangle((int)(sz.Width + tailext),
                                        0,
                                        (int)(sz2.Width + leftadd),
                                        tmprect.Height);


                                    e.DrawImage(bmp, rfrom, rto, GraphicsUnit.Pixel);
                                    bmp.Dispose();
                                    g.Dispose();
                                }
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new DrawHexViewException(ex.Message);
            }
        }

        /// <summary>
        /// Renders the four-byte layout, which has only the position label and the hex column in
        /// 9-character groups and no text column. A partial selection is shown by copying a slice
        /// of a selection-coloured copy of the hex line, with byte columns converted to character
        /// positions inside the groups.
        /// </summary>
        protected void drawString4(int startbyte, int endbyte, int sx, int sy, Graphics e)
        {
            int min = Math.Min(FirstSelectedChar, LastSelectedChar);
            int max = Math.Max(FirstSelectedChar, LastSelectedChar);
            int minx = -1, miny = -1;
            int maxx = -1, maxy = -1;
            if (min != -1)
                GetCoordsView(min, out minx, out miny);
            if (max != -1)
                GetCoordsView(max, out maxx, out maxy);
            byte[] data = new byte[binaryCharsCount];
            try
            {
                for (int y = 0; y < sy; y++)
                {
                    int tstartbyte = startbyte + y * charsInLine;
                    int tendbyte = Math.Min(tstartbyte + sx, binary.Length);

                    int sizex = charSize.Width;
                    int sizey = charSize.Height;

                    Brush forebrush, backbrush;
                    int x = 0;
                    int x1 = 14;//Позиция
                    //Hex. В два раза меньше символов, в два раза больше пробелов

                    Brush brushblack;
                    brushblack = new SolidBrush(Color.FromKnownColor(KnownColor.WindowText));
                    Brush brushwhite;
                    brushwhite = new SolidBrush(Color.FromKnownColor(KnownColor.Window));
                    string pos = getPositionString(tstartbyte);

                    
                    if (binary.Length - tstartbyte >= binaryCharsCount)
                    {
                        Array.Copy(binary, binary.geti(tstartbyte), data, 0, binaryCharsCount);
                    }
                    else
                    {
                        int l = binary.Length - tstartbyte;
                        if (l < 0)
                            continue;
                        data = new byte[l];
                        Array.Copy(binary, binary.geti(tstartbyte), data, 0, l);
                    }
                    string hexs = getHexString(data);

                    Brush fb, b;
                    GetCharBrushes(tstartbyte, out fb, out b);

                    SizeF sz = e.MeasureString(pos, this.Font);
                    Rectangle rect = new Rectangle(firstMarginLength + visibleRectangle().Location.X + x * sizex,
                        y * sizey + visibleRectangle().Location.Y,
                        (int)sz.Width,
                        sizey);
                    e.FillRectangle(b, rect);
                    e.DrawString(pos, this.Font, fb, rect);

                    //Состояние выделения
                    if ((((SolidBrush)fb).Color) == HighlightSelectionColor)
                    {
                        Brush br = new SolidBrush(selectionColor);
                        Brush br2 = selectionBrush;
                        //Hex
                        sz = e.MeasureString(hexs, this.Font);
                        rect = new Rectangle(firstMarginLength + visibleRectangle().Location.X + x1 * sizex,
                            y * sizey + visibleRectangle().Location.Y,
                            (int)sz.Width + 1 * sizex,
                            sizey);
                        e.FillRectangle(br2, rect);
                        e.DrawString(hexs, this.Font, br, rect);
                    }
                    else
                    {
                        int minsel, maxsel;
                        if (FirstVisibleLine + y == miny)
                            minsel = (minx);
                        else
                            minsel = 0;
                        if (FirstVisibleLine + y == maxy)
                            maxsel = (maxx + 1);
                        else
                            maxsel = binaryCharsCount;


                        // This branch draws fixed black on white, where the other renderers use
                        // the system window colours.
                        forebrush = new SolidBrush(Color.Black);
                        backbrush = new SolidBrush(Color.White);
                        
                        //Hex
                        sz = e.MeasureString(hexs, this.Font);
                        rect = new Rectangle(firstMarginLength + visibleRectangle().Location.X + x1 * sizex,
                            y * sizey + visibleRectangle().Location.Y,
                            (int)sz.Width + 1 * sizex,
                            sizey);
                        e.FillRectangle(backbrush, rect);
                        e.DrawString(hexs, this.Font, forebrush, rect);

                        if (miny != -1 && miny <= FirstVisibleLine + y && maxy >= FirstVisibleLine + y)
                        {
                            Brush br = new SolidBrush(selectionColor);
                            Brush br2 = selectionBrush;
                            sz = e.MeasureString(hexs, this.Font);
                            Rectangle tmprect = new Rectangle(0, 0,
                                (int)sz.Width + 1 * sizex,
                                sizey);

                            Bitmap bmp = new Bitmap(tmprect.Width, tmprect.Height, e);
                            Graphics g = Graphics.FromImage(bmp);

                            g.FillRectangle(br2, tmprect);
                            g.DrawString(hexs, this.Font, br, tmprect);

                            x = firstMarginLength + visibleRectangle().Location.X + x1 * sizex;
                            int y1 = y * sizey + visibleRectangle().Location.Y;

                            
                            // Converts a byte column to a character position: 9 per group plus 2
                            // per byte inside it, minus one, so byte 5 gives 9 + 2 - 1 = 10. The
                            // end uses the exclusive column and drops one more at a group
                            // boundary, so maxsel 8 gives 18 - 1 - 1 = 16. Byte 0 gives -1, which
                            // is clamped to 0.
                            minsel = 9 * (minsel / 4) + 2 * (minsel % 4) - 1;
                            maxsel = 9 * (maxsel / 4) + 2 * (maxsel % 4) - 1 + (maxsel % 4 == 0 ? -1 : 0);
                            if (minsel < 0)
                                minsel = 0;
                            sz = e.MeasureString( hexs.Substring(0,minsel), this.Font);
                            string s = hexs.Substring(minsel, maxsel - minsel);
                                
                            SizeF sz2 = e.MeasureString(s, this.Font);
                            sz2 = new SizeF(Math.Max(sz2.Width, charSize.Width * 2), sz2.Height);
                            int tailext = 5;
                            int leftadd = -2;
                            if (minsel == 0)
                            {
                                tailext = 3;
                                leftadd = 3;
                                if (maxsel - minsel < 2)
                                    leftadd = 0;
                            }
                            Rectangle rfrom = new Rectangle(x + (int)(sz.Width+tailext),
                                y1,
                                (int)(sz2.Width+leftadd),
                                tmprect.Height);
                            Rectangle rto = new Rectangle((int)(sz.Width+tailext),
                                0,
                                (int)(sz2.Width+leftadd),
                                tmprect.Height);

                            e.DrawImage(bmp, rfrom, rto, GraphicsUnit.Pixel);
                            bmp.Dispose();
                            g.Dispose();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new DrawHexViewException(ex.Message);
            }
        }

        /// <summary>
        /// The first visible byte is the top line times bytes per line, the same offset the
        /// BinaryManager buffer starts at.
        /// </summary>
        protected override void findFirstVisibleChar()
        {
            int vVal = vScrollBar.Value;
            firstVisibleChar = vVal * binaryCharsCount;
        }

        /// <summary>
        /// Gives the last byte of the line after the visible ones, clamped to the data: scroll
        /// value 2 with 30 visible lines at 16 bytes per line gives 33 * 16 - 1 = 527.
        /// </summary>
        protected override void findLastVisibleChar()
        {
            int vVal = vScrollBar.Value;
            lastVisibleChar = ((vVal + 1 + visibleLinesCount) * binaryCharsCount) - 1;
            if (lastVisibleChar >= binary.Length)
                lastVisibleChar = binary.Length - 1;
        }

        protected override void drawText(int min, int max, Graphics e)
        {
            // Refreshes the visible range and the first visible row and column before computing
            // which bytes to draw.
            findFirstVisibleChar();
            findLastVisibleChar();
            findFirstVisibleRow();
            findFirstVisibleColumn();
            if (max < min)
            {
                int temp = max;
                max = min;
                min = temp;
            }
            // Drawing starts at the first visible line; endbyte is one line past the visible
            // lines, clamped to the last byte.
            int startbyte = firstVisibleRow * binaryCharsCount;
            int endbyte = (firstVisibleRow + visibleLinesCount) * binaryCharsCount + binaryCharsCount;
            if (endbyte >= binary.Length)
                endbyte = binary.Length - 1; 
            int skx = binaryCharsCount;
            int sky = visibleLinesCount;
            drawString(startbyte, endbyte, skx, sky, e);
        }

        /// <summary>
        /// The line count is the data length divided by bytes per line, rounded up, so 33 bytes
        /// give 3 lines; the visible line count is the number of whole character rows in the
        /// visible area.
        /// </summary>
        protected override void countingRowsInRange()
        {
            linesCount = binary.Length / binaryCharsCount;
            if (binary.Length%binaryCharsCount != 0) 
                linesCount++;
            visibleLinesCount = visibleSize.Height / charSize.Height;
        }

        /// <summary>
        /// Line width per mode at 16 bytes per line is 82, 72 or 68 characters. charslastvisible
        /// lies one full line past the last complete line: 100 bytes on 82-character lines give 6 *
        /// 82 + 82 = 574.
        /// </summary>
        protected override void countingCharsInLine()
        {
            visibleCharsInLine = visibleSize.Width / charSize.Width;
            charsInLine = maxCharsInLine;
            charsInLine2 = positionCharsCount + hexCharsCount + binaryCharsCount + firstMarginLength + secondMarginLength;
            charslastvisible = (binary.Length / binaryCharsCount) * charsInLine2 + charsInLine2;
        }

        /// <summary>
        /// Picks colours for a byte index by placing it in the character grid and reusing the mouse
        /// hit tests. Position cells get the position colours, and bytes inside the selection get
        /// selection colours in Hex mode. A position cell on a line within the selected line range
        /// gets HighlightSelectionColor as a marker for the renderers.
        /// </summary>
        protected override void GetCharBrushes(int index, out Brush foreBrush, out Brush backBrush)
        {
            int min = Math.Min(firstSelectedChar, lastSelectedChar);
            int max = Math.Max(firstSelectedChar, lastSelectedChar);
            int minline = Math.Min(firstSelectedLine, lastSelectedLine);
            int maxline = Math.Max(firstSelectedLine, lastSelectedLine);
            index = (index / binaryCharsCount) * charsInLine2 + index % binaryCharsCount;
            int x, y;
            GetCoords(index, out x, out y);
            int numinbin = numInBinary(x, y);
            //Обычный символ
            backBrush = new SolidBrush(Color.FromKnownColor(KnownColor.Window));
            foreBrush = new SolidBrush(Color.FromKnownColor(KnownColor.WindowText));
            if (isPosition(x, y))
                backBrush = new SolidBrush(PositionBackgroundColor);
            if (isPosition(x, y))
                foreBrush = new SolidBrush(PositionColor);
            //Если действие с Hex
            if (selectType == SelectionType.Hex)
            {
                if (numinbin >= min && numinbin <= max && numinbin!=-1)
                {
                    foreBrush = new SolidBrush(selectionColor);
                    backBrush = selectionBrush;
                }
                //Начало выделения
                if (y >= minline && y <= maxline && isPosition(x, y))
                {
                    foreBrush = new SolidBrush(HighlightSelectionColor);
                }
            }
            //Если был клик и его область соответствует области символа
            if (index >= min && index <= max && selectType==SelectionType.Standart)
            {
                // Standart mode compares the converted character number with the selection, not
                // the byte index.
                foreBrush = new SolidBrush(selectionColor);
                backBrush = selectionBrush;
            }
        }

        /// <summary>
        /// Scrolls so the line holding byte k is at the top: k 100 at 16 per line gives scroll
        /// value 6, which passes through controlVerticalValue first.
        /// </summary>
        public override void scrollToPosition(int k)
        {
            int vScroll = k / binaryCharsCount;
            controlVerticalValue(ref vScroll);
            vScrollBar.Value = vScroll;
        }
        
        /// <summary>
        /// Moves a one-byte cursor left. After a shift-selection, the cursor first collapses to the
        /// moving end. At byte 0 it stays put; otherwise both ends step back one byte.
        /// </summary>
        protected override void MoveLeft()
        {
            isNowSelect = false;
            if (isNowKeySelect)
                firstSelectedChar = lastSelectedChar;
            isNowKeySelect = false;
            if (firstSelectedChar <= 0)
            {
                firstSelectedChar = 0;
                lastSelectedChar = 0;
            }
            else
            {
                firstSelectedChar--;
                lastSelectedChar = firstSelectedChar;
            }
            //Если стрелка(влево) двигаем указатель вышли за первый столбец?
            if (firstSelectedChar % binaryCharsCount < firstVisibleColumn)
                hScrollBar.Value -= 1;
            // A step back from column 0 lands on the last column of the previous line, so the
            // horizontal view jumps to its right end.
            if (firstSelectedChar % binaryCharsCount == (binaryCharsCount-1))
                hScrollBar.Value = Math.Max(0, hScrollBar.Maximum - visibleCharsInLine); //сдвигаем скрол на максимум вправо
            //Если стрелка(влево) двигаем указатель выше видимой строки?
            if (firstSelectedChar / binaryCharsCount < firstVisibleRow)
                vScrollBar.Value -= 1;
            Refresh();
        }
        
        /// <summary>
        /// Mirrors MoveLeft: it stops at the last byte of the data, and wrapping to column 0 of the
        /// next line resets the horizontal scroll to 0.
        /// </summary>
        protected override void MoveRight()
        {
            if (isNowKeySelect)
                firstSelectedChar = lastSelectedChar;
            isNowSelect = false;
            isNowKeySelect = false;
            if (firstSelectedChar >= binary.Length - 1)
            {
                firstSelectedChar = binary.Length - 1;
                lastSelectedChar = binary.Length - 1;
            }
            else
            {
                firstSelectedChar++;
                lastSelectedChar = firstSelectedChar;
            }
            // Если стрелка(вправо) двигаем указатель вышли за последний столбец?
            if (firstSelectedChar % binaryCharsCount >= firstVisibleColumn + visibleCharsInLine)
                hScrollBar.Value += 1;
            if (firstSelectedChar % binaryCharsCount == 0)
                hScrollBar.Value = 0;
            // Если стрелка(вправо) двигаем указатель вышли за видимый диапазон вниз?
            if (firstSelectedChar / binaryCharsCount >= firstVisibleRow + visibleLinesCount)
                vScrollBar.Value += 1;
            Refresh();
        }
        
        /// <summary>
        /// Moves up one line only if the result is still at or after byte 0; otherwise the cursor
        /// stays and the selection collapses onto it.
        /// </summary>
        protected override void MoveUp()
        {
            if (isNowKeySelect)
                firstSelectedChar = lastSelectedChar;
            isNowSelect = false;
            isNowKeySelect = false;
            if (firstSelectedChar - binaryCharsCount>=0) 
                firstSelectedChar = firstSelectedChar - binaryCharsCount;
            lastSelectedChar = firstSelectedChar;
            // Если стрелка(вверх) двигаем указатель вышли за видимый диапазон сверху?
            if (firstSelectedChar / binaryCharsCount < firstVisibleRow )
                vScrollBar.Value -= 1;
            Refresh();
        }
        
        /// <summary>
        /// Moves down one line only if the result is still inside the data, so byte 90 of a
        /// 100-byte stream at 16 per line stays put.
        /// </summary>
        protected override void MoveDown()
        {
            if (isNowKeySelect)
                firstSelectedChar = lastSelectedChar;
            isNowSelect = false;
            isNowKeySelect = false;
            if (firstSelectedChar + binaryCharsCount < binary.Length) 
                firstSelectedChar = firstSelectedChar +binaryCharsCount;
            lastSelectedChar = firstSelectedChar;
            // Если стрелка(вниз) двигаем указатель вышли за видимый диапазон вниз?
            if (firstSelectedChar / binaryCharsCount >= firstVisibleRow + visibleLinesCount)
                vScrollBar.Value += 1;
            Refresh();
        }

        /// <summary>
        /// The shift variants move only lastSelectedChar, so firstSelectedChar stays as the anchor,
        /// and they set isNowKeySelect so the next plain arrow collapses the selection to the moved
        /// end. Here the end stops at byte 0.
        /// </summary>
        protected override void MoveShiftLeft()
        {
            isNowKeySelect = true;
            isNowSelect = false;
            if (lastSelectedChar > 0)
                lastSelectedChar--;
            // Если стрелка(влево) двигаем указатель вышли за первый столбец?
            if (lastSelectedChar % binaryCharsCount < firstVisibleColumn)
                hScrollBar.Value -= 1;
            if (lastSelectedChar % binaryCharsCount == (binaryCharsCount - 1))
                hScrollBar.Value = hScrollBar.Maximum - visibleCharsInLine;
            // Если стрелка(влево) двигаем указатель выше видимой строки?
            if (lastSelectedChar / binaryCharsCount < firstVisibleRow)
                vScrollBar.Value -= 1;
            Refresh();
        }
        
        /// <summary>
        /// Extends the end right, up to the last byte; the horizontal view follows the same wrap
        /// rules as MoveRight.
        /// </summary>
        protected override void MoveShiftRight()
        {
            isNowKeySelect = true;
            isNowSelect = false;
            if (lastSelectedChar < binary.Length - 1)
                lastSelectedChar++;
            // Если стрелка(вправо) двигаем указатель вышли за последний столбец?
            if (lastSelectedChar % binaryCharsCount >= firstVisibleColumn + visibleCharsInLine)
                hScrollBar.Value += 1;
            if (lastSelectedChar % binaryCharsCount == 0)
                hScrollBar.Value = 0;
            // Если стрелка(вправо) двигаем указатель вышли за видимый диапазон вниз?
            if (lastSelectedChar / binaryCharsCount >= firstVisibleRow + visibleLinesCount)
                vScrollBar.Value += 1;
            Refresh();
        }
        
        /// <summary>
        /// Moves the end up one line when that stays at or after byte 0.
        /// </summary>
        protected override void MoveShiftUp()
        {
            isNowKeySelect = true;
            isNowSelect = false;
            if (lastSelectedChar - binaryCharsCount >= 0)
                lastSelectedChar = lastSelectedChar - binaryCharsCount;
            // Если стрелка(вверх) двигаем указатель вышли за видимый диапазон сверху?
            if (lastSelectedChar / binaryCharsCount < firstVisibleRow)
                vScrollBar.Value -= 1;
            Refresh();
        }
        
        /// <summary>
        /// Moves the end down one line when that stays within the data.
        /// </summary>
        protected override void MoveShiftDown()
        {
            isNowKeySelect = true;
            isNowSelect = false;
            if (lastSelectedChar + binaryCharsCount <= binary.Length - 1)
                lastSelectedChar = lastSelectedChar + binaryCharsCount;
            // Если стрелка(вниз) двигаем указатель вышли за видимый диапазон вниз?
            if (lastSelectedChar / binaryCharsCount >= firstVisibleRow + visibleLinesCount)
                vScrollBar.Value += 1;
            Refresh();
        }
    }
}

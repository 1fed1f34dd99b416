/*
 * User control with an address box and a column selector above a scrollable hex view of a byte
 * stream. Each SetData variant ends in a ConstEncoding reader with "ASCII" attached to the view,
 * which then scrolls to the first byte; the other setters first turn hex text, a decimal int or a
 * UTF-16 string into bytes. The column selector sets bytes per row, either fixed or chosen by
 * width when set to Auto, and the choice is recomputed on every resize. Pressing Enter in the
 * address box jumps to the address, selects up to the end of its row and keeps up to 8 recent
 * entries.
 */
using System;
using System.Windows.Forms;
using Tarpan.Common;
using System.IO;
using RennoVia.Controls;
using RennoVia.Controls.Common;
using System.Drawing;
using System.Collections.Generic;
using SessionsWrapper;
using System.Text;
using Encoding = System.Text.Encoding;

namespace BraviDex.Controls
{
    public class HexViewControl : UserControl
    {
        /// <summary>
        /// Hex view whose bytes-per-row value is read from a public field, so the enclosing control
        /// can change the column count at any time. It starts at 8.
        /// </summary>
        private class StreamHexViewExImpl : StreamHexView
        {
            public int binaryCharsCount_ = 8;

            protected override int binaryCharsCount
            {
                get
                {
                    return binaryCharsCount_;
                }
            }
        }

        private Panel panelContol;
        private Label label2;
        private Label label1;
        private ComboBox cbcolumns;
        private Panel panel1;
        private StreamHexViewExImpl panelHex;
        private ComboBox cbAddress;

        public HexViewControl()
        {
            InitializeComponent();

            cbcolumns.Items.Add("Auto");
            cbcolumns.Items.Add(2);
            cbcolumns.Items.Add(4);
            cbcolumns.Items.Add(8);
            cbcolumns.Items.Add(16);
            cbcolumns.Items.Add(32);
            cbcolumns.Items.Add(64);

            cbcolumns.SelectedValueChanged += new EventHandler(cbcolumns_SelectedValueChanged);
            cbcolumns.SelectedItem = cbcolumns.Items[0];
            cbAddress.KeyDown += new KeyEventHandler(cbAddress_KeyDown);
            panelHex.ExceptionRaise += new ExceptionHandler(panelHex_ExceptionRaise);
            // Resizing reuses the column handler, so the Auto choice follows the current width.
            Resize += new EventHandler(cbcolumns_SelectedValueChanged);
        }

        private void cbAddress_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return && cbcolumns.Text != "")
            {
                // The address is read as decimal first. If that fails, it is read as hex through
                // Convert.ToByte, which only accepts 0 to FF, so "1A" gives 26. If both fail, the
                // key press is ignored.
                int address = -1;
                try
                {
                    address = Int32.Parse(cbAddress.Text);
                }
                catch
                {
                    try
                    {
                        address = Convert.ToByte(cbAddress.Text, 16);
                    }
                    catch
                    {
                        return;
                    }
                }
                // Recent addresses list: a new text goes to the top, and once there are more than
                // 8 entries the oldest one is dropped.
                if (!cbAddress.Items.Contains(cbAddress.Text))
                {
                    cbAddress.Items.Insert(0, cbAddress.Text);
                    if (cbAddress.Items.Count > 8)
                    {
                        cbAddress.Items.RemoveAt(cbAddress.Items.Count - 1);
                    }
                }
                  
                panelHex.FirstVisibleByte = address;
                panelHex.FirstSelectedByte = address;
                // The selection runs to the last byte of the address's row: with 8 bytes per row
                // and address 20, it ends at 20 + 8 - 4 - 1 = 23.
                panelHex.LastSelectedByte = address + this.panelHex.binaryCharsCount_ - address % panelHex.binaryCharsCount_ - 1;
                panelHex.Refresh();
            }
        }

        private void cbcolumns_SelectedValueChanged(object sender, EventArgs e)
        {
            // The Auto widths: below 600 pixels gives 8 bytes per row, below 1040 gives 16,
            // anything wider gives 32. Other items are the int values added in the constructor.
            if (cbcolumns.SelectedItem == "Auto")
            {
                if (panelHex.Size.Width < 600)
                {
                    panelHex.binaryCharsCount_ = 8;
                }
                else if (panelHex.Size.Width < 1040)
                {
                    panelHex.binaryCharsCount_ = 16;
                }
                else
                {
                    panelHex.binaryCharsCount_ = 32;
                }
            }
            else
            {
                panelHex.binaryCharsCount_ = (int)cbcolumns.SelectedItem;
            }
            // Growing and then shrinking the view by one pixel leaves its size unchanged but makes
            // it lay out again with the new column count.
            panelHex.Size = new Size(panelHex.Size.Width + 1, panelHex.Size.Height + 1);
            panelHex.Size = new Size(panelHex.Size.Width - 1, panelHex.Size.Height - 1);
            panelHex.Refresh();
        }

        private void panelHex_ExceptionRaise(object sender, ExceptionEventArgs args)
        {
            
        }

        #region uikno in

        private void InitializeComponent()
        {
            EmptyReader emptyReader = new EmptyReader();

            panelContol = new System.Windows.Forms.Panel();
            label2 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            cbcolumns = new System.Windows.Forms.ComboBox();
            cbAddress = new System.Windows.Forms.ComboBox();
            panel1 = new System.Windows.Forms.Panel();
            panelHex = new HexViewControl.StreamHexViewExImpl();
            panelContol.SuspendLayout();
            panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelContol
            // 
            panelContol.Controls.Add(this.label2);
            panelContol.Controls.Add(this.label1);
            panelContol.Controls.Add(this.cbcolumns);
            panelContol.Controls.Add(this.cbAddress);
            panelContol.Dock = System.Windows.Forms.DockStyle.Top;
            panelContol.Location = new System.Drawing.Point(0, 0);
            panelContol.Name = "panelContol";
            panelContol.Size = new System.Drawing.Size(377, 33);
            panelContol.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(184, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(50, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Columns:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Address:";
            // 
            // cbcolumns
            // 
            this.cbcolumns.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbcolumns.FormattingEnabled = true;
            this.cbcolumns.Location = new System.Drawing.Point(240, 6);
            this.cbcolumns.Name = "cbcolumns";
            this.cbcolumns.Size = new System.Drawing.Size(121, 21);
            this.cbcolumns.TabIndex = 1;
            // 
            // cbAddress
            // 
            this.cbAddress.FormattingEnabled = true;
            this.cbAddress.Location = new System.Drawing.Point(57, 6);
            this.cbAddress.Name = "cbAddress";
            this.cbAddress.Size = new System.Drawing.Size(121, 21);
            this.cbAddress.TabIndex = 0;
            // 
            // panel1
            // 
            panel1.AutoScroll = true;
            panel1.Controls.Add(this.panelHex);
            panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(0, 33);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(377, 67);
            panel1.TabIndex = 1;
            // 
            // panelHex
            // 
            this.panelHex.BigSymbols = false;
            this.panelHex.BytesView = RennoVia.Controls.BytesView.Hexadecimal;
            this.panelHex.CharColor = System.Drawing.SystemColors.WindowText;
            this.panelHex.Direction = RennoVia.Controls.SearchDirection.Down;
            this.panelHex.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelHex.Encodings = new RennoVia.Controls.EncodingItem[0];
            this.panelHex.FirstSelectedByte = ((long)(-1));
            this.panelHex.Font = new System.Drawing.Font("Courier New", 8.25F);
            this.panelHex.HighlightBackColor = System.Drawing.Color.Yellow;
            this.panelHex.HighlightSelectionColor = System.Drawing.Color.Red;
            this.panelHex.HightlightCharColor = System.Drawing.SystemColors.WindowText;
            this.panelHex.LastSelectedByte = ((long)(-1));
            this.panelHex.Location = new System.Drawing.Point(0, 0);
            this.panelHex.MatchWholeWord = false;
            this.panelHex.Name = "panelHex";
            this.panelHex.PositionBackColor = System.Drawing.Color.White;
            this.panelHex.PositionCharColor = System.Drawing.Color.DarkGray;
            emptyReader.Encoding = "ASCII";
            panelHex.Reader = emptyReader;
            this.panelHex.SearchPosition = ((long)(-1));
            this.panelHex.SearchUp = false;
            this.panelHex.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.panelHex.SelectionCharColor = System.Drawing.SystemColors.HighlightText;
            this.panelHex.Size = new System.Drawing.Size(377, 67);
            this.panelHex.TabIndex = 2;
            this.panelHex.TypeSearch = RennoVia.Controls.TypeSearch.Binary;
            // 
            // HexViewControl
            // 
            this.Controls.Add(panel1);
            this.Controls.Add(panelContol);
            this.MinimumSize = new System.Drawing.Size(377, 100);
            this.Name = "HexViewControl";
            this.Size = new System.Drawing.Size(377, 100);
            panelContol.ResumeLayout(false);
            panelContol.PerformLayout();
            panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// The reader wraps the given stream; UpdateEncoding refreshes the view from it, and the
        /// view then scrolls back to the first byte.
        /// </summary>
        public void SetData(Stream stream)
        {
            ConstEncoding encodReader = new ConstEncoding(stream, "ASCII");
            this.panelHex.Reader = encodReader;
            this.panelHex.UpdateEncoding();
            this.panelHex.FirstVisibleByte = 0;
        }

        public void SetData(byte[] data)
        {
            MemoryStream ms = new MemoryStream(data);
            SetData(ms);
        }

        /// <summary>
        /// Encoding.Unicode is UTF-16 little-endian, so each character takes two bytes: "A" becomes
        /// 41 00.
        /// </summary>
        public void SetData(string str)
        {
            SetData(Encoding.Unicode.GetBytes(str));
        }

        /// <summary>
        /// Reads the string as pairs of hex digits, skipping one space before each pair. A trailing
        /// single digit is dropped, so "0A 1B" gives {0x0A, 0x1B} and "ABC" gives {0xAB}. Null or
        /// empty input gives an empty array, and a pair that is not hex makes Convert.ToByte throw.
        /// </summary>
        private static byte[] StringToArray(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return new byte[0];
            }

            List<byte> list = new List<byte>();

            int Pos = 0;
            string Character = string.Empty;

            while (Pos != str.Length)
            {
                if (str[Pos] == ' ')
                {
                    ++Pos;
                }

                if (Pos + 2 <= str.Length)
                {
                    Character = str.Substring(Pos, 2);
                    list.Add(Convert.ToByte(Character, 16));
                    Pos += 2;
                }
                else
                {
                    break;
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// ”становить из строки в шестнадцатеричных кодах
        /// </summary>
        /// <param name="text"></param>
        public void SetBinaryText(string text)
        {
            SetData(StringToArray(text));
        }

        /// <summary>
        /// ”становить из десятичного представлени¤ (int)
        /// </summary>
        /// <param name="text"></param>
        public void SetDecimalText(string text)
        {
            // Int32.Parse throws on text that is not a number. BinaryWriter writes the int as four
            // little-endian bytes, so 258 becomes 02 01 00 00.
            int number = Int32.Parse(text);
            MemoryStream ms = new MemoryStream();
            System.IO.BinaryWriter w = new System.IO.BinaryWriter(ms);
            w.Write(number);
            SetData(ms.ToArray());
        }

        /// <summary>
        /// Set data from Unicode-encoded strings
        /// </summary>
        /// <param name="text"></param>
        public void SetUnicodeText(string text)
        {
            byte[] data = Encoding.Unicode.GetBytes(text);
            SetData(data);
        }

        /// <summary>
        /// “о же, что и SetData, т. е. из массива байт
        /// </summary>
        /// <param name="data"></param>
        public void SetBinary(byte[] data)
        {
            SetData(data);
        }
    }
}

using System;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Text;
using System.Windows.Forms;
using RennoVia.Controls;
using RennoVia.Controls.HexView;
using RennoVia.Controls.Repeater;
using RennoVia.Controls.TextRange;
using Xunit;

namespace Security.Tests.RennoVia
{
    [Collection("Windows Forms")]
    public class ControlsTests
    {
        [Fact]
        public void HexFieldReadsCompleteBytesAndWritesThemBack()
        {
            using (var edit = new HexByteEdit())
            {
                edit.HexData = new byte[] { 0xAB, 0x01 };
                Assert.Equal("AB 01 __", edit.Text);
                Assert.Equal("HH HH HH", edit.InputMask);
                Assert.Equal(new byte[] { 0xAB, 0x01 }, edit.HexData);

                edit.HexData = null;
                Assert.Equal("__", edit.Text);
                Assert.Empty(edit.HexData);
            }
        }

        /// <summary>The hex field, its cut message sent by the test.</summary>
        class HexField : HexByteEdit
        {
            public void Cut()
            {
                Message m = Message.Create(Handle, 0x300, IntPtr.Zero, IntPtr.Zero);   // WM_CUT
                WndProc(ref m);
            }
        }

        [Fact]
        public void HexFieldCutOfItsBytesLeavesOneEmptyByte()
        {
            using (var edit = new HexField())
            {
                edit.HexData = new byte[] { 0xAB, 0x01 };
                edit.Select(0, 6);              // "AB 01 " of "AB 01 __"
                edit.Cut();
                Assert.Equal("__", edit.Text);
                Assert.Equal("HH", edit.InputMask);
                Assert.Empty(edit.HexData);
            }
        }

        [Fact]
        public void HexSearchBoxWorksWithoutTheComTooltip()
        {
            using (var box = new global::RennoVia.Controls.Search.HexSearchTextBox())   // the COM tooltip can't be created here
            {
                box.Text = "41 00 7_";
                Assert.Equal(new byte[] { 0x41, 0x20, 0x07 }, box.GetDump());   // a zero byte becomes a space
                box.HideToolTip();
                box.Text = "__";
                Assert.Null(box.GetDump());
            }
        }

        [Fact]
        public void HtmlViewFindsTextOutsideTagsAndGoesOnToTheNextHit()
        {
            using (var form = new Form())
            using (var browser = new global::RennoVia.Controls.WebBrowser())
            {
                form.Controls.Add(browser);
                form.Show();
                browser.CurrentEncoding = Encoding.ASCII;
                browser.Stream = new MemoryStream(Encoding.ASCII.GetBytes("<b class=x>x</b> and x"));
                Assert.Equal("<b class=x>x</b> and x", browser.Content);

                Assert.Equal(11, browser.SearchFirst(Encoding.ASCII.GetBytes("x"), Encoding.ASCII));  // not the x in the tag
                Assert.Equal(21, browser.SearchNext());
                Assert.Equal(-1, browser.SearchNext());
                Assert.Equal(-1, browser.SearchFirst(Encoding.ASCII.GetBytes("class"), Encoding.ASCII));  // only in a tag
            }
        }

        /// <summary>The text range, its paint buffer opened to the test.</summary>
        class TextRange : TextRangeControl2
        {
            public Bitmap PaintToBuffer()
            {
                using (var bmp = new Bitmap(Width, Height))
                using (var g = Graphics.FromImage(bmp))
                    OnPaint(new PaintEventArgs(g, ClientRectangle));
                return drawBitmap;
            }
        }

        [Fact]
        public void TextRangeKeepsToAMonospaceFontOfTheSizeSet()
        {
            using (var range = new TextRangeControl2())
            {
                range.Font = new Font(FontFamily.GenericSansSerif, 12);
                Assert.Equal(FontFamily.GenericMonospace.Name, range.Font.FontFamily.Name);
                Assert.Equal(12, range.Font.Size);
            }
        }

        [Fact]
        public void TextRangeDrawsTextInTheColoursItWasAddedWith()
        {
            using (var range = new TextRange { Size = new Size(300, 100) })
            {
                range.CreateControl();
                range.addText("abcdef", Color.Red, Color.Yellow);
                Bitmap buffer = range.PaintToBuffer();
                var pixels = Enumerable.Range(0, buffer.Width).SelectMany(x => Enumerable.Range(0, buffer.Height).Select(y => buffer.GetPixel(x, y))).ToList();

                Assert.Contains(pixels, p => p.ToArgb() == Color.Yellow.ToArgb());
                Assert.Contains(pixels, p => p.R > 200 && p.G < 128 && p.B < 64);     // red glyphs
            }
        }

        [Fact]
        public void RepeaterKeepsOneRowSelectedAndStacksItsRows()
        {
            using (var repeater = new Repeater())
            {
                SelectedRepeaterItemChangedEventArgs changed = null;
                repeater.SelectedRepeaterItemChanged += e => changed = e;
                var first = new RepeaterRow { Name = "first" };
                var second = new RepeaterRow { Name = "second" };
                first.Controls.Add(new Label { Height = 30 });
                repeater.Items.AddRange(new[] { first, second });

                Assert.Equal(repeater.Header.Height + repeater.BorderPadding, first.Top);
                Assert.Equal(first.Bottom + repeater.BorderPadding, second.Top);

                first.IsSelected = true;
                second.IsSelected = true;
                Assert.False(first.IsSelected);
                Assert.Same(second, repeater.SelectedRow);
                Assert.Same(second, changed.NewSelection);
                Assert.Same(first, changed.OldSelection);

                repeater.Items.RemoveAt((object)null);      // by the row's Object: both rows carry null
                Assert.Same(second, repeater.Items["second"]);
                Assert.Null(repeater.Items["first"]);
            }
        }
    }
}

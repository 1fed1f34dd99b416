using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RennoVia.Controls;
using SessionsWrapper;
using Tarpan.Common;
using Xunit;

namespace Security.Tests.RennoVia
{
    /// <summary>The program's hex view, its lines' parts opened to the test.</summary>
    class HexView : StreamHexView
    {
        public string Position(long pos) => GetPositionString(pos);
        public string Hex(byte[] data) => GetHexString(data);
        public string Text(byte[] data) => GetBinaryString(data);
        public long First => firstSelectedByte;
        public long Last => lastSelectedByte;
    }

    [Collection("Windows Forms")]   // fontconfig is not thread-safe: forms tests run one at a time
    public class HexViewTests
    {
        static readonly byte[] Line = Enumerable.Range(0x41, 16).Select(b => (byte)b).ToArray();

        [Fact]
        public void ALineShowsItsOffsetHexAndText()
        {
            using (var view = new HexView())
            {
                Assert.Equal("0x0000001a", view.Position(0x1a));
                Assert.Equal("41 42 43 44 45 46 47 48   49 4a 4b 4c 4d 4e 4f 50 ", view.Hex(Line).Substring(0, 50));
                Assert.Equal("A.~.", view.Text(new byte[] { 0x41, 0x1f, 0x7e, 0x80 }));
                view.BigSymbols = true;
                Assert.StartsWith("41 42 43 44 45 46 47 48   49 4A", view.Hex(Line));
            }
        }

        [Fact]
        public void WordAndDwordViewsGroupTheBytes()
        {
            using (var view = new HexView())
            {
                view.BytesView = BytesView.TwoBytes;
                Assert.StartsWith("4241 4443 ", view.Hex(Line));          // each word little-endian
                Assert.Equal("4241", view.Hex(new byte[] { 0x41, 0x42, 0x43 }).TrimEnd());   // a lone last byte is left out
                view.BytesView = BytesView.FourBytes;
                Assert.StartsWith("41424344 45464748 ", view.Hex(Line));
                Assert.Throws<BytesViewException>(() => view.BytesView = (BytesView)3);
            }
        }

        [Fact]
        public void GoToAHexOffsetSelectsItsLine()
        {
            byte[] data = new byte[100];
            using (var form = new Form { Width = 800, Height = 400 })
            using (var view = new HexView { Dock = DockStyle.Fill })
            {
                form.Controls.Add(view);
                form.Show();
                view.Reader = new ConstEncoding(new MemoryStream(data), "ASCII");
                Application.DoEvents();

                Answer<GoToDialog>("0x35");
                view.GoTo();
                Assert.Equal(48, view.First);               // 0x35 = 53 lies in line 3
                Assert.Equal(63, view.Last);

                Answer<GoToDialog>("63");                   // 99: the last, short line
                view.GoTo();
                Assert.Equal(96, view.First);
                Assert.Equal(99, view.Last);
            }
        }

        [Fact]
        public void HexSearchHitsAreMergedAndVisitedInTurn()
        {
            using (var form = new Form { Width = 800, Height = 400 })
            using (var view = new HexView { Dock = DockStyle.Fill })
            {
                form.Controls.Add(view);
                form.Show();
                view.Reader = new ConstEncoding(new MemoryStream(new byte[100]), "ASCII");
                Application.DoEvents();
                view.ApplyHexSearchResults(new[] { new HexLocation(10), new HexLocation(12), new HexLocation(40) }, 4);

                SearchResult hit = view.SearchNext();
                Assert.Equal(SearchPosition.FOUND, hit.Position);
                Assert.Equal(new long[] { 10, 15 }, new[] { view.First, view.Last });   // 10 and 12 overlap: one hit
                view.SearchNext();
                Assert.Equal(new long[] { 40, 43 }, new[] { view.First, view.Last });
                Assert.Equal(SearchPosition.ENDFILE, view.SearchNext().Position);       // back at the first hit
                Assert.Equal(10, view.First);
            }
        }

        /// <summary>A reader that hands on the bytes as they are (the program's readers give text as UTF-16).</summary>
        class RawReader : IReader
        {
            readonly byte[] data;
            public RawReader(string text) { data = System.Text.Encoding.ASCII.GetBytes(text); }
            public byte[] Read(long start, int count) => data.Skip((int)start).Take(count).ToArray();
            public byte[] ReadHex(long start, int count) => Read(start, count);
            public void Close() { }
            public long CharToByteFirst(long charOffset) => charOffset;
            public long CharToByteLast(long charOffset) => charOffset;
            public long ByteToChar(long byteOffset) => byteOffset;
            public long Length => data.Length;
            public bool IsCompleteUTF16 => false;
            public string Encoding { get; set; } = "ASCII";
        }

        [Fact]
        public void WholeWordByteSearchPassesOverHitsInsideWords()
        {
            using (var form = new Form { Width = 800, Height = 400 })
            using (var view = new HexView { Dock = DockStyle.Fill, MatchWholeWord = true })
            {
                form.Controls.Add(view);
                form.Show();
                view.Reader = new RawReader("concat cat");
                Application.DoEvents();
                Assert.Equal(7, view.SearchFirstAsByte(System.Text.Encoding.ASCII.GetBytes("cat"), System.Text.Encoding.ASCII));
                Assert.Equal(-1, view.SearchNextAsByte());
            }
        }

        /// <summary>Types the text into the next dialog of type T that opens, and presses its OK.</summary>
        internal static void Answer<T>(string text) where T : Form
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (dialog == null) return;
                timer.Stop();
                dialog.Controls.OfType<TextBox>().First().Text = text;
                ((Button)dialog.AcceptButton).PerformClick();
            };
            timer.Start();
        }
    }
}

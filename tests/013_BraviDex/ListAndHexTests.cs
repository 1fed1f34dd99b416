using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BraviDex.Controls;
using RennoVia.Controls;
using Xunit;
using static BraviDex.Controls.ListViewSorted;

namespace Security.Tests.BraviDex
{
    /// <summary>The program's sortable list, its header click opened to the test.</summary>
    class SortedList : ListViewSorted
    {
        public string[] ClickAndRead(int column)
        {
            OnColumnClick(new ColumnClickEventArgs(column));
            return Items.Cast<ListViewItem>().Select(i => i.SubItems[column].Text).ToArray();
        }
    }

    /// <summary>The list with a header menu, its header click opened to the test.</summary>
    class SortedListEx : ListViewSortedEx
    {
        public string[] ClickAndRead(int column)
        {
            OnColumnClick(new ColumnClickEventArgs(column));
            return Items.Cast<ListViewItem>().Select(i => i.SubItems[column].Text).ToArray();
        }
    }

    [Collection("Windows Forms")]
    public class ListAndHexTests
    {
        [Fact]
        public void ListWithHeaderMenuSortsSizeColumnsAsNumbers()
        {
            using (var list = new SortedListEx { View = View.Details })
            {
                list.CreateControl();
                list.Columns.Add(new ColumnHeaderSorter("Name", SortingType.STRING_SORT));
                list.Columns.Add(new ColumnHeaderSorter("Size", SortingType.DOUBLE_DESC_SORT));
                list.Columns.Add(new ColumnHeaderSorter("Image", SortingType.ImageSize));
                foreach (var row in new[] { new[] { "a", "2.5", "800x600" }, new[] { "b", "10", "1024x100" }, new[] { "c", "9", "90x90" } })
                    list.Items.Add(new ListViewItem(row));

                Assert.Equal(new[] { "a", "b", "c" }, list.ClickAndRead(0));
                Assert.Equal(new[] { "10", "9", "2.5" }, list.ClickAndRead(1));               // starts descending
                Assert.Equal(new[] { "90x90", "800x600", "1024x100" }, list.ClickAndRead(2));
            }
        }

        [Fact]
        public void DateColumnWithAnEmptyCellSortsIt()
        {
            using (var list = new SortedList { View = View.Details })
            {
                list.CreateControl();
                list.Columns.Add(new ColumnHeaderSorter("Date", SortingType.Date));
                foreach (var cell in new[] { "2020-05-01", "", "2019-01-01" })
                    list.Items.Add(new ListViewItem(cell));

                Assert.Equal(new[] { "2019-01-01", "2020-05-01", "" }, list.ClickAndRead(0));   // as "undefined": last
            }
        }

        [Fact]
        public void HeaderClicksSortByTheColumnsKindAndFlipTheOrder()
        {
            using (var list = new SortedList { View = View.Details })
            {
                list.CreateControl();
                list.Columns.Add(new ColumnHeaderSorter("Name", SortingType.STRING_SORT));
                list.Columns.Add(new ColumnHeaderSorter("Size", SortingType.Double));
                list.Columns.Add(new ColumnHeaderSorter("Size", SortingType.DOUBLE_DESC_SORT));
                foreach (var row in new[] { new[] { "b", "10", "10" }, new[] { "c", "9", "9" }, new[] { "a", "2.5", "2.5" } })
                    list.Items.Add(new ListViewItem(row));

                Assert.Equal(new[] { "a", "b", "c" }, list.ClickAndRead(0));
                Assert.Equal(new[] { "c", "b", "a" }, list.ClickAndRead(0));          // same column again: reversed
                Assert.Equal(new[] { "2.5", "9", "10" }, list.ClickAndRead(1));      // as numbers, not text
                Assert.Equal(new[] { "10", "9", "2.5" }, list.ClickAndRead(2));      // the size column starts descending
            }
        }

        [Fact]
        public void UpdateQueueStopsFromAnotherThreadWhileABatchIsHandedOut()
        {
            Thread stopper = null;
            var ui = new Thread(() =>
            {
                using (var parent = new Control())
                {
                    parent.CreateControl();
                    var queue = new UpdateController(10, 10, parent);
                    queue.Update += items =>
                    {
                        stopper = new Thread(queue.Stop) { IsBackground = true };
                        stopper.Start();
                        Thread.Sleep(300);          // Stop is waiting on this thread meanwhile
                    };
                    queue.AddItem("x");
                    var end = DateTime.Now.AddSeconds(5);
                    while ((stopper == null || stopper.IsAlive) && DateTime.Now < end)
                    {
                        Application.DoEvents();
                        Thread.Sleep(10);
                    }
                }
            }) { IsBackground = true };
            ui.Start();

            Assert.True(ui.Join(10000));            // no deadlock
            Assert.False(stopper.IsAlive);
        }

        [Fact]
        public void HexPreviewShowsTheBytesOfHexDecimalAndUnicodeText()
        {
            using (var control = new HexViewControl())
            {
                StreamHexView view = Descendants(control).OfType<StreamHexView>().Single();

                control.SetBinaryText("41 42 4");                                   // a lone last digit is dropped
                Assert.Equal(new byte[] { 0x41, 0x42 }, view.Reader.ReadHex(0, (int)view.Reader.Length));
                control.SetDecimalText("258");
                Assert.Equal(new byte[] { 2, 1, 0, 0 }, view.Reader.ReadHex(0, 4));
                control.SetUnicodeText("A");
                Assert.Equal(new byte[] { 0x41, 0 }, view.Reader.ReadHex(0, 2));
                Assert.Throws<FormatException>(() => control.SetBinaryText("4G"));
            }
        }

        static System.Collections.Generic.IEnumerable<Control> Descendants(Control c) =>
            c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));
    }
}

using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CommanderControlLib.Controls.SettingsPages
{
    /// <summary>
    /// Settings page choosing entries from a list: the available ones on the left, the selected
    /// ones on the right, moved across with the arrow buttons or a double click. Entries that are
    /// not Movable stay on the right.
    /// </summary>
    public abstract class BaseListsPage : BaseSettingsPage
    {
        protected ListView listViewLeft = new ListView();
        protected ListView listViewRigth = new ListView();
        private readonly Button buttonToRight = new Button();
        private readonly Button buttonToLeft = new Button();

        protected BaseListsPage()
        {
            Size = new Size(572, 316);
            foreach (ListView list in new[] { listViewLeft, listViewRigth })
            {
                list.View = View.List;
                list.HideSelection = false;
                list.Sorting = SortOrder.Ascending;
                list.Size = new Size(250, 300);
                list.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            }
            listViewLeft.Location = new Point(8, 8);
            listViewRigth.Location = new Point(314, 8);
            buttonToRight.Text = ">";
            buttonToLeft.Text = "<";
            buttonToRight.Bounds = new Rectangle(266, 120, 40, 24);
            buttonToLeft.Bounds = new Rectangle(266, 152, 40, 24);
            buttonToRight.Click += delegate { Move(listViewLeft, listViewRigth); };
            buttonToLeft.Click += delegate { Move(listViewRigth, listViewLeft); };
            listViewLeft.DoubleClick += delegate { Move(listViewLeft, listViewRigth); };
            listViewRigth.DoubleClick += delegate { Move(listViewRigth, listViewLeft); };
            Controls.AddRange(new Control[] { listViewLeft, buttonToRight, buttonToLeft, listViewRigth });
        }

        private static void Move(ListView from, ListView to)
        {
            foreach (ListViewItem item in from.SelectedItems.Cast<ListViewItem>().ToList())
            {
                DataListViewItem dataItem = item as DataListViewItem;
                if (dataItem != null && !dataItem.Movable)
                    continue;
                from.Items.Remove(item);
                to.Items.Add(item);
            }
        }
    }
}

using System.Windows.Forms;

namespace CommanderControlLib.Controls.SettingsPages
{
    /// <summary>An entry of a BaseListsPage; an entry that is not Movable stays in the selected list.</summary>
    public class DataListViewItem : ListViewItem
    {
        private bool movable = true;

        public DataListViewItem(string text)
            : base(text)
        {
        }

        public bool Movable
        {
            get { return movable; }
            set { movable = value; }
        }
    }
}

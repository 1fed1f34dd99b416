// Stand-in for DevExpress.XtraSpreadsheet.UI.SpreadsheetCommandBarCheckItem / SpreadsheetCommandBarSubItem
// (DevExpress WinForms): used as bases of the program's own ribbon buttons, a check button and a drop-down
// button whose drop-down lists the items of LinksPersistInfo.
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraBars;

namespace DevExpress.XtraSpreadsheet.UI
{
    public class SpreadsheetCommandBarCheckItem : BarItem
    {
        private bool isChecked;

        public bool Checked { get { return isChecked; } set { isChecked = value; UpdateViews(); } }

        internal override void UpdateView(ToolStripItem view)
        {
            base.UpdateView(view);
            ((ToolStripButton)view).Checked = isChecked;
        }

        /// <summary>A click turns the check over, then runs ItemClick.</summary>
        internal override void PerformClick()
        {
            if (!Enabled) return;
            Checked = !isChecked;
            base.PerformClick();
        }
    }

    public class SpreadsheetCommandBarSubItem : BarItem
    {
        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();

        internal override ToolStripItem CreateView(bool large)
        {
            var view = new ToolStripDropDownButton();
            Bind(view, large);
            Fill(view);
            // Refilled on each opening, so the drop-down shows the links as they are then.
            view.DropDownOpening += (s, e) => Fill(view);
            return view;
        }

        private void Fill(ToolStripDropDownButton view)
        {
            var old = new List<ToolStripItem>();
            foreach (ToolStripItem item in view.DropDownItems) old.Add(item);
            foreach (ToolStripItem item in old) item.Dispose();
            foreach (LinkPersistInfo link in LinksPersistInfo)
                view.DropDownItems.Add(link.Item.CreateView(false));
        }
    }
}

/*
 * Checkable View action that flips its own checked flag on each run and passes the command
 * argument to OnAllowColumnGroup on the disk list of the open LogicalDiskView.
 */
using System;
using dorlafen.Controls.Actions;
using dorlafen.Controls.Forms;
using dorlafen.Controls.ListView;
using mm.GUI.Views;

namespace mm.GUI.Actions
{
    public class ColumnGroupingAction : BaseGUIAction
    {
        private IMainContainer mainContainer;
        private LightListView _list;
        /// <summary>
        /// Checked state local to this action. It starts false and is not read back from the list.
        /// </summary>
        private bool flag;
        public ColumnGroupingAction(IMainContainer mainContainer) : base("Columns Grouping", "", "View")
        {
            this.flag = false;
            this.mainContainer = mainContainer;
        }

        protected override bool IsChecked()
        {
            return this.flag;
        }

        public override void Do(Object obj)
        {
            flag = !flag;
            OnCheckedChanged();

            // The view is looked up again on every run rather than cached.
            _list = mainContainer.
                GetOpenView<LogicalDiskView>("LogicalDiskView", false).ListDisk;
            _list.OnAllowColumnGroup(obj);
        }
    }
}

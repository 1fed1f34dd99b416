/*
 * Checkable View action that flips a local checked flag on each run and passes the command
 * argument to OnFitGrid on the open LogicalDiskView's disk list. The flag is never read back from
 * the list, so it reflects only how many times the action ran.
 */
using System;
using dorlafen.Controls.Actions;
using dorlafen.Controls.Forms;
using dorlafen.Controls.ListView;
using mm.GUI.Views;

namespace mm.GUI.Actions
{
    class FitGridAction : BaseGUIAction
    {
        private IMainContainer mainContainer;
        private LightListView _list;
        private bool flag;
        public FitGridAction(IMainContainer mainContainer) : base("Fit Grid", "", "View")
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

            _list = mainContainer.
                GetOpenView<LogicalDiskView>("LogicalDiskView", false).ListDisk;
            _list.OnFitGrid(obj);
        }

    }
}

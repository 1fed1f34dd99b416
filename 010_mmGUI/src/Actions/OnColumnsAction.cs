/*
 * View action with no checked state. It passes its command argument to OnColumns on the disk list
 * inside the open LogicalDiskView, which it looks up again on each run.
 */
using System;
using dorlafen.Controls.Actions;
using dorlafen.Controls.Forms;
using dorlafen.Controls.ListView;
using mm.GUI.Views;


namespace mm.GUI.Actions
{
    class OnColumnsAction : BaseGUIAction
    {
        private IMainContainer mainContainer;
        private LightListView _list;
        public OnColumnsAction(IMainContainer mainContainer, string appIcon)
            : base("Columns...", appIcon, "View")
        {
            this.mainContainer = mainContainer;
        }

        public override void Do(Object obj)
        {
            _list = mainContainer.
                GetOpenView<LogicalDiskView>("LogicalDiskView", false).ListDisk;
            _list.OnColumns(obj);
        }
    }
}

// Stand-in for the DevExpress.XtraBars.Docking enums and active-panel event (DevExpress WinForms) that the
// program's own dock-panel manager uses.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }
    public enum DockVisibility { Visible, Hidden, AutoHide }
    public enum TabsPosition { Top, Bottom, Left, Right }

    public class ActivePanelChangedEventArgs : EventArgs
    {
        public ActivePanelChangedEventArgs(Control panel, Control oldPanel)
        {
            Panel = panel;
            OldPanel = oldPanel;
        }

        public Control Panel { get; private set; }
        public Control OldPanel { get; private set; }
    }

    public delegate void ActivePanelChangedEventHandler(object sender, ActivePanelChangedEventArgs e);
}

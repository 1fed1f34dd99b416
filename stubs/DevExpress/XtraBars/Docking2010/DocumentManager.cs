// Stand-in for DevExpress.XtraBars.Docking2010.DocumentManager (DevExpress WinForms): puts its view (the
// tabbed document area) into ContainerControl.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;

namespace DevExpress.XtraBars.Docking2010
{
    public class DocumentManager : Component
    {
        private Control containerControl;
        private TabbedView view;

        public BarAndDockingController BarAndDockingController { get; set; }

        public Control ContainerControl
        {
            get { return containerControl; }
            set { containerControl = value; Attach(); }
        }

        public TabbedView View
        {
            get { return view; }
            set { view = value; Attach(); }
        }

        private void Attach()
        {
            if (containerControl == null || view == null) return;
            Control area = view.ViewControl;
            area.Dock = DockStyle.Fill;
            if (area.Parent != containerControl) containerControl.Controls.Add(area);
        }
    }
}

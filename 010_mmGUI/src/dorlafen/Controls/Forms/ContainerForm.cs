using System.Windows.Forms;
using DevExpress.XtraEditors;
using dorlafen.Controls.Actions;
using dorlafen.Controls.Common;

namespace dorlafen.Controls.Forms
{
    /// <summary>
    /// Stand-alone main window that hosts views, filling the form under a menu built from a
    /// template. A menu item runs the action of the same name among the context actions of the
    /// selected items; "Exit" closes the form.
    /// </summary>
    public class ContainerForm : Form, IMainContainer
    {
        public ContainerForm(string appIcon, string text, bool isMdiContainer)
        {
            Icon = ControlManager.IconsKeeper.GetIcon(appIcon);
            Text = text;
            IsMdiContainer = isMdiContainer;
        }

        /// <summary>
        /// Each inner array is one menu: its title, then its items, "-" for a separator.
        /// </summary>
        protected void InitMenuTemplate(string[][] menus)
        {
            MenuStrip strip = new MenuStrip();
            foreach (string[] menu in menus)
            {
                ToolStripMenuItem top = new ToolStripMenuItem(menu[0]);
                for (int i = 1; i < menu.Length; i++)
                {
                    string name = menu[i];
                    if (name == "-")
                        top.DropDownItems.Add(new ToolStripSeparator());
                    else
                        top.DropDownItems.Add(name, null, delegate { RunMenuItem(name); });
                }
                strip.Items.Add(top);
            }
            MainMenuStrip = strip;
            Controls.Add(strip);
        }

        private void RunMenuItem(string name)
        {
            if (name == "Exit")
            {
                Close();
                return;
            }
            object[] selection = SelectedItem as object[];
            BaseListActions item = selection == null || selection.Length == 0 ? null : selection[0] as BaseListActions;
            IGUIAction action = item == null ? null : item.ContextMenuActions.Find(a => a.Name == name);
            if (action != null && action.Enable)
                action.Do(selection);
        }

        public Form MainForm
        {
            get { return this; }
        }

        public CType GetOpenView<CType>(string name, bool setActive) where CType : class
        {
            Control view = Controls[name];
            if (view != null && setActive)
                view.Focus();
            return view as CType;
        }

        public void AddViewer(XtraUserControl control)
        {
            control.Dock = DockStyle.Fill;
            if (control is ISelectedItemManager)
                ((ISelectedItemManager)control).SelectedItemChanged += OnViewSelectedItemChanged;
            Controls.Add(control);
            // Docked last, so the view fills the room the menu leaves.
            control.BringToFront();
        }

        private void OnViewSelectedItemChanged(object selectedItem)
        {
            if (SelectedItemChanged != null)
                SelectedItemChanged(selectedItem);
        }

        /// <summary>
        /// The selection of the front view, or null when no view reports one.
        /// </summary>
        public object SelectedItem
        {
            get
            {
                foreach (Control control in Controls)
                    if (control is ISelectedItemManager)
                        return ((ISelectedItemManager)control).SelectedItem;
                return null;
            }
        }

        public event SelectedItemChangedHandler SelectedItemChanged;
    }
}

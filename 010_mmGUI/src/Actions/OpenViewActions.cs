/*
 * Opens the mounted-disk viewer. The checked state comes from whether a view named
 * "LogicalDiskView" is open in the container. It is re-announced after each run and when the
 * view's handle is destroyed, and RefreshAction listens for that. When no viewer is open, a run
 * checks for the mount driver and warns and stops if it is missing; otherwise it creates the
 * viewer and adds it to the container.
 */
using System;
using System.Windows.Forms;
using dorlafen.Controls.Actions;
using dorlafen.Controls.Forms;
using mm.GUI.Views;

namespace mm.GUI.Actions
{
    public class OpenViewActions : BaseGUIAction
    {
        #region Members

        /// <summary>
        /// Controller handed unchanged to each new LogicalDiskView.
        /// </summary>
        private MountControler _ñontroler;
        private IMainContainer _mainContainer;
        private bool _fShowOpenView;
        private IMountManager _mountManager;
        private string _appIcon;

        #endregion

        #region Constructor

        public OpenViewActions(MountControler ñontroler, 
            string appIcon, IMainContainer mainContainer, bool fShowOpenView, IMountManager mountManager
            ) :
            base("Mounted Disk Viewer", "mountdisk", "View")
        {
            _appIcon = appIcon;
            _fShowOpenView = fShowOpenView;
            _ñontroler = ñontroler;
            _mainContainer = mainContainer;
            _mountManager = mountManager;
        }
        #endregion

        #region BaseGUIAction Members

        protected override bool IsChecked()
        {
            // There is no separate flag: checked simply means the container currently has the
            // named view open.
            return _mainContainer.GetOpenView<LogicalDiskView>("LogicalDiskView", true) != null;
        }

        public override void Do(object obj)
        {
            LogicalDiskView viewer = _mainContainer.GetOpenView<LogicalDiskView>("LogicalDiskView", true);
            if (viewer == null)
            {
                if (!_mountManager.MountDriverIsPresent) 
                {
                    MessageBox.Show(_mainContainer.MainForm, " The p2eemnt mount driver is not found." +
                                            " You can't use this functionally without the driver." +
                                            " Please install the p2eemnt driver",
                        "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                viewer            = new LogicalDiskView(_mainContainer, _appIcon, _ñontroler, _fShowOpenView);
                // This name must match the key passed to GetOpenView here, in RefreshAction and in
                // the list actions, or none of them will find the view.
                viewer.Name       = "LogicalDiskView";
                // HandleDestroyed serves as the close signal, so the checked state drops when the
                // view goes away.
                viewer.HandleDestroyed += new EventHandler(view_FormClosed);
                _mainContainer.AddViewer(viewer);
            }
            else
            {
                // An already open viewer is left as it is; only the checked state is re-announced.
                viewer = null;
            }

            OnCheckedChanged();
        }

        private void view_FormClosed(object sender, EventArgs e)
        {
            LogicalDiskView view = sender as LogicalDiskView;
            // Unhooks so that the destroyed view's event no longer references this action.
            view.HandleDestroyed -= new EventHandler(view_FormClosed);
            OnCheckedChanged();
        }

        #endregion

    }
}

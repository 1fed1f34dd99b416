/*
 * Re-reads the mount state through the controller on demand. It is enabled only while the
 * LogicalDiskView is open. That view opens and closes through OpenViewActions, so this action
 * listens to its CheckedChanged to re-evaluate. Any exception from the refresh is shown in an
 * error box instead of propagating.
 */
using System;
using dorlafen.Controls.Forms;

using System.Windows.Forms;
using dorlafen.Controls.Actions;
using dorlafen.Controls.Utils;
using dorlafen.Controls;
using mm.GUI.Views;

namespace mm.GUI.Actions
{
    public class RefreshAction : BaseGUIAction
    {
        #region Members

        private string _appIconName;
        private MountControler _mountControler;
        private IMainContainer _mainContainer;
        private OpenViewActions _openViewActions;

        #endregion

        #region Constructor

        public RefreshAction(string appIconName, MountControler mountControler,
            IMainContainer mainContainer, OpenViewActions openViewActions, Keys button) :
            base("Refresh", "refresh_mount", "View", button)
        {
            _openViewActions = openViewActions;
            _appIconName     = appIconName;
            _mountControler  = mountControler;
            _mainContainer   = mainContainer;
            openViewActions.CheckedChanged += new BoolHandler(openViewActions_CheckedChanged);
        }

        #endregion

        /// <summary>
        /// The flag value itself is ignored; only the prompt to re-evaluate the enable state
        /// matters.
        /// </summary>
        void openViewActions_CheckedChanged(bool fValue)
        {
            OnEnableChanged();
        }

        protected override bool IsEnable()
        {
            return _mainContainer.GetOpenView<LogicalDiskView>("LogicalDiskView", true) != null;
        }

        public override void Do(object obj)
        {
            try
            {
                // A failure shows up as a message box with the exception text and a Stop icon.
                _mountControler.Refresh();
            }
            catch (Exception ex)
            {
                MessageBox.Show(_mainContainer.MainForm,
                    ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
    }
}

using System;
using System.Windows.Forms;
using dorlafen.Interfaces.CaseDB;
using P2CModel.NativeWrappers;
using UtilsLib.Utills;

namespace CommanderControlLib.Wizards.SearchWizard
{
    /// <summary>
    /// Starts the model and the engine for the search wizard when it runs on its own, without the
    /// main window that normally does it, and stops them when the wizard closes.
    /// </summary>
    public class LiteInitializer
    {
        private readonly Form owner;
        // Kept in fields so the engine's callbacks are not collected while it holds them.
        private readonly DongleFailDelegate dongleFail;
        private readonly DongleForceCloseDelegate dongleForceClose;
        private readonly DongleForceCloseDelegate dongleFound;

        public LiteInitializer(Form owner)
        {
            this.owner = owner;
            dongleFail = DongleFail;
            dongleForceClose = DongleForceClose;
            dongleFound = delegate { };

            Common.Model.Init(Common.Config, Common.ImageKeeper,
                NameChecker.PathCombine(AppDomain.CurrentDomain.BaseDirectory, "plugins"),
                Common.AppInstanceMutexName,
                NameChecker.PathCombine(P2CModel.ProjectsDefinition.LogFolder, "Logs"),
                DataProviderManager(),
                dongleFail, dongleForceClose, dongleFound, (P2CModel.Model.IExifProvider)Common.ExifProvider);
            Common.Model.InitTaskPool(Common.Config.RunningTasksMaxCount);
        }

        /// <summary>
        /// The case database manager of P2CDatabase, which the program ships beside this library
        /// (the main window passes P2CDatabase.DataProviderManager.Self).
        /// </summary>
        private static IDataProviderManager DataProviderManager()
        {
            Type type = Type.GetType("P2CDatabase.DataProviderManager, P2CDatabase", true);
            return (IDataProviderManager)type.GetProperty("Self").GetValue(null, null);
        }

        private void DongleFail(int seconds)
        {
            OnOwnerThread(delegate
            {
                MessageBox.Show(owner, string.Format(Common.ResourceManager.GetMessage("DongleFail"), seconds),
                    Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            });
        }

        private void DongleForceClose()
        {
            OnOwnerThread(delegate { owner.Close(); });
        }

        private void OnOwnerThread(MethodInvoker action)
        {
            if (owner.IsDisposed)
                return;
            if (owner.InvokeRequired)
                owner.BeginInvoke(action);
            else
                action();
        }

        public void Uninit()
        {
            Common.Model.Uninit();
        }
    }
}

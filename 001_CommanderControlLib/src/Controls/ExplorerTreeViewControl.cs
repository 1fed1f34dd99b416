using System.Threading;
using System.Windows.Forms;
using P2CModel.Model;

namespace CommanderControlLib.Controls
{
    /// <summary>
    /// The "Case content" tree: the active case's node with its evidence below it.
    /// </summary>
    public class ExplorerTreeViewControl : BaseTreeViewControl
    {
        private readonly object syncProcessing = new object();

        public ExplorerTreeViewControl()
        {
            Text = Common.ResourceManager.GetHeader("Explorer.Title");
            Dock = DockStyle.Fill;
            Common.SetCommonFormOptions(this);
        }

        /// <summary>
        /// Shows the case (nothing when it is null).
        /// </summary>
        public void ActiveCaseChanged(Case activeCase)
        {
            LockProcessing(delegate
            {
                if (activeCase != null)
                    RefillRootNode(activeCase.CaseNode);
                else
                    ClearNodes();
            });
        }

        /// <summary>
        /// Runs action (a rebuild of the tree) alone and with drawing held until it ends.
        /// </summary>
        public void LockProcessing(ThreadStart action)
        {
            lock (syncProcessing)
            {
                treeView.BeginUpdate();
                try
                {
                    action();
                }
                finally
                {
                    treeView.EndUpdate();
                }
            }
        }
    }
}

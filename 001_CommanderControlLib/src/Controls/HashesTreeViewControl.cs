using System.Windows.Forms;
using P2CModel.Model;

namespace CommanderControlLib.Controls
{
    /// <summary>
    /// The "Hashes" tree: the hash databases attached to the active case.
    /// </summary>
    public class HashesTreeViewControl : BaseTreeViewControl
    {
        public HashesTreeViewControl()
        {
            Text = Common.ResourceManager.GetHeader("Hashes");
            Dock = DockStyle.Fill;
            Common.SetCommonFormOptions(this);
        }

        /// <summary>
        /// Shows the case's hash databases (nothing when it is null).
        /// </summary>
        public void ActiveCaseChanged(Case activeCase)
        {
            if (activeCase != null)
                RefillRootNode(activeCase.HashesRootNode);
            else
                ClearNodes();
        }
    }
}

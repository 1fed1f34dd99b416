using System.Windows.Forms;
using P2CModel.NodesLogic;

namespace CommanderControlLib.Controls.Registry
{
    /// <summary>
    /// A module of the registry security viewer: shows its part of the node when the tool strip
    /// button (sender) that selects it is clicked.
    /// </summary>
    public abstract class CustomCtrl : UserControl
    {
        public abstract void ShowNode(INode node, object sender);
    }
}

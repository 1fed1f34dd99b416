/*
 * Configures file property set nodes. Counter containers appear in the tree as
 * FolderReaderTreeNode with false as the third argument, other nodes get no tree node, and views
 * are a GridView built with two false flags.
 */
using CommanderControlLib.NodeControls;
using CommanderControlLib.NodeControls.GridControls;
using CommanderControlLib.NodeControls.TreeControls;
using CommanderControlLib.Views;
using P2CModel.CounterLogic;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.FilePropertyStorage {
    public class FileStorageSetGuiFactory : CommanderControlLib.NodeControls.StorageFactories.StorageGuiFactory {
        public override IGridColumnsGenerator CreateGridColumnsGenerator(INode node) {
            // Only FilePropertySetNode instances get localized property columns built with true.
            // Any other node, including null, falls back to the base columns.
            var propertyNode = node as FilePropertySetNode;
            if (propertyNode != null)
                return new LocalizedPropertiesGridColumnsGenerator(node, true);
            return base.CreateGridColumnsGenerator(node);
        }
        public override BaseTreeNode CreateTreeNode(INode node) {
            if (node is ICounterContainer) {
                return new FolderReaderTreeNode(node, this, false);
            }
            return null;
        }
        public override BaseView CreateView(INode node) {
            return new GridView(node, false, false) ;
        }
    }
}

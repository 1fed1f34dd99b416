/*
 * Contact records reuse the message factory's list node, selection and context menu. They never
 * get a tree node, and their grid shows contact columns, the same as a contact book.
 */
using CommanderControlLib.NodeControls.GridControls;
using CommanderControlLib.NodeControls.GridControls.NEMX.Contacts;
using CommanderControlLib.NodeControls.TreeControls;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.StorageFactories.NEMX.Contacts {
    class NEMX_ContactRecordGuiFactory:NEMX_MessageGuiFactory {
        public override BaseTreeNode CreateTreeNode(INode node) {
            return null;
        }
        public override IGridColumnsGenerator CreateGridColumnsGenerator(INode node) {
            return new NEMX_ContactGridColumnsGenerator(node);
        }
    }
}

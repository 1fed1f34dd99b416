/*
 * Appointments reuse the message factory's list node, selection and context menu. They get
 * appointment grid columns and never a tree node, which overrides the message factory's rule for
 * containers and attachments.
 */
using CommanderControlLib.NodeControls.GridControls.NEMX.Calendar;
using CommanderControlLib.NodeControls.GridControls;
using CommanderControlLib.NodeControls.TreeControls;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.StorageFactories.NEMX.Calendar {
    class NEMX_AppointmentGuiFactory : NEMX_MessageGuiFactory {

        public override BaseTreeNode CreateTreeNode(INode node) {
            return null;
        }

        public override IGridColumnsGenerator CreateGridColumnsGenerator(INode node) {
            return new NEMX_AppointmentGridColumnsGenerator(node);
        }
    }
}

/*
 * Chooses the viewers to offer for a selected smart-analyser node. For a decorated detected node
 * whose data type is eDefault, the choice is delegated to the select processor of the wrapped
 * node's own GUI factory. Any other node gets the default Properties-only list.
 */
using System.Collections.Generic;
using P2CModel.Nodes.Smart_Analyser;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.SelectProcessors
{
    public class AdvancedSaSelectProcessor : DefaultSelectProcessor
    {
        public override List<SelectViewer> GetSelectViewers(P2CModel.NodesLogic.INode node)
        {
            if (node is IDecoratedNode && node is AdvancedSaBaseDetectedNode && (node as AdvancedSaBaseDetectedNode).DataType == DataType.eDefault)
            {
                var decorNode = node as IDecoratedNode;
                var fac = MainFactory.GetGuiFactory(decorNode.Node);
                var pr = fac.GetSelectProcessor();
                return pr.GetSelectViewers(decorNode.Node);
            }
            return base.GetSelectViewers(node);
        }
    }
}

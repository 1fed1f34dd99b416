/*
 * Dump items get Properties followed by the Hex viewer, and nothing else.
 */
using System.Collections.Generic;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.SelectProcessors
{
    public class DumpItemSelectProcessor : DefaultSelectProcessor
    {
        public override List<SelectViewer> GetSelectViewers(INode node)
        {
            var list = base.GetSelectViewers(node);
            list.Add(SelectViewer.Hex);
            return list;
        }
    }
}

/*
 * Offers Properties for every node and adds the attachment viewer only when the node is a
 * DSCaseGridItemNode that reports attachments. Any other node type, including null, gets
 * Properties alone.
 */
using System.Collections.Generic;
using P2CModel.NodesLogic;
using P2CModel.Nodes.Storage.DSCaseStorage;

namespace CommanderControlLib.NodeControls.SelectProcessors
{
    public class DSCaseGridSelectProcessor : StorageSelectProcessor
    {
        public override List<SelectViewer> GetSelectViewers(INode node)
        {
            DSCaseGridItemNode gridItem = node as DSCaseGridItemNode;
            var list = base.GetSelectViewers(node);
            if (gridItem != null && gridItem.HasAttachments)
            {
                list.Add(SelectViewer.Attach);
            }
            return list;
        }
    }
}

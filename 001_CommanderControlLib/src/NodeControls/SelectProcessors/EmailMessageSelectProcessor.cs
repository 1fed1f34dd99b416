/*
 * Email messages get Properties, which the storage processor passes through unchanged, followed by
 * the Email viewer.
 */
using System.Collections.Generic;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.SelectProcessors
{
    public class EmailMessageSelectProcessor : StorageSelectProcessor
    {
        public override List<SelectViewer> GetSelectViewers(INode node)
        {
            var list = base.GetSelectViewers(node);
            list.Add(SelectViewer.Email);
            return list;
        }
    }
}

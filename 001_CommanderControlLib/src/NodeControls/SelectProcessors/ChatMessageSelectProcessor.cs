/*
 * Appends the chat viewer to the default list, so a chat message gets Properties followed by
 * ChatViewer.
 */
using System.Collections.Generic;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.SelectProcessors
{
    public class ChatMessageSelectProcessor : DefaultSelectProcessor
    {
        public override List<SelectViewer> GetSelectViewers(INode node)
        {
            List<SelectViewer> list = base.GetSelectViewers(node);
            list.Add(SelectViewer.ChatViewer);
            return list;
        }
    }
}

/*
 * Email attachments get Properties and the Email viewer, then the attachment-specific file, text
 * and hex viewers, then the shared Thumbnail viewer, and last the attachment extracted-text
 * viewer.
 */
using System.Collections.Generic;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.SelectProcessors
{
    public class EmailAttachmentSelectProcessor : DefaultSelectProcessor
    {
        public override List<SelectViewer> GetSelectViewers(INode node)
        {
            var list = base.GetSelectViewers(node);
            list.Add(SelectViewer.Email);
            list.Add(SelectViewer.FileAttach);
            list.Add(SelectViewer.TextAttach);
            list.Add(SelectViewer.HexAttach);
            list.Add(SelectViewer.Thumbnail);
            list.Add(SelectViewer.ExtractedTextAttach);
            return list;
        }
    }
}

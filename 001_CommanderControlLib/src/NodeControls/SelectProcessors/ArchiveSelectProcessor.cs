/*
 * Offers Properties from the base, then Hex, Text, File, Thumbnail and ExtractedText, in that
 * order; callers receive the viewers in list order.
 */
using System.Collections.Generic;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.SelectProcessors
{
    public class ArchiveSelectProcessor : StorageSelectProcessor
    {
        public override List<SelectViewer> GetSelectViewers(INode node)
        {
           var list = base.GetSelectViewers(node);            
           list.Add(SelectViewer.Hex);
           list.Add(SelectViewer.Text);
           list.Add(SelectViewer.File);
           list.Add(SelectViewer.Thumbnail);
           list.Add(SelectViewer.ExtractedText);
           return list;
        }
    }
}

/*
 * Case folders get the same five extra viewers as device files, but File comes right after
 * Properties, ahead of Text and Hex.
 */
using System.Collections.Generic;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.SelectProcessors
{
    public class DSCaseFolderSelectProcessor : StorageSelectProcessor
    {
        public override List<SelectViewer> GetSelectViewers(INode node)
        {
            var list = base.GetSelectViewers(node);
            list.Add(SelectViewer.File);
            list.Add(SelectViewer.Text);
            list.Add(SelectViewer.Hex);
            list.Add(SelectViewer.Thumbnail);
            list.Add(SelectViewer.ExtractedText);
            return list;
        }
    }
}

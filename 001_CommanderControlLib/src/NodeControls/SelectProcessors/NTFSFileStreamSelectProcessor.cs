/*
 * NTFS streams get the same viewers as plain file streams, ordered Hex, Text, File, then hex slack
 * before text slack, then Thumbnail and ExtractedText.
 */
using System.Collections.Generic;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.SelectProcessors
{
    public class NTFSFileStreamSelectProcessor : StorageSelectProcessor
    {
        public override List<SelectViewer> GetSelectViewers(INode node)
        {
            var list = base.GetSelectViewers(node);
            list.Add(SelectViewer.Hex);
            list.Add(SelectViewer.Text);
            list.Add(SelectViewer.File);
            list.Add(SelectViewer.HexFileSlack);
            list.Add(SelectViewer.TextFileSlack);
            list.Add(SelectViewer.Thumbnail);
            list.Add(SelectViewer.ExtractedText);
            return list;
        }
    }
}

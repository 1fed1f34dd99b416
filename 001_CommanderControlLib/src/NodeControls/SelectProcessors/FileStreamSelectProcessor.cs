/*
 * File streams get Properties, then Hex and Text, then the slack viewers with text before hex, and
 * finally File, Thumbnail and ExtractedText.
 */
using System.Collections.Generic;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.SelectProcessors
{
    public class FileStreamSelectProcessor : StorageSelectProcessor
    {
        public override List<SelectViewer> GetSelectViewers(INode node)
        {
            var list = base.GetSelectViewers(node);
            list.Add(SelectViewer.Hex);
            list.Add(SelectViewer.Text);
            list.Add(SelectViewer.TextFileSlack);
            list.Add(SelectViewer.HexFileSlack);
            list.Add(SelectViewer.File);
            list.Add(SelectViewer.Thumbnail);
            list.Add(SelectViewer.ExtractedText);
            return list;
        }
    }
}

using System.Collections.Generic;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.SelectProcessors
{
    /// <summary>
    /// A partition shows its properties and its raw bytes.
    /// </summary>
    public class FSPartitionSelectProcessor : StorageSelectProcessor
    {
        public override List<SelectViewer> GetSelectViewers(INode node)
        {
            var list = base.GetSelectViewers(node);
            list.Add(SelectViewer.Hex);
            return list;
        }
    }
}

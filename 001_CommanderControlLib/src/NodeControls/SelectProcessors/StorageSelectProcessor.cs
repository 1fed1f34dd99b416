/*
 * Returns the default Properties-only list unchanged; the storage-related processors derive from
 * this class and append to that list.
 */
using System.Collections.Generic;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.SelectProcessors
{
    public class StorageSelectProcessor : DefaultSelectProcessor
    {
        public override List<SelectViewer> GetSelectViewers(INode node)
        {
            var list = base.GetSelectViewers(node);
            return list;
        }
    }
}

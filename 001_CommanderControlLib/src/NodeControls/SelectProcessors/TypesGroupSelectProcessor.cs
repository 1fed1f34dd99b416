using System.Collections.Generic;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.SelectProcessors
{
    /// <summary>
    /// A group of files by type shows its properties and the thumbnails of its pictures.
    /// </summary>
    public class TypesGroupSelectProcessor : DefaultSelectProcessor
    {
        public override List<SelectViewer> GetSelectViewers(INode node)
        {
            var list = base.GetSelectViewers(node);
            list.Add(SelectViewer.Thumbnail);
            return list;
        }
    }
}

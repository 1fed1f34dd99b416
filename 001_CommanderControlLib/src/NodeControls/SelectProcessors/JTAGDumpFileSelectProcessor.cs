using System.Collections.Generic;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.SelectProcessors
{
    /// <summary>
    /// A JTAG dump shows its properties, its bytes and its text.
    /// </summary>
    public class JTAGDumpFileSelectProcessor : StorageSelectProcessor
    {
        public override List<SelectViewer> GetSelectViewers(INode node)
        {
            var list = base.GetSelectViewers(node);
            list.Add(SelectViewer.Hex);
            list.Add(SelectViewer.Text);
            return list;
        }
    }
}

using System.Collections.Generic;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.SelectProcessors
{
    /// <summary>
    /// A registry key shows its properties, its values and its security.
    /// </summary>
    public class RegistrySelectProcessor : StorageSelectProcessor
    {
        public override List<SelectViewer> GetSelectViewers(INode node)
        {
            var list = base.GetSelectViewers(node);
            list.Add(SelectViewer.Registry);
            list.Add(SelectViewer.RegValue);
            list.Add(SelectViewer.RegSecurity);
            return list;
        }
    }
}

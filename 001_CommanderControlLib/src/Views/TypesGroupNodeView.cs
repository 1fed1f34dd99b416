using CommanderControlLib.NodeControls.GridControls;
using P2CModel.Nodes.Types;

namespace CommanderControlLib.Views
{
    /// <summary>
    /// The files of one detected type (a types group) as a grid of index results with check boxes.
    /// </summary>
    public class TypesGroupNodeView : GridView
    {
        public TypesGroupNodeView(TypesGroupNode node)
            : base(node, true, true)
        {
        }

        protected override IGridColumnsGenerator CreateColumnsGenerator()
        {
            return new IndexResultGridColumnGenerator(ActiveNode);
        }
    }
}

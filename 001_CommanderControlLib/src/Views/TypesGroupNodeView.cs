using System.Collections;
using CommanderControlLib.NodeControls.GridControls;
using P2CModel.Model;
using P2CModel.Nodes.Types;
using P2CModel.NodesLogic;

namespace CommanderControlLib.Views
{
    /// <summary>
    /// The files of one detected type (a types group) as a grid of index results with check boxes.
    /// </summary>
    public class TypesGroupNodeView : GridView
    {
        private ReportResultsNode results;

        public TypesGroupNodeView(TypesGroupNode node)
            : base(node, true, true)
        {
        }

        protected override IGridColumnsGenerator CreateColumnsGenerator()
        {
            return new IndexResultGridColumnGenerator(ActiveNode);
        }

        /// <summary>
        /// The group's files as the case database lists them now (so a refresh shows the links to
        /// hash databases made since); the previous list is disposed.
        /// </summary>
        protected override INode ListedNode
        {
            get
            {
                Case activeCase;
                Common.Model.GetActiveCaseThrow(out activeCase);
                if (results != null)
                    results.Dispose();
                results = new ReportResultsNode(new ArrayList(activeCase.Provider.SelectByGroup(((TypesGroupNode)ActiveNode).Id)), activeCase.Provider);
                return results;
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            if (results != null)
                results.Dispose();
        }
    }
}

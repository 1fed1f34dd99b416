/*
 * Builds an IE cache row with propertiesOnly set to true, so PropertiesGridItem skips
 * base.FillData and fills the row from PropertyBag values.
 */
#define TRACE
using P2CModel.Nodes.Storage.IECache;
using P2CModel.NodesLogic;
using CommanderControlLib.NodeControls.GridControls;
using Elegant.Grid;

namespace CommanderControlLib.NodeControls.GridControls.IECache
{
    class IERecordGridItem : PropertiesGridItem
    {
        public IERecordGridItem(INode node, IGridColumnsGenerator columnsGenerator)
            : base(node, columnsGenerator, true)
        {

        }
    }
}

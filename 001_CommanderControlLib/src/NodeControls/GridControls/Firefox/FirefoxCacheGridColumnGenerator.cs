/*
 * Creates a FirefoxCacheGridItem for FirefoxCacheRecordNode rows and leaves every other node to
 * the base properties generator.
 */
using P2CModel.NodesLogic;
using Elegant.Grid;
using System.Windows.Forms;
using P2CModel.Nodes.Storage.Firefox;

namespace CommanderControlLib.NodeControls.GridControls.Firefox
{
    public class FirefoxCacheGridColumnGenerator : PropertiesGridColumnsGenerator
    {
        public FirefoxCacheGridColumnGenerator(INode node) : base(node) { }

        public override BaseGridItem CreateGridItem(INode node)
        {
            if (node is FirefoxCacheRecordNode)
            {
                return new FirefoxCacheGridItem(node, this);
            }

            return base.CreateGridItem(node);
        }
    }
}

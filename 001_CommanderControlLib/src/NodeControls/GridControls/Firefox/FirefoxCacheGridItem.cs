/*
 * Builds a properties grid row for a Firefox cache record. Passing false to the base constructor
 * means the base FillData runs before the property columns are filled. Text cells of records
 * marked IsMissing get a pale red background.
 */
using System.Drawing;
using P2CModel.NodesLogic;
using Elegant.Grid;
using P2CModel.Nodes.Storage.Firefox;

namespace CommanderControlLib.NodeControls.GridControls.Firefox
{
    public class FirefoxCacheGridItem : PropertiesGridItem
    {
        FirefoxCacheRecordNode recordNode;
        
        /// <summary>
        /// Shared by all instances; it is applied only to cells whose style is a TextCellStyle.
        /// </summary>
        static Color missingColor = Color.FromArgb(255, 240, 240);

        public FirefoxCacheGridItem(INode node, IGridColumnsGenerator columnsGenerator)
            : base(node, columnsGenerator, false)
        {
            // The cast throws if the generator passes a node of another type.
            recordNode = (FirefoxCacheRecordNode)node;
        }

        public override void OnModifyCellStyle(object sender, ModifyCellStyleEventArgs e)
        {
            // The base style is applied first, so the missing-record background overrides only the
            // background colour.
            base.OnModifyCellStyle(sender, e);

            if (node != null && 
                recordNode.IsMissing)
            {
                TextCellStyle style = e.Style as TextCellStyle;
                if (style != null)
                {
                    style.BackgroundColor = missingColor;
                }
            }
        }
    }
}

/*
 * Builds and styles a grid row for a DS case node. FillData first puts an empty value in every
 * cell. It then sets the check box and the attachment Yes/No cells. Next it copies each property
 * from the node's property bag into the column that the columns generator maps to "property_" plus
 * the property name, and widens that column when the text would not fit. OnModifyCellStyle then
 * draws text cells in the node's own foreground and background colors, without trimming.
 */
using static CommanderControlLib.Common;
using System;
using System.Drawing;
using P2CModel.NodesLogic;
using UtilsLib.PropertyUtils;
using System.Windows.Forms;
using Elegant.Grid;
using CommanderControlLib.NodeControls.SelectProcessors;
using P2CModel.Nodes.Storage.DSCaseStorage;
namespace CommanderControlLib.NodeControls.GridControls.DSCase
{
    public class DsCaseGridItem : BaseGridItem
    {
        public DsCaseGridItem(INode node, IGridColumnsGenerator columnsGenerator)
            : base(node, columnsGenerator)
        {
        }

        protected override void DoCosmetic()
        {
        }
        /// <summary>
        /// The Yes and No headers are looked up once and shared by all rows for the attachment
        /// column.
        /// </summary>
        private static string strYes = Common.ResourceManager.GetHeader("Yes");
        private static string strNo = Common.ResourceManager.GetHeader("No");
        protected override void FillData()
        {
            DsCaseGridColumnsGenerator gridColumnGenerator = columnsGenerator as DsCaseGridColumnsGenerator;
            DSCaseGridItemNode dsNode = node as DSCaseGridItemNode;

            // Every cell starts as an empty DataValue bound to this item, so columns with no
            // matching property still carry a value that refers back to the row.
            for (int i = 0; i < row.ItemArray.Length; i++)
                row[i] = new DataValue(this, "");

            // The check value is also kept in checkDataValue so the check state can be reached
            // later without searching the row.
            row[gridColumnGenerator.DataColumnCheck] = checkDataValue = new DataValue(this, node.IsChecked);
            row[gridColumnGenerator.DataColumnAttach] = new DataValue(this, dsNode.HasAttachments ? strYes : strNo);

            
            node.PropertyBagAccess(delegate(PropertyBag propBag)
            {
                foreach (PropertySpec spec in propBag.Properties)
                {
                    // A null result means the property has no column and is skipped; a non-null
                    // result is a column index held as a string.
                    string columnName = gridColumnGenerator.FindColumnDataName("property_" + spec.Name);
                    if (columnName != null)
                    {
                        object value = propBag.GetValueDirect(spec);
                        Size size = System.Windows.Forms.TextRenderer.MeasureText(value.ToString(), Control.DefaultFont);
                        // Columns only grow, to text width plus 5 pixels: if text measures 80 and
                        // the column is 70 wide, the width becomes 85; if the column is 90 wide,
                        // it is left alone.
                        if (gridColumnGenerator.Columns[Convert.ToInt32(columnName)].Width < size.Width+5)
                        {
                            gridColumnGenerator.Columns[Convert.ToInt32(columnName)].Width = size.Width + 5;
                        }
                        // With a sorting value creator, the cell holds the converted value used
                        // for ordering instead of the raw property value.
                        if (sortingValueCreator != null)
                            row[columnName] = new DataValue(this, sortingValueCreator.CreateSortingValue(value));
                        else
                            row[columnName] = new DataValue(this, value);
                    }
                }
            });
        }

        public override void OnModifyCellStyle(object sender, ModifyCellStyleEventArgs e)
        {
            TextCellStyle tStyle = e.Style as TextCellStyle;
            // Only text cell styles are changed, and only when the row has a node.
            if (tStyle != null && node != null)
            {
                tStyle.TextFont = UpdateFont(Control.DefaultFont);
                tStyle.TextTrimming = System.Drawing.StringTrimming.None;

                if (node != null)
                {
                    tStyle.TextColor = node.Color;
                    tStyle.HoveredTextColor = node.Color;

                    tStyle.BackgroundColor = node.BackgroundColor;
                    tStyle.HoveredBackgroundColor = node.BackgroundColor;
                }
            }
        }

    }
}

/*
 * Paints a centered attachment icon in grid cells whose row node is a DS case node with
 * attachments; all other cells stay blank. Every cell reports a fixed size, and any painting error
 * is written to the trace and swallowed.
 */
using static CommanderControlLib.Common;
using System;
using System.Windows.Forms;
using System.Diagnostics;
using UtilsLib;
using System.Net.Mail;
using System.Drawing;
using Elegant.Grid;
using P2CModel.Nodes.Storage.DSCaseStorage;
using P2CModel.NodesLogic;
using CommanderControlLib.NodeControls.SelectProcessors;

namespace CommanderControlLib.NodeControls.GridControls.DSCase
{
    public class GridAttachContentViewer : Elegant.Grid.ICellContentViewer
    {
        /// <summary>
        /// Icon indexes are resolved once per type and used to pick images from the grid's image
        /// list.
        /// </summary>
        private static int attIndex = ImageKeeper.GetIconIndex("attach");
        private static int attIndexDeleted = ImageKeeper.GetIconIndex("attach_deleted");

        public Size Measure(Cell cell, Graphics g)
        {
            // The fixed size fits one 16-pixel icon with side space.
            return new Size(36, 16);
        }

        public void Paint(Cell cell, Graphics g)
        {
            try
            {
                Rectangle rect = cell.ContentRectangle;
                if ((cell as ObjectAssociatedWithGrid).GridControl.ImageList != null)
                {
                    DataValue d = cell.DataValue as DataValue;
                    DSCaseGridItemNode dsNode = d.GridItem.Node as DSCaseGridItemNode;
                    if (dsNode != null && dsNode.HasAttachments)
                    {
                        Image img = null;
                        img = ((cell as ObjectAssociatedWithGrid).GridControl.ImageList.Images[attIndex]);
                        // Horizontal centering: in a 36-pixel-wide cell the offset is (36 - 16) /
                        // 2 = 10.
                        int offset = (rect.Width - 16) / 2;
                        g.DrawImage(img, rect.X + offset, rect.Y);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Errors are only traced, so one bad cell cannot abort painting of the grid.
                Trace.WriteLine(ex);
            }
        }

    }
}

/*
 * Draws one status icon for a message row: the flagged icon, or the deleted icon when the message
 * is soft-deleted. When both hold, the deleted icon is drawn because it is assigned second. Rows
 * that are not NEMX_MessageNode, or that have neither state, draw nothing.
 */
using static CommanderControlLib.Common;
using System.Drawing;
using Elegant.Grid;
using P2CModel.Nodes.Storage.NEMX;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.GridControls.ContentViewers
{
    public class NEMX_DeletedContentViewer : ICellContentViewer
    {
        static int deletedIndex = ImageKeeper.GetIconIndex("maildeleted");
        static int mailMarkedIndex = ImageKeeper.GetIconIndex("mailmarked");

        public Size Measure(Cell cell, Graphics g)
        {
            return new System.Drawing.Size(36, 16);
        }

        public void Paint(Cell cell, Graphics g)
        {
            Rectangle bounds = cell.ContentRectangle;

            if (cell.GridControl.ImageList != null)
            {
                DataValue dataValue = (DataValue)cell.DataValue;

                NEMX_MessageNode messageNode = dataValue.GridItem.Node as NEMX_MessageNode;
                if (messageNode == null)
                    return;

                Image image = null;

                if (messageNode.IsFlaged)
                {
                    image = cell.GridControl.ImageList.Images[mailMarkedIndex];
                }
                // Runs after the flag check and overwrites its image, so deletion wins over
                // flagging.
                if (messageNode.SoftDeleted)
                {
                    image = cell.GridControl.ImageList.Images[deletedIndex];
                }

                // Neither flagged nor soft-deleted, so the cell is left empty.
                if (image == null)
                    return;

                int x = (bounds.Width - 16) / 2;
                g.DrawImage(image, bounds.X + x, bounds.Y);
            }
        }
    }




}

/*
 * Draws an attachment icon in a message-list cell when the row's node is an NEMX_MessageNode with
 * current or past attachments. The icon indexes are looked up once in static fields. A node that
 * HadAttachments gets the deleted-attachment icon even when HasAttachments is also true. Paint
 * failures are written to Trace and are not rethrown.
 */
using static CommanderControlLib.Common;
using System;
using System.Drawing;
using System.Diagnostics;
using P2CModel.Nodes.Storage.NEMX;
using Elegant.Grid;

namespace CommanderControlLib.NodeControls.GridControls.ContentViewers
{
    public class NEMX_AttachContentViewer : ICellContentViewer
    {
        /// <summary>
        /// Resolved once per type, when the class is first used, rather than on every paint.
        /// </summary>
        static int attIndex = ImageKeeper.GetIconIndex("attach");
        static int attIndexDeleted = ImageKeeper.GetIconIndex("attach_deleted");

        public Size Measure(Cell cell, Graphics g)
        {
            return new System.Drawing.Size(36, 16);
        }

        public void Paint(Cell cell, Graphics g)
        {
            try
            {

                Rectangle bounds = cell.ContentRectangle;

                if (cell.GridControl.ImageList != null)
                {
                    DataValue dataValue = (DataValue)cell.DataValue;

                    NEMX_MessageNode messageNode = dataValue.GridItem.Node as NEMX_MessageNode;

                    if (messageNode != null)
                    {
                        if (messageNode.HasAttachments || messageNode.HadAttachments)
                        {
                            Image image = null;
                            
                            // HadAttachments is checked first, so it takes precedence over
                            // HasAttachments.
                            if (messageNode.HadAttachments)
                            {
                                image = cell.GridControl.ImageList.Images[attIndexDeleted];
                            }
                            else
                            {
                                image = cell.GridControl.ImageList.Images[attIndex];
                            }

                            // Centers a 16-pixel icon; a 36-pixel cell gives x = 10.
                            int x = (bounds.Width - 16) / 2;
                            g.DrawImage(image, bounds.X + x, bounds.Y);
                        }
                    }
                }
            }
            catch (Exception _ex)
            {
                // Exceptions stop only this cell's drawing; the grid's paint continues.
                System.Diagnostics.Trace.WriteLine(_ex);
            }
        }
    }
}

using static CommanderControlLib.Common;
using System;
using System.Drawing;
using Elegant.Grid;

namespace CommanderControlLib.NodeControls.GridControls.ContentViewers
{
    /// <summary>
    /// Shows the icon of the row's item (it tells the message class) centred in the cell, in
    /// place of the class text.
    /// </summary>
    public class NEMX_MessageClassContentViewer : ICellContentViewer
    {
        public Size Measure(Cell cell, Graphics g)
        {
            return new System.Drawing.Size(32, 16);
        }

        public void Paint(Cell cell, Graphics g)
        {
            try
            {
                Rectangle bounds = cell.ContentRectangle;
                DataValue dataValue = cell.DataValue as DataValue;
                if (cell.GridControl.ImageList != null && dataValue != null && dataValue.GridItem != null)
                {
                    int index = ImageKeeper.GetIconIndex(dataValue.GridItem.Node.IconName);
                    if (index >= 0 && index < cell.GridControl.ImageList.Images.Count)
                        g.DrawImage(cell.GridControl.ImageList.Images[index], bounds.X + (bounds.Width - 16) / 2, bounds.Y);
                }
            }
            catch (Exception _ex)
            {
                System.Diagnostics.Trace.WriteLine(_ex);
            }
        }
    }
}

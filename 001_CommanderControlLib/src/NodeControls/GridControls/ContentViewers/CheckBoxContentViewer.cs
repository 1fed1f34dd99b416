/*
 * Draws a checked or unchecked checkbox image in a grid cell, centred horizontally at the top of
 * the content area. InCheckBox lets mouse handlers hit-test the same 16x16 square.
 */
namespace CommanderControlLib.NodeControls.GridControls.ContentViewers
{
  using P2CModel.NodesLogic;

  using static CommanderControlLib.Common;
  using Elegant.Grid;

  using System.Security.Policy;

  using System.Drawing;
  using System;

  /// <summary>
  /// Контент вьювер для чекбоксов в гридах
  /// </summary>
  class CheckBoxContentViewer : ICellContentViewer
  {

    static Image checkbox = ImageKeeper.GetImage("checkbox");
    static Image checkbox_checked = ImageKeeper.GetImage("checkbox_checked");


    /// <summary>
    /// Fixed size, whatever the cell holds.
    /// </summary>
    public Size Measure(Cell cell, Graphics g)
    {
      // 36x16 - size of checkbox
      return new Size(36, 16);
    }


    /// <summary>
    /// Nothing is drawn while the grid has no ImageList; the cell's DataValue.Data must hold a
    /// bool.
    /// </summary>
    public void Paint(Cell cell, System.Drawing.Graphics g)
    {
      Rectangle contentRect = cell.ContentRectangle;
      if (cell.GridControl.ImageList != null)
      {
        DataValue cellValue = (DataValue)cell.DataValue;
        Image checkBoxImage = null;

        if ((bool)cellValue.Data)
        {
          checkBoxImage = checkbox_checked;
        }
        else
        {
          checkBoxImage = checkbox;
        }


        // Centring a 16-wide image: a content width of 40 gives (40 - 16) / 2 = 12.
        int xCenter = (contentRect.Width - 16) / 2;

        g.DrawImage(checkBoxImage, contentRect.X + xCenter, contentRect.Y);


      }
    }

    /// <summary>
    /// Must use the same offset as Paint, or clicks and the drawn glyph drift apart.
    /// </summary>
    public static bool InCheckBox(Cell cell, Point p)
    {
      Rectangle contentRect = cell.ContentRectangle;


      int xCenter = (contentRect.Width - 16) / 2;


      Rectangle rectCheckBox = new Rectangle(contentRect.X + xCenter, contentRect.Y, 16, 16);

      return rectCheckBox.Contains(p);

    }


  }

}

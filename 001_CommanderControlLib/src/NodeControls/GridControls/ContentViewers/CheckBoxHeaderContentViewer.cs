/*
 * Draws a header checkbox whose image follows the column's CheckAll state, optionally followed by
 * the header text, and hit-tests clicks on it. CalcOffset places the 16x16 glyph from the column's
 * Align and the measured text width. Paint and IsCheckboxClicked both call it, so the drawn square
 * and the clickable square coincide.
 */
namespace CommanderControlLib.NodeControls.GridControls.ContentViewers
{
  using P2CModel.NodesLogic;
  using static CommanderControlLib.Common;
  using Elegant.Grid;

  using System.Drawing;



  class CheckBoxHeaderContentViewer : ICellContentViewer
  {

    static Image checkbox = ImageKeeper.GetImage("checkbox");
    static Image checkbox_checked = ImageKeeper.GetImage("checkbox_checked");
    static Image checkbox_grayed = ImageKeeper.GetImage("checkbox_grayed");


    public Size Measure(Cell cell, Graphics g)
    {
      // 36x16 - size of checkbox
      return new Size(36, 16);
    }

    public void Paint(Cell cell, System.Drawing.Graphics g)
    {
      Rectangle contentRect = cell.ContentRectangle;
      

      Image checkBoxImage = null;


      // Cells of any other column type are left blank.
      CheckBoxHeaderColumn column = cell.Column as CheckBoxHeaderColumn;
      if (column == null)
        return;

      // AllChecked, Unchecked and NeedUpdate select the checked, plain and grayed images.
      NodeCheckState state = column.CheckAll;
      switch (state)
      {
        case NodeCheckState.AllChecked:
          checkBoxImage = checkbox_checked;
          break;
        case NodeCheckState.Unchecked:
          checkBoxImage = checkbox;
          break;
        case NodeCheckState.NeedUpdate:
          checkBoxImage = checkbox_grayed;
          break;
      }

      int offset = CalcOffset(cell);

      g.DrawImage(checkBoxImage, contentRect.X + offset, contentRect.Y);


      // The text starts right after the 16-wide glyph.
      if (column.ShowText)
      {
        g.DrawString(column.HeaderText, Common.Config.DefaultFont, new SolidBrush(Color.Black),
          contentRect.X + offset + 16, contentRect.Y);
      }

    }



    /// <summary>
    /// Returns the glyph's left edge inside the content rectangle. TopCenter roughly centres the
    /// glyph and text together: width 100 with text 40 wide gives (100 - 16) / 2 + 1 - 20 = 23.
    /// TopLeft gives 2. TopRight leaves 2 at the right after the glyph and text. Any other
    /// alignment gives 0. The column cast is used without a null check, so the cell's column must
    /// be a CheckBoxHeaderColumn.
    /// </summary>
    static int CalcOffset(Cell cell)
    {
      Rectangle contentRect = cell.ContentRectangle;

      CheckBoxHeaderColumn column = cell.Column as CheckBoxHeaderColumn;

      int offset = 0;


      SizeF sizeStr;
      if (column.ShowText)
      {

        sizeStr = System.Windows.Forms.TextRenderer.MeasureText(column.HeaderText, Common.Config.DefaultFont);
      }
      else
      {
        sizeStr = new SizeF(0, 0);
      }

      switch (column.Align)
      {
        case ContentAlignment.TopCenter:

          offset = (contentRect.Width - 16) / 2 + 1 - (int)sizeStr.Width / 2;
          break;
        case ContentAlignment.TopLeft:
          offset = 2;
          break;
        case ContentAlignment.TopRight:
          offset = contentRect.Width - 16 - 2 - (int)sizeStr.Width;
          break;

      }

      return offset;
    }


    public static bool IsCheckboxClicked(Cell cell, Point p)
    {
      Rectangle contentRect = cell.ContentRectangle;


      int offset = CalcOffset(cell);


      Rectangle rectCheckBox = new Rectangle(contentRect.X + offset, contentRect.Y, 16, 16);

      return rectCheckBox.Contains(p);

    }
  }
}

/*
 * Column collection for a virtual grid that takes its count and widths straight from an ISheet
 * instead of storing them. With no sheet set it reports zero columns of zero width. Widths changed
 * in the grid are written back to the sheet, and then the grid is redrawn.
 */
using SourceGrid;
using ViewersLib;

namespace ViewersLib.Controls.Spreadsheet
{
    class SpreadsheetColumns : ColumnsBase
    {
        #region Private Variables

        private ISheet sheet = null;

        #endregion

        #region Public Properties

        public ISheet Sheet
        {
            get { return sheet; }
            set { sheet = value; }
        }
        #endregion

        #region Constructors

        public SpreadsheetColumns(GridVirtual grid)
            : base(grid)
        {

        }

        #endregion

        #region ColumnsBase Override
        public override int Count
        {
            get
            {
                // A null sheet gives zero columns, so the grid has nothing to lay out until Sheet
                // is assigned.
                if (sheet != null)
                    return sheet.ColumnCount;
                else
                    return 0;
            }
        }

        public override int GetWidth(int index)
        {
            if (sheet != null)
                return sheet.GetColumnWidth(index);
            else
                return 0;
        }

        public override void SetWidth(int column, int width)
        {
            if (sheet != null)
            {
                // The sheet is the only store of widths, so GetWidth returns the new value on the
                // next layout pass.
                sheet.SetColumnWidth( column, width);
                this.Grid.Refresh();
                // Each assignment changes the control's size and so runs its resize handling. The
                // pair leaves the final width as it was.
                this.Grid.Width = this.Grid.Width + 1;
                this.Grid.Width = this.Grid.Width - 1;
            }
        }

        public override AutoSizeMode GetAutoSizeMode(int row)
        {
            return AutoSizeMode.None;
        }

        public override bool IsColumnVisible(int column)
        {
            return true;
        }
       
        public override void HideColumn(int column)
        {
        }
        
        public override void ShowColumn(int column)
        {
        }
        
        #endregion

    }
}

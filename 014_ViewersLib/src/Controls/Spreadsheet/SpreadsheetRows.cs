/*
 * Row counterpart of SpreadsheetColumns: the row count and heights come from the ISheet, and are
 * zero when none is set. Heights changed in the grid are stored in the sheet, and the grid is then
 * refreshed and resized by one pixel and back.
 */
using SourceGrid;
using ViewersLib;

namespace ViewersLib.Controls.Spreadsheet
{
    class SpreadsheetRows : RowsBase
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

        public SpreadsheetRows(GridVirtual grid)
            : base(grid)
        {

        }

        #endregion

        #region RowsBase Override

        public override int Count
        {
            get
            {
                // With no sheet there are no rows at all, including the header row that
                // SpreadsheetView draws at index 0.
                if (sheet != null)
                    return sheet.RowCount;
                else
                    return 0;

            }
        }

        public override int GetHeight(int index)
        {
            if (sheet != null)
                return sheet.GetRowHeight(index);
            else
                return 0;
        }

        public override void SetHeight(int row, int height)
        {
            if (sheet != null)
            {
                sheet.SetRowHeight( row, height);
                this.Grid.Refresh();
                this.Grid.Height = this.Grid.Height + 1;
                this.Grid.Height = this.Grid.Height - 1;
            }
        }

        /// <summary>
        /// None keeps the grid from measuring content itself, so heights only ever come from the
        /// sheet.
        /// </summary>
        public override AutoSizeMode GetAutoSizeMode( int row)
        {
            return AutoSizeMode.None;
        }

        #endregion      
    }
}

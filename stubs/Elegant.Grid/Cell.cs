// Stand-in for Elegant.Grid (third-party grid, not available here), built on DataGridView.
using System.Drawing;

namespace Elegant.Grid
{
    /// <summary>
    /// One cell of a row under a column. In an unbound grid it holds its value; in a bound grid
    /// its value is the data source's.
    /// </summary>
    public class Cell : ObjectAssociatedWithGrid
    {
        private object dataValue;

        public Column Column { get; internal set; }
        public Row Row { get; internal set; }

        public object DataValue
        {
            get { return GridControl == null ? dataValue : GridControl.ReadCellValue(this, dataValue); }
            set
            {
                dataValue = value;
                if (GridControl != null)
                    GridControl.WriteCellValue(this, value);
            }
        }

        public object DisplayValue { get { return DataValue; } }

        /// <summary>
        /// Where the cell's content is on the grid (empty while the cell is not shown).
        /// </summary>
        public Rectangle ContentRectangle
        {
            get { return GridControl == null ? Rectangle.Empty : GridControl.GetContentRectangle(this); }
        }

        /// <summary>
        /// A copy of the style the cell is drawn with: its column's style for its kind, else the
        /// grid's, else a plain text style.
        /// </summary>
        public CellStyle GetInheritedStyleClone()
        {
            System.Type kind = this is ColumnHeaderCell ? typeof(ColumnHeaderCellStyle) : typeof(TextCellStyle);
            CellStyle style = Column == null ? null : Column.CellStyles.Find(kind);
            if (style == null && GridControl != null)
                style = GridControl.CellStyles.Find(kind);
            return style == null ? (CellStyle)System.Activator.CreateInstance(kind) : style.Clone();
        }

        public void CancelEdit()
        {
            if (GridControl != null)
                GridControl.View.CancelEdit();
        }

        public void Focus()
        {
            if (GridControl != null)
                GridControl.FocusedCell = this;
        }
    }
}

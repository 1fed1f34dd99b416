// Stand-in for Elegant.Grid (third-party grid, not available here), built on DataGridView.
using System.Collections.Generic;

namespace Elegant.Grid
{
    /// <summary>
    /// A row of the grid; Index is its place among the shown rows (-1 while not shown).
    /// </summary>
    public class Row : ObjectAssociatedWithGrid
    {
        public class CellCollection : List<Cell>
        {
            public Cell FindByColumn(Column column)
            {
                return Find(c => c.Column == column);
            }

            public Cell this[Column column] { get { return FindByColumn(column); } }
        }

        private readonly CellCollection children = new CellCollection();

        public object Tag { get; set; }
        public int Index { get; internal set; } = -1;
        public CellCollection Children { get { return children; } }
    }
}

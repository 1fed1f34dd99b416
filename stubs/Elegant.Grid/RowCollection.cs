// Stand-in for Elegant.Grid (third-party grid, not available here), built on DataGridView.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Elegant.Grid
{
    /// <summary>
    /// Rows of a grid or of a group row; a change redraws the grid.
    /// </summary>
    public class RowCollection : Collection<Row>
    {
        private readonly GridControlBase grid;

        public RowCollection(GridControlBase grid)
        {
            this.grid = grid;
        }

        public void AddRange(IEnumerable<Row> rows)
        {
            if (grid != null) grid.BeginUpdate();
            foreach (Row r in rows)
                Add(r);
            if (grid != null) grid.EndUpdate();
        }

        protected override void InsertItem(int index, Row item)
        {
            base.InsertItem(index, item);
            Changed();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Changed();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed();
        }

        private void Changed()
        {
            if (grid != null)
                grid.OnRowsChanged();
        }
    }
}

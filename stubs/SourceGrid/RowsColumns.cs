// Stand-in for SourceGrid.RowsBase and SourceGrid.ColumnsBase (SourceGrid grid library): the rows and
// columns of a virtual grid, with their count and sizes supplied by a subclass.
namespace SourceGrid
{
    public abstract class RowsBase
    {
        protected RowsBase(GridVirtual grid) { Grid = grid; }
        public GridVirtual Grid { get; private set; }
        public abstract int Count { get; }
        public abstract int GetHeight(int index);
        public abstract void SetHeight(int row, int height);
        public virtual AutoSizeMode GetAutoSizeMode(int row) { return AutoSizeMode.None; }
    }

    public abstract class ColumnsBase
    {
        protected ColumnsBase(GridVirtual grid) { Grid = grid; }
        public GridVirtual Grid { get; private set; }
        public abstract int Count { get; }
        public abstract int GetWidth(int index);
        public abstract void SetWidth(int column, int width);
        public virtual AutoSizeMode GetAutoSizeMode(int column) { return AutoSizeMode.None; }
        public virtual bool IsColumnVisible(int column) { return true; }
        public virtual void HideColumn(int column) { }
        public virtual void ShowColumn(int column) { }
    }
}

// Stand-in for Elegant.Grid (third-party grid, not available here), built on DataGridView.
namespace Elegant.Grid
{
    public abstract class ObjectAssociatedWithGrid
    {
        public GridControlBase GridControl { get; internal set; }
    }
}

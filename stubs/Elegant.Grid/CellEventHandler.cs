// Stand-in for Elegant.Grid (third-party grid, not available here), built on DataGridView.
namespace Elegant.Grid
{
    public delegate void CellEventHandler(object sender, CellEventArgs e);
}

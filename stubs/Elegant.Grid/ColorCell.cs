// Stand-in for Elegant.Grid (third-party grid, not available here), built on DataGridView.
namespace Elegant.Grid
{
    /// <summary>
    /// A cell whose value is a Color, drawn as a swatch.
    /// </summary>
    public class ColorCell : Cell { }
}

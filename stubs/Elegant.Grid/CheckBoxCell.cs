// Stand-in for Elegant.Grid (third-party grid, not available here), built on DataGridView.
namespace Elegant.Grid
{
    /// <summary>
    /// A cell shown as a check box (its column is a check box column).
    /// </summary>
    public class CheckBoxCell : Cell { }
}

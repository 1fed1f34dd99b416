// Stand-in for Elegant.Grid (third-party grid, not available here), built on DataGridView.
namespace Elegant.Grid
{
    public enum ButtonState { Normal, Hovered, Pressed, Disabled }
}

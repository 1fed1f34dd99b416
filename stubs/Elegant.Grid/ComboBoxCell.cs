// Stand-in for Elegant.Grid (third-party grid, not available here), built on DataGridView.
namespace Elegant.Grid
{
    /// <summary>
    /// A cell with a drop-down button on its right.
    /// </summary>
    public class ComboBoxCell : Cell
    {
        public class Button
        {
            public ButtonState State { get; set; }
        }

        private readonly Button rightButton = new Button();

        public Button RightButton { get { return rightButton; } }
    }
}

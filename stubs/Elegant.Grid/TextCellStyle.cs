// Stand-in for Elegant.Grid (third-party grid, not available here), built on DataGridView.
using System;
using System.Drawing;

namespace Elegant.Grid
{
    public class TextCellStyle : CellStyle
    {
        public Color BackgroundColor { get; set; } = Color.Empty;
        public Color HoveredBackgroundColor { get; set; } = Color.Empty;
        public Color TextColor { get; set; } = Color.Empty;
        public Color HoveredTextColor { get; set; } = Color.Empty;
        public Color SelectedTextColor { get; set; } = Color.Empty;
        public Color SelectedHoveredTextColor { get; set; } = Color.Empty;
        public Font TextFont { get; set; }
        public ContentAlignment TextAlignment { get; set; } = ContentAlignment.MiddleLeft;
        public StringTrimming TextTrimming { get; set; } = StringTrimming.EllipsisCharacter;
        /// <summary>
        /// An ICellContentViewer type that draws the cells instead of the text.
        /// </summary>
        public Type CustomContentViewerType { get; set; }
    }
}

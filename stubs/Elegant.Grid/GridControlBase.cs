// Stand-in for Elegant.Grid (third-party grid, not available here), built on DataGridView.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Elegant.Grid
{
    /// <summary>
    /// What bound and unbound grids share: columns, styles, focus, editing, header clicks and the
    /// drawing of images and content viewers, over an inner DataGridView.
    /// </summary>
    public class GridControlBase : UserControl, System.ComponentModel.ISupportInitialize
    {
        /// <summary>The designer's initialisation bracket: layout waits until EndInit.</summary>
        public void BeginInit() { SuspendLayout(); }

        public void EndInit() { ResumeLayout(); }

        public class ColumnCollection : Collection<Column>
        {
            private readonly GridControlBase grid;

            internal ColumnCollection(GridControlBase grid) { this.grid = grid; }

            public void AddRange(Column[] columns)
            {
                foreach (Column c in columns)
                    Add(c);
            }

            protected override void InsertItem(int index, Column item)
            {
                base.InsertItem(index, item);
                grid.View.Columns.Insert(index, item.CreateViewColumn());
                grid.OnRowsChanged();
            }

            protected override void RemoveItem(int index)
            {
                grid.View.Columns.RemoveAt(index);
                base.RemoveItem(index);
            }

            protected override void ClearItems()
            {
                grid.View.Columns.Clear();
                base.ClearItems();
            }
        }

        protected internal readonly DataGridView View = new DataGridView();
        private readonly ColumnCollection columns;
        private readonly CellStyle.Collection cellStyles = new CellStyle.Collection();
        private readonly Dictionary<Type, ICellContentViewer> viewers = new Dictionary<Type, ICellContentViewer>();
        private int updating;

        public GridControlBase()
        {
            columns = new ColumnCollection(this);
            View.Dock = DockStyle.Fill;
            View.AllowUserToAddRows = false;
            View.AllowUserToDeleteRows = false;
            View.AutoGenerateColumns = false;
            View.RowHeadersVisible = false;
            View.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            View.BackgroundColor = SystemColors.Window;
            View.BorderStyle = System.Windows.Forms.BorderStyle.None;
            View.CellPainting += View_CellPainting;
            View.CurrentCellChanged += delegate { Raise(FocusedCellChanged, FocusedCell); };
            View.CellBeginEdit += View_CellBeginEdit;
            View.CellEndEdit += View_CellEndEdit;
            View.CurrentCellDirtyStateChanged += delegate
            {
                if (View.CurrentCell is DataGridViewCheckBoxCell)
                    View.CommitEdit(DataGridViewDataErrorContexts.Commit);
            };
            View.ColumnHeaderMouseClick += View_ColumnHeaderMouseClick;
            View.DataError += delegate (object s, DataGridViewDataErrorEventArgs e) { e.ThrowException = false; };
            View.MouseDown += delegate (object s, MouseEventArgs e) { OnMouseDown(e); };
            View.MouseUp += delegate (object s, MouseEventArgs e) { OnMouseUp(e); };
            View.DoubleClick += delegate { OnDoubleClick(EventArgs.Empty); };
            View.KeyUp += delegate (object s, KeyEventArgs e) { OnKeyUp(e); };
            View.CellFormatting += View_CellFormatting;
            View.ColumnWidthChanged += delegate (object s, DataGridViewColumnEventArgs e)
            {
                Column column = ColumnOf(e.Column.Index);
                if (column != null && ColumnWidthChanged != null)
                    ColumnWidthChanged(this, new ColumnEventArgs(column));
            };
            Controls.Add(View);
        }

        public ColumnCollection Columns { get { return columns; } }
        public CellStyle.Collection CellStyles { get { return cellStyles; } }
        public ImageList ImageList { get; set; }

        public bool AllowColumnReordering { get { return View.AllowUserToOrderColumns; } set { View.AllowUserToOrderColumns = value; } }
        public bool AllowColumnResizing { get { return View.AllowUserToResizeColumns; } set { View.AllowUserToResizeColumns = value; } }
        public bool HorizontalScrollBarVisible { get { return (View.ScrollBars & ScrollBars.Horizontal) != 0; } set { SetScrollBar(ScrollBars.Horizontal, value); } }
        public bool VerticalScrollBarVisible { get { return (View.ScrollBars & ScrollBars.Vertical) != 0; } set { SetScrollBar(ScrollBars.Vertical, value); } }
        public bool HorizontalScrollingEnabled { get { return HorizontalScrollBarVisible; } set { HorizontalScrollBarVisible = value; } }
        // Scroll-bar and glyph cosmetics of the real grid: the DataGridView draws its own.
        public bool AutoHideVerticalScrollBar { get; set; }
        public bool DockRepositionExpected { get; set; }
        public string HeaderLeftHoveredCustomGlyphName { get; set; }
        public string HeaderLeftNormalCustomGlyphName { get; set; }
        public string HeaderRightHoveredCustomGlyphName { get; set; }
        public string HeaderRightNormalCustomGlyphName { get; set; }
        public bool HorizontalScrollBarEnabled { get; set; } = true;
        public int HorizontalScrollBarHeight { get; set; }
        public int HorizontalScrollBarLargeChange { get; set; }
        public int HorizontalScrollBarMaximum { get; set; }
        public int HorizontalScrollBarSmallChange { get; set; }
        public int HorizontalScrollBarValue { get; set; }
        public bool ShowHorizontalScrollBarButtons { get; set; }
        public bool ShowVerticalScrollBarButtons { get; set; }
        public bool VerticalScrollBarEnabled { get; set; } = true;
        public int VerticalScrollBarLargeChange { get; set; }
        public int VerticalScrollBarMaximum { get; set; }
        public int VerticalScrollBarSmallChange { get; set; }
        public int VerticalScrollBarValue { get; set; }
        public int VerticalScrollBarWidth { get; set; }

        public event CellEventHandler FocusedCellChanged;
        public event CellEventHandler CellEditStarted;
        public event CellEventHandler CellEditCommitted;
        /// <summary>
        /// A click on a column header: the header cell and the point in grid coordinates.
        /// </summary>
        public event Action<object, Cell, Point> ColumnHeaderClicked;
        /// <summary>
        /// A cell is about to be drawn; handlers may change its style (colours, font, left image).
        /// </summary>
        public event EventHandler<ModifyCellStyleEventArgs> ModifyCellStyle;
        /// <summary>
        /// A cell's value is about to be shown; handlers may give the text to show.
        /// </summary>
        public event EventHandler<CellDataEventArgs> ModifyCellDisplayValue;
        public event EventHandler<ColumnEventArgs> ColumnWidthChanged;

        /// <summary>
        /// The cell at a point in grid coordinates, or null.
        /// </summary>
        public Cell GetCellAt(Point p)
        {
            DataGridView.HitTestInfo hit = View.HitTest(p.X, p.Y);
            return hit.Type == DataGridViewHitTestType.Cell ? CellAt(hit.RowIndex, hit.ColumnIndex) : null;
        }

        /// <summary>
        /// The cell with the focus, or null; setting null removes the focus.
        /// </summary>
        public Cell FocusedCell
        {
            get { return View.CurrentCell == null ? null : CellAt(View.CurrentCell.RowIndex, View.CurrentCell.ColumnIndex); }
            set
            {
                if (value == null || value.Row == null || value.Row.Index < 0 || value.Column == null || value.Column.ViewColumn == null)
                    View.CurrentCell = null;
                else
                    View.CurrentCell = View[value.Column.ViewColumn.Index, value.Row.Index];
            }
        }

        public void BeginUpdate()
        {
            updating++;
        }

        public void EndUpdate()
        {
            if (updating > 0 && --updating == 0)
                OnRowsChanged();
        }

        protected bool IsUpdating { get { return updating > 0; } }

        protected override void OnContextMenuStripChanged(EventArgs e)
        {
            View.ContextMenuStrip = ContextMenuStrip;
            base.OnContextMenuStripChanged(e);
        }

        /// <summary>
        /// Rows or their captions changed: an unbound grid lays its rows out again.
        /// </summary>
        internal protected virtual void OnRowsChanged() { }

        /// <summary>
        /// The cell shown at a view row and column, or null.
        /// </summary>
        internal protected virtual Cell CellAt(int rowIndex, int columnIndex) { return null; }

        internal virtual object ReadCellValue(Cell cell, object stored) { return stored; }

        internal virtual void WriteCellValue(Cell cell, object value) { }

        internal Rectangle GetContentRectangle(Cell cell)
        {
            if (cell.Column == null || cell.Column.ViewColumn == null || cell.Column.ViewColumn.Index < 0)
                return Rectangle.Empty;
            int row = cell is ColumnHeaderCell ? -1 : (cell.Row == null ? -2 : cell.Row.Index);
            if (row < -1 || row >= View.Rows.Count)
                return Rectangle.Empty;
            return View.GetCellDisplayRectangle(cell.Column.ViewColumn.Index, row, false);
        }

        protected Column ColumnOf(int viewColumnIndex)
        {
            foreach (Column c in columns)
                if (c.ViewColumn != null && c.ViewColumn.Index == viewColumnIndex)
                    return c;
            return null;
        }

        private void SetScrollBar(ScrollBars bar, bool on)
        {
            View.ScrollBars = on ? View.ScrollBars | bar : View.ScrollBars & ~bar;
        }

        private void Raise(CellEventHandler handler, Cell cell)
        {
            if (handler != null)
                handler(this, new CellEventArgs(cell));
        }

        private void View_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            Cell cell = CellAt(e.RowIndex, e.ColumnIndex);
            if (cell == null || (cell.Column != null && !cell.Column.AllowEditing) || !cell.GetInheritedStyleClone().AllowEdit)
            {
                e.Cancel = true;
                return;
            }
            Raise(CellEditStarted, cell);
        }

        private void View_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            Cell cell = CellAt(e.RowIndex, e.ColumnIndex);
            if (cell == null)
                return;
            cell.DataValue = View[e.ColumnIndex, e.RowIndex].Value;
            Raise(CellEditCommitted, cell);
        }

        private void View_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            Column column = ColumnOf(e.ColumnIndex);
            if (column == null || ColumnHeaderClicked == null)
                return;
            Rectangle r = View.GetCellDisplayRectangle(e.ColumnIndex, -1, false);
            ColumnHeaderClicked(this, new ColumnHeaderCell(this, column), new Point(r.X + e.X, r.Y + e.Y));
        }

        private void View_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            Cell cell = ModifyCellDisplayValue == null ? null : CellAt(e.RowIndex, e.ColumnIndex);
            if (cell == null)
                return;
            var args = new CellDataEventArgs(cell);
            ModifyCellDisplayValue(this, args);
            if (!ReferenceEquals(args.NewValue, cell.DataValue))
            {
                e.Value = Convert.ToString(args.NewValue);
                e.FormattingApplied = true;
            }
        }

        private ICellContentViewer Viewer(Type type)
        {
            ICellContentViewer viewer;
            if (type == null)
                return null;
            if (!viewers.TryGetValue(type, out viewer))
                viewers[type] = viewer = (ICellContentViewer)Activator.CreateInstance(type);
            return viewer;
        }

        /// <summary>
        /// Draws a cell with its style: colours, font and alignment; a left image; or the style's
        /// content viewer in place of the text.
        /// </summary>
        private void View_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex < 0)
                return;
            Column column = ColumnOf(e.ColumnIndex);
            Cell cell = e.RowIndex == -1 ? (column == null ? null : new ColumnHeaderCell(this, column)) : CellAt(e.RowIndex, e.ColumnIndex);
            if (cell == null)
                return;
            CellStyle style = cell.GetInheritedStyleClone();
            if (style is TextCellStyle && ((TextCellStyle)style).TextFont == null)
                ((TextCellStyle)style).TextFont = e.CellStyle.Font;   // a text style keeps the cell's font unless set
            if (ModifyCellStyle != null && e.RowIndex >= 0)
                ModifyCellStyle(this, new ModifyCellStyleEventArgs(cell, style));
            Type viewerType = style is TextCellStyle ? ((TextCellStyle)style).CustomContentViewerType
                : style is ColumnHeaderCellStyle ? ((ColumnHeaderCellStyle)style).CustomContentViewerType : null;
            var text = style as TextCellStyle;
            if (text != null)
            {
                if (!text.BackgroundColor.IsEmpty) e.CellStyle.BackColor = text.BackgroundColor;
                if (!text.TextColor.IsEmpty) e.CellStyle.ForeColor = text.TextColor;
                if (!text.SelectedTextColor.IsEmpty) e.CellStyle.SelectionForeColor = text.SelectedTextColor;
                if (text.TextFont != null) e.CellStyle.Font = text.TextFont;
                e.CellStyle.Alignment = (DataGridViewContentAlignment)(int)text.TextAlignment;
                e.CellStyle.WrapMode = text.TextTrimming == System.Drawing.StringTrimming.None ? DataGridViewTriState.True : DataGridViewTriState.False;
            }
            ICellContentViewer viewer = Viewer(viewerType);
            bool image = ImageList != null && style.LeftImageIndex >= 0 && style.LeftImageIndex < ImageList.Images.Count;
            if (viewer == null && !image)
            {
                if (cell.DataValue is Color)
                {
                    e.Paint(e.CellBounds, DataGridViewPaintParts.Background | DataGridViewPaintParts.Border);
                    using (var brush = new SolidBrush((Color)cell.DataValue))
                        e.Graphics.FillRectangle(brush, Rectangle.Inflate(e.CellBounds, -3, -3));
                    e.Handled = true;
                }
                return;
            }
            e.Paint(e.CellBounds, DataGridViewPaintParts.Background | DataGridViewPaintParts.Border | DataGridViewPaintParts.SelectionBackground);
            if (viewer != null)
                viewer.Paint(cell, e.Graphics);
            else
            {
                Image img = ImageList.Images[style.LeftImageIndex];
                e.Graphics.DrawImage(img, e.CellBounds.X + 2, e.CellBounds.Y + (e.CellBounds.Height - img.Height) / 2);
                var bounds = new Rectangle(e.CellBounds.X + img.Width + 4, e.CellBounds.Y, e.CellBounds.Width - img.Width - 4, e.CellBounds.Height);
                bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
                TextRenderer.DrawText(e.Graphics, Convert.ToString(e.FormattedValue), e.CellStyle.Font, bounds,
                    selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
            e.Handled = true;
        }
    }
}

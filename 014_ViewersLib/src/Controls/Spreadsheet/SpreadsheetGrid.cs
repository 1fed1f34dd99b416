/*
 * Hosts a spreadsheet sheet in a virtual SourceGrid grid. Assigning Workbook shows sheet 0, and
 * ShowSheet first rebuilds a quad-tree of merged ranges from the sheet's merge areas, then points
 * the row, column and shared cell objects at that sheet and repaints. Every grid position is
 * served by one shared cell, and painting widens a position inside a merge to the whole merged
 * rectangle, drawing each merge once per paint pass. Moving the mouse onto a new cell can show a
 * tooltip with the cell's full text, when the sheet reports that text as not entirely visible, and
 * another with the cell's comment. Exceptions from painting and mouse handling go to the owning
 * control or to trace output.
 */
using System.Drawing;
using System.Windows.Forms;
using SourceGrid;
using SourceGrid.Cells.Controllers;
using Diag = System.Diagnostics;

namespace ViewersLib.Controls.Spreadsheet
{
    public class SpreadsheetGrid : GridVirtual
    {
        /// <summary>
        /// Control that tooltips are shown on and hidden from; when it is a SpreadsheetControl it
        /// also receives the exceptions caught here.
        /// </summary>
        Control parent;
        /// <summary>
        /// Merged ranges already painted in the current paint pass; it is cleared at the start of
        /// each OnRangePaint so each merge is drawn only once per pass.
        /// </summary>
        readonly RangeCollection drawnRange = new RangeCollection();
        /// <summary>
        /// The single cell object returned for every position; LinkToSheet switches its Sheet.
        /// </summary>
        readonly SpreadsheetCell cell = new SpreadsheetCell();
        
        /// <summary>
        /// Last mouse cell position handled, so tooltips are refreshed only when the pointer
        /// reaches another cell.
        /// </summary>
        Position prevPos;
        /// <summary>
        /// Merged ranges of the current sheet, rebuilt by UpdateSheet and queried by
        /// PositionToCellRange.
        /// </summary>
        QuadTreeRangesList merges;
        ISheet curSheet;
        IWorkbook workbook;
        SpreadsheetRows rows;
        SpreadsheetColumns columns;

        public SpreadsheetGrid(Control parent)
        {
            this.parent = parent;
            MouseMove += SpreadsheetGrid_MouseMove;
            // Lets the user resize both rows and columns by dragging.
            Controller.AddController(new Resizable(CellResizeMode.Both));
            ToolTip.Active = true;
            ToolTip.ShowAlways = true;
            ToolTip.UseAnimation = true;
            ToolTip.UseFading = true;
        }

        protected override void Dispose(bool disposing)
        {
            DisposeToolTip();
            base.Dispose(disposing);
        }

        void SpreadsheetGrid_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                var prevPos_ = MouseCellPosition;
                // Acts only when the pointer enters a different cell, and hides any tooltip left
                // from the previous cell first.
                if (prevPos_ != prevPos)
                {
                    HideToolTip();
                    var cell_ = GetCell(prevPos_.Column, prevPos_.Row) as SpreadsheetCell;
                    // A negative row or column means the pointer is not over a cell, so no tooltip
                    // is shown.
                    if (cell_ != null && prevPos_.Row >= 0 && prevPos_.Column >= 0)
                    {
                        var view_ = cell_.View as SpreadsheetView;
                        if (view_ != null)
                        {
                            string text_;
                            string formula_;
                            CellFormat format_;
                            string comment_;
                            cell_.Sheet.GetCell(prevPos_.Column, prevPos_.Row, out text_, out formula_, out format_, out comment_);
                            // The full-text tooltip appears only when the sheet records the cell's
                            // text as not fully visible.
                            if (!view_.Sheet.GetEntireCellTextVisible(prevPos_.Row, prevPos_.Column))
                            {
                                ToolTip.BackColor = Color.White;
                                ToolTip.ForeColor = Color.Black;
                                ToolTip.ToolTipTitle = string.Empty;
                                ShowTooltip(text_, e.X + 10, e.Y + 10, 4000);
                            }

                            // The comment tooltip uses the system info colours and is offset 10
                            // pixels above the pointer instead of below it.
                            if (comment_ != string.Empty)
                            {
                                ToolTip.BackColor = SystemColors.Info;
                                ToolTip.ForeColor = SystemColors.InfoText;
                                ToolTip.ToolTipTitle = "Cell Comments:";
                                ShowTooltip(comment_, e.X + 10, e.Y - 10, 4000);
                            }
                        }
                    }

                    // Stored even when no tooltip was shown, so staying on the same cell doesn't
                    // trigger again.
                    prevPos = prevPos_;
                }
            }
            catch (System.Exception ex)
            {
                ProcessException(ex);
            }
        }
        /// <summary>
        /// Reports through OnRaiseLoadFileError when the parent is a SpreadsheetControl, and
        /// otherwise writes the exception to trace output.
        /// </summary>
        void ProcessException(System.Exception ex)
        {
            var owner = parent as SpreadsheetControl;
            // ReSharper disable PossibleNullReferenceException
            if (owner != null) owner.OnRaiseLoadFileError(ex);
            // ReSharper restore PossibleNullReferenceException
            else Diag.Trace.WriteLine(ex);
        }
        void DisposeToolTip()
        {
            HideToolTip();
            this.ToolTip.RemoveAll();
            if (ToolTip != null)
            {
                ToolTip.Dispose();
            }
        }
        /// <summary>
        /// Show and Hide are skipped once the parent is disposed or has no window handle, because
        /// the tooltip is displayed on that window.
        /// </summary>
        void ShowTooltip(string text, int x, int y, int timeout)
        {
            if (!parent.IsDisposed && parent.IsHandleCreated)
            {
                ToolTip.Show(text, parent, x, y, timeout);
            }
        }
        void HideToolTip()
        {
            if (!parent.IsDisposed && parent.IsHandleCreated)
            {
                ToolTip.Hide(parent);
            }
        }

        /// <summary>
        /// Returns the same shared cell object for every column and row.
        /// </summary>
        public override SourceGrid.Cells.ICellVirtual GetCell(int col, int row)
        {
            return cell;
        }

        /// <summary>
        /// Keeps the created rows object so LinkToSheet can assign the sheet to it;
        /// CreateColumnsObject does the same for columns.
        /// </summary>
        protected override RowsBase CreateRowsObject()
        {
            rows = new SpreadsheetRows(this);
            return rows;
        }

        protected override ColumnsBase CreateColumnsObject()
        {
            columns = new SpreadsheetColumns(this);
            return columns;
        }

        /// <summary>
        /// Sorting is always off, and assignments are ignored.
        /// </summary>
        public override bool EnableSort { get { return false; } set {} }

        protected override void OnRangePaint(RangePaintEventArgs e)
        {
            try
            {
                drawnRange.Clear();
                base.OnRangePaint(e);
            }
            catch (System.Exception ex)
            {
                ProcessException(ex);
            }
        }

        /// <summary>
        /// Returns the first merged range containing the position, or a one-cell range at that
        /// position when no merge contains it.
        /// </summary>
        public override Range PositionToCellRange(Position pPosition)
        {
            var firstRange = merges.GetFirstIntersectedRange(pPosition);
            if(firstRange != null)
            {
                return firstRange.Value;
            }
            else
            {
                return new Range(pPosition, pPosition);
            }
        }

        protected override void PaintCell(DevAge.Drawing.GraphicsCache graphics,
            CellContext cellContext, RectangleF drawRectangle)
        {
            try
            {
                var range = PositionToCellRange(cellContext.Position);
                // A single cell paints normally. For a merge, the position moves to the range's
                // top-left and the whole merged rectangle is painted, but only the first time any
                // of its cells is visited in this pass. For example, a merge over rows 2-3 and
                // columns 1-2 is drawn once, when its first cell is reached, and its other three
                // cells are skipped.
                if (range.ColumnsCount == 1 && range.RowsCount == 1)
                    base.PaintCell(graphics, cellContext, drawRectangle);
                else
                {
                    cellContext.Position = range.Start;
                    if (!drawnRange.Contains(range))
                    {
                        var some = RangeToRectangle(range);
                        base.PaintCell(graphics, cellContext, some);
                        // ReSharper disable once PossibleNullReferenceException
                        drawnRange.Add(range);
                    }
                }
            }
            catch (System.Exception ex)
            {
                ProcessException(ex);
            }
        }

        /// <summary>
        /// Shows sheet i only when a workbook is set and i is below its sheet count; otherwise
        /// nothing changes.
        /// </summary>
        public void ShowSheet(int i)
        {
            // ReSharper disable PossibleNullReferenceException
            if (workbook != null && i < workbook.SheetCount)
            {
                curSheet = workbook.GetSheet(i);
                UpdateSheet();
            }
            // ReSharper restore PossibleNullReferenceException
        }

        public IWorkbook Workbook
        {
            get
            {
                return workbook;
            }
            set
            {
                workbook = value;
                // A workbook with sheets opens on its first sheet. A null or empty workbook
                // unlinks the grid from any sheet and repaints it empty.
                if (workbook != null && workbook.SheetCount > 0)
                    ShowSheet(0);
                else
                {
                    LinkToSheet(null);
                    Refresh();
                }
            }
        }

        void UpdateSheet()
        {
            // The quad-tree bounds reach one row and one column beyond the sheet's reported
            // counts.
            merges = new QuadTreeRangesList(new Range(0, 0, curSheet.RowCount + 1, curSheet.ColumnCount + 1));
            // ReSharper disable PossibleNullReferenceException
            if (curSheet.MergeAreas != null)
            {
                foreach (var m in curSheet.MergeAreas)
                {
                    var r = new Range(m.startRow, m.startColumn, m.endRow, m.endColumn);
                    try
                    {
                        merges.Add(r);
                    }
                    catch (SourceGridException ex)
                    {
                        // Merge areas rejected with exactly this message are skipped; any other
                        // grid error still propagates.
                        if (ex.Message != "Invalid columns count")
                            throw;
                    }
                }
            }
            // ReSharper restore PossibleNullReferenceException
            LinkToSheet(curSheet);
            // The repaint comes only after both the merges and the sheet links are updated, so
            // painting sees the new sheet's layout.
            Refresh();
        }

        /// <summary>
        /// Points rows, columns and the shared cell at the same sheet; null detaches all three.
        /// </summary>
        void LinkToSheet(ISheet sheet)
        {
            rows.Sheet = sheet;
            columns.Sheet = sheet;
            cell.Sheet = sheet;
        }
    }    
}

/*
 * Provides grid columns whose headers draw a check box or an image, plus a cell viewer that draws
 * a column's image for true values. CheckBoxHeaderColumn makes its header cell use
 * CheckBoxHeaderContentViewer and listens to ColumnHeaderClicked on whichever bound or unbound
 * grid UpdateParent gives it. A click on the box flips the header state and pushes it to every
 * row, or to the parent node when one was given. The UpdateCheckState overloads go the other way:
 * they read the rows and set the header to Checked, Intermediate or Uncheched. Hooking and
 * unhooking run under syncHook, so a parent change and Dispose do not interleave.
 */
using System;
using System.Drawing;
using System.Data;
using Elegant.Grid;
using System.Windows.Forms;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.GridControls.ContentViewers
{
    public class CheckBoxHeaderColumn : Column
    {
        /// <summary>
        /// Header state shown by the viewer; bCheckAll and the UpdateCheckState methods read and
        /// write it.
        /// </summary>
        protected NodeCheckState checkAll;
        protected bool showText;
        protected ContentAlignment align = ContentAlignment.TopCenter;

        /// <summary>
        /// UpdateParent fills these from one grid, and both casts may leave bound and unbound null;
        /// Unhook clears all three.
        /// </summary>
        protected GridControlBase parent = null;
        protected BoundGridControl bound = null;
        protected UnboundGridControl unbound = null;

        /// <summary>
        /// When set, a header click updates this node through UpdateChecks instead of walking the
        /// grid rows.
        /// </summary>
        INode parentNode;

        /// <summary>
        /// Every public constructor chains here, so every instance starts Uncheched with text shown
        /// and its header painted by CheckBoxHeaderContentViewer.
        /// </summary>
        protected CheckBoxHeaderColumn()
            : base()
        {
            showText = true;
            checkAll = NodeCheckState.Uncheched;
            ColumnHeaderCellStyle style = (ColumnHeaderCellStyle)CellStyles[typeof(ColumnHeaderCellStyle)];
            style.CustomContentViewerType = typeof(CheckBoxHeaderContentViewer);
        }

        public CheckBoxHeaderColumn(GridControlBase parent_)
            : this(parent_, null)
        {
        }

        /// <summary>
        /// The node may be null, which selects the row-walking path in the bound click handler.
        /// </summary>
        public CheckBoxHeaderColumn(GridControlBase parent_, INode node)
            : this()
        {
            parentNode = node;
            UpdateParent(parent_);
        }
                
        
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Unhook runs under the same lock as UpdateParent, so a disposal cannot run in the
            // middle of a parent switch.
            lock (syncHook)
            {
                Unhook();
            }
            parentNode = null;
        }
        object syncHook = new object();

        /// <summary>
        /// Detaches from bound if it is set, otherwise from unbound, the same order in which
        /// UpdateParent attaches, so the one handler that was added is the one removed.
        /// </summary>
        private void Unhook()
        {
            if (bound != null)
            {
                bound.ColumnHeaderClicked -= bound_ColumnHeaderClicked;
                bound = null;
            }
            else if (unbound != null)
            {
                unbound.ColumnHeaderClicked -= unbound_ColumnHeaderClicked;
                unbound = null;
            }

            parent = null;
        }

        public void UpdateParent(GridControlBase parent_)
        {
            lock (syncHook)
            {
                // Passing the current parent again does nothing, which keeps the handler from
                // being added twice.
                if (parent_ != parent)
                {
                    Unhook();
                    if (parent_ != null)
                    {
                        parent = parent_;

                        // Either cast may yield null; a grid of neither type is kept as parent but
                        // no click handler is attached.
                        bound = parent_ as BoundGridControl;
                        unbound = parent_ as UnboundGridControl;

                        if (bound != null)
                        {
                            bound.ColumnHeaderClicked += bound_ColumnHeaderClicked;
                        }
                        else if (unbound != null)
                        {
                            unbound.ColumnHeaderClicked += unbound_ColumnHeaderClicked;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// The grid raises this for every header click, so the handler first confirms that the
        /// click hit this column's check box. The state change happens between BeginUpdate and
        /// EndUpdate so the grid repaints once.
        /// </summary>
        void bound_ColumnHeaderClicked(object sender, Cell cell, Point p)
        {
            try
            {
                ColumnHeaderCell header = cell as ColumnHeaderCell;
                if (cell == null)
                    return;
                CheckBoxHeaderColumn gridColumn = header.Column as CheckBoxHeaderColumn;
                // Other columns' headers raise the same event, so only clicks on this column
                // continue.
                if (gridColumn == null || gridColumn != this)
                    return;


                if (CheckBoxHeaderContentViewer.IsCheckboxClicked(header, p))
                {
                    try
                    {
                        bound.BeginUpdate();
                        // An Intermediate header reads as false here, so a click on it makes the
                        // header Checked.
                        gridColumn.bCheckAll = !gridColumn.bCheckAll;

                        if (parentNode != null)
                        {
                            parentNode.UpdateChecks(gridColumn.bCheckAll);
                        }
                        else
                        {
                            // проходимся по всем прямым потомкам
                            int childrndex = 0;
                            // The post-increment asks for row 0 first and then 1, 2 and so on. The
                            // walk stops at the first null item, so an empty source changes no
                            // rows.
                            DataRowView childrenItem = (DataRowView)bound.GetDataSourceItemByRowIndex(childrndex++);
                            while (childrenItem != null)
                            {
                                // обновим чеки и  галочки
                                ((DataValue)childrenItem.Row.ItemArray[0]).Data = gridColumn.bCheckAll;
                                ((DataValue)childrenItem.Row.ItemArray[0]).GridItem.Node.UpdateChecks(gridColumn.bCheckAll);

                                childrenItem = (DataRowView)bound.GetDataSourceItemByRowIndex(childrndex++);
                            }

                        }
                    }
                    finally
                    {
                        // EndUpdate runs in finally, so the grid leaves update mode even when a
                        // row update throws.
                        bound.EndUpdate();
                    }
                }
            }
            catch (Exception _ex)
            {
                // Exceptions go to OnProcessException instead of escaping the grid's event.
                Common.ExplorerManager.OnProcessException(_ex);
            }
        }

        /// <summary>
        /// Same check as the bound handler, but the new state is written directly into this
        /// column's cell in each row of unbound.Rows.
        /// </summary>
        void unbound_ColumnHeaderClicked(object sender, Cell cell, Point p)
        {
            try
            {
                ColumnHeaderCell header = cell as ColumnHeaderCell;
                if (cell == null)
                    return;
                CheckBoxHeaderColumn gridColumn = cell.Column as CheckBoxHeaderColumn;
                if (gridColumn == null || gridColumn != this)
                    return;
                if (CheckBoxHeaderContentViewer.IsCheckboxClicked(header, p))
                {
                    // The state flips before BeginUpdate, so the header value is already new while
                    // the rows are rewritten.
                    gridColumn.bCheckAll = !gridColumn.bCheckAll;

                    unbound.BeginUpdate();
                    try
                    {
                        foreach (Row dataRow in unbound.Rows)
                        {
                            dataRow.Children.FindByColumn(gridColumn).DataValue = gridColumn.bCheckAll;
                        }
                    }
                    finally
                    {
                        unbound.EndUpdate();
                    }
                }
            }
            catch (Exception _ex)
            {
                Common.ExplorerManager.OnProcessException(_ex);
            }
        }

        public bool ShowText
        {
            get { return showText; }
            set { showText = value; }
        }

        public NodeCheckState CheckAll
        {
            get { return checkAll; }
            set { checkAll = value; }
        }

        /// <summary>
        /// Only Checked reads true; both Uncheched and Intermediate read false, and setting it can
        /// never produce Intermediate.
        /// </summary>
        public bool bCheckAll
        {
            get { return checkAll == NodeCheckState.Checked; }
            set
            {
                if (value)
                    checkAll = NodeCheckState.Checked;
                else
                    checkAll = NodeCheckState.Uncheched;
            }
        }

        public ContentAlignment Align
        {
            get { return align; }
            set { align = value; }
        }

        /// <summary>
        /// Returns true only when the stored state actually changed, so callers can skip a repaint
        /// when it did not.
        /// </summary>
        public bool UpdateCheckState(NodeCheckState newState)
        {
            if (checkAll == newState)
                return false;

            checkAll = newState;
            return true;
        }

        /// <summary>
        /// Every row's cell in this column must hold a bool, or the cast throws. For example, 3
        /// rows with 2 checked give Intermediate, 3 of 3 give Checked, and 0 checked or no rows
        /// give Uncheched.
        /// </summary>
        public void UpdateCheckState(UnboundGridControl gridControl)
        {
            if (gridControl == null)
                return;

            NodeCheckState newState = NodeCheckState.Checked;
            int cheched = 0;
            foreach (Row dataRow in gridControl.Rows)
            {
                if ((bool)dataRow.Children.FindByColumn(this).DataValue)
                    cheched++;
                else
                    newState = NodeCheckState.Intermediate;
            }
            // Any unchecked row has already set Intermediate; a zero count overrides that with
            // Uncheched.
            if (cheched == 0)
                newState = NodeCheckState.Uncheched;

            try
            {
                gridControl.BeginUpdate();

                UpdateCheckState(newState);
            }
            finally
            {
                gridControl.EndUpdate();
            }
        }

        /// <summary>
        /// Same rule as the unbound overload, but it reads IsChecked from the node behind each
        /// row's first column, walking rows until GetDataSourceItemByRowIndex returns null.
        /// </summary>
        public void UpdateCheckState(BoundGridControl gridControl)
        {
            if (gridControl == null)
                return;

            int childIndex = 0;
            int cheched = 0;
            NodeCheckState newState = NodeCheckState.Checked;
            DataRowView childrenItem = (DataRowView)gridControl.GetDataSourceItemByRowIndex(childIndex++);
            while (childrenItem != null)
            {
                if (((DataValue)childrenItem.Row.ItemArray[0]).GridItem.Node.IsChecked)
                    cheched++;
                else
                    newState = NodeCheckState.Intermediate;

                childrenItem = (DataRowView)gridControl.GetDataSourceItemByRowIndex(childIndex++);
            }
            if (cheched == 0)
                newState = NodeCheckState.Uncheched;

            try
            {
                gridControl.BeginUpdate();

                UpdateCheckState(newState);
            }
            finally
            {
                gridControl.EndUpdate();
            }
        }
    }

    /// <summary>
    /// The cell value must be a DataValue whose Data is a bool, or an IValueKeeper wrapping one.
    /// For true values it draws the column's image, and the cast means the column must be an
    /// ImageHeaderColumn.
    /// </summary>
    public class ImageBoolContentViewer : ICellContentViewer
    {
        public Size Measure(Cell cell, Graphics g)
        {
            return new System.Drawing.Size(36, 16);
        }

        public void Paint(Cell cell, Graphics g)
        {
            Rectangle bounds = cell.ContentRectangle;

            if (cell.GridControl.ImageList != null)
            {
                DataValue dataValue = (DataValue)cell.DataValue;

                bool data = false;
                IValueKeeper valueKeeper = dataValue.Data as IValueKeeper;
                if (valueKeeper != null)
                {
                    data = (bool)valueKeeper.Value;
                }
                else
                {
                    data = (bool)dataValue.Data;
                }

                if (data)
                {
                    Image image = cell.GridControl.ImageList.Images[((ImageHeaderColumn)cell.Column).ImageIndex];
                    // Centers a 16-pixel-wide image; in a 36-pixel cell x = (36 - 16) / 2 = 10.
                    int x = (bounds.Width - 16) / 2;
                    g.DrawImage(image, bounds.X + x, bounds.Y);
                }
            }
        }
    }

    /// <summary>
    /// Holds the image-list index that both ImageHeaderContentViewer and ImageBoolContentViewer
    /// draw, and sets the header to use ImageHeaderContentViewer.
    /// </summary>
    public class ImageHeaderColumn : Column
    {
        protected int imageIndex;

        public ImageHeaderColumn(int imageIndex)
            : base()
        {
            this.imageIndex = imageIndex;
            ColumnHeaderCellStyle style = (ColumnHeaderCellStyle)CellStyles[typeof(ColumnHeaderCellStyle)];
            style.CustomContentViewerType = typeof(ImageHeaderContentViewer);
        }

        public int ImageIndex
        {
            get { return imageIndex; }
        }
    }

    public class ImageHeaderContentViewer : ICellContentViewer
    {
        public Size Measure(Cell cell, Graphics g)
        {
            return new System.Drawing.Size(36, 16);
        }

        /// <summary>
        /// Draws nothing when the grid has no ImageList; otherwise it draws the column's image
        /// centered horizontally at the top of the header.
        /// </summary>
        public void Paint(Cell cell, Graphics g)
        {
            Rectangle bounds = cell.ContentRectangle;

            if (cell.GridControl.ImageList != null)
            {
                Image image = cell.GridControl.ImageList.Images[((ImageHeaderColumn)cell.Column).ImageIndex];
                int x = (bounds.Width - 16) / 2;
                g.DrawImage(image, bounds.X + x, bounds.Y);
            }
        }
    }

}

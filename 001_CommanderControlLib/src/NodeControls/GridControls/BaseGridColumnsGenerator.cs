using System.Collections.Generic;
using System.Data;
using CommanderControlLib.NodeControls.GridControls.ContentViewers;
using CommanderControlLib.Views;
using Elegant.Grid;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.GridControls
{
    /// <summary>
    /// Lays out the grid of a node's children: the columns (check box, name with the icon, detected
    /// type, P2C storage flag), the table whose rows the grid items fill, and the map from a child's
    /// URL name and URL to its row. Column widths the user sets are kept for the next grid of the
    /// same kind.
    /// </summary>
    public class BaseGridColumnsGenerator : IGridColumnsGenerator
    {
        private static readonly Dictionary<string, int> savedWidths = new Dictionary<string, int>();

        protected readonly INode node;
        protected readonly IGridNode gridNode;
        protected readonly List<Column> columns = new List<Column>();
        protected readonly DataTable table = new DataTable();
        protected string imageColumn;

        public readonly CheckBoxHeaderColumn columnCheck;
        public readonly Column columnName = new Column();
        public readonly Column columnType = new Column();
        public readonly Column columnStorageFolder = new Column();
        public DataColumn dataColumnCheck;
        public DataColumn dataColumnStorageFolder;
        protected DataColumn dataColumnName;
        protected DataColumn dataColumnType;
        protected DataColumn dataColumnMalware;

        private readonly Dictionary<string, BaseGridItem> itemsByName = new Dictionary<string, BaseGridItem>();
        private readonly Dictionary<string, BaseGridItem> itemsByUrl = new Dictionary<string, BaseGridItem>();
        private readonly List<BaseGridItem> items = new List<BaseGridItem>();
        private BoundGridControl grid;

        public event GridGeneratorClosedDelegate GridGeneratorClosed;

        public BaseGridColumnsGenerator(INode node)
        {
            this.node = node;
            this.gridNode = node as IGridNode;
            columnCheck = new CheckBoxHeaderColumn(null, node);
            EnableCheck = true;
            columnCheck.HeaderText = "";
            columnName.HeaderText = ResourceManager.GetHeader("BaseListNode.Columns.Name");
            columnType.HeaderText = ResourceManager.GetHeader("BaseListNode.Columns.Type");
            columnStorageFolder.HeaderText = "";
            ((TextCellStyle)columnCheck.CellStyles[typeof(TextCellStyle)]).CustomContentViewerType = typeof(CheckBoxContentViewer);
            columns.AddRange(new Column[] { columnCheck, columnName, columnType, columnStorageFolder });
            RestoreColumnsSizes();
            SetColumnsDataProperties();
            imageColumn = columnName.DataPropertyName;
            dataColumnCheck = table.Columns.Add(columnCheck.DataPropertyName, typeof(DataValue));
            dataColumnName = table.Columns.Add(columnName.DataPropertyName, typeof(DataValue));
            dataColumnType = table.Columns.Add(columnType.DataPropertyName, typeof(DataValue));
            dataColumnStorageFolder = table.Columns.Add(columnStorageFolder.DataPropertyName, typeof(DataValue));
        }

        protected static IImageKeeper ImageKeeper
        {
            get { return Common.ImageKeeper; }
        }

        protected static P2CModel.Resources.ResourceManager ResourceManager
        {
            get { return Common.ResourceManager; }
        }

        public DataColumn DataColumnCheck
        {
            get { return dataColumnCheck; }
        }

        /// <summary>
        /// The rows made so far, in the order they were made.
        /// </summary>
        public List<BaseGridItem> GridItems
        {
            get
            {
                lock (itemsByName)
                    return new List<BaseGridItem>(items);
            }
        }

        public DataColumn DataColumnName
        {
            get { return dataColumnName; }
        }

        public DataColumn DataColumnType
        {
            get { return dataColumnType; }
        }

        /// <summary>
        /// The column of malware findings; null in grids without one.
        /// </summary>
        public DataColumn DataColumnMalware
        {
            get { return dataColumnMalware; }
        }

        /// <summary>
        /// Whether clicks on the check boxes are taken; off while a check change is applied.
        /// </summary>
        public bool EnableCheck { get; set; }

        public List<Column> Columns
        {
            get { return columns; }
        }

        public DataTable Table
        {
            get { return table; }
        }

        public string ImageColumn
        {
            get { return imageColumn; }
        }

        public BoundGridControl Grid
        {
            get { return grid; }
            set
            {
                grid = value;
                columnCheck.UpdateParent(value);
                if (value != null)
                    SetGridOptions(value);
            }
        }

        /// <summary>
        /// Names each column's data after its place in the grid: "0", "1", ...
        /// </summary>
        protected void SetColumnsDataProperties()
        {
            for (int i = 0; i < columns.Count; i++)
                columns[i].DataPropertyName = i.ToString();
        }

        protected virtual void SetGridOptions(BoundGridControl grid)
        {
            grid.AllowColumnSorting = true;
            grid.AllowRowSelection = true;
            grid.AllowColumnResizing = true;
            grid.ImageList = Common.ImageKeeper.SmallIconsList;
        }

        public virtual BaseGridItem CreateGridItem(INode node)
        {
            return new BaseGridItem(node, this);
        }

        private string WidthKey(Column column)
        {
            return GetType().FullName + "/" + column.DataPropertyName + "/" + column.HeaderText;
        }

        /// <summary>
        /// Gives each column the width the user last set for it in a grid of this kind, else its
        /// default.
        /// </summary>
        public virtual void RestoreColumnsSizes()
        {
            SetWidth(columnCheck, 32);
            SetWidth(columnName, 300);
            SetWidth(columnType, 200);
            SetWidth(columnStorageFolder, 32);
        }

        private void SetWidth(Column column, int defaultWidth)
        {
            int width;
            lock (savedWidths)
                column.Width = savedWidths.TryGetValue(WidthKey(column), out width) ? width : defaultWidth;
        }

        public virtual void OnColumnWidthChanged(object sender, ColumnEventArgs e)
        {
            lock (savedWidths)
                savedWidths[WidthKey(e.Column)] = e.Column.Width;
        }

        public void AddToMap(BaseGridItem item)
        {
            lock (itemsByName)
            {
                items.Add(item);
                itemsByName[item.Node.URLName] = item;
                itemsByUrl[item.Node.URL] = item;
            }
        }

        public void ClearMap()
        {
            lock (itemsByName)
            {
                items.Clear();
                itemsByName.Clear();
                itemsByUrl.Clear();
            }
        }

        public bool GetItem(string URLName, out BaseGridItem item)
        {
            lock (itemsByName)
                return itemsByName.TryGetValue(URLName, out item);
        }

        public bool GetItemByUrl(string url, out BaseGridItem item)
        {
            lock (itemsByName)
                return itemsByUrl.TryGetValue(url, out item);
        }

        /// <summary>
        /// Shows the child that the URL's "item" parameter names in the viewers.
        /// </summary>
        public virtual void OnProcessParameters(INode node, Dictionary<string, string> parameters)
        {
            string name;
            BaseGridItem item;
            if (parameters.TryGetValue("item", out name) && GetItem(name, out item))
                Common.ExplorerManager.OnNodeSelected(item.Node);
        }

        public virtual void LoadFinished(BaseView view)
        {
        }

        public virtual void ViewClosed()
        {
            GridGeneratorClosedDelegate h = GridGeneratorClosed;
            if (h != null) h();
        }

        public virtual void ViewStop()
        {
        }

        public virtual void FreeResources()
        {
            ClearMap();
            table.Clear();
            columnCheck.UpdateParent(null);
        }
    }
}

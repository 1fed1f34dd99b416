using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using CommanderControlLib.NodeControls;
using CommanderControlLib.NodeControls.GridControls;
using dorlafen.Interfaces;
using Elegant.Grid;
using P2CModel.NodesLogic;

namespace CommanderControlLib.Views
{
    /// <summary>
    /// Shows the child nodes of the active node as grid rows, laid out by the node's columns
    /// generator. The check and P2C storage columns are shown only when asked for. It refills
    /// itself when the node raises Update and closes when the node is disposed.
    /// </summary>
    public class GridView : BaseView, ITableView
    {
        private readonly BoundGridControl grid = new BoundGridControl();
        private readonly object sync = new object();
        private readonly bool showCheckColumn;
        private readonly bool showStorageFolderColumn;
        private readonly List<BaseGridItem> items = new List<BaseGridItem>();
        private INode activeNode;
        private IGridColumnsGenerator generator;
        private IDetectManager detectManager;

        public GridView(INode node, bool showCheckColumn, bool showStorageFolderColumn)
        {
            this.showCheckColumn = showCheckColumn;
            this.showStorageFolderColumn = showStorageFolderColumn;
            grid.Dock = DockStyle.Fill;
            grid.Name = "grid";
            grid.MouseDown += delegate (object s, MouseEventArgs e) { OnCellMouse(e, true); };
            grid.MouseUp += delegate (object s, MouseEventArgs e) { OnCellMouse(e, false); };
            grid.DoubleClick += delegate (object s, EventArgs e) { Guard(() => { BaseGridItem i = SelectedItem; if (i != null) i.OnDoubleClick(this, e); }); };
            grid.KeyUp += delegate (object s, KeyEventArgs e) { Guard(() => { BaseGridItem i = SelectedItem; if (i != null) i.OnKeyUp(this, e); }); };
            grid.SelectionChanged += grid_SelectionChanged;
            grid.ModifyCellStyle += delegate (object s, ModifyCellStyleEventArgs e) { BaseGridItem i = ItemAt(e.Cell); if (i != null) i.OnModifyCellStyle(s, e); };
            grid.ModifyCellDisplayValue += delegate (object s, CellDataEventArgs e) { BaseGridItem i = ItemAt(e.Cell); if (i != null) i.OnModifyCellDisplayValue(s, e); };
            grid.ColumnWidthChanged += delegate (object s, ColumnEventArgs e) { if (generator != null) generator.OnColumnWidthChanged(s, e); };
            Controls.Add(grid);

            activeNode = node;
            activeNode.Update += new ICallUpdatableFlagDelegate(activeNode_Update);
            activeNode.Disposed += new ICallDisposableDelegate(activeNode_Disposed);
            if (activeNode is IDetectManagerProvider)
                detectManager = ((IDetectManagerProvider)activeNode).DetectManager;
        }

        public override NodeCategory Category { get { return activeNode.Category; } }
        public override string Title { get { return activeNode.Name; } }
        public override string ImageName { get { return activeNode.IconName; } }
        public override string URL { get { return activeNode.URL; } }
        public override INode ActiveNode { get { return activeNode; } }

        public override INode SelectedNode
        {
            get { BaseGridItem item = SelectedItem; return item == null ? null : item.Node; }
            set { }
        }

        /// <summary>
        /// "url?item=name", as ExplorerView gives it; ProcessParameters reads the "item" key back.
        /// </summary>
        public override string URLToSelectedNode
        {
            get
            {
                INode node = SelectedNode;
                return node == null ? null : string.Format("{0}?item={1}", activeNode.URL, node.URLName);
            }
        }

        private BaseGridItem SelectedItem
        {
            get
            {
                object[] selected = grid.SelectedDataSourceItems;
                return selected.Length == 1 ? ItemOf(selected[0] as DataRowView) : null;
            }
        }

        private static BaseGridItem ItemOf(DataRowView rowView)
        {
            DataValue value = rowView == null ? null : rowView.Row[0] as DataValue;
            return value == null ? null : value.GridItem;
        }

        private BaseGridItem ItemAt(Cell cell)
        {
            return cell == null || cell.Row == null ? null : ItemOf(grid.GetDataSourceItemByRowIndex(cell.Row.Index) as DataRowView);
        }

        public override void LoadContent()
        {
            if (!activeNode.NodesReaded)
            {
                OnProgress(0);
                if (!activeNode.IsReading)
                    activeNode.StartRead();
            }
            else
            {
                FillNodes();
                OnFinished();
            }
        }

        public void UpdateTable()
        {
            FillNodes();
        }

        public override void ProcessParameters(INode node, Dictionary<string, string> parameters)
        {
            if (generator != null)
                generator.OnProcessParameters(node, parameters);
        }

        public override void StopReadingNode()
        {
            if (detectManager != null)
                detectManager.StopDetection();
            if (generator != null)
                generator.ViewStop();
        }

        public override void ReadNode()
        {
            activeNode_Update(null, false, false);
        }

        public override void UnhookNode()
        {
            if (activeNode != null)
            {
                activeNode.Update -= new ICallUpdatableFlagDelegate(activeNode_Update);
                activeNode.Disposed -= new ICallDisposableDelegate(activeNode_Disposed);
            }
        }

        public override void Dispose()
        {
            StopReadingNode();
            UnhookNode();
            lock (sync)
            {
                CloseItems();
                if (generator != null)
                {
                    generator.ViewClosed();
                    generator.FreeResources();
                }
            }
            base.Dispose();
        }

        /// <summary>
        /// The columns generator of the grid; by default the one the node's factory gives.
        /// </summary>
        protected virtual IGridColumnsGenerator CreateColumnsGenerator()
        {
            return MainFactory.CreateGridColumnsGenerator(activeNode);
        }

        /// <summary>
        /// The node whose children are the rows, read each time the grid is filled: by default the
        /// active node.
        /// </summary>
        protected virtual INode ListedNode { get { return activeNode; } }

        private void CloseItems()
        {
            grid.DataSource = null;
            foreach (BaseGridItem item in items)
                item.Close();
            items.Clear();
        }

        /// <summary>
        /// Builds a new generator for the active node and one grid row per (filtered) child.
        /// </summary>
        private void FillNodes()
        {
            lock (sync)
            {
                Common.ImageKeeper.SyncronizeImageLists();
                CloseItems();
                if (generator != null)
                    generator.FreeResources();
                generator = CreateColumnsGenerator();
                BaseGridColumnsGenerator gen = generator as BaseGridColumnsGenerator;
                if (gen != null && !showCheckColumn)
                    gen.Columns.Remove(gen.columnCheck);
                if (gen != null && !showStorageFolderColumn)
                    gen.Columns.Remove(gen.columnStorageFolder);
                grid.BeginUpdate();
                try
                {
                    grid.Columns.Clear();
                    grid.Columns.AddRange(generator.Columns.ToArray());
                    generator.Grid = grid;
                    INode listed = ListedNode;
                    lock (listed.Nodes)
                    {
                        INodeCollection nodes = NodeFilter != null ? NodeFilter.FilterNodes(listed.Nodes) : listed.Nodes;
                        foreach (INode node in nodes)
                        {
                            BaseGridItem item = MainFactory.CreateGridItem(node, generator);
                            if (item == null)
                                continue;
                            items.Add(item);
                            generator.Table.Rows.Add(item.Row);
                        }
                    }
                    grid.DataSource = generator.Table;
                }
                finally
                {
                    grid.EndUpdate();
                }
                generator.LoadFinished(this);
                if (detectManager != null)
                    detectManager.StartDetection(false);
            }
        }

        private void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void OnCellMouse(MouseEventArgs e, bool down)
        {
            Guard(() =>
            {
                Cell cell = grid.GetCellAt(e.Location);
                BaseGridItem item = ItemAt(cell);
                if (item == null)
                    return;
                if (down)
                    item.OnMouseDown(cell, e);
                else
                    item.OnMouseUp(cell, e);
            });
        }

        private void grid_SelectionChanged(object sender, EventArgs e)
        {
            Guard(() =>
            {
                BaseGridItem item = SelectedItem;
                if (item != null)
                {
                    OnChangeDocumentURL(URLToSelectedNode);
                    item.OnSelected(this, e);
                }
            });
        }

        private void activeNode_Disposed(ICallDisposable node)
        {
            if (IsHandleCreated)
                OnClose();
            else
                System.Diagnostics.Trace.WriteLine("Handle is not created : GridView.activeNode_Disposed", Common.ResourceManager.GetHeader("Warning"));
        }

        private void activeNode_Update(ICallUpdatable node, bool supress, bool waitForAll)
        {
            if (IsHandleCreated)
            {
                Invoke(new MethodInvoker(() => Guard(FillNodes)));
                OnFinished();
            }
            else
                System.Diagnostics.Trace.WriteLine("Handle is not created : GridView.activeNode_Update", Common.ResourceManager.GetHeader("Warning"));
        }
    }
}

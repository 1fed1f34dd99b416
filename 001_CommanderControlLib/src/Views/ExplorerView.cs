/*
 * A docking view that lists the child nodes of one active INode in a sortable list and turns user
 * actions on that list into events and calls on the list items. The constructor builds the list,
 * hooks to the node's Update and Disposed events and, when thumbnails are on, to the shared
 * ExplorerManager's thumbnail double-click. LoadContent either asks the node to start reading or
 * fills at once; a later Update is marshalled with Invoke to the control's thread and rebuilds the
 * list in FillNodes. The sync lock and itemsMap, which maps each shown node to its list item, are
 * shared by filling, unhooking and thumbnail lookup.
 */
using System;
using WeifenLuo.WinFormsUI.Docking;
using System.Windows.Forms;
using P2CModel.NodesLogic;
using BraviDex.Controls;
using dorlafen;
using CommanderControlLib.NodeControls;
using System.Collections.Generic;
using System.Drawing;
using dorlafen.Interfaces;
using System.ComponentModel;


namespace CommanderControlLib.Views
{
    public class ExplorerView : BaseView
    {
        /// <summary>
        /// Raised by HookToNode after the active node is replaced, outside the lock.
        /// </summary>
        public event INodeDelegate ActiveNodeChanged;
        /// <summary>
        /// Raised only when exactly one item is selected, after the item's own OnSelected has run.
        /// </summary>
        public event INodeDelegate NodeSelected;
        public event INodeDelegate NodeDoubleClicked;

        public ExplorerView(INode node)
            : this(node, true)
        {
        }        
        #region vars
        /// <summary>
        /// Each item is a BaseListNode built by MainFactory, so every handler below casts items to
        /// that type.
        /// </summary>
        private ListViewSortedEx listView = new ListViewSortedEx();
        /// <summary>
        /// Guards hooking, unhooking and filling; Monitor locks are reentrant, so the nested lock
        /// on the same object in UnhookFromNode does not block its own thread.
        /// </summary>
        private object sync = new object();
        private INode activeNode;
        /// <summary>
        /// Rebuilt on every FillNodes and read by the thumbnail handler to find the item for a
        /// node.
        /// </summary>
        private Dictionary<INode, CommanderControlLib.NodeControls.ListControls.BaseListNode> itemsMap = new Dictionary<INode, NodeControls.ListControls.BaseListNode>();
        /// <summary>
        /// Set only when the active node implements IDetectManagerProvider; it stays null
        /// otherwise, and every use checks for null.
        /// </summary>
        private IDetectManager detectManager;
        private bool thumbnailsEnabled = true;
        /// <summary>
        /// The collection shown by the last FillNodes, after NodeFilter; null until the first fill.
        /// </summary>
        private P2CModel.NodesLogic.INodeCollection itemsNodes;
        #endregion

        public ExplorerView(INode node, bool thumbnailsEnabled)
        {
            // Stored before anything else because Dispose reads it to decide whether to
            // unsubscribe from thumbnail events.
            this.thumbnailsEnabled = thumbnailsEnabled;
            InitializeComponent();


            listView.AllowColumnReorder = true;
            listView.CanHideFirstColumn = false;
            listView.Dock = System.Windows.Forms.DockStyle.Fill;            
            listView.FullRowSelect = true;
            listView.HideSelection = false;
            listView.Location = new System.Drawing.Point(0, 0);
            listView.Name = "listView";
            listView.Size = new System.Drawing.Size(200, 200);
            listView.TabIndex = 0;
            listView.UseCompatibleStateImageBehavior = false;
            listView.View = System.Windows.Forms.View.Details;
            listView.DoubleClick += new EventHandler(listView_DoubleClick);
            listView.SelectedIndexChanged += new EventHandler(listView_SelectedIndexChanged);
            listView.MouseUp += new MouseEventHandler(listView_MouseUp);
            listView.KeyUp += new KeyEventHandler(listView_KeyUp);
            // Headers start hidden; FillNodes and the ListView setter make them clickable only in
            // Details view.
            listView.HeaderStyle = ColumnHeaderStyle.None;
            listView.SmallImageList = Common.ImageKeeper.SmallIconsList;
            listView.LargeImageList = Common.ImageKeeper.LargeIconsList;

            this.SuspendLayout();
            this.Controls.Add(listView);
            this.ResumeLayout(false);

            // No handler can be attached to ActiveNodeChanged while the constructor runs, so the
            // event raised here reaches no one; later ChangeActiveNode calls do reach subscribers.
            HookToNode(node);
            // if thumbnails are enabled register to corresponded events
            if (this.thumbnailsEnabled)
            {
                // Dispose removes this handler with a new delegate of the same target and method,
                // which delegate equality treats as the same subscription.
                Common.ExplorerManager.ThumbnailDoubleClicked += new INodeDelegate(ExplorerManager_ThumbnailDoubleClicked);
            }
        }

        #region props
        /// <summary>
        /// Category, Title, ImageName and URL all forward to the active node, so they follow
        /// ChangeActiveNode and fail if the view was built with a null node.
        /// </summary>
        public override NodeCategory Category
        {
            get
            {
                return activeNode.Category;
            }
        }

        public override string Title
        {
            get
            {                
                return activeNode.Name;
            }
        }

        public override string ImageName
        {
            get
            {
                return activeNode.IconName;
            }
        }

        public override string URL
        {
            get
            {
                return activeNode.URL;
            }
        }

        public override INode ActiveNode
        {
            get
            {
                return activeNode;
            }
        }


        /// <summary>
        /// Returns the node of the first selected item, or null with nothing selected; the setter
        /// discards its value.
        /// </summary>
        public override INode SelectedNode
        {
            get
            {
                if (listView.SelectedIndices.Count > 0)
                {
                    return ((NodeControls.ListControls.BaseListNode)listView.SelectedItems[0]).INode;
                }
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// With an active URL "U" and a selected item whose URLName is "n" this gives "U?item=n";
        /// ProcessParameters reads the same "item" key back.
        /// </summary>
        public override string URLToSelectedNode
        {
            get
            {
                if (activeNode != null && listView.SelectedIndices.Count > 0)
                {
                    return string.Format("{0}?item={1}",activeNode.URL, ((NodeControls.ListControls.BaseListNode)listView.SelectedItems[0]).INode.URLName);
                }
                return null;
            }
        }

        public View ListView
        {
            get
            {
                return listView.View;
            }
            set
            {
                // Image indices are updated before View switches; noDetails is true for LargeIcon,
                // SmallIcon and Tile, false for Details and List.
                if (listView.View != value)
                {
                    bool noDetails = value != View.Details && value != View.List;
                    foreach (NodeControls.ListControls.BaseListNode item in listView.Items)
                    {
                        item.UpdateImageIndex(noDetails);
                    }
                    listView.View = value;
                    if (listView.View == View.Details)
                    {
                        listView.HeaderStyle = ColumnHeaderStyle.Clickable;
                    }
                    else
                    {
                        listView.HeaderStyle = ColumnHeaderStyle.None;
                    }
                }

            }
        }

        public P2CModel.NodesLogic.INodeCollection ItemsNodes
        {
            get
            {
                return itemsNodes;
            }
        }
        #endregion

        #region methods
        /// <summary>
        /// Selects the first item whose URLName equals the "item" parameter by case-sensitive
        /// comparison; a missing or empty parameter, or no match, leaves the selection unchanged,
        /// and other selected items stay selected.
        /// </summary>
        public override void ProcessParameters(INode node, Dictionary<string, string> parameters)
        {
            string itemName;
            if (parameters.TryGetValue("item", out itemName))
            {
                if (itemName != "")
                {
                    foreach (NodeControls.ListControls.BaseListNode item in listView.Items)
                    {
                        if (item.INode.URLName == itemName)
                        {
                            item.Selected = true;
                            item.EnsureVisible();
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Release all resources
        /// </summary>
        public override void Dispose()
        {
            // Unhooking first stops node and item events from reaching a control that is being
            // torn down.
            UnhookFromNode();
            if (thumbnailsEnabled)
            {
                // unsubscribe thumbnails events
                Common.ExplorerManager.ThumbnailDoubleClicked -= new INodeDelegate(ExplorerManager_ThumbnailDoubleClicked);
                Common.ExplorerManager.OnHideThumbnails();
            }

            base.Dispose();
        }

        /// <summary>
        /// When the node is not read yet, only progress 0 is reported; the list is filled later
        /// when the node raises Update, whose handler calls OnFinished. An already running read is
        /// not started twice.
        /// </summary>
        public override void LoadContent()
        {
            if (!activeNode.NodesReaded)
            {
                OnProgress(0);
                if (!activeNode.IsReading)
                {
                    activeNode.StartRead();
                }
            }
            else
            {
                FillNodes();
                OnFinished();
            }
        }

        /// <summary>
        /// Replaces the active node and its detect manager under the lock; detectManager is reset
        /// so a previous node's manager is never reused.
        /// </summary>
        private void HookToNode(INode node)
        {
            lock (sync)
            {
                activeNode = node;
                // subscribe to node's events
                activeNode.Update += new ICallUpdatableFlagDelegate(activeNode_Update);
                activeNode.Disposed += new ICallDisposableDelegate(activeNode_Disposed);
                detectManager = null;
                if (activeNode is IDetectManagerProvider)
                {
                    detectManager = ((IDetectManagerProvider)activeNode).DetectManager;
                }
            }

            if (ActiveNodeChanged != null)
            {
                ActiveNodeChanged(activeNode);
            }
        }

        /// <summary>
        /// Only removes the handlers; activeNode keeps its value, so the forwarding properties
        /// still work afterwards.
        /// </summary>
        public override void UnhookNode()
        {
            if (activeNode != null)
            {
                // unsubscribe from node's events
                activeNode.Update -= new ICallUpdatableFlagDelegate(activeNode_Update);
                activeNode.Disposed -= new ICallDisposableDelegate(activeNode_Disposed);
            }
        }

        public override void StopReadingNode()
        {
            if (detectManager != null)
            {
                detectManager.StopDetection();
            }
        }

        /// <summary>
        /// Runs the update handler directly, so the list is refilled from what the node already
        /// holds and OnFinished is raised; no read is started.
        /// </summary>
        public override void ReadNode()
        {
            activeNode_Update(null, false, false);
        }

        /// <summary>
        /// Order matters: detection stops before the items are unhooked, and the node's events go
        /// last.
        /// </summary>
        private void UnhookFromNode()
        {
            lock (sync)
            {
                // stop detection
                if (detectManager != null)
                {
                    detectManager.StopDetection();
                }

                lock (sync)
                {
                    // unhook all nodes
                    foreach (NodeControls.ListControls.BaseListNode node in listView.Items)
                    {
                        node.Unhook();
                    }
                }

                // unhook from current node
                UnhookNode();
            }
        }
        /// <summary>
        /// Unhook must run before HookToNode, which overwrites activeNode and detectManager and so
        /// would lose the references needed to unsubscribe.
        /// </summary>
        public void ChangeActiveNode(INode node)
        {
            UnhookFromNode();
            HookToNode(node);
            LoadContent();
        }
   
        /// <summary>
        /// Rebuilds the whole list: clears the map and old items, asks MainFactory for the columns
        /// of the active node, converts each filtered child node to a list item, adds them in one
        /// AddRange, then restarts detection.
        /// </summary>
        private void FillNodes()
        {
            lock (sync)
            {
                // syncronize the large and small icon lists

                Common.ImageKeeper.SyncronizeImageLists();
                lock (itemsMap)
                {
                    // Clearing the map here keeps it matched to the items created below.
                    itemsMap.Clear();
                }

                // clear existing items
                foreach (NodeControls.ListControls.BaseListNode oldItem in listView.Items)
                {
                    // Old items are unhooked before Items.Clear drops them.
                    oldItem.Unhook();
                }
                listView.Items.Clear();
                listView.Columns.Clear();
                foreach (BraviDex.Controls.ListViewSorted.ColumnHeaderSorter item in NodeControls.MainFactory.GetColumnsGenerator(activeNode).Headers)
                {
                    listView.Columns.Add(item);
                }

                bool noDetails = listView.View != View.Details && listView.View != View.List;
                List<ListViewItem> tempList = new List<ListViewItem>();
                // Locks the node's own collection while it is read and enumerated.
                lock (activeNode.Nodes)
                {
                    itemsNodes = activeNode.Nodes;
                    if (NodeFilter != null)
                    {
                        itemsNodes = NodeFilter.FilterNodes(itemsNodes);
                    }
                    foreach (INode node in itemsNodes)
                    {
                        NodeControls.ListControls.BaseListNode listNode = NodeControls.MainFactory.CreateListNode(node);
                        // Nodes for which the factory returns null are not shown and not mapped.
                        if (listNode != null)
                        {
                            listNode.UpdateImageIndex(noDetails);
                            tempList.Add(listNode);

                            lock (itemsMap)
                            {
                                // Dictionary.Add throws if the same node appears twice; on the
                                // update path that exception reaches OnProcessException through
                                // Inv_activeNode_Update.
                                itemsMap.Add(node, listNode);
                            }
                        }
                    }
                }
                // add all converted nodes to the list
                listView.Items.AddRange(tempList.ToArray());
                if (listView.View == View.Details)
                {
                    listView.HeaderStyle = ColumnHeaderStyle.Clickable;
                }
                else
                {
                    listView.HeaderStyle = ColumnHeaderStyle.None;
                }
                if (detectManager != null)
                {
                    // Detection starts only after every item is in the list.
                    detectManager.StartDetection(false);
                }
            }
        }
        #endregion

        #region event handlers
        private void activeNode_Disposed(ICallDisposable node)
        {
            // Closes the view when the node goes away; without a window handle it only writes a
            // trace warning.
            if (IsHandleCreated)
            {
                OnClose();
            }
            else
            {
                System.Diagnostics.Trace.WriteLine("Handle is not created : ExplorerView.activeNode_Disposed", Common.ResourceManager.GetHeader("Warning"));
            }
        }
        private void activeNode_Update(ICallUpdatable node, bool supress, bool waitForAll)
        {
            if (IsHandleCreated)
            {
                // Invoke waits for the fill on the control's thread, so OnFinished is raised after
                // the list has been rebuilt.
                Invoke(new INodeDelegate(Inv_activeNode_Update), new object[] { node });
                OnFinished();
            }
            else
            {
                System.Diagnostics.Trace.WriteLine("Handle is not created : ExplorerView.activeNode_Update", Common.ResourceManager.GetHeader("Warning"));
            }
        }

        /// <summary>
        /// Exceptions go to ExplorerManager instead of propagating back through Invoke to the
        /// thread that raised Update.
        /// </summary>
        private void Inv_activeNode_Update(INode node)
        {
            try
            {
                FillNodes();
            }
            catch (Exception e)
            {
                Common.ExplorerManager.OnProcessException(e);
            }
        }

        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Multiple selections are ignored; the order is document URL, the item's
                // OnSelected, NodeSelected, then focus back to the list.
                if (listView.SelectedIndices.Count == 1)
                {
                    OnChangeDocumentURL(URLToSelectedNode);
                    ((NodeControls.ListControls.BaseListNode)listView.SelectedItems[0]).OnSelected(this, e);

                    if (NodeSelected != null)
                    {
                        NodeSelected(((NodeControls.ListControls.BaseListNode)listView.SelectedItems[0]).INode);
                    }
                    listView.Focus();
                }
            }
            catch (Exception exception)
            {
                Common.ExplorerManager.OnProcessException(exception);
            }
        }

        private void listView_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                // Only right clicks on an item are passed on; clicks on empty space are ignored.
                if (e.Button == MouseButtons.Right)
                {
                    CommanderControlLib.NodeControls.ListControls.BaseListNode node = listView.GetItemAt(e.X, e.Y) as CommanderControlLib.NodeControls.ListControls.BaseListNode;
                    if (node != null)
                    {
                        // The item gets screen coordinates, with the original button, clicks and
                        // delta.
                        Point p = listView.PointToScreen(e.Location);
                        node.OnMouseUp(this, new MouseEventArgs(e.Button, e.Clicks, (int)p.X, (int)p.Y, e.Delta));
                    }
                }
            }
            catch (Exception exception)
            {
                Common.ExplorerManager.OnProcessException(exception);
            }
        }

        private void listView_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // Acts only on a single selection: the item handles the double click first, then
                // NodeDoubleClicked is raised.
                if (listView.SelectedIndices.Count == 1)
                {
                    CommanderControlLib.NodeControls.ListControls.BaseListNode node = (CommanderControlLib.NodeControls.ListControls.BaseListNode)listView.SelectedItems[0];
                    node.OnDoubleClick(this, e);

                    if (NodeDoubleClicked != null)
                    {
                        NodeDoubleClicked(node.INode);
                    }
                }
            }
            catch (Exception exception)
            {
                Common.ExplorerManager.OnProcessException(exception);
            }
        }

        private void listView_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Key presses are passed on only when exactly one item is selected.
                if (listView.SelectedIndices.Count == 1)
                {
                    ((NodeControls.ListControls.BaseListNode)listView.SelectedItems[0]).OnKeyUp(this, e);
                }
            }
            catch (Exception exception)
            {
                Common.ExplorerManager.OnProcessException(exception);
            }
        }

        /// <summary>
        /// Marshals the manager's event to the control's thread; without a handle it only writes a
        /// trace warning.
        /// </summary>
        private void ExplorerManager_ThumbnailDoubleClicked(INode node)
        {
            if (IsHandleCreated)
            {
                Invoke(new INodeDelegate(Inv_ExplorerManager_ThumbnailDoubleClicked), new object[] { node });
            }
            else
            {
                System.Diagnostics.Trace.WriteLine("Handle is not created : ExplorerView.ExplorerManager_ThumbnailDoubleClicked", Common.ResourceManager.GetHeader("Warning"));
            }
        }

        private void Inv_ExplorerManager_ThumbnailDoubleClicked(INode node)
        {
            try
            {
                lock (itemsMap)
                {
                    NodeControls.ListControls.BaseListNode bc_node = null;
                    // Nodes not shown in this view are ignored.
                    if (itemsMap.TryGetValue(node, out bc_node))
                    {
                        // Copying SelectedItems first is needed because deselecting an item
                        // changes the collection being looped over.
                        foreach (NodeControls.ListControls.BaseListNode item in new System.Collections.ArrayList(listView.SelectedItems))
                        {
                            item.Selected = false;
                        }
                        bc_node.Selected = true;
                        bc_node.EnsureVisible();
                    }
                }
            }
            catch (Exception exception)
            {
                Common.ExplorerManager.OnProcessException(exception);
            }
        }
        #endregion

        private IContainer components;

        /// <summary>
        /// Releases the designer container, if any, before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: font-based autoscaling and the control name.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ExplorerView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ExplorerView";
            this.ResumeLayout(false);

        }
    }
}

/*
 * Wraps a model node as a WinForms list-view row with name, type and size columns, and keeps the
 * row in step with the node through event subscriptions. The constructor copies the node's colors,
 * font, icon and name, and adds the two sub-items that later code indexes as 1 and 2. If the node
 * is already detected, it fills the detection data, and then it hooks the Detected, Disposed and
 * Update events. The Detected and Update handlers marshal through ListView.BeginInvoke before
 * touching the row. Unhook detaches at most once, and the node's Disposed event triggers it. The
 * selection, mouse, double-click and Enter handlers are virtual entry points that subclasses
 * override.
 */
using System;
using System.Windows.Forms;
using CommanderControlLib.NodeControls.ContextMenus;
using CommanderControlLib.Views;
using P2CModel.Nodes.Storage.NEMX;
using P2CModel.NodesLogic;
using P2CModel.Nodes;
using P2CModel.NativeWrappers;
using UtilsLib.Utills;

namespace CommanderControlLib.NodeControls.ListControls
{
    public class BaseListNode : ListViewItem
    {
        #region class ColumnsGenerator
        /// <summary>
        /// Each read of Headers builds a new three-column collection in the same order as the row's
        /// text and sub-items 1 and 2. The size column sorts numerically, descending.
        /// </summary>
        public class ColumnsGenerator : IColumnsGenerator
        {
            public BraviDex.Controls.ListViewSorted.ColumnHeaderSorterCollection Headers
            {
                get
                {
                    return new BraviDex.Controls.ListViewSorted.ColumnHeaderSorterCollection
                        {
                            new BraviDex.Controls.ListViewSorted.ColumnHeaderSorter
                                (CommanderControlLib.Common.ResourceManager.GetHeader("BaseListNode.Columns.Name"),
                                 300,
                                 BraviDex.Controls.ListViewSorted.SortingType.STRING_SORT)
                            ,
                     new BraviDex.Controls.ListViewSorted.ColumnHeaderSorter
                        (CommanderControlLib.Common.ResourceManager.GetHeader("BaseListNode.Columns.Type"),
                          200,
                          BraviDex.Controls.ListViewSorted.SortingType.STRING_SORT)
                            ,
                     new BraviDex.Controls.ListViewSorted.ColumnHeaderSorter
                        (CommanderControlLib.Common.ResourceManager.GetHeader("BaseListNode.Columns.Size"),
                          200,
                          BraviDex.Controls.ListViewSorted.SortingType.DOUBLE_DESC_SORT)
                        };
                }
            }
        }
        #endregion
        /// <summary>
        /// Static, so the size format is read from resources once, when the class is first used,
        /// and then shared by every row and subclass.
        /// </summary>
        protected static string strBytes = Common.ResourceManager.GetHeader("BaseListNode.BytesStr");
        protected INode node;
        protected IGuiFactory factory;
        protected IDetectingNode detectingNode;
        /// <summary>
        /// Makes Unhook idempotent, so an explicit call and the Disposed event together detach only
        /// once.
        /// </summary>
        private bool unhooked = false;

        public BaseListNode(INode node, IGuiFactory factory)
        {
            this.factory = factory;
            this.node = node;
            ForeColor = node.Color;
            BackColor = node.BackgroundColor;
            Font = CommanderControlLib.Common.UpdateFont(Common.Config.DefaultFont);
            ImageIndex = CommanderControlLib.Common.ImageKeeper.GetIconIndex(node.IconName);
            Text = node.Name;
            // These two sub-items are the type and size columns. FillDetectInfo and subclasses
            // write SubItems[1] and SubItems[2], so both must exist before FillDetectInfo runs
            // below.
            SubItems.Add("");
            SubItems.Add("");
            // Null when the node does not support detection; Hook, Unhook and the constructor all
            // check it before use.
            detectingNode = node as IDetectingNode;
            if (detectingNode != null && detectingNode.IsDetected)
            {
                FillDetectInfo();
            }
            // Hook is virtual and called from this constructor, so an override runs before the
            // subclass's own constructor body has executed.
            Hook();
        }

        /// <summary>
        /// Uses the same icon name for both sizes and switches only between the small and the large
        /// image index.
        /// </summary>
        public void UpdateImageIndex(bool useLargeIcons)
        {
            if (useLargeIcons)
            {
                ImageIndex = CommanderControlLib.Common.ImageKeeper.GetIconIndexLarge(node.IconName);
            }
            else
            {
                ImageIndex = CommanderControlLib.Common.ImageKeeper.GetIconIndex(node.IconName);
            }
        }

        /// <summary>
        /// Only container nodes are opened, and only when the sender is a BaseView with a document
        /// container; otherwise Enter and double-click do nothing. Focus moves first, nodes that
        /// support it get advanced reading, and then the node's URL is opened.
        /// </summary>
        protected void DoEnter(BaseView view)
        {
            if (node.IsContainer && view != null && view.DocumentContainer != null)
            {
                Common.ExplorerManager.OnSetContentToFocus(view.DocumentContainer);
                if (node is IAdvancedReading)
                {
                    (node as IAdvancedReading).SetAdvancedReading();
                }
                view.DocumentContainer.SafeOpenURL(node.URL);
            }
        }

        /// <summary>
        /// Types "A" and "B" build "A, B, ", and the trailing two characters are cut to give "A,
        /// B". With no types, the string stays empty and both the icon and the type column are left
        /// unchanged.
        /// </summary>
        private void FillDetectInfo()
        {
            var builder = new System.Text.StringBuilder();
            foreach (string str in detectingNode.StrTypes)
            {
                builder.Append(str);
                builder.Append(", ");
            }
            string strTypes = builder.ToString();
            if (strTypes != "")
            {
                ImageIndex = Common.ImageKeeper.GetIconIndex(node.IconName);
                strTypes = strTypes.Substring(0, strTypes.Length - 2);
                SubItems[1].Text = strTypes;
            }
            // A size of -1 leaves the size column unchanged.
            if (detectingNode.Size != -1)
            {
                SubItems[2].Text = string.Format(strBytes, detectingNode.Size.Convert());
            }
            bool addThumbnail = true;
            // Rows whose parent URL contains indexResult=true never add a thumbnail, even when one
            // exists.
            if (node.Parent != null && node.Parent.URL.Contains("indexResult=true"))
            {
                addThumbnail = false;
            }

            if (ThumbnailsShowingEnable && detectingNode.Thumbnail != null)
            {
                if (addThumbnail)
                {
                    CommanderControlLib.Common.ExplorerManager.OnAddThumbnail(detectingNode);
                }
            }
        }

        /// <summary>
        /// Does nothing if the row is not currently in a list view, so detection that finishes then
        /// does not update this row through this path.
        /// </summary>
        private void detectingNode_Detected(IDetectingNode detectingNode)
        {
            if (ListView != null)
            {
                ListView.BeginInvoke(new DetectedDelegate(Inv_detectingNode_Detected), new object[] { detectingNode });
            }
        }

        /// <summary>
        /// Runs on the list view's thread through BeginInvoke, so exceptions are caught here and
        /// passed to the shared handler.
        /// </summary>
        private void Inv_detectingNode_Detected(IDetectingNode detectingNode)
        {
            try
            {
                FillDetectInfo();
            }
            catch (Exception ee)
            {
                Common.ExplorerManager.OnProcessException(ee);
            }
        }

        /// <summary>
        /// Detaching on disposal stops a disposed node from calling back into this row.
        /// </summary>
        private void node_Disposed(dorlafen.Interfaces.ICallDisposable node)
        {
            Unhook();
        }

        /// <summary>
        /// Uses the same marshalling as detection. The suppress and waitForAll flags are forwarded,
        /// but Inv_node_Update ignores them and only refreshes the text color.
        /// </summary>
        private void node_Update(dorlafen.Interfaces.ICallUpdatable self, bool suppress, bool waitForAll)
        {
            if (ListView != null)
            {
                ListView.BeginInvoke(new dorlafen.Interfaces.ICallUpdatableFlagDelegate(Inv_node_Update), new object[] { self, suppress, waitForAll });
            }
        }

        private void Inv_node_Update(dorlafen.Interfaces.ICallUpdatable self, bool suppress, bool waitForAll)
        {
            try
            {
                ForeColor = node.Color;
            }
            catch (Exception ee)
            {
                Common.ExplorerManager.OnProcessException(ee);
            }
        }

        /// <summary>
        /// Subclasses return false to stop this row from adding thumbnails.
        /// </summary>
        protected virtual bool ThumbnailsShowingEnable
        {
            get { return true; }
        }

        /// <summary>
        /// Subscribes to Detected only for detecting nodes, and to Disposed and Update for every
        /// node; an override that adds handlers needs a matching Unhook override.
        /// </summary>
        protected virtual void Hook()
        {
            if (detectingNode != null)
            {
                detectingNode.Detected += new DetectedDelegate(detectingNode_Detected);
            }

            node.Disposed += new dorlafen.Interfaces.ICallDisposableDelegate(node_Disposed);
            node.Update += new dorlafen.Interfaces.ICallUpdatableFlagDelegate(node_Update);
        }

        /// <summary>
        /// Removing with new delegate instances works because delegate removal matches on target
        /// and method, not on instance.
        /// </summary>
        public virtual void Unhook()
        {
            if (!unhooked)
            {
                unhooked = true;
                if (detectingNode != null)
                {
                    detectingNode.Detected -= new DetectedDelegate(detectingNode_Detected);
                }

                node.Disposed -= new dorlafen.Interfaces.ICallDisposableDelegate(node_Disposed);
                node.Update -= new dorlafen.Interfaces.ICallUpdatableFlagDelegate(node_Update);
            }
        }

        #region Events Handling
        public virtual void OnSelected(object sender, EventArgs e)
        {
            Common.ExplorerManager.OnNodeSelected(node);
        }

        /// <summary>
        /// Builds a context menu from the node's GUI factory on every mouse-up, whichever button
        /// was pressed, and shows it at the event position. A null menu shows nothing.
        /// </summary>
        public virtual void OnMouseUp(object sender, MouseEventArgs e)
        {
            IContextMenu contextMenu = MainFactory.CreateContextMenu(node);
            if (contextMenu != null)
            {
                contextMenu.ContextMenu.Show(e.Location);
            }
        }

        public virtual void OnDoubleClick(object sender, EventArgs e)
        {
            DoEnter(sender as BaseView);
        }

        /// <summary>
        /// Only a bare Enter opens the node; with a modifier held, KeyData differs and the key is
        /// ignored.
        /// </summary>
        public virtual void OnKeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Enter)
            {
                DoEnter(sender as BaseView);
            }
        }
        #endregion

        public INode INode
        {
            get
            {
                return node;
            }
        }
    }
}

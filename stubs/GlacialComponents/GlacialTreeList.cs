// Stand-in for GlacialComponents.Controls.GlacialTreeList.GlacialTreeList (GlacialTreeList), over
// TreeView: a tree with several selected nodes (Ctrl+click adds or removes one), selected on the press, and
// check boxes that ask BeforeCheck before they change.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GlacialComponents.Controls.GlacialTreeList
{
    public class GlacialTreeList : TreeView
    {
        protected GTLColumn columnItems = new GTLColumn();
        private readonly List<GTLTreeNode> selectedNodes = new List<GTLTreeNode>();
        private bool pressed;

        public event EventHandler SelectedIndexChanged;
        public new event GTLCheckChangeEventHandler BeforeCheck;

        public List<GTLTreeNode> SelectedNodes
        {
            get { return selectedNodes; }
        }

        public ImageList CheckBoxImageList
        {
            get { return StateImageList; }
            set { StateImageList = value; }
        }

        // The TreeView draws its own expand glyphs; the list is kept for the caller.
        public ImageList PlusMinusImageList { get; set; }

        private int CheckBoxWidth
        {
            get { return columnItems.CheckBoxes && StateImageList != null ? StateImageList.ImageSize.Width + 2 : 0; }
        }

        // The row of a node: its check box, then its label.
        private Rectangle RowBounds(TreeNode node)
        {
            Rectangle label = node.Bounds;
            return new Rectangle(label.X - CheckBoxWidth, label.Y, label.Width + CheckBoxWidth, label.Height);
        }

        // Whether a click at mouseLocation selects the node whose row is clientRec.
        protected virtual bool ValidateTreeNodeSelect(Rectangle clientRec, Point mouseLocation)
        {
            return clientRec.Contains(mouseLocation);
        }

        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            if (e.Action == TreeViewAction.ByMouse && e.Node != null && !ValidateTreeNodeSelect(RowBounds(e.Node), PointToClient(MousePosition)))
                e.Cancel = true;
            base.OnBeforeSelect(e);
        }

        // A left press on a node's row selects it before the MouseDown handlers run, so a drag begun from the
        // press carries that node (the TreeView under Mono selects on release); the selection counts as by mouse.
        protected override void OnMouseDown(MouseEventArgs e)
        {
            TreeNode node = e.Button == MouseButtons.Left ? GetNodeAt(e.X, e.Y) : null;
            if (node != null && ValidateTreeNodeSelect(RowBounds(node), e.Location))
            {
                pressed = true;
                try { SelectedNode = node; }
                finally { pressed = false; }
            }
            base.OnMouseDown(e);
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            if (pressed)
                e = new TreeViewEventArgs(e.Node, TreeViewAction.ByMouse);
            base.OnAfterSelect(e);
            var node = e.Node as GTLTreeNode;
            if ((ModifierKeys & Keys.Control) == 0)
                selectedNodes.Clear();
            if (node != null && !selectedNodes.Remove(node))
                selectedNodes.Add(node);
            SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);
            var node = e.Node as GTLTreeNode;
            Rectangle row = node == null ? Rectangle.Empty : RowBounds(node);
            if (node != null && e.Button == MouseButtons.Left && e.X >= row.X && e.X < row.X + CheckBoxWidth)
                ToggleCheck(node);
        }

        // Unchecked becomes checked, checked or indeterminate becomes unchecked, unless BeforeCheck cancels.
        private void ToggleCheck(GTLTreeNode node)
        {
            var args = new GTLCheckChangeEventArgs(node);
            BeforeCheck?.Invoke(this, args);
            if (!args.Cancel)
                node.CheckState = node.CheckState == CheckState.Unchecked ? CheckState.Checked : CheckState.Unchecked;
        }
    }
}

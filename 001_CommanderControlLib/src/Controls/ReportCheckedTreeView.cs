/*
 * A tri-state check box tree that replaces the built-in toggle. Its BeforeCheck handler has the
 * node's model update its checks, copies the result down the subtree and up through the ancestors,
 * and guards the work with a flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GlacialComponents.Controls.GlacialTreeList;
using GlacialComponents.Controls.GTLTools;
using CommanderControlLib.NodeControls.TreeControls;


namespace CommanderControlLib.Controls
{
    internal class ReportCheckedTreeView : GTLTreeView
    {
        private const int checkBoxIndent = 18;

        /// <summary>
        /// While this is true, BeforeCheck skips the handling below and leaves the change to the
        /// control.
        /// </summary>
        public bool ProcessingCheckEvent = false;
        private bool processChecks = true;
        public ReportCheckedTreeView(ITreeMap treeMap): base(treeMap)
        {
            this.columnItems.CheckBoxStyle = GTLCheckBoxTypes.TriStateCheckBoxes;
            this.columnItems.CheckBoxes = true;
            this.CheckBoxImageList = Common.ImageKeeper.CheckBoxesIconsList;
            this.PlusMinusImageList = Common.ImageKeeper.PlusMinusImagesList;
            this.ShowRootLines = false;
            Common.SetCommonFormOptions(this);
        }
        #region Overrides

        protected override void Hook()
        {
            this.BeforeCheck  += new GlacialComponents.Controls.GlacialTreeList.GTLCheckChangeEventHandler(this.CheckedTreeView_BeforeCheck);
            base.Hook();
        }

        protected override void Unhook()
        {
            this.BeforeCheck  -= new GlacialComponents.Controls.GlacialTreeList.GTLCheckChangeEventHandler(this.CheckedTreeView_BeforeCheck);
            base.Unhook();
        }

        /// <summary>
        /// A click selects the node only to the right of the check box strip; for a row at X 100
        /// with width 200, X from 118 to 299 is accepted.
        /// </summary>
        protected override bool ValidateTreeNodeSelect(Rectangle clientRec, Point mouseLocation)
        {
            return new Rectangle(clientRec.X + checkBoxIndent, clientRec.Y, clientRec.Width - checkBoxIndent, clientRec.Height).Contains(mouseLocation);
        }
        #endregion

        private void CheckedTreeView_BeforeCheck(object source, GTLCheckChangeEventArgs args)
        {
            try
            {
                // Returning without setting Cancel lets the control apply its own toggle.
                if (!this.processChecks || this.ProcessingCheckEvent)
                    return;

                BaseTreeNode node = (BaseTreeNode)args.TreeNode;
                try
                {
                    // Cleared first so any BeforeCheck raised while the states below are set
                    // returns early; the finally block restores it.
                    this.processChecks = false;
                    this.BeginUpdate();
                    args.Cancel = true;
                    // The argument is true only when the row shows Unchecked, so checked and
                    // indeterminate rows both pass false.
                    node.INode.UpdateChecks(node.CheckState == CheckState.Unchecked);
                    // Any model state other than Checked, indeterminate included, unchecks the
                    // whole subtree.
                    if (node.INode.CheckState == P2CModel.NodesLogic.NodeCheckState.Checked)
                        SetCheckStateRecursive(node, CheckState.Checked);
                    else
                        SetCheckStateRecursive(node, CheckState.Unchecked);
                    // Ancestors take the model's state by a plain enum cast, which relies on
                    // NodeCheckState and CheckState sharing numeric values.
                    for (BaseTreeNode parent = node.ParentNode as BaseTreeNode; parent != null; parent = parent.ParentNode as BaseTreeNode)
                        parent.CheckState = (CheckState)parent.INode.CheckState;
                }
                finally
                {
                    this.EndUpdate();
                    this.processChecks = true;
                }
            }
            catch (Exception ex) { Common.ExplorerManager.OnProcessException(ex); }
        }

        private void SetCheckStateRecursive(BaseTreeNode node, CheckState state)
        {
            node.CheckState = state;
            // Every child must be a BaseTreeNode, or the cast throws.
            foreach (GTLTreeNode child in node.Nodes)
                SetCheckStateRecursive((BaseTreeNode)child, state);
        }

        public bool ProcessChecks
        {
            get { return this.processChecks; }
        }

    }
}

/*
 * Shows the children of an OLE property set node in a read-only grid. Container properties become
 * collapsible group rows, and their nested array items are filled into those rows recursively. The
 * constructor builds the grid, the columns and the context menu, and subscribes to the node's
 * Update and Disposed events. LoadContent either starts a read or fills the grid at once. Each
 * Update is marshalled to the UI thread, where Refill rebuilds every row under a lock on the node
 * collection. Copy and CSV export work only on the selected rows, and the ribbon copy command is
 * wired only while the view has focus.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using P2CModel;
using Elegant.Grid;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using P2CModel.Nodes.Storage.OLEStorage;
using CommanderControlLib.NodeControls.SelectProcessors;
using dorlafen.Interfaces;
using System.ComponentModel;
using System.Threading;
using P2CModel.Reports;

namespace CommanderControlLib.Views
{
    public class PropertySetView : BaseView
    {
        /// <summary>
        /// The node this view shows; the constructor casts the incoming INode to this type, so any
        /// other node type throws InvalidCastException at construction.
        /// </summary>
        private OLEPropertySetNode activeNode;
        private UnboundGridControl unboundGridControl = new UnboundGridControl();
        /// <summary>
        /// Read once at construction; it only decides whether the export menu item is added to the
        /// context menu.
        /// </summary>
        private bool isTrial;
        private ToolStripMenuItem menuItemExportInfo;
        private System.ComponentModel.IContainer components;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem miCopy;

        /// <summary>
        /// The four columns are added in this order (id, name, type, value), which is also the cell
        /// order used by copy and export.
        /// </summary>
        private Column columnId = new Column();
        private Column columnName = new Column();
        private Column columnVarType = new Column();
        private Column columnValue = new Column();

        public PropertySetView(INode node)
        {
            // A null node passes this cast but then fails at the event subscription further down.
            activeNode = (OLEPropertySetNode) node;
            isTrial = (LicenseInfo.RegistrationStatus == RegistrationStatus.Trial);

            // Must run before the code below, because it creates contextMenuStrip and miCopy,
            // which are then given images, text and the export item.
            InitializeComponent();
            // unboundGridControl
            ((System.ComponentModel.ISupportInitialize)(this.unboundGridControl)).BeginInit();
            this.SuspendLayout();
            this.unboundGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.unboundGridControl.DockRepositionExpected = false;
            this.unboundGridControl.FocusedCell = null;
            this.unboundGridControl.FullRowFocus = true;
            this.unboundGridControl.HeaderLeftHoveredCustomGlyphName = null;
            this.unboundGridControl.HeaderLeftNormalCustomGlyphName = null;
            this.unboundGridControl.HeaderRightHoveredCustomGlyphName = null;
            this.unboundGridControl.HeaderRightNormalCustomGlyphName = null;
            this.unboundGridControl.HorizontalScrollBarEnabled = false;
            this.unboundGridControl.HorizontalScrollBarHeight = -1;
            this.unboundGridControl.HorizontalScrollBarLargeChange = 288;
            this.unboundGridControl.HorizontalScrollBarMaximum = 0;
            this.unboundGridControl.HorizontalScrollBarSmallChange = 1;
            this.unboundGridControl.HorizontalScrollBarValue = 0;
            this.unboundGridControl.HorizontalScrollBarVisible = false;
            this.unboundGridControl.Location = new System.Drawing.Point(0, 0);
            this.unboundGridControl.Name = "unboundGridControl";
            this.unboundGridControl.ShowHorizontalScrollBarButtons = true;
            this.unboundGridControl.ShowSelectionAlways = true;
            this.unboundGridControl.ShowVerticalScrollBarButtons = true;
            this.unboundGridControl.Size = new System.Drawing.Size(292, 266);
            this.unboundGridControl.TabIndex = 0;
            this.unboundGridControl.VerticalScrollBarEnabled = false;
            this.unboundGridControl.VerticalScrollBarLargeChange = 1;
            this.unboundGridControl.VerticalScrollBarMaximum = 0;
            this.unboundGridControl.VerticalScrollBarSmallChange = 1;
            this.unboundGridControl.VerticalScrollBarValue = 0;
            this.unboundGridControl.VerticalScrollBarVisible = false;
            this.unboundGridControl.VerticalScrollBarWidth = -1;
            this.Controls.Add(this.unboundGridControl);
            ((System.ComponentModel.ISupportInitialize)(this.unboundGridControl)).EndInit();
            this.ResumeLayout(false);


            // Settings grid control columns
            TextCellStyle cs = (TextCellStyle)unboundGridControl.CellStyles[typeof(TextCellStyle)];
            // Turning off editing on the grid's shared text cell style makes every TextCell in the
            // view read-only.
            cs.AllowEdit = false;
            // ID
            columnId.HeaderText = Common.ResourceManager.GetHeader("OLEProperyListNode.Columns.Id");
            columnId.Width = 100;
            // Name
            columnName.HeaderText = Common.ResourceManager.GetHeader("OLEProperyListNode.Columns.Name");
            columnName.Width = 200;
            // vartype
            columnVarType.HeaderText = Common.ResourceManager.GetHeader("OLEProperyListNode.Columns.VarType");
            columnVarType.Width = 200;
            // Value
            columnValue.HeaderText = Common.ResourceManager.GetHeader("OLEProperyListNode.Columns.Value");
            columnValue.Width = 400;

            unboundGridControl.Columns.AddRange(new Elegant.Grid.Column[] { columnId, columnName, columnVarType, columnValue });

            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.ImageList = Common.ImageKeeper.SmallIconsList;
            miCopy.ImageIndex = Common.ImageKeeper.GetIconIndex("copy");

            miCopy.Text = Common.ResourceManager.GetHeader("Copy");

            unboundGridControl.ContextMenuStrip = this.contextMenuStrip;
            // The export item is always built but only reaches the menu for non-trial
            // registrations, so trial users never see it.
            menuItemExportInfo = new ToolStripMenuItem(Common.ResourceManager.GetHeader("menuItemExportInfo"), Common.ImageKeeper.GetImage("reports"),  new EventHandler(miExportToSpreadsheetToolStripMenuItem_Click));
            if (!isTrial)
            {
                contextMenuStrip.Items.Add(menuItemExportInfo);
            }

            // Both subscriptions are removed in Dispose(), so the node does not keep calling back
            // into a disposed view.
            activeNode.Update += new dorlafen.Interfaces.ICallUpdatableFlagDelegate(activeNode_Update);
            activeNode.Disposed += new dorlafen.Interfaces.ICallDisposableDelegate(activeNode_Disposed);
        }

        public override P2CModel.NodesLogic.NodeCategory Category
        {
            get { return activeNode.Category; }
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
            get { return activeNode.URL; }
        }
        public override INode ActiveNode
        {
            get { return activeNode; }
        }

        public override void LoadContent()
        {
            // A read starts only if none is running and none has finished; if a read is already
            // running, the grid is filled with whatever nodes exist now, and a later Update fills
            // it again.
            if (!activeNode.IsReading && !activeNode.NodesReaded)
            {
                activeNode.StartRead();
            }
            else
            {
                Refill();
                OnFinished();
            }
        }

        public override void Dispose()
        {
            // Removing a freshly created delegate works because delegates compare equal by target
            // and method.
            activeNode.Update -= new ICallUpdatableFlagDelegate(activeNode_Update);
            activeNode.Disposed -= new ICallDisposableDelegate(activeNode_Disposed);
            base.Dispose();
        }

        #region Internal functions
        /// <summary>
        /// Clears the grid and rebuilds every row; rows are collected in a list and added in a
        /// single AddRange inside BeginUpdate/EndUpdate.
        /// </summary>
        private void Refill()
        {
            try
            {
                unboundGridControl.BeginUpdate();
                unboundGridControl.Rows.Clear();
                List<Row> l = new List<Row>();
                GroupRow rInfo;
                DataRow row;
                
                bool lockWasTaken = false;
                // The collection is read once into a local so that Monitor.Exit releases the same
                // object that Monitor.Enter locked.
                INodeCollection activeNodeCollection = activeNode.Nodes;
                try
                {
                    // The ref flag tells the finally block whether the lock was really taken, so
                    // Exit is never called on a lock this thread does not hold.
                    System.Threading.Monitor.Enter(activeNodeCollection, ref lockWasTaken);
                    // Every child must be an OLEPropertyNode; any other type throws
                    // InvalidCastException, which the outer catch reports, leaving the grid
                    // cleared.
                    foreach (OLEPropertyNode n in activeNode.Nodes)
                    {
                        if (n.IsContainer)
                        {
                            rInfo = unboundGridControl.NewGroupRow();


                            // Id
                            rInfo.Text = string.Format("{0} {1}   Type = {2}", n.PropertyId, n.PropertyName, n.VarType);

                            // Fill children
                            RecursivePropertyFill(n, rInfo);

                            rInfo.Tag = n;
                            // Group rows start collapsed, but after EndUpdate the finally block
                            // expands every group row, so the final state is fully expanded.
                            rInfo.Expanded = false;
                            l.Add(rInfo);
                        }
                        else
                        {
                            row = unboundGridControl.NewDataRow();
                            row.AddNewCell(typeof(TextCell), columnId).DataValue = n.PropertyId;
                            row.AddNewCell(typeof(TextCell), columnName).DataValue = n.PropertyName;
                            row.AddNewCell(typeof(TextCell), columnVarType).DataValue = n.VarType;
                            row.AddNewCell(typeof(TextCell), columnValue).DataValue = n.StrValue;

                            row.Tag = n;
                            l.Add(row);
                        }
                    }
                }
                finally
                {
                    if (lockWasTaken)
                    {
                        System.Threading.Monitor.Exit(activeNodeCollection);
                    }
                }

                
                // Runs only when the whole build succeeds; if the loop throws, the rows already
                // cleared are not replaced.
                unboundGridControl.Rows.AddRange(l.ToArray());
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
            finally
            {
                // EndUpdate sits in finally so the grid is never left in update mode; expansion
                // runs after it, on the rows actually added.
                unboundGridControl.EndUpdate();
                foreach (Row obj in unboundGridControl.Rows)
                {
                    GroupRow groupRow = obj as GroupRow;
                    if (groupRow != null)
                    {
                        RecursiveExpand(groupRow);
                    }
                }
            }
        }

        /// <summary>
        /// Fills a group row with its node's children, each cast to OLEPropertyArrayItemNode;
        /// containers become nested group rows through recursion to any depth, and leaves become
        /// data rows.
        /// </summary>
        private void RecursivePropertyFill(INode parentNode, GroupRow groupRowParent)
        {
            List<Row> lr = new List<Row>();
            GroupRow row;
            DataRow info;

            foreach (OLEPropertyArrayItemNode n1 in parentNode.Nodes)
            {
                if (n1.IsContainer)
                {
                    row = unboundGridControl.NewGroupRow();
                    // Name
                    row.Text = string.Format("                             {0}                {1}", n1.VarType, n1.StrValue);
                    // Fill children
                    RecursivePropertyFill(n1, row);

                    row.Tag = n1;

                    // Init group row
                    row.Expanded = false;
                    lr.Add(row);
                }
                else
                {
                    info = unboundGridControl.NewDataRow();
                    // Array items have no id or name of their own, so those two cells hold empty
                    // strings and only the type and value are shown.
                    info.AddNewCell(typeof(TextCell), columnId).DataValue = "";
                    info.AddNewCell(typeof(TextCell), columnName).DataValue = "";
                    info.AddNewCell(typeof(TextCell), columnVarType).DataValue = n1.VarType;
                    info.AddNewCell(typeof(TextCell), columnValue).DataValue = n1.StrValue;

                    info.Tag = n1;
                    lr.Add(info);
                }
            }

            // Children are attached only after the loop, so each nested group is complete before
            // it joins its parent.
            groupRowParent.Rows.AddRange(lr.ToArray());
        }

        /// <summary>
        /// Expands the given group row, then recurses depth-first into every nested group row
        /// beneath it.
        /// </summary>
        private void RecursiveExpand(GroupRow groupRowParent)
        {
            groupRowParent.Expanded = true;

            foreach (Row obj in groupRowParent.Rows)
            {
                GroupRow groupRow = obj as GroupRow;
                if (groupRow != null)
                {
                    RecursiveExpand(groupRow);
                }
            }
        }

        #endregion

        #region ribbon menu


        /// <summary>
        /// Called from OnEnter and undone by UnHookRibbonMenuEvents from OnLeave, so the ribbon
        /// copy command and selection tracking reach this view only while it has focus.
        /// </summary>
        private void HookRibbonMenuEvents()
        {
            Common.ExplorerManager.ViewerCopyClick += new ViewerClickDelegate(miCopy_Click);

            // ribbon
            unboundGridControl.SelectionChanged += new EventHandler(OnGridItem_SelectionChanged);
        }

        private void UnHookRibbonMenuEvents()
        {
            Common.ExplorerManager.ViewerCopyClick -= new ViewerClickDelegate(miCopy_Click);

            // ribbon
            unboundGridControl.SelectionChanged -= new EventHandler(OnGridItem_SelectionChanged);
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            // init ribbon
            Common.ExplorerManager.OnViewerFocusChange(SelectViewerMenu.OLEPropertyViewControl, true, unboundGridControl);
            HookRibbonMenuEvents();
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            Common.ExplorerManager.OnViewerFocusChange(SelectViewerMenu.OLEPropertyViewControl, false, null);
            UnHookRibbonMenuEvents();
        }

        private void OnGridItem_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // Passes only the number of selected rows, for example 0 when nothing is selected.
                Common.ExplorerManager.OnViewerItemSelected(SelectViewerMenu.OLEPropertyViewControl, unboundGridControl.SelectedRows.Length);
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        #endregion
        /// <summary>
        /// Data rows are copied as each cell's DataValue followed by a tab, then "\r\n"; group rows
        /// are copied as their caption text. For example, cells 5, X, Y, Z become
        /// "5\tX\tY\tZ\t\r\n". The TextCell cast holds because every cell in this view is added as
        /// a TextCell.
        /// </summary>
        private void miCopy_Click(object sender, EventArgs e)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                foreach (Row row in unboundGridControl.SelectedRows)
                {
                    DataRow dr = row as DataRow;
                    if (dr != null)
                    {
                        foreach (TextCell tc in dr.Cells)
                        {
                            sb.Append(tc.DataValue + "\t");
                        }
                        sb.Append("\r\n");
                    }
                    GroupRow gr = row as GroupRow;
                    if (gr != null)
                    {
                        sb.Append(gr.Text + "\r\n");
                    }
                }
                // Any clipboard failure is caught below and passed to the explorer manager instead
                // of escaping the menu click.
                Clipboard.SetDataObject(sb.ToString());
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                // Cancels the menu when no row is selected, and also if reading the selection
                // throws.
                e.Cancel = (unboundGridControl.SelectedRows.Length == 0);
            }
            catch
            {
                e.Cancel = true;
            }
        }

        // All subscribed node events / functions for receiving node updated events/threads


        private void activeNode_Disposed(ICallDisposable node)
        {
            // Closing is skipped when the control's handle was never created.
            if (IsHandleCreated)
            {
                OnClose();
            }
        }

        private void activeNode_Update(ICallUpdatable node, bool supress, bool waitForAll)
        {
            if (IsHandleCreated)
            {
                // Invoke blocks until Refill has run on the UI thread; OnFinished then runs on the
                // thread that raised Update.
                Invoke(new INodeDelegate(Inv_activeNode_Update), new object[] { node });
                OnFinished();
            }
        }

        /// <summary>
        /// Invoked update node function
        /// </summary>
        /// <param name="node"> node that was updated </param>
        private void Inv_activeNode_Update(INode node)
        {
            try
            {
                Refill();
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        // Utility functions
        private void miExportToSpreadsheetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Export to spreadhseet
            try
            {
                //Create SaveFileDialog
                SaveFileDialog sfd = new SaveFileDialog();
                //Filter csv
                sfd.DefaultExt = "csv";
                sfd.Filter = "CSV Files(*.csv)|*.csv";
                // The suggested file name is the name of the property set's parent node.
                sfd.FileName = activeNode.Parent.Name;
                //Show
                if (sfd.ShowDialog(this) == DialogResult.OK)
                {
                    List<string> columns = new List<string>();
                    int i;
                    // Only visible columns give a header, and they are taken in grid column order.
                    for (i = 0; i < unboundGridControl.Columns.Count; i++)
                    {
                        if (unboundGridControl.Columns[i].Visible)
                            columns.Add(unboundGridControl.Columns[i].HeaderText);
                    }

                    GridExport export = new GridExport(columns);

                    // Each selected data row gives one output line of cell display values, in column
                    // order.
                    foreach (Row selectedRow in unboundGridControl.SelectedRows)
                    {
                        // Group rows are skipped, so the export holds only data rows, in selection
                        // order.
                        DataRow te = selectedRow as DataRow;
                        if (te == null)
                            continue;
                        List<string> items = new List<string>();
                        foreach (Cell q in te.Cells)
                        {
                            // Export uses each cell's DisplayValue, while copy uses DataValue.
                            items.Add(q.DisplayValue.ToString());
                        }
                        export.AddRow(items.ToArray());
                    }

                    // Save file
                    if (export.GenerateFile(sfd.FileName))
                    {
                        MessageBox.Show(string.Format(Common.ResourceManager.GetMessage("Reports.ExportInfoSuccess"), sfd.FileName), Common.ResourceManager.GetHeader("Reports.ExportInfoTitle"));
                    }
                    else
                    {
                        MessageBox.Show(Common.ResourceManager.GetMessage("Reports.ExportInfoError"), Common.ResourceManager.GetHeader("tsError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

		#region Component Designer generated code
		
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// contextMenuStrip
			// 
			this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miCopy});
			this.contextMenuStrip.Name = "contextMenuStrip";
			this.contextMenuStrip.Size = new System.Drawing.Size(153, 48);
			this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
			// 
			// miCopy
			// 
			this.miCopy.Name = "miCopy";
			this.miCopy.Size = new System.Drawing.Size(200, 22);
			this.miCopy.Text = "miCopy";
			this.miCopy.Click += new System.EventHandler(this.miCopy_Click);
			// 
			// PropertySetView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "PropertySetView";
			this.Size = new System.Drawing.Size(617, 226);
			this.contextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		
		#endregion

        /// <summary>
        /// When disposing, this also disposes the components container that owns the context menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

/*
 * Shows the DACL and SACL security of one registry key node, each in its own SecurityView that is
 * picked with a button on the bottom tool strip. BuilControl stores the node and labels it. It
 * then subscribes to the node's AddSecurityInfoEvent and clicks the first button, so the DACL view
 * loads. When that event fires, the handler moves to the UI thread, clicks the first button again
 * and unsubscribes. Each button click swaps the single viewer held in the container panel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using P2CModel.Nodes.Storage.Registry;
using P2CModel.NodesLogic;
using SessionsWrapper;

namespace CommanderControlLib.Controls.Registry
{
    /// <summary>
    /// The editor of the Registry security.
    /// </summary>
    public class RegSecurityViewer : DevExpress.XtraEditors.XtraUserControl, IDockViewer, IDockPanel
    {
        private RegistryKeyNode node;
        private System.ComponentModel.IContainer components;
        private ToolStrip toolSA;
        private TableLayoutPanel tableLayoutPanel1;
        private Label labelNodeName;
        private Panel container;
        /// <summary>
        /// Maps each button's text to its viewer, so the keys and the button captions must match
        /// for the click lookup to work.
        /// </summary>
        private Dictionary<string, CustomCtrl> registryViewers = new Dictionary<string, CustomCtrl>();
        private Image image = Common.ImageKeeper.GetImage("Viewers.securityKey.png");
        private Image notAvailableImage = Common.ImageKeeper.GetImage("Viewers.securityKeyDisabled.png");

        /// <summary>
        /// Initializes a new instance of the RegSecurityViewer class.
        /// </summary>
        public RegSecurityViewer()
        {
            InitializeComponent();
            this.Text = Common.ResourceManager.GetHeader("RegSecurityViewer.Title");
            this.Dock = DockStyle.Fill;

            // Registration order sets the button order, so DACL becomes Items[0], the button that
            // BuilControl and the event handler click to refresh.
            RegistryViewer("Registry/DACL", new SecurityView());
            RegistryViewer("Registry/SACL", new SecurityView());
            Common.SetCommonFormOptions(this);
        }

        private void Hook(INode node)
        {
            // The cast throws for any node that is not a RegistryKeyNode.
            RegistryKeyNode regNode = (RegistryKeyNode)node;
            regNode.AddSecurityInfoEvent +=InitSecurityAttr;
        }

        private void UnHook(INode node)
        {
            RegistryKeyNode regNode = (RegistryKeyNode)node;
            regNode.AddSecurityInfoEvent -=InitSecurityAttr;
        }
                
        /// <summary>
        /// Populates the control
        /// </summary>
        /// <param name="node">The new node.</param>
        public void BuilControl(INode node)
        {
            // Subscribing before the refresh click lets a later AddSecurityInfoEvent from this
            // node trigger a second refresh.
            Hook(node);
            this.node = (RegistryKeyNode)node;
            // The label reads as the offset, a space, a colon, a space, then the key's name path.
            labelNodeName.Text = this.node.SecurityKeyOffset + " : " + ((BaseContainerNode)this.node).NamePath;

            //refresh
            ((ToolStripButton)toolSA.Items[0]).PerformClick();
        }

        /// <summary>
        /// Generic function - better not to populate the control
        /// </summary>
        /// <param name="node">The new node.</param>
        public void BuildGUI(INode node)
        {
            // Only records the node; nothing is hooked, labelled or shown until a button is
            // clicked.
            this.node = (RegistryKeyNode)node;
        }             

        /// <summary>
        /// Adds the user client module to the explorer. The module is represented by the tool strip button. 
        /// </summary>
        /// <param name="streamName">Name of the stream. Will appear in the explorer tool strip.</param>
        /// <param name="viewer">The viewer module.</param>
        public void RegistryViewer(string streamName, CustomCtrl viewer)
        {
            // A duplicate stream name is ignored, so the first viewer registered under a name is
            // kept.
            if (!registryViewers.ContainsKey(streamName))
            {
                registryViewers.Add(streamName, viewer);
                viewer.Dock = DockStyle.Fill;

                // Adding by text returns a ToolStripButton, which is why the strip's items can be
                // cast to ToolStripButton.
                ToolStripButton button = (ToolStripButton)toolSA.Items.Add(streamName, null);
                button.CheckOnClick = true;
                button.Click += new EventHandler(OnToolButtonClick);
            }
        }
        /// <summary>
        /// Fires when button is clicked and shows the appropriate user control.
        /// </summary>
        /// <param name="sender">The ToolStripButton.</param>
        /// <param name="args">Event parameters</param>
        private void OnToolButtonClick(object sender, EventArgs args)
        {
            try
            {
                foreach (ToolStripItem item in toolSA.Items)
                    ((ToolStripButton)item).Checked = false;

                // Clearing first keeps at most one viewer in the panel; the viewer is added and
                // shown again on every click.
                container.Controls.Clear();
                ToolStripButton button = (ToolStripButton)sender;
                container.Controls.Add(registryViewers[button.Text]);
                registryViewers[button.Text].ShowNode(node, sender);
                button.Checked = true;
            }
            catch (Exception ex) { Common.ExplorerManager.OnProcessException(ex); }
        }
        private void InitSecurityAttr(RegistryKeyNode node)
        {
            // BeginInvoke runs the refresh on the thread that owns this control and returns
            // without waiting for it.
            this.BeginInvoke(new RegistryKeyNode.AddSecurityInfoDelegate(Inv_InitSecurityAttr), new object[] { node });
        }
        private void Inv_InitSecurityAttr(RegistryKeyNode node)
        {
            try
            {
                ((ToolStripButton)toolSA.Items[0]).PerformClick();
                // Unsubscribing here means each hook reacts to only one event.
                this.UnHook(node);
            }
            catch (Exception ex) { Common.ExplorerManager.OnProcessException(ex); }
        }

        #region IDockViewer Members

        public string PanelId { get { return "f566e861-e09e-446e-9e86-6a987397c16f"; } }
        public string Caption { get { return this.Text; } }
        public Image Image { get { return image; } }
        public Image NotAvailableImage { get { return notAvailableImage; } }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// A fixed 20-pixel row 0 is left empty, the label sits in row 1 and the viewer container
        /// fills row 2, above the bottom-docked strip.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolSA = new ToolStrip();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.labelNodeName = new Label();
            this.container = new Panel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolSA
            // 
            this.toolSA.Dock = DockStyle.Bottom;
            this.toolSA.GripStyle = ToolStripGripStyle.Hidden;
            this.toolSA.Location = new Point(0, 140);
            this.toolSA.Name = "toolSA";
            this.toolSA.Size = new Size(292, 25);
            this.toolSA.TabIndex = 0;
            this.toolSA.Text = "toolStrip1";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.labelNodeName, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.container, 0, 2);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new Size(292, 140);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // labelNodeName
            // 
            this.labelNodeName.AutoSize = true;
            this.labelNodeName.Dock = DockStyle.Left;
            this.labelNodeName.Location = new Point(3, 20);
            this.labelNodeName.Name = "labelNodeName";
            this.labelNodeName.Size = new Size(35, 13);
            this.labelNodeName.TabIndex = 12;
            this.labelNodeName.Text = "label1";
            this.labelNodeName.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // container
            // 
            this.container.AutoSize = true;
            this.container.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.container.Dock = DockStyle.Fill;
            this.container.Location = new Point(3, 36);
            this.container.Name = "container";
            this.container.Size = new Size(286, 101);
            this.container.TabIndex = 14;
            // 
            // RegSecurityViewer
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new Size(292, 165);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.toolSA);
            this.Name = "RegSecurityViewer";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

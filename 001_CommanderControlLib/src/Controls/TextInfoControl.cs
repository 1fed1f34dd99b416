/*
 * Shows a string in a read-only rich text box and connects that box to the application's shared
 * explorer manager. When the box gains focus, the control tells the manager and subscribes its
 * Copy and SelectAll handlers to the manager's viewer click events. When focus leaves, it reports
 * the loss and unsubscribes them. Selection changes report whether any text is selected. The
 * PanelId, Image, Caption and NotAvailableImage properties describe the control to the docking
 * host.
 */
using System;

using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using DevExpress.XtraEditors;

namespace CommanderControlLib.Controls
{
    public class TextInfoControl : DevExpress.XtraEditors.XtraUserControl, IDockViewer, IDockPanel
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RichTextBox textBox;

        /// <summary>
        /// Both images are loaded once per instance by field initializers, before the constructor
        /// body runs, and the Image and NotAvailableImage properties hand them out unchanged.
        /// </summary>
        private System.Drawing.Image image = Common.ImageKeeper.GetImage("Viewers.rtfViewer.png");
        private System.Drawing.Image notAvailableImage = Common.ImageKeeper.GetImage("Viewers.rtfViewerDiabled.png");
 
		public TextInfoControl()
		{
			// InitializeComponent has to run first because it creates textBox, and the event
			// subscriptions below would throw on a null field without it.
			InitializeComponent();
            // Caption returns Text, so this header string is also the title the docking host
            // shows.
            this.Text = Common.ResourceManager.GetHeader("ChatRTFControl.Title");
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            Common.SetCommonFormOptions(this);

            textBox.Enter += new EventHandler(OnTextBoxEnter);
            textBox.Leave += new EventHandler(OnTextBoxLeave);
            textBox.SelectionChanged += new EventHandler(OnTextBoxSelectionChanged);
            // URL detection is off, so links in the shown text stay plain text.
            textBox.DetectUrls = false;
        }//TextInfoControl

        #region ************  viewer input methods  ****************
        /// <summary>
        /// Assigning Text replaces the whole content of the box at once.
        /// </summary>
        public void SetText(string str)
        {
            textBox.Text = str;
        }//SetText
        #endregion ********* viewer input methods **********


        private void OnTextBoxEnter(object sender, EventArgs e)
        {
            try
            {
                Common.ExplorerManager.OnViewerFocusChange(CommanderControlLib.NodeControls.SelectProcessors.SelectViewerMenu.IERichBox, true, null);
                // Leave removes these same handlers; delegates compare equal by method and target,
                // so the new delegate instances created there match these.
                Common.ExplorerManager.ViewerSelectAllClick += new ViewerClickDelegate(SelectAll);
                Common.ExplorerManager.ViewerCopyClick += new ViewerClickDelegate(Copy);
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }//OnTextBoxEnter
        private void OnTextBoxLeave(object sender, EventArgs e)
        {
            try
            {
                Common.ExplorerManager.OnViewerFocusChange(CommanderControlLib.NodeControls.SelectProcessors.SelectViewerMenu.IERichBox, false, null);
                // Besides losing focus, the viewer reports that it has no copyable selection.
                Common.ExplorerManager.OnViewerTextChange(CommanderControlLib.NodeControls.SelectProcessors.SelectViewerMenu.IERichBox, false);
                Common.ExplorerManager.ViewerSelectAllClick -= new ViewerClickDelegate(SelectAll);
                Common.ExplorerManager.ViewerCopyClick -= new ViewerClickDelegate(Copy);
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }//OnTextBoxLeave
        private void OnTextBoxSelectionChanged(object sender, EventArgs args)
        {
            try
            {
                // This local variable hides the field and reads the event's sender instead.
                RichTextBox textBox = (RichTextBox)sender;
                // SelectionLength is 0 when only the caret is placed; selecting five characters
                // gives 5 and so true.
                bool bHaveSomethingToCopy = textBox.SelectionLength > 0;
                if (bHaveSomethingToCopy)
                {
                    Common.ExplorerManager.OnViewerTextChange(CommanderControlLib.NodeControls.SelectProcessors.SelectViewerMenu.IERichBox, true);
                }
                else
                {
                    Common.ExplorerManager.OnViewerTextChange(CommanderControlLib.NodeControls.SelectProcessors.SelectViewerMenu.IERichBox, false);
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }//OnTextBoxSelectionChanged
        private void Copy(object sender, System.EventArgs e)
        {
            try
            {
                // With an empty selection the clipboard is left untouched.
                if (textBox.SelectedText.Length > 0)
                {
                    Clipboard.SetDataObject(textBox.SelectedText);
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }//Copy
        private void SelectAll(object sender, System.EventArgs e)
        {
            try
            {
                this.textBox.SelectAll();
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }//SelectAll

        #region ******************  IDOCKABLEPANEL  ***************
        public string PanelId
        {
            get
            {
                // The docking host uses this fixed string to tell this panel apart from other
                // panels.
                return "eaa9916a-7116-4370-9284-d9c63ef4ead1";
            }
        }//PanelId

        public System.Drawing.Image Image
        {
            get { return image; }
        }//Image

        public string Caption
        {
            get { return Text; }
        }//Caption

        public System.Drawing.Image NotAvailableImage
        {
            get { return notAvailableImage; }
        }//NotAvailableImage
        #endregion ***************** IDOCKABLEPANEL ****************

        #region *********  Windows Form Designer generated code  ************
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
		protected override void Dispose( bool disposing )
		{
			// Child components are disposed only on an explicit Dispose. The null check is needed
			// because InitializeComponent never assigns components.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}//Dispose
        #endregion ************** Windows Form Designer generated code **********
        
        /// <summary>
        /// The text box sits at a 10-pixel margin and is anchored on all four sides, so it resizes
        /// with the control, which the constructor docks to fill its parent. ReadOnly lets users
        /// select and copy text but not edit it.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBox = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // textBox
            // 
            this.textBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox.BackColor = System.Drawing.SystemColors.Window;
            this.textBox.Location = new System.Drawing.Point(10, 10);
            this.textBox.Multiline = true;
            this.textBox.Name = "textBox";
            this.textBox.ReadOnly = true;
            this.textBox.Size = new System.Drawing.Size(569, 228);
            this.textBox.TabIndex = 0;
            // 
            // TextInfoControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(587, 250);
            this.Controls.Add(this.textBox);
            this.Name = "TextInfoControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }//InitializeComponent
	}//TextInfoControl
}//namespace

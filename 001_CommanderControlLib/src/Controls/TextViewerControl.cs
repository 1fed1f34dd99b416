using System;
using System.Drawing;
using System.Windows.Forms;
using CommanderControlLib.NodeControls.SelectProcessors;
using DevExpress.XtraEditors;
using P2CModel.NodesLogic;
using Tarpan.Common;
using TarpanViewManager;

namespace CommanderControlLib.Controls
{
    /// <summary>
    /// Docked text view of the selected node's stream; the view manager it shares with the hex
    /// viewer opens the stream.
    /// </summary>
    public class TextViewerControl : XtraUserControl, IDockViewer, IDockPanel, IViewerControl
    {
        private readonly StreamTextViewEx streamTextView = new StreamTextViewEx();
        private readonly Image image = Common.ImageKeeper.GetImage("Viewers.textViewer.png");
        private readonly Image notAvailableImage = Common.ImageKeeper.GetImage("Viewers.textViewerDisabled.png");
        private ViewManager viewManager;

        public TextViewerControl() : this("TextViewerControl.Title")
        {
        }

        protected TextViewerControl(string titleKey)
        {
            Text = Common.ResourceManager.GetHeader(titleKey);
            Dock = DockStyle.Fill;
            streamTextView.Dock = DockStyle.Fill;
            streamTextView.Reader = new EmptyReader();
            Controls.Add(streamTextView);
            streamTextView.Enter += delegate { OnViewFocus(true); };
            streamTextView.Leave += delegate { OnViewFocus(false); };
            Common.SetCommonFormOptions(this);
        }

        /// <summary>
        /// While the view has the focus, the ribbon's Copy and Select All act on it.
        /// </summary>
        private void OnViewFocus(bool focused)
        {
            try
            {
                Common.ExplorerManager.OnViewerFocusChange(SelectViewerMenu.Text, focused, null);
                Common.ExplorerManager.ViewerCopyClick -= Copy;
                Common.ExplorerManager.ViewerSelectAllClick -= SelectAll;
                if (focused)
                {
                    Common.ExplorerManager.ViewerCopyClick += Copy;
                    Common.ExplorerManager.ViewerSelectAllClick += SelectAll;
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void Copy(object sender, EventArgs e)
        {
            streamTextView.CopyToClipboard();
        }

        private void SelectAll(object sender, EventArgs e)
        {
            if (streamTextView.Length > 0)
                streamTextView.SelectText(0, streamTextView.Length - 1);
        }

        public StreamTextViewEx StreamTextView
        {
            get { return streamTextView; }
        }

        public void SetViewManager(ViewManager viewManager)
        {
            this.viewManager = viewManager;
        }

        public void View(INode node)
        {
            viewManager.View(streamTextView, node, null, -1, 0);
        }

        /// <summary>
        /// Shows node's text in encoding with len bytes from start selected.
        /// </summary>
        public void View(INode node, string encoding, long start, long len)
        {
            viewManager.View(streamTextView, node, encoding, start, len);
        }

        public void ClearView()
        {
            if (viewManager != null)
                viewManager.Clear(streamTextView);
        }

        #region IDockPanel Members

        public virtual string PanelId
        {
            get { return "0d7e52b4-8a61-4f0b-b3c9-5e1a7c2d4f60"; }
        }

        public string Caption
        {
            get { return Text; }
        }

        public Image Image
        {
            get { return image; }
        }

        public Image NotAvailableImage
        {
            get { return notAvailableImage; }
        }

        #endregion
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;
using CommanderControlLib.NodeControls.SelectProcessors;
using DevExpress.XtraEditors;
using P2CModel.NodesLogic;
using RennoVia.Controls;
using Tarpan.Common;
using TarpanViewManager;

namespace CommanderControlLib.Controls
{
    /// <summary>
    /// What the docked hex and text viewers share: a stream view of the selected node, opened by the
    /// view manager the two viewers share, with the ribbon's Copy and Select All while it has the focus.
    /// </summary>
    public abstract class StreamViewerControl : XtraUserControl, IDockViewer, IDockPanel, IViewerControl
    {
        private readonly StreamTextView view;
        private readonly SelectViewerMenu menu;
        private readonly Image image;
        private readonly Image notAvailableImage;
        protected ViewManager viewManager;

        protected StreamViewerControl(StreamTextView view, SelectViewerMenu menu, string titleKey, string imageName)
        {
            this.view = view;
            this.menu = menu;
            image = Common.ImageKeeper.GetImage("Viewers." + imageName + ".png");
            notAvailableImage = Common.ImageKeeper.GetImage("Viewers." + imageName + "Disabled.png");
            Text = Common.ResourceManager.GetHeader(titleKey);
            Dock = DockStyle.Fill;
            view.Dock = DockStyle.Fill;
            view.Reader = new EmptyReader();
            Controls.Add(view);
            view.Enter += delegate { OnViewFocus(true); };
            view.Leave += delegate { OnViewFocus(false); };
            Common.SetCommonFormOptions(this);
        }

        /// <summary>
        /// While the view has the focus, the ribbon's Copy and Select All act on it.
        /// </summary>
        private void OnViewFocus(bool focused)
        {
            try
            {
                Common.ExplorerManager.OnViewerFocusChange(menu, focused, null);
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
            view.CopyToClipboard();
        }

        private void SelectAll(object sender, EventArgs e)
        {
            if (view.Length > 0)
                view.SelectText(0, view.Length - 1);
        }

        public void SetViewManager(ViewManager viewManager)
        {
            this.viewManager = viewManager;
        }

        public void View(INode node)
        {
            viewManager.View(view, node, null, -1, 0);
        }

        public void ClearView()
        {
            if (viewManager != null)
                viewManager.Clear(view);
        }

        #region IDockPanel Members

        public abstract string PanelId { get; }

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

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommanderControlLib.Controls;
using CommanderControlLib.Managers;
using CommanderControlLib.NodeControls;
using P2CModel.NodesLogic;

namespace CommanderControlLib.Views
{
    /// <summary>
    /// A document tab that opens URLs: the node a URL names is found by a URL navigator, shown in
    /// the view its factory creates (or, when it is the node already shown, given the URL's
    /// parameters), and the URL is kept in the tab's back/forward history. A status bar shows the
    /// URL being opened and the view's loading progress.
    /// </summary>
    public class DocumentContainer : UserControl, IDockView, IDocumentContent
    {
        private readonly DocumentTabManager documentTabManager;
        private readonly URLNavigator navigator = new URLNavigator();
        private readonly List<string> history = new List<string>();
        private int historyIndex = -1;
        private BaseView view;
        private string navigatingURL;
        private bool addToHistory;
        private bool closed;
        private readonly Panel viewPanel = new Panel { Dock = DockStyle.Fill };
        private readonly StatusStrip statusBar = new StatusStrip { Dock = DockStyle.Bottom, SizingGrip = false };
        private readonly ToolStripStatusLabel statusLabel = new ToolStripStatusLabel { Spring = true, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
        private readonly ToolStripProgressBar progressBar = new ToolStripProgressBar { Visible = false };

        public DocumentContainer(DocumentTabManager documentTabManager)
        {
            this.documentTabManager = documentTabManager;
            statusBar.Items.Add(statusLabel);
            statusBar.Items.Add(progressBar);
            Controls.Add(viewPanel);
            Controls.Add(statusBar);
            Dock = DockStyle.Fill;
            navigator.NavigationComplete += new URLNavigator.NavigationCompleteDelegate(navigator_NavigationComplete);
            Common.SetCommonFormOptions(this);
        }

        public BaseView View
        {
            get { return view; }
        }

        /// <summary>
        /// The URL being opened, or null when none is.
        /// </summary>
        public string NavigatingURL
        {
            get { return navigatingURL; }
        }

        public bool Closed
        {
            get { return closed; }
        }

        /// <summary>
        /// The viewer that had the focus when the user left this tab.
        /// </summary>
        public object LastActiveDockPanel { get; set; }

        public bool VisibleStatusBar
        {
            get { return statusBar.Visible; }
            set { statusBar.Visible = value; }
        }

        public string ImageName
        {
            get { return view != null ? view.ImageName : null; }
        }

        /// <summary>
        /// Creates the window handle, so the results of a navigation can be passed to this tab.
        /// </summary>
        public void WaitToInitialize()
        {
            if (!IsHandleCreated)
                CreateHandle();
        }

        public void SafeOpenURL(string url)
        {
            SafeOpenURL(url, true);
        }

        public void SafeOpenURL(string url, bool addToHistory)
        {
            try
            {
                OpenURL(url, addToHistory);
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void OpenURL(string url, bool addToHistory)
        {
            navigatingURL = url;
            this.addToHistory = addToHistory;
            statusLabel.Text = url;
            navigator.OpenURL(url);
        }

        private void navigator_NavigationComplete(URLNavigator sender, INode node)
        {
            Dictionary<string, string> parameters = sender.Parameters != null ? new Dictionary<string, string>(sender.Parameters) : null;
            if (IsHandleCreated && !IsDisposed)
                BeginInvoke(new MethodInvoker(delegate { NavigationComplete(node, parameters); }));
        }

        private void NavigationComplete(INode node, Dictionary<string, string> parameters)
        {
            try
            {
                string url = navigatingURL;
                navigatingURL = null;
                if (closed || node == null)
                {
                    statusLabel.Text = "";
                    return;
                }
                if (view != null && view.ActiveNode == node)
                {
                    if (parameters != null && parameters.Count > 0)
                        view.ProcessParameters(node, parameters);
                }
                else
                {
                    BaseView newView = MainFactory.CreateView(node);
                    if (newView == null)
                        return;
                    OpenView(newView);
                    newView.LoadContent(parameters);
                }
                if (parameters != null && parameters.Count > 0)
                    Common.ExplorerManager.OnProcessNodeParameters(this, node, parameters);
                if (addToHistory && url != null)
                {
                    history.RemoveRange(historyIndex + 1, history.Count - historyIndex - 1);
                    history.Add(url);
                    historyIndex = history.Count - 1;
                }
                Common.ExplorerManager.OnUpdateNavigateButtons(this);
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        /// <summary>
        /// Shows the view in this tab in place of the one shown; null only closes the shown one.
        /// </summary>
        public void OpenView(BaseView newView)
        {
            CloseView();
            if (newView == null)
                return;
            view = newView;
            view.Progress += new ProgressDelegate(view_Progress);
            view.EnableProgress += new EnableProgressDelegate(view_EnableProgress);
            view.Finished += new FinishedDelegate(view_Finished);
            view.ChangeDocumentURL += new ChangeDocumentURLDelegate(view_ChangeDocumentURL);
            view.DocumentContainer = this;
            view.Dock = DockStyle.Fill;
            viewPanel.Controls.Add(view);
            Text = view.Title;
            statusLabel.Text = view.URL;
        }

        public void CloseView()
        {
            if (view == null)
                return;
            BaseView old = view;
            view = null;
            old.Progress -= new ProgressDelegate(view_Progress);
            old.EnableProgress -= new EnableProgressDelegate(view_EnableProgress);
            old.Finished -= new FinishedDelegate(view_Finished);
            old.ChangeDocumentURL -= new ChangeDocumentURLDelegate(view_ChangeDocumentURL);
            old.Dispose_(true);
            viewPanel.Controls.Remove(old);
            old.DocumentContainer = null;
            old.Dispose();
            progressBar.Visible = false;
        }

        public void NavigateBack()
        {
            if (historyIndex > 0)
            {
                historyIndex--;
                SafeOpenURL(history[historyIndex], false);
            }
        }

        public void NavigateForward()
        {
            if (historyIndex < history.Count - 1)
            {
                historyIndex++;
                SafeOpenURL(history[historyIndex], false);
            }
        }

        /// <summary>
        /// Whether this tab can go back and forward, and whether it has a history to clear.
        /// </summary>
        public void ChechNavigateButtons(ref bool back, ref bool next, ref bool clearHistory)
        {
            back = historyIndex > 0;
            next = historyIndex < history.Count - 1;
            clearHistory = history.Count > 1;
        }

        /// <summary>
        /// Closes the tab that shows this container.
        /// </summary>
        internal void CloseTab()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(CloseTab));
                return;
            }
            DevExpress.XtraBars.Docking2010.Views.BaseDocument document = documentTabManager.GetDocumentByControl(this);
            if (document != null)
                documentTabManager.CloseDocument(document);
            else
                CloseDocument();
        }

        #region IDocumentContent Members

        public void CloseDocument()
        {
            closed = true;
            navigator.StopNavigationAsynch();
            CloseView();
        }

        #endregion

        private void view_Progress(int percent)
        {
            Inv(delegate
            {
                progressBar.Visible = true;
                progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, percent));
            });
        }

        private void view_EnableProgress(bool enable)
        {
            Inv(delegate { progressBar.Visible = enable; });
        }

        private void view_Finished()
        {
            Inv(delegate { progressBar.Visible = false; });
        }

        /// <summary>
        /// The view shows another URL (an item selected in it): the current history entry follows.
        /// </summary>
        private void view_ChangeDocumentURL(string url)
        {
            Inv(delegate
            {
                if (url == null)
                    return;
                if (historyIndex >= 0)
                    history[historyIndex] = url;
                statusLabel.Text = url;
            });
        }

        private void Inv(MethodInvoker action)
        {
            if (IsDisposed || !IsHandleCreated)
                return;
            if (InvokeRequired)
                BeginInvoke(action);
            else
                action();
        }
    }
}

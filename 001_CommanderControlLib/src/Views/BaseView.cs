using System.Collections.Generic;
using System.Windows.Forms;
using P2CModel.NodesLogic;

namespace CommanderControlLib.Views
{
    /// <summary>
    /// A view of a node in a document tab: it loads its content, reports progress and the end of
    /// loading, tells its document container when the document URL changes, and closes the tab when
    /// its node goes away. Parameters of the URL that opened it are processed once loading ends.
    /// </summary>
    public abstract class BaseView : UserControl
    {
        private DocumentContainer documentContainer;
        private Dictionary<string, string> pendingParameters;

        public event ProgressDelegate Progress;
        public event FinishedDelegate Finished;
        public event EnableProgressDelegate EnableProgress;
        public event ChangeDocumentURLDelegate ChangeDocumentURL;

        public abstract NodeCategory Category { get; }
        public abstract string Title { get; }
        public abstract string ImageName { get; }
        public abstract string URL { get; }
        public abstract INode ActiveNode { get; }

        public virtual INode SelectedNode
        {
            get { return ActiveNode; }
            set { }
        }

        public virtual string URLToSelectedNode
        {
            get { return URL; }
        }

        /// <summary>
        /// Keeps only the nodes that pass, where a view lists a node's children.
        /// </summary>
        public INodeFilter NodeFilter { get; set; }

        public DocumentContainer DocumentContainer
        {
            get { return documentContainer; }
            set
            {
                documentContainer = value;
                OnDocumentContainerSet(value);
            }
        }

        protected virtual void OnDocumentContainerSet(DocumentContainer doc)
        {
        }

        public abstract void LoadContent();

        /// <summary>
        /// Loads the content; the parameters are processed when loading has finished.
        /// </summary>
        public virtual void LoadContent(Dictionary<string, string> parameters)
        {
            pendingParameters = parameters != null && parameters.Count > 0 ? parameters : null;
            LoadContent();
        }

        public virtual void ProcessParameters(INode node, Dictionary<string, string> parameters)
        {
        }

        public virtual void UnhookNode()
        {
        }

        public virtual void StopReadingNode()
        {
        }

        public virtual void ReadNode()
        {
        }

        /// <summary>
        /// The tab of this view becomes the active one; needPopulate is false when it does because
        /// the previous tab was closed.
        /// </summary>
        public virtual void OnActiveDocumentChanged(bool needPopulate)
        {
            if (needPopulate)
                Common.ExplorerManager.OnNodeSelected(SelectedNode);
        }

        public virtual void OnEnter()
        {
        }

        public virtual void OnLeave()
        {
        }

        /// <summary>
        /// Releases the view's hold on its node when its document closes.
        /// </summary>
        public virtual void Dispose_(bool stopDetectSession)
        {
            if (stopDetectSession)
                StopReadingNode();
            UnhookNode();
        }

        public new virtual void Dispose()
        {
            base.Dispose();
        }

        protected void OnProgress(int percent)
        {
            ProgressDelegate h = Progress;
            if (h != null) h(percent);
        }

        protected void OnEnableProgress(bool enable)
        {
            EnableProgressDelegate h = EnableProgress;
            if (h != null) h(enable);
        }

        protected void OnFinished()
        {
            FinishedDelegate h = Finished;
            if (h != null) h();
            Dictionary<string, string> parameters = pendingParameters;
            pendingParameters = null;
            if (parameters != null)
            {
                if (InvokeRequired)
                    BeginInvoke(new MethodInvoker(delegate { ProcessParameters(ActiveNode, parameters); }));
                else
                    ProcessParameters(ActiveNode, parameters);
            }
        }

        protected void OnChangeDocumentURL(string url)
        {
            ChangeDocumentURLDelegate h = ChangeDocumentURL;
            if (h != null) h(url);
        }

        /// <summary>
        /// Closes the document that shows this view.
        /// </summary>
        protected void OnClose()
        {
            if (documentContainer != null)
                documentContainer.CloseTab();
        }
    }
}

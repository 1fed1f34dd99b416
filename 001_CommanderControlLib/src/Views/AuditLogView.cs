/*
 * Shows the audit log of a node inside a view. The constructor accepts only nodes that implement
 * IFsLogProviderNode. It builds an AuditLogViewerControl from the node's FsLogProvider and name,
 * places it in the view and subscribes to the node's Disposed event. Both LoadContent overloads
 * call OnFinished and then start the control's query. Dispose_ sets the closed flag, closes the
 * control and unsubscribes; if the node is disposed first, the view closes itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using dorlafen.Interfaces;

using UtilsLib;
using UtilsLib.Generic;

using P2CModel;
using P2CModel.Model;
using P2CModel.NodesLogic;

namespace CommanderControlLib.Views
{
    /// <summary>
	/// View showing the audit log of a node.
	/// </summary>
	public partial class AuditLogView : BaseView, ITableView
	{        
		private INode activeNode;
        private CommanderControlLib.Controls.AuditLogViewerControl viewerControl;
        private string title;
        /// <summary>
        /// The bool is wrapped in an ObjectRef because a value type cannot be locked; Dispose_ sets
        /// it while holding the lock.
        /// </summary>
        private ObjectRef<bool> closed = new ObjectRef<bool>(false);
        
        /// <summary>
        /// Conscruct AuditLog view with all parameters
        /// </summary>
        /// <param name="activeNode"></param>
		public AuditLogView(INode activeNode)
		{
			InitializeComponent();

            this.activeNode = activeNode;
            this.title = this.activeNode.Name;

            // The as-cast gives null for nodes that provide no log. The exception is thrown before
            // the Disposed handler is attached, so a rejected node keeps no reference to this
            // view.
            IFsLogProviderNode provider = this.activeNode as IFsLogProviderNode;
            if (provider == null)
            {                
                throw new Exception(Model.MainModel.ResourceManager.GetMessage("AuditLogView.IFsLogProviderNode.Exception"));
            }

            this.viewerControl = new CommanderControlLib.Controls.AuditLogViewerControl(provider.FsLogProvider, title);

            viewerControl.PlaceSelfToParentControl(this);

            ((ICallDisposable)this.activeNode).Disposed += new ICallDisposableDelegate(activeNode_Disposed);

            Common.ExplorerManager.OnHideThumbnails();
		}

        protected override void OnDocumentContainerSet(DocumentContainer doc)
        {
            base.OnDocumentContainerSet(doc);
            if (doc != null)
            {
                // Hides the status bar for this view; a null container is skipped.
                doc.VisibleStatusBar = false;
            }
        }

		/// <summary>
		/// Image name.
		/// </summary>
		public override string ImageName
		{
			get { return activeNode.IconName; }
		}

		/// <summary>
		/// Title.
		/// </summary>
		public override string Title
		{
			get { return title; }
		}

		public override string URL
		{
			get { return activeNode.URL; }
		}

		public override INode ActiveNode
		{
			get { return activeNode; }
		}

		public override NodeCategory Category
		{
			get { return activeNode.Category; }
		}

		public override void StopReadingNode()
		{
            Common.ExplorerManager.OnHideThumbnails();
		}

        public override void Dispose_(bool stopDetectSession)
		{
			try
			{
                lock (closed) closed.Value = true;

                // An exception here is passed to OnProcessException instead of being thrown, and
                // then the unsubscription after this line is skipped.
                viewerControl.OnClose();

                ((ICallDisposable)activeNode).Disposed -= new ICallDisposableDelegate(activeNode_Disposed);                
			}
			catch(Exception ex)
			{
				Common.ExplorerManager.OnProcessException(ex);
			}
		}

		/// <summary>
		/// Load nodes to the control.
		/// </summary>
		public override void LoadContent(Dictionary<string, string> parameters)
		{
            // The parameters are ignored, so both overloads behave the same way.
            AuditLogView_FinishedLoad();   
		}

        public override void LoadContent()
        {
            AuditLogView_FinishedLoad();   
        }
        public void UpdateTable()
        {
            Update();
        }

        #region private AuditLogView_FinishedLoad()
        private void AuditLogView_FinishedLoad()
        {
            OnFinished();
            // Starts the query as a click on the control would, after OnFinished has run.
            viewerControl.QueryClick();
        }
        #endregion private AuditLogView_FinishedLoad()

        private void activeNode_Disposed(ICallDisposable node)
        {
            // OnClose runs only once the window handle exists; otherwise only a trace warning is
            // written.
            if (IsHandleCreated)
            {
                OnClose();
            }
            else
            {
                System.Diagnostics.Trace.WriteLine("Handle is not created : AuditLogView.activeNode_Disposed", Common.ResourceManager.GetHeader("Warning"));
            }
        }
	}
}

/*
 * Hosts the inherited index query view under a top panel whose tab control can be collapsed to a
 * thin strip or expanded, and filters queries by a set of type groups. The constructor measures
 * both panel heights, subscribes to main-model events and starts collapsed.
 * PlaceSelfToParentControl with a node first builds the type-group filter and then adds the
 * control to its parent. When the model reports updated sorted files the query is re-run, and
 * OnClose must be called to drop those model subscriptions. All resizing state lives in
 * sizeStateContext, which buttonSize toggles between its two states.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using P2CModel;
using P2CModel.Model;
using P2CModel.Nodes.Types;
using P2CModel.NodesLogic;

namespace CommanderControlLib.Controls
{
	public  class IndexViewControl:IndexReportControl
	{
		private enum SizeState
		{
			Expanded,
			Collapsed
		}
	    private BaseContainerNode activeNode;
	
	    /// <summary>
	    /// Filled once in the constructor; CollapseTab and ExpandTab only read the heights and
	    /// tops, and write CurrentState.
	    /// </summary>
	    private struct SizeStateContext
		{
			public int ExpandedHeight;
			public int CollapsedHeight;
			public int TabControlCollapsedTop;
			public int TabControlExpandedTop;
			public SizeState CurrentState;
		}
	    
		private SizeStateContext sizeStateContext;
		
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Passes no storage node and hides the browse-types button.
		/// </summary>
		public IndexViewControl() : this(null, false)
		{
		}

		public IndexViewControl(StorageNode storageNodeToFilter, bool visibleBrowseTypes) : base(storageNodeToFilter)
		{
			InitializeComponent();
			
			Dock=DockStyle.Fill;
				
			tabControl.Dock = DockStyle.None;
			panelTop.Dock=DockStyle.Top;
			
			panelSizeBtn.Visible=true;

			buttonBrowseTypes.Visible= visibleBrowseTypes;

			textBoxFilename.HintText = Common.Model.ResourceManager.GetHeader("IndexViewControl.textBoxFilename.Hint");
			textBoxMD5.HintText = Common.Model.ResourceManager.GetHeader("IndexViewControl.textBoxMD5.Hint");

			/*================Определяем оптимальную высоту и начала таб контрола================*/
			sizeStateContext.CollapsedHeight=textBoxFilename.Bounds.Top;
            // Must be read before CollapseTab runs at the end of the constructor, or the expanded
            // height would equal the collapsed one.
            sizeStateContext.ExpandedHeight = panelTop.Height; 
            sizeStateContext.TabControlExpandedTop = 0;
			// The collapsed top is the negated height of the tab strip, so the strip is hidden
			// above the panel.
			sizeStateContext.TabControlCollapsedTop=-tabControl.DisplayRectangle.Top;
            
			// Handlers are attached after measuring, so the measurements are taken before any of
			// these handlers can run.
			panelTop.Resize += new EventHandler(panelTop_Resize);
			buttonSize.Click += new EventHandler(buttonSize_Click);
			panelQueryControl.Resize += new EventHandler(panelQueryControl_Resize);
			this.KeyDown += new KeyEventHandler(IndexViewControl_KeyDown);
			
			// These subscriptions keep this control reachable from the model until OnClose removes
			// them.
			Model.MainModel.UpdateSortedFiles += new UpdateSortedFilesDelegate(OnUpdateSortedFiles);
			Model.MainModel.StopUpdateSortedFiles+=new StopUpdateSortedFilesDelegate(OnStopUpdateSortedFiles);
            
			CollapseTab();
		}
		
		public void PlaceSelfToParentControl(UserControl parent)
		{
			parent.SuspendLayout();
			parent.Controls.Add(this);
			parent.ResumeLayout();
			Visible=true;
			BringToFront();
		}

	    /// <summary>
	    /// The filter is built before the control is added, so it is set when the control becomes
	    /// visible.
	    /// </summary>
	    public void PlaceSelfToParentControl(UserControl parent, BaseContainerNode activeNode)
	    {
            this.activeNode = activeNode;

            BuildTypesGroups(this.activeNode);

            PlaceSelfToParentControl(parent);
	    }

	    /// <summary>
	    /// Picks the type groups to filter by. A types root gives every group below it, and
	    /// afterwards all are checked. A group with children gives its descendants but not itself,
	    /// and a childless group gives only itself. Any other node uses a temporary types root for
	    /// the active case, which is disposed right after use. Names are joined with "; " in
	    /// dictionary order, and repeated ids are skipped. For example, {Images:5, Photos:5,
	    /// Docs:7} yields "Images; Docs" with ids [5,7].
	    /// </summary>
	    private void BuildTypesGroups(BaseContainerNode activeNode)
	    {
	        Dictionary<string, int> nodesList = new Dictionary<string, int>();
	        StringBuilder builder = new StringBuilder();
            List<int> ids = new List<int>();
	        string ins = string.Empty;

	          TypesRootNode rootNode = activeNode as TypesRootNode;
	          TypesGroupNode typesNode = activeNode as TypesGroupNode;
	        
            if (rootNode != null)
                nodesList = BuildNodesList(rootNode);
	        else if (typesNode != null)
	        {
	            if (typesNode.Nodes.Count > 0)
	                nodesList = BuildNodesList(typesNode);
	            else
	            {
	                nodesList = new Dictionary<string, int>();
	                nodesList.Add(typesNode.Name, typesNode.Id);
	            }
	        }
            else
            {
                Case activeCase;
                Common.Model.GetActiveCaseThrow(out activeCase);

                using (TypesRootNode activeNodeRoot = new TypesRootNode(activeCase.CaseNode))
                    nodesList = BuildNodesList(activeNodeRoot);
            }
	        
            foreach (string name in nodesList.Keys)
            {
                int id = nodesList[name];

                // Different names can map to the same id; only the first name seen for an id is
                // shown.
                if (!ids.Contains(id))
                {
                    builder.Append(string.Format("{0}{1}", ins, name));
                    ids.Add(id);
                    ins = "; ";
                }
            }

	        SetTypesGroups(builder.ToString(), ids);

            if (rootNode != null)
                SetCheckedAll(true);
	    }

        public void OpenThumbnails()
        {
            indexQueryControl.OpenThumbnails();
        }

	    /// <summary>
	    /// Removal with new delegate instances works because delegates compare equal by target and
	    /// method.
	    /// </summary>
	    public void OnClose()
		{
			Model.MainModel.UpdateSortedFiles-=new UpdateSortedFilesDelegate(OnUpdateSortedFiles);
		    Model.MainModel.StopUpdateSortedFiles -= new StopUpdateSortedFilesDelegate(OnStopUpdateSortedFiles);
            FormClosingActions();
		}

		private void IndexViewControl_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				Keys keyCode = e.KeyCode;

				if (keyCode == Keys.Return)
				{
					QueryClick();
				}
			}
			catch(Exception ex)
			{
				Common.ExplorerManager.OnProcessException(ex);
			}
		}

		#region METHODS

		private void panelQueryControl_Resize(object sender, EventArgs e)
		{
			try
			{
				// Keeps the size button pinned to the top-right corner of the query panel, inside
				// its margins.
				panelSizeBtn.Top = panelSizeBtn.Margin.Top;
				panelSizeBtn.Left = panelQueryControl.Width - panelSizeBtn.Width - panelSizeBtn.Margin.Right;
			}
			catch(Exception ex)
			{
				Common.ExplorerManager.OnProcessException(ex);
			}
		}

		private void panelTop_Resize(object sender, EventArgs e)
		{
			try
			{
				// The tab control is not docked, so its width has to follow the panel by hand.
				tabControl.Width = panelTop.Width;
			}
			catch(Exception ex)
			{
				Common.ExplorerManager.OnProcessException(ex);
			}
		}
		#endregion Methods

		private void buttonSize_Click(object sender, EventArgs e)
		{
			try
			{
				switch(sizeStateContext.CurrentState)
				{
					case SizeState.Expanded:
						CollapseTab();
						break;

					case SizeState.Collapsed:
						ExpandTab();
						break;
				}
			}
			catch(Exception ex)
			{
				Common.ExplorerManager.OnProcessException(ex);
			}
		}

		public void QueryClick()
		{
			indexQueryControl.QueryClick();
		}

		/// <summary>
		/// Shows the browse-types button whatever the constructor was told; the ids go to the
		/// inherited resourceIds field.
		/// </summary>
		public void SetResourceIdsFilter(List<int> ids)
		{
			resourceIds = ids;
			buttonBrowseTypes.Visible = true;
		}

		public IndexQueryControl InternalIndexQueryControl
		{
			get
			{
				return indexQueryControl;
			}
		}

        #region P2CModel Events
        #region MAIN MODEL
        private void OnUpdateSortedFiles()
        {
            // The model may raise this on another thread; BeginInvoke queues the query on the UI
            // thread without waiting.
            if (InvokeRequired)
            {
                BeginInvoke(new UpdateSortedFilesDelegate(Inv_OnUpdateSortedFiles));
                return;
            }
            Inv_OnUpdateSortedFiles();
        }

        private void Inv_OnUpdateSortedFiles()
        {
            QueryClick();
        }

        private void OnStopUpdateSortedFiles()
        {
            indexQueryControl.StopQueryIfWaiting();
        }
        #endregion MAIN MODEL
        #endregion

        /// <summary>
        /// Shrinks the panel to the top of the filename box and shifts the tab strip out of view.
        /// It also resets the selection to the first tab.
        /// </summary>
        private void CollapseTab()
		{
			sizeStateContext.CurrentState=SizeState.Collapsed;
			
			panelTop.Height=sizeStateContext.CollapsedHeight;
			tabControl.SelectedIndex = 0;
			tabControl.Top=sizeStateContext.TabControlCollapsedTop;
			tabControl.Appearance=TabAppearance.FlatButtons;
			buttonSize.Image = Common.ImageKeeper.GetImage("buttonDn.png");
		}

		/// <summary>
		/// Restores the measured height and the strip position; the selected tab is kept as it was.
		/// </summary>
		private void ExpandTab()
		{
			sizeStateContext.CurrentState=SizeState.Expanded;
			
			panelTop.Height=sizeStateContext.ExpandedHeight;
			tabControl.Appearance = TabAppearance.Normal;
			tabControl.Top=sizeStateContext.TabControlExpandedTop;
			buttonSize.Image = Common.ImageKeeper.GetImage("buttonUp.png");			
		}

		private Dictionary <string, int> BuildNodesList(INode rootNode)
		{
			Dictionary <string, int> list=new Dictionary<string, int>();

			BuildNodesListRec(rootNode.Nodes, ref list);

			return list;
		}

		/// <summary>
		/// Each item is cast to TypesGroupNode, so any other node type throws InvalidCastException.
		/// A node with Id 1000 is skipped together with its whole subtree. When names repeat, the
		/// later id overwrites the earlier one.
		/// </summary>
		private void BuildNodesListRec(INodeCollection nodes, ref Dictionary <string, int> res)
		{
			foreach (TypesGroupNode node in nodes)
			{
				if (node.Id == 1000)
					continue;

				res[node.Name] = node.Id;
				BuildNodesListRec(node.Nodes, ref res);
			}
		}

        /// <summary>
        /// Returns the same control as InternalIndexQueryControl.
        /// </summary>
        public IndexQueryControl IndexQueryControl
        {
            get { return indexQueryControl; }
        }

        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Creates the components container that Dispose releases.
		/// </summary>
		void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
	}
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CommanderControlLib.Controls;
using CommanderControlLib.NodeControls.ContextMenus;
using CommanderControlLib.NodeControls.SelectProcessors;
using CommanderControlLib.Wizards.SearchWizard;
using P2CModel.Model;
using P2CModel.Nodes.Storage;
using P2CModel.NodesLogic;

namespace P2CGui.Constructor
{
    /// <summary>
    /// The ribbon's search, search wizard, content analysis, export, counting, skip list and viewer
    /// buttons: their clicks reach the handlers here, and after each selection the main window
    /// reports which of them the selection allows.
    /// </summary>
    public partial class Constructor
    {
        /// <summary>
        /// Hooked after the event processors, so the selection checks read the selection just made.
        /// </summary>
        private void HookRibbonCommands()
        {
            Common.ExplorerManager.StartSearchClick += OnStartSearch;
            Common.ExplorerManager.StartKeywordSearchClick += OnStartKeywordSearch;
            Common.ExplorerManager.SearchWizardClick += OnSearchWizardClick;
            Common.ExplorerManager.SearchWizard += ExplorerManager_SearchWizard;
            Common.ExplorerManager.IndexingClick += OnToolsIndexingClick;
            Common.ExplorerManager.ExportClick += OnToolsExportClick;
            Common.ExplorerManager.ExportCheckedClick += OnExportCheckedClick;
            Common.ExplorerManager.StartCountingClick += OnStartCountingClick;
            Common.ExplorerManager.SkipListClick += OnToolsSkipListClick;
            Common.ExplorerManager.NodeSelected += ReportSelectionChecks;
            Common.ExplorerManager.NodeGroupSelected += ReportSelectionChecks;
            Common.ExplorerManager.CaseDataChangedGUI += ReportSelectionChecks;
            Common.ExplorerManager.MountPointCheckChangedGUI += ReportSelectionChecks;
        }

        private void UnhookRibbonCommands()
        {
            Common.ExplorerManager.StartSearchClick -= OnStartSearch;
            Common.ExplorerManager.StartKeywordSearchClick -= OnStartKeywordSearch;
            Common.ExplorerManager.SearchWizardClick -= OnSearchWizardClick;
            Common.ExplorerManager.SearchWizard -= ExplorerManager_SearchWizard;
            Common.ExplorerManager.IndexingClick -= OnToolsIndexingClick;
            Common.ExplorerManager.ExportClick -= OnToolsExportClick;
            Common.ExplorerManager.ExportCheckedClick -= OnExportCheckedClick;
            Common.ExplorerManager.StartCountingClick -= OnStartCountingClick;
            Common.ExplorerManager.SkipListClick -= OnToolsSkipListClick;
            Common.ExplorerManager.NodeSelected -= ReportSelectionChecks;
            Common.ExplorerManager.NodeGroupSelected -= ReportSelectionChecks;
            Common.ExplorerManager.CaseDataChangedGUI -= ReportSelectionChecks;
            Common.ExplorerManager.MountPointCheckChangedGUI -= ReportSelectionChecks;
        }

        private void ReportSelectionChecks(INode node)
        {
            ReportSelectionChecks();
        }

        private void ReportSelectionChecks(IMultiSelectProvider nodes)
        {
            ReportSelectionChecks();
        }

        private void ReportSelectionChecks(Case _case)
        {
            ReportSelectionChecks();
        }

        private void ReportSelectionChecks()
        {
            try
            {
                Common.ExplorerManager.OnSearchEnable(SearchEnabledCheck(null));
                Common.ExplorerManager.OnKeywordSearchEnable(KeywordSearchEnabledCheck(null));
                Common.ExplorerManager.OnIndexingEnable(IndexingEnabledCheckWeak());
                Common.ExplorerManager.OnExportCheckedEnable(CaseHasCheckedEvidenceForExport());
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        /// <summary>
        /// The ribbon's viewer buttons are checked while their panels show.
        /// </summary>
        private void DockPanelManager_PanelVisibleChanged(object panel, EventArgs e)
        {
            var viewers = new Dictionary<object, SelectViewer>
            {
                { fileViewer, SelectViewer.FileViewer }, { textViewer, SelectViewer.Text }, { hexViewer, SelectViewer.HEX },
                { thumbnails, SelectViewer.Image }, { extractedTextViewer, SelectViewer.ExtractedText },
                { textViewerFileSlack, SelectViewer.SlackViewer }, { hexViewerFileSlack, SelectViewer.SlackHEX },
                { emailContent, SelectViewer.RTF }, { properties, SelectViewer.Properties },
                { treeViewBookmarks, SelectViewer.Bookmarks }, { commonLog, SelectViewer.Log }
            };
            SelectViewer viewer;
            if (viewers.TryGetValue(panel, out viewer))
                Common.ExplorerManager.OnViewerShownChanged(viewer, dockPanelManager.IsVisible(((IDockPanel)panel).PanelId));
        }

        /// <summary>
        /// Runs the search wizard over the main window; the evidence that holds node, when it is a
        /// file or folder on disk, is its first source. True when the wizard ran to its end.
        /// </summary>
        private bool ExplorerManager_SearchWizard(INode node)
        {
            if (parentForm.InvokeRequired)
                return (bool)parentForm.Invoke(new RunSearchWizardDelegate(ExplorerManager_SearchWizard), new object[] { node });

            using (SearchWizard wizard = new SearchWizard(false))
            {
                while (node != null && !(node is MountPointNode))
                    node = node.Parent;
                MountPointNode mountPoint = node as MountPointNode;
                if (mountPoint != null && (File.Exists(mountPoint.Source) || Directory.Exists(mountPoint.Source)))
                    wizard.AddSource(mountPoint.Source);
                return wizard.ShowDialog(parentForm) == DialogResult.OK;
            }
        }
    }
}

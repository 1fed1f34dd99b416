using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommanderControlLib.Wizards.NewWizard.ExportWizard;
using P2CModel.Model;
using P2CModel.Nodes.Storage;
using P2CModel.NodesLogic;
using P2CModel.Tasks;
using P2CModel.Tasks.Helpers;
using P2CModel.Tasks.Storage;

namespace CommanderControlLib.EventProcessors
{
    /// <summary>
    /// Turns the export requests of the explorer manager into the export wizard on the thread of
    /// parentForm; a finished wizard puts an export task into the task pool.
    /// </summary>
    public class ExportEventProcessor : IEventProcessor
    {
        /// <summary>
        /// The storage types whose items the export wizard can export.
        /// </summary>
        public static readonly string[] ExportableTypes =
        {
            NodeTypeAttribute.Types.NEMX, NodeTypeAttribute.Types.FS, NodeTypeAttribute.Types.CHAT, "FirefoxCache", "IECache", "DSCaseStorage"
        };

        private readonly Form parentForm;

        public ExportEventProcessor(Form parentForm)
        {
            this.parentForm = parentForm;
        }

        public void Hook()
        {
            Common.ExplorerManager.ExportData += ExplorerManager_ExportData;
            Common.ExplorerManager.ExportAllAttachments += ExplorerManager_ExportAllAttachments;
            Common.ExplorerManager.ExportSearchResults += ExplorerManager_ExportSearchResults;
        }

        public void Unhook()
        {
            Common.ExplorerManager.ExportData -= ExplorerManager_ExportData;
            Common.ExplorerManager.ExportAllAttachments -= ExplorerManager_ExportAllAttachments;
            Common.ExplorerManager.ExportSearchResults -= ExplorerManager_ExportSearchResults;
        }

        private void OnUiThread(MethodInvoker action)
        {
            try
            {
                if (parentForm.InvokeRequired)
                    parentForm.Invoke(action);
                else
                    action();
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private static StorageNode StorageOf(INode node)
        {
            while (node != null && !(node is StorageNode))
                node = node.Parent;
            return (StorageNode)node;
        }

        /// <summary>
        /// The checked items of the checked mount points of the active case.
        /// </summary>
        private static INodeCollection CheckedEvidence()
        {
            INodeCollection nodes = new INodeCollection();
            Case activeCase;
            if (Common.Model.GetActiveCase(out activeCase) && activeCase.CaseNode != null)
                foreach (INode node in activeCase.CaseNode.Nodes)
                    if (node is MountPointNode && node.CheckState != NodeCheckState.Unchecked && node.Nodes.Count > 0)
                        AddChecked(node.Nodes[0], nodes);
            return nodes;
        }

        /// <summary>
        /// A checked node goes whole; of a partly checked one, its checked items.
        /// </summary>
        private static void AddChecked(INode node, INodeCollection nodes)
        {
            if (node.CheckState == NodeCheckState.Checked)
                nodes.Add(node);
            else if (node.CheckState == NodeCheckState.Intermediate)
                foreach (INode child in node.Nodes)
                    AddChecked(child, nodes);
        }

        /// <summary>
        /// A single node (nodesToExport null) is exported with only itself checked; with both
        /// null the checked items of the case are exported.
        /// </summary>
        private void ExplorerManager_ExportData(INode parentNode, INodeCollection nodesToExport)
        {
            OnUiThread(delegate
            {
                INode nodeToCheckOnly = null;
                if (nodesToExport == null && parentNode != null)
                {
                    nodeToCheckOnly = parentNode;
                    nodesToExport = new INodeCollection(parentNode);
                }
                else if (nodesToExport == null)
                    nodesToExport = CheckedEvidence();
                ShowWizard(parentNode, nodesToExport, nodeToCheckOnly);
            });
        }

        private void ExplorerManager_ExportAllAttachments(INode parentNode)
        {
            OnUiThread(delegate { ShowWizard(parentNode, new INodeCollection(parentNode), parentNode); });
        }

        private void ExplorerManager_ExportSearchResults(IEnumerable<SearchResultData> results)
        {
            OnUiThread(delegate
            {
                List<string> urls = new List<string>();
                foreach (SearchResultData result in results)
                    urls.Add(result.Url);
                ExportUrls(urls);
            });
        }

        private void ExportUrls(List<string> urls)
        {
            if (urls.Count == 0)
                return;
            foreach (INode storage in CheckedOrAllEvidence())
                if (urls[0].StartsWith(storage.URL, StringComparison.OrdinalIgnoreCase))
                {
                    using (ExportWizard wizard = new ExportWizard(storage, urls))
                        if (wizard.ShowDialog(parentForm) == DialogResult.OK)
                        {
                            // The items of this storage (or the storage itself), by their paths
                            // below it, as ExportHelper makes the tasks for search results.
                            urls = urls.FindAll(url => url.Equals(storage.URL, StringComparison.OrdinalIgnoreCase) || url.StartsWith(storage.URL + "/", StringComparison.OrdinalIgnoreCase));
                            if (wizard.TasksToExport.Count == 0)
                                wizard.TasksToExport.Add(new ExportTask.ExportTaskParams(urls.ConvertAll(url => url.Substring(storage.URL.Length)), urls, (StorageNode)storage));
                            RunExport(wizard);
                        }
                    return;
                }
        }

        private static IEnumerable<INode> CheckedOrAllEvidence()
        {
            Case activeCase;
            if (Common.Model.GetActiveCase(out activeCase) && activeCase.CaseNode != null)
                foreach (INode node in activeCase.CaseNode.Nodes)
                    if (node is MountPointNode && node.Nodes.Count > 0)
                        yield return node.Nodes[0];
        }

        private void ShowWizard(INode parentNode, INodeCollection sources, INode nodeToCheckOnly)
        {
            if (sources.Count == 0)
                return;
            // By node the wizard takes only the mail storages (NEMX) below the sources; the items of
            // other evidence go by their URLs, as found items do.
            foreach (INode evidence in CheckedOrAllEvidence())
                if (sources[0].URL.StartsWith(evidence.URL, StringComparison.OrdinalIgnoreCase) && !NodeTypeAttribute.GetNodeTypes(evidence).Contains(NodeTypeAttribute.Types.NEMX))
                {
                    List<string> urls = new List<string>();
                    foreach (INode source in sources)
                        urls.Add(source.URL);
                    ExportUrls(urls);
                    return;
                }
            StorageNode storage = StorageOf(sources[0]);
            using (ExportWizard wizard = new ExportWizard(parentNode, sources, nodeToCheckOnly, storage != null ? storage.Connection : null))
                if (wizard.ShowDialog(parentForm) == DialogResult.OK)
                    RunExport(wizard);
        }

        private static void RunExport(ExportWizard wizard)
        {
            ExportTask.ExportOptions options = new ExportTask.ExportOptions
            {
                Recursive = wizard.Recursive,
                SaveAttachments = wizard.SaveAttachments,
                XTagsPrefics = wizard.XTagsPrefics,
                SaveFoldersHierarchy = wizard.SaveFoldersHier,
                MD5FileNames = wizard.MD5Filenames,
                Filters = wizard.Filters,
                LimitFileName = wizard.LimitFileName,
                ExportAllMessages = wizard.ExportAllMessages,
                ExportSubFolders = wizard.ExportSubFolder,
                BookMarkMessagesWithErrorsLimit = wizard.BookMarkMessagesWithErrorsLimit
            };
            // By node the wizard fills only SelectedNodes (a message whose attachments are asked for,
            // the mail storages checked): they are exported as they are, each under its name.
            List<StorageNode> nodes = wizard.SelectedNodes;
            ExportTask task = wizard.TasksToExport.Count == 0 && nodes.Count > 0
                ? new ExportTask(nodes[0].Connection, wizard.OutputFormat, nodes, nodes.ConvertAll(node => node.Name), null, options, wizard.Path, true)
                : new ExportTask(wizard.OutputFormat, wizard.TasksToExport, options, wizard.Path);
            Common.Model.TaskPool.Add(new ITask[] { task });
        }
    }
}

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
        /// The checked mount points of the active case.
        /// </summary>
        private static INodeCollection CheckedEvidence()
        {
            INodeCollection nodes = new INodeCollection();
            Case activeCase;
            if (Common.Model.GetActiveCase(out activeCase) && activeCase.CaseNode != null)
                foreach (INode node in activeCase.CaseNode.Nodes)
                    if (node is MountPointNode && node.CheckState != NodeCheckState.Unchecked && node.Nodes.Count > 0)
                        nodes.Add(node.Nodes[0]);
            return nodes;
        }

        /// <summary>
        /// A single node (nodesToExport null) is exported with only itself checked; with both
        /// null the checked evidence of the case is exported.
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
                if (urls.Count == 0)
                    return;
                foreach (INode storage in CheckedOrAllEvidence())
                    if (urls[0].StartsWith(storage.URL, StringComparison.OrdinalIgnoreCase))
                    {
                        using (ExportWizard wizard = new ExportWizard(storage, urls))
                            if (wizard.ShowDialog(parentForm) == DialogResult.OK)
                            {
                                // The found items of this storage, by their paths below it, as
                                // ExportHelper makes the tasks for search results.
                                urls = urls.FindAll(url => url.StartsWith(storage.URL + "/", StringComparison.OrdinalIgnoreCase));
                                if (wizard.TasksToExport.Count == 0)
                                    wizard.TasksToExport.Add(new ExportTask.ExportTaskParams(urls.ConvertAll(url => url.Substring(storage.URL.Length)), urls, (StorageNode)storage));
                                RunExport(wizard);
                            }
                        return;
                    }
            });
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
            ExportTask task;
            if (wizard.TasksToExport.Count == 0 && wizard.SelectedNodes.Count > 0)
            {
                // The nodes chosen in the wizard (a message whose attachments are asked for, the
                // items checked) are exported as they are.
                List<string> names = new List<string>();
                foreach (StorageNode node in wizard.SelectedNodes)
                    names.Add(node.Name);
                task = new ExportTask(wizard.SelectedNodes[0].Connection, wizard.OutputFormat, wizard.SelectedNodes, names, null, options, wizard.Path, true);
            }
            else
                task = new ExportTask(wizard.OutputFormat, wizard.TasksToExport, options, wizard.Path);
            Common.Model.TaskPool.Add(new ITask[] { task });
        }
    }
}

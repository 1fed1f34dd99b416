using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommanderControlLib.Wizards.NewWizard.FileSortingWizard;
using P2CModel.NodesLogic;
using P2CModel.Tasks;
using P2CModel.Tasks.Storage;
using P2CTypes;

namespace CommanderControlLib.EventProcessors
{
    /// <summary>
    /// Starts indexing (content analysis) when the explorer manager asks for it: with the options
    /// wizard where requested, then an index task for the nodes in the task pool.
    /// </summary>
    public class IndexEventProcessor : IEventProcessor
    {
        private readonly Form parentForm;

        public IndexEventProcessor(Form parentForm)
        {
            this.parentForm = parentForm;
        }

        public void Hook()
        {
            Common.ExplorerManager.StartIndexing += ExplorerManager_StartIndexing;
            Common.ExplorerManager.StartIndexingNodes += ExplorerManager_StartIndexingNodes;
        }

        public void Unhook()
        {
            Common.ExplorerManager.StartIndexing -= ExplorerManager_StartIndexing;
            Common.ExplorerManager.StartIndexingNodes -= ExplorerManager_StartIndexingNodes;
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

        /// <summary>
        /// One task for the collection: a single node is its own base node, several have their
        /// parent as the base (as MountPointThread checks it); every storage node is a source. The
        /// index goes into the active case's index folder.
        /// </summary>
        private static void AddTasks(INodeCollection nodes, IndexTask.IndexingOptions options)
        {
            P2CModel.Model.Case activeCase;
            Common.Model.GetActiveCaseThrow(out activeCase);
            options.IndexFolderPath = activeCase.GetIndexFolderPath();
            IndexTask task = new IndexTask(nodes.Count > 1 ? nodes[0].Parent : nodes[0], options);
            foreach (INode node in nodes)
            {
                StorageNode storageNode = node as StorageNode;
                if (storageNode != null)
                    task.Sources.Add(storageNode);
            }
            Common.Model.TaskPool.Add(task);
        }

        private void ExplorerManager_StartIndexing(INodeCollection nodes, IndexTask.IndexingOptions options)
        {
            OnUiThread(delegate { AddTasks(nodes, options); });
        }

        /// <summary>
        /// The options come from the wizard (cancel starts nothing) or, without it, from the
        /// default options with the features the caller chose.
        /// </summary>
        private void ExplorerManager_StartIndexingNodes(FileSortingWizardOptions wizardOptions)
        {
            OnUiThread(delegate
            {
                if (wizardOptions.Nodes == null || wizardOptions.Nodes.Count == 0)
                    return;
                IndexTask.IndexingOptions options;
                if (wizardOptions.ShowIndexingOptionsWizard)
                {
                    INode node = wizardOptions.Nodes[0];
                    while (node != null && !(node is StorageNode))
                        node = node.Parent;
                    using (FileSortingWizard wizard = new FileSortingWizard((StorageNode)node, wizardOptions.DefFeaturesToProcess))
                    {
                        if (wizard.ShowDialog(parentForm) != DialogResult.OK)
                            return;
                        options = wizard.IndexingOptions;
                    }
                }
                else
                {
                    options = UtilsLib.Utills.DeepCopyUtil<IndexTask.IndexingOptions>.DeepCopy(Common.Config.DefaultIndexingOptions);
                    options.FeatureToProcess = new List<FeatureType>(wizardOptions.DefFeaturesToProcess ?? new List<FeatureType>());
                }
                options.TaskName = wizardOptions.TaskName;
                AddTasks(wizardOptions.Nodes, options);
            });
        }
    }
}

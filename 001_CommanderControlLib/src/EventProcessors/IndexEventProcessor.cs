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
    /// wizard where requested, then one index task per node in the task pool.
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

        private static void AddTasks(INodeCollection nodes, IndexTask.IndexingOptions options)
        {
            List<ITask> tasks = new List<ITask>();
            foreach (INode node in nodes)
                tasks.Add(new IndexTask(node, options));
            Common.Model.TaskPool.Add(tasks.ToArray());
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

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommanderControlLib.Forms;
using P2CModel.Model;
using P2CModel.Nodes.Hashes;
using P2CModel.NodesLogic;
using P2CModel.Tasks.Storage;

namespace CommanderControlLib.NodeControls.ContextMenus
{
    /// <summary>
    /// The menu of a storage and its items: clear the storage's index (a task in the task pool),
    /// and add the MD5 of the selected files to a group of a hash database.
    /// </summary>
    public class StorageContextMenu : DefaultContextMenu
    {
        private readonly ToolStripMenuItem miMultiAddMd5;

        public StorageContextMenu(INode node)
            : base(node)
        {
            miMultiAddMd5 = CreateItem("menuItemHashAddMd5File", AddMd5);
            if (node != null)
            {
                contextMenu.Items.Add(new ToolStripSeparator());
                if (node is StorageNode)
                    contextMenu.Items.Add(CreateItem("menuItemClearIndexing", ClearIndexing));
                if (!node.IsContainer)
                    contextMenu.Items.Add(CreateItem("menuItemHashAddMd5File", AddMd5));
            }
        }

        public override ToolStripItem[] MultiSelectItems
        {
            get
            {
                List<ToolStripItem> items = new List<ToolStripItem>(base.MultiSelectItems);
                items.Add(miMultiAddMd5);
                return items.ToArray();
            }
        }

        /// <summary>
        /// Deletes the storage's sorting and index results from the case and queues the clearing of its index.
        /// </summary>
        public void ClearIndexing(object sender, EventArgs e)
        {
            Run(delegate
            {
                StorageNode storage = node as StorageNode;
                if (storage == null || !P2CModel.Model.Model.CanBeClearIndexing(storage))
                    return;
                Case activeCase;
                Common.Model.GetActiveCaseThrow(out activeCase);
                activeCase.ClearIndexing(storage);
                ClearIndexTask task = new ClearIndexTask(storage, activeCase.GetIndexFolderPath());
                task.URLs.Add(storage.URL);
                Common.Model.TaskPool.Add(task);
            });
        }

        /// <summary>
        /// Computes the MD5 of each selected file and adds them to the group that the user picks in
        /// one of the case's hash databases; a new group name creates the group.
        /// </summary>
        public void AddMd5(object sender, EventArgs e)
        {
            Run(delegate
            {
                List<StorageNode> files = new List<StorageNode>();
                foreach (INode n in SelectedNodes)
                {
                    StorageNode file = n as StorageNode;
                    if (file != null && !file.IsContainer)
                        files.Add(file);
                }
                if (files.Count == 0)
                    return;
                using (AddMd5Form form = new AddMd5Form(HashDatabases(), false))
                {
                    if (form.ShowDialog() != DialogResult.OK)
                        return;
                    List<string> md5s = new List<string>();
                    foreach (StorageNode file in files)
                        md5s.Add(file.GetMd5());
                    AddToGroup(form.Database, form.Group, md5s, form.Description);
                }
            });
        }

        /// <summary>
        /// The connected MD5 group databases attached to the active case.
        /// </summary>
        internal static List<TablesRootNode> HashDatabases()
        {
            Case activeCase;
            Common.Model.GetActiveCaseThrow(out activeCase);
            List<TablesRootNode> databases = new List<TablesRootNode>();
            lock (activeCase.HashesRootNode.Nodes)
            {
                foreach (INode n in activeCase.HashesRootNode.Nodes)
                {
                    TablesRootNode database = n as TablesRootNode;
                    if (database != null && database.IsConnected)
                        databases.Add(database);
                }
            }
            return databases;
        }

        /// <summary>
        /// Adds the values to the group of the database (creating the group when it is new), then
        /// re-reads the database's groups and tells the model that hash sets changed.
        /// </summary>
        internal static void AddToGroup(TablesRootNode database, string group, IEnumerable<string> md5s, string description)
        {
            using (dorlafen.Interfaces.CaseDB.IDataProvider provider = P2CModel.Model.Model.MainModel.DataProviderManager.Open(database.AttachedHash.Path))
            {
                if (!provider.GetGroups().Contains(group))
                    provider.AddGroup(group);
                foreach (string md5 in md5s)
                    provider.AddGroupMD5(group, md5, description);
            }
            database.BeginReRead();
            P2CModel.Model.Model.MainModel.OnMd5Changed();
        }
    }
}

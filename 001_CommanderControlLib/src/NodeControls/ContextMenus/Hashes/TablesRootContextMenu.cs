using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommanderControlLib.Forms;
using dorlafen.Interfaces.CaseDB;
using P2CModel.Nodes.Hashes;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.ContextMenus.Hashes
{
    /// <summary>
    /// The menu of an attached MD5 group database: add an MD5 to one of its groups, delete all its
    /// groups, or detach it from the case (any attached database can be detached).
    /// </summary>
    public class TablesRootContextMenu : DefaultContextMenu
    {
        private readonly TablesRootNode database;
        private readonly DatabaseRootNode attached;

        public TablesRootContextMenu(INode node)
            : base(node)
        {
            database = node as TablesRootNode;
            attached = node as DatabaseRootNode;
            contextMenu.Items.Add(new ToolStripSeparator());
            if (database != null)
            {
                contextMenu.Items.Add(CreateItem("TablesRootContextMenu.AddMd5", delegate(object s, EventArgs e) { Run(delegate { AddMd5(s, e); }); }));
                contextMenu.Items.Add(CreateItem("TablesRootContextMenu.DeleteAllGroups", delegate(object s, EventArgs e) { Run(delegate { DeleteAllGroups(s, e); }); }));
            }
            contextMenu.Items.Add(CreateItem("TablesRootContextMenu.menuItemDetachDatabase", delegate(object s, EventArgs e) { Run(delegate { DetachDatabase(s, e); }); }));
        }

        internal static bool Confirm(string header, string name)
        {
            return MessageBox.Show(string.Format("{0}: {1}?", Common.ResourceManager.GetHeader(header), name),
                Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
        }

        public void DetachDatabase(object sender, EventArgs e)
        {
            if (attached == null || !Confirm("TablesRootContextMenu.menuItemDetachDatabase", attached.Name))
                return;
            ((HashesRootNode)attached.Parent).DetachDatabase(attached.AttachedHash.Path);
        }

        /// <summary>
        /// Asks for an MD5, its group and description, and adds it to this database (or the one
        /// picked).
        /// </summary>
        public void AddMd5(object sender, EventArgs e)
        {
            AddMd5(database, null);
        }

        internal static void AddMd5(TablesRootNode database, string group)
        {
            using (AddMd5Form form = new AddMd5Form(StorageContextMenu.HashDatabases(), true))
            {
                if (database != null)
                    form.Database = database;
                if (group != null)
                    form.Group = group;
                if (form.ShowDialog() == DialogResult.OK)
                    StorageContextMenu.AddToGroup(form.Database, form.Group, new List<string> { form.Md5 }, form.Description);
            }
        }

        public void DeleteAllGroups(object sender, EventArgs e)
        {
            if (database == null || !Confirm("TablesRootContextMenu.DeleteAllGroups", database.Name))
                return;
            using (IDataProvider provider = P2CModel.Model.Model.MainModel.DataProviderManager.Open(database.AttachedHash.Path))
                provider.DeleteAllGroups();
            database.BeginReRead();
            P2CModel.Model.Model.MainModel.OnMd5Changed();
        }

        /// <summary>
        /// Deletes one group of the database and re-reads the database.
        /// </summary>
        internal static void DeleteGroup(TablesRootNode database, string group)
        {
            if (!Confirm("TablesContextMenu.DeleteGroup", group))
                return;
            using (IDataProvider provider = P2CModel.Model.Model.MainModel.DataProviderManager.Open(database.AttachedHash.Path))
                provider.DeleteGroup(group);
            database.BeginReRead();
            P2CModel.Model.Model.MainModel.OnMd5Changed();
        }
    }
}

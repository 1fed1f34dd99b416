using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CommanderControlLib.Forms;
using CommanderControlLib.Wizards.HashWizard;
using dorlafen.Interfaces.CaseDB;
using P2CModel.Model;
using P2CModel.Nodes.Hashes;
using P2CModel.NodesLogic;
using P2CModel.Tasks;

namespace CommanderControlLib.NodeControls.ContextMenus.Hashes
{
    /// <summary>
    /// The menu of the case's hash databases: create an MD5 group database or a Tallevio database,
    /// attach an existing database, import a NIST list or a Tallevio database (through the hash
    /// wizard, into the default database of that kind), and link the case's index to the hashes
    /// again.
    /// </summary>
    public class HashesRootContextMenu : DefaultContextMenu
    {
        private const string DatabaseFilter = "Hash Database Files (*.fdb)|*.fdb|Any files (*.*)|*.*";
        private readonly HashesRootNode hashesRoot;

        public HashesRootContextMenu(INode node)
            : base(node)
        {
            hashesRoot = (HashesRootNode)node;
            contextMenu.Items.Add(new ToolStripSeparator());
            contextMenu.Items.Add(CreateItem("HashesRootContextMenu.menuItemCreateNewDatabase", delegate(object s, EventArgs e) { Run(delegate { CreateNewDatabase(s, e); }); }));
            contextMenu.Items.Add(CreateItem("HashesRootContextMenu.menuItemCreateTallevioDatabase", delegate(object s, EventArgs e) { Run(delegate { CreateTallevioDatabase(s, e); }); }));
            contextMenu.Items.Add(CreateItem("HashesRootContextMenu.menuItemAttachDatabase", delegate(object s, EventArgs e) { Run(delegate { AttachDatabase(s, e); }); }));
            contextMenu.Items.Add(CreateItem("HashesRootContextMenu.menuItemImportNistDatabase", delegate(object s, EventArgs e) { Run(delegate { ImportNistDatabase(s, e); }); }));
            contextMenu.Items.Add(CreateItem("TallevioRootContextMenu.menuItemImportTallevioDatabase", delegate(object s, EventArgs e) { Run(delegate { ImportTallevioDatabase(s, e); }); }));
            contextMenu.Items.Add(CreateItem("HashesRootContextMenu.menuItemReLink", delegate { ManualRelink(null, true); }));
        }

        private static string AskPath(FileDialog dialog, string title, string filter)
        {
            using (dialog)
            {
                dialog.Title = Common.ResourceManager.GetHeader(title);
                dialog.Filter = filter;
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
            }
        }

        public void CreateNewDatabase(object sender, EventArgs e)
        {
            string path = AskPath(new SaveFileDialog(), "HashesRootContextMenu.menuItemCreateNewDatabase", DatabaseFilter);
            if (path != null)
                hashesRoot.CreateDatabase(path, DatabaseType.HashSet_DB);
        }

        private void CreateTallevioDatabase(object sender, EventArgs e)
        {
            string path = AskPath(new SaveFileDialog(), "HashesRootContextMenu.menuItemCreateTallevioDatabase", DatabaseFilter);
            if (path != null)
                hashesRoot.CreateDatabase(path, DatabaseType.TheTallevio_DB);
        }

        public void AttachDatabase(object sender, EventArgs e)
        {
            string path = AskPath(new OpenFileDialog(), "HashesRootContextMenu.menuItemAttachDatabase", DatabaseFilter);
            if (path == null)
                return;
            hashesRoot.AttachDatabase(path);
            Finish();
        }

        /// <summary>
        /// The hash wizard names the NIST list and the database; the database is created (or
        /// attached) when the case does not have it yet, and the list is imported into it.
        /// </summary>
        public void ImportNistDatabase(object sender, EventArgs e)
        {
            string databasePath, sourcePath;
            if (!RunWizard(WizardType.Nist, out databasePath, out sourcePath))
                return;
            PrepareDatabase(databasePath, DatabaseType.NSRL_HashDB);
            using (IDataProvider provider = P2CModel.Model.Model.MainModel.DataProviderManager.Open(databasePath))
            using (NISTImportForm form = new NISTImportForm(provider, sourcePath))
                form.ShowDialog();
            Finish();
        }

        public void ImportTallevioDatabase(object sender, EventArgs e)
        {
            string databasePath, sourcePath;
            if (!RunWizard(WizardType.Tallevio, out databasePath, out sourcePath))
                return;
            PrepareDatabase(databasePath, DatabaseType.TheTallevio_DB);
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                using (ITalleVioProvider provider = P2CModel.Model.Model.MainModel.DataProviderManager.OpenTallevioDatabase(databasePath))
                {
                    provider.ImportAccessWs(sourcePath);
                    provider.UpdateLastModifiedProperty();
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            Finish();
        }

        private static bool RunWizard(WizardType type, out string databasePath, out string sourcePath)
        {
            using (HashWizard wizard = new HashWizard(type))
            {
                bool ok = wizard.ShowDialog() == DialogResult.OK;
                databasePath = wizard.DatabasePath;
                sourcePath = wizard.SourcePath;
                return ok;
            }
        }

        private void PrepareDatabase(string path, DatabaseType type)
        {
            if (!File.Exists(path))
            {
                hashesRoot.CreateDatabase(path, type);
                return;
            }
            foreach (INode n in hashesRoot.Nodes)
            {
                DatabaseRootNode database = n as DatabaseRootNode;
                if (database != null && database.AttachedHash.Path == path)
                    return;
            }
            hashesRoot.AttachDatabase(path);
        }

        private void Finish()
        {
            hashesRoot.BeginReRead();
            P2CModel.Model.Model.MainModel.OnHashesDatabaseChanged();
        }

        /// <summary>
        /// Links the case's indexed files to the hash databases again (a task in the task pool):
        /// the given databases, or all connected databases of the active case when none are given.
        /// With ask set, the user confirms first.
        /// </summary>
        public static void ManualRelink(List<DatabaseRootNode> databases, bool ask)
        {
            Run(delegate
            {
                Case activeCase;
                Common.Model.GetActiveCaseThrow(out activeCase);
                if (ask && MessageBox.Show(Common.ResourceManager.GetHeader("ChooseForm.RelinkingDatabases.Message"),
                        Common.ResourceManager.GetHeader("ChooseForm.RelinkingDatabases.Title"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;
                if (databases == null)
                    activeCase.HashesRootNode.RelinkAll();
                else if (databases.Count > 0)
                    Common.Model.TaskPool.Add(new IndexLinkingTask(0, databases, IndexLinkingTask.LinkingMode.FullUpdate));
            });
        }
    }
}

/*
 * Builds the export wizard page where the user picks what to export, the output format and the
 * destination. Init fills the format list from the connection's export plugins, one of two
 * constructors sets the source, and then selecting a format fills tbPath with a default path
 * through CheckDestinationPath. The source is either the nodes picked in the shared browseForm or,
 * when the bookmark checkbox is checked, tasks built from the case's bookmark tree. ValidatePage
 * checks the path, format and selection in a fixed order and stops at the first failure. FillData
 * then copies the choices into the wizard.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using P2CModel.Tasks.Helpers;
using static P2CModel.Tasks.Storage.ExportTask;
using CommanderControlLib.Forms;
using CommanderControlLib.Wizards.NewWizard.ExportWizard.FormatLogic;
using P2CModel.Nodes;
using P2CModel.Nodes.Storage.NEMX;
using System.Text.RegularExpressions;
using P2CModel.Utils;
using UtilsLib.Utills;
using P2CModel.Model;

namespace CommanderControlLib.Wizards.NewWizard.ExportWizard {
    /// <summary>
    /// The page reads and writes wizard state through the ExportWizard property, and raises
    /// ExportOutputFormatChanged whenever a format is selected.
    /// </summary>
    public class SourcePage : BasePage {

        /// <summary>
        /// Set true by Init when no known export plugin produced a format item; Init returns early
        /// in that case, so callers must check this after construction.
        /// </summary>
        public bool PluginListEmpty = false;
        /// <summary>
        /// Shared by both source modes: FillData, SelectedNodes and the browse handler read its
        /// SelectedNodes and Recursive.
        /// </summary>
        public SearchBrowseForm browseForm;

        private List<PluginInfo> PluginList;
        private INode parentNode;
        /// <summary>
        /// Stays null when the page is built from a root node and URLs; CheckDestinationPath then
        /// names the output file after parentNode instead.
        /// </summary>
        private INodeCollection sourceNodes;
        private IConnection connection;
        private ExportWizard expWizard;

        /// <summary>
        /// Static so other code can run the same check; NameChecker.CheckIEPath reports the
        /// position of the first bad character, and the warning shows that one character.
        /// </summary>
        public static bool CheckMhtDestinationPath(string path) {
            int badSymbolIndex = -1;
            if (!NameChecker.CheckIEPath(path, ref badSymbolIndex)) {
                string textMsg = string.Format(Common.ResourceManager.GetMessage("BadUrlSymbols"), path.Substring(badSymbolIndex, 1));
                MessageBox.Show(textMsg, Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Must run after InitializeComponent, because it sets control texts and adds items to
        /// listBoxOutputFormat.
        /// </summary>
        private void Init( IConnection connection) {
            this.connection = connection;

            buttonBrowse.Text = Common.ResourceManager.GetHeader("Browse");
            btBrowseDest.Text = Common.ResourceManager.GetHeader("Browse");
            tbPath.TextChanged += new EventHandler(tbPath_TextChanged);
            HeaderTitle = Common.ResourceManager.GetHeaderExt("EmailExportWizard.Source.HeaderTitle");
            HeaderText = Common.ResourceManager.GetHeader("EmailExportWizard.Source.HeaderText");
            ListViewItemText = Common.ResourceManager.GetHeader("EmailExportWizard.Source.ListViewItemText");
            checkBoxExportBookmarked.Text = Common.ResourceManager.GetHeader("EmailExportWizard.Source.ExportBookmarked");

            Common.GetHeaderFromResources("EmailExportWizard.Source.", new Control[] {
                groupBoxSource, groupBoxOutputFormat, groupBoxDest });
        
            // Items are added in the order the plugins are listed, and a plugin name that appears
            // twice adds its item twice.
            this.PluginList = connection.AgentInfoProcessor.GetPluginsInfo();
            bool bAddAttExport = false;
            if( this.PluginList != null ) {
                foreach( PluginInfo info in this.PluginList ) {
                    switch( info.Name ) {
                        case "eml_export":
                            this.listBoxOutputFormat.Items.Add(new OutputFormatItem(Common.ResourceManager.GetHeader("EmailExportWizard.SourcePage.OutputFormat.EML"), ExportOutputFormat.Eml));
                            break;
                        case "emx_export":
                            this.listBoxOutputFormat.Items.Add(new OutputFormatItem(Common.ResourceManager.GetHeader("EmailExportWizard.SourcePage.OutputFormat.EMX"), ExportOutputFormat.EMX));
                            break;
                        case "pst_export":
                            this.listBoxOutputFormat.Items.Add(new OutputFormatItem(Common.ResourceManager.GetHeader("EmailExportWizard.SourcePage.OutputFormat.PST"), ExportOutputFormat.PST));
                            break;
                        case "msg_export":
                            this.listBoxOutputFormat.Items.Add(new OutputFormatItem(Common.ResourceManager.GetHeader("EmailExportWizard.SourcePage.OutputFormat.MSG"), ExportOutputFormat.MSG));
                            break;
                        // Attachment-only export is only noted here and is added after the loop,
                        // so it is always the last item.
                        case "att_export":
                            bAddAttExport = true;
                            break;
                        case "mht_export":
                            this.listBoxOutputFormat.Items.Add(new OutputFormatItem(Common.ResourceManager.GetHeader("EmailExportWizard.SourcePage.OutputFormat.MHT"), ExportOutputFormat.MHT));
                            break;
                    }
                }
                if (bAddAttExport) {
                    this.listBoxOutputFormat.Items.Add(new OutputFormatItem(Common.ResourceManager.GetHeader("EmailExportWizard.SourcePage.OutputFormat.AttachOnly"), ExportOutputFormat.AttachOnly));
                }
            }
            // With no items there is nothing to select, and OutputFormat would throw, so the page
            // stops here.
            if(listBoxOutputFormat.Items.Count == 0) {
                PluginListEmpty = true;
                return;
            }
            // Setting the index raises SelectedIndexChanged, which fills tbPath with a default
            // path and raises ExportOutputFormatChanged.
            this.listBoxOutputFormat.SelectedIndex = 0;
            
        }
        
        /// <summary>
        /// Root-node mode: the source text shows the root node's name, and the bookmark checkbox is
        /// hidden.
        /// </summary>
        public SourcePage( ExportWizard wizard, INode rootStorageNode, List<string> URLs )
            : base( wizard ) {

            this.expWizard = wizard;
            // The cast means rootStorageNode must be a StorageNode, or an InvalidCastException is
            // thrown before any control is created.
            IConnection connection = ((StorageNode)rootStorageNode).Connection;
            // Only the count of URLs is checked; an empty list throws before InitializeComponent
            // runs.
            if(URLs.Count == 0) throw new Exception("No items to export");
            InitializeComponent();
            Init( connection );
            parentNode = rootStorageNode;
            browseForm = new SearchBrowseForm(parentNode,true);
            browseForm.Icon = Common.ImageKeeper.GetIcon("export");
            browseForm.Text = Common.ResourceManager.GetHeader("EmailExportWizard.SourcePage.BrowseExportForm.Title");
            textBoxSource.Text = parentNode.Name;
            checkBoxExportBookmarked.Visible = false;
        }
        /// <summary>
        /// Node-list mode: the browse form is limited to the NEMX storages found under the given
        /// sources, and nodeToCheckOnly is handed to it.
        /// </summary>
        public SourcePage(ExportWizard wizard, INode parentNode, INodeCollection sourceNodes,INode nodeToCheckOnly, IConnection connection)
            : base(wizard) {

            this.expWizard = wizard;
            // Assigned before Init, because the format selection inside Init already calls
            // CheckDestinationPath, which reads sourceNodes.
            this.sourceNodes = sourceNodes;
            if (sourceNodes.Count == 0) {
                throw new Exception("No sources found");
            }
            
            InitializeComponent();
            Init( connection );
            
            this.parentNode = parentNode;
            StringBuilder sb = new StringBuilder();
            List<INode> NEMXNodesList = new List<INode>();

            foreach(INode tempNode in sourceNodes) {
                FindNEMXStorages(tempNode, NEMXNodesList);
                sb.Append( tempNode.Name );
                sb.Append("; ");
            }

            // Removes the trailing "; " left by the loop; for nodes "A" and "B" the text "A; B; "
            // becomes "A; B".
            if(sb.Length > 1) sb.Remove(sb.Length - 2, 2);

                        
            browseForm = new SearchBrowseForm(NEMXNodesList,nodeToCheckOnly,true);
            browseForm.Icon = Common.ImageKeeper.GetIcon("export");
            browseForm.Text = Common.ResourceManager.GetHeader("EmailExportWizard.SourcePage.BrowseExportForm.Title");
            
            textBoxSource.Text = sb.ToString();
           
        }

        /// <summary>
        /// Depth-first search that stops at the first StorageNode tagged NEMX on each branch, so
        /// NEMX storages nested inside another one are not added on their own.
        /// </summary>
        private void FindNEMXStorages(INode source, List<INode> dest) {
            if(source is StorageNode && NodeTypeAttribute.GetNodeTypes(source).Contains("NEMX")) {
                dest.Add(source);
                return;
            }
            foreach( INode node in source.Nodes ) {
                FindNEMXStorages(node, dest);
            }
        }

        /// <summary>
        /// Both wizard lists are cleared first, so each call rebuilds them from the current choices
        /// instead of adding to the previous ones.
        /// </summary>
        public override void FillData() {
            ExportWizard.SelectedNodes.Clear();
            ExportWizard.TasksToExport.Clear();
            if(checkBoxExportBookmarked.Checked) {
                Case currentCase;
                // Throws when there is no active case, so bookmark export needs an open case.
                Common.Model.GetActiveCaseThrow(out currentCase);
                ProcessBookmarksFolder(currentCase.RootBookmarkFolderNode);
            } else {
                if(this.browseForm != null && this.browseForm.SelectedNodes != null) {
                    // Each selected node is cast to StorageNode; a node of any other type throws.
                    foreach(StorageNode node in this.browseForm.SelectedNodes) {
                        ExportWizard.SelectedNodes.Add(node);
                    }
                }
            }
            if(browseForm != null) {
                ExportWizard.ExportSubFolder = browseForm.Recursive;
            }
            string path = tbPath.Text;
            // EMX and PST paths name a file, so only its folder is remembered, with a trailing
            // backslash: "C:\Exports\case.pst" stores "C:\Exports\".
            if( ExportWizard.OutputFormat == ExportOutputFormat.EMX ||
                ExportWizard.OutputFormat == ExportOutputFormat.PST ) {
                Common.Config.EMAIL_ExportFolderLocation = string.Format("{0}\\", System.IO.Path.GetDirectoryName( path ));
            } else {
                Common.Config.EMAIL_ExportFolderLocation = path;
            }
            ExportWizard.Path = path;
        }

        private static Regex searchUrlRegex = new Regex(@"^p2c://\*search&id=(\d+)&page=(\d+)&items=(\d+)$");

        /// <summary>
        /// Recursively turns the bookmark tree into export tasks, one per search ID for search
        /// bookmarks and one per bookmark for all other URLs.
        /// </summary>
        private void ProcessBookmarksFolder(BookmarkFolderNode folderNode) {
            folderNode.Read();
            // Used as a set of handled search IDs; it is local to each call, so IDs are only
            // deduplicated within one folder level and not across subfolders.
            Dictionary<int, object> searchIDs = new System.Collections.Generic.Dictionary<int, object>();
            // The lock on this folder's children is held for the whole loop, including the
            // recursive calls, which lock their own folders' children while this one is still
            // held.
            lock(folderNode.Nodes) {
                foreach(INode node in folderNode.Nodes) {

                    if(node is BookmarkFolderNode) {
                        ProcessBookmarksFolder((BookmarkFolderNode)node);
                        continue;
                    }

                    // Any child that is neither a folder nor a BookmarkNode throws an
                    // InvalidCastException here.
                    string url = ((BookmarkNode)node).URL;

                    Match urlMatch = searchUrlRegex.Match(url);
                    if(urlMatch.Success) {
                        // The pattern allows any number of digits, so an ID too large for Int32
                        // throws OverflowException.
                        int searchID = Convert.ToInt32(urlMatch.Groups[1].Value);
                        if(!searchIDs.ContainsKey(searchID)) {
                            // A null result adds no tasks, but the ID is still marked as handled.
                            List<ExportTaskParams> tasks = ExportHelper.MakeExportTasksForSearchResults("NEMX", searchID);
                            if(tasks != null)
                                ExportWizard.TasksToExport.AddRange(tasks);
                            searchIDs.Add(searchID, null);
                        }
                    }

                    else {

                        // Every full URL is paired, in the same order, with its root URL, and all
                        // of them go into a single task.
                        List<string> lossURLs = URLHelper.GetFullURLs(url);
                        List<string> nemxURLs = new List<string>();
                        foreach(string s in lossURLs) {
                            nemxURLs.Add(URLNavigator.CurRootURLBegin(s));
                        }

                        ExportWizard.TasksToExport.Add(new ExportTaskParams(nemxURLs, lossURLs));
                    }
                }
            }
        }

        /// <summary>
        /// The inner finally releases the explorer view lock even when the dialog throws, and the
        /// outer catch sends the error to the shared handler instead of letting it leave the click
        /// event.
        /// </summary>
        private void buttonBrowse_Click( object sender, EventArgs e ) {
            try {
                DialogResult dialogResult = DialogResult.None;
                try {
                    Common.ExplorerManager.OnOpenViewLock(true);
                    dialogResult = browseForm.ShowDialog(wizard);
                    if(dialogResult == DialogResult.OK) {
						ExportWizard.Recursive = browseForm.Recursive; 
                        // The settings page gets the new selection so that it can update its
                        // separate-files option.
                        ExportWizard.SettingsPage.SetSeparateFiles( browseForm.SelectedNodes );
                        CheckDestinationPath(false);
                    }
                } finally {
                    Common.ExplorerManager.OnOpenViewLock(false);
                }
            } catch(Exception err) {
                Common.ExplorerManager.OnProcessException(err);
            }
        }

        private void btBrowseDest_Click(object sender, EventArgs e) {
            try {
                DialogResult dialogResult;

                // A single EMX or PST output is saved as one file, so a save dialog is shown; all
                // other cases, including separate files, choose a folder.
                if ((ExportWizard.OutputFormat == ExportOutputFormat.EMX || ExportWizard.OutputFormat == ExportOutputFormat.PST) && !ExportWizard.ToSeparateFiles) {
                        string filter = "";
                        Connection conn = connection as Connection;
                        if (conn != null) {
                            // Only the filter for the current format is looked up, so at most one
                            // of the two variables is set; without a Connection or a registered
                            // filter, the dialog has no filter.
                            PluginFileFilter PSTFilters = null, EMXFilters = null;
                            if(ExportWizard.OutputFormat == ExportOutputFormat.PST)
                                conn.FileFilters.TryGetValue("pst_export", out PSTFilters);
                            else
                                conn.FileFilters.TryGetValue("emx_export", out EMXFilters);
                            if (PSTFilters != null) {
                                filter = PSTFilters.ToString();
                            }
                            if (EMXFilters != null) {
                                filter = EMXFilters.ToString();
                            }
                        }

                        SaveFileDialog outputPathDialog = new SaveFileDialog();
                        outputPathDialog.Title = Common.ResourceManager.GetHeader("EmailExportWizard.SelectExportDestination");
                        outputPathDialog.Filter = filter;
                        outputPathDialog.InitialDirectory = Common.Config.EMAIL_ExportFolderLocation;
                        outputPathDialog.FileName = tbPath.Text;
                        dialogResult = outputPathDialog.ShowDialog(wizard);
                        if( dialogResult == DialogResult.OK ) {
                            // Keeps the folder part including its final backslash:
                            // "C:\Exports\case.pmx" gives "C:\Exports\"; a name with no backslash
                            // gives an empty string.
                            Common.Config.EMAIL_ExportFolderLocation = outputPathDialog.FileName.Substring(0,outputPathDialog.FileName.LastIndexOf("\\")+1);
                            ExportWizard.Path = outputPathDialog.FileName;
                        }
                } else {
                FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                folderBrowserDialog.RootFolder = Environment.SpecialFolder.MyComputer;
                folderBrowserDialog.SelectedPath = tbPath.Text;
                folderBrowserDialog.Description = Common.ResourceManager.GetHeader("EmailExportWizard.SelectExportDestination");


                dialogResult = folderBrowserDialog.ShowDialog(ParentForm);

                if( dialogResult == DialogResult.OK ) {
                    Common.Config.EMAIL_ExportFolderLocation = folderBrowserDialog.SelectedPath;
                    // The trailing backslash lets CheckDestinationPath add a file name straight
                    // after the folder.
                    if (!Common.Config.EMAIL_ExportFolderLocation.EndsWith("\\"))
                        Common.Config.EMAIL_ExportFolderLocation += "\\";

                    ExportWizard.Path = Common.Config.EMAIL_ExportFolderLocation;
                }
                }

                // Both branches update ExportWizard.Path before this point, so the text box shows
                // the same path that the wizard holds.
                if(dialogResult != DialogResult.Cancel) {
                    tbPath.Text = ExportWizard.Path;
                    CheckDestinationPath(false);
                }
            } catch( Exception err ) {
                Common.ExplorerManager.OnProcessException(err);
            }
        }

        /// <summary>
        /// ListBox shows items through ToString, so the list displays the localized text while the
        /// selected item still carries its format value.
        /// </summary>
        private class OutputFormatItem {
            public string text;
            public ExportOutputFormat format;
            public OutputFormatItem( string text, ExportOutputFormat format ) {
                this.text = text;
                this.format = format;
            }
            public override string ToString() {
                return text;
            }
        }

        private void listBoxOutputFormat_SelectedIndexChanged( object sender, EventArgs e ) {
            try {
                // A cleared selection gives -1; OutputFormat would then cast a null item and
                // throw, so that case is skipped.
                if( listBoxOutputFormat.SelectedIndex != -1 ) {
                    CheckDestinationPath(true);
                    OnExportFormatChanged( OutputFormat );
                }
            } catch( Exception err ) {
                Common.ExplorerManager.OnProcessException(err);
            }
        }
        /// <summary>
        /// Only works when bUseDefaultNames is true; with false it returns at once and tbPath stays
        /// unchanged. EMX or PST output to a single file gives folder plus name plus extension, for
        /// example "C:\Exports\" with source "Inbox" gives "C:\Exports\Inbox.pmx", or ".pst" for
        /// PST. Any other format, or separate files, gives the folder alone.
        /// </summary>
        public void CheckDestinationPath(bool bUseDefaultNames) {
            if(!bUseDefaultNames) return;
            // Appended as it is, so the stored folder is expected to end with a backslash.
            string targetText = Common.Config.EMAIL_ExportFolderLocation;
            if( OutputFormat == ExportOutputFormat.EMX || OutputFormat == ExportOutputFormat.PST) {
                StringBuilder sb = new StringBuilder();
                sb.Append(targetText);
                if(!ExportWizard.SettingsPage.ToSeparateFiles) {
                    string targetFileName;
                    if(sourceNodes != null) {
                        if(sourceNodes.Count == 1) {
                            // A lone NEMX database node is named after its parent; with several
                            // sources the first one's parent names the file.
                            targetFileName = sourceNodes[0] is NEMX_DatabaseNode ? sourceNodes[0].Parent.Name : sourceNodes[0].Name;
                        } else targetFileName = sourceNodes[0].Parent.Name; 
                    } else {
                        targetFileName = parentNode.Name;
                    }
                    // The name is passed through FixWinName, and an empty result falls back to
                    // "File", so the path always has a file name.
                    targetFileName = NameChecker.FixWinName(targetFileName);
                    if(targetFileName.Length != 0) {
                        sb.Append(targetFileName);
                    } else {
                        sb.Append("File");
                    }
                    if(((OutputFormatItem)listBoxOutputFormat.SelectedItem).format == ExportOutputFormat.PST) {
                        sb.Append(".pst");
                    } else {
                        sb.Append(".pmx");
                    }
                }
                tbPath.Text = sb.ToString();
            } else {
                tbPath.Text = targetText; 
            }
        } 
        
        /// <summary>
        /// Selects the first format again when the page loads, if any format exists.
        /// </summary>
        private void SourcePage_Load( object sender, EventArgs e ) {
            try {
                if( listBoxOutputFormat.Items.Count > 0 ) {
                    listBoxOutputFormat.SelectedIndex = 0;
                }
            } catch( Exception err ) {
                Common.ExplorerManager.OnProcessException(err);
            }
        }

        /// <summary>
        /// Falls back to casting the base wizard when expWizard is null; both constructors set it,
        /// so the cast is only a fallback.
        /// </summary>
        private ExportWizard ExportWizard {
            get {
                if( expWizard == null ) expWizard = (ExportWizard)wizard;
                return expWizard;
            }
        }

        /// <summary>
        /// In bookmark mode FillData reads the bookmark tree instead of the browse selection, so
        /// source browsing and the separate-files option are turned off while the box is checked.
        /// </summary>
        private void checkBoxExportBookmarked_CheckedChanged(object sender, EventArgs e) {
            if(checkBoxExportBookmarked.Checked) {
                // disable browse
                textBoxSource.Enabled = false;
                buttonBrowse.Enabled = false;
                ExportWizard.SeparateFilesOptionEnabled = false;
            } else {
                textBoxSource.Enabled = true;
                buttonBrowse.Enabled = true;
                ExportWizard.SeparateFilesOptionEnabled = true;
            }
        }

        private void tbPath_TextChanged(object sender, EventArgs e) {
            try {
                // Setting Text raises this handler again; the second pass finds the text already
                // trimmed and ending with a backslash, so the change stops there. Trailing spaces
                // are removed as soon as they are typed.
                tbPath.Text = tbPath.Text.Trim();
                if(Directory.Exists(tbPath.Text) && !tbPath.Text.EndsWith("\\")) { // folder is specified
                    tbPath.Text += "\\";
                    // Moves the caret after the added backslash so typing can go on at the end.
                    tbPath.Select(tbPath.Text.Length, 0);
                }
            } catch(Exception err) {
                Common.ExplorerManager.OnProcessException(err);
            }
        }

        /// <summary>
        /// Needs a selection: with none, SelectedItem is null and reading format throws.
        /// </summary>
        public ExportOutputFormat OutputFormat{ 
            get{
                return ((OutputFormatItem)listBoxOutputFormat.SelectedItem).format;
            }
        }

        public string Path {
            get {
                return tbPath.Text; 
            }
            set {
                tbPath.Text = value;
            } 
        }

        /// <summary>
        /// Builds a new list from browseForm on every read, so each of the several calls in
        /// ValidatePage copies and casts the selection again.
        /// </summary>
        public List<StorageNode> SelectedNodes { 
            get {
                List<StorageNode> list = new List<StorageNode>();
                foreach(StorageNode node in browseForm.SelectedNodes) {
                    list.Add(node);
                }
                return list;
            } 
        }
        /// <summary>
        /// TasksToExport returns this same list instance, so callers can add to it directly.
        /// </summary>
        List<ExportTaskParams> tasksToExport = new List<ExportTaskParams>();
        
        public List<ExportTaskParams> TasksToExport {
            get { return tasksToExport; }
        }
        /// <summary>
        /// Checks run in a fixed order and the first failure shows a message and returns false, so
        /// a path error is reported before a selection error.
        /// </summary>
        public override bool ValidatePage() {
            if( Path.Trim() == "" ) {
                MessageBox.Show(Common.ResourceManager.GetMessage( "Reports.PathEmpty" ), Common.ResourceManager.GetHeader( "Warning" ),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning );
                return false;
            }
            
            // MHT destinations must also pass the character check in CheckMhtDestinationPath.
            if(ExportOutputFormat.MHT == OutputFormat && !CheckMhtDestinationPath(Path)) {
                return false;
            }

            // Only formats that write into a folder need the folder to exist; EMX and PST paths
            // name a file that may not exist yet.
            if( !Directory.Exists( Path ) && OutputFormat != ExportOutputFormat.EMX && OutputFormat != ExportOutputFormat.PST ) {
                MessageBox.Show(this, Common.ResourceManager.GetMessage( "Reports.PathNotValid" ), Common.ResourceManager.GetHeader( "Error" ),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error );
                return false;
            }
            // The checker for the selected format decides whether the path suits single-file or
            // separate-files output.
            if( !PathCheckerFactory.Get( OutputFormat ).PathCorrect( Path, expWizard.ToSeparateFiles )) {
                MessageBox.Show(Common.ResourceManager.GetMessage( "NoDestinationPath" ),
                    Common.ResourceManager.GetHeader( "Warning" ),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning );
                return false;
            }
            if(SelectedNodes.Count == 0 && TasksToExport.Count == 0) {
                MessageBox.Show( Common.ResourceManager.GetMessage( "NoDataForExport" ),
                   Common.ResourceManager.GetHeader( "Warning" ),
                   MessageBoxButtons.OK,
                   MessageBoxIcon.Warning );
                return false;
            }
            

            
            if( SelectedNodes.Count > 0 ) {
                // Every selected node must use the same connection object as the first one; the
                // objects are compared by reference.
                Connection connection = SelectedNodes[0].Connection;
                foreach( StorageNode node in SelectedNodes ) {
                    if( node.Connection != connection ) {
                        MessageBox.Show(this, Common.ResourceManager.GetMessage( "SourceItemsDiffConnection" ), Common.ResourceManager.GetHeader( "Warning" ), MessageBoxButtons.OK, MessageBoxIcon.Warning );
                        return false;
                    }
                }
            }


            bool illegalChar;
            // The out flag tells an illegal character apart from a refused write, so the user sees
            // the matching message.
            if (!FSUtils.TestWriteDirectoryPermissions(Path, out illegalChar)) {
                if (illegalChar) {
                    MessageBox.Show(Common.ResourceManager.GetMessage("ExportTask.IllegalCharactersInPath"), Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                } else {
                    MessageBox.Show(Common.ResourceManager.GetMessage("ExportTask.FolderAccessDenied"), Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                }
                return false;
            }
            return true;
        }
        
        public event OutputFormatChangedDelegate ExportOutputFormatChanged;

        /// <summary>
        /// Raises the event only when someone has subscribed.
        /// </summary>
        private void OnExportFormatChanged( ExportOutputFormat format ) {
            if( ExportOutputFormatChanged != null ) {
                ExportOutputFormatChanged(format);
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing && (components != null) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        
        private System.ComponentModel.IContainer components;
        private GroupBox groupBoxOutputFormat;
        private TableLayoutPanel tableLayoutPanelOutputFormat;
        /// <summary>
        /// Its items are OutputFormatItem objects; OutputFormat and CheckDestinationPath cast
        /// SelectedItem back to that type.
        /// </summary>
        private ListBox listBoxOutputFormat;
        private GroupBox groupBoxSource;
        private TableLayoutPanel tableLayoutPanelSource;
        private Button buttonBrowse;
        private TextBox textBoxSource;
        private GroupBox groupBoxDest;
        private TableLayoutPanel tableLayoutPanel1;
        private Button btBrowseDest;
        /// <summary>
        /// Holds the destination path; the Path property, FillData and ValidatePage all read this
        /// text.
        /// </summary>
        private TextBox tbPath;
        private CheckBox checkBoxExportBookmarked;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.groupBoxOutputFormat = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanelOutputFormat = new System.Windows.Forms.TableLayoutPanel();
            this.listBoxOutputFormat = new System.Windows.Forms.ListBox();
            this.groupBoxSource = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanelSource = new System.Windows.Forms.TableLayoutPanel();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.textBoxSource = new System.Windows.Forms.TextBox();
            this.checkBoxExportBookmarked = new System.Windows.Forms.CheckBox();
            this.groupBoxDest = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btBrowseDest = new System.Windows.Forms.Button();
            this.tbPath = new System.Windows.Forms.TextBox();
            this.groupBoxOutputFormat.SuspendLayout();
            this.tableLayoutPanelOutputFormat.SuspendLayout();
            this.groupBoxSource.SuspendLayout();
            this.tableLayoutPanelSource.SuspendLayout();
            this.groupBoxDest.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxOutputFormat
            // 
            this.groupBoxOutputFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxOutputFormat.Controls.Add(this.tableLayoutPanelOutputFormat);
            this.groupBoxOutputFormat.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBoxOutputFormat.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupBoxOutputFormat.Location = new System.Drawing.Point(12, 95);
            this.groupBoxOutputFormat.Name = "groupBoxOutputFormat";
            this.groupBoxOutputFormat.Size = new System.Drawing.Size(370, 127);
            this.groupBoxOutputFormat.TabIndex = 8;
            this.groupBoxOutputFormat.TabStop = false;
            this.groupBoxOutputFormat.Text = "groupBoxOutputFormat";
            // 
            // tableLayoutPanelOutputFormat
            // 
            this.tableLayoutPanelOutputFormat.ColumnCount = 3;
            this.tableLayoutPanelOutputFormat.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tableLayoutPanelOutputFormat.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelOutputFormat.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tableLayoutPanelOutputFormat.Controls.Add(this.listBoxOutputFormat, 1, 2);
            this.tableLayoutPanelOutputFormat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelOutputFormat.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanelOutputFormat.Name = "tableLayoutPanelOutputFormat";
            this.tableLayoutPanelOutputFormat.RowCount = 4;
            this.tableLayoutPanelOutputFormat.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tableLayoutPanelOutputFormat.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelOutputFormat.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelOutputFormat.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tableLayoutPanelOutputFormat.Size = new System.Drawing.Size(364, 108);
            this.tableLayoutPanelOutputFormat.TabIndex = 0;
            // 
            // listBoxOutputFormat
            // 
            this.listBoxOutputFormat.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxOutputFormat.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.listBoxOutputFormat.FormattingEnabled = true;
            this.listBoxOutputFormat.Location = new System.Drawing.Point(11, 11);
            this.listBoxOutputFormat.Name = "listBoxOutputFormat";
            this.listBoxOutputFormat.Size = new System.Drawing.Size(342, 82);
            this.listBoxOutputFormat.TabIndex = 4;
            this.listBoxOutputFormat.SelectedIndexChanged += new System.EventHandler(this.listBoxOutputFormat_SelectedIndexChanged);
            // 
            // groupBoxSource
            // 
            this.groupBoxSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxSource.Controls.Add(this.tableLayoutPanelSource);
            this.groupBoxSource.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBoxSource.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupBoxSource.Location = new System.Drawing.Point(12, 13);
            this.groupBoxSource.Margin = new System.Windows.Forms.Padding(0);
            this.groupBoxSource.Name = "groupBoxSource";
            this.groupBoxSource.Size = new System.Drawing.Size(370, 72);
            this.groupBoxSource.TabIndex = 7;
            this.groupBoxSource.TabStop = false;
            this.groupBoxSource.Text = "groupBoxSource";
            // 
            // tableLayoutPanelSource
            // 
            this.tableLayoutPanelSource.ColumnCount = 4;
            this.tableLayoutPanelSource.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tableLayoutPanelSource.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelSource.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelSource.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tableLayoutPanelSource.Controls.Add(this.buttonBrowse, 2, 1);
            this.tableLayoutPanelSource.Controls.Add(this.textBoxSource, 1, 1);
            this.tableLayoutPanelSource.Controls.Add(this.checkBoxExportBookmarked, 1, 2);
            this.tableLayoutPanelSource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelSource.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanelSource.Name = "tableLayoutPanelSource";
            this.tableLayoutPanelSource.RowCount = 4;
            this.tableLayoutPanelSource.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelSource.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelSource.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelSource.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelSource.Size = new System.Drawing.Size(364, 53);
            this.tableLayoutPanelSource.TabIndex = 0;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.AutoSize = true;
            this.buttonBrowse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonBrowse.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonBrowse.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonBrowse.Location = new System.Drawing.Point(266, 2);
            this.buttonBrowse.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(87, 23);
            this.buttonBrowse.TabIndex = 0;
            this.buttonBrowse.Text = "buttonBrowse";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // textBoxSource
            // 
            this.textBoxSource.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxSource.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.textBoxSource.Location = new System.Drawing.Point(12, 3);
            this.textBoxSource.Margin = new System.Windows.Forms.Padding(4, 1, 4, 4);
            this.textBoxSource.Name = "textBoxSource";
            this.textBoxSource.ReadOnly = true;
            this.textBoxSource.Size = new System.Drawing.Size(247, 20);
            this.textBoxSource.TabIndex = 1;
            // 
            // checkBoxExportBookmarked
            // 
            this.checkBoxExportBookmarked.AutoSize = true;
            this.checkBoxExportBookmarked.Location = new System.Drawing.Point(11, 31);
            this.checkBoxExportBookmarked.Name = "checkBoxExportBookmarked";
            this.checkBoxExportBookmarked.Size = new System.Drawing.Size(164, 17);
            this.checkBoxExportBookmarked.TabIndex = 2;
            this.checkBoxExportBookmarked.Text = "checkBoxExportBookmarked";
            this.checkBoxExportBookmarked.UseVisualStyleBackColor = true;
            this.checkBoxExportBookmarked.CheckedChanged += new System.EventHandler(this.checkBoxExportBookmarked_CheckedChanged);
            // 
            // groupBoxDest
            // 
            this.groupBoxDest.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxDest.Controls.Add(this.tableLayoutPanel1);
            this.groupBoxDest.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBoxDest.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupBoxDest.Location = new System.Drawing.Point(12, 228);
            this.groupBoxDest.Name = "groupBoxDest";
            this.groupBoxDest.Size = new System.Drawing.Size(370, 50);
            this.groupBoxDest.TabIndex = 9;
            this.groupBoxDest.TabStop = false;
            this.groupBoxDest.Text = "groupBoxDest";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.btBrowseDest, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.tbPath, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(364, 31);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // btBrowseDest
            // 
            this.btBrowseDest.AutoSize = true;
            this.btBrowseDest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btBrowseDest.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btBrowseDest.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btBrowseDest.Location = new System.Drawing.Point(266, 2);
            this.btBrowseDest.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.btBrowseDest.Name = "btBrowseDest";
            this.btBrowseDest.Size = new System.Drawing.Size(87, 23);
            this.btBrowseDest.TabIndex = 0;
            this.btBrowseDest.Text = "btBrowseDest";
            this.btBrowseDest.UseVisualStyleBackColor = true;
            this.btBrowseDest.Click += new System.EventHandler(this.btBrowseDest_Click);
            // 
            // tbPath
            // 
            this.tbPath.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tbPath.Location = new System.Drawing.Point(12, 3);
            this.tbPath.Margin = new System.Windows.Forms.Padding(4, 1, 4, 4);
            this.tbPath.Name = "tbPath";
            this.tbPath.Size = new System.Drawing.Size(247, 20);
            this.tbPath.TabIndex = 1;
            // 
            // SourcePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.groupBoxDest);
            this.Controls.Add(this.groupBoxOutputFormat);
            this.Controls.Add(this.groupBoxSource);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "SourcePage";
            this.Size = new System.Drawing.Size(410, 323);
            this.Load += new System.EventHandler(this.SourcePage_Load);
            this.groupBoxOutputFormat.ResumeLayout(false);
            this.tableLayoutPanelOutputFormat.ResumeLayout(false);
            this.groupBoxSource.ResumeLayout(false);
            this.tableLayoutPanelSource.ResumeLayout(false);
            this.tableLayoutPanelSource.PerformLayout();
            this.groupBoxDest.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }


        #endregion
    }
}

/*
 * Runs a four-page export wizard (source, settings, filters, duplicate data), keeping export
 * options in public fields and exposing the pages' values through forwarding properties. One
 * constructor starts from a root storage node and a URL list; the other starts from a parent node,
 * source nodes and a connection, and relays the source page's output format changes. Both
 * constructors hook the parent node's Disposed event so the form closes when the node goes away,
 * and both announce the current output format to any OutputFormatChanged handlers attached by
 * then. On finish, a filter buffer is built from SearchInfo when filters are enabled, and an
 * existing target file is resolved with the user before the base finish runs.
 */
using System;
using System.Collections.Generic;
using System.IO;

using System.Threading;
using System.Windows.Forms;
using P2CModel.NodesLogic;
using System.Drawing;
using dorlafen.Interfaces;

using P2CModel.Tasks.Helpers;

using UtilsLib.Utills;

using P2CModel.NativeWrappers;
using static P2CModel.Tasks.Storage.ExportTask;
using P2CModel;

namespace CommanderControlLib.Wizards.NewWizard.ExportWizard
{
    public class ExportWizard : WizardBase
    {
        public bool SaveFoldersHier = false;
        public bool MD5Filenames = false;
        public int LimitFileName = -1;
        public int BookMarkMessagesWithErrorsLimit = -1;
        public int ExportAllMessages = 0;
        public bool ExportSubFolder = false;
        public bool SaveAttachments = false;
        public bool LimitFileSize = false;
        public byte[] Filters = null;
        public SearchInfo SearchInfo;
        public string StrFilters;


        public string XTagsPrefics = "";
        public string EMLXTags = "";
        public bool Recursive = true;

        public Dictionary<INode, string> FileNames = new Dictionary<INode, string>();

        INode parentNode;

        /// <summary>
        /// Set only by the URL constructor; OnFinish uses it to choose between the URL-based and
        /// node-based CreateBuffer calls.
        /// </summary>
        private bool fromURL;
        private List<string> URLs;

        private bool separateFilesOptionEnabled = true;

        public ExportWizard(INode rootStorageNode, List<string> URLs)
        {
            parentNode = rootStorageNode;
            this.Icon = Common.ImageKeeper.GetIcon("export");
            this.Text = Common.ResourceManager.GetHeaderExt("EmailExportWizard.Title");
            this.fromURL = true;
            this.URLs = URLs;

            // The page order must stay as is, because the SourcePage, SettingsPage and FiltersPage
            // properties cast pages[0], pages[1] and pages[2].
            AddPages(new SourcePage(this, rootStorageNode, URLs), new SettingsPage(this), new FiltersPage(), new DuplicateDataPage());

            // When the source page reports an empty plugin list, Finish starts disabled.
            if (SourcePage.PluginListEmpty)
                btFinish.Enabled = false;

            if (parentNode != null)
                parentNode.Disposed += parentNode_Disposed;

            Common.SetCommonFormOptions(this);

            // set settings view
            OnOutputFormatChanged(OutputFormat);
        }

        public ExportWizard(INode parentNode, INodeCollection sourceNodes, INode nodeToCheckOnly, IConnection connection)
        {
            this.Icon = Common.ImageKeeper.GetIcon("export");
            this.Text = Common.ResourceManager.GetHeaderExt("EmailExportWizard.Title");

            AddPages(new SourcePage(this, parentNode, sourceNodes, nodeToCheckOnly, connection),
                new SettingsPage(this), new FiltersPage(), new DuplicateDataPage());

            // Only this constructor relays the source page's format changes; OnClosed detaches the
            // handler in either case.
            SourcePage.ExportOutputFormatChanged += SourcePage_ExportOutputFormatChanged;

            // This has to come after AddPages, since SettingsPage reads pages[1].
            SettingsPage.SetSeparateFiles(SourcePage.browseForm.SelectedNodes);

            this.parentNode = parentNode;

            if (this.parentNode != null)
                this.parentNode.Disposed += parentNode_Disposed;

            Common.SetCommonFormOptions(this);
            // set settings view
            OnOutputFormatChanged(OutputFormat);
        }

        /// <summary>
        /// The handler detaches itself first so it runs once. Invoke needs a window handle, so if
        /// none exists yet the form is left alone.
        /// </summary>
        private void parentNode_Disposed(ICallDisposable self)
        {
            if (parentNode != null)
                parentNode.Disposed -= parentNode_Disposed;

            if (IsHandleCreated)
                Invoke(new ThreadStart(Inv_Close));
        }

        /// <summary>
        /// Exceptions from Close are passed to the explorer manager so they do not escape through
        /// Invoke to the thread that disposed the node.
        /// </summary>
        private void Inv_Close()
        {
            try
            {
                Close();
            }

            catch(Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        /// <summary>
        /// Detaches both handlers so neither the node nor the source page calls into the form after
        /// it closes.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            if (parentNode != null)
                parentNode.Disposed -= parentNode_Disposed;

            SourcePage.ExportOutputFormatChanged -= SourcePage_ExportOutputFormatChanged;

            base.OnClosed(e);
        }

        /// <summary>
        /// Cancelling is always allowed.
        /// </summary>
        public override bool OnCanceled()
        {
            return true;
        }

        public SourcePage SourcePage 
        { 
            get { return (SourcePage)base.pages[0]; } 
        }

        public SettingsPage SettingsPage 
        { 
            get { return (SettingsPage)base.pages[1]; } 
        }

        public FiltersPage FiltersPage 
        { 
            get { return (FiltersPage)base.pages[2]; } 
        }

        public bool SeparateFilesOptionEnabled
        {
            get
            {
                return separateFilesOptionEnabled;
            }
            // Changing the flag immediately rebuilds the settings page's separate-files choice
            // from the current selection.
            set
            {
                separateFilesOptionEnabled = value;
                SettingsPage.SetSeparateFiles(SourcePage.browseForm.SelectedNodes);
            }
        }

        #region overrides from WizardBase

        /// <summary>
        /// Always returns true; its only work is to fill Filters and StrFilters, or clear both when
        /// filters are off or SearchInfo is null.
        /// </summary>
        public override bool OnFinish()
        {

            if (FiltersPage.UseFilters && SearchInfo != null)
            {
                if (fromURL)
                {
                    // Each URL with ProjectsDefinition.p2c_prefics removed becomes the matching
                    // filter entry, so filters lines up index by index with URLs.
                    List<string> filters = new List<string>();
                    foreach (var item in URLs)
                    {
                        filters.Add(item.Replace(ProjectsDefinition.p2c_prefics, string.Empty));
                    }
                    Filters = SearchInfo.CreateBuffer(URLs, filters);
                    StrFilters = SearchInfo.ToString();
                }
                else
                {
                    Filters = SearchInfo.CreateBuffer(SelectedNodes);
                    StrFilters = SearchInfo.ToString();
                }
            }
            else
            {
                Filters = null;
                StrFilters = null;
            }

            return true;
        }

        protected override void ShowHelp()
        {
            Common.ShowHelp();
        }

        public event OutputFormatChangedDelegate OutputFormatChanged;

        private void OnOutputFormatChanged(ExportOutputFormat newFormat)
        {
            if (OutputFormatChanged != null)
                OutputFormatChanged(newFormat);
        }

        /// <summary>
        /// Exceptions thrown by listeners are reported here instead of propagating back into the
        /// source page.
        /// </summary>
        private void SourcePage_ExportOutputFormatChanged(ExportOutputFormat newFormat)
        {
            try
            {
                OnOutputFormatChanged(newFormat);
            }

            catch(Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }
        
        /// <summary>
        /// Resolves a clash with an existing target file before the export continues: Yes deletes
        /// the file, No switches SourcePage.Path to a unique name from NameChecker, and Cancel
        /// closes the wizard with DialogResult.None without calling the base finish.
        /// </summary>
        protected override void OnFinished(object sender, EventArgs e)
        {
            string path = SourcePage.Path;
            if (File.Exists(path))
            {
                string name = System.IO.Path.GetFileName(path);
                bool isDirectory = ((File.GetAttributes(path) & FileAttributes.Directory) == FileAttributes.Directory);
                if (!isDirectory)
                {
                    DialogResult upd = MessageBox.Show(this, string.Format(Common.Model.ResourceManager.GetMessage("FileAlreadyExistWarning"), name),
                        Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                    if (upd == DialogResult.Yes)
                    {
                        File.Delete(path);
                    }
                    else if (upd == DialogResult.No)
                    {
                        SourcePage.Path = NameChecker.CreateUniqueFileName(path);
                    }
                    else if (upd == DialogResult.Cancel)
                    {
                        // DialogResult.None marks the close as not being a completed finish.
                        this.DialogResult = DialogResult.None;
                        Close();
                        return;
                    }
                }
            }
            base.OnFinished(sender, e);
        }

        #endregion

        /// <summary>
        /// Path and the properties below forward to the pages, so reading them is valid only once
        /// AddPages has run.
        /// </summary>
        public string Path
        {
            get { return SourcePage.Path; }
            set { SourcePage.Path = value; }
        }

        public ExportOutputFormat OutputFormat
        {
            get { return SourcePage.OutputFormat; }
        }

        public List<StorageNode> SelectedNodes
        {
            get { return SourcePage.SelectedNodes; }
        }

        public List<ExportTaskParams> TasksToExport
        {
            get { return SourcePage.TasksToExport; }
        }

        public bool ToSeparateFiles
        {
            get { return SettingsPage.ToSeparateFiles; }
        }
    }
}

/*
 * Windows Forms wizard that gathers source files or folders, search settings, output and common
 * options on separate pages, then swaps them all for a processing page that runs the search. The
 * public fields are shared state that the pages fill in. SetSearchResult records the outcome when
 * processing ends. The source page's item count decides whether Finish and the later pages are
 * active. The first Finish starts processing and keeps the form open; once a result is recorded,
 * Finish closes it, and closing may shut the application down or launch EMX.exe on the results.
 */
namespace CommanderControlLib.Wizards.SearchWizard
{
    using CommanderControlLib;
    using CommanderControlLib.Wizards;
    using CommanderControlLib.Wizards.NewWizard;
    using DevExpress.XtraEditors;
    using P2CModel;
    using P2CModel.Tasks;
    using P2CModel.Tasks.Helpers;
    using P2CModel.Tasks.Storage;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;
    using P2CModel.NativeWrappers;
    using UtilsLib;
    using UtilsLib.Utills;

    public class SearchWizard : WizardBase
    {
        /// <summary>
        /// Created only in standalone mode and released in OnClosed before the base close runs.
        /// </summary>
        private LiteInitializer aloneInitializer;

        private IContainer components;

        public event CancelDelegate Canceled;

        public event OutputFormatChangedDelegate OutputFormatChanged;

        public SearchWizard(bool isStandalone)
        {
            if (isStandalone)
            {
                this.StartPosition = FormStartPosition.CenterScreen;
                this.FormBorderStyle = FormBorderStyle.Fixed3D;
                this.ShowInTaskbar = true;
                this.aloneInitializer = new LiteInitializer(this);
            }
            else
            {
                this.StartPosition = FormStartPosition.CenterScreen;
            }

            // Sets a placeholder Text that the resource header on the following lines replaces.
            InitializeComponent();
          
            this.Icon = Common.ImageKeeper.GetIcon("emx_searchwizard");
            this.Text = Common.ResourceManager.GetHeader("SearchWizard.Title");
            this.btFinish.Text = Common.ResourceManager.GetHeader("Finish");

            this.SetWizardImage(Common.ImageKeeper.GetImage("EMX_BatchExportWizard.png"));
            // The welcome page is added first, so the pages passed to AddPages follow it in that
            // order.
            this.AddPage(new WelcomePage(isStandalone));
            var connection = Common.Model.ConnectionManager.LocalConnection;
            this.searchPage = new SearchPage();
            this.outputPage = new OutputPage(connection);
            this.commonPage = new CommonPage(this, isStandalone);
            this.sourcePage = new SourcePage(connection);

            this.AddPages(new BasePage[] { this.sourcePage, this.searchPage, this.outputPage, this.commonPage });

            this.sourcePage.SourceCountChanged += this.sourcePage_SourceCountChanged;

            // Built here but not added to the page list; OnFinish adds it only after removing
            // every other page.
            this.processingPage = new ProcessingPage(this);
            // Called after the subscription above, so any SourceCountChanged it raises reaches the
            // handler and sets the starting button and page states.
            this.sourcePage.OnSourceCountChanged();

            Common.SetCommonFormOptions(this);
        }

        private void sourcePage_SourceCountChanged(int count)
        {
            // With zero sources, Finish is disabled and the search, output and common pages are
            // marked inactive; one or more sources enables them all again.
            var isEnable = count > 0;
            this.btFinish.Enabled = isEnable;

                // BeginUpdate and EndUpdate group the three status changes into one redraw of the
                // page list.
                this.listViewPages.BeginUpdate();
                if (this.searchPage != null)
                {
                    this.searchPage.SetActiveStatus(isEnable);
                }
                if (this.outputPage != null)
                {
                    this.outputPage.SetActiveStatus(isEnable);
                }
                if (this.commonPage != null)
                {
                    this.commonPage.SetActiveStatus(isEnable);
                }
            this.listViewPages.EndUpdate();
        }
        public bool recursiveSource;
        public bool MD5Filenames;
        public bool SaveAttachments;
        public bool SaveHierarchy;
        public bool SeparateFiles;
        public SearchInfo SearchInfo;
        public bool skipErrors;
        public bool openResultFolder;
        public bool closeEmx;
        public bool openResult;
        public bool isSearchComplete;
        private bool isSearchSucess;
        private bool isSearchStart;
        private ProcessingPage processingPage;
        private SourcePage sourcePage;
        private SearchPage searchPage;
        private OutputPage outputPage;
        private CommonPage commonPage;

        public ExportOutputFormat outputFormat;
        public List<SourceItem> sourcePathes = new List<SourceItem>();
        public List<string> sourcePlugins = new List<string>();
        public string outputPath = "";

        public bool SetSearchResult(bool result)
        {
            // isSearchComplete switches OnFinish to closing the form and stops OnCanceled from
            // raising Canceled.
            this.isSearchComplete = true;
            this.isSearchSucess = result;
            if ((result) && (this.openResultFolder))
            {
                // Opens the folder part of outputPath; for example "C:\out\res.zip" opens
                // "C:\out".
                Process.Start(this.outputPath.Substring(0, this.outputPath.LastIndexOf('\\')));
            }
            // Invoke runs the button changes on the thread that owns the form, so this method can
            // be called from the processing side.
            this.Invoke(new InvokeDelegate(() =>
            {
                try
                {
                    this.btFinish.Enabled = true;
                    this.btFinish.Text = Common.ResourceManager.GetHeader("Wizard.Finish");
                    this.btCancel.Enabled = false;
                }
                catch (Exception e)
                {
                    Common.ExplorerManager.OnProcessException(e);
                }
            }));

            return true;
        }

        /// <summary>
        /// Puts a file or folder in the source list before the wizard is shown.
        /// </summary>
        public void AddSource(string path)
        {
            // A path that is not an existing directory, including one that does not exist at all,
            // is added as a File.
            this.sourcePage.AddSource(path, System.IO.Directory.Exists(path) ? SourceItem.SourceType.Folder : SourceItem.SourceType.File);
        }

        public void SetOutputFormat(ExportOutputFormat outputFormat)
        {
            // The field is stored before subscribers are notified, so handlers reading it see the
            // new value.
            this.outputFormat = outputFormat;
            if (OutputFormatChanged != null)
            {
                OutputFormatChanged(outputFormat);
            }
        }

        protected override void PageChanged(BasePage page)
        {
            // The side image is shown only on the welcome and processing pages and hidden on the
            // option pages.
            if ((page is WelcomePage) || (page is ProcessingPage))
            {
                this.ShowWizardImage(true);
            }
            else
            {
                this.ShowWizardImage(false);
            }
        }

        protected override void ShowHelp()
        {
            Common.ShowHelp();
        }

        protected override void OnClosed(EventArgs e)
        {
            if (this.aloneInitializer != null)
            {
                this.aloneInitializer.Uninit();
            }
            base.OnClosed(e);
            // Runs after base.OnClosed, so the wizard has finished closing before the application
            // is asked to close.
            if (this.closeEmx)
            {
                Common.ExplorerManager.OnCloseApplication();
            }
            if ((this.openResult) && (this.isSearchSucess))
            {
                var emxPath = NameChecker.PathCombine(AppDomain.CurrentDomain.BaseDirectory, "EMX.exe");

                // none and zip launch nothing; every other format opens its result files in
                // EMX.exe.
                if (this.outputFormat != ExportOutputFormat.none && this.outputFormat != ExportOutputFormat.zip)
                {

                    var postfix = this.outputFormat.ToString();
                    // mht results are matched by the pmx extension instead of the format name.
                    if (this.outputFormat == ExportOutputFormat.mht)
                    {
                        postfix = "pmx";
                    }

                    var filePath = string.Format("*.{0}", postfix);

                    // With outputPath "C:\out\" and format mht, the arguments become
                    // "+C:\out\*.pmx" /noask; no separator is inserted, so outputPath has to end
                    // with one.
                    var arguments = string.Format("\"+{0}{1}\" /noask", this.outputPath, filePath);
                    Process.Start(emxPath, arguments);
                }
            }
        }

        public delegate void CancelDelegate();
        public override bool OnCanceled()
        {
            // Before a search starts, or after it ends, cancel is allowed without asking the base
            // class and without raising Canceled; during a search, the base decides and returning
            // false keeps the wizard open.
            if (this.isSearchStart && !this.isSearchComplete)
            {
                if (base.OnCanceled())
                {
                    if (this.Canceled != null)
                    {
                        this.Canceled();
                    }
                    return true;
                }
                return false;

            }
            return true;
        }

        public override bool OnFinish()
        {
            // On the first call, the wizard replaces its pages with the processing page, shows it
            // as page 0, disables Finish and starts processing. It then returns false so the form
            // stays open. Once SetSearchResult has marked the search complete, the next call
            // returns true.
            this.isSearchStart = true;
            if (this.isSearchComplete)
            {
                return true;
            }
            this.RemovePages();
            this.AddPage(this.processingPage);
            this.OnPageChange(0);
            this.btFinish.Enabled = false;
            this.processingPage.Start();
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            // components is created in InitializeComponent, so the check guards only against
            // Dispose running before that.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Text = "EmxSearchWizard";
        }

        private delegate void InvokeDelegate();

        public delegate void OutputFormatChangedDelegate(ExportOutputFormat outputFormat);
    }
}

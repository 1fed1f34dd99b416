/*
 * Runs a two-page options wizard that builds IndexingOptions for a storage node, plus a small
 * holder for launch options and the task title. The wizard deep-copies the configured default
 * options and passes them by ref to a general page and a data-analyzing page. It then asks each
 * added page to load its settings. Reading the IndexingOptions property pins several indexing
 * flags, and finishing can store the options as the new default.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static P2CModel.Tasks.Storage.IndexTask;
using P2CModel.Model;
using P2CModel.NodesLogic;
using P2CTypes;
using CommanderControlLib.Controls;

namespace CommanderControlLib.Wizards.NewWizard.FileSortingWizard
{
    public class FileSortingWizard : WizardBase
    {
      private IndexingOptions indexingOptions;
      private GeneralOptionsPage generalOptionsPage;
      private DataAnalyzingOptionsPage dataAnalyzingOptionsPage;
      private IAPage iaPage;
      private RecursiveOptionsPage recursiveOptionsPage;
      private IContainer components;
        public FileSortingWizard(StorageNode node, List<FeatureType> featuresIncludeByDefault)
        {
          // Working on a deep copy keeps page edits out of Common.Config.DefaultIndexingOptions
          // until OnFinish chooses to save them.
          this.indexingOptions = UtilsLib.Utills.DeepCopyUtil<IndexingOptions>.DeepCopy(Common.Config.DefaultIndexingOptions);
            this.InitializeComponent();
            this.Icon = Common.ImageKeeper.GetIcon("indexing");
            // Must follow InitializeComponent, which sets a placeholder Text that this line
            // replaces.
            this.Text = Common.ResourceManager.GetHeaderExt("IndexingOptionsForm.Title");
            IDeepEnumerateChangeNotifier enumerateChangeNotifier = (IDeepEnumerateChangeNotifier)null;
            this.generalOptionsPage = new GeneralOptionsPage(ref this.indexingOptions, node, featuresIncludeByDefault);
            this.dataAnalyzingOptionsPage = new DataAnalyzingOptionsPage(ref this.indexingOptions, node, enumerateChangeNotifier);
            this.AddPages(new BasePage[] { (BasePage)this.generalOptionsPage, (BasePage)this.dataAnalyzingOptionsPage });
            // Pages must already be added here; the loop walks a snapshot of the page list and
            // calls LoadSettings once per page.
            foreach (BasePage pagesAdded in this.pages.ToArray())
            {
              pagesAdded.LoadSettings();
            }
            Common.SetCommonFormOptions(this);
        }

        /// <summary>
        /// Cancelling still runs AfterFinish on each page and then returns true.
        /// </summary>
        public override bool OnCanceled()
        {
            foreach (BasePage page in pages)
            {
                page.AfterFinish();
            }
            return true;
        }

        public IndexingOptions IndexingOptions
        {
            get
            {
              // These writes change the stored options themselves, so each read overrides what a
              // page filled in; a disk-hash choice from the general page, for example, comes back
              // false.
              this.indexingOptions.IndexDeletedData = false;
              this.indexingOptions.IndexDiskHash = false;
              this.indexingOptions.IndexFileSlack = false;
              this.indexingOptions.IndexFreeSpaces = false;
              this.indexingOptions.DeepEnumerate = true;
              this.indexingOptions.UseImageAnalyzer = false;
              return this.indexingOptions;
            }
        }

        public override bool OnFinish()
        {
            // The data-analyzing page's SaveOptionsAsDefault choice decides whether the options
            // become the default and are saved. The field is stored directly, so it carries the
            // pinned flags only if the IndexingOptions property was read earlier.
            if (this.dataAnalyzingOptionsPage.SaveOptionsAsDefault)
            {
                Common.Config.DefaultIndexingOptions = this.indexingOptions;
                Common.Config.Save();
            }
            return base.OnFinish();
        }

        protected override void ShowHelp()
        {
            Common.ShowHelp();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
          this.components = (IContainer)new System.ComponentModel.Container();
          this.AutoScaleMode = AutoScaleMode.Font;
          this.Text = "FileSortingWizard";
        }
    }
    public class FileSortingWizardOptions
    {
        public INodeCollection Nodes{ get; private set; }

        public bool ShowIndexingOptionsWizard { get; private set; }

        public List<FeatureType> DefFeaturesToProcess { get; private set; }

        public string TaskName { get; private set; }
        
        public FileSortingWizardOptions(INodeCollection nodes, bool showIndexingOptionsWizard, 
            List<FeatureType> defFeaturesToProcess, bool useDefTaskName)
        {
            DefFeaturesToProcess = defFeaturesToProcess;
            ShowIndexingOptionsWizard = showIndexingOptionsWizard;
            Nodes = nodes;
            TaskName = GetTaskName(defFeaturesToProcess, useDefTaskName);
        }

        /// <summary>
        /// Same as the four-argument constructor with useDefTaskName false.
        /// </summary>
        public FileSortingWizardOptions(INodeCollection nodes, bool showIndexingOptionsWizard, List<FeatureType> defFeaturesToProcess)
            :this(nodes, showIndexingOptionsWizard, defFeaturesToProcess, false)
        {
        }

        public static string GetTaskName(List<FeatureType> featuresIncludeByDefault, bool useDefTaskName)
        {
            string taskName = P2CModel.Model.Model.MainModel.ResourceManager.GetHeader("ContentAnalysisTask.ContentAnalysis");
            // The feature-specific title is used only when exactly one default feature is given
            // and useDefTaskName is false. A list holding just OCR gives the key
            // "ContentAnalysisTask.OCR". Null, empty or multi-feature lists keep the generic
            // content-analysis title.
            if (featuresIncludeByDefault != null &&
                featuresIncludeByDefault.Count == 1 &&
                !useDefTaskName)
            {
                taskName = P2CModel.Model.Model.MainModel.ResourceManager.GetHeader(string.Format("ContentAnalysisTask.{0}", featuresIncludeByDefault[0]));
            }
            return taskName;
        }
    }
}

using System.Drawing;
using System.Windows.Forms;
using P2CModel.NodesLogic;
using static P2CModel.Tasks.Storage.IndexTask;

namespace CommanderControlLib.Wizards.NewWizard.FileSortingWizard
{
    /// <summary>
    /// Data analysis options of content analysis: keyword indexing, items of unknown type, deep
    /// enumeration, and whether the options become the defaults. The page writes into the options
    /// object the wizard shares with its other pages.
    /// </summary>
    public class DataAnalyzingOptionsPage : BasePage
    {
        private readonly IndexingOptions indexingOptions;
        private readonly CheckBox checkEditIndexKeywords = new CheckBox();
        private readonly CheckBox checkBoxIndexUnknown = new CheckBox();
        private readonly CheckBox checkBoxDeepEnumerate = new CheckBox();
        private readonly CheckBox checkEditSaveDefault = new CheckBox();

        public DataAnalyzingOptionsPage(ref IndexingOptions indexingOptions, StorageNode node, IDeepEnumerateChangeNotifier enumerateChangeNotifier)
        {
            this.indexingOptions = indexingOptions;
            HeaderTitle = Common.ResourceManager.GetHeader("FileSortingWizard.DataAnalyzingOptions.HeaderTitle");
            HeaderText = Common.ResourceManager.GetHeader("FileSortingWizard.DataAnalyzingOptions.HeaderText");
            ListViewItemText = Common.ResourceManager.GetHeader("FileSortingWizard.DataAnalyzingOptionsForm.ListViewItemText");
            checkEditIndexKeywords.Name = "checkEditIndexKeywords";
            checkBoxIndexUnknown.Name = "checkBoxIndexUnknown";
            checkBoxDeepEnumerate.Name = "checkBoxDeepEnumerate";
            checkEditSaveDefault.Name = "checkEditSaveDefault";
            CheckBox[] boxes = { checkEditIndexKeywords, checkBoxIndexUnknown, checkBoxDeepEnumerate, checkEditSaveDefault };
            for (int i = 0; i < boxes.Length; i++)
            {
                boxes[i].Bounds = new Rectangle(10, 10 + i * 28 + (i == boxes.Length - 1 ? 20 : 0), 400, 22);
                Controls.Add(boxes[i]);
            }
            Common.GetHeaderFromResources("IndexingOptionsForm.", boxes);
            // Another page may switch deep enumeration; the box follows it.
            if (enumerateChangeNotifier != null)
                enumerateChangeNotifier.DeepEnumerateChanged += delegate(bool flag) { checkBoxDeepEnumerate.Checked = flag; };
        }

        /// <summary>Whether the wizard stores these options as the defaults on finish.</summary>
        public bool SaveOptionsAsDefault
        {
            get { return checkEditSaveDefault.Checked; }
        }

        public override void LoadSettings()
        {
            checkEditIndexKeywords.Checked = indexingOptions.KeywordIndexing;
            checkBoxIndexUnknown.Checked = indexingOptions.IndexUnknown;
            checkBoxDeepEnumerate.Checked = indexingOptions.DeepEnumerate;
        }

        public override void FillData()
        {
            indexingOptions.KeywordIndexing = checkEditIndexKeywords.Checked;
            indexingOptions.IndexUnknown = checkBoxIndexUnknown.Checked;
            indexingOptions.DeepEnumerate = checkBoxDeepEnumerate.Checked;
        }
    }
}

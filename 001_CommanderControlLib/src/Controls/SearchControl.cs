using System;
using System.IO;
using System.Windows.Forms;
using CommanderControlLib.Controls.Search;
using CommanderControlLib.Controls.Search.Tabs;
using CommanderControlLib.Managers;
using P2CModel.Parsers;

namespace CommanderControlLib.Controls
{
    /// <summary>
    /// The search document of a text, hex or boolean search over the bytes and text of the items.
    /// </summary>
    public class SearchControl : SearchControlBase
    {
        public SearchControl(DocumentTabManager documentTabManager)
            : base(documentTabManager)
        {
        }

        protected override Array GetSearchTabTypes()
        {
            return new SearchTabType[] { SearchTabType.Common, SearchTabType.Chats, SearchTabType.RegistryData };
        }

        protected override ISearchTab CreateSearchTab(SearchTabType tabType)
        {
            return tabType == SearchTabType.Common ? new StCommon() : base.CreateSearchTab(tabType);
        }

        /// <summary>
        /// Reads a word list from a text file the user picks and puts it into textBox as one
        /// boolean expression: words are ORed, a leading + ANDs and a leading - excludes a word.
        /// </summary>
        public static void LoadWords(IWin32Window owner, TextBoxBase textBox)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
                if (dialog.ShowDialog(owner) == DialogResult.OK)
                    textBox.Text = new LoadWordsParser().Parse(File.ReadAllText(dialog.FileName));
            }
        }

        public override string ImageName
        {
            get { return "search"; }
        }

        public override string ControlTitle
        {
            get { return ResourceManager.GetHeader("SearchControl.Title"); }
        }

        public override string BrowseFormTitle
        {
            get { return ResourceManager.GetHeader("SearchBrowseForm.Title"); }
        }

        public override string LabelResultTitle
        {
            get { return ResourceManager.GetHeader("SearchControl.labelResults"); }
        }
    }
}

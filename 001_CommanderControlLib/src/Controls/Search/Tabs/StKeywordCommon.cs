using System;
using System.Text;
using System.Windows.Forms;
using P2CModel.Tasks.Helpers;

namespace CommanderControlLib.Controls.Search.Tabs
{
    /// <summary>
    /// The common tab of the keyword search: the words to look up in the index, whole words only,
    /// and the parts of mail items the words are looked up in.
    /// </summary>
    public class StKeywordCommon : UserControl, ISearchTab
    {
        private const string headerResourcesPrefix = "SrhCtl.StKeywordCommon.";

        private readonly TextBox txtSearchWhat = new TextBox();
        private readonly CheckBox chkWholeWord = new CheckBox();
        private readonly CheckBox chkSubject = new CheckBox();
        private readonly CheckBox chkBody = new CheckBox();
        private readonly CheckBox chkAttachmentFileNames = new CheckBox();
        private readonly CheckBox chkAttachments = new CheckBox();
        private readonly CheckBox chkCalendars = new CheckBox();
        private readonly CheckBox chkContacts = new CheckBox();
        private readonly CheckBox chkSender = new CheckBox();
        private readonly CheckBox chkRecipients = new CheckBox();
        private readonly CheckBox chkOtherLocations = new CheckBox();
        private readonly CheckBox[] searchInBoxes;

        public event ParamChangedDelegate ParamChanged;
        public event EnterPressedDelegate EnterPressed;

        public StKeywordCommon()
        {
            GroupBox gbSearchFor = new GroupBox { Name = "gbSearchFor" };
            gbSearchFor.SetBounds(4, 4, 520, 74);
            Label labSearchWhat = new Label { Name = "labSearchWhat" };
            labSearchWhat.SetBounds(8, 20, 100, 18);
            txtSearchWhat.SetBounds(110, 18, 300, 20);
            txtSearchWhat.MaxLength = Common.Config.SearchFieldMaxLength;
            Button btnLoadWords = new Button { Name = "btnLoadWords" };
            btnLoadWords.SetBounds(416, 16, 96, 24);
            btnLoadWords.Click += delegate { RunSafe(delegate { SearchControl.LoadWords(this, txtSearchWhat); }); };
            chkWholeWord.Name = "chkWholeWord";
            chkWholeWord.SetBounds(110, 44, 300, 22);
            gbSearchFor.Controls.AddRange(new Control[] { labSearchWhat, txtSearchWhat, btnLoadWords, chkWholeWord });

            GroupBox gbSearchIn = new GroupBox { Name = "gbSearchIn" };
            gbSearchIn.SetBounds(4, 82, 520, 110);
            searchInBoxes = new CheckBox[] { chkSubject, chkBody, chkAttachmentFileNames, chkAttachments, chkCalendars,
                chkContacts, chkSender, chkRecipients, chkOtherLocations };
            string[] names = { "chkSubject", "chkBody", "chkAttachmentFileNames", "chkAttachments", "chkCalendars",
                "chkContacts", "chkSender", "chkRecipients", "chkOtherLocations" };
            for (int i = 0; i < searchInBoxes.Length; i++)
            {
                searchInBoxes[i].Name = names[i];
                searchInBoxes[i].SetBounds(8 + (i % 3) * 170, 18 + (i / 3) * 28, 165, 22);
                searchInBoxes[i].CheckStateChanged += AllControls_StateChanged;
                searchInBoxes[i].KeyUp += Controls_KeyUp;
            }
            gbSearchIn.Controls.AddRange(searchInBoxes);
            Controls.AddRange(new Control[] { gbSearchFor, gbSearchIn });

            Generic.GetHeaderFromResources(headerResourcesPrefix, labSearchWhat, btnLoadWords, chkWholeWord, gbSearchFor, gbSearchIn);
            Generic.GetHeaderFromResources(headerResourcesPrefix, searchInBoxes);
            txtSearchWhat.TextChanged += AllControls_StateChanged;
            txtSearchWhat.KeyUp += Controls_KeyUp;
            chkWholeWord.CheckStateChanged += AllControls_StateChanged;
            SetData(new SearchInfo());
        }

        public void SetSearchWhatInFocus()
        {
            txtSearchWhat.Focus();
            txtSearchWhat.SelectAll();
        }

        private static void RunSafe(MethodInvoker action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void AllControls_StateChanged(object sender, EventArgs e)
        {
            RunSafe(delegate
            {
                object data = Generic.GetValOfDefaultProperty((Control)sender);
                if (data != null && ParamChanged != null)
                    ParamChanged(this, new OnParamChangedEventArgs(sender, data));
            });
        }

        private void Controls_KeyUp(object sender, KeyEventArgs e)
        {
            RunSafe(delegate
            {
                if (e.KeyData == Keys.Return && EnterPressed != null)
                    EnterPressed();
            });
        }

        public string TabName
        {
            get { return Common.ResourceManager.GetHeader(headerResourcesPrefix + "tabName"); }
        }

        public SearchTabType TabType
        {
            get { return SearchTabType.Common; }
        }

        public bool IsDataValid(bool supressWarnings)
        {
            if (txtSearchWhat.Text.Trim().Length > 0)
                return true;
            if (!supressWarnings)
                Generic.BringTabToFrontAndWarning(this, "SearchControl.EmptySearchString", txtSearchWhat);
            return false;
        }

        public void Setup(ISearchProcessor si)
        {
        }

        public void GetData(ref SearchInfo si)
        {
            si.SearchType = SearchTypesEnum.TextSearch;
            si.SearchData = Encoding.Unicode.GetBytes(txtSearchWhat.Text);
            si.WholeWord = chkWholeWord.Checked;
            KeywordSearchParams p = si.KeySearchParams;
            p.NEMX_Subject = chkSubject.Checked;
            p.NEMX_Body = chkBody.Checked;
            p.NEMX_AttachmentsFileName = chkAttachmentFileNames.Checked;
            p.NEMX_Attachments = chkAttachments.Checked;
            p.NEMX_Calendars = chkCalendars.Checked;
            p.NEMX_Contacts = chkContacts.Checked;
            p.NEMX_Sender = chkSender.Checked;
            p.NEMX_Recipients = chkRecipients.Checked;
            p.NEMX_OtherLocations = chkOtherLocations.Checked;
        }

        public void SetData(SearchInfo si)
        {
            txtSearchWhat.Text = SearchText(si);
            chkWholeWord.Checked = si.WholeWord;
            KeywordSearchParams p = si.KeySearchParams;
            chkSubject.Checked = p.NEMX_Subject;
            chkBody.Checked = p.NEMX_Body;
            chkAttachmentFileNames.Checked = p.NEMX_AttachmentsFileName;
            chkAttachments.Checked = p.NEMX_Attachments;
            chkCalendars.Checked = p.NEMX_Calendars;
            chkContacts.Checked = p.NEMX_Contacts;
            chkSender.Checked = p.NEMX_Sender;
            chkRecipients.Checked = p.NEMX_Recipients;
            chkOtherLocations.Checked = p.NEMX_OtherLocations;
        }

        private static string SearchText(SearchInfo si)
        {
            return si.SearchType == SearchTypesEnum.TextSearch && si.SearchData != null ? si.SearchString : string.Empty;
        }

        public bool HasChanges()
        {
            SearchInfo si = new SearchInfo();
            return HasChanges(ref si);
        }

        public bool HasChanges(ref SearchInfo si)
        {
            KeywordSearchParams p = si.KeySearchParams;
            return SearchText(si) != txtSearchWhat.Text || si.WholeWord != chkWholeWord.Checked
                || p.NEMX_Subject != chkSubject.Checked || p.NEMX_Body != chkBody.Checked
                || p.NEMX_AttachmentsFileName != chkAttachmentFileNames.Checked || p.NEMX_Attachments != chkAttachments.Checked
                || p.NEMX_Calendars != chkCalendars.Checked || p.NEMX_Contacts != chkContacts.Checked
                || p.NEMX_Sender != chkSender.Checked || p.NEMX_Recipients != chkRecipients.Checked
                || p.NEMX_OtherLocations != chkOtherLocations.Checked;
        }

        public Type SearchParamType
        {
            get { return typeof(KeywordSearchParams); }
        }
    }
}

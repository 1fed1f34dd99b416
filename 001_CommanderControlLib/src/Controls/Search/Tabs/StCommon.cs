using System;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using P2CModel.Tasks.Helpers;

namespace CommanderControlLib.Controls.Search.Tabs
{
    /// <summary>
    /// The common tab of the search over item bytes and text: what to search for (text or hex
    /// bytes), how the text is read (boolean expression, regular expression or plain text), match
    /// case and whole words.
    /// </summary>
    public class StCommon : UserControl, ISearchTab
    {
        private const string headerResourcesPrefix = "SrhCtl.StCommon.";
        private static readonly SearchModesEnum[] modes = { SearchModesEnum.BooleanSearch, SearchModesEnum.RegexSearch, SearchModesEnum.SimpleSearch };

        private readonly TextBox txtSearchWhat = new TextBox();
        private readonly ComboBox cmbSearchType = new ComboBox();
        private readonly ComboBox cmbSearchUse = new ComboBox();
        private readonly CheckBox chkMatchCase = new CheckBox();
        private readonly CheckBox chkWholeWord = new CheckBox();

        public event ParamChangedDelegate ParamChanged;
        public event EnterPressedDelegate EnterPressed;

        public StCommon()
        {
            GroupBox gbSearchFor = new GroupBox { Name = "gbSearchFor" };
            gbSearchFor.SetBounds(4, 4, 520, 150);
            Label labSearchWhat = new Label { Name = "labSearchWhat" };
            labSearchWhat.SetBounds(8, 22, 100, 18);
            txtSearchWhat.SetBounds(110, 20, 300, 20);
            txtSearchWhat.MaxLength = Common.Config.SearchFieldMaxLength;
            Button btnLoadWords = new Button { Name = "btnLoadWords" };
            btnLoadWords.SetBounds(416, 18, 96, 24);
            btnLoadWords.Click += delegate { RunSafe(delegate { SearchControl.LoadWords(this, txtSearchWhat); }); };
            Label labSearchType = new Label { Name = "labSearchType" };
            labSearchType.SetBounds(8, 52, 100, 18);
            cmbSearchType.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbSearchType.SetBounds(110, 50, 150, 21);
            cmbSearchType.Items.AddRange(new object[] { Common.ResourceManager.GetHeader(headerResourcesPrefix + "cmbSearchType.itTextSearch"),
                Common.ResourceManager.GetHeader(headerResourcesPrefix + "cmbSearchType.itHexSearch") });
            Label labUse = new Label { Name = "labUse" };
            labUse.SetBounds(8, 82, 100, 18);
            cmbSearchUse.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbSearchUse.SetBounds(110, 80, 150, 21);
            cmbSearchUse.Items.AddRange(new object[] { Common.ResourceManager.GetHeader(headerResourcesPrefix + "cmbSearchUse.itBooleanSearch"),
                Common.ResourceManager.GetHeader(headerResourcesPrefix + "cmbSearchUse.itRegExSearch"),
                Common.ResourceManager.GetHeader(headerResourcesPrefix + "cmbSearchUse.itSimpleSearch") });
            chkMatchCase.Name = "chkMatchCase";
            chkMatchCase.SetBounds(110, 110, 180, 22);
            chkWholeWord.Name = "chkWholeWord";
            chkWholeWord.SetBounds(300, 110, 180, 22);
            gbSearchFor.Controls.AddRange(new Control[] { labSearchWhat, txtSearchWhat, btnLoadWords, labSearchType, cmbSearchType,
                labUse, cmbSearchUse, chkMatchCase, chkWholeWord });
            Controls.Add(gbSearchFor);
            Generic.GetHeaderFromResources(headerResourcesPrefix, labSearchWhat, btnLoadWords, labSearchType, labUse, chkMatchCase, chkWholeWord, gbSearchFor);

            foreach (Control control in new Control[] { txtSearchWhat, cmbSearchType, cmbSearchUse, chkMatchCase, chkWholeWord })
                control.KeyUp += Controls_KeyUp;
            txtSearchWhat.TextChanged += AllControls_StateChanged;
            cmbSearchType.SelectedIndexChanged += delegate(object sender, EventArgs e)
            {
                // Hex bytes have no case, words or expression.
                bool text = cmbSearchType.SelectedIndex == 0;
                cmbSearchUse.Enabled = chkMatchCase.Enabled = chkWholeWord.Enabled = text;
                AllControls_StateChanged(sender, e);
            };
            cmbSearchUse.SelectedIndexChanged += AllControls_StateChanged;
            chkMatchCase.CheckStateChanged += AllControls_StateChanged;
            chkWholeWord.CheckStateChanged += AllControls_StateChanged;
            SetData(new SearchInfo());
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

        private bool IsHex
        {
            get { return cmbSearchType.SelectedIndex == 1; }
        }

        /// <summary>The hex digits of the text as bytes; null when they are not whole bytes.</summary>
        private byte[] HexBytes()
        {
            string digits = txtSearchWhat.Text.Replace(" ", "");
            if (digits.Length == 0 || digits.Length % 2 != 0)
                return null;
            byte[] bytes = new byte[digits.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                if (!byte.TryParse(digits.Substring(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out bytes[i]))
                    return null;
            }
            return bytes;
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
            bool valid = IsHex ? HexBytes() != null : txtSearchWhat.Text.Length > 0;
            if (!valid && !supressWarnings)
                Generic.BringTabToFrontAndWarning(this, txtSearchWhat.Text.Length == 0 ? "SearchControl.EmptySearchString" : "SearchControl.ExpressionNotValid", txtSearchWhat);
            return valid;
        }

        public void Setup(ISearchProcessor si)
        {
        }

        public void GetData(ref SearchInfo si)
        {
            if (IsHex)
            {
                si.SearchType = SearchTypesEnum.HexSearch;
                si.SearchTypeNative = SearchTypesNativeEnum.HexSearch;
                si.SearchData = HexBytes() ?? new byte[0];
                return;
            }
            si.SearchType = SearchTypesEnum.TextSearch;
            si.SearchMode = modes[Math.Max(cmbSearchUse.SelectedIndex, 0)];
            si.SearchTypeNative = si.SearchMode == SearchModesEnum.RegexSearch ? SearchTypesNativeEnum.RegexSearch : SearchTypesNativeEnum.BooleanSearch;
            si.SearchData = Encoding.Unicode.GetBytes(txtSearchWhat.Text);
            si.MatchCase = chkMatchCase.Checked;
            si.WholeWord = chkWholeWord.Checked;
        }

        public void SetData(SearchInfo si)
        {
            bool hex = si.SearchType == SearchTypesEnum.HexSearch;
            cmbSearchType.SelectedIndex = hex ? 1 : 0;
            int use = Array.IndexOf(modes, si.SearchMode);
            cmbSearchUse.SelectedIndex = use < 0 ? 0 : use;
            if (si.SearchData == null)
                txtSearchWhat.Text = string.Empty;
            else
                txtSearchWhat.Text = hex ? BitConverter.ToString(si.SearchData).Replace("-", " ") : si.SearchString;
            chkMatchCase.Checked = si.MatchCase;
            chkWholeWord.Checked = si.WholeWord;
        }

        public bool HasChanges()
        {
            SearchInfo si = new SearchInfo();
            return HasChanges(ref si);
        }

        public bool HasChanges(ref SearchInfo si)
        {
            SearchInfo current = new SearchInfo();
            GetData(ref current);
            return si.SearchType != current.SearchType || si.SearchMode != current.SearchMode || si.MatchCase != current.MatchCase
                || si.WholeWord != current.WholeWord
                || Convert.ToBase64String(si.SearchData ?? new byte[0]) != Convert.ToBase64String(current.SearchData);
        }

        public Type SearchParamType
        {
            get { return null; }
        }
    }
}

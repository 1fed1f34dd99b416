/*
 * Shows a modal dialog that edits a caller-supplied search description in place, for filtering an
 * export. The constructor places four boolean search boxes into empty panels, localises the
 * captions, fills the code page and locale lists, and sets which controls are enabled. The
 * designer-wired Load handler copies the search description into the controls through
 * FromSearchInfoToControl. The OK handler validates the input, writes it back through
 * FromControlToSearchInfo, and closes with DialogResult.OK only when every check passes. Several
 * CheckedChanged handlers keep the search boxes and groups enabled or disabled to match the option
 * checkboxes, and the constructor and the hex handler also call these handlers directly.
 */
using System;
using System.Windows.Forms;
using CommanderControlLib.Controls;

namespace CommanderControlLib.Forms
{ 
    public partial class ExportFiltersForm : Form
    {
        /// <summary>
        /// Created at field initialisation, so the boxes exist before the constructor body docks
        /// them into their placeholder panels. This box holds the main text expression.
        /// </summary>
        private BooleanSearchTextBox booleanSearchTextBox = new BooleanSearchTextBox();
        /// <summary>
        /// Holds the hex search. It starts disabled and becomes enabled only while
        /// checkBoxSearchHex is checked.
        /// </summary>
        private BooleanSearchHexBox booleanSearchHexBox = new BooleanSearchHexBox();
        /// <summary>
        /// Holds the sender filter expression. It is enabled only while cbNEMX_SenderFromFilter is
        /// checked, and buttonOK_Click uses that enabled state to decide whether a sender filter is
        /// active.
        /// </summary>
        private BooleanSearchTextBox booleanSearchTextBoxSender = new BooleanSearchTextBox();
        /// <summary>
        /// Holds the recipient filter expression. It is enabled while any of the To, Cc and Bcc
        /// filter checkboxes is checked.
        /// </summary>
        private BooleanSearchTextBox booleanSearchTextBoxRec = new BooleanSearchTextBox();
        /// <summary>
        /// Holds the nine search-scope checkboxes that AnyWhereCheck scans when "anywhere" is off.
        /// </summary>
        private CheckBox[] sourceCheckArray;
        /// <summary>
        /// Holds the eight From and To date pickers that DatesCheck and wrongDateCheck inspect.
        /// </summary>
        private DateTimePicker[] dateTimesArray;
        /// <summary>
        /// This is the object passed by the caller. The form reads it on Load and assigns the
        /// user's choices back into its fields on OK, so the caller sees the result through this
        /// same reference.
        /// </summary>
        P2CModel.Tasks.Helpers.SearchInfo searchInfo;

        public ExportFiltersForm(P2CModel.Tasks.Helpers.SearchInfo searchInfo)
        {
            // Stored before InitializeComponent, because the Load handler wired by the designer
            // reads it.
            this.searchInfo = searchInfo;
            InitializeComponent();
            Icon = Common.ImageKeeper.GetIcon("export");

            this.Text = Common.ResourceManager.GetHeader("ExportFiltersForm.Title");
            this.buttonOK.Text = Common.ResourceManager.GetHeader("OK");
            this.buttonCancel.Text = Common.ResourceManager.GetHeader("Cancel");

            // The designer leaves these panels empty, and each boolean box is docked to fill its
            // panel.
            booleanSearchTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            panelForSearchText.SuspendLayout();
            panelForSearchText.Controls.Add(booleanSearchTextBox);
            panelForSearchText.ResumeLayout();

            booleanSearchHexBox.Dock = System.Windows.Forms.DockStyle.Fill;
            booleanSearchHexBox.Enabled = false;
            panelForSearchHex.SuspendLayout();
            panelForSearchHex.Controls.Add(booleanSearchHexBox);
            panelForSearchHex.ResumeLayout();

            booleanSearchTextBoxSender.Dock = System.Windows.Forms.DockStyle.Fill;
            panelNEMX_Sender.SuspendLayout();
            panelNEMX_Sender.Controls.Add(booleanSearchTextBoxSender);
            panelNEMX_Sender.ResumeLayout();

            booleanSearchTextBoxRec.Dock = System.Windows.Forms.DockStyle.Fill;
            panelNEMX_Rec.SuspendLayout();
            panelNEMX_Rec.Controls.Add(booleanSearchTextBoxRec);
            panelNEMX_Rec.ResumeLayout();

            // Fills the lists before Load runs, so FromSearchInfoToControl can select a stored
            // code page or locale among them.
            RefillCodePages();
            RefillLocales();

            // Applies the same configured length limit to all four search boxes.
            int len = Common.Config.SearchFieldMaxLength;
            booleanSearchTextBox.MaxLength = len;
            booleanSearchHexBox.MaxLength = len;
            booleanSearchTextBoxSender.MaxLength = len;
            booleanSearchTextBoxRec.MaxLength = len;
            booleanSearchHexBox.MaxLength = len;

            // Each caption is looked up by the control's Name property, not by its field name. For
            // example, the dates tab page's Name is "tabPage1", so its key is
            // "SearchControl.tabPage1".
            GetHeaderFromResources(new Control[]
            {
                tabPageCommon, 
                labelSearchText,
                labelLocale,
                labelCodePage,
                checkBoxSearchHex,
                cbWholeWord,
                cbMatchCase,
                groupBoxEncodings,
                buttonLoadWords,

                tabPageNEMX,
                tabPageNEMX_SearchScope,
                tabPageNEMX_FilterByDates,
                checkBoxNEMX_Anywhere,
                groupBoxNEMX_FilterTextScope,
                groupBoxNEMX_SenderAndRec,
                cbNEMX_AttFileName,
                cbNEMX_Body,
                cbNEMX_Headers,
                cbNEMX_RawHTML,
                cbNEMX_Subject,
                cbNEMX_SenderFrom,
                cbNEMX_To,
                cbNEMX_Cc,
                cbNEMX_Bcc,
                cbNEMX_SenderFromFilter,
                cbNEMX_ToFilter,
                cbNEMX_CcFilter,
                cbNEMX_BccFilter,

                labelNEMX_CreatedBetween,
                labelNEMX_SendBetween,
                labelNEMX_ReceivedBetween,
                labelNEMX_DeletedBetween
            });

            // The order here does not matter, because AnyWhereCheck only asks whether any entry is
            // checked.
            sourceCheckArray = new CheckBox[]
            {
                cbNEMX_AttFileName,
                cbNEMX_Body,
                cbNEMX_Headers,
                cbNEMX_RawHTML,
                cbNEMX_Subject,
                cbNEMX_SenderFrom,
                cbNEMX_To,
                cbNEMX_Cc,
                cbNEMX_Bcc
            };

            dateTimesArray = new DateTimePicker[]
            {
                dtpNEMX_CreatedFrom,
                dtpNEMX_CreatedTo,
                dtpNEMX_DeletedFrom,
                dtpNEMX_DeletedTo,
                dtpNEMX_ReceivedFrom,
                dtpNEMX_ReceivedTo,
                dtpNEMX_SendFrom,
                dtpNEMX_SendTo
            };

            // Calls the handlers directly to bring the enabled states in line with the designer
            // defaults. "Anywhere" starts checked, so the scope group starts disabled, and all
            // filter checkboxes start unchecked, so the sender and recipient boxes start disabled.
            checkBoxNEMX_Anywhere_CheckedChanged(this, null);
            cbNEMX_SenderFrom_CheckedChanged(this, null);
            cbNEMX_Rec_CheckedChanged(this, null);
            // The encodings group stays disabled whatever the hex setting is.
            groupBoxEncodings.Enabled = false;
            Common.SetCommonFormOptions(this);
        }

        /// <summary>
        /// Loading runs here rather than in the constructor. Setting Checked on the checkboxes
        /// raises their CheckedChanged handlers, which update the enabled states as the values
        /// load.
        /// </summary>
        private void ExportFiltersForm_Load(object sender, EventArgs e)
        {
            try
            {
                FromSearchInfoToControl();
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        /// <summary>
        /// Checks run in a fixed order: date ranges first, then the sender and recipient filters,
        /// then a check that at least one criterion exists, then scope and expression checks for
        /// text searches. Any failure shows a warning and returns, which leaves the dialog open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Counts as a date filter if any of the eight pickers is checked.
                bool datesFilter = DatesCheck();
                if (datesFilter)
                {
                    // An inverted range is refused only when a date filter is active.
                    if (wrongDateCheck())
                    {
                        MessageBox.Show(this, Common.ResourceManager.GetMessage("SearchControl.WrongDatePeriod"), Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                // A filter counts as active exactly when its box is enabled, which is driven by
                // the filter checkboxes.
                bool senderFilter = booleanSearchTextBoxSender.Enabled;
                bool recFilter = booleanSearchTextBoxRec.Enabled;

                // Each failure switches to the NEMX search-scope tab and focuses the box, so the
                // user lands on the field at fault.
                if (senderFilter)
                {
                    if (booleanSearchTextBoxSender.Text == "")
                    {
                        tabControl.SelectedTab = tabPageNEMX;
                        tabControlNEMX.SelectedTab = tabPageNEMX_SearchScope;
                        MessageBox.Show(this, Common.ResourceManager.GetMessage("SearchControl.SenderFieldBlank"), Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        booleanSearchTextBoxSender.Focus();
                        return;
                    }
                    // Valid belongs to BooleanSearchTextBox. For an invalid expression,
                    // ShowToolTip is called after the message box closes.
                    if (!booleanSearchTextBoxSender.Valid)
                    {
                        tabControl.SelectedTab = tabPageNEMX;
                        tabControlNEMX.SelectedTab = tabPageNEMX_SearchScope;
                        MessageBox.Show(this, Common.ResourceManager.GetMessage("SearchControl.ExpressionNotValid"), Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        booleanSearchTextBoxSender.Focus();
                        booleanSearchTextBoxSender.ShowToolTip();
                        return;
                    }
                }
                if (recFilter)
                {
                    if (booleanSearchTextBoxRec.Text == "")
                    {
                        tabControl.SelectedTab = tabPageNEMX;
                        tabControlNEMX.SelectedTab = tabPageNEMX_SearchScope;
                        MessageBox.Show(this, Common.ResourceManager.GetMessage("SearchControl.RecFieldBlank"), Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        booleanSearchTextBoxRec.Focus();
                        return;
                    }
                    if (!booleanSearchTextBoxRec.Valid)
                    {
                        tabControl.SelectedTab = tabPageNEMX;
                        tabControlNEMX.SelectedTab = tabPageNEMX_SearchScope;
                        MessageBox.Show(this, Common.ResourceManager.GetMessage("SearchControl.ExpressionNotValid"), Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        booleanSearchTextBoxRec.Focus();
                        booleanSearchTextBoxRec.ShowToolTip();
                        return;
                    }
                }
                // Writes into searchInfo before the remaining checks. If a later check returns,
                // searchInfo has still been changed, although the dialog result is not OK.
                FromControlToSearchInfo();
                // For a text search, SearchData holds the UTF-16 bytes of the text box, so an
                // empty box gives a zero-length array and hasSearch is false.
                bool hasSearch = searchInfo.SearchData != null && searchInfo.SearchData.Length > 0;
                // Refuses a dialog that specifies nothing: no search data, no checked date picker
                // and no active sender or recipient filter.
                if (!hasSearch && !datesFilter && !senderFilter && !recFilter)
                {
                    MessageBox.Show(this, Common.ResourceManager.GetMessage("SearchControl.NoDataForFiltering"), Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Hex searches skip these checks, because the scope controls are disabled in hex
                // mode.
                if (hasSearch && searchInfo.SearchTypeNative != P2CModel.Tasks.Helpers.SearchTypesNativeEnum.SearchTypeNativeHex)
                {
                    // With "anywhere" unchecked, at least one of the nine scope checkboxes must be
                    // set.
                    if (!AnyWhereCheck())
                    {
                        tabControl.SelectedTab = tabPageNEMX;
                        tabControlNEMX.SelectedTab = tabPageNEMX_SearchScope;
                        MessageBox.Show(this, Common.ResourceManager.GetMessage("SearchControl.NoSearchScopeSelected"), Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // This expression is checked only when the text box is non-empty. An empty
                    // text box with no other criteria was already refused above.
                    if (booleanSearchTextBox.Text != "" && !booleanSearchTextBox.Valid)
                    {
                        tabControl.SelectedTab = tabPageCommon;
                        MessageBox.Show(this, Common.ResourceManager.GetMessage("SearchControl.ExpressionNotValid"), Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);       
                        booleanSearchTextBox.Focus();
                        booleanSearchTextBox.ShowToolTip();
                        return;
                    }
                }
               
                // Setting DialogResult before Close makes ShowDialog return OK to the caller.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        /// <summary>
        /// Hex mode and text mode exclude each other. The hex box is enabled while the text box,
        /// the word-list loader and the case and whole-word options are disabled, and the other way
        /// round.
        /// </summary>
        private void checkBoxSearchHex_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                bool hex = checkBoxSearchHex.Checked;
                booleanSearchHexBox.Enabled = hex;
                booleanSearchTextBox.Enabled = !hex;
                buttonLoadWords.Enabled = !hex;
                cbMatchCase.Enabled = !hex;
                cbWholeWord.Enabled = !hex;
                if (hex)
                {
                    // The scope controls only apply to text searches, so hex mode disables both
                    // the "anywhere" box and the scope group.
                    checkBoxNEMX_Anywhere.Enabled = false;
                    groupBoxNEMX_FilterTextScope.Enabled = false;
                }
                else
                {
                    checkBoxNEMX_Anywhere.Enabled = true;
                    // Leaving hex mode re-applies the "anywhere" rule, so the scope group becomes
                    // enabled only if "anywhere" is unchecked.
                    checkBoxNEMX_Anywhere_CheckedChanged(this, null);
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void buttonBrowseCodePage_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the options dialog for code pages only. The list is rebuilt only if that
                // dialog returns OK, and rebuilding selects the first entry again.
                OptionsForm form = new OptionsForm(new[] { Options.CodePage });
                if (form.ShowDialog(this) == DialogResult.OK)
                    RefillCodePages();
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void buttonBrowseLocale_Click(object sender, EventArgs e)
        {
            try
            {
                // Works the same way for locales: rebuild on OK only, then select the first entry.
                OptionsForm form = new OptionsForm(new[] { Options.Locale });
                if (form.ShowDialog(this) == DialogResult.OK)
                    RefillLocales();
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void buttonLoadWords_Click(object sender, EventArgs e)
        {
            try
            {
                // SearchControl.LoadWords receives this form and the main text box, so any loaded
                // words go into that box.
                SearchControl.LoadWords(this, booleanSearchTextBox);
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void checkBoxNEMX_Anywhere_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // When "anywhere" is checked, the individual scope checkboxes are greyed out.
                // Their checked states are kept.
                groupBoxNEMX_FilterTextScope.Enabled = !checkBoxNEMX_Anywhere.Checked;
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void cbNEMX_SenderFrom_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                booleanSearchTextBoxSender.Enabled = cbNEMX_SenderFromFilter.Checked;
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        /// <summary>
        /// This handler is shared by the To, Cc and Bcc filter checkboxes. The recipient box is
        /// enabled if any one of them is checked.
        /// </summary>
        private void cbNEMX_Rec_CheckedChanged(object sender, EventArgs e)
        { 
            try
            {
                booleanSearchTextBoxRec.Enabled = cbNEMX_ToFilter.Checked || cbNEMX_CcFilter.Checked || cbNEMX_BccFilter.Checked;
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        #region Методы

        /// <summary>
        /// Hex mode writes only the search type and hex bytes. The case, whole-word, code page,
        /// locale and scope fields keep their previous values in that mode.
        /// </summary>
        private void FromControlToSearchInfo()
        {
            if (checkBoxSearchHex.Checked)
                searchInfo.SearchTypeNative = P2CModel.Tasks.Helpers.SearchTypesNativeEnum.SearchTypeNativeHex;
            else
                searchInfo.SearchTypeNative = P2CModel.Tasks.Helpers.SearchTypesNativeEnum.SearchTypeNativeText;            
               
            if (checkBoxSearchHex.Checked)
                searchInfo.SearchData = booleanSearchHexBox.HexData;
            else
            {    
                // Encoding.Unicode is UTF-16 little-endian, so "ab" becomes four bytes.
                searchInfo.SearchData = System.Text.Encoding.Unicode.GetBytes(booleanSearchTextBox.Text);
                searchInfo.WholeWord = cbWholeWord.Checked;
                searchInfo.MatchCase = cbMatchCase.Checked;
                // These take the combo boxes' displayed text, which is empty when the list has no
                // items.
                searchInfo.CodePage = comboBoxCodePage.Text;
                searchInfo.Locale = comboBoxLocale.Text;
                searchInfo.NEMXParams.NEMX_Anywhere = checkBoxNEMX_Anywhere.Checked;
                // The individual scope flags are written only when "anywhere" is off. Otherwise
                // their earlier values remain in NEMXParams.
                if (!checkBoxNEMX_Anywhere.Checked)
                {
                    searchInfo.NEMXParams.NEMX_Subject  = cbNEMX_Subject.Checked;
                    searchInfo.NEMXParams.NEMX_Body = cbNEMX_Body.Checked;
                    searchInfo.NEMXParams.NEMX_Headers  = cbNEMX_Headers.Checked;
                    searchInfo.NEMXParams.NEMX_RawHTML = cbNEMX_RawHTML.Checked;
                    searchInfo.NEMXParams.NEMX_AttachmentsFileName = cbNEMX_AttFileName.Checked;
                    searchInfo.NEMXParams.NEMX_Sender = cbNEMX_SenderFrom.Checked;
                    searchInfo.NEMXParams.NEMX_RecTo = cbNEMX_To.Checked;
                    searchInfo.NEMXParams.NEMX_RecCc = cbNEMX_Cc.Checked;
                    searchInfo.NEMXParams.NEMX_RecBcc = cbNEMX_Bcc.Checked;
                }
            }
            // The filter flags are written in both text and hex mode.
            searchInfo.NEMXParams.NEMX_RecToFilter = cbNEMX_ToFilter.Checked;
            searchInfo.NEMXParams.NEMX_RecCcFilter = cbNEMX_CcFilter.Checked;
            searchInfo.NEMXParams.NEMX_RecBccFilter = cbNEMX_BccFilter.Checked;
            searchInfo.NEMXParams.NEMX_SenderFilter = cbNEMX_SenderFromFilter.Checked;
            // The filter text is copied only while its box is enabled. Otherwise any earlier
            // filter data stays in searchInfo.
            if (booleanSearchTextBoxSender.Enabled)
                searchInfo.NEMXParams.NEMX_SenderFilterData = booleanSearchTextBoxSender.Text;
            if (booleanSearchTextBoxRec.Enabled)
                searchInfo.NEMXParams.NEMX_RecFilterData = booleanSearchTextBoxRec.Text;
            // Date filters come from the ExtendedSearchFilter control on the dates tab.
            searchInfo.NEMXParams.NEMX_dateTimeFilters = dateFilter.SearchFilters;
        }

        /// <summary>
        /// Copies searchInfo into the controls. Both search boxes are cleared first, so that null
        /// SearchData leaves them empty.
        /// </summary>
        private void FromSearchInfoToControl()
        {
            booleanSearchTextBox.Text = "";
            booleanSearchHexBox.Text = "";
            if (searchInfo.SearchData != null)
            {
                if (searchInfo.SearchTypeNative == P2CModel.Tasks.Helpers.SearchTypesNativeEnum.SearchTypeNativeHex)
                {
                    // Hex searches restore from the raw bytes and clear the case and whole-word
                    // options.
                    booleanSearchHexBox.HexData = searchInfo.SearchData;
                    booleanSearchHexBox.HideToolTip();
                    booleanSearchHexBox.Focus();
                    cbMatchCase.Checked = false;
                    cbWholeWord.Checked = false;
                }
                else
                {   
                    // A stored code page or locale is added to the configured selection, and the
                    // list is rebuilt only when AddCodePageToSelected or AddLocaleToSelected
                    // returns true.
                    if (searchInfo.CodePage != "" && Common.Config.AddCodePageToSelected(searchInfo.CodePage, false))
                        RefillCodePages();
                    if (searchInfo.Locale != "" && Common.Config.AddLocaleToSelected(searchInfo.Locale, false))
                        RefillLocales();     
                    // Text is restored from SearchString, not from the SearchData bytes.
                    booleanSearchTextBox.Text = searchInfo.SearchString;
                    booleanSearchTextBox.HideToolTip();
                    booleanSearchTextBox.Focus();
                    cbMatchCase.Checked = searchInfo.MatchCase;
                    cbWholeWord.Checked = searchInfo.WholeWord;
                }
            }

            // Selects the entry equal to the stored value, compared by exact string. If nothing
            // matches, the selection that RefillCodePages made stays.
            foreach (string item in comboBoxCodePage.Items)
                if (item == searchInfo.CodePage)
                {
                    comboBoxCodePage.SelectedItem = item;
                    break;
                }

            foreach (string item in comboBoxLocale.Items)
                if (item == searchInfo.Locale)
                {
                    comboBoxLocale.SelectedItem = item;
                    break;
                }

            // Collapses the combo boxes' text selection to the start.
            comboBoxCodePage.Select(0, 0);
            comboBoxLocale.Select(0, 0);

            // Setting this raises checkBoxSearchHex_CheckedChanged when the value changes, which
            // updates the enabled states.
            checkBoxSearchHex.Checked = searchInfo.SearchTypeNative == P2CModel.Tasks.Helpers.SearchTypesNativeEnum.SearchTypeNativeHex;

            checkBoxNEMX_Anywhere.Checked = searchInfo.NEMXParams.NEMX_Anywhere;
            // A scope box is shown checked only if its flag is set and "anywhere" is off. The
            // sender and recipient scope boxes are restored without that condition.
            cbNEMX_Subject.Checked = searchInfo.NEMXParams.NEMX_Subject && !searchInfo.NEMXParams.NEMX_Anywhere;
            cbNEMX_Body.Checked = searchInfo.NEMXParams.NEMX_Body && !searchInfo.NEMXParams.NEMX_Anywhere;
            cbNEMX_Headers.Checked = searchInfo.NEMXParams.NEMX_Headers && !searchInfo.NEMXParams.NEMX_Anywhere;
            cbNEMX_RawHTML.Checked = searchInfo.NEMXParams.NEMX_RawHTML && !searchInfo.NEMXParams.NEMX_Anywhere;
            cbNEMX_AttFileName.Checked = searchInfo.NEMXParams.NEMX_AttachmentsFileName && !searchInfo.NEMXParams.NEMX_Anywhere; 
            cbNEMX_SenderFrom.Checked = searchInfo.NEMXParams.NEMX_Sender;
            cbNEMX_To.Checked = searchInfo.NEMXParams.NEMX_RecTo;
            cbNEMX_Cc.Checked = searchInfo.NEMXParams.NEMX_RecCc;
            cbNEMX_Bcc.Checked = searchInfo.NEMXParams.NEMX_RecBcc;
            // Setting the filter checkboxes raises their handlers, which enable the matching boxes
            // before their text is filled in.
            cbNEMX_SenderFromFilter.Checked = searchInfo.NEMXParams.NEMX_SenderFilter;
            booleanSearchTextBoxSender.Text = searchInfo.NEMXParams.NEMX_SenderFilterData;
            booleanSearchTextBoxSender.HideToolTip();
            cbNEMX_ToFilter.Checked = searchInfo.NEMXParams.NEMX_RecToFilter;
            cbNEMX_CcFilter.Checked = searchInfo.NEMXParams.NEMX_RecCcFilter;
            cbNEMX_BccFilter.Checked = searchInfo.NEMXParams.NEMX_RecBccFilter;
            booleanSearchTextBoxRec.Text = searchInfo.NEMXParams.NEMX_RecFilterData;
            booleanSearchTextBoxRec.HideToolTip();
        }

        private void SyncDate(long time, DateTimePicker dateTimePicker)
        {
            if (time > 0L)
            {
                dateTimePicker.Value = DateTime.FromFileTimeUtc(time);
                dateTimePicker.Checked = true;
            }
            else
            {
                dateTimePicker.Value = DateTime.Now;
                dateTimePicker.Checked = false;
            }
        }

        /// <summary>
        /// Each key is "SearchControl." followed by the control's Name, for example
        /// "SearchControl.cbNEMX_Body".
        /// </summary>
        private void GetHeaderFromResources(Control[] controls)
        {
            foreach (Control control in controls)
                control.Text = Common.Model.ResourceManager.GetHeader("SearchControl." + control.Name);
        }

        /// <summary>
        /// Rebuilds the list from the configured code pages and selects the first entry. An empty
        /// configuration leaves no selection and empty text.
        /// </summary>
        private void RefillCodePages()
        {
            comboBoxCodePage.Items.Clear();
            foreach (string s in Common.Config.SelectedCodePages)
                comboBoxCodePage.Items.Add(s);
            if (comboBoxCodePage.Items.Count > 0)
                comboBoxCodePage.SelectedIndex = 0;
        }

        /// <summary>
        /// Does the same for the configured locales.
        /// </summary>
        private void RefillLocales()
        {
            comboBoxLocale.Items.Clear();
            foreach (string s in Common.Config.SelectedLocales)
                comboBoxLocale.Items.Add(s);
            if (comboBoxLocale.Items.Count > 0)
                comboBoxLocale.SelectedIndex = 0;
        }

        private long ReadDate(DateTimePicker dateTimePicker)
        {
            if (dateTimePicker.Checked)
                return dateTimePicker.Value.ToFileTimeUtc();
            else
                return 0;
        }

       

        /// <summary>
        /// Returns true when "anywhere" is checked, or when at least one of the nine scope
        /// checkboxes in sourceCheckArray is checked. Otherwise it returns false.
        /// </summary>
        private bool AnyWhereCheck() 
        {
            if (!checkBoxNEMX_Anywhere.Checked) //если выбрана кнопка "Везде", то это проверка не выполняется 
            {
                for (int i = 0; i < sourceCheckArray.Length; i++)
                {
                    if (sourceCheckArray[i].Checked) //вернем тру при при первом найденном checked
                    {
                        return true;
                    }
                }
            }
            else
            {
                return true;
            }
            return false; //все чекбоксы не активны
        }

        /// <summary>
        /// Returns true as soon as any picker in dateTimesArray has its checkbox ticked.
        /// </summary>
        private bool DatesCheck()
        {
            for (int i = 0; i < dateTimesArray.Length; i++)
            {
                if (dateTimesArray[i].Checked)
                {
                    return true;
                }
            }
            return false;
        }
     
        /// <summary>
        /// A pair counts as wrong only if both ends are checked and From is later than To. Equal
        /// values pass, and a pair with one end unchecked is open-ended and never wrong.
        /// </summary>
        private bool wrongDateCheck()
        {

            if (dtpNEMX_CreatedFrom.Checked && dtpNEMX_CreatedTo.Checked && dtpNEMX_CreatedFrom.Value > dtpNEMX_CreatedTo.Value)
                return true;
            if (dtpNEMX_DeletedFrom.Checked && dtpNEMX_DeletedTo.Checked && dtpNEMX_DeletedFrom.Value > dtpNEMX_DeletedTo.Value)
                return true;
            if (dtpNEMX_ReceivedFrom.Checked && dtpNEMX_ReceivedTo.Checked && dtpNEMX_ReceivedFrom.Value > dtpNEMX_ReceivedTo.Value)
                return true;
            if (dtpNEMX_SendFrom.Checked && dtpNEMX_SendTo.Checked && dtpNEMX_SendFrom.Value > dtpNEMX_SendTo.Value)
                return true;

            return false;
        }
        #endregion
    }
}

/*
 * Exposes fixed text entries as static read-only string properties, each fetching one hard-coded
 * key through the class's ResourceManager with resourceCulture as the culture argument. Nothing is
 * cached or computed here, so every read performs a fresh lookup and returns whatever that lookup
 * yields at that moment. Keys are grouped by dotted prefixes for wizard pages, forms and
 * search-control tabs. Each property name is its key with every dot turned into an underscore. The
 * properties share only those two class members, so they can be read in any order and need no
 * setup call of their own.
 */
namespace P2CModel.Resources {
    internal partial class HeaderResources_EN {

        /// <summary>
        /// The key shows the naming rule: "SearchWizard.OutputPage.cbSaveHierarchy.toolTip" becomes
        /// the property name by replacing its three dots with underscores. The getter adds no null
        /// check, default text or formatting, so callers receive exactly what the lookup returns.
        /// </summary>
        internal static string SearchWizard_OutputPage_cbSaveHierarchy_toolTip {
            get {
                // resourceCulture is read each time this getter runs rather than captured once. A
                // different value seen by a later read therefore selects a different translation
                // without any other change here.
                return ResourceManager.GetString("SearchWizard.OutputPage.cbSaveHierarchy.toolTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// The bare label key and the ".toolTip" key below are separate entries looked up
        /// independently. A missing tooltip entry does not fall back to this label text inside this
        /// class.
        /// </summary>
        internal static string SearchWizard_OutputPage_cbSeparateFiles {
            get {
                return ResourceManager.GetString("SearchWizard.OutputPage.cbSeparateFiles", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every tooltip accessor in this file, this one repeats the parent key and appends
        /// the segment ".toolTip". Renaming the parent control's segment therefore means updating
        /// both keys and both properties together.
        /// </summary>
        internal static string SearchWizard_OutputPage_cbSeparateFiles_toolTip {
            get {
                return ResourceManager.GetString("SearchWizard.OutputPage.cbSeparateFiles.toolTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// The three gb-prefixed OutputPage keys are plain lookups with no link between them. Each
        /// one can be renamed or removed alone, as long as the stored entry's key changes in step.
        /// </summary>
        internal static string SearchWizard_OutputPage_gbDestination {
            get {
                return ResourceManager.GetString("SearchWizard.OutputPage.gbDestination", resourceCulture);
            }
        }
        
        internal static string SearchWizard_OutputPage_gbExportOptions {
            get {
                return ResourceManager.GetString("SearchWizard.OutputPage.gbExportOptions", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key string must match the stored entry exactly, including the mixed-case segment
        /// "gbOutputFormat". Nothing here normalises case before the lookup.
        /// </summary>
        internal static string SearchWizard_OutputPage_gbOutputFormat {
            get {
                return ResourceManager.GetString("SearchWizard.OutputPage.gbOutputFormat", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each of the four wizard pages in this file has both a HeaderText key and a HeaderTitle
        /// key. They are distinct entries, so a page can show different wording for each.
        /// </summary>
        internal static string SearchWizard_OutputPage_HeaderText {
            get {
                return ResourceManager.GetString("SearchWizard.OutputPage.HeaderText", resourceCulture);
            }
        }
        
        internal static string SearchWizard_OutputPage_HeaderTitle {
            get {
                return ResourceManager.GetString("SearchWizard.OutputPage.HeaderTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key reuses the page prefix "SearchWizard.OutputPage." with a final segment also used
        /// by other pages. Only the full dotted string tells the entries apart, so copying an
        /// accessor means changing the page segment as well.
        /// </summary>
        internal static string SearchWizard_OutputPage_ListViewItemText {
            get {
                return ResourceManager.GetString("SearchWizard.OutputPage.ListViewItemText", resourceCulture);
            }
        }
        
        /// <summary>
        /// The ProcessingPage accessors follow the same one-key-per-property pattern. The getter
        /// itself has no page-specific logic.
        /// </summary>
        internal static string SearchWizard_ProcessingPage_HeaderText {
            get {
                return ResourceManager.GetString("SearchWizard.ProcessingPage.HeaderText", resourceCulture);
            }
        }
        
        internal static string SearchWizard_ProcessingPage_HeaderTitle {
            get {
                return ResourceManager.GetString("SearchWizard.ProcessingPage.HeaderTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// HideDetails and the ShowDetails key below are looked up independently. Nothing in this
        /// class pairs them, so keeping the two texts consistent is up to the stored entries.
        /// </summary>
        internal static string SearchWizard_ProcessingPage_HideDetails {
            get {
                return ResourceManager.GetString("SearchWizard.ProcessingPage.HideDetails", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is a single lookup with no arguments. If the stored text has placeholders, filling
        /// them happens outside this getter, which returns the raw string unchanged.
        /// </summary>
        internal static string SearchWizard_ProcessingPage_lbElapsedText {
            get {
                return ResourceManager.GetString("SearchWizard.ProcessingPage.lbElapsedText", resourceCulture);
            }
        }
        
        internal static string SearchWizard_ProcessingPage_ShowDetails {
            get {
                return ResourceManager.GetString("SearchWizard.ProcessingPage.ShowDetails", resourceCulture);
            }
        }
        
        /// <summary>
        /// The SourcePage button keys share the prefix "SearchWizard.SourcePage.bt". Each still
        /// needs its own stored entry, because the lookup uses the full string.
        /// </summary>
        internal static string SearchWizard_SourcePage_btAddFile {
            get {
                return ResourceManager.GetString("SearchWizard.SourcePage.btAddFile", resourceCulture);
            }
        }
        
        internal static string SearchWizard_SourcePage_btAddFolder {
            get {
                return ResourceManager.GetString("SearchWizard.SourcePage.btAddFolder", resourceCulture);
            }
        }
        
        /// <summary>
        /// The folder button has a tooltip entry alongside its label entry. The two keys differ
        /// only by the trailing ".toolTip" segment.
        /// </summary>
        internal static string SearchWizard_SourcePage_btAddFolder_toolTip {
            get {
                return ResourceManager.GetString("SearchWizard.SourcePage.btAddFolder.toolTip", resourceCulture);
            }
        }
        
        internal static string SearchWizard_SourcePage_btRemove {
            get {
                return ResourceManager.GetString("SearchWizard.SourcePage.btRemove", resourceCulture);
            }
        }
        
        /// <summary>
        /// cbAutoDetect and its tooltip follow the label-plus-tooltip pattern. Both getters call
        /// the lookup directly, with no shared helper between them.
        /// </summary>
        internal static string SearchWizard_SourcePage_cbAutoDetect {
            get {
                return ResourceManager.GetString("SearchWizard.SourcePage.cbAutoDetect", resourceCulture);
            }
        }
        
        internal static string SearchWizard_SourcePage_cbAutoDetect_toolTip {
            get {
                return ResourceManager.GetString("SearchWizard.SourcePage.cbAutoDetect.toolTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// cbRecursive and its tooltip are two separate lookups. Reading one does not load or cache
        /// the other.
        /// </summary>
        internal static string SearchWizard_SourcePage_cbRecursive {
            get {
                return ResourceManager.GetString("SearchWizard.SourcePage.cbRecursive", resourceCulture);
            }
        }
        
        internal static string SearchWizard_SourcePage_cbRecursive_toolTip {
            get {
                return ResourceManager.GetString("SearchWizard.SourcePage.cbRecursive.toolTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// The two gb-prefixed SourcePage keys are independent entries, with the group segment as
        /// the last part of the key.
        /// </summary>
        internal static string SearchWizard_SourcePage_gbOpenOptions {
            get {
                return ResourceManager.GetString("SearchWizard.SourcePage.gbOpenOptions", resourceCulture);
            }
        }
        
        internal static string SearchWizard_SourcePage_gbSource {
            get {
                return ResourceManager.GetString("SearchWizard.SourcePage.gbSource", resourceCulture);
            }
        }
        
        /// <summary>
        /// The SourcePage header pair mirrors the other pages. Only the page segment differs
        /// between these keys and their OutputPage counterparts.
        /// </summary>
        internal static string SearchWizard_SourcePage_HeaderText {
            get {
                return ResourceManager.GetString("SearchWizard.SourcePage.HeaderText", resourceCulture);
            }
        }
        
        internal static string SearchWizard_SourcePage_HeaderTitle {
            get {
                return ResourceManager.GetString("SearchWizard.SourcePage.HeaderTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// The InputFormat keys carry underscores inside their last segment. The name-to-key rule
        /// therefore only goes one way: turning every underscore back into a dot would produce a
        /// wrong key. Only the underscores between segments correspond to dots.
        /// </summary>
        internal static string SearchWizard_SourcePage_InputFormat_aol_import {
            get {
                return ResourceManager.GetString("SearchWizard.SourcePage.InputFormat.aol_import", resourceCulture);
            }
        }
        
        /// <summary>
        /// The trailing segment "bat_plugin" is copied into the key unchanged, with its underscore.
        /// Only "SearchWizard", "SourcePage" and "InputFormat" are joined by dots.
        /// </summary>
        internal static string SearchWizard_SourcePage_InputFormat_bat_plugin {
            get {
                return ResourceManager.GetString("SearchWizard.SourcePage.InputFormat.bat_plugin", resourceCulture);
            }
        }
        
        internal static string SearchWizard_SourcePage_InputFormat_dbx_import {
            get {
                return ResourceManager.GetString("SearchWizard.SourcePage.InputFormat.dbx_import", resourceCulture);
            }
        }
        
        /// <summary>
        /// The segment "edb_2013_import" mixes letters, digits and underscores. It is matched
        /// literally, so the stored key must use the same spelling.
        /// </summary>
        internal static string SearchWizard_SourcePage_InputFormat_edb_2013_import {
            get {
                return ResourceManager.GetString("SearchWizard.SourcePage.InputFormat.edb_2013_import", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key differs from the one above only by the missing "_2013" part. The two are
        /// therefore separate entries, not variants resolved by the lookup.
        /// </summary>
        internal static string SearchWizard_SourcePage_InputFormat_edb_import {
            get {
                return ResourceManager.GetString("SearchWizard.SourcePage.InputFormat.edb_import", resourceCulture);
            }
        }
        
        internal static string SearchWizard_SourcePage_InputFormat_eml_plugin {
            get {
                return ResourceManager.GetString("SearchWizard.SourcePage.InputFormat.eml_plugin", resourceCulture);
            }
        }
        
        internal static string SearchWizard_SourcePage_InputFormat_emx_plugin {
            get {
                return ResourceManager.GetString("SearchWizard.SourcePage.InputFormat.emx_plugin", resourceCulture);
            }
        }
        
        internal static string SearchWizard_SourcePage_InputFormat_eudora_plugin {
            get {
                return ResourceManager.GetString("SearchWizard.SourcePage.InputFormat.eudora_plugin", resourceCulture);
            }
        }
        
        internal static string SearchWizard_SourcePage_InputFormat_gw_import {
            get {
                return ResourceManager.GetString("SearchWizard.SourcePage.InputFormat.gw_import", resourceCulture);
            }
        }
        
        /// <summary>
        /// In the key, "maildir_plugin" keeps its underscore, giving
        /// "SearchWizard.SourcePage.InputFormat.maildir_plugin" rather than a five-segment dotted
        /// key.
        /// </summary>
        internal static string SearchWizard_SourcePage_InputFormat_maildir_plugin {
            get {
                return ResourceManager.GetString("SearchWizard.SourcePage.InputFormat.maildir_plugin", resourceCulture);
            }
        }
        
        /// <summary>
        /// The final segment "nsf_import_new" has three underscore-joined parts. All of them stay
        /// literal in the key string.
        /// </summary>
        internal static string SearchWizard_SourcePage_InputFormat_nsf_import_new {
            get {
                return ResourceManager.GetString("SearchWizard.SourcePage.InputFormat.nsf_import_new", resourceCulture);
            }
        }
        
        internal static string SearchWizard_SourcePage_InputFormat_pst_import {
            get {
                return ResourceManager.GetString("SearchWizard.SourcePage.InputFormat.pst_import", resourceCulture);
            }
        }
        
        internal static string SearchWizard_SourcePage_InputFormat_thunderbird_plugin {
            get {
                return ResourceManager.GetString("SearchWizard.SourcePage.InputFormat.thunderbird_plugin", resourceCulture);
            }
        }
        
        /// <summary>
        /// "windows_mail_plugin" is the last InputFormat accessor in this file. Like the others, it
        /// is a fixed property, so a format identifier without an accessor here cannot be looked up
        /// through this class.
        /// </summary>
        internal static string SearchWizard_SourcePage_InputFormat_windows_mail_plugin {
            get {
                return ResourceManager.GetString("SearchWizard.SourcePage.InputFormat.windows_mail_plugin", resourceCulture);
            }
        }
        
        /// <summary>
        /// The note label on SourcePage is a plain lookup. Any line breaks or formatting come from
        /// the stored text, not from this getter.
        /// </summary>
        internal static string SearchWizard_SourcePage_lbNote {
            get {
                return ResourceManager.GetString("SearchWizard.SourcePage.lbNote", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the SourcePage counterpart of the ListViewItemText key used by other pages. The
        /// page segment is the only difference in the key.
        /// </summary>
        internal static string SearchWizard_SourcePage_ListViewItemText {
            get {
                return ResourceManager.GetString("SearchWizard.SourcePage.ListViewItemText", resourceCulture);
            }
        }
        
        /// <summary>
        /// The six TaskStatus keys share the prefix "SearchWizard.TaskStatus.". They are individual
        /// properties, not an indexed lookup, so a status value has to be mapped to one of these
        /// accessors by the caller.
        /// </summary>
        internal static string SearchWizard_TaskStatus_Done {
            get {
                return ResourceManager.GetString("SearchWizard.TaskStatus.Done", resourceCulture);
            }
        }
        
        internal static string SearchWizard_TaskStatus_Error {
            get {
                return ResourceManager.GetString("SearchWizard.TaskStatus.Error", resourceCulture);
            }
        }
        
        internal static string SearchWizard_TaskStatus_Preparing {
            get {
                return ResourceManager.GetString("SearchWizard.TaskStatus.Preparing", resourceCulture);
            }
        }
        
        internal static string SearchWizard_TaskStatus_Running {
            get {
                return ResourceManager.GetString("SearchWizard.TaskStatus.Running", resourceCulture);
            }
        }
        
        /// <summary>
        /// The property name and the key segment "SourceScaning" are spelled identically. A rename
        /// has to update the property, the key string and the stored entry together, or the lookup
        /// will not find the entry.
        /// </summary>
        internal static string SearchWizard_TaskStatus_SourceScaning {
            get {
                return ResourceManager.GetString("SearchWizard.TaskStatus.SourceScaning", resourceCulture);
            }
        }
        
        /// <summary>
        /// Warning is looked up like the other statuses. The getter holds no ordering or severity
        /// information; it only returns text.
        /// </summary>
        internal static string SearchWizard_TaskStatus_Warning {
            get {
                return ResourceManager.GetString("SearchWizard.TaskStatus.Warning", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key has just two segments, "SearchWizard.Title", so the property name has a single
        /// underscore.
        /// </summary>
        internal static string SearchWizard_Title {
            get {
                return ResourceManager.GetString("SearchWizard.Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// The WelcomePage accessors repeat the per-page key layout used above.
        /// </summary>
        internal static string SearchWizard_WelcomePage_cbShowWelcome {
            get {
                return ResourceManager.GetString("SearchWizard.WelcomePage.cbShowWelcome", resourceCulture);
            }
        }
        
        internal static string SearchWizard_WelcomePage_HeaderText {
            get {
                return ResourceManager.GetString("SearchWizard.WelcomePage.HeaderText", resourceCulture);
            }
        }
        
        internal static string SearchWizard_WelcomePage_HeaderTitle {
            get {
                return ResourceManager.GetString("SearchWizard.WelcomePage.HeaderTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// The welcome text label is fetched as one string. Any long or multi-line content lives
        /// entirely in the stored entry.
        /// </summary>
        internal static string SearchWizard_WelcomePage_lbWelcomeText {
            get {
                return ResourceManager.GetString("SearchWizard.WelcomePage.lbWelcomeText", resourceCulture);
            }
        }
        
        internal static string SearchWizard_WelcomePage_ListViewItemText {
            get {
                return ResourceManager.GetString("SearchWizard.WelcomePage.ListViewItemText", resourceCulture);
            }
        }

        /// <summary>
        /// SelectSourceForm keys use the form name as the first segment instead of the
        /// "SearchWizard." prefix. Two dotted parts give one underscore in the property name.
        /// </summary>
        internal static string SelectSourceForm_radioButtonFile {
            get {
                return ResourceManager.GetString("SelectSourceForm.radioButtonFile", resourceCulture);
            }
        }
        
        internal static string SelectSourceForm_radioButtonFolder {
            get {
                return ResourceManager.GetString("SelectSourceForm.radioButtonFolder", resourceCulture);
            }
        }
        
        internal static string SelectSourceForm_Title {
            get {
                return ResourceManager.GetString("SelectSourceForm.Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// SelectTypesGroupForm has only a Title accessor in this file. Its key follows the same
        /// "FormName.Title" shape as SelectSourceForm.
        /// </summary>
        internal static string SelectTypesGroupForm_Title {
            get {
                return ResourceManager.GetString("SelectTypesGroupForm.Title", resourceCulture);
            }
        }

        /// <summary>
        /// The key "SI_PropertySet" contains no dot at all, and its underscore belongs to the key
        /// itself. Reversing the naming rule would give "SI.PropertySet", which is not the key this
        /// getter requests.
        /// </summary>
        internal static string SI_PropertySet
        {
            get
            {
                return ResourceManager.GetString("SI_PropertySet", resourceCulture);
            }
        }
        
        /// <summary>
        /// The top-level key "SkipList" is a separate entry from the "SkipList."-prefixed keys
        /// below it. Sharing the prefix does not make this one a parent or default for them.
        /// </summary>
        internal static string SkipList {
            get {
                return ResourceManager.GetString("SkipList", resourceCulture);
            }
        }
        
        /// <summary>
        /// FolderItemSkipped and the FolderItemsSkipped key below are stored as two entries.
        /// Choosing between the singular and plural wording is left to the caller; this class does
        /// no counting.
        /// </summary>
        internal static string SkipList_FolderItemSkipped {
            get {
                return ResourceManager.GetString("SkipList.FolderItemSkipped", resourceCulture);
            }
        }
        
        internal static string SkipList_FolderItemsSkipped {
            get {
                return ResourceManager.GetString("SkipList.FolderItemsSkipped", resourceCulture);
            }
        }
        
        /// <summary>
        /// "SkipList.In" is a short standalone key. Any joining with other SkipList texts happens
        /// outside this class.
        /// </summary>
        internal static string SkipList_In {
            get {
                return ResourceManager.GetString("SkipList.In", resourceCulture);
            }
        }
        
        /// <summary>
        /// ItemSkipped and ItemsSkipped form another singular/plural pair of independent lookups.
        /// Both entries must exist for both forms to resolve.
        /// </summary>
        internal static string SkipList_ItemSkipped {
            get {
                return ResourceManager.GetString("SkipList.ItemSkipped", resourceCulture);
            }
        }
        
        internal static string SkipList_ItemsSkipped {
            get {
                return ResourceManager.GetString("SkipList.ItemsSkipped", resourceCulture);
            }
        }
        
        /// <summary>
        /// ItemsTotal comes before ItemTotal here only by position in the file. They are unrelated
        /// lookups, and their order has no effect.
        /// </summary>
        internal static string SkipList_ItemsTotal {
            get {
                return ResourceManager.GetString("SkipList.ItemsTotal", resourceCulture);
            }
        }
        
        internal static string SkipList_ItemTotal {
            get {
                return ResourceManager.GetString("SkipList.ItemTotal", resourceCulture);
            }
        }
        
        /// <summary>
        /// SkipListForm keys mix lower-case segments such as "cancelButton" with capitalised ones
        /// such as "SelectAll". The getters pass each key verbatim, so the stored entry must match
        /// that exact casing.
        /// </summary>
        internal static string SkipListForm_cancelButton {
            get {
                return ResourceManager.GetString("SkipListForm.cancelButton", resourceCulture);
            }
        }
        
        internal static string SkipListForm_caution {
            get {
                return ResourceManager.GetString("SkipListForm.caution", resourceCulture);
            }
        }
        
        /// <summary>
        /// "SkipListForm.date" and the neighbouring lower-case keys are simple labels fetched one
        /// by one. Nothing here formats dates or values.
        /// </summary>
        internal static string SkipListForm_date {
            get {
                return ResourceManager.GetString("SkipListForm.date", resourceCulture);
            }
        }
        
        internal static string SkipListForm_evidenceName {
            get {
                return ResourceManager.GetString("SkipListForm.evidenceName", resourceCulture);
            }
        }
        
        internal static string SkipListForm_okButton {
            get {
                return ResourceManager.GetString("SkipListForm.okButton", resourceCulture);
            }
        }
        
        internal static string SkipListForm_removeButton {
            get {
                return ResourceManager.GetString("SkipListForm.removeButton", resourceCulture);
            }
        }
        
        /// <summary>
        /// SelectAll and UnselectAll are capitalised, unlike the lower-case button keys around
        /// them. Both keys are copied exactly into their lookups.
        /// </summary>
        internal static string SkipListForm_SelectAll {
            get {
                return ResourceManager.GetString("SkipListForm.SelectAll", resourceCulture);
            }
        }
        
        /// <summary>
        /// The three storage-prefixed keys (storageId, storageName, storageType) differ only in
        /// their final segment, with no shared lookup between them.
        /// </summary>
        internal static string SkipListForm_storageId {
            get {
                return ResourceManager.GetString("SkipListForm.storageId", resourceCulture);
            }
        }
        
        internal static string SkipListForm_storageName {
            get {
                return ResourceManager.GetString("SkipListForm.storageName", resourceCulture);
            }
        }
        
        internal static string SkipListForm_storageType {
            get {
                return ResourceManager.GetString("SkipListForm.storageType", resourceCulture);
            }
        }
        
        internal static string SkipListForm_Title {
            get {
                return ResourceManager.GetString("SkipListForm.Title", resourceCulture);
            }
        }
        
        internal static string SkipListForm_type {
            get {
                return ResourceManager.GetString("SkipListForm.type", resourceCulture);
            }
        }
        
        internal static string SkipListForm_UnselectAll {
            get {
                return ResourceManager.GetString("SkipListForm.UnselectAll", resourceCulture);
            }
        }
        
        /// <summary>
        /// SQLiteSettingsForm has a checkbox key and a title key. Both are passed unchanged,
        /// including the upper-case letters in the form segment.
        /// </summary>
        internal static string SQLiteSettingsForm_checkBoxRowMode {
            get {
                return ResourceManager.GetString("SQLiteSettingsForm.checkBoxRowMode", resourceCulture);
            }
        }
        
        internal static string SQLiteSettingsForm_Title {
            get {
                return ResourceManager.GetString("SQLiteSettingsForm.Title", resourceCulture);
            }
        }

        /// <summary>
        /// The RegExTemplatesControl keys add a third level, "SrhCtl.RegExTemplatesControl.",
        /// before the element name. The property name gets one underscore for each of those dots.
        /// </summary>
        internal static string SrhCtl_RegExTemplatesControl_btnCancel {
            get {
                return ResourceManager.GetString("SrhCtl.RegExTemplatesControl.btnCancel", resourceCulture);
            }
        }

        internal static string SrhCtl_RegExTemplatesControl_btnOk {
            get {
                return ResourceManager.GetString("SrhCtl.RegExTemplatesControl.btnOk", resourceCulture);
            }
        }

        /// <summary>
        /// The two contextMenuStrip keys are separate entries for separate menu texts. The getter
        /// does not build them from a shared prefix at run time; each full key is a literal.
        /// </summary>
        internal static string SrhCtl_RegExTemplatesControl_contextMenuStripCopyTemplate {
            get {
                return ResourceManager.GetString("SrhCtl.RegExTemplatesControl.contextMenuStripCopyTemplate", resourceCulture);
            }
        }

        internal static string SrhCtl_RegExTemplatesControl_contextMenuStripNewTemplate {
            get {
                return ResourceManager.GetString("SrhCtl.RegExTemplatesControl.contextMenuStripNewTemplate", resourceCulture);
            }
        }

        /// <summary>
        /// labDescriptionEnterTemplate and labDescriptionSelectTemplate differ only in the middle
        /// word. A caller picks the one it needs; nothing here switches between them.
        /// </summary>
        internal static string SrhCtl_RegExTemplatesControl_labDescriptionEnterTemplate {
            get {
                return ResourceManager.GetString("SrhCtl.RegExTemplatesControl.labDescriptionEnterTemplate", resourceCulture);
            }
        }

        internal static string SrhCtl_RegExTemplatesControl_labDescriptionSelectTemplate {
            get {
                return ResourceManager.GetString("SrhCtl.RegExTemplatesControl.labDescriptionSelectTemplate", resourceCulture);
            }
        }

        internal static string SrhCtl_RegExTemplatesControl_labSelectCategory {
            get {
                return ResourceManager.GetString("SrhCtl.RegExTemplatesControl.labSelectCategory", resourceCulture);
            }
        }

        /// <summary>
        /// The two tableCol keys return header text only. Column order and layout are not encoded
        /// in these accessors.
        /// </summary>
        internal static string SrhCtl_RegExTemplatesControl_tableColDescription {
            get {
                return ResourceManager.GetString("SrhCtl.RegExTemplatesControl.tableColDescription", resourceCulture);
            }
        }

        internal static string SrhCtl_RegExTemplatesControl_tableColTemplate {
            get {
                return ResourceManager.GetString("SrhCtl.RegExTemplatesControl.tableColTemplate", resourceCulture);
            }
        }

        /// <summary>
        /// Five SrhCtl groups in this file each have a tabName key: RegExTemplatesControl,
        /// StBrowserData, StChats, StCommon and StEmailDatabases. Each is its own entry, even
        /// though the last segment is the same.
        /// </summary>
        internal static string SrhCtl_RegExTemplatesControl_tabName {
            get {
                return ResourceManager.GetString("SrhCtl.RegExTemplatesControl.tabName", resourceCulture);
            }
        }

        /// <summary>
        /// userTemplatesCategoryName begins with a lower-case letter, and the key keeps it that
        /// way. The lookup string must match that casing.
        /// </summary>
        internal static string SrhCtl_RegExTemplatesControl_userTemplatesCategoryName {
            get {
                return ResourceManager.GetString("SrhCtl.RegExTemplatesControl.userTemplatesCategoryName", resourceCulture);
            }
        }

        /// <summary>
        /// StBrowserData uses the same three-level "SrhCtl.Group.element" key layout as the other
        /// search tabs.
        /// </summary>
        internal static string SrhCtl_StBrowserData_chkVisitCountBetween {
            get {
                return ResourceManager.GetString("SrhCtl.StBrowserData.chkVisitCountBetween", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StBrowserData_labAccessBetween {
            get {
                return ResourceManager.GetString("SrhCtl.StBrowserData.labAccessBetween", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StBrowserData_tabName {
            get {
                return ResourceManager.GetString("SrhCtl.StBrowserData.tabName", resourceCulture);
            }
        }

        /// <summary>
        /// The StChats accessors are independent lookups. Their order in the file has no effect on
        /// how they resolve.
        /// </summary>
        internal static string SrhCtl_StChats_chkInMessagesOnly {
            get {
                return ResourceManager.GetString("SrhCtl.StChats.chkInMessagesOnly", resourceCulture);
            }
        }

        internal static string SrhCtl_StChats_chkScreenName {
            get {
                return ResourceManager.GetString("SrhCtl.StChats.chkScreenName", resourceCulture);
            }
        }

        internal static string SrhCtl_StChats_labSentBetween {
            get {
                return ResourceManager.GetString("SrhCtl.StChats.labSentBetween", resourceCulture);
            }
        }

        internal static string SrhCtl_StChats_tabName {
            get {
                return ResourceManager.GetString("SrhCtl.StChats.tabName", resourceCulture);
            }
        }

        /// <summary>
        /// The StCommon keys cover buttons, checkboxes, combo items and labels for one tab. Each is
        /// a literal key, fetched on demand.
        /// </summary>
        internal static string SrhCtl_StCommon_btnCodePageBrowse {
            get {
                return ResourceManager.GetString("SrhCtl.StCommon.btnCodePageBrowse", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StCommon_btnLoadWords {
            get {
                return ResourceManager.GetString("SrhCtl.StCommon.btnLoadWords", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StCommon_btnLoadWordsRegEx {
            get {
                return ResourceManager.GetString("SrhCtl.StCommon.btnLoadWordsRegEx", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StCommon_btnLocaleBrowse {
            get {
                return ResourceManager.GetString("SrhCtl.StCommon.btnLocaleBrowse", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StCommon_chkMatchCase {
            get {
                return ResourceManager.GetString("SrhCtl.StCommon.chkMatchCase", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StCommon_chkWholeWord {
            get {
                return ResourceManager.GetString("SrhCtl.StCommon.chkWholeWord", resourceCulture);
            }
        }
        
        /// <summary>
        /// Combo item keys add a fourth segment, as in "SrhCtl.StCommon.cmbSearchType.itHexSearch",
        /// giving a property name with three underscores. The two cmbSearchType items are separate
        /// entries.
        /// </summary>
        internal static string SrhCtl_StCommon_cmbSearchType_itHexSearch {
            get {
                return ResourceManager.GetString("SrhCtl.StCommon.cmbSearchType.itHexSearch", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StCommon_cmbSearchType_itTextSearch {
            get {
                return ResourceManager.GetString("SrhCtl.StCommon.cmbSearchType.itTextSearch", resourceCulture);
            }
        }
        
        /// <summary>
        /// cmbSearchUse has three item keys (itBooleanSearch, itRegExSearch, itSimpleSearch), each
        /// fetched separately. Any mapping from a selected index to one of them is done by the
        /// caller.
        /// </summary>
        internal static string SrhCtl_StCommon_cmbSearchUse_itBooleanSearch {
            get {
                return ResourceManager.GetString("SrhCtl.StCommon.cmbSearchUse.itBooleanSearch", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StCommon_cmbSearchUse_itRegExSearch {
            get {
                return ResourceManager.GetString("SrhCtl.StCommon.cmbSearchUse.itRegExSearch", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StCommon_cmbSearchUse_itSimpleSearch {
            get {
                return ResourceManager.GetString("SrhCtl.StCommon.cmbSearchUse.itSimpleSearch", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StCommon_gbBinaryData {
            get {
                return ResourceManager.GetString("SrhCtl.StCommon.gbBinaryData", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StCommon_gbSearchFor {
            get {
                return ResourceManager.GetString("SrhCtl.StCommon.gbSearchFor", resourceCulture);
            }
        }
        
        /// <summary>
        /// "labCaption1" includes a digit in its final segment. The key is matched literally, like
        /// any other.
        /// </summary>
        internal static string SrhCtl_StCommon_labCaption1 {
            get {
                return ResourceManager.GetString("SrhCtl.StCommon.labCaption1", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StCommon_labCodePage {
            get {
                return ResourceManager.GetString("SrhCtl.StCommon.labCodePage", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StCommon_labKeywordHint {
            get {
                return ResourceManager.GetString("SrhCtl.StCommon.labKeywordHint", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StCommon_labLocale {
            get {
                return ResourceManager.GetString("SrhCtl.StCommon.labLocale", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StCommon_labSearchType {
            get {
                return ResourceManager.GetString("SrhCtl.StCommon.labSearchType", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StCommon_labSearchWhat {
            get {
                return ResourceManager.GetString("SrhCtl.StCommon.labSearchWhat", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StCommon_labUse {
            get {
                return ResourceManager.GetString("SrhCtl.StCommon.labUse", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the StCommon tab title entry, separate from the other tabName keys that share
        /// the same final segment.
        /// </summary>
        internal static string SrhCtl_StCommon_tabName {
            get {
                return ResourceManager.GetString("SrhCtl.StCommon.tabName", resourceCulture);
            }
        }

        /// <summary>
        /// The StEmailDatabases keys form the largest group here. Every one is still a single
        /// literal lookup with no shared state beyond ResourceManager and resourceCulture.
        /// </summary>
        internal static string SrhCtl_StEmailDatabases_btnAttachmentsTypes {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.btnAttachmentsTypes", resourceCulture);
            }
        }

        /// <summary>
        /// chkAttachmentFileNames and the chkAttachments key below share a prefix but are different
        /// keys. Changing one does not affect the other.
        /// </summary>
        internal static string SrhCtl_StEmailDatabases_chkAttachmentFileNames {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.chkAttachmentFileNames", resourceCulture);
            }
        }

        internal static string SrhCtl_StEmailDatabases_chkAttachments {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.chkAttachments", resourceCulture);
            }
        }

        internal static string SrhCtl_StEmailDatabases_chkBcc {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.chkBcc", resourceCulture);
            }
        }

        internal static string SrhCtl_StEmailDatabases_chkBody {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.chkBody", resourceCulture);
            }
        }

        internal static string SrhCtl_StEmailDatabases_chkCalendars {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.chkCalendars", resourceCulture);
            }
        }

        internal static string SrhCtl_StEmailDatabases_chkCc {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.chkCc", resourceCulture);
            }
        }

        internal static string SrhCtl_StEmailDatabases_chkContacts {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.chkContacts", resourceCulture);
            }
        }

        internal static string SrhCtl_StEmailDatabases_chkDeletedMessages {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.chkDeletedMessages", resourceCulture);
            }
        }

        internal static string SrhCtl_StEmailDatabases_chkExtractedText {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.chkExtractedText", resourceCulture);
            }
        }

        internal static string SrhCtl_StEmailDatabases_chkFlaggedMessages {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.chkFlaggedMessages", resourceCulture);
            }
        }

        /// <summary>
        /// The three priority checkbox keys (High, Low, Normal) are fetched one by one. Nothing
        /// here treats them as a set.
        /// </summary>
        internal static string SrhCtl_StEmailDatabases_chkHighPriorityMessages {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.chkHighPriorityMessages", resourceCulture);
            }
        }

        internal static string SrhCtl_StEmailDatabases_chkLowPriorityMessages {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.chkLowPriorityMessages", resourceCulture);
            }
        }

        /// <summary>
        /// The larger-than and smaller-than keys return label text only. Any size values or
        /// comparisons live outside these getters.
        /// </summary>
        internal static string SrhCtl_StEmailDatabases_chkMessagesLargerThan {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.chkMessagesLargerThan", resourceCulture);
            }
        }

        internal static string SrhCtl_StEmailDatabases_chkMessagesSmallerThan {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.chkMessagesSmallerThan", resourceCulture);
            }
        }

        internal static string SrhCtl_StEmailDatabases_chkNormalPriorityMessages {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.chkNormalPriorityMessages", resourceCulture);
            }
        }

        internal static string SrhCtl_StEmailDatabases_chkParkedMessages {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.chkParkedMessages", resourceCulture);
            }
        }

        internal static string SrhCtl_StEmailDatabases_chkRawHtml {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.chkRawHtml", resourceCulture);
            }
        }

        internal static string SrhCtl_StEmailDatabases_chkReadMessages {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.chkReadMessages", resourceCulture);
            }
        }

        internal static string SrhCtl_StEmailDatabases_chkReceivedMessages {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.chkReceivedMessages", resourceCulture);
            }
        }

        internal static string SrhCtl_StEmailDatabases_chkRecipient {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.chkRecipient", resourceCulture);
            }
        }

        /// <summary>
        /// "chkRFCHeaders" keeps its run of capitals. The key string has to match it exactly for
        /// the lookup to find the entry.
        /// </summary>
        internal static string SrhCtl_StEmailDatabases_chkRFCHeaders {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.chkRFCHeaders", resourceCulture);
            }
        }

        internal static string SrhCtl_StEmailDatabases_chkSender {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.chkSender", resourceCulture);
            }
        }

        internal static string SrhCtl_StEmailDatabases_chkSentMessages {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.chkSentMessages", resourceCulture);
            }
        }

        internal static string SrhCtl_StEmailDatabases_chkSubject {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.chkSubject", resourceCulture);
            }
        }

        internal static string SrhCtl_StEmailDatabases_chkUnrepliedMessages {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.chkUnrepliedMessages", resourceCulture);
            }
        }

        internal static string SrhCtl_StEmailDatabases_chkWithAttachmentsMessages {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.chkWithAttachmentsMessages", resourceCulture);
            }
        }

        /// <summary>
        /// The gb-prefixed StEmailDatabases keys return one group caption each. The order they are
        /// declared in does not matter.
        /// </summary>
        internal static string SrhCtl_StEmailDatabases_gbAttachmentsFilter {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.gbAttachmentsFilter", resourceCulture);
            }
        }

        internal static string SrhCtl_StEmailDatabases_gbDateParameters {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.gbDateParameters", resourceCulture);
            }
        }

        internal static string SrhCtl_StEmailDatabases_gbFilterSender {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.gbFilterSender", resourceCulture);
            }
        }

        internal static string SrhCtl_StEmailDatabases_gbMessageFlagFilter {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.gbMessageFlagFilter", resourceCulture);
            }
        }

        internal static string SrhCtl_StEmailDatabases_gbMessageSizeFilter {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.gbMessageSizeFilter", resourceCulture);
            }
        }

        internal static string SrhCtl_StEmailDatabases_gbMessageStateFilter {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.gbMessageStateFilter", resourceCulture);
            }
        }

        internal static string SrhCtl_StEmailDatabases_gbMessageTypeFilter {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.gbMessageTypeFilter", resourceCulture);
            }
        }

        internal static string SrhCtl_StEmailDatabases_gbPriorityFilter {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.gbPriorityFilter", resourceCulture);
            }
        }

        internal static string SrhCtl_StEmailDatabases_gbSearchIn {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.gbSearchIn", resourceCulture);
            }
        }

        /// <summary>
        /// labKb1 and labKb2 are two distinct keys, so the two labels can hold different text even
        /// if they sit beside similar controls.
        /// </summary>
        internal static string SrhCtl_StEmailDatabases_labKb1 {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.labKb1", resourceCulture);
            }
        }

        internal static string SrhCtl_StEmailDatabases_labKb2 {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.labKb2", resourceCulture);
            }
        }

        internal static string SrhCtl_StEmailDatabases_labLanguage {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.labLanguage", resourceCulture);
            }
        }

        internal static string SrhCtl_StEmailDatabases_labNote {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.labNote", resourceCulture);
            }
        }

        /// <summary>
        /// The two tab keys inside StEmailDatabases (tabAdvancedFilters, tabCommonParameters) are
        /// separate from its tabName key below.
        /// </summary>
        internal static string SrhCtl_StEmailDatabases_tabAdvancedFilters {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.tabAdvancedFilters", resourceCulture);
            }
        }

        internal static string SrhCtl_StEmailDatabases_tabCommonParameters {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.tabCommonParameters", resourceCulture);
            }
        }

        /// <summary>
        /// This is the last accessor in the class. Like every property here, it is read-only and
        /// has no setter, so its text can only change through what the lookup returns.
        /// </summary>
        internal static string SrhCtl_StEmailDatabases_tabName {
            get {
                return ResourceManager.GetString("SrhCtl.StEmailDatabases.tabName", resourceCulture);
            }
        }
    }
}

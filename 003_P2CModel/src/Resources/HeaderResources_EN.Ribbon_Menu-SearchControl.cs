namespace P2CModel.Resources {
    internal partial class HeaderResources_EN {
        
        internal static string Ribbon_Menu_CaseInformation_Components {
            get {
                return ResourceManager.GetString("Ribbon.Menu.CaseInformation.Components", resourceCulture);
            }
        }
        
        internal static string Ribbon_Menu_CaseInformation_Created {
            get {
                return ResourceManager.GetString("Ribbon.Menu.CaseInformation.Created", resourceCulture);
            }
        }
        
        internal static string Ribbon_Menu_CaseInformation_Email {
            get {
                return ResourceManager.GetString("Ribbon.Menu.CaseInformation.Email", resourceCulture);
            }
        }
        
        internal static string Ribbon_Menu_CaseInformation_Fax {
            get {
                return ResourceManager.GetString("Ribbon.Menu.CaseInformation.Fax", resourceCulture);
            }
        }
        
        internal static string Ribbon_Menu_CaseInformation_Investigator {
            get {
                return ResourceManager.GetString("Ribbon.Menu.CaseInformation.Investigator", resourceCulture);
            }
        }
        
        internal static string Ribbon_Menu_CaseInformation_InvestigatorInformation {
            get {
                return ResourceManager.GetString("Ribbon.Menu.CaseInformation.InvestigatorInformation", resourceCulture);
            }
        }
        
        internal static string Ribbon_Menu_CaseInformation_LastModified {
            get {
                return ResourceManager.GetString("Ribbon.Menu.CaseInformation.LastModified", resourceCulture);
            }
        }
        
        internal static string Ribbon_Menu_CaseInformation_Phone {
            get {
                return ResourceManager.GetString("Ribbon.Menu.CaseInformation.Phone", resourceCulture);
            }
        }
        
        internal static string Ribbon_Menu_CaseInformation_Size {
            get {
                return ResourceManager.GetString("Ribbon.Menu.CaseInformation.Size", resourceCulture);
            }
        }
        
        internal static string Ribbon_Menu_CloseCase {
            get {
                return ResourceManager.GetString("Ribbon.Menu.CloseCase", resourceCulture);
            }
        }
        
        internal static string Ribbon_Menu_CloseCase_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Menu.CloseCase.Hint", resourceCulture);
            }
        }
        
        internal static string Ribbon_Menu_CreateNewCase {
            get {
                return ResourceManager.GetString("Ribbon.Menu.CreateNewCase", resourceCulture);
            }
        }
        
        internal static string Ribbon_Menu_CreateNewCase_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Menu.CreateNewCase.Hint", resourceCulture);
            }
        }
        
        internal static string Ribbon_Menu_Exit {
            get {
                return ResourceManager.GetString("Ribbon.Menu.Exit", resourceCulture);
            }
        }
        
        internal static string Ribbon_Menu_Exit_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Menu.Exit.Hint", resourceCulture);
            }
        }
        
        internal static string Ribbon_Menu_OpenCase {
            get {
                return ResourceManager.GetString("Ribbon.Menu.OpenCase", resourceCulture);
            }
        }
        
        internal static string Ribbon_Menu_OpenCase_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Menu.OpenCase.Hint", resourceCulture);
            }
        }
        
        internal static string Ribbon_Menu_Options {
            get {
                return ResourceManager.GetString("Ribbon.Menu.Options", resourceCulture);
            }
        }
        
        internal static string Ribbon_Menu_Options_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Menu.Options.Hint", resourceCulture);
            }
        }
        
        internal static string Ribbon_Menu_Recent {
            get {
                return ResourceManager.GetString("Ribbon.Menu.Recent", resourceCulture);
            }
        }
        
        internal static string Ribbon_Menu_RecentCases_Label {
            get {
                return ResourceManager.GetString("Ribbon.Menu.RecentCases.Label", resourceCulture);
            }
        }
        
        internal static string Ribbon_Menu_SaveAs {
            get {
                return ResourceManager.GetString("Ribbon.Menu.SaveAs", resourceCulture);
            }
        }
        
        internal static string Ribbon_Menu_SaveAs_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Menu.SaveAs.Hint", resourceCulture);
            }
        }
        
        internal static string Ribbon_Page_Bookmarks_Caption {
            get {
                return ResourceManager.GetString("Ribbon.Page.Bookmarks.Caption", resourceCulture);
            }
        }
        
        internal static string Ribbon_Page_Debug_Caption {
            get {
                return ResourceManager.GetString("Ribbon.Page.Debug.Caption", resourceCulture);
            }
        }
        
        internal static string Ribbon_Page_Evidence_Caption {
            get {
                return ResourceManager.GetString("Ribbon.Page.Evidence.Caption", resourceCulture);
            }
        }
        
        internal static string Ribbon_Page_Export_Caption {
            get {
                return ResourceManager.GetString("Ribbon.Page.Export.Caption", resourceCulture);
            }
        }
        
        internal static string Ribbon_Page_Hashes_Caption {
            get {
                return ResourceManager.GetString("Ribbon.Page.Hashes.Caption", resourceCulture);
            }
        }
        
        internal static string Ribbon_Page_Home_Caption {
            get {
                return ResourceManager.GetString("Ribbon.Page.Home.Caption", resourceCulture);
            }
        }
        
        internal static string Ribbon_Page_Search_Caption {
            get {
                return ResourceManager.GetString("Ribbon.Page.Search.Caption", resourceCulture);
            }
        }
        
        internal static string Ribbon_Page_Tools_Caption {
            get {
                return ResourceManager.GetString("Ribbon.Page.Tools.Caption", resourceCulture);
            }
        }
        
        internal static string Ribbon_Page_View_Caption {
            get {
                return ResourceManager.GetString("Ribbon.Page.View.Caption", resourceCulture);
            }
        }
        
        internal static string Ribbon_Pagecategory_Metadata_Caption {
            get {
                return ResourceManager.GetString("Ribbon.Pagecategory.Metadata.Caption", resourceCulture);
            }
        }
        
        internal static string Ribbon_Pagecategory_Navigation_Caption {
            get {
                return ResourceManager.GetString("Ribbon.Pagecategory.Navigation.Caption", resourceCulture);
            }
        }
        
        internal static string SAUserNode_Domain {
            get {
                return ResourceManager.GetString("SAUserNode.Domain", resourceCulture);
            }
        }
        
        internal static string SAUserNode_DomainName {
            get {
                return ResourceManager.GetString("SAUserNode.DomainName", resourceCulture);
            }
        }
        
        internal static string SAUserNode_PasswordHash {
            get {
                return ResourceManager.GetString("SAUserNode.PasswordHash", resourceCulture);
            }
        }
        
        internal static string SAUserNode_UserInfo {
            get {
                return ResourceManager.GetString("SAUserNode.UserInfo", resourceCulture);
            }
        }
        
        internal static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        internal static string Search {
            get {
                return ResourceManager.GetString("Search", resourceCulture);
            }
        }
        
        internal static string SearchBrowseForm_buttonCheckAll {
            get {
                return ResourceManager.GetString("SearchBrowseForm.buttonCheckAll", resourceCulture);
            }
        }
        
        internal static string SearchBrowseForm_buttonClear {
            get {
                return ResourceManager.GetString("SearchBrowseForm.buttonClear", resourceCulture);
            }
        }
        
        internal static string SearchBrowseForm_checkBoxRecursive {
            get {
                return ResourceManager.GetString("SearchBrowseForm.checkBoxRecursive", resourceCulture);
            }
        }
        
        internal static string SearchBrowseForm_Title {
            get {
                return ResourceManager.GetString("SearchBrowseForm.Title", resourceCulture);
            }
        }
        
        internal static string SearchControl_buttonBrowse {
            get {
                return ResourceManager.GetString("SearchControl.buttonBrowse", resourceCulture);
            }
        }
        
        internal static string SearchControl_buttonClear {
            get {
                return ResourceManager.GetString("SearchControl.buttonClear", resourceCulture);
            }
        }
        
        internal static string SearchControl_buttonExtAttributes {
            get {
                return ResourceManager.GetString("SearchControl.buttonExtAttributes", resourceCulture);
            }
        }
        
        internal static string SearchControl_buttonHelp {
            get {
                return ResourceManager.GetString("SearchControl.buttonHelp", resourceCulture);
            }
        }
        
        internal static string SearchControl_buttonHfsAttributes {
            get {
                return ResourceManager.GetString("SearchControl.buttonHfsAttributes", resourceCulture);
            }
        }
        
        internal static string SearchControl_buttonLoadWords {
            get {
                return ResourceManager.GetString("SearchControl.buttonLoadWords", resourceCulture);
            }
        }
        
        internal static string SearchControl_buttonNEMX_AttachmentTypes {
            get {
                return ResourceManager.GetString("SearchControl.buttonNEMX_AttachmentTypes", resourceCulture);
            }
        }
        
        internal static string SearchControl_buttonPause {
            get {
                return ResourceManager.GetString("SearchControl.buttonPause", resourceCulture);
            }
        }
        
        internal static string SearchControl_buttonReset {
            get {
                return ResourceManager.GetString("SearchControl.buttonReset", resourceCulture);
            }
        }
        
        internal static string SearchControl_buttonResume {
            get {
                return ResourceManager.GetString("SearchControl.buttonResume", resourceCulture);
            }
        }
        
        internal static string SearchControl_buttonSetDefault {
            get {
                return ResourceManager.GetString("SearchControl.buttonSetDefault", resourceCulture);
            }
        }
        
        internal static string SearchControl_buttonStart {
            get {
                return ResourceManager.GetString("SearchControl.buttonStart", resourceCulture);
            }
        }
        
        internal static string SearchControl_buttonStop {
            get {
                return ResourceManager.GetString("SearchControl.buttonStop", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbFS_aArchive {
            get {
                return ResourceManager.GetString("SearchControl.cbFS_aArchive", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbFS_aCompressed {
            get {
                return ResourceManager.GetString("SearchControl.cbFS_aCompressed", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbFS_aDirectory {
            get {
                return ResourceManager.GetString("SearchControl.cbFS_aDirectory", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbFS_aEncrypted {
            get {
                return ResourceManager.GetString("SearchControl.cbFS_aEncrypted", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbFS_aHidden {
            get {
                return ResourceManager.GetString("SearchControl.cbFS_aHidden", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbFS_aNotContentIndexed {
            get {
                return ResourceManager.GetString("SearchControl.cbFS_aNotContentIndexed", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbFS_aReadOnly {
            get {
                return ResourceManager.GetString("SearchControl.cbFS_aReadOnly", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbFS_aReparsePoint {
            get {
                return ResourceManager.GetString("SearchControl.cbFS_aReparsePoint", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbFS_aSparceFile {
            get {
                return ResourceManager.GetString("SearchControl.cbFS_aSparceFile", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbFS_aSystem {
            get {
                return ResourceManager.GetString("SearchControl.cbFS_aSystem", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbFS_aTemporary {
            get {
                return ResourceManager.GetString("SearchControl.cbFS_aTemporary", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbFS_BodyScope {
            get {
                return ResourceManager.GetString("SearchControl.cbFS_BodyScope", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbFS_ConvertedBodyScope {
            get {
                return ResourceManager.GetString("SearchControl.cbFS_ConvertedBodyScope", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbFS_FileNameScope {
            get {
                return ResourceManager.GetString("SearchControl.cbFS_FileNameScope", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbFS_FileSlackScope {
            get {
                return ResourceManager.GetString("SearchControl.cbFS_FileSlackScope", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbFS_searchScopeFileMask {
            get {
                return ResourceManager.GetString("SearchControl.cbFS_searchScopeFileMask", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbMatchCase {
            get {
                return ResourceManager.GetString("SearchControl.cbMatchCase", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbNEMX_Attachments {
            get {
                return ResourceManager.GetString("SearchControl.cbNEMX_Attachments", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbNEMX_AttFileName {
            get {
                return ResourceManager.GetString("SearchControl.cbNEMX_AttFileName", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbNEMX_Bcc {
            get {
                return ResourceManager.GetString("SearchControl.cbNEMX_Bcc", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbNEMX_BccFilter {
            get {
                return ResourceManager.GetString("SearchControl.cbNEMX_BccFilter", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbNEMX_Body {
            get {
                return ResourceManager.GetString("SearchControl.cbNEMX_Body", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbNEMX_Calendar {
            get {
                return ResourceManager.GetString("SearchControl.cbNEMX_Calendar", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbNEMX_Cc {
            get {
                return ResourceManager.GetString("SearchControl.cbNEMX_Cc", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbNEMX_CcFilter {
            get {
                return ResourceManager.GetString("SearchControl.cbNEMX_CcFilter", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbNEMX_Contacts {
            get {
                return ResourceManager.GetString("SearchControl.cbNEMX_Contacts", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbNEMX_Headers {
            get {
                return ResourceManager.GetString("SearchControl.cbNEMX_Headers", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbNEMX_RawHTML {
            get {
                return ResourceManager.GetString("SearchControl.cbNEMX_RawHTML", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbNEMX_SenderFrom {
            get {
                return ResourceManager.GetString("SearchControl.cbNEMX_SenderFrom", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbNEMX_SenderFromFilter {
            get {
                return ResourceManager.GetString("SearchControl.cbNEMX_SenderFromFilter", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbNEMX_Subject {
            get {
                return ResourceManager.GetString("SearchControl.cbNEMX_Subject", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbNEMX_To {
            get {
                return ResourceManager.GetString("SearchControl.cbNEMX_To", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbNEMX_ToFilter {
            get {
                return ResourceManager.GetString("SearchControl.cbNEMX_ToFilter", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbRegSearch {
            get {
                return ResourceManager.GetString("SearchControl.cbRegSearch", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbSearchKeyNames {
            get {
                return ResourceManager.GetString("SearchControl.cbSearchKeyNames", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbSearchValueData {
            get {
                return ResourceManager.GetString("SearchControl.cbSearchValueData", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbSearchValueNames {
            get {
                return ResourceManager.GetString("SearchControl.cbSearchValueNames", resourceCulture);
            }
        }
        
        internal static string SearchControl_cbWholeWord {
            get {
                return ResourceManager.GetString("SearchControl.cbWholeWord", resourceCulture);
            }
        }
        
        internal static string SearchControl_checkBoxChats_FilterNick {
            get {
                return ResourceManager.GetString("SearchControl.checkBoxChats_FilterNick", resourceCulture);
            }
        }
        
        internal static string SearchControl_checkBoxChats_SearchInText {
            get {
                return ResourceManager.GetString("SearchControl.checkBoxChats_SearchInText", resourceCulture);
            }
        }
        
        internal static string SearchControl_checkBoxIE_HitCountBetween {
            get {
                return ResourceManager.GetString("SearchControl.checkBoxIE_HitCountBetween", resourceCulture);
            }
        }
        
        internal static string SearchControl_checkBoxIE_SearchInText {
            get {
                return ResourceManager.GetString("SearchControl.checkBoxIE_SearchInText", resourceCulture);
            }
        }
        
        internal static string SearchControl_checkBoxIE_Types {
            get {
                return ResourceManager.GetString("SearchControl.checkBoxIE_Types", resourceCulture);
            }
        }
        
        internal static string SearchControl_checkBoxNEMX_Anywhere {
            get {
                return ResourceManager.GetString("SearchControl.checkBoxNEMX_Anywhere", resourceCulture);
            }
        }
        
        internal static string SearchControl_checkBoxSearchHex {
            get {
                return ResourceManager.GetString("SearchControl.checkBoxSearchHex", resourceCulture);
            }
        }
        
        internal static string SearchControl_checkBoxSearchHex_NEMX_ED {
            get {
                return ResourceManager.GetString("SearchControl.checkBoxSearchHex.NEMX_ED", resourceCulture);
            }
        }
        
        internal static string SearchControl_checkBoxText {
            get {
                return ResourceManager.GetString("SearchControl.checkBoxText", resourceCulture);
            }
        }
        
        internal static string SearchControl_checkBoxUtf {
            get {
                return ResourceManager.GetString("SearchControl.checkBoxUtf", resourceCulture);
            }
        }
        
        internal static string SearchControl_checkBoxVisitType {
            get {
                return ResourceManager.GetString("SearchControl.checkBoxVisitType", resourceCulture);
            }
        }
        
        internal static string SearchControl_columnSender {
            get {
                return ResourceManager.GetString("SearchControl.columnSender", resourceCulture);
            }
        }
        
        internal static string SearchControl_columnText {
            get {
                return ResourceManager.GetString("SearchControl.columnText", resourceCulture);
            }
        }
        
        internal static string SearchControl_columnTime {
            get {
                return ResourceManager.GetString("SearchControl.columnTime", resourceCulture);
            }
        }
        
        internal static string SearchControl_FETitle {
            get {
                return ResourceManager.GetString("SearchControl.FETitle", resourceCulture);
            }
        }
        
        internal static string SearchControl_gbCreated {
            get {
                return ResourceManager.GetString("SearchControl.gbCreated", resourceCulture);
            }
        }
        
        internal static string SearchControl_gbDeleted {
            get {
                return ResourceManager.GetString("SearchControl.gbDeleted", resourceCulture);
            }
        }
        
        internal static string SearchControl_gbModified {
            get {
                return ResourceManager.GetString("SearchControl.gbModified", resourceCulture);
            }
        }
        
        internal static string SearchControl_gbReceived {
            get {
                return ResourceManager.GetString("SearchControl.gbReceived", resourceCulture);
            }
        }
        
        internal static string SearchControl_gbSend {
            get {
                return ResourceManager.GetString("SearchControl.gbSend", resourceCulture);
            }
        }
        
        internal static string SearchControl_groupBoxChats_FilterBySender {
            get {
                return ResourceManager.GetString("SearchControl.groupBoxChats_FilterBySender", resourceCulture);
            }
        }
        
        internal static string SearchControl_groupBoxEncodings {
            get {
                return ResourceManager.GetString("SearchControl.groupBoxEncodings", resourceCulture);
            }
        }
        
        internal static string SearchControl_groupBoxEncodings_NEMX_ED {
            get {
                return ResourceManager.GetString("SearchControl.groupBoxEncodings.NEMX_ED", resourceCulture);
            }
        }
        
        internal static string SearchControl_groupBoxFF {
            get {
                return ResourceManager.GetString("SearchControl.groupBoxFF", resourceCulture);
            }
        }
        
        internal static string SearchControl_groupBoxFS_FileAttributes {
            get {
                return ResourceManager.GetString("SearchControl.groupBoxFS_FileAttributes", resourceCulture);
            }
        }
        
        internal static string SearchControl_groupBoxFS_SearchScope {
            get {
                return ResourceManager.GetString("SearchControl.groupBoxFS_SearchScope", resourceCulture);
            }
        }
        
        internal static string SearchControl_groupBoxIE {
            get {
                return ResourceManager.GetString("SearchControl.groupBoxIE", resourceCulture);
            }
        }
        
        internal static string SearchControl_groupBoxLookIn {
            get {
                return ResourceManager.GetString("SearchControl.groupBoxLookIn", resourceCulture);
            }
        }
        
        internal static string SearchControl_groupBoxNEMX_FilterTextScope {
            get {
                return ResourceManager.GetString("SearchControl.groupBoxNEMX_FilterTextScope", resourceCulture);
            }
        }
        
        internal static string SearchControl_groupBoxNEMX_SenderAndRec {
            get {
                return ResourceManager.GetString("SearchControl.groupBoxNEMX_SenderAndRec", resourceCulture);
            }
        }
        
        internal static string SearchControl_groupBoxOptions {
            get {
                return ResourceManager.GetString("SearchControl.groupBoxOptions", resourceCulture);
            }
        }
        
        internal static string SearchControl_groupBoxRegSearchIn {
            get {
                return ResourceManager.GetString("SearchControl.groupBoxRegSearchIn", resourceCulture);
            }
        }
        
        internal static string SearchControl_groupBoxRegValueTypes {
            get {
                return ResourceManager.GetString("SearchControl.groupBoxRegValueTypes", resourceCulture);
            }
        }
        
        internal static string SearchControl_groupBoxResults {
            get {
                return ResourceManager.GetString("SearchControl.groupBoxResults", resourceCulture);
            }
        }
        
        internal static string SearchControl_groupBoxTime {
            get {
                return ResourceManager.GetString("SearchControl.groupBoxTime", resourceCulture);
            }
        }
        
        internal static string SearchControl_Hit {
            get {
                return ResourceManager.GetString("SearchControl.Hit", resourceCulture);
            }
        }
        
        internal static string SearchControl_HitInPlace {
            get {
                return ResourceManager.GetString("SearchControl.HitInPlace", resourceCulture);
            }
        }
        
        internal static string SearchControl_Hits {
            get {
                return ResourceManager.GetString("SearchControl.Hits", resourceCulture);
            }
        }
        
        internal static string SearchControl_HitsInPlace {
            get {
                return ResourceManager.GetString("SearchControl.HitsInPlace", resourceCulture);
            }
        }
        
        internal static string SearchControl_HitsInPlaces {
            get {
                return ResourceManager.GetString("SearchControl.HitsInPlaces", resourceCulture);
            }
        }
        
        internal static string SearchControl_labelAttOnlySearch {
            get {
                return ResourceManager.GetString("SearchControl.labelAttOnlySearch", resourceCulture);
            }
        }
        
        internal static string SearchControl_labelChats_SendBetween {
            get {
                return ResourceManager.GetString("SearchControl.labelChats_SendBetween", resourceCulture);
            }
        }
        
        internal static string SearchControl_labelCodePage {
            get {
                return ResourceManager.GetString("SearchControl.labelCodePage", resourceCulture);
            }
        }
        
        internal static string SearchControl_labelEnd {
            get {
                return ResourceManager.GetString("SearchControl.labelEnd", resourceCulture);
            }
        }
        
        internal static string SearchControl_labelFF_VisitBetween {
            get {
                return ResourceManager.GetString("SearchControl.labelFF_VisitBetween", resourceCulture);
            }
        }
        
        internal static string SearchControl_labelFS_CreatedBetween {
            get {
                return ResourceManager.GetString("SearchControl.labelFS_CreatedBetween", resourceCulture);
            }
        }
        
        internal static string SearchControl_labelFS_LastAccessedBetween {
            get {
                return ResourceManager.GetString("SearchControl.labelFS_LastAccessedBetween", resourceCulture);
            }
        }
        
        internal static string SearchControl_labelFS_ModifiedBetween {
            get {
                return ResourceManager.GetString("SearchControl.labelFS_ModifiedBetween", resourceCulture);
            }
        }
        
        internal static string SearchControl_labelHex {
            get {
                return ResourceManager.GetString("SearchControl.labelHex", resourceCulture);
            }
        }
        
        internal static string SearchControl_labelIE_AccessBetween {
            get {
                return ResourceManager.GetString("SearchControl.labelIE_AccessBetween", resourceCulture);
            }
        }
        
        internal static string SearchControl_labelIE_ModifiedBetween {
            get {
                return ResourceManager.GetString("SearchControl.labelIE_ModifiedBetween", resourceCulture);
            }
        }
        
        internal static string SearchControl_labelLocale {
            get {
                return ResourceManager.GetString("SearchControl.labelLocale", resourceCulture);
            }
        }
        
        internal static string SearchControl_labelNEMX_CreatedBetween {
            get {
                return ResourceManager.GetString("SearchControl.labelNEMX_CreatedBetween", resourceCulture);
            }
        }
        
        internal static string SearchControl_labelNEMX_DeletedBetween {
            get {
                return ResourceManager.GetString("SearchControl.labelNEMX_DeletedBetween", resourceCulture);
            }
        }
        
        internal static string SearchControl_labelNEMX_ModifiedBetween {
            get {
                return ResourceManager.GetString("SearchControl.labelNEMX_ModifiedBetween", resourceCulture);
            }
        }
        
        internal static string SearchControl_labelNEMX_ReceivedBetween {
            get {
                return ResourceManager.GetString("SearchControl.labelNEMX_ReceivedBetween", resourceCulture);
            }
        }
        
        internal static string SearchControl_labelNEMX_Recipients {
            get {
                return ResourceManager.GetString("SearchControl.labelNEMX_Recipients", resourceCulture);
            }
        }
        
        internal static string SearchControl_labelNEMX_SendBetween {
            get {
                return ResourceManager.GetString("SearchControl.labelNEMX_SendBetween", resourceCulture);
            }
        }
        
        internal static string SearchControl_labelResults {
            get {
                return ResourceManager.GetString("SearchControl.labelResults", resourceCulture);
            }
        }
        
        internal static string SearchControl_labelSearchText {
            get {
                return ResourceManager.GetString("SearchControl.labelSearchText", resourceCulture);
            }
        }
        
        internal static string SearchControl_labelStart {
            get {
                return ResourceManager.GetString("SearchControl.labelStart", resourceCulture);
            }
        }
        
        internal static string SearchControl_miAddBookmark {
            get {
                return ResourceManager.GetString("SearchControl.miAddBookmark", resourceCulture);
            }
        }
        
        internal static string SearchControl_miBookmarkResults {
            get {
                return ResourceManager.GetString("SearchControl.miBookmarkResults", resourceCulture);
            }
        }
        
        internal static string SearchControl_miCopyURL {
            get {
                return ResourceManager.GetString("SearchControl.miCopyURL", resourceCulture);
            }
        }
        
        internal static string SearchControl_miGenerateReport {
            get {
                return ResourceManager.GetString("SearchControl.miGenerateReport", resourceCulture);
            }
        }
        
        internal static string SearchControl_miSaveToFile {
            get {
                return ResourceManager.GetString("SearchControl.miSaveToFile", resourceCulture);
            }
        }
        
        internal static string SearchControl_miViewFile {
            get {
                return ResourceManager.GetString("SearchControl.miViewFile", resourceCulture);
            }
        }
        
        internal static string SearchControl_NavigationFailed {
            get {
                return ResourceManager.GetString("SearchControl.NavigationFailed", resourceCulture);
            }
        }
        
        internal static string SearchControl_NavigationSuccess {
            get {
                return ResourceManager.GetString("SearchControl.NavigationSuccess", resourceCulture);
            }
        }
        
        internal static string SearchControl_Place {
            get {
                return ResourceManager.GetString("SearchControl.Place", resourceCulture);
            }
        }
        
        internal static string SearchControl_Places {
            get {
                return ResourceManager.GetString("SearchControl.Places", resourceCulture);
            }
        }
        
        internal static string SearchControl_PositionLength {
            get {
                return ResourceManager.GetString("SearchControl.PositionLength", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_AchievementsUnlocked {
            get {
                return ResourceManager.GetString("SearchControl.Results.AchievementsUnlocked", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_AchievementsUnlockedOnline {
            get {
                return ResourceManager.GetString("SearchControl.Results.AchievementsUnlockedOnline", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_action_url {
            get {
                return ResourceManager.GetString("SearchControl.Results.action_url", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_appointment_body {
            get {
                return ResourceManager.GetString("SearchControl.Results.appointment_body", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_appointment_location {
            get {
                return ResourceManager.GetString("SearchControl.Results.appointment_location", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_Attachment_ConvertedText {
            get {
                return ResourceManager.GetString("SearchControl.Results.Attachment.ConvertedText", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_Attachment_Name {
            get {
                return ResourceManager.GetString("SearchControl.Results.Attachment.Name", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_AvatarAwardsEarned {
            get {
                return ResourceManager.GetString("SearchControl.Results.AvatarAwardsEarned", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_AwardFlags {
            get {
                return ResourceManager.GetString("SearchControl.Results.AwardFlags", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_binary_file {
            get {
                return ResourceManager.GetString("SearchControl.Results.binary_file", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_called_from {
            get {
                return ResourceManager.GetString("SearchControl.Results.called_from", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_ClothingType {
            get {
                return ResourceManager.GetString("SearchControl.Results.ClothingType", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_Colorizable {
            get {
                return ResourceManager.GetString("SearchControl.Results.Colorizable", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_ContactEmail {
            get {
                return ResourceManager.GetString("SearchControl.Results.ContactEmail", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_ContactFirstName {
            get {
                return ResourceManager.GetString("SearchControl.Results.ContactFirstName", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_ContactLastName {
            get {
                return ResourceManager.GetString("SearchControl.Results.ContactLastName", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_ContactNickName {
            get {
                return ResourceManager.GetString("SearchControl.Results.ContactNickName", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_contacts_address {
            get {
                return ResourceManager.GetString("SearchControl.Results.contacts_address", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_contacts_adress_work {
            get {
                return ResourceManager.GetString("SearchControl.Results.contacts_adress_work", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_contacts_city {
            get {
                return ResourceManager.GetString("SearchControl.Results.contacts_city", resourceCulture);
            }
        }
    }
}

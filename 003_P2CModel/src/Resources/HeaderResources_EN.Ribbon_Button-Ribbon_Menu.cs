namespace P2CModel.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class HeaderResources_EN {

        internal static string Ribbon_Button_EnableLogging {
            get {
                return ResourceManager.GetString("Ribbon.Button.EnableLogging", resourceCulture);
            }
        }

        internal static string Ribbon_Button_EnableLogging_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.EnableLogging.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_Export {
            get {
                return ResourceManager.GetString("Ribbon.Button.Export", resourceCulture);
            }
        }

        internal static string Ribbon_Button_Export_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.Export.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_ExportAllFoundData {
            get {
                return ResourceManager.GetString("Ribbon.Button.ExportAllFoundData", resourceCulture);
            }
        }

        internal static string Ribbon_Button_ExportAllFoundData_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.ExportAllFoundData.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_ExportBookmarkedData {
            get {
                return ResourceManager.GetString("Ribbon.Button.ExportBookmarkedData", resourceCulture);
            }
        }

        internal static string Ribbon_Button_ExportBookmarkedData_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.ExportBookmarkedData.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_ExportCheckedFiles {
            get {
                return ResourceManager.GetString("Ribbon.Button.ExportCheckedFiles", resourceCulture);
            }
        }

        internal static string Ribbon_Button_ExportCheckedFiles_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.ExportCheckedFiles.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_ExportInfoSpreadsheet {
            get {
                return ResourceManager.GetString("Ribbon.Button.ExportInfoSpreadsheet", resourceCulture);
            }
        }

        internal static string Ribbon_Button_ExportInfoSpreadsheet_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.ExportInfoSpreadsheet.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_ExportSelected {
            get {
                return ResourceManager.GetString("Ribbon.Button.ExportSelected", resourceCulture);
            }
        }

        internal static string Ribbon_Button_ExportSelected_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.ExportSelected.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_ExtractedText {
            get {
                return ResourceManager.GetString("Ribbon.Button.ExtractedText", resourceCulture);
            }
        }

        internal static string Ribbon_Button_FileSlackHex {
            get {
                return ResourceManager.GetString("Ribbon.Button.FileSlackHex", resourceCulture);
            }
        }

        internal static string Ribbon_Button_FileSlackHex_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.FileSlackHex.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_FileSlackText {
            get {
                return ResourceManager.GetString("Ribbon.Button.FileSlackText", resourceCulture);
            }
        }

        internal static string Ribbon_Button_FileSlackText_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.FileSlackText.Hint", resourceCulture);
            }
        }
        
        internal static string Ribbon_Button_Forward {
            get {
                return ResourceManager.GetString("Ribbon.Button.Forward", resourceCulture);
            }
        }

        internal static string Ribbon_Button_Forward_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.Forward.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_GenerateReport {
            get {
                return ResourceManager.GetString("Ribbon.Button.GenerateReport", resourceCulture);
            }
        }

        internal static string Ribbon_Button_GenerateReport_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.GenerateReport.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_GenerateSearchResultsReport {
            get {
                return ResourceManager.GetString("Ribbon.Button.GenerateSearchResultsReport", resourceCulture);
            }
        }

        internal static string Ribbon_Button_GenerateSearchResultsReport_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.GenerateSearchResultsReport.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_HashesPane {
            get {
                return ResourceManager.GetString("Ribbon.Button.HashesPane", resourceCulture);
            }
        }

        internal static string Ribbon_Button_HashesPane_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.HashesPane.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_Help {
            get {
                return ResourceManager.GetString("Ribbon.Button.Help", resourceCulture);
            }
        }

        internal static string Ribbon_Button_Help_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.Help.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_HelpTab {
            get {
                return ResourceManager.GetString("Ribbon.Button.HelpTab", resourceCulture);
            }
        }

        internal static string Ribbon_Button_HelpTab_Description {
            get {
                return ResourceManager.GetString("Ribbon.Button.HelpTab.Description", resourceCulture);
            }
        }

        internal static string Ribbon_Button_HideEmptyFolders {
            get {
                return ResourceManager.GetString("Ribbon.Button.HideEmptyFolders", resourceCulture);
            }
        }

        internal static string Ribbon_Button_HideEmptyFolders_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.HideEmptyFolders.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_HomeCopy {
            get {
                return ResourceManager.GetString("Ribbon.Button.HomeCopy", resourceCulture);
            }
        }

        internal static string Ribbon_Button_HomeCopy_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.HomeCopy.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_HomeCopyHex {
            get {
                return ResourceManager.GetString("Ribbon.Button.HomeCopyHex", resourceCulture);
            }
        }

        internal static string Ribbon_Button_HomeCopyHex_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.HomeCopyHex.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_HomeCopyPath {
            get {
                return ResourceManager.GetString("Ribbon.Button.HomeCopyPath", resourceCulture);
            }
        }

        internal static string Ribbon_Button_HomeCopyPath_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.HomeCopyPath.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_HomeCopyText {
            get {
                return ResourceManager.GetString("Ribbon.Button.HomeCopyText", resourceCulture);
            }
        }

        internal static string Ribbon_Button_HomeCopyText_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.HomeCopyText.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_HomeGoTo {
            get {
                return ResourceManager.GetString("Ribbon.Button.HomeGoTo", resourceCulture);
            }
        }

        internal static string Ribbon_Button_HomeGoTo_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.HomeGoTo.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_HomeSelectAll {
            get {
                return ResourceManager.GetString("Ribbon.Button.HomeSelectAll", resourceCulture);
            }
        }

        internal static string Ribbon_Button_HomeSelectAll_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.HomeSelectAll.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_HowTo {
            get {
                return ResourceManager.GetString("Ribbon.Button.HowTo", resourceCulture);
            }
        }

        internal static string Ribbon_Button_HowTo_Description {
            get {
                return ResourceManager.GetString("Ribbon.Button.HowTo.Description", resourceCulture);
            }
        }

        internal static string Ribbon_Button_HowTo_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.HowTo.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_ImportDatabaseHash {
            get {
                return ResourceManager.GetString("Ribbon.Button.ImportDatabaseHash", resourceCulture);
            }
        }

        internal static string Ribbon_Button_ImportDatabaseHash_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.ImportDatabaseHash.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_ImportMD5FromFile {
            get {
                return ResourceManager.GetString("Ribbon.Button.ImportMD5FromFile", resourceCulture);
            }
        }

        internal static string Ribbon_Button_ImportMD5FromFile_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.ImportMD5FromFile.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_IndexKeywords {
            get {
                return ResourceManager.GetString("Ribbon.Button.IndexKeywords", resourceCulture);
            }
        }

        internal static string Ribbon_Button_KeywordSearch {
            get {
                return ResourceManager.GetString("Ribbon.Button.KeywordSearch", resourceCulture);
            }
        }

        internal static string Ribbon_Button_KeywordSearch_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.KeywordSearch.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_LiveObjects {
            get {
                return ResourceManager.GetString("Ribbon.Button.LiveObjects", resourceCulture);
            }
        }

        internal static string Ribbon_Button_MalwareCommand {
            get {
                return ResourceManager.GetString("Ribbon.Button.MalwareCommand", resourceCulture);
            }
        }

        internal static string Ribbon_Button_MountedDiskViewer {
            get {
                return ResourceManager.GetString("Ribbon.Button.MountedDiskViewer", resourceCulture);
            }
        }

        internal static string Ribbon_Button_MountedDiskViewer_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.MountedDiskViewer.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_NavigateSortedContent {
            get {
                return ResourceManager.GetString("Ribbon.Button.NavigateSortedContent", resourceCulture);
            }
        }

        internal static string Ribbon_Button_NavigateSortedContent_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.NavigateSortedContent.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_Home_OpenNewTab {
            get {
                return ResourceManager.GetString("Ribbon.Button.Home.OpenNewTab", resourceCulture);
            }
        }

        internal static string Ribbon_Button_Home_OpenNewTab_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.Home.OpenNewTab.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_NavigateToPath {
            get {
                return ResourceManager.GetString("Ribbon.Button.NavigateToPath", resourceCulture);
            }
        }

        internal static string Ribbon_Button_NavigateToPath_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.NavigateToPath.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_NavigationPane {
            get {
                return ResourceManager.GetString("Ribbon.Button.NavigationPane", resourceCulture);
            }
        }

        internal static string Ribbon_Button_NavigationPane_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.NavigationPane.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_OCRCommand {
            get {
                return ResourceManager.GetString("Ribbon.Button.OCRCommand", resourceCulture);
            }
        }

        internal static string Ribbon_Button_OpenNewTab {
            get {
                return ResourceManager.GetString("Ribbon.Button.OpenNewTab", resourceCulture);
            }
        }

        internal static string Ribbon_Button_OpenNewTab_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.OpenNewTab.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_OptimizeDatabaseHash {
            get {
                return ResourceManager.GetString("Ribbon.Button.OptimizeDatabaseHash", resourceCulture);
            }
        }

        internal static string Ribbon_Button_OptimizeDatabaseHash_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.OptimizeDatabaseHash.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_Print {
            get {
                return ResourceManager.GetString("Ribbon.Button.Print", resourceCulture);
            }
        }

        internal static string Ribbon_Button_Print_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.Print.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_ProcMem {
            get {
                return ResourceManager.GetString("Ribbon.Button.ProcMem", resourceCulture);
            }
        }

        internal static string Ribbon_Button_Properties {
            get {
                return ResourceManager.GetString("Ribbon.Button.Properties", resourceCulture);
            }
        }
        
        internal static string Ribbon_Button_Properties_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.Properties.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_RawView {
            get {
                return ResourceManager.GetString("Ribbon.Button.RawView", resourceCulture);
            }
        }
        
        internal static string Ribbon_Button_Refresh {
            get {
                return ResourceManager.GetString("Ribbon.Button.Refresh", resourceCulture);
            }
        }

        internal static string Ribbon_Button_Refresh_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.Refresh.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_RefreshAll {
            get {
                return ResourceManager.GetString("Ribbon.Button.RefreshAll", resourceCulture);
            }
        }

        internal static string Ribbon_Button_RefreshAll_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.RefreshAll.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_RelinkSortedMD5 {
            get {
                return ResourceManager.GetString("Ribbon.Button.RelinkSortedMD5", resourceCulture);
            }
        }

        internal static string Ribbon_Button_RelinkSortedMD5_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.RelinkSortedMD5.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_ReloadEvidence {
            get {
                return ResourceManager.GetString("Ribbon.Button.ReloadEvidence", resourceCulture);
            }
        }

        internal static string Ribbon_Button_ReloadEvidence_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.ReloadEvidence.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_RemoveAll {
            get {
                return ResourceManager.GetString("Ribbon.Button.RemoveAll", resourceCulture);
            }
        }

        internal static string Ribbon_Button_RemoveAll_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.RemoveAll.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_RemoveAllGroups {
            get {
                return ResourceManager.GetString("Ribbon.Button.RemoveAllGroups", resourceCulture);
            }
        }

        internal static string Ribbon_Button_RemoveBookmark {
            get {
                return ResourceManager.GetString("Ribbon.Button.RemoveBookmark", resourceCulture);
            }
        }

        internal static string Ribbon_Button_RemoveBookmark_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.RemoveBookmark.Hint", resourceCulture);
            }
        }
        
        internal static string Ribbon_Button_RemoveEvidence {
            get {
                return ResourceManager.GetString("Ribbon.Button.RemoveEvidence", resourceCulture);
            }
        }

        internal static string Ribbon_Button_RemoveEvidence_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.RemoveEvidence.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_RemoveFolder {
            get {
                return ResourceManager.GetString("Ribbon.Button.RemoveFolder", resourceCulture);
            }
        }

        internal static string Ribbon_Button_RemoveFolder_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.RemoveFolder.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_RemoveHash {
            get {
                return ResourceManager.GetString("Ribbon.Button.RemoveHash", resourceCulture);
            }
        }

        internal static string Ribbon_Button_RemoveHash_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.RemoveHash.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_RemoveMD5 {
            get {
                return ResourceManager.GetString("Ribbon.Button.RemoveMD5", resourceCulture);
            }
        }

        internal static string Ribbon_Button_RemoveMD5_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.RemoveMD5.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_RemoveSelectedGroup {
            get {
                return ResourceManager.GetString("Ribbon.Button.RemoveSelectedGroup", resourceCulture);
            }
        }

        internal static string Ribbon_Button_ResCounters {
            get {
                return ResourceManager.GetString("Ribbon.Button.ResCounters", resourceCulture);
            }
        }

        internal static string Ribbon_Button_RestoreLayout {
            get {
                return ResourceManager.GetString("Ribbon.Button.RestoreLayout", resourceCulture);
            }
        }

        internal static string Ribbon_Button_RestoreLayout_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.RestoreLayout.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_SaveResultsXML {
            get {
                return ResourceManager.GetString("Ribbon.Button.SaveResultsXML", resourceCulture);
            }
        }
        
        internal static string Ribbon_Button_SaveResultsXML_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.SaveResultsXML.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_SearchViewFile {
            get {
                return ResourceManager.GetString("Ribbon.Button.SearchViewFile", resourceCulture);
            }
        }

        internal static string Ribbon_Button_SearchViewFile_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.SearchViewFile.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_SortedFilesSearch {
            get {
                return ResourceManager.GetString("Ribbon.Button.SortedFilesSearch", resourceCulture);
            }
        }

        internal static string Ribbon_Button_SortedFilesSearch_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.SortedFilesSearch.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_SortData {
            get {
                return ResourceManager.GetString("Ribbon.Button.SortData", resourceCulture);
            }
        }

        internal static string Ribbon_Button_StartCountingFolderContent {
            get {
                return ResourceManager.GetString("Ribbon.Button.StartCountingFolderContent", resourceCulture);
            }
        }

        internal static string Ribbon_Button_StartCountingFolderContent_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.StartCountingFolderContent.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_StatusBar {
            get {
                return ResourceManager.GetString("Ribbon.Button.StatusBar", resourceCulture);
            }
        }

        internal static string Ribbon_Button_StatusBar_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.StatusBar.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_UpdateDatabaseHash {
            get {
                return ResourceManager.GetString("Ribbon.Button.UpdateDatabaseHash", resourceCulture);
            }
        }
     
        internal static string Ribbon_Button_UpdateDatabaseHash_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.UpdateDatabaseHash.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_VFSPaths {
            get {
                return ResourceManager.GetString("Ribbon.Button.VFSPaths", resourceCulture);
            }
        }

        internal static string Ribbon_Button_ViewFile {
            get {
                return ResourceManager.GetString("Ribbon.Button.ViewFile", resourceCulture);
            }
        }

        internal static string Ribbon_Button_ViewFile_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.ViewFile.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_ViewHex {
            get {
                return ResourceManager.GetString("Ribbon.Button.ViewHex", resourceCulture);
            }
        }

        internal static string Ribbon_Button_ViewHex_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.ViewHex.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_ViewSkipList {
            get {
                return ResourceManager.GetString("Ribbon.Button.ViewSkipList", resourceCulture);
            }
        }
       
        internal static string Ribbon_Button_ViewSkipList_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.ViewSkipList.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_ViewText {
            get {
                return ResourceManager.GetString("Ribbon.Button.ViewText", resourceCulture);
            }
        }

        internal static string Ribbon_Button_ViewText_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.ViewText.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Button_ViewThumbnails {
            get {
                return ResourceManager.GetString("Ribbon.Button.ViewThumbnails", resourceCulture);
            }
        }
       
        internal static string Ribbon_Button_ViewThumbnails_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.ViewThumbnails.Hint", resourceCulture);
            }
        }

        internal static string Ribbon_Group_AddData {
            get {
                return ResourceManager.GetString("Ribbon.Group.AddData", resourceCulture);
            }
        }
       
        internal static string Ribbon_Group_AdditionalNavigation {
            get {
                return ResourceManager.GetString("Ribbon.Group.AdditionalNavigation", resourceCulture);
            }
        }
        
        internal static string Ribbon_Group_AdditionalTools {
            get {
                return ResourceManager.GetString("Ribbon.Group.AdditionalTools", resourceCulture);
            }
        }
      
        internal static string Ribbon_Group_AdvancedViewers {
            get {
                return ResourceManager.GetString("Ribbon.Group.AdvancedViewers", resourceCulture);
            }
        }
    
        internal static string Ribbon_Group_BatchActions {
            get {
                return ResourceManager.GetString("Ribbon.Group.BatchActions", resourceCulture);
            }
        }
     
        internal static string Ribbon_Group_Bookmarks {
            get {
                return ResourceManager.GetString("Ribbon.Group.Bookmarks", resourceCulture);
            }
        }
        
        internal static string Ribbon_Group_CommonExport {
            get {
                return ResourceManager.GetString("Ribbon.Group.CommonExport", resourceCulture);
            }
        }

        internal static string Ribbon_Group_ContentAnalysis {
            get {
                return ResourceManager.GetString("Ribbon.Group.ContentAnalysis", resourceCulture);
            }
        }

        internal static string Ribbon_Group_Debug {
            get {
                return ResourceManager.GetString("Ribbon.Group.Debug", resourceCulture);
            }
        }

        internal static string Ribbon_Group_DisplayedData {
            get {
                return ResourceManager.GetString("Ribbon.Group.DisplayedData", resourceCulture);
            }
        }

        internal static string Ribbon_Group_Evidence {
            get {
                return ResourceManager.GetString("Ribbon.Group.Evidence", resourceCulture);
            }
        }

        internal static string Ribbon_Group_ExportNativeFormat {
            get {
                return ResourceManager.GetString("Ribbon.Group.ExportNativeFormat", resourceCulture);
            }
        }
        
        internal static string Ribbon_Group_Files {
            get {
                return ResourceManager.GetString("Ribbon.Group.Files", resourceCulture);
            }
        }
       
        internal static string Ribbon_Group_FileViewers {
            get {
                return ResourceManager.GetString("Ribbon.Group.FileViewers", resourceCulture);
            }
        }
      
        internal static string Ribbon_Group_Folders {
            get {
                return ResourceManager.GetString("Ribbon.Group.Folders", resourceCulture);
            }
        }
       
        internal static string Ribbon_Group_FoundData {
            get {
                return ResourceManager.GetString("Ribbon.Group.FoundData", resourceCulture);
            }
        }

        internal static string Ribbon_Group_HashDatabases {
            get {
                return ResourceManager.GetString("Ribbon.Group.HashDatabases", resourceCulture);
            }
        }

        internal static string Ribbon_Group_Hashes {
            get {
                return ResourceManager.GetString("Ribbon.Group.Hashes", resourceCulture);
            }
        }

        internal static string Ribbon_Group_HashGroups {
            get {
                return ResourceManager.GetString("Ribbon.Group.HashGroups", resourceCulture);
            }
        }
            
        internal static string Ribbon_Group_HomeBookmarks {
            get {
                return ResourceManager.GetString("Ribbon.Group.HomeBookmarks", resourceCulture);
            }
        }
       
        internal static string Ribbon_Group_HomeClipboard {
            get {
                return ResourceManager.GetString("Ribbon.Group.HomeClipboard", resourceCulture);
            }
        }
      
        internal static string Ribbon_Group_HomeFolders {
            get {
                return ResourceManager.GetString("Ribbon.Group.HomeFolders", resourceCulture);
            }
        }
     
        internal static string Ribbon_Group_HomeReports {
            get {
                return ResourceManager.GetString("Ribbon.Group.HomeReports", resourceCulture);
            }
        }
      
        internal static string Ribbon_Group_HomeSearch {
            get {
                return ResourceManager.GetString("Ribbon.Group.HomeSearch", resourceCulture);
            }
        }
     
        internal static string Ribbon_Group_LayoutManagement {
            get {
                return ResourceManager.GetString("Ribbon.Group.LayoutManagement", resourceCulture);
            }
        }
        
        internal static string Ribbon_Group_Linking {
            get {
                return ResourceManager.GetString("Ribbon.Group.Linking", resourceCulture);
            }
        }
     
        internal static string Ribbon_Group_Logs {
            get {
                return ResourceManager.GetString("Ribbon.Group.Logs", resourceCulture);
            }
        }

        internal static string Ribbon_Group_MailstorageExport {
            get {
                return ResourceManager.GetString("Ribbon.Group.MailstorageExport", resourceCulture);
            }
        }

        internal static string Ribbon_Group_Mailstorages {
            get {
                return ResourceManager.GetString("Ribbon.Group.Mailstorages", resourceCulture);
            }
        }

        internal static string Ribbon_Group_NISTDatabase {
            get {
                return ResourceManager.GetString("Ribbon.Group.NISTDatabase", resourceCulture);
            }
        }
       
        internal static string Ribbon_Group_Registry {
            get {
                return ResourceManager.GetString("Ribbon.Group.Registry", resourceCulture);
            }
        }
      
        internal static string Ribbon_Group_SearchExport {
            get {
                return ResourceManager.GetString("Ribbon.Group.SearchExport", resourceCulture);
            }
        }
         
        internal static string Ribbon_Group_SearchResults {
            get {
                return ResourceManager.GetString("Ribbon.Group.SearchResults", resourceCulture);
            }
        }

        internal static string Ribbon_Group_SelectedDatabase {
            get {
                return ResourceManager.GetString("Ribbon.Group.SelectedDatabase", resourceCulture);
            }
        }
 
        internal static string Ribbon_Group_Settings {
            get {
                return ResourceManager.GetString("Ribbon.Group.Settings", resourceCulture);
            }
        }

        internal static string Ribbon_Group_ViewGeneral {
            get {
                return ResourceManager.GetString("Ribbon.Group.ViewGeneral", resourceCulture);
            }
        }

        internal static string Ribbon_Group_ViewTabs {
            get {
                return ResourceManager.GetString("Ribbon.Group.ViewTabs", resourceCulture);
            }
        }

        internal static string Ribbon_HelpControl_LabelAbout {
            get {
                return ResourceManager.GetString("Ribbon.HelpControl.LabelAbout", resourceCulture);
            }
        }

        internal static string Ribbon_HelpControl_LabelNISTSDefault {
            get {
                return ResourceManager.GetString("Ribbon.HelpControl.LabelNISTSDefault", resourceCulture);
            }
        }

        internal static string Ribbon_HelpControl_LabelSupport {
            get {
                return ResourceManager.GetString("Ribbon.HelpControl.LabelSupport", resourceCulture);
            }
        }

        internal static string Ribbon_HelpControl_LabelVXPLibDefault {
            get {
                return ResourceManager.GetString("Ribbon.HelpControl.LabelVXPLibDefault", resourceCulture);
            }
        }

        internal static string Ribbon_Menu_Caption {
            get {
                return ResourceManager.GetString("Ribbon.Menu.Caption", resourceCulture);
            }
        }

        internal static string Ribbon_Menu_CaseHistory {
            get {
                return ResourceManager.GetString("Ribbon.Menu.CaseHistory", resourceCulture);
            }
        }

        internal static string Ribbon_Menu_CaseHistory_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Menu.CaseHistory.Hint", resourceCulture);
            }
        }
        
        internal static string Ribbon_Menu_CaseInformation {
            get {
                return ResourceManager.GetString("Ribbon.Menu.CaseInformation", resourceCulture);
            }
        }

        internal static string Ribbon_Menu_CaseInformation_Address {
            get {
                return ResourceManager.GetString("Ribbon.Menu.CaseInformation.Address", resourceCulture);
            }
        }

        internal static string Ribbon_Menu_CaseInformation_CaseDescription {
            get {
                return ResourceManager.GetString("Ribbon.Menu.CaseInformation.CaseDescription", resourceCulture);
            }
        }

        internal static string Ribbon_Menu_CaseInformation_CaseInfo {
            get {
                return ResourceManager.GetString("Ribbon.Menu.CaseInformation.CaseInfo", resourceCulture);
            }
        }

        internal static string Ribbon_Menu_CaseInformation_CaseName {
            get {
                return ResourceManager.GetString("Ribbon.Menu.CaseInformation.CaseName", resourceCulture);
            }
        }

        internal static string Ribbon_Menu_CaseInformation_CaseProperties {
            get {
                return ResourceManager.GetString("Ribbon.Menu.CaseInformation.CaseProperties", resourceCulture);
            }
        }

        internal static string Ribbon_Menu_CaseInformation_Company {
            get {
                return ResourceManager.GetString("Ribbon.Menu.CaseInformation.Company", resourceCulture);
            }
        }
    }
}

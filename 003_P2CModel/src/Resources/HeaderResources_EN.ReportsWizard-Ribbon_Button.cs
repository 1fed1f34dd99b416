namespace P2CModel.Resources {
    using System;
    
    
    internal partial class HeaderResources_EN {
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Create simple text report (EN).
        /// </summary>
        internal static string ReportsWizard_GeneralOptionsPage_radioButtonSimpleTextReport {
            get {
                return ResourceManager.GetString("ReportsWizard.GeneralOptionsPage.radioButtonSimpleTextReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Create simple text report (EN).
        /// </summary>
        internal static string ReportsWizard_GeneralOptionsPage_radioButtonSimpleTextReport_ToolTip {
            get {
                return ResourceManager.GetString("ReportsWizard.GeneralOptionsPage.radioButtonSimpleTextReport.ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Create information summary report (XML) (EN).
        /// </summary>
        internal static string ReportsWizard_GeneralOptionsPage_radioButtonSummaryReport {
            get {
                return ResourceManager.GetString("ReportsWizard.GeneralOptionsPage.radioButtonSummaryReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Create information summary report (XML) (EN).
        /// </summary>
        internal static string ReportsWizard_GeneralOptionsPage_radioButtonSummaryReport_ToolTip {
            get {
                return ResourceManager.GetString("ReportsWizard.GeneralOptionsPage.radioButtonSummaryReport.ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Set Default Values.
        /// </summary>
        internal static string ReportsWizard_GeneralOptionsPage_saveDefault {
            get {
                return ResourceManager.GetString("ReportsWizard.GeneralOptionsPage.saveDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Include downloaded images (EN).
        /// </summary>
        internal static string ReportsWizard_IEPage_checkBoxIEImages {
            get {
                return ResourceManager.GetString("ReportsWizard.IEPage.checkBoxIEImages", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную This screen allows IE History evidence to be configured for inclusion in the report. (EN).
        /// </summary>
        internal static string ReportsWizard_IEPage_HeaderText {
            get {
                return ResourceManager.GetString("ReportsWizard.IEPage.HeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную IE Properties (EN).
        /// </summary>
        internal static string ReportsWizard_IEPage_HeaderTitle {
            get {
                return ResourceManager.GetString("ReportsWizard.IEPage.HeaderTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную If selected, page will be created in the report directory (EN).
        /// </summary>
        internal static string ReportsWizard_IEPage_labelIE {
            get {
                return ResourceManager.GetString("ReportsWizard.IEPage.labelIE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную An Internet Explorer History page can optionally be created. The page enables the user to view all of the page IE History items with all of their properties in one HTML page. With this you can also add IE images (if selected, images will be created in the report directory) (EN).
        /// </summary>
        internal static string ReportsWizard_IEPage_labelProp {
            get {
                return ResourceManager.GetString("ReportsWizard.IEPage.labelProp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Only checked (EN).
        /// </summary>
        internal static string ReportsWizard_IEPage_radioButtonIEChecked {
            get {
                return ResourceManager.GetString("ReportsWizard.IEPage.radioButtonIEChecked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Don&apos;t include IE Evidences (EN).
        /// </summary>
        internal static string ReportsWizard_IEPage_radioButtonIEDontInclude {
            get {
                return ResourceManager.GetString("ReportsWizard.IEPage.radioButtonIEDontInclude", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Include all page IE Evidences (EN).
        /// </summary>
        internal static string ReportsWizard_IEPage_radioButtonIEIncludeAll {
            get {
                return ResourceManager.GetString("ReportsWizard.IEPage.radioButtonIEIncludeAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Enter investigator information for use in the report (EN).
        /// </summary>
        internal static string ReportsWizard_InvestigatorInformationPage_HeaderText {
            get {
                return ResourceManager.GetString("ReportsWizard.InvestigatorInformationPage.HeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Investigator Information (EN).
        /// </summary>
        internal static string ReportsWizard_InvestigatorInformationPage_HeaderTitle {
            get {
                return ResourceManager.GetString("ReportsWizard.InvestigatorInformationPage.HeaderTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Export evidence file (export mail database as external EML/MHT evidence files) (EN).
        /// </summary>
        internal static string ReportsWizard_MailstorageEvidPage_checkBoxExportToExternal {
            get {
                return ResourceManager.GetString("ReportsWizard.MailstorageEvidPage.checkBoxExportToExternal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Export all mail (in order to create mail folders and XML information summary file and enable mail links in HTML reports) (EN).
        /// </summary>
        internal static string ReportsWizard_MailstorageEvidPage_checkBoxExportToFolder {
            get {
                return ResourceManager.GetString("ReportsWizard.MailstorageEvidPage.checkBoxExportToFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Include mail attachment thumbnails (EN).
        /// </summary>
        internal static string ReportsWizard_MailstorageEvidPage_checkBoxIncludeGraphics {
            get {
                return ResourceManager.GetString("ReportsWizard.MailstorageEvidPage.checkBoxIncludeGraphics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную This screen allows Mail Storage evidence to be configured for inclusion in the report. (EN).
        /// </summary>
        internal static string ReportsWizard_MailstorageEvidPage_HeaderText {
            get {
                return ResourceManager.GetString("ReportsWizard.MailstorageEvidPage.HeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Mail Storage (EN).
        /// </summary>
        internal static string ReportsWizard_MailstorageEvidPage_HeaderTitle {
            get {
                return ResourceManager.GetString("ReportsWizard.MailstorageEvidPage.HeaderTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Thumbnails are small graphics drawn for some attachments, and can sometimes add considerable time to reports. (EN).
        /// </summary>
        internal static string ReportsWizard_MailstorageEvidPage_labelProperties {
            get {
                return ResourceManager.GetString("ReportsWizard.MailstorageEvidPage.labelProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную The following mail evidences must be included in order to export mail folders. (EN).
        /// </summary>
        internal static string ReportsWizard_MailstorageEvidPage_labelToInclude {
            get {
                return ResourceManager.GetString("ReportsWizard.MailstorageEvidPage.labelToInclude", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Export EML (EN).
        /// </summary>
        internal static string ReportsWizard_MailstorageEvidPage_radioButtonExportEml {
            get {
                return ResourceManager.GetString("ReportsWizard.MailstorageEvidPage.radioButtonExportEml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Export MHT (EN).
        /// </summary>
        internal static string ReportsWizard_MailstorageEvidPage_radioButtonExportMht {
            get {
                return ResourceManager.GetString("ReportsWizard.MailstorageEvidPage.radioButtonExportMht", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Include all folder mail (EN).
        /// </summary>
        internal static string ReportsWizard_MailstorageEvidPage_radioButtonMailAll {
            get {
                return ResourceManager.GetString("ReportsWizard.MailstorageEvidPage.radioButtonMailAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Only checked (EN).
        /// </summary>
        internal static string ReportsWizard_MailstorageEvidPage_radioButtonMailChecked {
            get {
                return ResourceManager.GetString("ReportsWizard.MailstorageEvidPage.radioButtonMailChecked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Don&apos;t include mail (EN).
        /// </summary>
        internal static string ReportsWizard_MailstorageEvidPage_radioButtonMailDontInclude {
            get {
                return ResourceManager.GetString("ReportsWizard.MailstorageEvidPage.radioButtonMailDontInclude", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную This screen allows Mobile evidence to be configured for inclusion in the report. (EN).
        /// </summary>
        internal static string ReportsWizard_MobilePage_HeaderText {
            get {
                return ResourceManager.GetString("ReportsWizard.MobilePage.HeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Mobile Properties (EN).
        /// </summary>
        internal static string ReportsWizard_MobilePage_HeaderTitle {
            get {
                return ResourceManager.GetString("ReportsWizard.MobilePage.HeaderTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную If selected, page will be created in the report directory (EN).
        /// </summary>
        internal static string ReportsWizard_MobilePage_labelDS {
            get {
                return ResourceManager.GetString("ReportsWizard.MobilePage.labelDS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную An Mobile HTML page can optionally be created. The page enables the user to view all of the Mobile folder applications and messages with all of their properties in one HTML page. (EN).
        /// </summary>
        internal static string ReportsWizard_MobilePage_labelIPhone {
            get {
                return ResourceManager.GetString("ReportsWizard.MobilePage.labelIPhone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Include all page DS_Store evidences (EN).
        /// </summary>
        internal static string ReportsWizard_MobilePage_radioButtonDSAll {
            get {
                return ResourceManager.GetString("ReportsWizard.MobilePage.radioButtonDSAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Only checked (EN).
        /// </summary>
        internal static string ReportsWizard_MobilePage_radioButtonDSCheched {
            get {
                return ResourceManager.GetString("ReportsWizard.MobilePage.radioButtonDSCheched", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Don&apos;t include DS_Store evidences (EN).
        /// </summary>
        internal static string ReportsWizard_MobilePage_radioButtonDSDont {
            get {
                return ResourceManager.GetString("ReportsWizard.MobilePage.radioButtonDSDont", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Include all page Mobile evidences (EN).
        /// </summary>
        internal static string ReportsWizard_MobilePage_radioButtonIPhoneAll {
            get {
                return ResourceManager.GetString("ReportsWizard.MobilePage.radioButtonIPhoneAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Only checked (EN).
        /// </summary>
        internal static string ReportsWizard_MobilePage_radioButtonIPhoneCheched {
            get {
                return ResourceManager.GetString("ReportsWizard.MobilePage.radioButtonIPhoneCheched", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Don&apos;t include Mobile evidences (EN).
        /// </summary>
        internal static string ReportsWizard_MobilePage_radioButtonIPhoneDont {
            get {
                return ResourceManager.GetString("ReportsWizard.MobilePage.radioButtonIPhoneDont", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Choose bookmark types to be included in the report (EN).
        /// </summary>
        internal static string ReportsWizard_OthersPage_HeaderText {
            get {
                return ResourceManager.GetString("ReportsWizard.OthersPage.HeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Other Evidence Parameters (EN).
        /// </summary>
        internal static string ReportsWizard_OthersPage_HeaderTitle {
            get {
                return ResourceManager.GetString("ReportsWizard.OthersPage.HeaderTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Include references (EN).
        /// </summary>
        internal static string ReportsWizard_OthersPage_labelArch {
            get {
                return ResourceManager.GetString("ReportsWizard.OthersPage.labelArch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Filter evidence sources in the report (EN).
        /// </summary>
        internal static string ReportsWizard_OthersPage_labelOle {
            get {
                return ResourceManager.GetString("ReportsWizard.OthersPage.labelOle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Include OLE Data (EN).
        /// </summary>
        internal static string ReportsWizard_OthersPage_labelOleData {
            get {
                return ResourceManager.GetString("ReportsWizard.OthersPage.labelOleData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Include references (EN).
        /// </summary>
        internal static string ReportsWizard_OthersPage_labelSQLite {
            get {
                return ResourceManager.GetString("ReportsWizard.OthersPage.labelSQLite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Include all page Compressed Archive Evidences (EN).
        /// </summary>
        internal static string ReportsWizard_OthersPage_radioButtonArchAll {
            get {
                return ResourceManager.GetString("ReportsWizard.OthersPage.radioButtonArchAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Only checked (EN).
        /// </summary>
        internal static string ReportsWizard_OthersPage_radioButtonArchChecked {
            get {
                return ResourceManager.GetString("ReportsWizard.OthersPage.radioButtonArchChecked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Don&apos;t include Archive evidences (EN).
        /// </summary>
        internal static string ReportsWizard_OthersPage_radioButtonArchDont {
            get {
                return ResourceManager.GetString("ReportsWizard.OthersPage.radioButtonArchDont", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Don&apos;t include any Other Evidences (EN).
        /// </summary>
        internal static string ReportsWizard_OthersPage_radioButtonDontInclude {
            get {
                return ResourceManager.GetString("ReportsWizard.OthersPage.radioButtonDontInclude", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную All OLE sources (EN).
        /// </summary>
        internal static string ReportsWizard_OthersPage_radioButtonOleAll {
            get {
                return ResourceManager.GetString("ReportsWizard.OthersPage.radioButtonOleAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Only checked (EN).
        /// </summary>
        internal static string ReportsWizard_OthersPage_radioButtonOleChecked {
            get {
                return ResourceManager.GetString("ReportsWizard.OthersPage.radioButtonOleChecked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Only summary (EN).
        /// </summary>
        internal static string ReportsWizard_OthersPage_radioButtonOleGeneral {
            get {
                return ResourceManager.GetString("ReportsWizard.OthersPage.radioButtonOleGeneral", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Include all page OLE Data (EN).
        /// </summary>
        internal static string ReportsWizard_OthersPage_radioButtonOleIncludeAll {
            get {
                return ResourceManager.GetString("ReportsWizard.OthersPage.radioButtonOleIncludeAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Include all page SQLite Databases (EN).
        /// </summary>
        internal static string ReportsWizard_OthersPage_radioButtonSQLiteAll {
            get {
                return ResourceManager.GetString("ReportsWizard.OthersPage.radioButtonSQLiteAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Only checked (EN).
        /// </summary>
        internal static string ReportsWizard_OthersPage_radioButtonSQLiteChecked {
            get {
                return ResourceManager.GetString("ReportsWizard.OthersPage.radioButtonSQLiteChecked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Don&apos;t include SQLite database aggregation (EN).
        /// </summary>
        internal static string ReportsWizard_OthersPage_radioButtonSQLiteDont {
            get {
                return ResourceManager.GetString("ReportsWizard.OthersPage.radioButtonSQLiteDont", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную This screen allows registry evidences to be configured for inclusion in the report.
        /// </summary>
        internal static string ReportsWizard_RegistryPage_HeaderText {
            get {
                return ResourceManager.GetString("ReportsWizard.RegistryPage.HeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Registry Properties (EN).
        /// </summary>
        internal static string ReportsWizard_RegistryPage_HeaderTitle {
            get {
                return ResourceManager.GetString("ReportsWizard.RegistryPage.HeaderTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Registry HTML page can optionally be created. The page enables the user to view all of the registry sources and subkeys with all of their properties in one HTML page. (EN).
        /// </summary>
        internal static string ReportsWizard_RegistryPage_labelProp {
            get {
                return ResourceManager.GetString("ReportsWizard.RegistryPage.labelProp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Include registry values (EN).
        /// </summary>
        internal static string ReportsWizard_RegistryPage_labelRegistry {
            get {
                return ResourceManager.GetString("ReportsWizard.RegistryPage.labelRegistry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную The values are: NTUser.dat, Current Usage, Uninstall, User Assist, OS Install, Typed URL, HKCU History, Tree Size Settings, Recent docs and PC Name (EN).
        /// </summary>
        internal static string ReportsWizard_RegistryPage_labelVal {
            get {
                return ResourceManager.GetString("ReportsWizard.RegistryPage.labelVal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Only checked (EN).
        /// </summary>
        internal static string ReportsWizard_RegistryPage_radioButtonRegistryChecked {
            get {
                return ResourceManager.GetString("ReportsWizard.RegistryPage.radioButtonRegistryChecked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Don&apos;t include any registry evidences (EN).
        /// </summary>
        internal static string ReportsWizard_RegistryPage_radioButtonRegistryDontInclude {
            get {
                return ResourceManager.GetString("ReportsWizard.RegistryPage.radioButtonRegistryDontInclude", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Include all sources (EN).
        /// </summary>
        internal static string ReportsWizard_RegistryPage_radioButtonRegistryIncludeAll {
            get {
                return ResourceManager.GetString("ReportsWizard.RegistryPage.radioButtonRegistryIncludeAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Report Filters (EN).
        /// </summary>
        internal static string ReportsWizard_ReportFiltersForm_Header {
            get {
                return ResourceManager.GetString("ReportsWizard.ReportFiltersForm.Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Save report options and start building the report? (EN).
        /// </summary>
        internal static string ReportsWizard_Save {
            get {
                return ResourceManager.GetString("ReportsWizard.Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Export all sorted files and folders (block-wise hash categorized) (EN).
        /// </summary>
        internal static string ReportsWizard_SortedFilesPage_checkBoxExportFiles {
            get {
                return ResourceManager.GetString("ReportsWizard.SortedFilesPage.checkBoxExportFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную This screen allows Sorted Files evidence to be configured for inclusion in the report. (EN).
        /// </summary>
        internal static string ReportsWizard_SortedFilesPage_HeaderText {
            get {
                return ResourceManager.GetString("ReportsWizard.SortedFilesPage.HeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Sorted Files (EN).
        /// </summary>
        internal static string ReportsWizard_SortedFilesPage_HeaderTitle {
            get {
                return ResourceManager.GetString("ReportsWizard.SortedFilesPage.HeaderTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную The following Sorted File categories are ignored in the report (P2Cfg.xml) (EN).
        /// </summary>
        internal static string ReportsWizard_SortedFilesPage_labelSortedFilesToInclude {
            get {
                return ResourceManager.GetString("ReportsWizard.SortedFilesPage.labelSortedFilesToInclude", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Don&apos;t include sorted files (EN).
        /// </summary>
        internal static string ReportsWizard_SortedFilesPage_radioButtonDontInclude {
            get {
                return ResourceManager.GetString("ReportsWizard.SortedFilesPage.radioButtonDontInclude", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Include all sorted files (EN).
        /// </summary>
        internal static string ReportsWizard_SortedFilesPage_radioButtonIncludeAll {
            get {
                return ResourceManager.GetString("ReportsWizard.SortedFilesPage.radioButtonIncludeAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Only checked (EN).
        /// </summary>
        internal static string ReportsWizard_SortedFilesPage_radioButtonIncludeChecked {
            get {
                return ResourceManager.GetString("ReportsWizard.SortedFilesPage.radioButtonIncludeChecked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Add.
        /// </summary>
        internal static string ReportsWizard_SupplementaryFilesPage_buttonAdd {
            get {
                return ResourceManager.GetString("ReportsWizard.SupplementaryFilesPage.buttonAdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Remove.
        /// </summary>
        internal static string ReportsWizard_SupplementaryFilesPage_buttonRemove {
            get {
                return ResourceManager.GetString("ReportsWizard.SupplementaryFilesPage.buttonRemove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Записать в тело основного отчета (EN).
        /// </summary>
        internal static string ReportsWizard_SupplementaryFilesPage_checkBoxAddCaseLog {
            get {
                return ResourceManager.GetString("ReportsWizard.SupplementaryFilesPage.checkBoxAddCaseLog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Экспортировать в виде отдельного html-файла (EN).
        /// </summary>
        internal static string ReportsWizard_SupplementaryFilesPage_checkBoxExportCaseLog {
            get {
                return ResourceManager.GetString("ReportsWizard.SupplementaryFilesPage.checkBoxExportCaseLog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Дополнительные файлы (EN).
        /// </summary>
        internal static string ReportsWizard_SupplementaryFilesPage_FormHeaderTitle {
            get {
                return ResourceManager.GetString("ReportsWizard.SupplementaryFilesPage.FormHeaderTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Этот диалог позволяет выбрать дополнительные файлы, которые будут включены в собираемый отчет (EN).
        /// </summary>
        internal static string ReportsWizard_SupplementaryFilesPage_HeaderText {
            get {
                return ResourceManager.GetString("ReportsWizard.SupplementaryFilesPage.HeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Дополнительные файлы (EN).
        /// </summary>
        internal static string ReportsWizard_SupplementaryFilesPage_HeaderTitle {
            get {
                return ResourceManager.GetString("ReportsWizard.SupplementaryFilesPage.HeaderTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Вести лог (EN).
        /// </summary>
        internal static string ReportsWizard_SupplementaryFilesPage_labelCaseLog {
            get {
                return ResourceManager.GetString("ReportsWizard.SupplementaryFilesPage.labelCaseLog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Добавление дополнительных файлов перед запуском отчета. (EN).
        /// </summary>
        internal static string ReportsWizard_SupplementaryFilesPage_labelInfo {
            get {
                return ResourceManager.GetString("ReportsWizard.SupplementaryFilesPage.labelInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Чтобы добавить дополнительный файл, нажмите кнопку &quot;Add&quot;. Файлы-сведения будут копированы в итоговый отчет. (EN).
        /// </summary>
        internal static string ReportsWizard_SupplementaryFilesPage_labelNote {
            get {
                return ResourceManager.GetString("ReportsWizard.SupplementaryFilesPage.labelNote", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Report Wizard (EN).
        /// </summary>
        internal static string ReportsWizard_Title {
            get {
                return ResourceManager.GetString("ReportsWizard.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Acquire New Source.
        /// </summary>
        internal static string Ribbon_Button_AcquireEvidenceSource {
            get {
                return ResourceManager.GetString("Ribbon.Button.AcquireEvidenceSource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Add Sources to Project.
        /// </summary>
        internal static string Ribbon_Button_AcquireEvidenceSource_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.AcquireEvidenceSource.Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Activate.
        /// </summary>
        internal static string Ribbon_Button_Activate {
            get {
                return ResourceManager.GetString("Ribbon.Button.Activate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную One PC - One Activation.
        /// </summary>
        internal static string Ribbon_Button_Activate_Description {
            get {
                return ResourceManager.GetString("Ribbon.Button.Activate.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Activation.
        /// </summary>
        internal static string Ribbon_Button_Activate_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.Activate.Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Activate.
        /// </summary>
        internal static string Ribbon_Button_Activation {
            get {
                return ResourceManager.GetString("Ribbon.Button.Activation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Add Bookmark.
        /// </summary>
        internal static string Ribbon_Button_AddBookmark {
            get {
                return ResourceManager.GetString("Ribbon.Button.AddBookmark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Bookmark Selected Data.
        /// </summary>
        internal static string Ribbon_Button_AddBookmark_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.AddBookmark.Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Add Bookmarks To Search Result.
        /// </summary>
        internal static string Ribbon_Button_AddBookmarksSearchResult {
            get {
                return ResourceManager.GetString("Ribbon.Button.AddBookmarksSearchResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Add Bookmarks To Search Result.
        /// </summary>
        internal static string Ribbon_Button_AddBookmarksSearchResult_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.AddBookmarksSearchResult.Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Add Comment.
        /// </summary>
        internal static string Ribbon_Button_AddComment {
            get {
                return ResourceManager.GetString("Ribbon.Button.AddComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Add comment to selected item.
        /// </summary>
        internal static string Ribbon_Button_AddComment_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.AddComment.Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную New Source of Evidence.
        /// </summary>
        internal static string Ribbon_Button_AddEvidence {
            get {
                return ResourceManager.GetString("Ribbon.Button.AddEvidence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Add New Sources.
        /// </summary>
        internal static string Ribbon_Button_AddEvidence_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.AddEvidence.Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную File Signature Database.
        /// </summary>
        internal static string Ribbon_Button_AddFileMD5HashDatabase {
            get {
                return ResourceManager.GetString("Ribbon.Button.AddFileMD5HashDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Add File Signature Database.
        /// </summary>
        internal static string Ribbon_Button_AddFileMD5HashDatabase_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.AddFileMD5HashDatabase.Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Add Folder.
        /// </summary>
        internal static string Ribbon_Button_AddFolder {
            get {
                return ResourceManager.GetString("Ribbon.Button.AddFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Add Folder For Sources.
        /// </summary>
        internal static string Ribbon_Button_AddFolder_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.AddFolder.Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Add New Group.
        /// </summary>
        internal static string Ribbon_Button_AddNewGroup {
            get {
                return ResourceManager.GetString("Ribbon.Button.AddNewGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Add New Group.
        /// </summary>
        internal static string Ribbon_Button_AddNewGroup_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.AddNewGroup.Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Attach MD5 Database.
        /// </summary>
        internal static string Ribbon_Button_AddNewMD5 {
            get {
                return ResourceManager.GetString("Ribbon.Button.AddNewMD5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Attach Or Edit MD5 Database.
        /// </summary>
        internal static string Ribbon_Button_AddNewMD5_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.AddNewMD5.Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Add New Tab.
        /// </summary>
        internal static string Ribbon_Button_AddNewTab {
            get {
                return ResourceManager.GetString("Ribbon.Button.AddNewTab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Add New Tab.
        /// </summary>
        internal static string Ribbon_Button_AddNewTab_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.AddNewTab.Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Add To Skip List.
        /// </summary>
        internal static string Ribbon_Button_AddToSkipList {
            get {
                return ResourceManager.GetString("Ribbon.Button.AddToSkipList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Add To Skip List.
        /// </summary>
        internal static string Ribbon_Button_AddToSkipList_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.AddToSkipList.Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Advanced Search.
        /// </summary>
        internal static string Ribbon_Button_AddvancedSearch {
            get {
                return ResourceManager.GetString("Ribbon.Button.AddvancedSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Advanced Search.
        /// </summary>
        internal static string Ribbon_Button_AddvancedSearch_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.AddvancedSearch.Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Attach Existing Project.
        /// </summary>
        internal static string Ribbon_Button_AttachExsistingDatabase {
            get {
                return ResourceManager.GetString("Ribbon.Button.AttachExsistingDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Attach Existing Project.
        /// </summary>
        internal static string Ribbon_Button_AttachExsistingDatabase_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.AttachExsistingDatabase.Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Back.
        /// </summary>
        internal static string Ribbon_Button_Back {
            get {
                return ResourceManager.GetString("Ribbon.Button.Back", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Back.
        /// </summary>
        internal static string Ribbon_Button_Back_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.Back.Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Batch Export.
        /// </summary>
        internal static string Ribbon_Button_BatchExport {
            get {
                return ResourceManager.GetString("Ribbon.Button.BatchExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Batch Export For Sorted Files.
        /// </summary>
        internal static string Ribbon_Button_BatchExport_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.BatchExport.Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Bookmark Selected.
        /// </summary>
        internal static string Ribbon_Button_BookmarkSelectedData {
            get {
                return ResourceManager.GetString("Ribbon.Button.BookmarkSelectedData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Bookmark Selected Data.
        /// </summary>
        internal static string Ribbon_Button_BookmarkSelectedData_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.BookmarkSelectedData.Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Bookmarks Search Result.
        /// </summary>
        internal static string Ribbon_Button_BookmarksFounddata {
            get {
                return ResourceManager.GetString("Ribbon.Button.BookmarksFounddata", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Display Search Result.
        /// </summary>
        internal static string Ribbon_Button_BookmarksFounddata_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.BookmarksFounddata.Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Bookmarks Pane.
        /// </summary>
        internal static string Ribbon_Button_BookmarksPane {
            get {
                return ResourceManager.GetString("Ribbon.Button.BookmarksPane", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Toogle Bookmarks Pane.
        /// </summary>
        internal static string Ribbon_Button_BookmarksPane_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.BookmarksPane.Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную 48 Hour Activation.
        /// </summary>
        internal static string Ribbon_Button_Buy48HourVersion {
            get {
                return ResourceManager.GetString("Ribbon.Button.Buy48HourVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Activate 48 Hour Demo Version.
        /// </summary>
        internal static string Ribbon_Button_Buy48HourVersion_Description {
            get {
                return ResourceManager.GetString("Ribbon.Button.Buy48HourVersion.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Activation.
        /// </summary>
        internal static string Ribbon_Button_BuyFullVersion {
            get {
                return ResourceManager.GetString("Ribbon.Button.BuyFullVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Diagnostics.
        /// </summary>
        internal static string Ribbon_Button_BuyFullVersion_Description {
            get {
                return ResourceManager.GetString("Ribbon.Button.BuyFullVersion.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Calculate Sub Key Hash.
        /// </summary>
        internal static string Ribbon_Button_CalculateSubkeyHash {
            get {
                return ResourceManager.GetString("Ribbon.Button.CalculateSubkeyHash", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Calculate Sub Key Hash.
        /// </summary>
        internal static string Ribbon_Button_CalculateSubkeyHash_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.CalculateSubkeyHash.Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Options.
        /// </summary>
        internal static string Ribbon_Button_ChangeSettings {
            get {
                return ResourceManager.GetString("Ribbon.Button.ChangeSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Change Settings.
        /// </summary>
        internal static string Ribbon_Button_ChangeSettings_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.ChangeSettings.Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Show/Hide Sources.
        /// </summary>
        internal static string Ribbon_Button_ChangeSource {
            get {
                return ResourceManager.GetString("Ribbon.Button.ChangeSource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Show/Hide All Sources.
        /// </summary>
        internal static string Ribbon_Button_ChangeSource_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.ChangeSource.Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Tiled File Viewer.
        /// </summary>
        internal static string Ribbon_Button_ChatRTF {
            get {
                return ResourceManager.GetString("Ribbon.Button.ChatRTF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Tiled File Viewer.
        /// </summary>
        internal static string Ribbon_Button_ChatRTF_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.ChatRTF.Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Clear.
        /// </summary>
        internal static string Ribbon_Button_ClearRes {
            get {
                return ResourceManager.GetString("Ribbon.Button.ClearRes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Clear Sorting And Indexing.
        /// </summary>
        internal static string Ribbon_Button_ClearSortingAndIndexing {
            get {
                return ResourceManager.GetString("Ribbon.Button.ClearSortingAndIndexing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Clear Sorted Files And Inverted Index.
        /// </summary>
        internal static string Ribbon_Button_ClearSortingAndIndexing_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.ClearSortingAndIndexing.Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Close All Tabs.
        /// </summary>
        internal static string Ribbon_Button_CloseAllTabs {
            get {
                return ResourceManager.GetString("Ribbon.Button.CloseAllTabs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Close All Tabs.
        /// </summary>
        internal static string Ribbon_Button_CloseAllTabs_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.CloseAllTabs.Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Log.
        /// </summary>
        internal static string Ribbon_Button_CommonLogPane {
            get {
                return ResourceManager.GetString("Ribbon.Button.CommonLogPane", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Toogle Common Log Pane.
        /// </summary>
        internal static string Ribbon_Button_CommonLogPane_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.CommonLogPane.Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Content Analysis.
        /// </summary>
        internal static string Ribbon_Button_ContentAnalysis {
            get {
                return ResourceManager.GetString("Ribbon.Button.ContentAnalysis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Content Analysis.
        /// </summary>
        internal static string Ribbon_Button_ContentAnalysis_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.ContentAnalysis.Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Create Attachments List.
        /// </summary>
        internal static string Ribbon_Button_CreateAttachmentList {
            get {
                return ResourceManager.GetString("Ribbon.Button.CreateAttachmentList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Create Attachments List.
        /// </summary>
        internal static string Ribbon_Button_CreateAttachmentList_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.CreateAttachmentList.Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Create Forensic Container.
        /// </summary>
        internal static string Ribbon_Button_CreateForensicContainer {
            get {
                return ResourceManager.GetString("Ribbon.Button.CreateForensicContainer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Create Forensic Container.
        /// </summary>
        internal static string Ribbon_Button_CreateForensicContainer_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.CreateForensicContainer.Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Create New Hash Datebase.
        /// </summary>
        internal static string Ribbon_Button_CreateNewDatabaseHash {
            get {
                return ResourceManager.GetString("Ribbon.Button.CreateNewDatabaseHash", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Create New Hash Datebase.
        /// </summary>
        internal static string Ribbon_Button_CreateNewDatabaseHash_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.CreateNewDatabaseHash.Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Detach Hash Database.
        /// </summary>
        internal static string Ribbon_Button_DetachDatabaseHash {
            get {
                return ResourceManager.GetString("Ribbon.Button.DetachDatabaseHash", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Detach Hash Database.
        /// </summary>
        internal static string Ribbon_Button_DetachDatabaseHash_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.DetachDatabaseHash.Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Disable Logging.
        /// </summary>
        internal static string Ribbon_Button_DisableLogging {
            get {
                return ResourceManager.GetString("Ribbon.Button.DisableLogging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Edit Bookmark.
        /// </summary>
        internal static string Ribbon_Button_EditBookmark {
            get {
                return ResourceManager.GetString("Ribbon.Button.EditBookmark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Edit Bookmark.
        /// </summary>
        internal static string Ribbon_Button_EditBookmark_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.EditBookmark.Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Edit Description.
        /// </summary>
        internal static string Ribbon_Button_EditDescription {
            get {
                return ResourceManager.GetString("Ribbon.Button.EditDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Edit Description.
        /// </summary>
        internal static string Ribbon_Button_EditDescription_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.EditDescription.Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Edit Folder Info.
        /// </summary>
        internal static string Ribbon_Button_EditFolder {
            get {
                return ResourceManager.GetString("Ribbon.Button.EditFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Edit Folder Info.
        /// </summary>
        internal static string Ribbon_Button_EditFolder_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.EditFolder.Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную E-mail.
        /// </summary>
        internal static string Ribbon_Button_EmailData {
            get {
                return ResourceManager.GetString("Ribbon.Button.EmailData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную E-mail Selected.
        /// </summary>
        internal static string Ribbon_Button_EmailData_Hint {
            get {
                return ResourceManager.GetString("Ribbon.Button.EmailData.Hint", resourceCulture);
            }
        }
    }
}

namespace P2CModel.Resources {
    using System;
    
    
    internal partial class HeaderResources_EN {
        
        /// <summary>
        ///   Looks up a localized string similar to Report Results.
        /// </summary>
        internal static string Nodes_ReportResultsNode_Name {
            get {
                return ResourceManager.GetString("Nodes.ReportResultsNode.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to M$ Autorun Keys.
        /// </summary>
        internal static string Nodes_SA_Autorun {
            get {
                return ResourceManager.GetString("Nodes.SA_Autorun", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to M$ Drivers Info.
        /// </summary>
        internal static string Nodes_SA_Drivers {
            get {
                return ResourceManager.GetString("Nodes.SA_Drivers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to M$ IE Zone Mappings.
        /// </summary>
        internal static string Nodes_SA_Explorer {
            get {
                return ResourceManager.GetString("Nodes.SA_Explorer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to M$ Known Dlls.
        /// </summary>
        internal static string Nodes_SA_KnownDlls {
            get {
                return ResourceManager.GetString("Nodes.SA_KnownDlls", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to M$ OS Info.
        /// </summary>
        internal static string Nodes_SA_OsInfo {
            get {
                return ResourceManager.GetString("Nodes.SA_OsInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to M$ Programs.
        /// </summary>
        internal static string Nodes_SA_Programs {
            get {
                return ResourceManager.GetString("Nodes.SA_Programs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to M$ Services Info.
        /// </summary>
        internal static string Nodes_SA_Services {
            get {
                return ResourceManager.GetString("Nodes.SA_Services", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to M$ USB Storage Devices.
        /// </summary>
        internal static string Nodes_SA_UsbStor {
            get {
                return ResourceManager.GetString("Nodes.SA_UsbStor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to M$ Users Info.
        /// </summary>
        internal static string Nodes_SA_UsersInfo {
            get {
                return ResourceManager.GetString("Nodes.SA_UsersInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Category.
        /// </summary>
        internal static string Nodes_TablesRootNode_Properties_Category {
            get {
                return ResourceManager.GetString("Nodes.TablesRootNode.Properties.Category", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Categories Stored.
        /// </summary>
        internal static string Nodes_TablesRootNode_Properties_CategoryStored {
            get {
                return ResourceManager.GetString("Nodes.TablesRootNode.Properties.CategoryStored", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GUID.
        /// </summary>
        internal static string Nodes_TablesRootNode_Properties_Guid {
            get {
                return ResourceManager.GetString("Nodes.TablesRootNode.Properties.Guid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Modified.
        /// </summary>
        internal static string Nodes_TablesRootNode_Properties_LastModified {
            get {
                return ResourceManager.GetString("Nodes.TablesRootNode.Properties.LastModified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Path.
        /// </summary>
        internal static string Nodes_TablesRootNode_Properties_Path {
            get {
                return ResourceManager.GetString("Nodes.TablesRootNode.Properties.Path", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Specific File Types.
        /// </summary>
        internal static string Nodes_TypesRootNode {
            get {
                return ResourceManager.GetString("Nodes.TypesRootNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Categories.
        /// </summary>
        internal static string Nodes_TallevioViewNode_Properties_CategoryHashes {
            get {
                return ResourceManager.GetString("Nodes.TallevioViewNode.Properties.CategoryHashes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Category.
        /// </summary>
        internal static string Nodes_TallevioViewNode_Properties_FileCategory {
            get {
                return ResourceManager.GetString("Nodes.TallevioViewNode.Properties.FileCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File Name.
        /// </summary>
        internal static string Nodes_TallevioViewNode_Properties_FileName {
            get {
                return ResourceManager.GetString("Nodes.TallevioViewNode.Properties.FileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File Size.
        /// </summary>
        internal static string Nodes_TallevioViewNode_Properties_FileSize {
            get {
                return ResourceManager.GetString("Nodes.TallevioViewNode.Properties.FileSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MD5.
        /// </summary>
        internal static string Nodes_TallevioViewNode_Properties_MD5 {
            get {
                return ResourceManager.GetString("Nodes.TallevioViewNode.Properties.MD5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subject.
        /// </summary>
        internal static string Nodes_TallevioViewNode_Properties_ProductCategory {
            get {
                return ResourceManager.GetString("Nodes.TallevioViewNode.Properties.ProductCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        internal static string Nodes_TallevioViewNode_Properties_ProductDescription {
            get {
                return ResourceManager.GetString("Nodes.TallevioViewNode.Properties.ProductDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Homepage.
        /// </summary>
        internal static string Nodes_TallevioViewNode_Properties_ProductHomepage {
            get {
                return ResourceManager.GetString("Nodes.TallevioViewNode.Properties.ProductHomepage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manufacturer.
        /// </summary>
        internal static string Nodes_TallevioViewNode_Properties_ProductManufacturer {
            get {
                return ResourceManager.GetString("Nodes.TallevioViewNode.Properties.ProductManufacturer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string Nodes_TallevioViewNode_Properties_ProductName {
            get {
                return ResourceManager.GetString("Nodes.TallevioViewNode.Properties.ProductName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OS.
        /// </summary>
        internal static string Nodes_TallevioViewNode_Properties_ProductSystem {
            get {
                return ResourceManager.GetString("Nodes.TallevioViewNode.Properties.ProductSystem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Version.
        /// </summary>
        internal static string Nodes_TallevioViewNode_Properties_ProductVersion {
            get {
                return ResourceManager.GetString("Nodes.TallevioViewNode.Properties.ProductVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SHA1.
        /// </summary>
        internal static string Nodes_TallevioViewNode_Properties_SHA1 {
            get {
                return ResourceManager.GetString("Nodes.TallevioViewNode.Properties.SHA1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not Available.
        /// </summary>
        internal static string NotAvailable {
            get {
                return ResourceManager.GetString("NotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password (optional, only for password protected stores).
        /// </summary>
        internal static string NSFParamsForm_labelPassword {
            get {
                return ResourceManager.GetString("NSFParamsForm.labelPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User ID file (*.id).
        /// </summary>
        internal static string NSFParamsForm_labelUserId {
            get {
                return ResourceManager.GetString("NSFParamsForm.labelUserId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lotus Notes Parameters.
        /// </summary>
        internal static string NSFParamsForm_Title {
            get {
                return ResourceManager.GetString("NSFParamsForm.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Non-Allocated  Search for deleted folders in MFT (useful when case is partitioned or corrupted).
        /// </summary>
        internal static string NTFSSettingsPage_checkBoxEmptySpacesEnabled {
            get {
                return ResourceManager.GetString("NTFSSettingsPage.checkBoxEmptySpacesEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search for deleted folders in MFT (useful when case is partitioned or corrupted).
        /// </summary>
        internal static string NTFSSettingsPage_checkBoxRecoverFolders {
            get {
                return ResourceManager.GetString("NTFSSettingsPage.checkBoxRecoverFolders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search for deleted files in case. (slow).
        /// </summary>
        internal static string NTFSSettingsPage_checkBoxSearchDeleted {
            get {
                return ResourceManager.GetString("NTFSSettingsPage.checkBoxSearchDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show DOS names for NTFS files.
        /// </summary>
        internal static string NTFSSettingsPage_checkBoxShowDOSNames {
            get {
                return ResourceManager.GetString("NTFSSettingsPage.checkBoxShowDOSNames", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Build trash.
        /// </summary>
        internal static string NTFSSettingsPage_checkBoxTrashEnabled {
            get {
                return ResourceManager.GetString("NTFSSettingsPage.checkBoxTrashEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default NTFS collection settings.
        /// </summary>
        internal static string NTFSSettingsPage_labelDefauLtNTFSText {
            get {
                return ResourceManager.GetString("NTFSSettingsPage.labelDefauLtNTFSText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NTFS settings.
        /// </summary>
        internal static string NTFSSettingsPage_Title {
            get {
                return ResourceManager.GetString("NTFSSettingsPage.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Arabic.
        /// </summary>
        internal static string OCRLanguage_ara {
            get {
                return ResourceManager.GetString("OCRLanguage.ara", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bengali.
        /// </summary>
        internal static string OCRLanguage_ben {
            get {
                return ResourceManager.GetString("OCRLanguage.ben", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Chinese - Simplified.
        /// </summary>
        internal static string OCRLanguage_chi_sim {
            get {
                return ResourceManager.GetString("OCRLanguage.chi_sim", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Chinese - Traditional.
        /// </summary>
        internal static string OCRLanguage_chi_tra {
            get {
                return ResourceManager.GetString("OCRLanguage.chi_tra", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to German.
        /// </summary>
        internal static string OCRLanguage_deu {
            get {
                return ResourceManager.GetString("OCRLanguage.deu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Greek, Modern (1453-).
        /// </summary>
        internal static string OCRLanguage_ell {
            get {
                return ResourceManager.GetString("OCRLanguage.ell", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to English.
        /// </summary>
        internal static string OCRLanguage_eng {
            get {
                return ResourceManager.GetString("OCRLanguage.eng", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to French.
        /// </summary>
        internal static string OCRLanguage_fra {
            get {
                return ResourceManager.GetString("OCRLanguage.fra", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hindi.
        /// </summary>
        internal static string OCRLanguage_hin {
            get {
                return ResourceManager.GetString("OCRLanguage.hin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Italian.
        /// </summary>
        internal static string OCRLanguage_ita {
            get {
                return ResourceManager.GetString("OCRLanguage.ita", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Japanese.
        /// </summary>
        internal static string OCRLanguage_jpn {
            get {
                return ResourceManager.GetString("OCRLanguage.jpn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Portuguese.
        /// </summary>
        internal static string OCRLanguage_por {
            get {
                return ResourceManager.GetString("OCRLanguage.por", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Russian.
        /// </summary>
        internal static string OCRLanguage_rus {
            get {
                return ResourceManager.GetString("OCRLanguage.rus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spanish; Castilian.
        /// </summary>
        internal static string OCRLanguage_spa {
            get {
                return ResourceManager.GetString("OCRLanguage.spa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spanish; Castilian - Old.
        /// </summary>
        internal static string OCRLanguage_spa_old {
            get {
                return ResourceManager.GetString("OCRLanguage.spa_old", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        internal static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Id.
        /// </summary>
        internal static string OLEProperyListNode_Columns_Id {
            get {
                return ResourceManager.GetString("OLEProperyListNode.Columns.Id", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string OLEProperyListNode_Columns_Name {
            get {
                return ResourceManager.GetString("OLEProperyListNode.Columns.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value.
        /// </summary>
        internal static string OLEProperyListNode_Columns_Value {
            get {
                return ResourceManager.GetString("OLEProperyListNode.Columns.Value", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Variant Type.
        /// </summary>
        internal static string OLEProperyListNode_Columns_VarType {
            get {
                return ResourceManager.GetString("OLEProperyListNode.Columns.VarType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to P2 Plugin Processing Options.
        /// </summary>
        internal static string OptionsForm_P2EETitle {
            get {
                return ResourceManager.GetString("OptionsForm.P2EETitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Options.
        /// </summary>
        internal static string OptionsForm_Title {
            get {
                return ResourceManager.GetString("OptionsForm.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to P2 Commander.
        /// </summary>
        internal static string P2CC_About_labelText {
            get {
                return ResourceManager.GetString("P2CC_About.labelText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sort Files into Folders.
        /// </summary>
        internal static string P2CC_FileSortingWizard_MainOptinsForm_HeaderTitle {
            get {
                return ResourceManager.GetString("P2CC_FileSortingWizard.MainOptinsForm.HeaderTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select any options that you would like to apply to the recursive file sorting.
        /// </summary>
        internal static string P2CC_FileSortingWizard_RecursiveOptionsPage_HeaderText {
            get {
                return ResourceManager.GetString("P2CC_FileSortingWizard.RecursiveOptionsPage.HeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show Indexing Progress.
        /// </summary>
        internal static string P2CC_IndexingOptionsForm_Title {
            get {
                return ResourceManager.GetString("P2CC_IndexingOptionsForm.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This wizard will walk you through the P2 Commander new case settings.  You can choose types and attributes to display in the left column.  In the middle column, you can choose specific case folders and evidence to give the examiner focused view.  Indexing and Sorting can be started on evidence by right-clicking the evidence node and selecting &apos;Index.&apos;  Clicking the Index button/menu option will index the evidence in the left column and evidence nodes in the middle column.
        /// </summary>
        internal static string P2CC_NewCaseWizard_Welcome_Message {
            get {
                return ResourceManager.GetString("P2CC_NewCaseWizard.Welcome.Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to P2 Commander.
        /// </summary>
        internal static string P2CC_P2Commander_Title {
            get {
                return ResourceManager.GetString("P2CC_P2Commander.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Full.
        /// </summary>
        internal static string P2CC_PluginListForm_p2cFull {
            get {
                return ResourceManager.GetString("P2CC_PluginListForm.p2cFull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Managed.
        /// </summary>
        internal static string P2CC_PluginListForm_p2cManaged {
            get {
                return ResourceManager.GetString("P2CC_PluginListForm.p2cManaged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Native.
        /// </summary>
        internal static string P2CC_PluginListForm_p2cNative {
            get {
                return ResourceManager.GetString("P2CC_PluginListForm.p2cNative", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To register your copy of P2 Commander, please copy the Registration Info, complete the registration forms, and enter your Registration Code.
        ///
        ///After you register, you will receive a Registration Key via email.  Please see the User Manual on how to apply and update your registration.  Your registration is copy-specific and non-transferable.
        /// </summary>
        internal static string P2CC_Register_labelInfo {
            get {
                return ResourceManager.GetString("P2CC_Register.labelInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Register P2 Commander.
        /// </summary>
        internal static string P2CC_Register_Title {
            get {
                return ResourceManager.GetString("P2CC_Register.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export all evidences with chat messages.
        /// </summary>
        internal static string P2CC_ReportsWizard_ChatDBEvidencesPage_radioButtonChatAll {
            get {
                return ResourceManager.GetString("P2CC_ReportsWizard.ChatDBEvidencesPage.radioButtonChatAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add file system types to Browser Pane.
        /// </summary>
        internal static string P2CC_ReportsWizard_FilesystemTypesPage_labelCheckAdd {
            get {
                return ResourceManager.GetString("P2CC_ReportsWizard.FilesystemTypesPage.labelCheckAdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Index.
        /// </summary>
        internal static string P2CC_toolStripButtonStartIndexing {
            get {
                return ResourceManager.GetString("P2CC_toolStripButtonStartIndexing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Index.
        /// </summary>
        internal static string P2CC_toolStripButtonStartIndexingToolTip {
            get {
                return ResourceManager.GetString("P2CC_toolStripButtonStartIndexingToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File Types and Attributes.
        /// </summary>
        internal static string P2CC_TypesTreeView_Title {
            get {
                return ResourceManager.GetString("P2CC_TypesTreeView.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please complete the Incident Response Survey and enter your Registration Code below.
        /// </summary>
        internal static string P2Commander_RegistrationInfo_WELVINEX {
            get {
                return ResourceManager.GetString("P2Commander.RegistrationInfo.WELVINEX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to P2 Commander.
        /// </summary>
        internal static string P2Commander_Title {
            get {
                return ResourceManager.GetString("P2Commander.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to P2 Eco.
        /// </summary>
        internal static string P2Commander_Title_Companion {
            get {
                return ResourceManager.GetString("P2Commander.Title.Companion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to P2 Commander ZENRILOR Edition.
        /// </summary>
        internal static string P2Commander_Title_ZENRILOR {
            get {
                return ResourceManager.GetString("P2Commander.Title.ZENRILOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to P2 Commander for WELVINEX Edition.
        /// </summary>
        internal static string P2Commander_Title_WELVINEX {
            get {
                return ResourceManager.GetString("P2Commander.Title.WELVINEX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to P2 Commander.
        /// </summary>
        internal static string P2Commander_Title_Professional {
            get {
                return ResourceManager.GetString("P2Commander.Title.Professional", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Source.
        /// </summary>
        internal static string P2EE_EmailExportWizard_Source_HeaderTitle {
            get {
                return ResourceManager.GetString("P2EE_EmailExportWizard.Source.HeaderTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to P2 eMail Exporter.
        /// </summary>
        internal static string P2EE_EmailExportWizard_Title {
            get {
                return ResourceManager.GetString("P2EE_EmailExportWizard.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Partially matched.
        /// </summary>
        internal static string Partially {
            get {
                return ResourceManager.GetString("Partially", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password.
        /// </summary>
        internal static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Byte Count.
        /// </summary>
        internal static string PIDDSI_BYTECOUNT {
            get {
                return ResourceManager.GetString("PIDDSI_BYTECOUNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Category.
        /// </summary>
        internal static string PIDDSI_CATEGORY {
            get {
                return ResourceManager.GetString("PIDDSI_CATEGORY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Company.
        /// </summary>
        internal static string PIDDSI_COMPANY {
            get {
                return ResourceManager.GetString("PIDDSI_COMPANY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Content Status.
        /// </summary>
        internal static string PIDDSI_CONTENTSTATUS {
            get {
                return ResourceManager.GetString("PIDDSI_CONTENTSTATUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Content Type.
        /// </summary>
        internal static string PIDDSI_CONTENTTYPE {
            get {
                return ResourceManager.GetString("PIDDSI_CONTENTTYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Doc Parts.
        /// </summary>
        internal static string PIDDSI_DOCPARTS {
            get {
                return ResourceManager.GetString("PIDDSI_DOCPARTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Heading Pair.
        /// </summary>
        internal static string PIDDSI_HEADINGPAIR {
            get {
                return ResourceManager.GetString("PIDDSI_HEADINGPAIR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hidden Count.
        /// </summary>
        internal static string PIDDSI_HIDDENCOUNT {
            get {
                return ResourceManager.GetString("PIDDSI_HIDDENCOUNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Line Count.
        /// </summary>
        internal static string PIDDSI_LINECOUNT {
            get {
                return ResourceManager.GetString("PIDDSI_LINECOUNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Links Dirty.
        /// </summary>
        internal static string PIDDSI_LINKSDIRTY {
            get {
                return ResourceManager.GetString("PIDDSI_LINKSDIRTY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manager.
        /// </summary>
        internal static string PIDDSI_MANAGER {
            get {
                return ResourceManager.GetString("PIDDSI_MANAGER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MM Clip Count.
        /// </summary>
        internal static string PIDDSI_MMCLIPCOUNT {
            get {
                return ResourceManager.GetString("PIDDSI_MMCLIPCOUNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Note Count.
        /// </summary>
        internal static string PIDDSI_NOTECOUNT {
            get {
                return ResourceManager.GetString("PIDDSI_NOTECOUNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Par Count.
        /// </summary>
        internal static string PIDDSI_PARCOUNT {
            get {
                return ResourceManager.GetString("PIDDSI_PARCOUNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Presentation Format.
        /// </summary>
        internal static string PIDDSI_PRESFORMAT {
            get {
                return ResourceManager.GetString("PIDDSI_PRESFORMAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scale.
        /// </summary>
        internal static string PIDDSI_SCALE {
            get {
                return ResourceManager.GetString("PIDDSI_SCALE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Slide Count.
        /// </summary>
        internal static string PIDDSI_SLIDECOUNT {
            get {
                return ResourceManager.GetString("PIDDSI_SLIDECOUNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to App Name.
        /// </summary>
        internal static string PIDSI_APPNAME {
            get {
                return ResourceManager.GetString("PIDSI_APPNAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Author.
        /// </summary>
        internal static string PIDSI_AUTHOR {
            get {
                return ResourceManager.GetString("PIDSI_AUTHOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Char Count.
        /// </summary>
        internal static string PIDSI_CHARCOUNT {
            get {
                return ResourceManager.GetString("PIDSI_CHARCOUNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comments.
        /// </summary>
        internal static string PIDSI_COMMENTS {
            get {
                return ResourceManager.GetString("PIDSI_COMMENTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create DTM.
        /// </summary>
        internal static string PIDSI_CREATE_DTM {
            get {
                return ResourceManager.GetString("PIDSI_CREATE_DTM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit Time.
        /// </summary>
        internal static string PIDSI_EDITTIME {
            get {
                return ResourceManager.GetString("PIDSI_EDITTIME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Keywords.
        /// </summary>
        internal static string PIDSI_KEYWORDS {
            get {
                return ResourceManager.GetString("PIDSI_KEYWORDS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Author.
        /// </summary>
        internal static string PIDSI_LASTAUTHOR {
            get {
                return ResourceManager.GetString("PIDSI_LASTAUTHOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Printed.
        /// </summary>
        internal static string PIDSI_LASTPRINTED {
            get {
                return ResourceManager.GetString("PIDSI_LASTPRINTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Save DTM.
        /// </summary>
        internal static string PIDSI_LASTSAVE_DTM {
            get {
                return ResourceManager.GetString("PIDSI_LASTSAVE_DTM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Page Count.
        /// </summary>
        internal static string PIDSI_PAGECOUNT {
            get {
                return ResourceManager.GetString("PIDSI_PAGECOUNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Revision Number.
        /// </summary>
        internal static string PIDSI_REVNUMBER {
            get {
                return ResourceManager.GetString("PIDSI_REVNUMBER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Security.
        /// </summary>
        internal static string PIDSI_SECURITY {
            get {
                return ResourceManager.GetString("PIDSI_SECURITY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subject.
        /// </summary>
        internal static string PIDSI_SUBJECT {
            get {
                return ResourceManager.GetString("PIDSI_SUBJECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Template.
        /// </summary>
        internal static string PIDSI_TEMPLATE {
            get {
                return ResourceManager.GetString("PIDSI_TEMPLATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thumbnail.
        /// </summary>
        internal static string PIDSI_THUMBNAIL {
            get {
                return ResourceManager.GetString("PIDSI_THUMBNAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Title.
        /// </summary>
        internal static string PIDSI_TITLE {
            get {
                return ResourceManager.GetString("PIDSI_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Word Count.
        /// </summary>
        internal static string PIDSI_WORDCOUNT {
            get {
                return ResourceManager.GetString("PIDSI_WORDCOUNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create Dump.
        /// </summary>
        internal static string PluginListForm_buttonCreateDump {
            get {
                return ResourceManager.GetString("PluginListForm.buttonCreateDump", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Collect Garbage.
        /// </summary>
        internal static string PluginListForm_buttonGCCollect {
            get {
                return ResourceManager.GetString("PluginListForm.buttonGCCollect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open Log Folder.
        /// </summary>
        internal static string PluginListForm_buttonOpenLogs {
            get {
                return ResourceManager.GetString("PluginListForm.buttonOpenLogs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Refresh.
        /// </summary>
        internal static string PluginListForm_buttonRefresh {
            get {
                return ResourceManager.GetString("PluginListForm.buttonRefresh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Write To Log.
        /// </summary>
        internal static string PluginListForm_buttonWriteToLog {
            get {
                return ResourceManager.GetString("PluginListForm.buttonWriteToLog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Heap Size.
        /// </summary>
        internal static string PluginListForm_columnHeaderHeapSize {
            get {
                return ResourceManager.GetString("PluginListForm.columnHeaderHeapSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Uncommited Heap Size.
        /// </summary>
        internal static string PluginListForm_columnHeaderHeapSizeUncommited {
            get {
                return ResourceManager.GetString("PluginListForm.columnHeaderHeapSizeUncommited", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string PluginListForm_columnHeaderName {
            get {
                return ResourceManager.GetString("PluginListForm.columnHeaderName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Description:.
        /// </summary>
        internal static string PluginListForm_labelDescr {
            get {
                return ResourceManager.GetString("PluginListForm.labelDescr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plugins:.
        /// </summary>
        internal static string PluginListForm_labelPlugins {
            get {
                return ResourceManager.GetString("PluginListForm.labelPlugins", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Full.
        /// </summary>
        internal static string PluginListForm_p2cFull {
            get {
                return ResourceManager.GetString("PluginListForm.p2cFull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Managed.
        /// </summary>
        internal static string PluginListForm_p2cManaged {
            get {
                return ResourceManager.GetString("PluginListForm.p2cManaged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Native.
        /// </summary>
        internal static string PluginListForm_p2cNative {
            get {
                return ResourceManager.GetString("PluginListForm.p2cNative", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Description: {0}
        ///File Version: {1}.
        /// </summary>
        internal static string PluginListForm_TextDescriptionWithFileVersion {
            get {
                return ResourceManager.GetString("PluginListForm.TextDescriptionWithFileVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plugin Information.
        /// </summary>
        internal static string PluginListForm_Title {
            get {
                return ResourceManager.GetString("PluginListForm.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plugin List.
        /// </summary>
        internal static string PluginListPage_Title {
            get {
                return ResourceManager.GetString("PluginListPage.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AOL Mailstore Import.
        /// </summary>
        internal static string PluginName_aol_import {
            get {
                return ResourceManager.GetString("PluginName.aol_import", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patch Messenger Logs (att) Exporter.
        /// </summary>
        internal static string PluginName_att_export {
            get {
                return ResourceManager.GetString("PluginName.att_export", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Batch Analysis Plugin.
        /// </summary>
        internal static string PluginName_bat_plugin {
            get {
                return ResourceManager.GetString("PluginName.bat_plugin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Outlook Express DBX Import.
        /// </summary>
        internal static string PluginName_dbx_import {
            get {
                return ResourceManager.GetString("PluginName.dbx_import", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exchange 2013 EDB Import.
        /// </summary>
        internal static string PluginName_edb_2013_import {
            get {
                return ResourceManager.GetString("PluginName.edb_2013_import", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exchange 5.5 EDB Import.
        /// </summary>
        internal static string PluginName_edb_5_5_import {
            get {
                return ResourceManager.GetString("PluginName.edb_5.5_import", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EML Exporter.
        /// </summary>
        internal static string PluginName_eml_export {
            get {
                return ResourceManager.GetString("PluginName.eml_export", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EML Import.
        /// </summary>
        internal static string PluginName_eml_plugin {
            get {
                return ResourceManager.GetString("PluginName.eml_plugin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Outlook Express Exporter.
        /// </summary>
        internal static string PluginName_emx_export {
            get {
                return ResourceManager.GetString("PluginName.emx_export", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Outlook Express Import.
        /// </summary>
        internal static string PluginName_emx_plugin {
            get {
                return ResourceManager.GetString("PluginName.emx_plugin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Eudora Email Import.
        /// </summary>
        internal static string PluginName_eudora_plugin {
            get {
                return ResourceManager.GetString("PluginName.eudora_plugin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GroupWise FLT Import.
        /// </summary>
        internal static string PluginName_gw_import {
            get {
                return ResourceManager.GetString("PluginName.gw_import", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Outlook MIME Convert (MHTML) Exporter.
        /// </summary>
        internal static string PluginName_mht_export {
            get {
                return ResourceManager.GetString("PluginName.mht_export", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MSG Email Export.
        /// </summary>
        internal static string PluginName_msg_export {
            get {
                return ResourceManager.GetString("PluginName.msg_export", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lotus NSF Import.
        /// </summary>
        internal static string PluginName_nsf_import {
            get {
                return ResourceManager.GetString("PluginName.nsf_import", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Outlook Import.
        /// </summary>
        internal static string PluginName_pst_export {
            get {
                return ResourceManager.GetString("PluginName.pst_export", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Outlook Export.
        /// </summary>
        internal static string PluginName_pst_import {
            get {
                return ResourceManager.GetString("PluginName.pst_import", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thunderbird Import.
        /// </summary>
        internal static string PluginName_thunderbird_plugin {
            get {
                return ResourceManager.GetString("PluginName.thunderbird_plugin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Windows Mail Import.
        /// </summary>
        internal static string PluginName_windows_mail_plugin {
            get {
                return ResourceManager.GetString("PluginName.windows_mail_plugin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Additional properties.
        /// </summary>
        internal static string PrintOptionsForm_additionalProperties {
            get {
                return ResourceManager.GetString("PrintOptionsForm.additionalProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to For an email that contains attachments, the attachments will appear in the report if all internal file types are supported by the Print Manager.
        /// </summary>
        internal static string PrintOptionsForm_allAvailable {
            get {
                return ResourceManager.GetString("PrintOptionsForm.allAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to For an email that contains attachments, any attachments that are supported by the Print Manager will be included in the report.
        /// </summary>
        internal static string PrintOptionsForm_anyAvailable {
            get {
                return ResourceManager.GetString("PrintOptionsForm.anyAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Attachment list.
        /// </summary>
        internal static string PrintOptionsForm_attachmentList {
            get {
                return ResourceManager.GetString("PrintOptionsForm.attachmentList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        internal static string PrintOptionsForm_buttonCancel {
            get {
                return ResourceManager.GetString("PrintOptionsForm.buttonCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preview....
        /// </summary>
        internal static string PrintOptionsForm_buttonPreview {
            get {
                return ResourceManager.GetString("PrintOptionsForm.buttonPreview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print....
        /// </summary>
        internal static string PrintOptionsForm_buttonPrint {
            get {
                return ResourceManager.GetString("PrintOptionsForm.buttonPrint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setup....
        /// </summary>
        internal static string PrintOptionsForm_buttonSetup {
            get {
                return ResourceManager.GetString("PrintOptionsForm.buttonSetup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to BCC.
        /// </summary>
        internal static string PrintOptionsForm_cbBCC {
            get {
                return ResourceManager.GetString("PrintOptionsForm.cbBCC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CC.
        /// </summary>
        internal static string PrintOptionsForm_cbCC {
            get {
                return ResourceManager.GetString("PrintOptionsForm.cbCC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TO.
        /// </summary>
        internal static string PrintOptionsForm_cbTO {
            get {
                return ResourceManager.GetString("PrintOptionsForm.cbTO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Starts print the attachment on a new page.
        /// </summary>
        internal static string PrintOptionsForm_checkBoxOnNewPage {
            get {
                return ResourceManager.GetString("PrintOptionsForm.checkBoxOnNewPage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print attachments using the following settings.
        /// </summary>
        internal static string PrintOptionsForm_checkBoxPrintAtt {
            get {
                return ResourceManager.GetString("PrintOptionsForm.checkBoxPrintAtt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Detailed header.
        /// </summary>
        internal static string PrintOptionsForm_detailedHeader {
            get {
                return ResourceManager.GetString("PrintOptionsForm.detailedHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fit image to page width.
        /// </summary>
        internal static string PrintOptionsForm_fitPage {
            get {
                return ResourceManager.GetString("PrintOptionsForm.fitPage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Body.
        /// </summary>
        internal static string PrintOptionsForm_groupBoxBody {
            get {
                return ResourceManager.GetString("PrintOptionsForm.groupBoxBody", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Header.
        /// </summary>
        internal static string PrintOptionsForm_groupBoxHeader {
            get {
                return ResourceManager.GetString("PrintOptionsForm.groupBoxHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recipients.
        /// </summary>
        internal static string PrintOptionsForm_groupBoxRecipients {
            get {
                return ResourceManager.GetString("PrintOptionsForm.groupBoxRecipients", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Html.
        /// </summary>
        internal static string PrintOptionsForm_html {
            get {
                return ResourceManager.GetString("PrintOptionsForm.html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select printing mode:.
        /// </summary>
        internal static string PrintOptionsForm_modeLabel {
            get {
                return ResourceManager.GetString("PrintOptionsForm.modeLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plain text.
        /// </summary>
        internal static string PrintOptionsForm_plainText {
            get {
                return ResourceManager.GetString("PrintOptionsForm.plainText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom settings.
        /// </summary>
        internal static string PrintOptionsForm_radioButtonCustom {
            get {
                return ResourceManager.GetString("PrintOptionsForm.radioButtonCustom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Simple settings.
        /// </summary>
        internal static string PrintOptionsForm_radioButtonSimple {
            get {
                return ResourceManager.GetString("PrintOptionsForm.radioButtonSimple", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rfc.
        /// </summary>
        internal static string PrintOptionsForm_rfcHeader {
            get {
                return ResourceManager.GetString("PrintOptionsForm.rfcHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rtf.
        /// </summary>
        internal static string PrintOptionsForm_rtf {
            get {
                return ResourceManager.GetString("PrintOptionsForm.rtf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print attachments and metadata.
        /// </summary>
        internal static string PrintOptionsForm_Title {
            get {
                return ResourceManager.GetString("PrintOptionsForm.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print Preview.
        /// </summary>
        internal static string PrintPreviewForm_Title {
            get {
                return ResourceManager.GetString("PrintPreviewForm.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Progress.
        /// </summary>
        internal static string ProgressForm_Title {
            get {
                return ResourceManager.GetString("ProgressForm.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exists.
        /// </summary>
        internal static string Properties_AdvancedSa_Exist {
            get {
                return ResourceManager.GetString("Properties.AdvancedSa.Exist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File system category.
        /// </summary>
        internal static string Properties_AdvancedSa_FSCategory {
            get {
                return ResourceManager.GetString("Properties.AdvancedSa.FSCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last access.
        /// </summary>
        internal static string Properties_AdvancedSa_LastAccessTime {
            get {
                return ResourceManager.GetString("Properties.AdvancedSa.LastAccessTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not available.
        /// </summary>
        internal static string Properties_AdvancedSa_NotAvailable {
            get {
                return ResourceManager.GetString("Properties.AdvancedSa.NotAvailable", resourceCulture);
            }
        }
    }
}

namespace P2CModel.Resources {
    using System;
    
    
    internal partial class HeaderResources_EN {

        internal static string NewCaseWizard_Title {
            get {
                return ResourceManager.GetString("NewCaseWizard.Title", resourceCulture);
            }
        }
        
        internal static string NewCaseWizard_Welcome_Message {
            get {
                return ResourceManager.GetString("NewCaseWizard.Welcome.Message", resourceCulture);
            }
        }
        
        internal static string NewCaseWizard_Welcome_Title {
            get {
                return ResourceManager.GetString("NewCaseWizard.Welcome.Title", resourceCulture);
            }
        }
        
        internal static string NewEvidenceForm_buttonChangeType {
            get {
                return ResourceManager.GetString("NewEvidenceForm.buttonChangeType", resourceCulture);
            }
        }
        
        internal static string NewEvidenceForm_buttonChangeType_NotSearch {
            get {
                return ResourceManager.GetString("NewEvidenceForm.buttonChangeType_NotSearch", resourceCulture);
            }
        }
        
        internal static string NewEvidenceForm_buttonRefresh {
            get {
                return ResourceManager.GetString("NewEvidenceForm.buttonRefresh", resourceCulture);
            }
        }
        
        internal static string NewEvidenceForm_buttonSearch {
            get {
                return ResourceManager.GetString("NewEvidenceForm.buttonSearch", resourceCulture);
            }
        }
        
        internal static string NewEvidenceForm_buttonSearchStop {
            get {
                return ResourceManager.GetString("NewEvidenceForm.buttonSearchStop", resourceCulture);
            }
        }
        
        internal static string NewEvidenceForm_buttonStartReg {
            get {
                return ResourceManager.GetString("NewEvidenceForm.buttonStartReg", resourceCulture);
            }
        }
        
        internal static string NewEvidenceForm_ColumnName {
            get {
                return ResourceManager.GetString("NewEvidenceForm.ColumnName", resourceCulture);
            }
        }
        
        internal static string NewEvidenceForm_ColumnPath {
            get {
                return ResourceManager.GetString("NewEvidenceForm.ColumnPath", resourceCulture);
            }
        }
        
        internal static string NewEvidenceForm_labelCategory {
            get {
                return ResourceManager.GetString("NewEvidenceForm.labelCategory", resourceCulture);
            }
        }
        
        internal static string NewEvidenceForm_labelPath {
            get {
                return ResourceManager.GetString("NewEvidenceForm.labelPath", resourceCulture);
            }
        }
        
        internal static string NewEvidenceForm_labelSearch {
            get {
                return ResourceManager.GetString("NewEvidenceForm.labelSearch", resourceCulture);
            }
        }
        
        internal static string NewEvidenceForm_labelSourceType {
            get {
                return ResourceManager.GetString("NewEvidenceForm.labelSourceType", resourceCulture);
            }
        }
        
        internal static string NewEvidenceForm_tabPagePath {
            get {
                return ResourceManager.GetString("NewEvidenceForm.tabPagePath", resourceCulture);
            }
        }
        
        internal static string NewEvidenceForm_tabPageRegistry {
            get {
                return ResourceManager.GetString("NewEvidenceForm.tabPageRegistry", resourceCulture);
            }
        }
        
        internal static string NewEvidenceForm_Title {
            get {
                return ResourceManager.GetString("NewEvidenceForm.Title", resourceCulture);
            }
        }
        
        internal static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        internal static string Nodes_AdvancedSaBrowsers {
            get {
                return ResourceManager.GetString("Nodes.AdvancedSaBrowsers", resourceCulture);
            }
        }
        
        internal static string Nodes_AdvancedSaChats {
            get {
                return ResourceManager.GetString("Nodes.AdvancedSaChats", resourceCulture);
            }
        }
        
        internal static string Nodes_AdvancedSaEmails {
            get {
                return ResourceManager.GetString("Nodes.AdvancedSaEmails", resourceCulture);
            }
        }
        
        internal static string Nodes_AdvancedSaMyDocs {
            get {
                return ResourceManager.GetString("Nodes.AdvancedSaMyDocs", resourceCulture);
            }
        }
        
        internal static string Nodes_AdvancedSaRecentlyFiles {
            get {
                return ResourceManager.GetString("Nodes.AdvancedSaRecentlyFiles", resourceCulture);
            }
        }
        
        internal static string Nodes_AdvancedSaRegistry {
            get {
                return ResourceManager.GetString("Nodes.AdvancedSaRegistry", resourceCulture);
            }
        }
        
        internal static string Nodes_AdvancedSaRootNode {
            get {
                return ResourceManager.GetString("Nodes.AdvancedSaRootNode", resourceCulture);
            }
        }
        
        internal static string Nodes_AgentsRootNode {
            get {
                return ResourceManager.GetString("Nodes.AgentsRootNode", resourceCulture);
            }
        }
        
        internal static string Nodes_AnalyzingProcess {
            get {
                return ResourceManager.GetString("Nodes.AnalyzingProcess", resourceCulture);
            }
        }
        
        internal static string Nodes_AuditLog_Properties_AuditLogAccess {
            get {
                return ResourceManager.GetString("Nodes.AuditLog.Properties.AuditLogAccess", resourceCulture);
            }
        }
        
        internal static string Nodes_AuditLog_Properties_AuditLogCategory {
            get {
                return ResourceManager.GetString("Nodes.AuditLog.Properties.AuditLogCategory", resourceCulture);
            }
        }
        
        internal static string Nodes_AuditLog_Properties_AuditLogDate {
            get {
                return ResourceManager.GetString("Nodes.AuditLog.Properties.AuditLogDate", resourceCulture);
            }
        }
        
        internal static string Nodes_AuditLog_Properties_AuditLogMd5 {
            get {
                return ResourceManager.GetString("Nodes.AuditLog.Properties.AuditLogMd5", resourceCulture);
            }
        }
        
        internal static string Nodes_AuditLog_Properties_AuditLogPath {
            get {
                return ResourceManager.GetString("Nodes.AuditLog.Properties.AuditLogPath", resourceCulture);
            }
        }
        
        internal static string Nodes_AuditLog_Properties_AuditLogSha1 {
            get {
                return ResourceManager.GetString("Nodes.AuditLog.Properties.AuditLogSha1", resourceCulture);
            }
        }
        
        internal static string Nodes_AuditLog_PropertiesCategory {
            get {
                return ResourceManager.GetString("Nodes.AuditLog.PropertiesCategory", resourceCulture);
            }
        }
        
        internal static string Nodes_AuditLogResultNode_Name {
            get {
                return ResourceManager.GetString("Nodes.AuditLogResultNode.Name", resourceCulture);
            }
        }
        
        internal static string Nodes_BuildingTrashPathes {
            get {
                return ResourceManager.GetString("Nodes.BuildingTrashPathes", resourceCulture);
            }
        }
        
        internal static string Nodes_CaseNode_Properties_Address {
            get {
                return ResourceManager.GetString("Nodes.CaseNode.Properties.Address", resourceCulture);
            }
        }
        
        internal static string Nodes_CaseNode_Properties_AgencyCompany {
            get {
                return ResourceManager.GetString("Nodes.CaseNode.Properties.AgencyCompany", resourceCulture);
            }
        }
        
        internal static string Nodes_CaseNode_Properties_Category_AdditionalInfo {
            get {
                return ResourceManager.GetString("Nodes.CaseNode.Properties.Category.AdditionalInfo", resourceCulture);
            }
        }
        
        internal static string Nodes_CaseNode_Properties_Category_CaseInfo {
            get {
                return ResourceManager.GetString("Nodes.CaseNode.Properties.Category.CaseInfo", resourceCulture);
            }
        }
        
        internal static string Nodes_CaseNode_Properties_Comments {
            get {
                return ResourceManager.GetString("Nodes.CaseNode.Properties.Comments", resourceCulture);
            }
        }
        
        internal static string Nodes_CaseNode_Properties_Description {
            get {
                return ResourceManager.GetString("Nodes.CaseNode.Properties.Description", resourceCulture);
            }
        }
        
        internal static string Nodes_CaseNode_Properties_Email {
            get {
                return ResourceManager.GetString("Nodes.CaseNode.Properties.Email", resourceCulture);
            }
        }
        
        internal static string Nodes_CaseNode_Properties_Examiner {
            get {
                return ResourceManager.GetString("Nodes.CaseNode.Properties.Examiner", resourceCulture);
            }
        }
        
        internal static string Nodes_CaseNode_Properties_Fax {
            get {
                return ResourceManager.GetString("Nodes.CaseNode.Properties.Fax", resourceCulture);
            }
        }
        
        internal static string Nodes_CaseNode_Properties_Investigator {
            get {
                return ResourceManager.GetString("Nodes.CaseNode.Properties.Investigator", resourceCulture);
            }
        }
        
        internal static string Nodes_CaseNode_Properties_Name {
            get {
                return ResourceManager.GetString("Nodes.CaseNode.Properties.Name", resourceCulture);
            }
        }
        
        internal static string Nodes_CaseNode_Properties_Phone {
            get {
                return ResourceManager.GetString("Nodes.CaseNode.Properties.Phone", resourceCulture);
            }
        }
        
        internal static string Nodes_DeletedProcessingProc {
            get {
                return ResourceManager.GetString("Nodes.DeletedProcessingProc", resourceCulture);
            }
        }
        
        internal static string Nodes_FileType_Attribute {
            get {
                return ResourceManager.GetString("Nodes.FileType.Attribute", resourceCulture);
            }
        }
        
        internal static string Nodes_FileType_Category0 {
            get {
                return ResourceManager.GetString("Nodes.FileType.Category0", resourceCulture);
            }
        }
        
        internal static string Nodes_FileType_Category1 {
            get {
                return ResourceManager.GetString("Nodes.FileType.Category1", resourceCulture);
            }
        }
        
        internal static string Nodes_FileType_Category10 {
            get {
                return ResourceManager.GetString("Nodes.FileType.Category10", resourceCulture);
            }
        }
        
        internal static string Nodes_FileType_Category1000 {
            get {
                return ResourceManager.GetString("Nodes.FileType.Category1000", resourceCulture);
            }
        }
        
        internal static string Nodes_FileType_Category1001 {
            get {
                return ResourceManager.GetString("Nodes.FileType.Category1001", resourceCulture);
            }
        }
        
        internal static string Nodes_FileType_Category11 {
            get {
                return ResourceManager.GetString("Nodes.FileType.Category11", resourceCulture);
            }
        }
        
        internal static string Nodes_FileType_Category12 {
            get {
                return ResourceManager.GetString("Nodes.FileType.Category12", resourceCulture);
            }
        }
        
        internal static string Nodes_FileType_Category13 {
            get {
                return ResourceManager.GetString("Nodes.FileType.Category13", resourceCulture);
            }
        }
        
        internal static string Nodes_FileType_Category14 {
            get {
                return ResourceManager.GetString("Nodes.FileType.Category14", resourceCulture);
            }
        }
        
        internal static string Nodes_FileType_Category15 {
            get {
                return ResourceManager.GetString("Nodes.FileType.Category15", resourceCulture);
            }
        }
        
        internal static string Nodes_FileType_Category16 {
            get {
                return ResourceManager.GetString("Nodes.FileType.Category16", resourceCulture);
            }
        }
        
        internal static string Nodes_FileType_Category17 {
            get {
                return ResourceManager.GetString("Nodes.FileType.Category17", resourceCulture);
            }
        }
        
        internal static string Nodes_FileType_Category2 {
            get {
                return ResourceManager.GetString("Nodes.FileType.Category2", resourceCulture);
            }
        }
        
        internal static string Nodes_FileType_Category3 {
            get {
                return ResourceManager.GetString("Nodes.FileType.Category3", resourceCulture);
            }
        }
        
        internal static string Nodes_FileType_Category4 {
            get {
                return ResourceManager.GetString("Nodes.FileType.Category4", resourceCulture);
            }
        }
        
        internal static string Nodes_FileType_Category5 {
            get {
                return ResourceManager.GetString("Nodes.FileType.Category5", resourceCulture);
            }
        }
        
        internal static string Nodes_FileType_Category6 {
            get {
                return ResourceManager.GetString("Nodes.FileType.Category6", resourceCulture);
            }
        }
        
        internal static string Nodes_FileType_Category7 {
            get {
                return ResourceManager.GetString("Nodes.FileType.Category7", resourceCulture);
            }
        }
        
        internal static string Nodes_FileType_Category8 {
            get {
                return ResourceManager.GetString("Nodes.FileType.Category8", resourceCulture);
            }
        }
        
        internal static string Nodes_FileType_Category9 {
            get {
                return ResourceManager.GetString("Nodes.FileType.Category9", resourceCulture);
            }
        }
        
        internal static string Nodes_FileType_Folder {
            get {
                return ResourceManager.GetString("Nodes.FileType.Folder", resourceCulture);
            }
        }
        
        internal static string Nodes_FileType_Unknown {
            get {
                return ResourceManager.GetString("Nodes.FileType.Unknown", resourceCulture);
            }
        }
        
        internal static string Nodes_FreeSpacesSearch {
            get {
                return ResourceManager.GetString("Nodes.FreeSpacesSearch", resourceCulture);
            }
        }
        
        internal static string Nodes_HashesRootNode_Name {
            get {
                return ResourceManager.GetString("Nodes.HashesRootNode.Name", resourceCulture);
            }
        }
        
        internal static string Nodes_HashesRootNode_URL {
            get {
                return ResourceManager.GetString("Nodes.HashesRootNode.URL", resourceCulture);
            }
        }
        
        internal static string Nodes_Indexing_FolderSize {
            get {
                return ResourceManager.GetString("Nodes.Indexing.FolderSize", resourceCulture);
            }
        }
        
        internal static string Nodes_Indexing_InCount {
            get {
                return ResourceManager.GetString("Nodes.Indexing.InCount", resourceCulture);
            }
        }
        
        internal static string Nodes_Indexing_TotalCount {
            get {
                return ResourceManager.GetString("Nodes.Indexing.TotalCount", resourceCulture);
            }
        }
        
        internal static string Nodes_IndexResultNode_Properties_Category {
            get {
                return ResourceManager.GetString("Nodes.IndexResultNode.Properties.Category", resourceCulture);
            }
        }
        
        internal static string Nodes_IndexResultNode_Properties_CategoryDates {
            get {
                return ResourceManager.GetString("Nodes.IndexResultNode.Properties.CategoryDates", resourceCulture);
            }
        }
        
        internal static string Nodes_IndexResultNode_Properties_CategoryHashes {
            get {
                return ResourceManager.GetString("Nodes.IndexResultNode.Properties.CategoryHashes", resourceCulture);
            }
        }
        
        internal static string Nodes_IndexResultNode_Properties_CreationTime {
            get {
                return ResourceManager.GetString("Nodes.IndexResultNode.Properties.CreationTime", resourceCulture);
            }
        }
        
        internal static string Nodes_IndexResultNode_Properties_LastAccessTime {
            get {
                return ResourceManager.GetString("Nodes.IndexResultNode.Properties.LastAccessTime", resourceCulture);
            }
        }
        
        internal static string Nodes_IndexResultNode_Properties_LastModificationTime {
            get {
                return ResourceManager.GetString("Nodes.IndexResultNode.Properties.LastModificationTime", resourceCulture);
            }
        }
        
        internal static string Nodes_IndexResultNode_Properties_MalwareScanResult0 {
            get {
                return ResourceManager.GetString("Nodes.IndexResultNode.Properties.MalwareScanResult0", resourceCulture);
            }
        }
        
        internal static string Nodes_IndexResultNode_Properties_MalwareScanResult1 {
            get {
                return ResourceManager.GetString("Nodes.IndexResultNode.Properties.MalwareScanResult1", resourceCulture);
            }
        }
        
        internal static string Nodes_IndexResultNode_Properties_MalwareScanResult2 {
            get {
                return ResourceManager.GetString("Nodes.IndexResultNode.Properties.MalwareScanResult2", resourceCulture);
            }
        }
        
        internal static string Nodes_IndexResultNode_Properties_MalwareScanResult3 {
            get {
                return ResourceManager.GetString("Nodes.IndexResultNode.Properties.MalwareScanResult3", resourceCulture);
            }
        }
        
        internal static string Nodes_IndexResultNode_Properties_MalwareScanResult4 {
            get {
                return ResourceManager.GetString("Nodes.IndexResultNode.Properties.MalwareScanResult4", resourceCulture);
            }
        }
        
        internal static string Nodes_IndexResultNode_Properties_MalwareScanResult5 {
            get {
                return ResourceManager.GetString("Nodes.IndexResultNode.Properties.MalwareScanResult5", resourceCulture);
            }
        }
        
        internal static string Nodes_IndexResultNode_Properties_MalwareSuspicious {
            get {
                return ResourceManager.GetString("Nodes.IndexResultNode.Properties.MalwareSuspicious", resourceCulture);
            }
        }
        
        internal static string Nodes_IndexResultNode_Properties_MD5 {
            get {
                return ResourceManager.GetString("Nodes.IndexResultNode.Properties.MD5", resourceCulture);
            }
        }
        
        internal static string Nodes_IndexResultNode_Properties_Name {
            get {
                return ResourceManager.GetString("Nodes.IndexResultNode.Properties.Name", resourceCulture);
            }
        }
        
        internal static string Nodes_IndexResultNode_Properties_Path {
            get {
                return ResourceManager.GetString("Nodes.IndexResultNode.Properties.Path", resourceCulture);
            }
        }
        
        internal static string Nodes_IndexResultNode_Properties_SHA1 {
            get {
                return ResourceManager.GetString("Nodes.IndexResultNode.Properties.SHA1", resourceCulture);
            }
        }
        
        internal static string Nodes_IndexResultNode_Properties_Size {
            get {
                return ResourceManager.GetString("Nodes.IndexResultNode.Properties.Size", resourceCulture);
            }
        }
        
        internal static string Nodes_IndexResultNode_Properties_Type {
            get {
                return ResourceManager.GetString("Nodes.IndexResultNode.Properties.Type", resourceCulture);
            }
        }
        
        internal static string Nodes_IndexResultNode_Properties_URL {
            get {
                return ResourceManager.GetString("Nodes.IndexResultNode.Properties.URL", resourceCulture);
            }
        }
        
        internal static string Nodes_MountingFolder {
            get {
                return ResourceManager.GetString("Nodes.MountingFolder", resourceCulture);
            }
        }
        
        internal static string Nodes_MountPointNode_Properties_BootableDisk {
            get {
                return ResourceManager.GetString("Nodes.MountPointNode.Properties.BootableDisk", resourceCulture);
            }
        }
        
        internal static string Nodes_MountPointNode_Properties_BusType {
            get {
                return ResourceManager.GetString("Nodes.MountPointNode.Properties.BusType", resourceCulture);
            }
        }
        
        internal static string Nodes_MountPointNode_Properties_BytesPerSector {
            get {
                return ResourceManager.GetString("Nodes.MountPointNode.Properties.BytesPerSector", resourceCulture);
            }
        }
        
        internal static string Nodes_MountPointNode_Properties_Compressed {
            get {
                return ResourceManager.GetString("Nodes.MountPointNode.Properties.Compressed", resourceCulture);
            }
        }
        
        internal static string Nodes_MountPointNode_Properties_Connection {
            get {
                return ResourceManager.GetString("Nodes.MountPointNode.Properties.Connection", resourceCulture);
            }
        }
        
        internal static string Nodes_MountPointNode_Properties_Cylinders {
            get {
                return ResourceManager.GetString("Nodes.MountPointNode.Properties.Cylinders", resourceCulture);
            }
        }
        
        internal static string Nodes_MountPointNode_Properties_Date {
            get {
                return ResourceManager.GetString("Nodes.MountPointNode.Properties.Date", resourceCulture);
            }
        }
        
        internal static string Nodes_MountPointNode_Properties_Description {
            get {
                return ResourceManager.GetString("Nodes.MountPointNode.Properties.Description", resourceCulture);
            }
        }
        
        internal static string Nodes_MountPointNode_Properties_DriveSize {
            get {
                return ResourceManager.GetString("Nodes.MountPointNode.Properties.DriveSize", resourceCulture);
            }
        }
        
        internal static string Nodes_MountPointNode_Properties_FileSystem {
            get {
                return ResourceManager.GetString("Nodes.MountPointNode.Properties.FileSystem", resourceCulture);
            }
        }
        
        internal static string Nodes_MountPointNode_Properties_FreeSize {
            get {
                return ResourceManager.GetString("Nodes.MountPointNode.Properties.FreeSize", resourceCulture);
            }
        }
        
        internal static string Nodes_MountPointNode_Properties_FriendlyName {
            get {
                return ResourceManager.GetString("Nodes.MountPointNode.Properties.FriendlyName", resourceCulture);
            }
        }
        
        internal static string Nodes_MountPointNode_Properties_Label {
            get {
                return ResourceManager.GetString("Nodes.MountPointNode.Properties.Label", resourceCulture);
            }
        }
        
        internal static string Nodes_MountPointNode_Properties_MediaType {
            get {
                return ResourceManager.GetString("Nodes.MountPointNode.Properties.MediaType", resourceCulture);
            }
        }
        
        internal static string Nodes_MountPointNode_Properties_MountPath {
            get {
                return ResourceManager.GetString("Nodes.MountPointNode.Properties.MountPath", resourceCulture);
            }
        }
        
        internal static string Nodes_MountPointNode_Properties_Name {
            get {
                return ResourceManager.GetString("Nodes.MountPointNode.Properties.Name", resourceCulture);
            }
        }
        
        internal static string Nodes_MountPointNode_Properties_Partition {
            get {
                return ResourceManager.GetString("Nodes.MountPointNode.Properties.Partition", resourceCulture);
            }
        }
        
        internal static string Nodes_MountPointNode_Properties_PartitionActive {
            get {
                return ResourceManager.GetString("Nodes.MountPointNode.Properties.PartitionActive", resourceCulture);
            }
        }
        
        internal static string Nodes_MountPointNode_Properties_PartitionFileSystem {
            get {
                return ResourceManager.GetString("Nodes.MountPointNode.Properties.PartitionFileSystem", resourceCulture);
            }
        }
        
        internal static string Nodes_MountPointNode_Properties_PartitionHidden {
            get {
                return ResourceManager.GetString("Nodes.MountPointNode.Properties.PartitionHidden", resourceCulture);
            }
        }
        
        internal static string Nodes_MountPointNode_Properties_PartitionLetter {
            get {
                return ResourceManager.GetString("Nodes.MountPointNode.Properties.PartitionLetter", resourceCulture);
            }
        }
        
        internal static string Nodes_MountPointNode_Properties_PartitionSize {
            get {
                return ResourceManager.GetString("Nodes.MountPointNode.Properties.PartitionSize", resourceCulture);
            }
        }
        
        internal static string Nodes_MountPointNode_Properties_PartitionStartSector {
            get {
                return ResourceManager.GetString("Nodes.MountPointNode.Properties.PartitionStartSector", resourceCulture);
            }
        }
        
        internal static string Nodes_MountPointNode_Properties_PartitionType {
            get {
                return ResourceManager.GetString("Nodes.MountPointNode.Properties.PartitionType", resourceCulture);
            }
        }
        
        internal static string Nodes_MountPointNode_Properties_Port {
            get {
                return ResourceManager.GetString("Nodes.MountPointNode.Properties.Port", resourceCulture);
            }
        }
        
        internal static string Nodes_MountPointNode_Properties_ReadOnly {
            get {
                return ResourceManager.GetString("Nodes.MountPointNode.Properties.ReadOnly", resourceCulture);
            }
        }
        
        internal static string Nodes_MountPointNode_Properties_SectorsPerTrack {
            get {
                return ResourceManager.GetString("Nodes.MountPointNode.Properties.SectorsPerTrack", resourceCulture);
            }
        }
        
        internal static string Nodes_MountPointNode_Properties_Serial {
            get {
                return ResourceManager.GetString("Nodes.MountPointNode.Properties.Serial", resourceCulture);
            }
        }
        
        internal static string Nodes_MountPointNode_Properties_Source {
            get {
                return ResourceManager.GetString("Nodes.MountPointNode.Properties.Source", resourceCulture);
            }
        }
        
        internal static string Nodes_MountPointNode_Properties_TotalSize {
            get {
                return ResourceManager.GetString("Nodes.MountPointNode.Properties.TotalSize", resourceCulture);
            }
        }
        
        internal static string Nodes_MountPointNode_Properties_TracksPerCylinder {
            get {
                return ResourceManager.GetString("Nodes.MountPointNode.Properties.TracksPerCylinder", resourceCulture);
            }
        }
        
        internal static string Nodes_MountPointNode_Properties_VendorSerial {
            get {
                return ResourceManager.GetString("Nodes.MountPointNode.Properties.VendorSerial", resourceCulture);
            }
        }
        
        internal static string Nodes_MountPointNode_Properties_VolumeDescription {
            get {
                return ResourceManager.GetString("Nodes.MountPointNode.Properties.VolumeDescription", resourceCulture);
            }
        }
        
        internal static string Nodes_ProcessingItems {
            get {
                return ResourceManager.GetString("Nodes.ProcessingItems", resourceCulture);
            }
        }
        
        internal static string Nodes_ProcessingProc {
            get {
                return ResourceManager.GetString("Nodes.ProcessingProc", resourceCulture);
            }
        }
        
        internal static string Nodes_ProcessingTreeNode {
            get {
                return ResourceManager.GetString("Nodes.ProcessingTreeNode", resourceCulture);
            }
        }
        
        internal static string Nodes_Properties_Category_FileAttributes {
            get {
                return ResourceManager.GetString("Nodes.Properties.Category.FileAttributes", resourceCulture);
            }
        }
        
        internal static string Nodes_Properties_Category_FilePermissions {
            get {
                return ResourceManager.GetString("Nodes.Properties.Category.FilePermissions", resourceCulture);
            }
        }
        
        internal static string Nodes_Properties_Category_IndexResults {
            get {
                return ResourceManager.GetString("Nodes.Properties.Category.IndexResults", resourceCulture);
            }
        }
        
        internal static string Nodes_Properties_Category_MalwareScanResults {
            get {
                return ResourceManager.GetString("Nodes.Properties.Category.MalwareScanResults", resourceCulture);
            }
        }
        
        internal static string Nodes_Properties_FileAttributes_Archive {
            get {
                return ResourceManager.GetString("Nodes.Properties.FileAttributes.Archive", resourceCulture);
            }
        }
        
        internal static string Nodes_Properties_FileAttributes_BlockDevice {
            get {
                return ResourceManager.GetString("Nodes.Properties.FileAttributes.BlockDevice", resourceCulture);
            }
        }
        
        internal static string Nodes_Properties_FileAttributes_CharacterDevice {
            get {
                return ResourceManager.GetString("Nodes.Properties.FileAttributes.CharacterDevice", resourceCulture);
            }
        }
        
        internal static string Nodes_Properties_FileAttributes_Compressed {
            get {
                return ResourceManager.GetString("Nodes.Properties.FileAttributes.Compressed", resourceCulture);
            }
        }
        
        internal static string Nodes_Properties_FileAttributes_Device {
            get {
                return ResourceManager.GetString("Nodes.Properties.FileAttributes.Device", resourceCulture);
            }
        }
        
        internal static string Nodes_Properties_FileAttributes_Directory {
            get {
                return ResourceManager.GetString("Nodes.Properties.FileAttributes.Directory", resourceCulture);
            }
        }
        
        internal static string Nodes_Properties_FileAttributes_Encrypted {
            get {
                return ResourceManager.GetString("Nodes.Properties.FileAttributes.Encrypted", resourceCulture);
            }
        }
        
        internal static string Nodes_Properties_FileAttributes_FIFO {
            get {
                return ResourceManager.GetString("Nodes.Properties.FileAttributes.FIFO", resourceCulture);
            }
        }
        
        internal static string Nodes_Properties_FileAttributes_GroupExecute {
            get {
                return ResourceManager.GetString("Nodes.Properties.FileAttributes.GroupExecute", resourceCulture);
            }
        }
        
        internal static string Nodes_Properties_FileAttributes_GroupRead {
            get {
                return ResourceManager.GetString("Nodes.Properties.FileAttributes.GroupRead", resourceCulture);
            }
        }
        
        internal static string Nodes_Properties_FileAttributes_GroupWrite {
            get {
                return ResourceManager.GetString("Nodes.Properties.FileAttributes.GroupWrite", resourceCulture);
            }
        }
        
        internal static string Nodes_Properties_FileAttributes_Hidden {
            get {
                return ResourceManager.GetString("Nodes.Properties.FileAttributes.Hidden", resourceCulture);
            }
        }
        
        internal static string Nodes_Properties_FileAttributes_Normal {
            get {
                return ResourceManager.GetString("Nodes.Properties.FileAttributes.Normal", resourceCulture);
            }
        }
        
        internal static string Nodes_Properties_FileAttributes_NotContentIndexed {
            get {
                return ResourceManager.GetString("Nodes.Properties.FileAttributes.NotContentIndexed", resourceCulture);
            }
        }
        
        internal static string Nodes_Properties_FileAttributes_Offline {
            get {
                return ResourceManager.GetString("Nodes.Properties.FileAttributes.Offline", resourceCulture);
            }
        }
        
        internal static string Nodes_Properties_FileAttributes_OtherExecute {
            get {
                return ResourceManager.GetString("Nodes.Properties.FileAttributes.OtherExecute", resourceCulture);
            }
        }
        
        internal static string Nodes_Properties_FileAttributes_OtherRead {
            get {
                return ResourceManager.GetString("Nodes.Properties.FileAttributes.OtherRead", resourceCulture);
            }
        }
        
        internal static string Nodes_Properties_FileAttributes_OtherWrite {
            get {
                return ResourceManager.GetString("Nodes.Properties.FileAttributes.OtherWrite", resourceCulture);
            }
        }
        
        internal static string Nodes_Properties_FileAttributes_ReadOnly {
            get {
                return ResourceManager.GetString("Nodes.Properties.FileAttributes.ReadOnly", resourceCulture);
            }
        }
        
        internal static string Nodes_Properties_FileAttributes_RegularFile {
            get {
                return ResourceManager.GetString("Nodes.Properties.FileAttributes.RegularFile", resourceCulture);
            }
        }
        
        internal static string Nodes_Properties_FileAttributes_ReparsePoint {
            get {
                return ResourceManager.GetString("Nodes.Properties.FileAttributes.ReparsePoint", resourceCulture);
            }
        }
        
        internal static string Nodes_Properties_FileAttributes_SGID {
            get {
                return ResourceManager.GetString("Nodes.Properties.FileAttributes.SGID", resourceCulture);
            }
        }
        
        internal static string Nodes_Properties_FileAttributes_SparseFile {
            get {
                return ResourceManager.GetString("Nodes.Properties.FileAttributes.SparseFile", resourceCulture);
            }
        }
        
        internal static string Nodes_Properties_FileAttributes_StickyBit {
            get {
                return ResourceManager.GetString("Nodes.Properties.FileAttributes.StickyBit", resourceCulture);
            }
        }
        
        internal static string Nodes_Properties_FileAttributes_SUID {
            get {
                return ResourceManager.GetString("Nodes.Properties.FileAttributes.SUID", resourceCulture);
            }
        }
        
        internal static string Nodes_Properties_FileAttributes_SymbolicLink {
            get {
                return ResourceManager.GetString("Nodes.Properties.FileAttributes.SymbolicLink", resourceCulture);
            }
        }
        
        internal static string Nodes_Properties_FileAttributes_System {
            get {
                return ResourceManager.GetString("Nodes.Properties.FileAttributes.System", resourceCulture);
            }
        }
        
        internal static string Nodes_Properties_FileAttributes_Temporary {
            get {
                return ResourceManager.GetString("Nodes.Properties.FileAttributes.Temporary", resourceCulture);
            }
        }
        
        internal static string Nodes_Properties_FileAttributes_UnixSocket {
            get {
                return ResourceManager.GetString("Nodes.Properties.FileAttributes.UnixSocket", resourceCulture);
            }
        }
        
        internal static string Nodes_Properties_FileAttributes_UserExecute {
            get {
                return ResourceManager.GetString("Nodes.Properties.FileAttributes.UserExecute", resourceCulture);
            }
        }
        
        internal static string Nodes_Properties_FileAttributes_UserRead {
            get {
                return ResourceManager.GetString("Nodes.Properties.FileAttributes.UserRead", resourceCulture);
            }
        }
        
        internal static string Nodes_Properties_FileAttributes_UserWrite {
            get {
                return ResourceManager.GetString("Nodes.Properties.FileAttributes.UserWrite", resourceCulture);
            }
        }
        
        internal static string Nodes_RecoveringFoldersStructProc {
            get {
                return ResourceManager.GetString("Nodes.RecoveringFoldersStructProc", resourceCulture);
            }
        }
    }
}

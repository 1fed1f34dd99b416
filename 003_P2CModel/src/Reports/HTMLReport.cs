/*
 * Builds the investigator HTML report as an XML document of elements and serialized
 * HTMLReportClasses objects. GenerateReport writes it in order: header data, bookmarks, checked
 * search results, one section per selected evidence node, and a by-type list. ProcessNode sends
 * each source node to one storage reader, chosen by the node's type and the matching
 * reportSettings include mode; the reader recurses through the node tree and packs properties into
 * rows. Readers share state through fields set before they run: currentWriter, the inclusion
 * flags, and storage objects such as iestorage and regstorage. ProcessRegSA writes to
 * report_vfs.tmp, which is copied raw into report.tmp before saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Threading;
using P2CModel.NodesLogic;
using P2CModel.Nodes.Storage;
using P2CModel.Nodes.Storage.NEMX;
using P2CModel.Nodes.Storage.DSCaseStorage;
using P2CModel.Nodes.Types;
using dorlafen.Interfaces.CaseDB;
using dorlafen.Interfaces;
using P2CModel.Tasks;
using P2CModel.Tasks.Helpers;
using P2CModel.Tasks.Storage;
using P2CTypes;
using P2CModel.Nodes.Storage.NTFS;
using dorlafen.Interfaces.Email;
using UtilsLib.PropertyUtils;
using SessionsWrapper;
using P2CModel.Nodes.Storage.Chat;
using P2CModel.Nodes.Storage.Chat.Hello;
using P2CModel.Nodes.Storage.Chat.Skype;
using P2CModel.Nodes.Smart_Analyser;
using P2CModel.Nodes.Storage.FS;
using P2CModel.Nodes.Storage.IECache;
using P2CModel.Nodes.Storage.Chrome;
using P2CModel.Nodes.Storage.Registry;
using P2CModel.Nodes.Storage.Firefox;
using P2CModel.Nodes;
using P2CModel.Model;
using P2CModel.Nodes.Storage.SQLite;
using P2CModel.Nodes.Storage.OLEStorage;
using P2CModel.Nodes.Storage.FilePropertyStorage;
using P2CModel.NativeWrappers;
using P2CModel.Utils;
using P2CModel.Nodes.Storage.Archive;
using Encoding = System.Text.Encoding;

namespace P2CModel.Reports
{
    using Model = P2CModel.Model.Model;

    /// <summary>
    /// Report generator whose readers write through currentWriter or fill a storage object held in
    /// a field, so the caller must set that field first. ProcessNode creates iestorage, olestorage
    /// and regstorage before calling the matching reader, then serializes and clears them.
    /// mailstorage is the open guard of the NEMX section only while ProcessEmail runs inside
    /// ProcessNode's using block.
    /// </summary>
    class HTMLReport : ReportBase
    {
        /// <summary>
        /// Dates gathered from a folder's or file's properties for the date filters. Each field
        /// stays null when the source has no such date, and CheckDateRange treats a null date as
        /// not matching.
        /// </summary>
        protected class DatesInfo
        {
            public DateTime? CreationTime;
            public DateTime? LastAccessTime;
            public DateTime? LastModificationTime;
            public DateTime? ChangedTime;
        }

        /// <summary>
        /// Filled by ReportSearchResultCallback while GetCheckedTaskData runs, serialized once in
        /// GenerateReport and then cleared, so a reused report instance starts the next run with an
        /// empty list.
        /// </summary>
        private List<HTMLReportClasses.SearchResult> searchResultsList = new List<HTMLReportClasses.SearchResult>();
        /// <summary>
        /// Gate for per-node mail export in RecursiveReadNEMX. The first checked child that exports
        /// sets it to false, so exports nested under that child are not repeated. The same callback
        /// sets it back to true in its finally block.
        /// </summary>
        protected bool innerExport = true;
        /// <summary>
        /// Header names of the thumbnail properties kept in chat output. fillChatProperties fills
        /// it on first use, and it is reused for the rest of the instance's life.
        /// </summary>
        List<string> thumbnailProperties = new List<string>();

        /// <summary>
        /// Stylesheet file name and report extension, assigned to xsltStyleSheet and fileExt in the
        /// constructor.
        /// </summary>
        private const string stylesheetName = "html_report.xslt";
        private const string ext = ".html";

        /// <summary>
        /// Storage kind of the device case being read. DSCaseProcess sets it, and
        /// RecursiveReadDSCase picks folder icons from it and throws for any value other than
        /// DSCase or IPhoneBackup.
        /// </summary>
        private DSStorageType type;
        /// <summary>
        /// Set by ProcessType when IncludeSortedFiles is All. RecursiveGetType then takes every
        /// type group; otherwise it takes only checked groups.
        /// </summary>
        private bool includeAllTypes;
        /// <summary>
        /// The open NEMXStorage element while ProcessNode handles a mail node. ProcessEmail writes
        /// AdditionalInfo into it, so it is valid only inside that using block.
        /// </summary>
        private ElementGuard mailstorage;
        /// <summary>
        /// Registry output being built. ProcessNode and ProcessRegSA create it,
        /// RecursiveReadRegistry appends folders to it, and it is set to null after it is
        /// serialized.
        /// </summary>
        private HTMLReportClasses.RegistryStorage regstorage;
        /// <summary>
        /// OLE output for the node being reported. RecursiveReadOle adds each folder to its flat
        /// Folders list, and ProcessNode serializes it and clears the field.
        /// </summary>
        private HTMLReportClasses.OleStorage olestorage;
        private HTMLReportClasses.FilePropertyStorage filestorage;
        /// <summary>
        /// Record sink shared by ReadIE, ReadFireFox and RecursiveReadChrome. ProcessNode creates
        /// it before the read and serializes and clears it afterwards, so those readers need it to
        /// be set.
        /// </summary>
        private HTMLReportClasses.IEStorage iestorage;

        /// <summary>
        /// Localized header names that RecursiveReadOle keeps when OleGeneral is set. A property is
        /// kept only when its PropertyName equals one of these texts exactly.
        /// </summary>
        protected static string[] GeneralOleProperties;
        /// <summary>
        /// Localized header names for file property storages, resolved once in the static
        /// constructor.
        /// </summary>
        protected static string[] GeneralFileStorageProperties;

        //Bookmark
        private static string strCategoryDates;
        /// <summary>
        /// Bookmark property headers. BookmarkRead adds a property only when its header text is in
        /// reportSettings.BookmarksPropertiesToAdd, so the settings must hold the same localized
        /// text.
        /// </summary>
        private static string strBookmarkName;
        private static string strURL;
        private static string strDescription;
        private static string strData;
        private static string strCreated;
        private static string strModified;

        /// <summary>
        /// Further bookmark headers, resolved in the static constructor. BookmarkRead tests
        /// strSource against the selected bookmark properties.
        /// </summary>
        private static string strSource;
        private static string strFileCreationTime;
        private static string strFileLastModificationTime;
        private static string strFileLastChangeTime;
        private static string strFileLastAccessedTime;
        private static string strMessageCreated;
        private static string strMessageSent;
        private static string strMessageReceived;
        private static string strMessageModified;
        private static string strMessageDeleted;
        /// <summary>
        /// Chat headers. RecursiveReadChat compares strChatFrom, strChatTime, strChatText,
        /// strChatTo and strChatReceived with ChatPropertiesToAdd. strChatToDisp and
        /// strChatReceivedDisp are instead searched for as substrings of a message's property
        /// names.
        /// </summary>
        public static string strChatFrom;
        public static string strChatTo;
        public static string strChatToDisp;
        public static string strChatTime;
        public static string strChatReceived;
        public static string strChatReceivedDisp;
        public static string strChatText;
        //File System
        private bool includeAllFs;
        /// <summary>
        /// Inclusion flags for the file-system style walks, includeAllFs and this one. FSProcess or
        /// DSCaseProcess computes them, and RecursiveReadFS, RecursiveReadDSCase and
        /// FolderContainsFilesInDatesRange read them, so they must be set before any of those run.
        /// </summary>
        private bool includeCheckedFs;
        /// <summary>
        /// Common file-system headers. Those added to fsCommonPropertyMap form the first grid row
        /// in BuildFSProperties. strFsSize and strAllocSize are not in that map;
        /// ProcessFSProperties puts them into File.Size and File.AllocatedSize.
        /// </summary>
        public static string strFsSize;
        public static string strFsCreated;
        public static string strLastAccess;
        public static string strLastModified;
        public static string strReadOnly;
        public static string strDeleted;
        public static string strAllocSize;
        public static string strDirectory;
        public static string strArchive;
        public static string strHidden;
        public static string strFSCluster;
        public static string strNTFSFileSize;
        public static string strCompleteSize;
        public static string strCompressed;
        public static string strMftNumber;
        public static string strFsEncrypted;
        public static string strLastChanged;
        public static string strNotContentIndexed;
        public static string strOffline;
        public static string strDOS;
        public static string strIsLink;
        public static string strSparseFile;
        public static string strNamespace;
        public static string strShortName;
        public static string strCheckSum;
        public static string strCluster;
        public static string strIsRecursive;

        /// <summary>
        /// HFS property headers. fsHFSPropertyMap gives each one a fixed cell in the grid that
        /// BuildFSProperties builds.
        /// </summary>
        public static string strHfsFileClass;
        public static string strHfsFileSize;
        public static string strHfsFilePhisicalSize;
        public static string strHfsFileStartCluster;
        public static string strHfsFileCreationTime;
        public static string strHfsFileAccessTime;
        public static string strHfsFileModificationTime;
        public static string strHfsFileBsdSecurity;
        public static string strHfsFileBsdUid;
        public static string strHfsFileBsdGid;
        public static string strHfsFileId;
        public static string strHfsFileType;
        public static string strHfsFileCreator;
        public static string strHfsFileLocked;
        public static string strHfsFileNameLocked;
        public static string strHfsFileInvisible;
        public static string strHfsFileValance;
        /// <summary>
        /// EXT property headers, placed through fsEXTPropertyMap in the same way as the HFS ones.
        /// </summary>
        public static string strExtFileSize;
        public static string strExtAllocatedSize;
        public static string strExtIsDirectory;
        public static string strExtIsDeleted;
        public static string strExtAccessTime;
        public static string strExtModificationTime;
        public static string strExtCreationTime;
        public static string strExtRecursive;

        /// <summary>
        /// Names allowed in the common first row of BuildFSProperties. Only the keys are looked up;
        /// every value is true.
        /// </summary>
        private static Dictionary<string, bool> fsCommonPropertyMap = new Dictionary<string, bool>();
        /// <summary>
        /// Maps a header to {row, cell} for FillProperties. The row is offset by beginProp, and the
        /// cell must be below the row width, which is 3 for every file-system map.
        /// </summary>
        private static Dictionary<string, int[]> fsNTFSPropertyMap = new Dictionary<string, int[]>();
        private static Dictionary<string, int[]> fsFATPropertyMap = new Dictionary<string, int[]>();
        private static Dictionary<string, int[]> fsHFSPropertyMap = new Dictionary<string, int[]>();
        private static Dictionary<string, int[]> fsEXTPropertyMap = new Dictionary<string, int[]>();
        /// <summary>
        /// Layout for FSCommonFolderNode and FSCommonFileNode; it holds only the cluster header, at
        /// {0, 0}.
        /// </summary>
        private static Dictionary<string, int[]> fsPropertyMap = new Dictionary<string, int[]>();

        //NEMX
        protected static string strPriority;
        /// <summary>
        /// Mail property headers. BuildNemxProp and RecursiveReadNEMX compare them with
        /// MailPropertiesToAdd, so only headers whose text appears there are reported.
        /// </summary>
        protected static string strClass;
        protected static string strSoftDeleted;
        public static string strSubject;
        public static string strFrom;
        public static string strBody;
        public static string strTo;
        public static string strCc;
        public static string strBcc;
        protected static string strEmailCreated;
        protected static string strEmailSend;
        protected static string strEmailReceived;
        protected static string strEmailModified;
        protected static string strEmailDeleted;
        public static string strSize;
        protected static string strRead;
        protected static string strEncrypted;
        protected static string strInfo;
        protected static string strInternetId;
        protected static string strImportance;
        protected static string strSensetivity;
        protected static string strFromMe;
        protected static string strReplyReq;
        protected static string strUnmodified;
        protected static string strSenderAddressType;
        protected static string strSenderName;
        protected static string strSenderEmail;
        //Registry
        public static string strTallevioSize;
        //Android Hello
        public static string strThumbnailFileSize;

        /// <summary>
        /// Places each mail header at {row, cell} in the grid that BuildNemxProp builds: 7 rows of
        /// 3 cells, so rows 0 to 6 and cells 0 to 2 are the valid range.
        /// </summary>
        protected static Dictionary<string, int[]> nemxPropertyMap = new Dictionary<string, int[]>();

        /// <summary>
        /// Passes the report type to the base constructor and sets xsltStyleSheet and fileExt from
        /// this class's constants.
        /// </summary>
        public HTMLReport() :
            base(ReportTypes.HTML_Investigator)
        {
            xsltStyleSheet = stylesheetName;
            fileExt = ext;
        }

        /// <summary>
        /// Runs once, before the first use of the class, and resolves every header through
        /// Model.MainModel.ResourceManager, so the main model must exist by then. Dictionary.Add
        /// throws if two headers resolve to the same text. Any exception thrown here surfaces as
        /// TypeInitializationException on every later use of the type.
        /// </summary>
        static HTMLReport()
        {
            // Resolved as localized display text because RecursiveReadOle compares them with
            // OLEPropertyNode.PropertyName.
            GeneralOleProperties = new string[]
                {
                    Model.MainModel.ResourceManager.GetHeader("PIDSI_TITLE"),
                    Model.MainModel.ResourceManager.GetHeader("PIDSI_AUTHOR"),
                    Model.MainModel.ResourceManager.GetHeader("PIDSI_LASTAUTHOR"),
                    Model.MainModel.ResourceManager.GetHeader("PIDSI_APPNAME"),
                    Model.MainModel.ResourceManager.GetHeader("PIDSI_CREATE_DTM"),
                    Model.MainModel.ResourceManager.GetHeader("PIDSI_LASTSAVE_DTM"),
                    Model.MainModel.ResourceManager.GetHeader("PIDSI_PAGECOUNT"),
                    Model.MainModel.ResourceManager.GetHeader("PIDSI_CHARCOUNT")
                };

            GeneralFileStorageProperties = new string[]
                {
                    Model.MainModel.ResourceManager.GetHeader("Achievement"),
                    Model.MainModel.ResourceManager.GetHeader("Image"),
                    Model.MainModel.ResourceManager.GetHeader("Setting"),
                    Model.MainModel.ResourceManager.GetHeader("Title"),
                    Model.MainModel.ResourceManager.GetHeader("String"),
                    Model.MainModel.ResourceManager.GetHeader("AvatarAward"),
                };

            // Each header string is later compared with settings lists or property names by exact
            // text, so these lookups decide what the report can match.
            strCategoryDates = Model.MainModel.ResourceManager.GetHeader("Bookmark.FileProperties");
            strBookmarkName = Model.MainModel.ResourceManager.GetHeader("Bookmark.Name");
            strURL = Model.MainModel.ResourceManager.GetHeader("Bookmark.URL");
            strDescription = Model.MainModel.ResourceManager.GetHeader("Bookmark.Description");
            strData = Model.MainModel.ResourceManager.GetHeader("Bookmark.Data");
            strCreated = Model.MainModel.ResourceManager.GetHeader("Bookmark.Created");
            strModified = Model.MainModel.ResourceManager.GetHeader("Bookmark.Modified");

            strSource = Model.MainModel.ResourceManager.GetHeader("Bookmark.Source");
            strFileCreationTime = Model.MainModel.ResourceManager.GetHeader("Bookmark.FileCreationTime");
            strFileLastModificationTime = Model.MainModel.ResourceManager.GetHeader("Bookmark.FileLastModificationTime");
            strFileLastChangeTime = Model.MainModel.ResourceManager.GetHeader("Bookmark.FileLastChangeTime");
            strFileLastAccessedTime = Model.MainModel.ResourceManager.GetHeader("Bookmark.FileLastAccessedTime");
            strMessageCreated = Model.MainModel.ResourceManager.GetHeader("Bookmark.MessageCreated");
            strMessageSent = Model.MainModel.ResourceManager.GetHeader("Bookmark.MessageSent");
            strMessageReceived = Model.MainModel.ResourceManager.GetHeader("Bookmark.MessageReceived");
            strMessageModified = Model.MainModel.ResourceManager.GetHeader("Bookmark.MessageModified");
            strMessageDeleted = Model.MainModel.ResourceManager.GetHeader("Bookmark.MessageDeleted");

            // strChatTo and strChatReceived name the choices in ChatPropertiesToAdd. strChatToDisp
            // and strChatReceivedDisp are the texts searched for inside a message's property
            // names.
            strChatFrom = Model.MainModel.ResourceManager.GetHeader("Properties.Trillian.MessageFrom");
            strChatTo = Model.MainModel.ResourceManager.GetHeader("ReportsWizard.ChatDBEvidencesPage.PropertyTo");
            strChatToDisp = Model.MainModel.ResourceManager.GetHeader("Properties.Trillian.MessageTo");
            strChatTime = Model.MainModel.ResourceManager.GetHeader("Properties.Trillian.message time");
            strChatReceived = Model.MainModel.ResourceManager.GetHeader("ReportsWizard.ChatDBEvidencesPage.PropertyReceived");
            strChatReceivedDisp = Model.MainModel.ResourceManager.GetHeader("Properties.ICQ_99_2003a.icq99_03a_message_if_received");
            strChatText = Model.MainModel.ResourceManager.GetHeader("Properties.Hello.message text");

            // These texts are compared with PropertySpec.Name in BuildFSProperties and
            // ProcessFSProperties, so they must match the names the file nodes expose.
            strFsSize = Model.MainModel.ResourceManager.GetHeader("ReportsWizard.FilesPropertiesPage.CommonProperties.Size");
            strFsCreated = Model.MainModel.ResourceManager.GetHeader("ReportsWizard.FilesPropertiesPage.CommonProperties.CreationTime");
            strLastAccess = Model.MainModel.ResourceManager.GetHeader("ReportsWizard.FilesPropertiesPage.CommonProperties.LastAccessTime");
            strLastModified = Model.MainModel.ResourceManager.GetHeader("ReportsWizard.FilesPropertiesPage.CommonProperties.LastModificationTime");
            strReadOnly = Model.MainModel.ResourceManager.GetHeader("ReportsWizard.FilesPropertiesPage.CommonProperties.ReadOnly");
            strDeleted = Model.MainModel.ResourceManager.GetHeader("ReportsWizard.FilesPropertiesPage.CommonProperties.Deleted");
            strAllocSize = Model.MainModel.ResourceManager.GetHeader("ReportsWizard.FilesPropertiesPage.CommonProperties.AllocatedLength");
            strDirectory = Model.MainModel.ResourceManager.GetHeader("ReportsWizard.FilesPropertiesPage.CommonProperties.Directory");
            strArchive = Model.MainModel.ResourceManager.GetHeader("ReportsWizard.FilesPropertiesPage.CommonProperties.Archive");
            strHidden = Model.MainModel.ResourceManager.GetHeader("ReportsWizard.FilesPropertiesPage.CommonProperties.Hidden");
            strFSCluster = Model.MainModel.ResourceManager.GetHeader("Properties.FS.cluster");
            strNTFSFileSize = Model.MainModel.ResourceManager.GetHeader("Properties.NTFS.file_size");
            strCompleteSize = Model.MainModel.ResourceManager.GetHeader("Properties.NTFS.complete_size");
            strCompressed = Model.MainModel.ResourceManager.GetHeader("Properties.NTFS.compressed");
            strMftNumber = Model.MainModel.ResourceManager.GetHeader("Properties.NTFS.mft_number");
            strFsEncrypted = Model.MainModel.ResourceManager.GetHeader("Properties.NTFS.encrypted");
            strLastChanged = Model.MainModel.ResourceManager.GetHeader("Properties.NTFS.last_change_time");
            strNotContentIndexed = Model.MainModel.ResourceManager.GetHeader("Nodes.Properties.FileAttributes.NotContentIndexed");
            strOffline = Model.MainModel.ResourceManager.GetHeader("Nodes.Properties.FileAttributes.Offline");
            strDOS = Model.MainModel.ResourceManager.GetHeader("Properties.NTFS.dos");
            strIsLink = Model.MainModel.ResourceManager.GetHeader("Properties.NTFS.is_link");
            strSparseFile = Model.MainModel.ResourceManager.GetHeader("Nodes.Properties.FileAttributes.SparseFile");
            strNamespace = Model.MainModel.ResourceManager.GetHeader("Properties.NTFS.namespace");
            strShortName = Model.MainModel.ResourceManager.GetHeader("Properties.FAT.short_name");
            strCheckSum = Model.MainModel.ResourceManager.GetHeader("Properties.FAT.check_sum");
            strCluster = Model.MainModel.ResourceManager.GetHeader("Properties.FAT.cluster");
            strIsRecursive = Model.MainModel.ResourceManager.GetHeader("Properties.FAT.is_recursive");

            strHfsFileClass = Model.MainModel.ResourceManager.GetHeader("Properties.HFS.general_file_class");
            strHfsFileSize = Model.MainModel.ResourceManager.GetHeader("Properties.HFS.general_file_size");
            strHfsFilePhisicalSize = Model.MainModel.ResourceManager.GetHeader("Properties.HFS.general_phisical_size");
            strHfsFileStartCluster = Model.MainModel.ResourceManager.GetHeader("Properties.HFS.general_start_cluster");
            strHfsFileCreationTime = Model.MainModel.ResourceManager.GetHeader("Properties.HFS.creation_time");
            strHfsFileAccessTime = Model.MainModel.ResourceManager.GetHeader("Properties.HFS.last_access_time");
            strHfsFileModificationTime = Model.MainModel.ResourceManager.GetHeader("Properties.HFS.last_modification_time");
            strHfsFileBsdSecurity = Model.MainModel.ResourceManager.GetHeader("Properties.HFS.BSD_security");
            strHfsFileBsdUid = Model.MainModel.ResourceManager.GetHeader("Properties.HFS.BSD_UID");
            strHfsFileBsdGid = Model.MainModel.ResourceManager.GetHeader("Properties.HFS.BSD_GID");
            strHfsFileId = Model.MainModel.ResourceManager.GetHeader("Properties.HFS.file_id");
            strHfsFileType = Model.MainModel.ResourceManager.GetHeader("Properties.HFS.file_type");
            strHfsFileCreator = Model.MainModel.ResourceManager.GetHeader("Properties.HFS.file_creator");
            strHfsFileLocked = Model.MainModel.ResourceManager.GetHeader("Properties.HFS.locked");
            strHfsFileNameLocked = Model.MainModel.ResourceManager.GetHeader("Properties.HFS.name_locked");
            strHfsFileInvisible = Model.MainModel.ResourceManager.GetHeader("Properties.HFS.invisible");
            strHfsFileValance = Model.MainModel.ResourceManager.GetHeader("Properties.HFS.valence");

            strExtFileSize = Model.MainModel.ResourceManager.GetHeader("Properties.EXT.file_size");
            strExtAllocatedSize = Model.MainModel.ResourceManager.GetHeader("Properties.EXT.allocated_size");
            strExtIsDirectory = Model.MainModel.ResourceManager.GetHeader("Properties.EXT.is_directory");
            strExtIsDeleted = Model.MainModel.ResourceManager.GetHeader("Properties.EXT.is_deleted");
            strExtAccessTime = Model.MainModel.ResourceManager.GetHeader("Properties.EXT.last_access_time");
            strExtModificationTime = Model.MainModel.ResourceManager.GetHeader("Properties.EXT.last_modification_time");
            strExtCreationTime = Model.MainModel.ResourceManager.GetHeader("Properties.EXT.creation_time");
            strExtRecursive = Model.MainModel.ResourceManager.GetHeader("Properties.EXT.is_recursive");

            // The first-row set: creation, access and modification times, read-only, deleted,
            // directory, archive and hidden. Each CommonFSPropertiesToAdd entry found in this set
            // takes the next free cell of row 0, in settings order.
            fsCommonPropertyMap.Add(strFsCreated, true);
            fsCommonPropertyMap.Add(strLastAccess, true);
            fsCommonPropertyMap.Add(strLastModified, true);
            fsCommonPropertyMap.Add(strReadOnly, true);
            fsCommonPropertyMap.Add(strDeleted, true);
            fsCommonPropertyMap.Add(strDirectory, true);
            fsCommonPropertyMap.Add(strArchive, true);
            fsCommonPropertyMap.Add(strHidden, true);

            // NTFS layout with three cells per row. For example, strMftNumber {0, 2} fills row 0,
            // cell 2, and strNamespace {3, 1} fills row 3, cell 1, both after the beginProp
            // offset.
            fsNTFSPropertyMap.Add(strCompleteSize, new int[] { 0, 0 });
            fsNTFSPropertyMap.Add(strCompressed, new int[] { 0, 1 });
            fsNTFSPropertyMap.Add(strMftNumber, new int[] { 0, 2 });
            fsNTFSPropertyMap.Add(strFsEncrypted, new int[] { 1, 0 });
            fsNTFSPropertyMap.Add(strLastChanged, new int[] { 1, 1 });
            fsNTFSPropertyMap.Add(strNotContentIndexed, new int[] { 1, 2 });
            fsNTFSPropertyMap.Add(strOffline, new int[] { 2, 0 });
            fsNTFSPropertyMap.Add(strDOS, new int[] { 2, 1 });
            fsNTFSPropertyMap.Add(strIsLink, new int[] { 2, 2 });
            fsNTFSPropertyMap.Add(strSparseFile, new int[] { 3, 0 });
            fsNTFSPropertyMap.Add(strNamespace, new int[] { 3, 1 });

            fsFATPropertyMap.Add(strShortName, new int[] { 0, 0 });
            fsFATPropertyMap.Add(strCheckSum, new int[] { 0, 1 });
            fsFATPropertyMap.Add(strCluster, new int[] { 0, 2 });
            fsFATPropertyMap.Add(strIsRecursive, new int[] { 1, 0 });

            // The HFS layout spans rows 0 to 5, which is why BuildFSProperties asks FillProperties
            // for six new rows for HFS nodes.
            fsHFSPropertyMap.Add(strHfsFileSize, new int[] { 0, 0 });
            fsHFSPropertyMap.Add(strHfsFileCreationTime, new int[] { 0, 1 });
            fsHFSPropertyMap.Add(strHfsFileAccessTime, new int[] { 0, 2 });
            fsHFSPropertyMap.Add(strHfsFileModificationTime, new int[] { 1, 0 });
            fsHFSPropertyMap.Add(strHfsFileClass, new int[] { 1, 1 });
            fsHFSPropertyMap.Add(strHfsFilePhisicalSize, new int[] { 1, 2 });
            fsHFSPropertyMap.Add(strHfsFileStartCluster, new int[] { 2, 0 });
            fsHFSPropertyMap.Add(strHfsFileBsdSecurity, new int[] { 2, 1 });
            fsHFSPropertyMap.Add(strHfsFileBsdUid, new int[] { 2, 2 });
            fsHFSPropertyMap.Add(strHfsFileBsdGid, new int[] { 3, 0 });
            fsHFSPropertyMap.Add(strHfsFileId, new int[] { 3, 1 });
            fsHFSPropertyMap.Add(strHfsFileType, new int[] { 3, 2 });
            fsHFSPropertyMap.Add(strHfsFileCreator, new int[] { 4, 0 });
            fsHFSPropertyMap.Add(strHfsFileLocked, new int[] { 4, 1 });
            fsHFSPropertyMap.Add(strHfsFileNameLocked, new int[] { 4, 2 });
            fsHFSPropertyMap.Add(strHfsFileInvisible, new int[] { 5, 0 });
            fsHFSPropertyMap.Add(strHfsFileValance, new int[] { 5, 1 });

            // The EXT layout spans rows 0 to 2, matching the three rows BuildFSProperties adds for
            // EXT nodes.
            fsEXTPropertyMap.Add(strExtFileSize, new int[] { 0, 0 });
            fsEXTPropertyMap.Add(strExtCreationTime, new int[] { 0, 1 });
            fsEXTPropertyMap.Add(strExtAccessTime, new int[] { 0, 2 });
            fsEXTPropertyMap.Add(strExtModificationTime, new int[] { 1, 0 });
            fsEXTPropertyMap.Add(strExtIsDirectory, new int[] { 1, 1 });
            fsEXTPropertyMap.Add(strExtIsDeleted, new int[] { 1, 2 });
            fsEXTPropertyMap.Add(strExtAllocatedSize, new int[] { 2, 0 });
            fsEXTPropertyMap.Add(strExtRecursive, new int[] { 2, 1 });

            // Mail headers are compared with PropertySpec.Name in BuildNemxProp. A match on
            // strImportance or strPriority also makes BuildNemxProp translate the value.
            strPriority = Model.MainModel.ResourceManager.GetHeader("Properties.NEMX.priority");
            strClass = Model.MainModel.ResourceManager.GetHeader("Properties.NEMX.message_class");
            strSoftDeleted = Model.MainModel.ResourceManager.GetHeader("Properties.NEMX.soft_deleted");
            strSubject = Model.MainModel.ResourceManager.GetHeader("Properties.NEMX.subject");
            strFrom = Model.MainModel.ResourceManager.GetHeader("Properties.NEMX.from");
            strBody = Model.MainModel.ResourceManager.GetHeader("Properties.NEMX.body");
            strTo = Model.MainModel.ResourceManager.GetHeader("Properties.NEMX.to");
            strCc = Model.MainModel.ResourceManager.GetHeader("Properties.NEMX.cc");
            strBcc = Model.MainModel.ResourceManager.GetHeader("Properties.NEMX.bcc");
            strEmailCreated = Model.MainModel.ResourceManager.GetHeader("Properties.NEMX.creation_date");
            strEmailSend = Model.MainModel.ResourceManager.GetHeader("Properties.NEMX.send_date");
            strEmailReceived = Model.MainModel.ResourceManager.GetHeader("Properties.NEMX.received_date");
            strEmailModified = Model.MainModel.ResourceManager.GetHeader("Properties.NEMX.modification_date");
            strEmailDeleted = Model.MainModel.ResourceManager.GetHeader("Properties.NEMX.deleted_date");
            strSize = Model.MainModel.ResourceManager.GetHeader("Properties.NEMX.message_size");
            strRead = Model.MainModel.ResourceManager.GetHeader("Properties.NEMX.read");
            strEncrypted = Model.MainModel.ResourceManager.GetHeader("Properties.NEMX.encrypted");
            strInfo = Model.MainModel.ResourceManager.GetHeader("Properties.NEMX.aux_info");
            strInternetId = Model.MainModel.ResourceManager.GetHeader("Properties.NEMX.internet_message_id");
            strImportance = Model.MainModel.ResourceManager.GetHeader("Properties.NEMX.importance");
            strSensetivity = Model.MainModel.ResourceManager.GetHeader("Properties.NEMX.sensitivity");
            strFromMe = Model.MainModel.ResourceManager.GetHeader("Properties.NEMX.from_me");
            strReplyReq = Model.MainModel.ResourceManager.GetHeader("Properties.NEMX.reply_requested");
            strUnmodified = Model.MainModel.ResourceManager.GetHeader("Properties.NEMX.unmodified");
            strSenderAddressType = Model.MainModel.ResourceManager.GetHeader("Properties.NEMX.sender_addr_type");
            strSenderName = Model.MainModel.ResourceManager.GetHeader("Properties.NEMX.sender_name");
            strSenderEmail = Model.MainModel.ResourceManager.GetHeader("Properties.NEMX.sender_email");
            // Alternative size header names, accepted by ReadIndexedFiles and ProcessFSProperties
            // besides strFsSize and strNTFSFileSize.
            strTallevioSize = Model.MainModel.ResourceManager.GetHeader("Nodes.TallevioViewNode.Properties.FileSize");
            strThumbnailFileSize = Model.MainModel.ResourceManager.GetHeader("Properties.Hello.thumbnail_file_size");

            // Mail layout of seven rows of three cells: dates fill row 0 and most of row 1, then
            // size, class and flags follow, sender data sits in row 5, and priority is alone at
            // {6, 0}.
            nemxPropertyMap.Add(strEmailCreated, new int[] { 0, 0 });
            nemxPropertyMap.Add(strEmailSend, new int[] { 0, 1 });
            nemxPropertyMap.Add(strEmailReceived, new int[] { 0, 2 });
            nemxPropertyMap.Add(strEmailModified, new int[] { 1, 0 });
            nemxPropertyMap.Add(strEmailDeleted, new int[] { 1, 1 });
            nemxPropertyMap.Add(strSize, new int[] { 1, 2 });
            nemxPropertyMap.Add(strClass, new int[] { 2, 0 });
            nemxPropertyMap.Add(strEncrypted, new int[] { 2, 1 });
            nemxPropertyMap.Add(strUnmodified, new int[] { 2, 2 });
            nemxPropertyMap.Add(strReplyReq, new int[] { 3, 0 });
            nemxPropertyMap.Add(strFromMe, new int[] { 3, 1 });
            nemxPropertyMap.Add(strSensetivity, new int[] { 3, 2 });
            nemxPropertyMap.Add(strRead, new int[] { 4, 0 });
            nemxPropertyMap.Add(strSoftDeleted, new int[] { 4, 1 });
            nemxPropertyMap.Add(strImportance, new int[] { 4, 2 });
            nemxPropertyMap.Add(strSenderAddressType, new int[] { 5, 0 });
            nemxPropertyMap.Add(strSenderEmail, new int[] { 5, 1 });
            nemxPropertyMap.Add(strSenderName, new int[] { 5, 2 });
            nemxPropertyMap.Add(strPriority, new int[] { 6, 0 });
            // Single-entry layout used for FSCommonFolderNode and FSCommonFileNode.
            fsPropertyMap.Add(strFSCluster, new int[] { 0, 0 });
        }

        /// <summary>
        /// Builds a relative link into the case export folder. With caseName Case1 and fileName
        /// a.jpg it returns Case1_files\a.jpg.
        /// </summary>
        private string FormatExportedFileLink(string fileName)
        {
            return string.Format("{0}_files\\{1}", caseName, fileName);
        }

        /// <summary>
        /// Reads the children of one bookmark tree node and returns a flat list in depth-first
        /// order; each Bookmark carries its depth in Indent. Bookmark nodes become entries with the
        /// selected properties and, when strData is selected, export links for their data. Any
        /// child that has children is read recursively with indent + 1. parentPath is the slash
        /// path of the current folder and is written once, on the first bookmark this call emits.
        /// </summary>
        protected List<HTMLReportClasses.Bookmark> BookmarkRead(INode node, int indent, String parentPath)
        {
            List<HTMLReportClasses.Bookmark> retVal = new List<HTMLReportClasses.Bookmark>();

            foreach (INode child in node.Nodes)
            {
                // A child is skipped, together with its whole subtree, unless the mode is All, or
                // the mode is Checked and the child is checked, sits directly under
                // bookmarksRootNode, or is a BookmarkFolderNode. Folders pass so that checked
                // bookmarks deeper down can still be reached. With mode No nothing passes.
                if (!(reportSettings.IncludeBookmarks == Including.All ||
                       ((reportSettings.IncludeBookmarks == Including.Checked) &&
                       (child.IsChecked || node == bookmarksRootNode || child is BookmarkFolderNode))))
                {
                    continue;
                }

                // The child's list and properties may not be loaded yet, so each admitted child is
                // read before its type and Nodes are used.
                SafeReadNode(child);

                // Under Checked mode, unchecked bookmarks can reach this point through the root or
                // folder rule above; the test below admits them only in All mode.
                if (child is BookmarkNode)
                {
                   // The double negation reduces to: the mode is All, or the child is checked.
                   if (! ( !( (reportSettings.IncludeBookmarks == Including.All) ||
                        (child.IsChecked) ) ) )
                    {
                        BookmarkNode workNode = (BookmarkNode)child;
                        HTMLReportClasses.Bookmark newBookmark = new HTMLReportClasses.Bookmark();

                        // Only the first bookmark emitted in this call gets the folder path.
                        // Clearing parentPath also shortens the path handed to later subfolders in
                        // this loop: with parentPath /A, a subfolder B met after that bookmark is
                        // read with /B, not /A/B.
                        if (parentPath != "")
                        {
                            newBookmark.FolderHierarchi = parentPath;
                            parentPath = "";
                        }
                        newBookmark.Indent = indent;

                        // Starts empty and is filled only when strData is selected, because the
                        // export switch below runs only in that case.
                        string bookmarkData = "";
                        // Each property is added only when its localized header is in
                        // BookmarksPropertiesToAdd, in this fixed order: name, URL, source,
                        // description, data.
                        if (reportSettings.BookmarksPropertiesToAdd.Contains(strBookmarkName))
                        {
                            newBookmark.BkmrkProperties.Add(new Item(
                                strBookmarkName, workNode.Name));
                        }
                        if (reportSettings.BookmarksPropertiesToAdd.Contains(strURL))
                        {
                            newBookmark.BkmrkProperties.Add(new Item(
                                strURL, workNode.URL));
                        }
                        if (reportSettings.BookmarksPropertiesToAdd.Contains(strSource))
                        {
                            newBookmark.BkmrkProperties.Add(new Item(
                                strSource, workNode.Source));
                        }
                        if (reportSettings.BookmarksPropertiesToAdd.Contains(strDescription))
                        {
                            newBookmark.BkmrkProperties.Add(new Item(
                                strDescription, workNode.Description));
                        }
                        // All code that exports or links the bookmark's data sits inside this
                        // check, so with strData unselected no file is exported and no link is
                        // set.
                        if (reportSettings.BookmarksPropertiesToAdd.Contains(strData))
                        {
                            newBookmark.BkmrkProperties.Add(new Item(
                                strData, workNode.Data));
                            // The data string is the name used for exports. When it is empty the
                            // bookmark name is used instead, and the FILE case below always
                            // switches to the name.
                            bookmarkData = workNode.Data;
                            if (bookmarkData.Length == 0)
                            {
                                bookmarkData = workNode.Name;
                            }

                            // The data type picks the export. FILE exports one file, the two
                            // MESSAGE kinds export each source URL, MAILBOX exports mail storages,
                            // RAW exports one item, and MESSAGE_MULTYBOOKMARK exports every URL
                            // packed into the bookmark URL. Any other type adds no link.
                            switch (workNode.Datatype)
                            {
                                case dorlafen.Interfaces.CaseDB.Bookmark.BookmarkDataType.FILE:
                                    {
                                        bookmarkData = workNode.Name;

                                        // A trailing /text or /thumbnail segment is removed,
                                        // ignoring case, so the export is named after the file
                                        // itself; for example, photo.jpg/thumbnail becomes
                                        // photo.jpg.
                                        if (bookmarkData.ToLower().EndsWith("/text") || bookmarkData.ToLower().EndsWith("/thumbnail"))
                                        {
                                            bookmarkData = bookmarkData.Remove(bookmarkData.LastIndexOf("/"));
                                        }

                                        // Relative link into the case export folder.
                                        // Uri.EscapeDataString escapes the whole string, so the
                                        // backslash and any spaces are percent-encoded.
                                        string linkToFile = Uri.EscapeDataString(string.Format("{0}_files\\{1}", caseName, bookmarkData));

                                        if (reportSettings.BookmarksAllToExternal)
                                        {
                                            // Exported into folderPath. The returned name is used
                                            // for the link and image paths below.
                                            string exportFile = ExportFileByUrl(workNode.URL, workNode.Path, bookmarkData, folderPath);
                                            string ext = bookmarkData.ToLower();
                                            // The extension test is a substring check on the
                                            // lowercased name, so a name containing .png anywhere
                                            // qualifies. An image becomes an inline image when
                                            // thumbnails are wanted; any other file becomes a link
                                            // whose text is the exported name.
                                            if ((ext.Contains(".jpg") ||
                                                ext.Contains(".bmp") ||
                                                ext.Contains(".gif") ||
                                                ext.Contains(".jpeg") ||
                                                ext.Contains(".png")) &&
                                                reportSettings.BookmarksInsertThumbnails)
                                            {
                                                newBookmark.Image = FormatExportedFileLink(exportFile);
                                            }
                                            else
                                            {
                                                newBookmark.LinkText = exportFile;
                                                newBookmark.Link = FormatExportedFileLink(exportFile);
                                            }
                                        }

                                        // Runs after the export block. When both options apply and
                                        // the file is an image, Link, LinkText and Image are
                                        // overwritten here with linkToFile and the data name.
                                        if ((reportSettings.BookmarksInsertThumbnails) && (withImages))
                                        {
                                            string ext = bookmarkData.ToLower();
                                            if (ext.Contains(".jpg") ||
                                                ext.Contains(".bmp") ||
                                                ext.Contains(".gif") ||
                                                ext.Contains(".jpeg") ||
                                                ext.Contains(".png") &&
                                                reportSettings.BookmarksInsertThumbnails)
                                            {
                                                // Skips the export when the block above has already
                                                // exported the same file.
                                                if (!reportSettings.BookmarksAllToExternal)
                                                {
                                                    ExportFileByUrl(workNode.URL, workNode.Path, bookmarkData, folderPath);
                                                }
                                                newBookmark.LinkText = bookmarkData;
                                                newBookmark.Link =
                                                newBookmark.Image = linkToFile;
                                            }
                                        }

                                        break;
                                    }
                                case dorlafen.Interfaces.CaseDB.Bookmark.BookmarkDataType.MESSAGE:
                                case dorlafen.Interfaces.CaseDB.Bookmark.BookmarkDataType.MESSAGE_MULTYSOURCE:
                                    {
                                        // Each source URL is exported separately and gets its own
                                        // link. An export that yields an empty file name adds no
                                        // link.
                                        if (reportSettings.BookmarksAllToExternal)
                                        {
                                            foreach (string url in workNode.SourceURL)
                                            {
                                                // Only the file-name part of the export result is
                                                // kept, because links are built relative to the case
                                                // export folder.
                                                string fileExport = Path.GetFileName(ExportByUrl(url, bookmarkData, folderPath));

                                                if (fileExport.Length > 0)
                                                {
                                                    newBookmark.Links.Add(new Item(fileExport, FormatExportedFileLink(Uri.EscapeDataString(fileExport))));
                                                }
                                            }
                                        }
                                        break;
                                    }
                                case dorlafen.Interfaces.CaseDB.Bookmark.BookmarkDataType.MAILBOX:
                                    {

                                        if (reportSettings.BookmarksAllToExternal)
                                        {
                                            // With more than one source, each mail storage is
                                            // exported into <folderPath><caseName>_files\ and
                                            // listed as its own link. With one source, the single
                                            // Link and LinkText are used instead.
                                            if (workNode.SourceURL.Count > 1)
                                            {
                                                foreach (string url in workNode.SourceURL)
                                                {
                                                    string filesFolder = String.Format("{0}_files\\", caseName);

                                                    string outString;
                                                    // Holder passed to ExportMailStorage; its Value
                                                    // after the call becomes the file part of the link.
                                                    UtilsLib.Generic.ObjectRef<string> fName = new UtilsLib.Generic.ObjectRef<string>(String.Empty);
                                                    outString = ExportMailStorage(CorrectUrl(url), UtilsLib.Utills.NameChecker.PathCombine(folderPath, filesFolder), fName, reportSettings.ExportType);
                                                    string fNamePart1 = UtilsLib.Utills.NameChecker.FixWinName(outString);
                                                    // This link target is absolute, starting with
                                                    // folderPath, unlike the relative single-source link
                                                    // below.
                                                    string fNamePart2 = String.Format("{0}{1}_files\\{2}", folderPath, caseName, fName.Value);
                                                    newBookmark.Links.Add(new Item(fNamePart1, fNamePart2));
                                                }
                                            }
                                            else
                                            {
                                                // Link starts as the relative folder
                                                // <caseName>_files\, and the export name, made valid
                                                // by FixWinName, is appended to both Link and
                                                // LinkText below.
                                                newBookmark.Link = String.Format("{0}_files\\", caseName);

                                                string outString;
                                                outString = ExportMailStorage(CorrectUrl(workNode.URL), UtilsLib.Utills.NameChecker.PathCombine(folderPath, newBookmark.Link), null, reportSettings.ExportType);
                                                string temp = UtilsLib.Utills.NameChecker.FixWinName(outString);
                                                newBookmark.LinkText += temp;
                                                newBookmark.Link += temp;
                                            }
                                        }
                                        break;
                                    }
                                case dorlafen.Interfaces.CaseDB.Bookmark.BookmarkDataType.RAW:
                                    {
                                        if (reportSettings.BookmarksAllToExternal)
                                        {
                                            newBookmark.Link = String.Format("{0}_files\\", caseName);

                                            string url = CorrectUrl(workNode.URL);

                                            string fname = workNode.Name;
                                            string fNamePart2 = UtilsLib.Utills.NameChecker.FixWinName(fname);

                                            string exportPath = UtilsLib.Utills.NameChecker.PathCombine(folderPath, newBookmark.Link);

                                            // With att in the URL, the item is exported as a file;
                                            // LinkText gets the bookmark name and Link the name
                                            // made valid by FixWinName. Otherwise
                                            // ExportMailStorage's return value becomes LinkText,
                                            // and the name left in obFileName becomes the file
                                            // part of Link.
                                            if (url.Contains("att"))
                                            {
                                                ExportFileByUrl(url, workNode.Path, fNamePart2, exportPath);
                                            }
                                            else
                                            {
                                                UtilsLib.Generic.ObjectRef<string> obFileName = new UtilsLib.Generic.ObjectRef<string>("");
                                                fname = ExportMailStorage(url, exportPath, obFileName, reportSettings.ExportType);
                                                fNamePart2 = obFileName.Value;
                                            }

                                            newBookmark.LinkText += fname;
                                            newBookmark.Link += fNamePart2;
                                        }
                                        break;
                                    }
                                case dorlafen.Interfaces.CaseDB.Bookmark.BookmarkDataType.MESSAGE_MULTYBOOKMARK:
                                    {
                                        if (reportSettings.BookmarksAllToExternal)
                                        {
                                            // The bookmark URL packs several message URLs; each
                                            // one is exported and linked as in the MESSAGE case.
                                            List<string> urls = URLHelper.GetUrlsFromBookmarkUrl(workNode.URL);
                                            foreach (string url in urls)
                                            {
                                                string fileExport = Path.GetFileName(ExportByUrl(url, bookmarkData, folderPath));

                                                if (fileExport.Length > 0)
                                                {
                                                    newBookmark.Links.Add(new Item(fileExport, FormatExportedFileLink(Uri.EscapeDataString(fileExport))));
                                                }
                                            }
                                        }
                                        break;
                                    }
                            }

                            // Without images, the link text is replaced by the link with
                            // folderPath in front, so the text shows a full path. For example,
                            // folderPath C:\out\ and Link Case1_files\a.doc give
                            // C:\out\Case1_files\a.doc.
                            if (!withImages && newBookmark.LinkText != null && newBookmark.LinkText.Length > 0)
                            {
                                newBookmark.LinkText = newBookmark.Link.Insert(0, folderPath);
                            }
                        }

                        // The creation and modification stamps come from the stored bookmark
                        // record and are formatted with their ToString.
                        if (reportSettings.BookmarksPropertiesToAdd.Contains(strCreated))
                        {
                            newBookmark.BkmrkProperties.Add(new Item(
                                strCreated, workNode.Bookmark.BookmarkCreated.ToString()));
                        }
                        if (reportSettings.BookmarksPropertiesToAdd.Contains(strModified))
                        {
                            newBookmark.BkmrkProperties.Add(new Item(
                                strModified, workNode.Bookmark.BookmarkModified.ToString()));
                        }
                        // strCategoryDates stands for the whole group of data properties, so
                        // selecting it copies every key and value pair of the bookmark data.
                        if (reportSettings.BookmarksPropertiesToAdd.Contains(strCategoryDates))
                        {
                            foreach (KeyPair kp in workNode.Bookmark.DataProperties)
                            {
                                newBookmark.DataProperties.Add(new Item(kp.Key, kp.Value));
                            }
                        }

                        // URLs that start with the project prefix followed by * are tested against
                        // the search pattern below. A matching URL gets its own search result
                        // report. A URL with the prefix but another shape is kept as an ordinary
                        // bookmark.
                        if (workNode.URL.StartsWith(ProjectsDefinition.p2c_prefics + "*"))
                        {
                            System.Text.RegularExpressions.Regex p2cSearchRegex = new System.Text.RegularExpressions.Regex(@"^p2c://\*search&id=(\d+)&page=(\d+)&items=(\d+)$");
                            System.Text.RegularExpressions.Match match = p2cSearchRegex.Match(workNode.URL);
                            if (match.Success)
                            {
                                int taskId = Convert.ToInt32(match.Groups[1].Value);
                                SearchTask task = Model.MainModel.TaskPool.FindTaskByID(taskId) as SearchTask;
                                // When the task is not found, continue skips both adding this
                                // bookmark and reading its children, so that subtree is left out
                                // of the report.
                                if (task == null)
                                {
                                    System.Diagnostics.Trace.WriteLine("Cannot find task: " + taskId, "Debug");
                                    continue;
                                }

                                // The nested report is written to FolderPath plus search_<id>\ and
                                // generated at once, before the main report is saved. It exports
                                // files only when BookmarksAllToExternal is set.
                                HTMLSearchResultReport srReport = new HTMLSearchResultReport();
                                srReport.FolderPath = FolderPath + String.Format("search_{0}\\", taskId);
                                srReport.SearchProcessor = task.SearchProcessor;
                                srReport.ExportFiles = reportSettings.BookmarksAllToExternal;
                                srReport.IncludeInfo = true;
                                srReport.InvestigatorInfo = InvestigatorInfo;
                                srReport.IncludeInfo = reportSettings.IncludeInvInfo;

                                newBookmark.Link = String.Format("file://{1}{0}.html", caseName, srReport.FolderPath);
                                newBookmark.LinkText = newBookmark.Link;

                                srReport.GenerateReport();
                            }
                        }

                        // Bookmarks are appended in visiting order; the recursion below then adds
                        // the child's subtree after it.
                        retVal.Add(newBookmark);
                    }
                }

                // Any child that has children is descended into, whether bookmark or folder, with
                // indent + 1 and the child's name appended to parentPath.
                if (child.Nodes.Count > 0)
                {
                    retVal.AddRange(
                        BookmarkRead(child, indent + 1, parentPath + "/" + child.Name));
                }
            }
            return retVal;
        }

        /// <summary>
        /// Writes the whole report document. Main content goes to report.tmp through mainXmlWriter
        /// inside a ReportKeeper element. Nodes reached through ProcessRegSA are written to
        /// report_vfs.tmp through vfsXmlWriter, and that file is copied raw into the main document
        /// before ReportKeeper closes. The finally block always tries to delete the VFS temp file
        /// and then calls SaveReportFromGuard, even after an abort or error.
        /// </summary>
        public override void GenerateReport()
        {
            try
            {
                Case activeCase = null;
                // Throws when no case is open. The case supplies the case path, the task provider
                // and the type tree used later in the run.
                Model.MainModel.GetActiveCaseThrow(out activeCase);

                // Reset for each run, so an abort left from a previous run does not stop this one
                // at once.
                Aborted = false;

                // The case name becomes part of export folder names and links, so characters not
                // allowed in Windows file names are fixed first.
                caseName = UtilsLib.Utills.NameChecker.FixWinName(
                    investigatorInfo.CaseName);

                // folderPath is concatenated directly, so it must already end with a path
                // separator. RecursiveReadFS may append a trailing backslash to it later in the
                // run.
                using (FileStream outFile = File.Create(folderPath + "report.tmp"))
                using (mainXmlWriter = GetWriter(outFile, Encoding.Unicode))
                {
                    // Readers write through currentWriter, so all their output goes into the main
                    // document unless they write to vfsXmlWriter directly.
                    currentWriter = mainXmlWriter;

                    using (ElementGuard reportKeeper = new ElementGuard(currentWriter, "ReportKeeper"))
                    {
                        // The product name is the text before v. in p2cVersion. If v. is missing,
                        // IndexOf returns -1 and Substring throws ArgumentOutOfRangeException.
                        reportKeeper.WriteElement("ProductName", p2cVersion.Substring(0, p2cVersion.IndexOf("v.")));
                        reportKeeper.WriteElement("DateTime", DateTime.Now.ToString());
                        reportKeeper.WriteElement("p2cVersion", p2cVersion);
                        reportKeeper.WriteElement("OutPath", folderPath);
                        reportKeeper.WriteElement("Case", activeCase.Path);

                        if (reportSettings.IncludeInvInfo)
                        {
                            reportKeeper.SerializeObject(investigatorInfo);
                        }

                        // The root must be read before its Nodes.Count can be relied on.
                        SafeReadNode(bookmarksRootNode);
                        // Bookmarks are written only when the root has children and the mode is
                        // not No. An empty result writes nothing.
                        if (bookmarksRootNode.Nodes.Count > 0 && reportSettings.IncludeBookmarks != Including.No)
                        {
                            OnUpdateProgress(Model.MainModel.ResourceManager.GetMessage("ReportTask.Progress.Bookmarks"));
                            List<HTMLReportClasses.Bookmark> bookmarks
                                = BookmarkRead(bookmarksRootNode, 0, string.Empty);

                            if (bookmarks.Count != 0)
                            {
                                reportKeeper.SerializeObject(bookmarks);
                            }
                        }

                        ITasksProvider choosenDataProv = activeCase.Provider;
                        // The provider calls ReportSearchResultCallback for each checked task,
                        // which fills searchResultsList.
                        choosenDataProv.GetCheckedTaskData(ReportSearchResultCallback);

                        if (searchResultsList.Count != 0)
                        {
                            reportKeeper.SerializeObject(searchResultsList);
                        }

                        // Cleared even when empty, so the instance can produce another report.
                        searchResultsList.Clear(); //Clear list for next report

                        ProcessSupAndLogs(null, reportKeeper);

                        GetImageFromResource("gradient.jpg");
                        // The VFS temp writer must exist before ProcessNode runs, because
                        // ProcessRegSA, reached from ProcessNode and FSProcess, writes to
                        // vfsXmlWriter.
                        using (FileStream vfsTmp = System.IO.File.Create(folderPath + "report_vfs.tmp"))
                        using (vfsXmlWriter = GetWriter(vfsTmp, Encoding.Unicode))
                        {
                            // Every selected source node is tried; ProcessNode decides for itself
                            // whether the node has anything to report.
                            foreach (INode el in this.sourceNodes)
                            {
                                ProcessNode(el);
                            }

                            List<KeyListValuePair> vPair = new List<KeyListValuePair>(vfspairs);

                            // VFS nodes are written only when IncludeVfs is set; each pair goes
                            // through ProcessVfsNodes with ProcessNode as the handler.
                            if (reportSettings.IncludeVfs && vPair.Count > 0)
                            {
                                foreach (var pair in vPair)
                                {
                                    ProcessVfsNodes(pair, ProcessNode);
                                }
                            }

                            // ProcessType writes the by-type section through mainXmlWriter while
                            // the VFS writer is still open.
                            if (reportSettings.IncludeSortedFiles != Including.No)
                            {
                                ProcessType();
                            }
                        }

                        // Reopened after its writer has been disposed, so everything written to it
                        // is in the file. An empty file adds nothing.
                        using (FileStream vfsTmp = System.IO.File.Open(UtilsLib.Utills.NameChecker.PathCombine(folderPath, "report_vfs.tmp"), FileMode.Open))
                        {
                            if (vfsTmp.Length > 0)
                            {
                                // The main file stream is moved to its end before raw text is
                                // pushed through mainXmlWriter into the open ReportKeeper element.
                                outFile.Seek(0, SeekOrigin.End);
                                vfsTmp.Seek(0, SeekOrigin.Begin);

                                using (StreamReader sr = new StreamReader(vfsTmp))
                                {
                                    // Copies the file in blocks of 128000 characters until Read
                                    // returns 0. WriteRaw inserts the text produced by
                                    // vfsXmlWriter as it is, without escaping it again.
                                    char[] block = new char[128000];
                                    int len;
                                    do
                                    {
                                        len = sr.Read(block, 0, 128000);
                                        mainXmlWriter.WriteRaw(block, 0, len);
                                    } while (len > 0);
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                // Deleting the temp file is best effort; a failure is ignored so that saving still
                // runs.
                try
                {
                    File.Delete(UtilsLib.Utills.NameChecker.PathCombine(folderPath, "report_vfs.tmp"));
                }
                catch { }

                // Forces a full collection, waits for pending finalizers, then collects again, so
                // objects released by those finalizers are also reclaimed before saving.
                OnUpdateProgress(Model.MainModel.ResourceManager.GetMessage("ReportTask.Progress.Saving"));
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();

                // Runs whether or not the steps above succeeded.
                SaveReportFromGuard();
            }
        }

        /// <summary>
        /// Callback for GetCheckedTaskData. Each checked task's data is deserialized as search
        /// results, and one entry is added with its name, its URL and a Source text of the form
        /// Storage node: &lt;path&gt;.
        /// </summary>
        private void ReportSearchResultCallback(object ob)
        {
            TaskData data = (TaskData)ob;
            SearchResultData rD = SearchResultData.Deserialize(data.Data);

            HTMLReportClasses.SearchResult sr = new HTMLReportClasses.SearchResult();
            sr.Name = rD.Name;
            sr.Source = "Storage node: " + rD.Path;
            sr.Url = rD.Url;

            searchResultsList.Add(sr);
        }

        /// <summary>
        /// For these four root types the node itself carries the type checked by the IsPresent
        /// tests; for every other node ProcessNode tests its first child.
        /// </summary>
        private Boolean IsBadNodeStructure(INode node)
        {
            return node is IECacheRootNode
                || node is FirefoxCacheRootNode
                || node is FirefoxPlacesRootNode
                || node is ChromeRootNode;
        }

        /// <summary>
        /// Decides whether one source node belongs in the report and writes its section. The node
        /// is read and a candidate is chosen: the node itself for the IsBadNodeStructure roots,
        /// otherwise its first child. The candidate must pass at least one IsPresent test. Source,
        /// name and evidence description are then derived, and the first kind that matches, in a
        /// fixed order (mail, file system, chat, OLE, file property, device case, the three record
        /// roots, registry, SQLite), picks the single writer that runs.
        /// </summary>
        protected void ProcessNode(INode node)
        {
            SafeReadNode(node);
            // A node without children has nothing to report.
            if (node.Nodes.Count == 0)
            {
                return;
            }

            INode nodeAfterRead = null;
            if (IsBadNodeStructure(node))
            {
                nodeAfterRead = node;
            }
            else
            {
                nodeAfterRead = node.Nodes[0];
            }

            // Early exit when the candidate matches no kind or its include mode leaves it out.
            if (!IsPresentNemxInReport(nodeAfterRead)
                && !IsPresentFSInReport(nodeAfterRead)
                && !IsPresentChatInReport(nodeAfterRead)
                && !IsPresentOleInReport(nodeAfterRead)
                && !IsPresentFileStorageInReport(nodeAfterRead)
                && !IsPresentDSCaseInReport(nodeAfterRead)
                && !IsPresentIECacheInReport(nodeAfterRead)
                && !IsPresentFirefoxInReport(nodeAfterRead)
                && !IsPresentChromeInReport(nodeAfterRead)
                && !IsPresentRegistryInReport(nodeAfterRead)
                && !IsPresentIPhoneBackupInReport(nodeAfterRead)
                && !IsPresentSQLiteInReport(nodeAfterRead))
            {
                return;
            }

            string source = "";
            string name = "";
            string EvidenceType = "";
            string ExtendedDescription = "";

            // Mount points take their name and source from the mount point itself and the
            // description from the storage in the first child, which must be a StorageNode or the
            // cast throws.
            if (node is Nodes.Storage.MountPointNode)
            {
                name = node.Name;
                source = ((Nodes.Storage.MountPointNode)node).Source;
                StorageNode storageNode = (StorageNode)nodeAfterRead;
                EvidenceType = GetEvidenceDescription(storageNode);

                StringBuilder extendedDescriptionBuilder = new StringBuilder();
                bool isFirst = true;
                // Special properties are joined as name: value pairs separated by semicolons, for
                // example Label: DATA; Format: FAT.
                node.PropertyBagAccess(delegate(PropertyBag propBag)
                {
                    foreach (PropertySpec ps in ((Nodes.Storage.MountPointNode)node).specialProperties)
                    {
                        if (!isFirst)
                        {
                            extendedDescriptionBuilder.Append("; ");
                        }
                        extendedDescriptionBuilder.Append(ps.Name);
                        extendedDescriptionBuilder.Append(": ");
                        extendedDescriptionBuilder.Append(propBag.GetValueDirect(ps).ToString());
                        isFirst = false;
                    }
                });

                ExtendedDescription = extendedDescriptionBuilder.ToString();
            }
            else
            {
                // Under an NTFS attribute, the name is taken from the parent's name path. With
                // /vol/dir/file.txt/$DATA, an alternate data stream keeps file.txt/$DATA and any
                // other attribute keeps file.txt. When the last slash is at index 0 or there is no
                // slash before it, name stays empty.
                NTFSAttributeNode att = node.Parent as NTFSAttributeNode;
                if (att != null)
                {
                    String path = node.Parent.NamePath;

                    int pos1 = path.LastIndexOf("/");
                    if (pos1 != -1 && pos1 > 0)
                    {
                        int pos2 = path.LastIndexOf("/", pos1 - 1);
                        if (pos2 != -1)
                        {
                            if (att.IsADS)
                            {
                                name = path.Substring(pos2 + 1);
                            }
                            else
                            {
                                name = path.Substring(pos2 + 1, pos1 - pos2 - 1);
                            }
                        }
                    }
                }
                else
                {
                    // Otherwise the parent's display name is used.
                    name = node.Parent.Name;
                }

                // Smart analyser roots are written by ProcessRegSA under the registry include
                // mode. Processing of such a node ends here whatever that mode is.
                if (node is SARootNode)
                {
                    if (((reportSettings.IncludeRegistry == Including.Checked
                        && node.IsChecked) ||
                        reportSettings.IncludeRegistry == Including.All))
                    {
                        ProcessRegSA(node);
                    }
                    return;
                }

                if (node is StorageNode)
                {
                    // Source is the node's name path, cut before the last $. For example,
                    // /a/b/$Data becomes /a/b, because Substring stops one character before the $
                    // and so also drops the slash.
                    source = ((StorageNode)node).NamePath;

                    if (source.Contains("$"))
                        source = source.Substring(0, source.LastIndexOf('$') - 1);

                    // When the path contains /OLE Storage and the node has the OLE type, the
                    // parent's name path is used instead. The same happens below for /File Storage
                    // and FilePropertyStorage nodes.
                    if (source.Contains("/OLE Storage") && NodeTypeAttribute.ContainsNodeType(node, "OLE"))
                    {
                        source = ((StorageNode)node.Parent).NamePath;
                    }

                    // in some cases oper OLE node remove File Storage or Attribute sub node
                    if (source.Contains("/File Storage") && NodeTypeAttribute.ContainsNodeType(node, "FilePropertyStorage"))
                    {
                        source = ((StorageNode)node.Parent).NamePath;
                    }

                    // The evidence type defaults to the storage type. Mail roots use their first
                    // child's plugin id, and ICQold main nodes use their own plugin id when it is
                    // set. The value is later turned into a header through
                    // Reports.EvidenceTypes.<type>.
                    EvidenceType = ((StorageNode)node).StorageType;

                    // From here on the node itself, not its first child, is what the IsPresent
                    // tests and the readers below see.
                    nodeAfterRead = node;

                    if (node is NEMX_DatabaseNode || node is NEMX_MailboxNode)
                    {
                        EvidenceType = ((StorageNode)node.Nodes[0]).PluginId;
                    }
                    else if (node is Nodes.Storage.Chat.ICQold.ICQold_MainNode)
                    {
                        if (((StorageNode)node).PluginId != null)
                        {
                            EvidenceType = ((StorageNode)node).PluginId;
                        }
                    }
                }
                else
                {
                    // Nodes that are neither mount points nor storage nodes produce no section.
                    return;
                }
            }

            // The raw type is replaced by its localized header; for example, type X looks up
            // Reports.EvidenceTypes.X.
            EvidenceType = Model.MainModel.ResourceManager.GetHeader("Reports.EvidenceTypes." + EvidenceType);

            // Read again because nodeAfterRead may have changed to the node itself above.
            SafeReadNode(nodeAfterRead);

            // The kinds are tested again on the final nodeAfterRead, so a node whose first child
            // passed the early check may match nothing here and write no section.
            if (IsPresentNemxInReport(nodeAfterRead))
            {
                using (mailstorage = new ElementGuard(currentWriter, "NEMXStorage"))
                {
                    mailstorage.WriteElement("Source", source);
                    mailstorage.WriteElement("Name", name);
                    mailstorage.WriteElement("Description", EvidenceType);

                    ProcessEmail(nodeAfterRead);
                }
            }
            else if (IsPresentFSInReport(nodeAfterRead))
            {
                using (ElementGuard fsStorage = new ElementGuard(currentWriter, "FSStorage"))
                {
                    fsStorage.WriteElement("Source", source);
                    fsStorage.WriteElement("Name", name);
                    fsStorage.WriteElement("Description", EvidenceType);

                    if (ExtendedDescription.Length > 0)
                    {
                        fsStorage.WriteElement("ExtendedDescription", ExtendedDescription);
                    }

                    FSProcess(nodeAfterRead);
                }
            }
            else if (IsPresentChatInReport(nodeAfterRead))
            {
                using (ElementGuard chatstorage = new ElementGuard(currentWriter, "ChatStorage"))
                {
                    chatstorage.WriteElement("Source", source);
                    chatstorage.WriteElement("Name", name);
                    chatstorage.WriteElement("Description", EvidenceType);

                    ChatProcess(nodeAfterRead);
                }
            }
            else if (IsPresentOleInReport(nodeAfterRead))
            {
                // OLE output is collected into olestorage, serialized in one piece after the walk,
                // and then the field is cleared.
                GetImageFromResource("propertysetsfolder");
                olestorage = new HTMLReportClasses.OleStorage();
                olestorage.Name = name;
                olestorage.Source = source;
                olestorage.Description = EvidenceType;
                RecursiveReadOle(null, nodeAfterRead, 0);
                currentWriter.SerializeObject(olestorage);
                olestorage = null;
            }
            else if (IsPresentFileStorageInReport(nodeAfterRead))
            {
                using (ElementGuard fileStorage = new ElementGuard(currentWriter, "FilePropertyStorage"))
                {
                    fileStorage.WriteElement("Source", source);
                    fileStorage.WriteElement("Name", name);
                    fileStorage.WriteElement("Description", EvidenceType);

                    FilePropertyStorageReportProcess(nodeAfterRead);
                }
            }
            else if (IsPresentDSCaseInReport(nodeAfterRead) || IsPresentIPhoneBackupInReport(nodeAfterRead))
            {
                using (ElementGuard dsStorage = new ElementGuard(currentWriter, "DSCaseStorage"))
                {
                    dsStorage.WriteElement("Source", source);
                    dsStorage.WriteElement("Name", name);
                    dsStorage.WriteElement("Description", EvidenceType);

                    // The include mode depends on the storage kind: IncludeDSCase for device cases
                    // and IncludeIPhoneBackup otherwise.
                    DSCaseProcess(nodeAfterRead, DSStorage.GetType(nodeAfterRead) == DSStorageType.DSCase ? reportSettings.IncludeDSCase : reportSettings.IncludeIPhoneBackup);
                }
            }
            else if (IsPresentIECacheInReport(nodeAfterRead))
            {
                GetImageFromResource("internet_explorer");
                // ReadIE, ReadFireFox and ReadChrome share the IEStorage shape and the iestorage
                // field. Each reader adds records, and ProcessNode then serializes the storage and
                // clears the field.
                iestorage = new HTMLReportClasses.IEStorage(source, name, EvidenceType);
                ReadIE(nodeAfterRead);
                currentWriter.SerializeObject(iestorage);
                iestorage = null;
            }
            else if (IsPresentFirefoxInReport(nodeAfterRead))
            {
                GetImageFromResource("firefox");
                iestorage = new HTMLReportClasses.IEStorage(source, name, EvidenceType);
                ReadFireFox(nodeAfterRead);
                currentWriter.SerializeObject(iestorage);
                iestorage = null;
            }
            else if (IsPresentChromeInReport(nodeAfterRead))
            {
                GetImageFromResource("chrome");
                iestorage = new HTMLReportClasses.IEStorage(source, name, EvidenceType);
                ReadChrome(nodeAfterRead);
                currentWriter.SerializeObject(iestorage);
                iestorage = null;
            }
            else if (IsPresentRegistryInReport(nodeAfterRead))
            {
                // The icons are requested as one comma-separated list.
                GetImageFromResource(
                    "registry_root," +
                    "regsz," +
                    "regdw," +
                    "folder");
                regstorage = new HTMLReportClasses.RegistryStorage(source, name, EvidenceType);
                // When the candidate is not a RegistryRootNode, the registry walk starts at the
                // node itself.
                if (!(nodeAfterRead is RegistryRootNode))
                {
                    nodeAfterRead = node;
                }
                RecursiveReadRegistry(nodeAfterRead, 0);
                currentWriter.SerializeObject(regstorage);
                regstorage = null;
            }
            else if (IsPresentSQLiteInReport(nodeAfterRead))
            {
                using (ElementGuard sqliteStorage = new ElementGuard(currentWriter, "SQLiteStorage"))
                {
                    sqliteStorage.WriteElement("Source", source);
                    sqliteStorage.WriteElement("Name", name);
                    sqliteStorage.WriteElement("Description", EvidenceType);

                    SQLiteReportProcess(nodeAfterRead);
                }
            }
        }

        /// <summary>
        /// Matches only the exact NEMX_DatabaseNode and NEMX_MailboxNode types, not subclasses,
        /// because GetType is compared.
        /// </summary>
        private bool IsPresentNemxInReport(INode node)
        {
            if ((node.GetType() == typeof(NEMX_DatabaseNode))
                || (node.GetType() == typeof(NEMX_MailboxNode)))
            {
                if ((node.IsChecked && reportSettings.IncludeNEMX == Including.Checked)
                    || reportSettings.IncludeNEMX == Including.All)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// File-system sections also cover archives and nodes with a smart analyser. Archive roots
        /// and device case storages are excluded from the FS test. Any IHasSmartAnalyzerNode whose
        /// HasSmartAnalyzer is true counts as file system even when IncludeFS is No.
        /// </summary>
        private bool IsPresentFSInReport(INode workNode)
        {
            bool isFs = NodeTypeAttribute.ContainsNodeType(workNode, "FS") &&
                        !(workNode is ArchiveRootNode) &&
                        !NodeTypeAttribute.ContainsNodeType(workNode, "DSCaseStorage") &&
                        (((reportSettings.IncludeFS == Including.All) ||
                        (workNode.IsChecked && reportSettings.IncludeFS == Including.Checked)));

            if(!isFs)
            {
                if(workNode is IHasSmartAnalyzerNode)
                {
                    IHasSmartAnalyzerNode filesystem = (IHasSmartAnalyzerNode)workNode;
                    if(filesystem.HasSmartAnalyzer)
                    {
                        isFs = true;
                    }
                }
            }

            // Archives have their own include mode; passing either test is enough.
            bool isArchive = NodeTypeAttribute.ContainsNodeType(workNode, "Archive") &&
                        (((reportSettings.IncludeArchive == Including.All) ||
                        (workNode.IsChecked && reportSettings.IncludeArchive == Including.Checked)));

            return isFs || isArchive;
        }

        /// <summary>
        /// Each IsPresent test follows the same rule: the node must be of the kind, and then either
        /// the mode is All, or the node is checked and the mode is Checked. Mode No always fails.
        /// </summary>
        private bool IsPresentChatInReport(INode node)
        {
            if (NodeTypeAttribute.ContainsNodeType(node, "CHAT"))
            {
                if ((node.IsChecked && reportSettings.IncludeChat == Including.Checked)
                    || reportSettings.IncludeChat == Including.All)
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsPresentOleInReport(INode node)
        {
            if (NodeTypeAttribute.ContainsNodeType(node, "OLE"))
            {
                if ((node.IsChecked && reportSettings.IncludeOle == Including.Checked)
                    || reportSettings.IncludeOle == Including.All)
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsPresentFileStorageInReport(INode node)
        {
            if (NodeTypeAttribute.ContainsNodeType(node, "FilePropertyStorage"))
            {
                if ((node.IsChecked && reportSettings.IncludeFileStorage == Including.Checked)
                    || reportSettings.IncludeFileStorage == Including.All)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Device case storages are split by DSStorage.GetType: this test accepts only DSCase and
        /// the next one only IPhoneBackup, each with its own include mode.
        /// </summary>
        private Boolean IsPresentDSCaseInReport(INode node){
            if ((NodeTypeAttribute.ContainsNodeType(node, "DSCaseStorage")) && (DSStorage.GetType(node) == DSStorageType.DSCase))
            {
                if ((node.IsChecked && reportSettings.IncludeDSCase == Including.Checked)
                    || reportSettings.IncludeDSCase == Including.All)
                {
                    return true;
                }
            }
            return false;
        }

        private Boolean IsPresentIPhoneBackupInReport(INode node){
            if ((NodeTypeAttribute.ContainsNodeType(node, "DSCaseStorage")) && (DSStorage.GetType(node) == DSStorageType.IPhoneBackup))
            {
                if ((node.IsChecked && reportSettings.IncludeIPhoneBackup == Including.Checked)
                    || reportSettings.IncludeIPhoneBackup == Including.All)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// This test and the two below all use the IncludeIE setting.
        /// </summary>
        private bool IsPresentIECacheInReport(INode node)
        {
            if (node is IECacheRootNode)
            {
                if ((node.IsChecked && reportSettings.IncludeIE == Including.Checked)
                    || reportSettings.IncludeIE == Including.All)
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsPresentFirefoxInReport(INode node)
        {
            if (node is FirefoxCacheRootNode ||
                node is FirefoxPlacesRootNode)
            {
                if ((node.IsChecked && reportSettings.IncludeIE == Including.Checked)
                    || reportSettings.IncludeIE == Including.All)
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsPresentChromeInReport(INode node)
        {
            if (node is ChromeRootNode)
            {
                if ((node.IsChecked && reportSettings.IncludeIE == Including.Checked)
                    || reportSettings.IncludeIE == Including.All)
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsPresentRegistryInReport(INode node)
        {
            if (NodeTypeAttribute.ContainsNodeType(node, "Registry"))
            {
                if ((node.IsChecked && reportSettings.IncludeRegistry == Including.Checked)
                    || reportSettings.IncludeRegistry == Including.All)
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsPresentSQLiteInReport(INode node)
        {
            if (NodeTypeAttribute.ContainsNodeType(node, "SQLiteStorage"))
            {
                if ((node.IsChecked && reportSettings.IncludeSQLite == Including.Checked)
                    || reportSettings.IncludeSQLite == Including.All)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reads an OLE tree into olestorage.Folders as a flat pre-order list. Each child that is
        /// not a stream becomes a folder with its depth in Indent; it is added before its own
        /// children are read. Property children add items to the folder passed in. parentFolder is
        /// null on the first call, so property items can be stored only for properties below a
        /// folder. Checks Aborted on entry.
        /// </summary>
        protected void RecursiveReadOle(HTMLReportClasses.OleFolder parentFolder, INode node, int indent)
        {
            if (Aborted)
            {
                throw new AbortReadingException();
            }

            SafeReadNode(node);

            foreach (INode child in node.Nodes)
            {
                // A child is taken when it is checked or when IncludeOle is All.
                if ((child.IsChecked) ||
                    reportSettings.IncludeOle == Including.All)
                {
                    if (child is OLEPropertyNode)
                    {
                        OLEPropertyNode opnode = child as OLEPropertyNode;
                        // With OleGeneral set, only properties named like one of
                        // GeneralOleProperties are kept. Otherwise every property is kept, and
                        // array properties expand into one item per element, named
                        // Property:Element.
                        if (reportSettings.OleGeneral)
                        {
                            foreach (string s in GeneralOleProperties)
                            {
                                if ((opnode.PropertyName == s))
                                {
                                    parentFolder.Properties.Add(new Item(s, opnode.StrValue));
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // An array property adds one item per element node instead of a single
                            // value.
                            if (opnode.Nodes.Count > 0)
                            {
                                foreach (OLEPropertyArrayItemNode childItem in opnode.Nodes)
                                {
                                    parentFolder.Properties.Add(new Item(opnode.PropertyName + ":" + childItem.Name, childItem.StrValue));
                                }
                                
                            }
                            else
                            {
                                parentFolder.Properties.Add(new Item(opnode.PropertyName, opnode.StrValue));
                            }
                        }

                        // Count rises for every property child taken, even when OleGeneral
                        // filtered out its item.
                        parentFolder.Count++;
                    }
                    else
                    {
                        // Stream nodes are neither listed nor descended into.
                        if (!(child is OLEStorageStreamNode))
                        {
                            HTMLReportClasses.OleFolder newfolder = new HTMLReportClasses.OleFolder();
                            newfolder.Name = child.Name;
                            newfolder.Indent = indent;
                            newfolder.Icon = "images/propertysetsfolder";

                            olestorage.Folders.Add(newfolder);

                            RecursiveReadOle(newfolder, child, indent + 1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Overload without a name filter.
        /// </summary>
        public List<HTMLReportClasses.MultiRow> BuildProp(INode n, int size)
        {
            return BuildProp(n, size, null);
        }

        /// <summary>
        /// Reads the node's property bag and packs name/value items into rows of size items. When
        /// checkMap is given, only properties whose names are keys in it are kept. Example: seven
        /// kept properties with size 3 give rows of 3, 3 and 1. An empty bag, or size 0 or less,
        /// gives an empty list.
        /// </summary>
        public List<HTMLReportClasses.MultiRow> BuildProp(INode n, int size, Dictionary<string, Object> checkMap)
        {
            List<HTMLReportClasses.MultiRow> prop = new List<HTMLReportClasses.MultiRow>();

            n.PropertyBagAccess(delegate(PropertyBag propBag)
            {
                if (propBag.Properties.Count > 0 && size > 0)
                {
                    List<Item> temp = new List<Item>();
                    foreach (PropertySpec ps in propBag.Properties)
                    {
                        // checkMap is used only for key lookup; its values are ignored.
                        if (checkMap == null || checkMap.ContainsKey(ps.Name))
                        {
                            temp.Add(new Item(ps.Name, propBag.GetValueDirect(ps).ToString()));
                            // A row is flushed as soon as it reaches size items, and a new one
                            // starts.
                            if (temp.Count >= size)
                            {
                                prop.Add(new HTMLReportClasses.MultiRow(temp.ToArray()));
                                temp.Clear();
                            }
                        }
                    }

                    if (temp.Count > 0)
                    {
                        prop.Add(new HTMLReportClasses.MultiRow(temp.ToArray()));
                    }
                }
            });

            return prop;
        }

        /// <summary>
        /// Builds malware scan columns for the CSV_MalwareScanResultsReport type only; every other
        /// report type gets an empty list. The columns are the suspicious flag followed by each
        /// non-empty header strMalwareScanResult0, 1 and so on up to MalwareScanColomnCount - 1.
        /// Values come from the content analysis bag and are packed into rows of size items.
        /// </summary>
        public List<HTMLReportClasses.MultiRow> BuildContentAnalysisProp(INode n, int size, ReportTypes reportType, Dictionary<string, Object> checkMap)
        {
            List<string> columns = new List<string>();

            switch (reportType)
            {
                case ReportTypes.CSV_MalwareScanResultsReport:
                    {
                        columns = new List<string>(new string[] { IndexResultNode.strMalwareSuspicious });
                        for (int i = 0; i < IndexResultNode.MalwareScanColomnCount; i++)
                        {
                            string name = Model.MainModel.ResourceManager.GetHeader(IndexResultNode.strMalwareScanResult + i.ToString());
                            if (name.Length > 0)
                            {
                                columns.Add(name);
                            }
                        }
                        break;
                    }
            }

            List<HTMLReportClasses.MultiRow> prop = new List<HTMLReportClasses.MultiRow>();

            if (columns.Count == 0)
            {
                return prop;
            }

            n.GetContentAnalysisPropertyBag(delegate(PropertyBag propBag)
            {
                if (propBag.Properties.Count > 0 && size > 0)
                {
                    PropertySpec[] propArray = propBag.Properties.ToArray();
                    List<Item> temp = new List<Item>();
                    foreach (String column in columns)
                    {
                        if (checkMap == null || checkMap.ContainsKey(column))
                        {
                            String val = "";
                            if (column != IndexResultNode.strMalwareSuspicious)
                            {
                                // A scan column missing from the bag is skipped rather than left
                                // blank, so rows may hold fewer columns than were selected.
                                int index = propBag.Properties.IndexOf(column);
                                if (index == -1)
                                {
                                    continue;
                                }
                                PropertySpec ps = propArray[index];
                                val = propBag.GetValueDirect(ps).ToString();
                            }
                            else
                            {
                                // The suspicious flag comes from the node, not the bag; a node
                                // that is not a DetectingFileNode reports an empty value.
                                DetectingFileNode df = n as DetectingFileNode;
                                if(df != null)
                                {
                                    val = df.MalwareSuspicious;
                                }
                            }

                            temp.Add(new Item(column, val));
                            if (temp.Count >= size)
                            {
                                prop.Add(new HTMLReportClasses.MultiRow(temp.ToArray()));
                                temp.Clear();
                            }
                        }
                    }

                    if (temp.Count > 0)
                    {
                        prop.Add(new HTMLReportClasses.MultiRow(temp.ToArray()));
                    }
                }
            });

            return prop;
        }

        /// <summary>
        /// Returns the EXIF groups of a file node, each group split into rows of size items, or one
        /// row per group when size is 0. Returns null for nodes that are not DetectingFileNode and
        /// for detected files without a thumbnail. EXIF read from the file stream is cached in the
        /// node's AdvancedPropertyBags under the key EXIF, so later calls reuse it.
        /// </summary>
        public List<HTMLReportClasses.ExifInfo> BuildExifProp(INode n, int size)
        {
            DetectingFileNode df = n as DetectingFileNode;
            if (df == null)
            {
                return null;
            }

            if (df.IsDetected && !df.HasThumbnail)
            {
                return null;
            }

            List<HTMLReportClasses.ExifInfo> infoSet = new List<HTMLReportClasses.ExifInfo>();

            string key = "EXIF";
            Dictionary<string, System.ComponentModel.ICustomTypeDescriptor> exifGroups = df.AdvancedPropertyBags;

            // Stores the parsed result in the node's own dictionary. If the provider returns null
            // nothing is cached, and the next call tries again.
            if (!exifGroups.ContainsKey(key))
            {
                IStream fileStream = df.GetFileStream();
                System.ComponentModel.ICustomTypeDescriptor exif = Model.MainModel.ExifProvider.GetExifProperties(fileStream.CsStream);
                if (exif != null)
                {
                    exifGroups.Add(key, exif);
                }
            }

            if (exifGroups.ContainsKey(key))
            {
                System.ComponentModel.ICustomTypeDescriptor ctdProps = exifGroups[key];
                if (ctdProps != null)
                {
                    Dictionary<string, List<Item>> exifMul = new Dictionary<string, List<Item>>();

                    // Properties are grouped by Category, and each group becomes one ExifInfo.
                    foreach (System.ComponentModel.PropertyDescriptor pd in ctdProps.GetProperties())
                    {
                        string propName = pd.Name;
                        string propValue = pd.GetValue(pd).ToString();
                        string propGroup = pd.Category;

                        if (exifMul.ContainsKey(propGroup))
                        {
                            exifMul[propGroup].Add(new Item(propName, propValue));
                        }
                        else
                        {
                            List<Item> newPropList = new List<Item>();
                            newPropList.Add(new Item(propName, propValue));
                            exifMul.Add(propGroup, newPropList);
                        }
                    }

                    foreach (string s in exifMul.Keys)
                    {
                        List<HTMLReportClasses.MultiRow> newPropArray = new List<HTMLReportClasses.MultiRow>();
                        List<Item> newProps = new List<Item>();
                        if (size != 0)
                        {
                            foreach (Item item in exifMul[s])
                            {
                                newProps.Add(item);
                                if (newProps.Count >= size)
                                {
                                    newPropArray.Add(new HTMLReportClasses.MultiRow(newProps.ToArray()));
                                    newProps.Clear();
                                }
                            }
                            if (newProps.Count > 0)
                            {
                                newPropArray.Add(new HTMLReportClasses.MultiRow(newProps.ToArray()));
                                newProps.Clear();
                            }
                        }
                        else
                        {
                            newPropArray.Add(new HTMLReportClasses.MultiRow(exifMul[s].ToArray()));
                        }
                        infoSet.Add(new HTMLReportClasses.ExifInfo(s, newPropArray));
                    }
                }
            }

            return infoSet;
        }

        /// <summary>
        /// Fills thumbnailProperties only once; the list is then reused for every thumbnail node.
        /// </summary>
        private void fillChatProperties()
        {
            if (thumbnailProperties.Count == 0)
            {
                thumbnailProperties.AddRange(new string[] {
                    Model.MainModel.ResourceManager.GetHeader("Properties.Hello.thumbnail_sender"),
                    Model.MainModel.ResourceManager.GetHeader("Properties.Hello.thumbnail_recipient"),
                    Model.MainModel.ResourceManager.GetHeader("Properties.Hello.thumbnail_name"),
                    Model.MainModel.ResourceManager.GetHeader("Properties.Hello.thumbnail_file_size"),
                    Model.MainModel.ResourceManager.GetHeader("Properties.Hello.thumbnail_message time")
                });
            }
        }

        /// <summary>
        /// Chooses the chat roots to read. With All, the whole workNode tree is read. With Checked,
        /// each checked sibling of workNode is read, but only when their parent is checked. With
        /// No, nothing is read.
        /// </summary>
        protected virtual void ChatProcess(INode workNode)
        {
            GetImageFromResource("chat_contact,chat_message");
            if (reportSettings.IncludeChat == Including.All)
            {
                RecursiveReadChat(workNode, 0);
            }
            else
            {
                if (reportSettings.IncludeChat == Including.Checked)
                {
                    if (workNode.Parent.IsChecked)
                    {
                        foreach (INode current in workNode.Parent.Nodes)
                        {
                            if (current.IsChecked)
                            {
                                RecursiveReadChat(current, 0);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes one ChatFolder element per node, with the children's elements nested inside.
        /// Checked or All children are counted; message, thumbnail, transfer and history nodes
        /// become items, and other nodes that are not pseudo streams are read recursively after the
        /// folder's own items. CsvReport instances collect items and serialize them as lists after
        /// Count; other reports write each item as it is met. AddRef here and FreeForCleaning in
        /// the finally keep the storage node referenced for the whole visit, even on abort.
        /// </summary>
        protected void RecursiveReadChat(INode node, int indent)
        {
            if (Aborted)
            {
                throw new AbortReadingException();
            }

            currentNode = node;
            OnUpdateProgress(Model.MainModel.ResourceManager.GetMessage(string.Format(strReadingNode, node.Name)));

            StorageNode refNode = node as StorageNode;
            try
            {
                if (refNode != null)
                {
                    refNode.AddRef();
                }

                using (ElementGuard newfolder = new ElementGuard(currentWriter, "ChatFolder"))
                {
                    int count = 0;
                    if (withImages)
                    {
                        GetImageFromResource(node.IconName);
                        newfolder.WriteElement("Icon", "images/" + node.IconName);
                    }
                    newfolder.WriteElement("Indent", indent.ToString());
                    newfolder.WriteElement("ChatFolderName", node.Name);
                    newfolder.RememberPosition();

                    List<HTMLReportClasses.ChatHistoryItem> messages = new List<HTMLReportClasses.ChatHistoryItem>();
                    List<ImageItem> thumbnails = new List<ImageItem>();
                    List<INode> foldersAndOthers = new List<INode>();

                    SafeReadNode(node);
                    foreach (INode child in node.Nodes)
                    {
                        if ((child.IsChecked && reportSettings.IncludeChat == Including.Checked)
                            || reportSettings.IncludeChat == Including.All)
                        {
                            // Count includes every included child, folders and unlisted kinds
                            // alike.
                            count++;
                            if (child is IChatMessageNode)
                            {
                                // With no chat properties selected, message nodes are counted but
                                // produce no item.
                                if ((reportSettings.ChatPropertiesToAdd.Count > 0))
                                {
                                    IChatMessageNode chatnode = (IChatMessageNode)child;
                                    HTMLReportClasses.ChatHistoryItem chatitem = new HTMLReportClasses.ChatHistoryItem();
                                    if (reportSettings.ChatPropertiesToAdd.Contains(strChatFrom))
                                    {
                                        chatitem.Sender = new Item(strChatFrom, chatnode.NickName);
                                    }
                                    if (reportSettings.ChatPropertiesToAdd.Contains(strChatTime))
                                    {
                                        chatitem.Time = new Item(strChatTime, chatnode.TimeStamp.ToString());
                                    }
                                    if (reportSettings.ChatPropertiesToAdd.Contains(strChatText))
                                    {
                                        chatitem.Text = new Item(strChatText, chatnode.MessageText);
                                    }
                                    // The recipient and received state come from the bag. A
                                    // property whose name contains strChatReceivedDisp fills
                                    // Received; otherwise one containing strChatToDisp fills To. A
                                    // later match overwrites an earlier one.
                                    chatnode.PropertyBagAccess(delegate(PropertyBag propBag)
                                    {
                                        foreach (PropertySpec ps in propBag.Properties)
                                        {
                                            if (reportSettings.ChatPropertiesToAdd.Contains(strChatReceived) &&
                                                ps.Name.Contains(strChatReceivedDisp))
                                            {
                                                chatitem.Received = new Item(strChatReceivedDisp, propBag.GetValueDirect(ps).ToString());
                                            }
                                            else
                                            {
                                                if (reportSettings.ChatPropertiesToAdd.Contains(strChatTo) &&
                                                    ps.Name.Contains(strChatToDisp))
                                                {
                                                    chatitem.To = new Item(strChatToDisp, propBag.GetValueDirect(ps).ToString());
                                                }
                                            }
                                        }
                                    });
                                    if (this is CsvReport)
                                    {
                                        messages.Add(chatitem);
                                    }
                                    else
                                    {
                                        newfolder.SerializeObject(chatitem);
                                    }
                                }
                            }
                            else if (child is Hello_ThumbnailNode)
                            {
                                string strFile;
                                ImageItem item;
                                // The picture is exported only when ChatIncludeHelloPicture is
                                // set; otherwise the item keeps an empty image path but still
                                // lists its properties.
                                if (reportSettings.ChatIncludeHelloPicture)
                                {
                                    strFile = ExportStorageFile((StorageNode)child, folderPath);
                                    item = new ImageItem(string.Format("{0}_files\\{1}", caseName, strFile), "");
                                }
                                else
                                {
                                    item = new ImageItem("", "");
                                }
                                // Only the properties named in thumbnailProperties are kept, each
                                // as its own one-item row.
                                fillChatProperties();
                                item.Properties = new List<HTMLReportClasses.MultiRow>();
                                child.PropertyBagAccess(delegate(PropertyBag propBag)
                                {
                                    foreach (PropertySpec ps in propBag.Properties)
                                    {
                                        if (thumbnailProperties.Contains(ps.Name))
                                        {
                                            item.Properties.Add(new HTMLReportClasses.MultiRow(new Item[] { new Item(ps.Name, propBag.GetValueDirect(ps).ToString()) }));
                                        }
                                    }
                                });

                                if (this is CsvReport)
                                {
                                    thumbnails.Add(item);
                                }
                                else
                                {
                                    newfolder.SerializeObject(item);
                                }
                            }
                            else if (child is Skype_TransferNode || child is Skype_HistoryRecordNode)
                            {
                                // These nodes have no fixed fields, so all their properties go
                                // into rows of two.
                                HTMLReportClasses.ChatHistoryItem chatItem = new HTMLReportClasses.ChatHistoryItem();
                                chatItem.Prop = BuildProp(child, 2);

                                if (this is CsvReport)
                                {
                                    messages.Add(chatItem);
                                }
                                else
                                {
                                    newfolder.SerializeObject(chatItem);
                                }
                            }
                            else if (!(child is PseudoStreamNode))
                            {
                                // Pseudo stream nodes are dropped; any other child that is not an
                                // item is read as a subfolder.
                                foldersAndOthers.Add(child);
                            }
                        }
                    }

                    newfolder.WriteElement("Count", count.ToString());

                    // Folder properties are left out for nodes marked
                    // Reports_NotIncludeProperties.
                    if (!NodeTypeAttribute.ContainsNodeType(node, "Reports_NotIncludeProperties"))
                    {
                        newfolder.SerializeObject(BuildProp(node, 2));
                    }
                    // For reports other than CsvReport these lists are empty, because their items
                    // were written inline.
                    newfolder.SerializeObject(messages);
                    newfolder.SerializeObject(thumbnails);

                    thumbnails.Clear();
                    messages.Clear();

                    foreach (INode child in foldersAndOthers)
                    {
                        RecursiveReadChat(child, indent + 1);
                    }
                }
            }
            finally
            {
                if (refNode != null)
                {
                    refNode.FreeForCleaning();
                }
            }
        }

        /// <summary>
        /// Starts a file-system section. It sets includeAllFs and includeCheckedFs, then either
        /// lists files by type group when FSShowByTypes is set or walks the tree with
        /// RecursiveReadFS. In Checked mode only checked siblings of workNode are walked, and only
        /// when their parent is checked. A smart analyser root that is the last child is then
        /// written through ProcessRegSA.
        /// </summary>
        protected virtual void FSProcess(INode workNode)
        {
            GetImageFromResource("folder,deleted,filesystem,document");

            // && binds before ||, so includeAllFs is true when IncludeFS is All, or when an
            // archive root is read with IncludeArchive All. includeCheckedFs has the same shape
            // for Checked.
            includeAllFs = (reportSettings.IncludeArchive == Including.All) && (workNode is ArchiveRootNode) || (reportSettings.IncludeFS == Including.All);
            includeCheckedFs = (reportSettings.IncludeArchive == Including.Checked) && (workNode is ArchiveRootNode) || (reportSettings.IncludeFS == Including.Checked);
            if (includeAllFs)
            {
                // The by-type listing takes every type group whose id is in FSFilesToAdd and
                // writes one FsFolder per group, holding the indexed files whose URL starts with
                // the URL of workNode's parent.
                if (reportSettings.FSShowByTypes)
                {
                    Case activeCase = null;
                    Model.MainModel.GetActiveCaseThrow(out activeCase);

                    foreach (TypesGroupNode child in activeCase.TypesRootNode.Nodes)
                    {
                        if (reportSettings.FSFilesToAdd.ContainsKey(child.Id))
                        {
                            OnUpdateProgress(Model.MainModel.ResourceManager.GetMessage(string.Format(strReadingNode, child.Name)));
                            using (ElementGuard newfolder = new ElementGuard(currentWriter, "FsFolder"))
                            {
                                newfolder.WriteElement("Icon", "images\\folder");
                                newfolder.WriteElement("FsFolderName", child.NameOnly);
                                newfolder.RememberPosition();
                                List<IndexResultData> indexedFiles =
                                    activeCase.Provider.SelectByGroup(child.Id);
                                ReadIndexedFiles(child, workNode.Parent.URL, newfolder, indexedFiles);
                            }
                        }
                    }
                }
                else
                {
                    RecursiveReadFS(workNode, 0);
                }
            }
            else if (includeCheckedFs && workNode.Parent.IsChecked)
            {
                // The checked by-type listing works on the mount point that owns this storage.
                MountPointNode volumeNode = ((StorageNode)workNode).MountPointNode;
                if (reportSettings.FSShowByTypes)
                {
                    ByTypesProcessInChecked(volumeNode);
                }
                else
                {
                    foreach (INode child in workNode.Parent.Nodes)
                    {
                        if (child.IsChecked)
                        {
                            RecursiveReadFS(child, 0);
                        }
                    }
                }
            }
            // Only the last child is tested for a smart analyser root.
            if (workNode.Nodes.Count > 0 && workNode.Nodes[workNode.Nodes.Count - 1] is SARootNode)
            {
                INode node = workNode.Nodes[workNode.Nodes.Count - 1];
                // Including.All admits the node even when unchecked, as in the other include checks
                // in this class.
                if (((reportSettings.IncludeRegistry == Including.Checked
                            && node.IsChecked) ||
                            reportSettings.IncludeRegistry == Including.All))
                {
                    ProcessRegSA(node);
                }
            }
        }

        /// <summary>
        /// Filters files for the malware scan report. There, files that are not DetectingFileNode
        /// or have no MalwareSuspicious text are skipped; other report types skip nothing.
        /// </summary>
        private bool SkipNode(INode node)
        {
            bool skip = false;

            switch (reportSettings.ReportType)
            {
                case ReportTypes.CSV_MalwareScanResultsReport:
                    {
                        skip = true;
                        DetectingFileNode df = node as DetectingFileNode;
                        if (df != null)
                        {
                            skip = string.IsNullOrEmpty(df.MalwareSuspicious);
                        }
                        break;
                    }
            }

            return skip;
        }

        /// <summary>
        /// Writes one FsFolder element per folder, with subfolders nested inside it. A folder gets
        /// its header (indent, name, icon, properties) only when it holds a matching file or its
        /// own dates pass the filters; the element and its Count are written either way. Children
        /// are taken only when includeAllFs is set or they are checked with includeCheckedFs. An
        /// exception on one child is traced and the loop goes on, except thread abort, network and
        /// abort-reading exceptions, which end the whole walk.
        /// </summary>
        protected void RecursiveReadFS(INode node, int indent)
        {
            if (Aborted)
            {
                throw new AbortReadingException();
            }

            currentNode = node;
            OnUpdateProgress(Model.MainModel.ResourceManager.GetMessage(string.Format(strReadingNode, node.Name)));

            StorageNode refNode = node as StorageNode;
            try
            {
                if (refNode != null)
                {
                    refNode.AddRef();
                }

                using (ElementGuard newfolder = new ElementGuard(currentWriter, "FsFolder"))
                {
                    DatesInfo datesInfo = GetFolderDatesInfo(node);
                    List<DateTimeFilter> filters = reportSettings.SearchFilters;
                    // Reads the children once to see whether any included file passes the category
                    // and date checks; only then are files listed below.
                    Boolean containsFiles = FolderContainsFilesInDatesRange(node);
                    Boolean fsCheckDates = FSCheckDates(filters, datesInfo);

                    // Example: a folder with no matching files but a creation date inside the
                    // filter range still gets its header, but lists no files.
                    Boolean willBeRead = containsFiles || fsCheckDates;
                    int count = 0;

                    if (willBeRead)
                    {
                        newfolder.WriteElement("Indent", indent.ToString());
                        newfolder.WriteElement("FsFolderName", node.Name);
                        newfolder.RememberPosition();
                        if (indent == 0)
                        {
                            newfolder.WriteElement("Icon", "images\\filesystem");
                        }
                        else
                        {
                            newfolder.WriteElement("Icon", "images\\folder");
                        }
                        // Folders of a known file system get the grid layout of BuildFSProperties;
                        // other folders get their raw properties only when FSIncludeAttr is set.
                        if (NodeTypeAttribute.ContainsNodeType(node, "FSFolder"))
                        {
                            newfolder.SerializeObject(BuildFSProperties(node));
                        }
                        else
                        {
                            if (reportSettings.FSIncludeAttr)
                            {
                                newfolder.SerializeObject(BuildProp(node, 3));
                            }
                        }
                    }

                    List<HTMLReportClasses.File> newfilesContainer = new List<HTMLReportClasses.File>();
                    List<HTMLReportClasses.File> newfiles = new List<HTMLReportClasses.File>();
                    List<INode> toRecureReadFs = new List<INode>();

                    SafeReadNode(node);
                    foreach (INode child in node.Nodes)
                    {
                        try
                        {
                            if ((child.IsChecked && includeCheckedFs) || includeAllFs)
                            {
                                // Attribute entries need FSIncludeAttr and a folder that passed
                                // the header test. They are typed ATTRIBUTE and carry all their
                                // properties in rows of three.
                                if (child is NTFSAttributeNode)
                                {
                                    if (reportSettings.FSIncludeAttr)
                                    {
                                        if (willBeRead)
                                        {
                                            HTMLReportClasses.File newFile = new HTMLReportClasses.File();
                                            newFile.Name = child.Name;
                                            GetImageFromResource("ntfsattributebinary");
                                            newFile.Icon = "images/ntfsattributebinary";
                                            newFile.Type = new Item("Type", "ATTRIBUTE");
                                            newFile.Prop = BuildProp(child, 3);
                                            if (this is CsvReport)
                                            {
                                                newfilesContainer.Add(newFile);
                                            }
                                            else
                                            {
                                                newfolder.SerializeObject(newFile);
                                            }
                                        }
                                    }
                                }
                                else if (child is DetectingFileNode && containsFiles)
                                {
                                    if (SkipNode(child))
                                    {
                                        continue;
                                    }

                                    long size = 0;
                                    int[] types = new int[] { 0 };
                                    bool needAdd = false, needExport = false;

                                    // A file can fall into several categories. It is listed when
                                    // any of them is in FSFilesToAdd and exported when any is in
                                    // FSFilesToExport. GetFileCategory also fills size and types;
                                    // the first type sets the type text and decides the image
                                    // test.
                                    foreach (DetectCategoryType categoryType in GetFileCategory((DetectingFileNode)child, ref size, ref types))
                                    {
                                        if (reportSettings.FSFilesToAdd.ContainsValue(categoryType))
                                        {
                                            needAdd = true;
                                        }
                                        if (reportSettings.FSFilesToExport.ContainsValue(categoryType))
                                        {
                                            needExport = true;
                                        }
                                    }

                                    // Date filters apply only when FSUseFilters is set.
                                    if (needAdd && ((reportSettings.FSUseFilters == false) || CheckByFilter(child)))
                                    {
                                        HTMLReportClasses.File newFile = new HTMLReportClasses.File();
                                        newFile.Name = child.Name;
                                        newFile.Icon = GetFileIcon(child);

                                        // Archive members show their raw property bag in rows of
                                        // three; other files use the file-system grid.
                                        newFile.InArchive = child is ArchiveFileNode;
                                        if (newFile.InArchive == true)
                                        {
                                            newFile.Prop = BuildProp(child, 3);
                                        }
                                        else
                                        {
                                            newFile.Prop = BuildFSProperties(child);
                                        }

                                        newFile.Type = new Item("Type", GetFirstFileTypeDescription(types));

                                        ProcessFSProperties(child, newFile);

                                        if (reportSettings.FSIncludeExifInfo)
                                        {
                                            newFile.ExifProp = BuildExifProp(child, 3);
                                        }

                                        // Empty for every report type except the malware scan
                                        // report.
                                        newFile.ContentAnalysisProp = BuildContentAnalysisProp(child, 3, reportSettings.ReportType, null);

                                        newFile.ExportedFile = null;

                                        if (needExport)
                                        {
                                            string fileName = ExportStorageFile((StorageNode)child, folderPath + "exported_");

                                            // Makes folderPath end with a backslash. This changes
                                            // the field for the rest of the report; the export
                                            // above has already used the path as it was.
                                            if (!folderPath.EndsWith("\\"))
                                            {
                                                folderPath = folderPath + "\\";
                                            }

                                            newFile.ExportedFile = String.Format(@"file://{0}exported_{1}_files\{2}", folderPath, caseName, fileName);
                                        }

                                        // An image is exported again into the main export folder
                                        // and shown inline. Its ExportedFile link is cleared, so
                                        // only the image appears.
                                        if ((reportSettings.FSIncludeGraphix) && (FileTypes.ImagesTypesMap.ContainsKey(types[0])))
                                        {
                                            string strFile = Uri.EscapeDataString(ExportStorageFile((StorageNode)child, folderPath));
                                            newFile.Image = String.Format(@"{0}{1}{2}", caseName, @"_files\", strFile);
                                            newFile.ExportedFile = null;
                                        }

                                        // These CSV report types collect files into a list written
                                        // after Count; every other type writes each file at once.
                                        if (reportSettings.ReportType == ReportTypes.CSV_Text || reportSettings.ReportType == ReportTypes.CSV_MalwareScanResultsReport)
                                        {
                                            newfiles.Add(newFile);
                                        }
                                        else
                                        {
                                            newfolder.SerializeObject(newFile);
                                        }

                                        count++;
                                    }
                                }
                                else if (child is SARootNode)
                                {
                                    // A smart analyser root inside the tree is handed to
                                    // ProcessNode, which sends it to ProcessRegSA.
                                    ProcessNode(child);
                                }
                                else
                                {
                                    StorageNode childStorage = child as StorageNode;
                                    // Children whose source stream is named VFM are skipped
                                    // entirely.
                                    if (childStorage != null && childStorage.SourceStreamName == "VFM")
                                    {
                                        continue;
                                    }

                                    // Children that are not files are always descended into. A
                                    // file is descended into only when one of its types is a
                                    // container, and never when it is in the Registry category.
                                    bool isSkipped = false;
                                    bool isContainer = true;
                                    if (child is DetectingFileNode)
                                    {
                                        isContainer = false;
                                        long childSize = 0;
                                        int[] childTypes = new int[] { 0 };
                                        foreach (DetectCategoryType categoryType in GetFileCategory((DetectingFileNode)child, ref childSize, ref childTypes))
                                        {
                                            if (categoryType == DetectCategoryType.Registry)
                                            {
                                                isSkipped = true;
                                            }
                                        }
                                        foreach (int childType in childTypes)
                                        {
                                            if (((DetectingFileNode)child).CheckIsContainer(childType))
                                            {
                                                isContainer = true;
                                            }
                                        }
                                    }

                                    if (!isSkipped && isContainer)
                                    {
                                        toRecureReadFs.Add(child);
                                    }
                                }
                            }
                        }
                        catch (ThreadAbortException)
                        {
                            // These exceptions are rethrown so that an abort or a lost connection
                            // stops the whole report instead of being traced for one child.
                            throw;
                        }
                        catch (GeneralNetworkNativeException)
                        {
                            throw;
                        }
                        catch (AbortReadingException)
                        {
                            throw;
                        }
                        catch (Exception ex)
                        {
                            System.Diagnostics.Trace.WriteLine(ex);
                        }
                    }

                    // Count is written after the items but before the CSV lists and the nested
                    // subfolders.
                    newfolder.WriteElement("Count", count.ToString());
                    newfolder.SerializeObject(newfilesContainer);
                    newfolder.SerializeObject(newfiles);
                    newfiles.Clear();

                    // Subfolders are read after this folder's own entries and inside its element,
                    // so the output nests like the tree.
                    foreach (INode child in toRecureReadFs)
                    {
                        RecursiveReadFS(child, indent + 1);
                    }
                }
            }
            finally
            {
                if (refNode != null)
                {
                    refNode.FreeForCleaning();
                }
            }
        }

        /// <summary>
        /// Starts a device case or backup section. It records the storage type for the icon choice,
        /// loads the icons, and sets the file inclusion flags from the given mode or from
        /// IncludeFS. With All the whole tree is read. With Checked each checked sibling of
        /// workNode is read, without the parent check that FSProcess uses.
        /// </summary>
        protected virtual void DSCaseProcess(INode workNode, Including including)
        {
            // Must be set before RecursiveReadDSCase runs, because the icon switch there reads it.
            type = DSStorage.GetType(workNode);
            GetImageFromResource("folder,deleted,dscase_container,document,attach,DSCase.phone_report,DSCase.Calendar_report,DSCase.CallsHistory_report,DSCase.GPRS_report,DSCase.Memos_report,DSCase.Phonebook_report,DSCase.Profile_report,DSCase.SMS_report,DSCase.Textbook_report,DSCase.ToDo_report,DSCase.Wap_report,DSCase.Binary_report,DSCase.Image_report,DSCase.Sound_report");

            // As in FSProcess, && binds first: includeAllFs is true when the mode is All on a
            // DSCaseStorage node, or when IncludeFS is All.
            includeAllFs = (including == Including.All) && NodeTypeAttribute.ContainsNodeType(workNode, "DSCaseStorage") || (reportSettings.IncludeFS == Including.All);
            includeCheckedFs = (including == Including.Checked) && NodeTypeAttribute.ContainsNodeType(workNode, "DSCaseStorage") || (reportSettings.IncludeFS == Including.Checked);

            if (including == Including.All)
            {
                RecursiveReadDSCase(workNode, 0);
            }
            else if (including == Including.Checked)
            {
                foreach (INode current in workNode.Parent.Nodes)
                {
                    if (current.IsChecked)
                    {
                        RecursiveReadDSCase(current, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Writes one DsFolder element per node, with children nested inside, using the same header
        /// rule as RecursiveReadFS. Files, grid items with their attachments, and profile nodes
        /// passed to ChatProcess are counted. Other children are read recursively afterwards.
        /// </summary>
        protected void RecursiveReadDSCase(INode node, int indent)
        {
            if (Aborted)
            {
                throw new AbortReadingException();
            }

            currentNode = node;
            OnUpdateProgress(Model.MainModel.ResourceManager.GetMessage(string.Format(strReadingNode, node.Name)));

            StorageNode refNode = node as StorageNode;
            try
            {
                if (refNode != null)
                {
                    refNode.AddRef();
                }

                using (ElementGuard newfolder = new ElementGuard(currentWriter, "DsFolder"))
                {
                    DatesInfo datesInfo = GetFolderDatesInfo(node);
                    List<DateTimeFilter> filters = reportSettings.SearchFilters;
                    Boolean containsFiles = FolderContainsFilesInDatesRange(node);
                    Boolean fsCheckDates = FSCheckDates(filters, datesInfo);

                    Boolean willBeRead = containsFiles || fsCheckDates;

                    if (willBeRead)
                    {
                        newfolder.WriteElement("Indent", indent.ToString());
                        newfolder.WriteElement("DsFolderName", node.Name);
                        newfolder.RememberPosition();

                        string icon;
                        // Icon choice: for a backup, the top device root gets the phone icon. For
                        // a device case, the top level gets the container icon and the device root
                        // one level down gets the phone icon. Grid roots use their icon name plus
                        // _report, and everything else is a folder. Any other storage type throws.
                        switch (type)
                        {
                            case DSStorageType.IPhoneBackup:
                                {
                                    if (indent == 0 && node is DSCaseDeviceRootNode)
                                    {
                                        icon = "images\\DSCase.phone_report";
                                    }
                                    else if (node is DSCaseGridRootNode)
                                    {
                                        icon = "images\\" + ((DSCaseGridRootNode)node).IconName + "_report";
                                    }
                                    else
                                    {
                                        icon = "images\\folder";
                                    }
                                    break;
                                }
                            case DSStorageType.DSCase:
                                {
                                    if (indent == 0)
                                    {
                                        icon = "images\\dscase_container";
                                    }
                                    else if (indent == 1 && node is DSCaseDeviceRootNode)
                                    {
                                        icon = "images\\DSCase.phone_report";
                                    }
                                    else if (node is DSCaseGridRootNode)
                                    {
                                        icon = "images\\" + ((DSCaseGridRootNode)node).IconName + "_report";
                                    }
                                    else
                                    {
                                        icon = "images\\folder";
                                    }
                                    break;
                                }
                            default:
                                throw new Exception("Unknown type");
                        }
                        newfolder.WriteElement("Icon", icon);

                        if (NodeTypeAttribute.ContainsNodeType(node, "FSFolder"))
                        {
                            newfolder.SerializeObject(BuildFSProperties(node));
                        }
                        else if (reportSettings.FSIncludeAttr)
                        {
                            newfolder.SerializeObject(BuildProp(node, 3));
                        }
                    }

                    int count = 0;
                    List<HTMLReportClasses.File> newfiles = new List<HTMLReportClasses.File>();
                    List<HTMLReportClasses.GridItem> newGridItems = new List<HTMLReportClasses.GridItem>();
                    List<INode> toRecureReadDs = new List<INode>();

                    SafeReadNode(node);
                    foreach (INode child in node.Nodes)
                    {
                        // Checked for each child because the catch below traces every exception,
                        // including an AbortReadingException from nested reads, so an abort is
                        // honored only at the next child.
                        if (Aborted)
                        {
                            throw new AbortReadingException();
                        }

                        try
                        {
                            if ((child.IsChecked && includeCheckedFs) || includeAllFs)
                            {
                                if (child is DetectingFileNode && containsFiles)
                                {
                                    long size = 0;
                                    int[] types = new int[] { 0 };
                                    bool needAdd = false, needExport = false;

                                    foreach (DetectCategoryType categoryType in GetFileCategory((DetectingFileNode)child, ref size, ref types))
                                    {
                                        if (reportSettings.FSFilesToAdd.ContainsValue(categoryType))
                                        {
                                            needAdd = true;
                                        }
                                        if (reportSettings.FSFilesToExport.ContainsValue(categoryType))
                                        {
                                            needExport = true;
                                        }
                                    }

                                    if (needAdd && ((reportSettings.FSUseFilters == false) || CheckByFilter(child)))
                                    {
                                        HTMLReportClasses.File newFile = new HTMLReportClasses.File();
                                        newFile.Name = child.Name;
                                        newFile.Icon = GetFileIcon(child);

                                        newFile.InArchive = child is ArchiveFileNode;
                                        if (newFile.InArchive == true)
                                        {
                                            newFile.Prop = BuildProp(child, 3);
                                        }
                                        else
                                        {
                                            newFile.Prop = BuildFSProperties(child);
                                        }

                                        // A file without types is dropped after its properties
                                        // were built and is not counted.
                                        if ((types == null) || (types.Length == 0))
                                        {
                                            continue;
                                        }

                                        newFile.Type = new Item("Type", GetFirstFileTypeDescription(types));

                                        ProcessFSProperties(child, newFile);

                                        if (reportSettings.FSIncludeExifInfo)
                                        {
                                            newFile.ExifProp = BuildExifProp(child, 3);
                                        }

                                        newFile.ExportedFile = null;

                                        if (needExport)
                                        {
                                            string fileName = ExportStorageFile((StorageNode)child, folderPath + "exported_");
                                            // The pattern puts a backslash after folderPath;
                                            // folderPath itself is not changed here.
                                            newFile.ExportedFile = String.Format(@"file://{0}\exported_{1}_files\{2}", folderPath, caseName, fileName);
                                        }

                                        if ((reportSettings.FSIncludeGraphix) && (FileTypes.ImagesTypesMap.ContainsKey(types[0])))
                                        {
                                            string strFile = Uri.EscapeDataString(ExportStorageFile((StorageNode)child, folderPath));
                                            newFile.Image = String.Format(@"{0}{1}{2}", caseName, @"_files\", strFile);
                                            newFile.ExportedFile = null;
                                        }

                                        if (this is CsvReport)
                                        {
                                            newfiles.Add(newFile);
                                        }
                                        else
                                        {
                                            newfolder.SerializeObject(newFile);
                                        }

                                        count++;
                                    }
                                }
                                else if (child is DSCaseGridItemNode)
                                {
                                    HTMLReportClasses.GridItem newGridItem = new HTMLReportClasses.GridItem();
                                    // Grid items are named <parent name> item <item name>, for
                                    // example Calls item 3.
                                    StringBuilder name = new StringBuilder(child.Parent.Name);
                                    name.Append(" item ");
                                    name.Append(child.Name);
                                    newGridItem.Name = name.ToString();
                                    newGridItem.Prop = BuildGridProperties(child, 3);

                                    DSCaseGridItemNode attachmentContainer = child as DSCaseGridItemNode;

                                    SafeReadNode(attachmentContainer);

                                    // Attachments are listed only when the grid item reports some.
                                    // Each attachment needs a type to be listed, and images are
                                    // exported as thumbnails when MailIncludeGraphix is set.
                                    if (attachmentContainer != null && attachmentContainer.HasAttachments)
                                    {
                                        foreach (INode attachmentNode in attachmentContainer.Nodes)
                                        {
                                            long size = 0;
                                            // Attachment children are cast to StorageFileNode, so
                                            // each must be one.
                                            int[] types = GetFileTypes((StorageFileNode)attachmentNode, ref size);

                                            if (types != null && types.Length > 0)
                                            {
                                                string type = GetFileTypeDescr(types)[0];
                                                HTMLReportClasses.Attachment attachment
                                                    = new HTMLReportClasses.Attachment(attachmentNode.Name, type, size.ToString());

                                                if (reportSettings.FSIncludeExifInfo)
                                                {
                                                    attachment.ExifProp = BuildExifProp(attachmentNode, 3);
                                                }

                                                newGridItem.Atts.Add(attachment);

                                                if (FileTypes.ImagesTypesMap.ContainsKey(types[0]) && reportSettings.MailIncludeGraphix)
                                                {
                                                    string fileName = ExportStorageFile((StorageNode)attachmentNode, folderPath);
                                                    newGridItem.Thumbs.Add(new ImageItem(string.Format("{0}_files\\{1}", caseName, fileName), attachmentNode.Name));
                                                }
                                            }
                                        }
                                    }

                                    if (this is CsvReport)
                                    {
                                        newGridItems.Add(newGridItem);
                                    }
                                    else
                                    {
                                        newfolder.SerializeObject(newGridItem);
                                    }

                                    count++;
                                }
                                else if (child is Skype_ProfileNode)
                                {
                                    // Profile nodes are handed to ChatProcess, which writes their
                                    // chat folders under the chat include mode; each counts here
                                    // as one item.
                                    ChatProcess(child);
                                    count++;
                                }
                                else
                                {
                                    toRecureReadDs.Add(child);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Every exception from one child is traced, and the next child is
                            // read.
                            System.Diagnostics.Trace.WriteLine(ex);
                        }
                    }

                    newfolder.WriteElement("Count", count.ToString());
                    newfolder.SerializeObject(newfiles);
                    newfolder.SerializeObject(newGridItems);
                    newfiles.Clear();
                    newGridItems.Clear();

                    foreach (INode child in toRecureReadDs)
                    {
                        RecursiveReadDSCase(child, indent + 1);
                    }
                }
            }
            finally
            {
                if (refNode != null)
                {
                    refNode.FreeForCleaning();
                }
            }
        }

        /// <summary>
        /// Keeps only properties whose names appear among the parent grid root's column names,
        /// packed into rows of size items. Returns null when the parent is not a
        /// DSCaseGridRootNode.
        /// </summary>
        public List<HTMLReportClasses.MultiRow> BuildGridProperties(INode node, int size)
        {
            DSCaseGridRootNode gridRootNode = node.Parent as DSCaseGridRootNode;
            if (gridRootNode == null)
            {
                return null;
            }

            List<string> propColumnName = gridRootNode.PropertiesColumnsNames as List<string>;
            List<HTMLReportClasses.MultiRow> prop = new List<HTMLReportClasses.MultiRow>();

            node.PropertyBagAccess(delegate(PropertyBag propBag)
            {
                if (propBag.Properties.Count > 0 && size > 0)
                {
                    List<Item> temp = new List<Item>();
                    foreach (PropertySpec ps in propBag.Properties)
                    {
                        if (propColumnName.Contains(ps.Name))
                        {
                            temp.Add(new Item(ps.Name, propBag.GetValueDirect(ps).ToString()));
                            if (temp.Count >= size)
                            {
                                prop.Add(new HTMLReportClasses.MultiRow(temp.ToArray()));
                                temp.Clear();
                            }
                        }
                    }

                    if (temp.Count > 0)
                    {
                        prop.Add(new HTMLReportClasses.MultiRow(temp.ToArray()));
                    }
                }
            });

            return prop;
        }

        /// <summary>
        /// Starts a file property storage section. With All the whole tree is read; with Checked
        /// each checked sibling of workNode is read. Icons for folders and items are loaded first.
        /// </summary>
        protected virtual void FilePropertyStorageReportProcess(INode workNode)
        {
            GetImageFromResource("plugin,filestorage,propertysetsfolder,properties,property,stream");
            if (reportSettings.IncludeFileStorage == Including.All)
            {
                RecursiveReadFilePropertyStorage(workNode, 0);
            }
            else if (reportSettings.IncludeFileStorage == Including.Checked)
            {
                foreach (INode current in workNode.Parent.Nodes)
                {
                    if (current.IsChecked)
                    {
                        RecursiveReadFilePropertyStorage(current, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Writes one FilePropertyStorageFolder element per node, with children nested inside.
        /// Stream children are listed like files, property children become grid items with the
        /// columns of their property set, and other children are read recursively after this
        /// folder's items.
        /// </summary>
        protected void RecursiveReadFilePropertyStorage(INode node, int indent)
        {
            if (Aborted)
            {
                throw new AbortReadingException();
            }

            currentNode = node;
            OnUpdateProgress(Model.MainModel.ResourceManager.GetMessage(string.Format(strReadingNode, node.Name)));

            StorageNode refNode = node as StorageNode;
            try
            {
                if (refNode != null)
                {
                    refNode.AddRef();
                }

                using (ElementGuard newfolder = new ElementGuard(currentWriter, "FilePropertyStorageFolder"))
                {
                    newfolder.WriteElement("Indent", indent.ToString());
                    newfolder.WriteElement("FilePropertyStorageFolderName", node.Name);
                    newfolder.RememberPosition();
                    // An Icon element is written only for nodes that have an icon name.
                    if (node.IconName.Length > 0)
                    {
                        newfolder.WriteElement("Icon", "images/" + node.IconName);
                    }

                    int count = 0;
                    List<HTMLReportClasses.File> newfiles = new List<HTMLReportClasses.File>();
                    List<HTMLReportClasses.GridItem> newGridItems = new List<HTMLReportClasses.GridItem>();
                    List<INode> foldersAndOthers = new List<INode>();

                    SafeReadNode(node);
                    foreach (INode child in node.Nodes)
                    {
                        if (Aborted)
                        {
                            throw new AbortReadingException();
                        }

                        try
                        {
                            if ((child.IsChecked && reportSettings.IncludeFileStorage == Including.Checked)
                                || reportSettings.IncludeFileStorage == Including.All)
                            {
                                // Stream children are listed with the same category, filter and
                                // export rules as files in RecursiveReadFS.
                                if (child is FileStorageStreamNode)
                                {
                                    long size = 0;
                                    int[] types = new int[] { 0 };
                                    bool needAdd = false, needExport = false;

                                    foreach (DetectCategoryType categoryType in GetFileCategory((StorageFileNode)child, ref size, ref types))
                                    {
                                        if (reportSettings.FSFilesToAdd.ContainsValue(categoryType))
                                        {
                                            needAdd = true;
                                        }
                                        if (reportSettings.FSFilesToExport.ContainsValue(categoryType))
                                        {
                                            needExport = true;
                                        }
                                    }

                                    if (needAdd && ((reportSettings.FSUseFilters == false) || CheckByFilter(child)))
                                    {
                                        HTMLReportClasses.File newFile = new HTMLReportClasses.File();
                                        newFile.Name = child.Name;
                                        newFile.Icon = GetFileIcon(child);

                                        newFile.InArchive = child is ArchiveFileNode;
                                        if (newFile.InArchive == true)
                                        {
                                            newFile.Prop = BuildProp(child, 3);
                                        }
                                        else
                                        {
                                            newFile.Prop = BuildFSProperties(child);
                                        }

                                        newFile.Type = new Item("Type", GetFirstFileTypeDescription(types));

                                        ProcessFSProperties(child, newFile);

                                        if (reportSettings.FSIncludeExifInfo)
                                        {
                                            newFile.ExifProp = BuildExifProp(child, 3);
                                        }

                                        newFile.ExportedFile = null;

                                        if (needExport)
                                        {
                                            string fileName = ExportStorageFile((StorageNode)child, folderPath + "exported_");
                                            newFile.ExportedFile = String.Format(@"file://{0}\exported_{1}_files\{2}", folderPath, caseName, fileName);
                                        }

                                        if ((reportSettings.FSIncludeGraphix) && (FileTypes.ImagesTypesMap.ContainsKey(types[0])))
                                        {
                                            string strFile = Uri.EscapeDataString(ExportStorageFile((StorageNode)child, folderPath));
                                            newFile.Image = String.Format(@"{0}{1}{2}", caseName, @"_files\", strFile);
                                            newFile.ExportedFile = null;
                                        }

                                        if (this is CsvReport)
                                        {
                                            newfiles.Add(newFile);
                                        }
                                        else
                                        {
                                            newfolder.SerializeObject(newFile);
                                        }

                                        count++;
                                    }
                                }
                                else if (child is FilePropertyNode)
                                {
                                    // The grid item's properties come from the column list of the
                                    // parent FilePropertySetNode.
                                    HTMLReportClasses.GridItem newGridItem = new HTMLReportClasses.GridItem();
                                    newGridItem.Name = child.Name;
                                    newGridItem.Prop = BuildGridFilePropertyStorageProperties(child, 3);

                                    FilePropertyNode propertyNode = child as FilePropertyNode;
                                    SafeReadNode(propertyNode);

                                    if (this is CsvReport)
                                    {
                                        newGridItems.Add(newGridItem);
                                    }
                                    else
                                    {
                                        newfolder.SerializeObject(newGridItem);
                                    }

                                    count++;
                                }
                                else
                                {
                                    // Anything that is neither a stream nor a property is read as
                                    // a subfolder after this folder's items.
                                    foldersAndOthers.Add(child);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            System.Diagnostics.Trace.WriteLine(ex);
                        }
                    }

                    newfolder.WriteElement("Count", count.ToString());
                    newfolder.SerializeObject(newfiles);
                    newfiles.Clear();
                    newfolder.SerializeObject(newGridItems);
                    newGridItems.Clear();

                    foreach (INode child in foldersAndOthers)
                    {
                        RecursiveReadFilePropertyStorage(child, indent + 1);
                    }
                }
            }
            finally
            {
                if (refNode != null)
                {
                    refNode.FreeForCleaning();
                }
            }
        }

        /// <summary>
        /// Like BuildGridProperties, but each column name of the parent FilePropertySetNode is
        /// matched against the prefix plus the property's Tag, while the item keeps the property's
        /// display name. Example: prefix P. and Tag Title match the column P.Title.
        /// </summary>
        public List<HTMLReportClasses.MultiRow> BuildGridFilePropertyStorageProperties(INode node, int size)
        {
            FilePropertySetNode gridRootNode = node.Parent as FilePropertySetNode;
            if (gridRootNode == null)
            {
                return null;
            }

            List<string> propColumnName = gridRootNode.PropertiesColumnsNames as List<string>;
            List<HTMLReportClasses.MultiRow> prop = new List<HTMLReportClasses.MultiRow>();

            node.PropertyBagAccess(delegate(PropertyBag propBag)
            {
                if (propBag.Properties.Count > 0 && size > 0)
                {
                    List<Item> temp = new List<Item>();
                    foreach (PropertySpec ps in propBag.Properties)
                    {
                        if (propColumnName.Contains(gridRootNode.PropertyResourcePrefics + ps.Tag))
                        {
                            temp.Add(new Item(ps.Name, propBag.GetValueDirect(ps).ToString()));
                            if (temp.Count >= size)
                            {
                                prop.Add(new HTMLReportClasses.MultiRow(temp.ToArray()));
                                temp.Clear();
                            }
                        }
                    }

                    if (temp.Count > 0)
                    {
                        prop.Add(new HTMLReportClasses.MultiRow(temp.ToArray()));
                    }
                }
            });

            return prop;
        }

        /// <summary>
        /// Starts an SQLite section. With All the whole tree is read; with Checked each checked
        /// sibling of workNode is read.
        /// </summary>
        protected virtual void SQLiteReportProcess(INode workNode)
        {
            GetImageFromResource("sqlite_database,sqlite_table_base,sqlite_table,attach");
            if (reportSettings.IncludeSQLite == Including.All)
            {
                RecursiveReadSQLite(workNode, 0);
            }
            else if (reportSettings.IncludeSQLite == Including.Checked)
            {
                foreach (INode current in workNode.Parent.Nodes)
                {
                    if (current.IsChecked)
                    {
                        RecursiveReadSQLite(current, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Writes one SQLiteFolder element per node. Row nodes become grid items with the table's
        /// columns and exported image attachments; other children are read as subfolders
        /// afterwards.
        /// </summary>
        protected void RecursiveReadSQLite(INode node, int indent)
        {
            if (Aborted)
            {
                throw new AbortReadingException();
            }

            currentNode = node;
            OnUpdateProgress(Model.MainModel.ResourceManager.GetMessage(string.Format(strReadingNode, node.Name)));

            StorageNode refNode = node as StorageNode;
            try
            {
                if (refNode != null)
                {
                    refNode.AddRef();
                }

                using (ElementGuard newfolder = new ElementGuard(currentWriter, "SQLiteFolder"))
                {
                    newfolder.WriteElement("Indent", indent.ToString());
                    newfolder.WriteElement("SQLiteFolderName", node.Name);
                    newfolder.RememberPosition();
                    if (node.IconName.Length > 0)
                    {
                        newfolder.WriteElement("Icon", "images/" + node.IconName);
                    }

                    int count = 0;
                    List<HTMLReportClasses.GridItem> newGridItems = new List<HTMLReportClasses.GridItem>();
                    List<INode> foldersAndOthers = new List<INode>();

                    SafeReadNode(node);
                    foreach (INode child in node.Nodes)
                    {
                        if (Aborted)
                        {
                            throw new AbortReadingException();
                        }

                        try
                        {
                            if ((child.IsChecked && reportSettings.IncludeSQLite == Including.Checked)
                                || reportSettings.IncludeSQLite == Including.All)
                            {
                                if (child is SQLite_RowNode)
                                {
                                    HTMLReportClasses.GridItem newGridItem = new HTMLReportClasses.GridItem();
                                    newGridItem.Name = child.Name;
                                    newGridItem.Prop = BuildGridSQLiteProperties(child, 3);

                                    SQLite_RowNode rowNode = child as SQLite_RowNode;
                                    SafeReadNode(rowNode);

                                    if (rowNode != null && rowNode.HasAttachments)
                                    {
                                        foreach (INode attachmentNode in rowNode.Nodes)
                                        {
                                            long size = 0;
                                            int[] types = GetFileTypes((StorageFileNode)attachmentNode, ref size);

                                            if (types != null && types.Length > 0)
                                            {
                                                // The type text comes from the first detected type;
                                                // attachments without types are left out.
                                                string type = GetFirstFileTypeDescription(types);
                                                newGridItem.Atts.Add(new HTMLReportClasses.Attachment(attachmentNode.Name, type, size.ToString()));

                                                if (FileTypes.ImagesTypesMap.ContainsKey(types[0]) && reportSettings.MailIncludeGraphix)
                                                {
                                                    string fileName = ExportStorageFile((StorageNode)attachmentNode, folderPath);
                                                    newGridItem.Thumbs.Add(new ImageItem(string.Format("{0}_files\\{1}", caseName, fileName), attachmentNode.Name));
                                                }
                                            }
                                        }
                                    }

                                    if (this is CsvReport)
                                    {
                                        newGridItems.Add(newGridItem);
                                    }
                                    else
                                    {
                                        newfolder.SerializeObject(newGridItem);
                                    }

                                    count++;
                                }
                                else
                                {
                                    foldersAndOthers.Add(child);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            System.Diagnostics.Trace.WriteLine(ex);
                        }
                    }

                    newfolder.WriteElement("Count", count.ToString());
                    newfolder.SerializeObject(newGridItems);
                    newGridItems.Clear();

                    foreach (INode child in foldersAndOthers)
                    {
                        RecursiveReadSQLite(child, indent + 1);
                    }
                }
            }
            finally
            {
                if (refNode != null)
                {
                    refNode.FreeForCleaning();
                }
            }
        }

        /// <summary>
        /// Keeps properties whose names are among the parent table's column names, packed into rows
        /// of size items. Returns null when the parent is not an SQLite_PartTableNode.
        /// </summary>
        public List<HTMLReportClasses.MultiRow> BuildGridSQLiteProperties(INode node, int size)
        {
            SQLite_PartTableNode tableNode = node.Parent as SQLite_PartTableNode;
            if (tableNode == null)
            {
                return null;
            }

            List<string> propColumnName = tableNode.PropertiesColumnsNames as List<string>;
            List<HTMLReportClasses.MultiRow> prop = new List<HTMLReportClasses.MultiRow>();

            node.PropertyBagAccess(delegate(PropertyBag propBag)
            {
                if (propBag.Properties.Count > 0 && size > 0)
                {
                    List<Item> temp = new List<Item>();
                    foreach (PropertySpec ps in propBag.Properties)
                    {
                        if (propColumnName.Contains(ps.Name))
                        {
                            temp.Add(new Item(ps.Name, propBag.GetValueDirect(ps).ToString()));
                            if (temp.Count >= size)
                            {
                                prop.Add(new HTMLReportClasses.MultiRow(temp.ToArray()));
                                temp.Clear();
                            }
                        }
                    }

                    if (temp.Count > 0)
                    {
                        prop.Add(new HTMLReportClasses.MultiRow(temp.ToArray()));
                    }
                }
            });

            return prop;
        }

        /// <summary>
        /// Checked variant of the by-type listing. For each type group in FSFilesToAdd, and only
        /// when the mount point is checked, one FsFolder is written. For each checked child whose
        /// URL starts with the mount point URL, it holds the indexed files under that child's URL.
        /// </summary>
        protected void ByTypesProcessInChecked(MountPointNode mNode)
        {
            Case activeCase = null;
            Model.MainModel.GetActiveCaseThrow(out activeCase);

            foreach (TypesGroupNode child in activeCase.TypesRootNode.Nodes)
            {
                if (mNode.IsChecked && reportSettings.FSFilesToAdd.ContainsKey(child.Id))
                {
                    OnUpdateProgress(Model.MainModel.ResourceManager.GetMessage(string.Format(strReadingNode, child.Name)));
                    using (ElementGuard newfolder = new ElementGuard(currentWriter, "FsFolder"))
                    {
                        newfolder.WriteElement("Icon", "images\\folder");
                        newfolder.WriteElement("FsFolderName", child.NameOnly);
                        newfolder.RememberPosition();
                        foreach (INode subnode in mNode.Nodes)
                        {
                            // The group's indexed files are fetched again for each matching child,
                            // and each ReadIndexedFiles call writes its own Count into the same
                            // folder element.
                            if ((subnode.URL.StartsWith(mNode.URL)) && (subnode.IsChecked))
                            {
                                List<IndexResultData> indexedFiles =
                                    activeCase.Provider.SelectByGroup(child.Id);
                                ReadIndexedFiles(child, subnode.URL, newfolder, indexedFiles);
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Lists the indexed files of one type group whose URL starts with urlPrefix and that pass
        /// the date filters. Each file's grid comes from a storage node opened from its URL; when
        /// opening fails, the index entry's own properties are used. Size, hashes and the deleted
        /// icon come from the index entry's properties. Files are exported when the group id is in
        /// FSFilesToExport.
        /// </summary>
        protected void ReadIndexedFiles(TypesGroupNode typeNode, string urlPrefix, ElementGuard newfolder, List<IndexResultData> results)
        {
            Case activeCase = null;
            Model.MainModel.GetActiveCaseThrow(out activeCase);

            int count = 0;
            // Set by OpenStorageByURL and released in the finally block below, once per file.
            List<IDisposable> disposeList = null;
            List<HTMLReportClasses.File> newfiles = new List<HTMLReportClasses.File>();
            foreach (IndexResultData indexResultData in results)
            {
                IndexResultNode inode = new IndexResultNode(typeNode, indexResultData, activeCase.Provider);
                // Entries outside urlPrefix are skipped before any filter test or storage access.
                if (inode.URL.StartsWith(urlPrefix))
                {
                    if (reportSettings.FSUseFilters == false || CheckByFilter(inode))
                    {
                        HTMLReportClasses.File newfile = new HTMLReportClasses.File();
                        newfile.Name = inode.Name;
                        newfile.Icon = "images\\document";

                        try
                        {
                            using (StorageWrapper nativeStorage = URLNavigator.OpenStorageByURL(inode.URL, out disposeList))
                            {
                                using (StorageNode storageNode = Model.MainModel.StorageNodeFactory.CreateNode(nativeStorage.StorageType, null, nativeStorage))
                                {
                                    // The storage node is initialized on the local connection with
                                    // the file's URL before its properties are read.
                                    storageNode.InjectionInit(Model.MainModel.ConnectionManager.LocalConnection, inode.URL);
                                    newfile.Prop = BuildFSProperties(storageNode);
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // cant open file storage
                            newfile.Prop = BuildFSProperties(inode);
                        }
                        finally
                        {
                            // Objects that OpenStorageByURL asked to keep alive are released after
                            // each file, whether or not the open succeeded.
                            URLNavigator.ClearObjectsToDispose(disposeList);
                        }

                        // The first type id is used; with none, 0 is passed on.
                        int fileType = 0;
                        foreach (int ind in inode.Types)
                        {
                            fileType = ind;
                            break;
                        }

                        newfile.Type = new Item("Type", GetFileTypeDescr(new int[] { fileType })[0]);

                        inode.PropertyBagAccess(delegate(PropertyBag propBag)
                        {
                            foreach (PropertySpec ps in propBag.Properties)
                            {
                                // An Is Deleted value other than No switches to the deleted icon.
                                // The size is accepted under three property names but is reported
                                // under strFsSize, and only when that common property is selected.
                                if (ps.Name == "Is Deleted" && propBag.GetValueDirect(ps).ToString() != "No")
                                {
                                    newfile.Icon = "images/deleted";
                                }
                                else if (ps.Name == strTallevioSize || ps.Name == "Size" || ps.Name == strFsSize)
                                {
                                    if (reportSettings.CommonFSPropertiesToAdd.Contains(strFsSize))
                                    {
                                        newfile.Size = new Item(strFsSize, propBag.GetValueDirect(ps).ToString());
                                    }
                                }
                                else if (ps.Name == "MD5")
                                {
                                    newfile.MD5 = new Item("MD5", propBag.GetValueDirect(ps).ToString());
                                }
                                else if (ps.Name == "SHA1")
                                {
                                    newfile.SHA1 = new Item("SHA1", propBag.GetValueDirect(ps).ToString());
                                }
                            }
                        });

                        // Export here is keyed by the type group id, while the tree walkers test
                        // category values.
                        if ((reportSettings.FSFilesToExport.ContainsKey(typeNode.Id)))
                        {
                            ExportFileByUrl(inode.URL, inode.Path, inode.Name, folderPath + "exported_");
                        }

                        // With FSIncludeGraphix, images are exported into the main export folder
                        // and shown inline.
                        if ((reportSettings.FSIncludeGraphix) && (FileTypes.ImagesTypesMap.ContainsKey(fileType)))
                        {
                            string strFile = ExportFileByUrl(inode.URL, inode.Path, inode.Name, folderPath);
                            newfile.Image = String.Format(@"{0}{1}{2}", caseName, @"_files\", strFile);
                        }

                        count++;

                        if (this is CsvReport)
                        {
                            newfiles.Add(newfile);
                        }
                        else
                        {
                            newfolder.SerializeObject(newfile);
                        }
                    }
                }
            }

            newfolder.WriteElement("Count", count.ToString());
            newfolder.SerializeObject(newfiles);
        }

        /// <summary>
        /// Writes the by-type section. Each top type group is walked, groups without results are
        /// left out, and the whole list is serialized once through mainXmlWriter when it is not
        /// empty.
        /// </summary>
        protected void ProcessType()
        {
            GetImageFromResource("type,document");
            includeAllTypes = reportSettings.IncludeSortedFiles == Including.All;

            List<HTMLReportClasses.Type> types = new List<HTMLReportClasses.Type>();

            Case activeCase = null;
            Model.MainModel.GetActiveCaseThrow(out activeCase);

            foreach (TypesGroupNode child in activeCase.TypesRootNode.Nodes)
            {
                types.AddRange(RecursiveGetType(child, 0));
            }

            if (types.Count != 0)
            {
                mainXmlWriter.SerializeObject(types);
            }
        }

        /// <summary>
        /// Returns a flat list for one group and its subgroups. A leaf yields its entry only when
        /// it has results. An inner group yields nothing by itself; for each child that yields
        /// entries, its own entry (allowed to be empty) is inserted before that child's list.
        /// Example: group A with children B and C that both have results gives A, B, A, C.
        /// </summary>
        private List<HTMLReportClasses.Type> RecursiveGetType(TypesGroupNode type, int indent)
        {
            List<HTMLReportClasses.Type> retVal = new List<HTMLReportClasses.Type>();

            if (includeAllTypes || type.IsChecked)
            {
                if (type.Nodes.Count == 0)
                {
                    HTMLReportClasses.Type typeItem = GetTypes(type, false);
                    if (typeItem != null)
                    {
                        typeItem.Indent = indent;
                        retVal.Add(typeItem);
                    }
                }
                else
                {
                    foreach (TypesGroupNode child in type.Nodes)
                    {
                        List<HTMLReportClasses.Type> childTypes = RecursiveGetType(child, indent + 1);
                        if (childTypes.Count != 0)
                        {
                            retVal.Add(GetTypes(type, true));
                            retVal.AddRange(childTypes);
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Builds a type entry from the case's indexed results for the group. Returns null when
        /// there are none and allowEmpty is false.
        /// </summary>
        private HTMLReportClasses.Type GetTypes(TypesGroupNode type, bool allowEmpty)
        {
            Case activeCase = null;
            Model.MainModel.GetActiveCaseThrow(out activeCase);

            List<IndexResultData> results = activeCase.Provider.SelectByGroup(type.Id);
            if (results.Count == 0 && !allowEmpty)
            {
                return null;
            }

            HTMLReportClasses.Type typeItem = new HTMLReportClasses.Type();
            typeItem.Icon = "images\\type";
            typeItem.Name = type.NameOnly;
            typeItem.Items = WriteFilesOfType(type, results);
            return typeItem;
        }

        /// <summary>
        /// Turns each index result into a report file with hashes, size, first type and dates,
        /// fetching its URL, path and thumbnail from the provider. With ExportSortedFiles set, the
        /// file is exported into the exported_ folder; images are linked through Image and other
        /// files through ExportedFile.
        /// </summary>
        protected List<HTMLReportClasses.File> WriteFilesOfType(TypesGroupNode typeNode, List<IndexResultData> results)
        {
            List<HTMLReportClasses.File> files = new List<HTMLReportClasses.File>();

            foreach (IndexResultData result in results)
            {
                HTMLReportClasses.File newFile = new HTMLReportClasses.File();
                newFile.Name = result.Name;
                newFile.Icon = "images\\document";
                newFile.MD5 = new Item("MD5", result.MD5);
                newFile.SHA1 = new Item("SHA1", result.SHA1);
                newFile.Size = new Item("Size", result.Size.ToString());
                // With no types, 0 is used, as in the export branch below.
                newFile.Type = new Item("Type", GetFileTypeDescr(new int[] { result.Types.Count > 0 ? result.Types[0] : 0 })[0]);
                newFile.CreationTime = new Item("CreationTime", result.CreationTime.ToString());
                newFile.LastModificationTime = new Item("LastModificationTime", result.LastModificationTime.ToString());
                newFile.LastAccessTime = new Item("LastAccessTime", result.LastAccessTime.ToString());

                Case activeCase = null;
                Model.MainModel.GetActiveCaseThrow(out activeCase);
                // Fills the result's URL, Path and Thumbnail fields in place; the Path and URL
                // items and the export below need them.
                activeCase.Provider.GetIndexResultParameters(result.Id, out result.URL, out result.Path, out result.Thumbnail);

                newFile.Path = new Item("Path", result.Path);
                newFile.URL = new Item("URL", result.URL);
                files.Add(newFile);

                if (reportSettings.ExportSortedFiles)
                {
                    int fileType = result.Types.Count > 0 ? result.Types[0] : 0;
                    if (FileTypes.ImagesTypesMap.ContainsKey(fileType))
                    {
                        string strFile = ExportFileByUrl(result.URL, result.Path, result.Name, folderPath + "exported_");
                        newFile.Image = string.Format("exported_{0}_files\\{1}", caseName, strFile);
                    }
                    else
                    {
                        string strFile = ExportFileByUrl(result.URL, result.Path, result.Name, folderPath + "exported_");
                        newFile.ExportedFile = string.Format("exported_{0}_files\\{1}", caseName, strFile);
                    }
                }
            }

            return files;
        }

        /// <summary>
        /// Maps the file's category to an icon name, loads that image resource and returns
        /// images/&lt;name&gt;. Categories not listed keep document. The node must be a
        /// DetectingFileNode, since it is cast.
        /// </summary>
        protected string GetFileIcon(INode node)
        {
            string iconName = "document";

            DetectCategoryType category = GetFileCategory((DetectingFileNode)node);
            switch ((int)category)
            {
                case (int)DetectCategoryType.Chat:
                    iconName = "chat";
                    break;
                case (int)DetectCategoryType.Text:
                    iconName = "text";
                    break;
                case (int)DetectCategoryType.Storage:
                    iconName = "storage";
                    break;
                case (int)DetectCategoryType.Mail:
                    iconName = "mail";
                    break;
                case (int)DetectCategoryType.NTFS_System_Files:
                    iconName = "agents";
                    break;
                case (int)DetectCategoryType.Images:
                    iconName = "oiviewer2";
                    break;
                case (int)DetectCategoryType.Sounds:
                    iconName = "oiviewer2";
                    break;
                case (int)DetectCategoryType.Archive:
                    iconName = "columns";
                    break;
                case (int)DetectCategoryType.Program:
                    iconName = "quicken";
                    break;
                case (int)DetectCategoryType.Specific:
                    iconName = "console-data";
                    break;
            }

            GetImageFromResource(iconName);
            return "images/" + iconName;
        }

        /// <summary>
        /// Appends cols new rows of rows cells to prop, then places each selected property at row
        /// arr[0] + beginProp and cell arr[1] from its map entry. A missing value becomes empty
        /// text, names absent from the map are ignored, and cells nobody selects stay unset.
        /// Example: with beginProp 0, the map entry {1, 2} writes prop[1].Cells[2].
        /// </summary>
        protected void FillProperties(
            int cols,
            int rows,
            int beginProp,
            Dictionary<string, int[]> propertyMap,
            Dictionary<string, string> properties,
            List<string> propertiesToAdd,
            ref List<HTMLReportClasses.MultiRow> prop)
        {
            for (int i = 0; i < cols; i++)
                prop.Add(new HTMLReportClasses.MultiRow(rows));

            foreach (string col in propertiesToAdd)
            {
                int[] arr = null;

                if (propertyMap.TryGetValue(col, out arr))
                {
                    // arr[0] + beginProp must be below prop.Count and arr[1] below rows, or
                    // indexing throws.
                    prop[arr[0] + beginProp].Cells[arr[1]] = new Item(
                        col,
                        properties.ContainsKey(col) ? properties[col] : "");
                }
            }
        }

        /// <summary>
        /// Builds the file-system property grid. Row 0 holds the selected common properties in
        /// settings order; FillProperties then adds the rows for the node's file system kind (HFS,
        /// EXT, NTFS, FAT or the common FS kind). Properties are first read into a name-to-value
        /// map. Errors are traced and whatever was built so far is returned; other node kinds get
        /// only row 0.
        /// </summary>
        protected List<HTMLReportClasses.MultiRow> BuildFSProperties(INode n)
        {
            List<HTMLReportClasses.MultiRow> prop = new List<HTMLReportClasses.MultiRow>();

            try
            {
                Dictionary<string, string> properties = new Dictionary<string, string>();
                n.PropertyBagAccess(delegate(PropertyBag propBag)
                {
                    foreach (PropertySpec ps in propBag.Properties)
                    {
                        // A repeated property name keeps its first value.
                        if (!properties.ContainsKey(ps.Name))
                        {
                            properties.Add(ps.Name,
                                propBag.GetValueDirect(ps).ToString());
                        }
                    }
                });

                // Row 0 is as wide as the whole selection, but only names in fsCommonPropertyMap
                // fill cells, from left to right. For example, selecting Size, Created and Hidden
                // fills cells 0 and 1 and leaves cell 2 unset.
                prop.Add(new HTMLReportClasses.MultiRow(reportSettings.CommonFSPropertiesToAdd.Count));
                int i = 0;
                foreach (string col in reportSettings.CommonFSPropertiesToAdd)
                {
                    bool temp;
                    if (fsCommonPropertyMap.TryGetValue(col, out temp))
                    {
                        prop[0].Cells[i++] = new Item(col,
                            properties.ContainsKey(col) ? properties[col] : "");
                    }
                }

                // beginOfProp is prop.Count - 1, which is 0 here, so the layout maps' row numbers
                // are used directly as prop indexes.
                int beginOfProp = prop.Count - 1;

                // HFS adds six rows for its layout rows 0 to 5; the other kinds add three.
                if ((n is P2CModel.Nodes.Storage.HFS.HFSPlusFileNode) ||
                    (n is P2CModel.Nodes.Storage.HFS.HFSPlusFolderNode))
                {
                    FillProperties(6, 3, beginOfProp, fsHFSPropertyMap, properties, reportSettings.HFSInfoPropertiesToAdd, ref prop);
                }
                else if ((n is P2CModel.Nodes.Storage.EXT.EXTFolderNode) ||
                        (n is P2CModel.Nodes.Storage.EXT.EXTFileNode))
                {
                    FillProperties(3, 3, beginOfProp, fsEXTPropertyMap, properties, reportSettings.EXTInfoPropertiesToAdd, ref prop);
                }
                else if ((n is P2CModel.Nodes.Storage.NTFS.NTFSFolderNode) ||
                        (n is P2CModel.Nodes.Storage.NTFS.NTFSFileNode))
                {
                    FillProperties(3, 3, beginOfProp, fsNTFSPropertyMap, properties, reportSettings.NTFSInfoPropertiesToAdd, ref prop);
                }
                else if ((n is P2CModel.Nodes.Storage.FAT.FATFolderNode) ||
                        (n is P2CModel.Nodes.Storage.FAT.FATFileNode))
                {
                    FillProperties(3, 3, beginOfProp, fsFATPropertyMap, properties, reportSettings.FATInfoPropertiesToAdd, ref prop);
                }
                else if ((n is FSCommonFolderNode) ||
                        (n is FSCommonFileNode))
                {
                    FillProperties(3, 3, beginOfProp, fsPropertyMap, properties, reportSettings.FSInfoPropertiesToAdd, ref prop);
                }
                else
                {
                    // Nodes of any other kind keep only the common row.
                    System.Diagnostics.Trace.WriteLine("FSProcess not FS node", "Debug");
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);
            }

            return prop;
        }

        /// <summary>
        /// Sets per-file extras from the bag: the deleted icon, the allocated size when
        /// strAllocSize is selected, and the size when strFsSize is selected. The size is taken
        /// from any of four header names and is not set for archive members; the item keeps the
        /// name the property had.
        /// </summary>
        protected void ProcessFSProperties(INode node, HTMLReportClasses.File file)
        {
            if (!(node is DetectingFileNode))
                return;

            node.PropertyBagAccess(delegate(PropertyBag propBag)
            {
                foreach (PropertySpec ps in propBag.Properties)
                {
                    if (ps.Name == "Is Deleted" && propBag.GetValueDirect(ps).ToString() != "No")
                    {
                        file.Icon = "images/deleted";
                    }
                    else if (reportSettings.CommonFSPropertiesToAdd.Contains(strAllocSize) && ps.Name == strAllocSize)
                    {
                        file.AllocatedSize = new Item(ps.Name,
                            propBag.GetValueDirect(ps).ToString());
                    }
                    else if (reportSettings.CommonFSPropertiesToAdd.Contains(strFsSize) && !(node is P2CModel.Nodes.Storage.Archive.ArchiveFileNode) &&
                        (ps.Name == strTallevioSize || ps.Name == strThumbnailFileSize || ps.Name == strNTFSFileSize || ps.Name == strFsSize))
                    {
                        // A later matching size property overwrites an earlier one.
                        file.Size = new Item(ps.Name,
                            propBag.GetValueDirect(ps).ToString());
                    }
                }
            });
        }

        /// <summary>
        /// Applies the date filters to one file. Dates come from a DetectingFileNode or, for any
        /// other node, from the index result of an IndexResultNode, which has no change time. A
        /// node of any other type makes the cast throw.
        /// </summary>
        protected bool CheckByFilter(INode node)
        {
            List<DateTimeFilter> filters = reportSettings.SearchFilters;

            DateTime? creationTime = null;
            DateTime? lastModificationTime = null;
            DateTime? lastAccessTime = null;
            DateTime? changeTime = null;

            if (node is DetectingFileNode)
            {
                DetectingFileNode nodeType = (DetectingFileNode)node;
                if (nodeType.CreationTime != null)
                    creationTime = (DateTime)nodeType.CreationTime;
                if (nodeType.LastModificationTime != null)
                    lastModificationTime = (DateTime)nodeType.LastModificationTime;
                if (nodeType.LastAccessTime != null)
                    lastAccessTime = (DateTime)nodeType.LastAccessTime;
                if (nodeType.ChangeTime != null)
                    changeTime = (DateTime)nodeType.ChangeTime;
            }
            else
            {
                IndexResultNode nodeType = (IndexResultNode)node;
                if (nodeType.IndexResult.CreationTime.HasValue)
                    creationTime = nodeType.IndexResult.CreationTime.Value;
                if (nodeType.IndexResult.LastModificationTime.HasValue)
                    lastModificationTime = nodeType.IndexResult.LastModificationTime.Value;
                if (nodeType.IndexResult.LastAccessTime.HasValue)
                    lastAccessTime = nodeType.IndexResult.LastAccessTime.Value;
            }

            DatesInfo datesInfo = new DatesInfo();
            datesInfo.CreationTime = creationTime;
            datesInfo.LastAccessTime = lastAccessTime;
            datesInfo.LastModificationTime = lastModificationTime;
            datesInfo.ChangedTime = changeTime;

            return FSCheckDates(filters, datesInfo);
        }

        /// <summary>
        /// A missing date never matches. A From or To of zero ticks means no bound, and with both
        /// zero any date passes. Bounds are inclusive: with From F and no To, any date at or after
        /// F passes.
        /// </summary>
        private Boolean CheckDateRange(DateTime? time, DateTimeFilter filter)
        {
            if (!time.HasValue)
            {
                return false;
            }

            if (filter.From.Ticks == 0 && filter.To.Ticks == 0)
            {
                return true;
            }

            if (filter.From.Ticks != 0 && filter.From > time.Value)
            {
                return false;
            }

            if (filter.To.Ticks != 0 && filter.To < time.Value)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Combines all filters. A null or empty filter list passes everything. Each filter's
        /// TypeOfDateID picks the date it tests, 0 meaning any of the four; ids not handled test
        /// nothing and count as false. Operators 0 and 2 make the whole check fail at once when
        /// their test fails. Operator 1 ORs its test into the result, and operator 3 ORs the
        /// negated test. Example: an operator 0 filter passes and an operator 1 filter fails, so
        /// the result is false.
        /// </summary>
        private Boolean FSCheckDates(List<DateTimeFilter> filters, DatesInfo datesInfo)
        {
            Boolean retVal = false;
            Boolean hasOrFilter = false;

            if (filters == null)
            {
                return true;
            }

            if (filters.Count == 0)
            {
                return true;
            }

            foreach (DateTimeFilter filter in filters)
            {
                Boolean dateCheck = false;

                switch (filter.TypeOfDateID)
                {
                    case 0:
                        {
                            dateCheck =
                                CheckDateRange(datesInfo.CreationTime, filter) ||
                                CheckDateRange(datesInfo.LastModificationTime, filter) ||
                                CheckDateRange(datesInfo.LastAccessTime, filter) ||
                                CheckDateRange(datesInfo.ChangedTime, filter);
                            break;
                        }
                    case 1:
                        {
                            dateCheck = CheckDateRange(datesInfo.CreationTime, filter);
                            break;
                        }
                    case 2:
                        {
                            dateCheck = CheckDateRange(datesInfo.LastModificationTime, filter);
                            break;
                        }
                    case 3:
                        {
                            dateCheck = CheckDateRange(datesInfo.LastAccessTime, filter);
                            break;
                        }
                    case 7:
                        {
                            dateCheck = CheckDateRange(datesInfo.ChangedTime, filter);
                            break;
                        }
                }

                // Operators 0 and 2 behave the same here.
                if (filter.OperatorID == 0)
                {
                    if (!dateCheck)
                    {
                        return false;
                    }
                }
                else if (filter.OperatorID == 1)
                {
                    // Once an operator 1 or 3 filter has made the result true, it stays true.
                    retVal = retVal ? true : dateCheck;
                    hasOrFilter = true;
                }
                else if (filter.OperatorID == 2)
                {
                    if (!dateCheck)
                    {
                        return false;
                    }
                }
                else if (filter.OperatorID == 3)
                {
                    retVal = retVal || !dateCheck;
                    hasOrFilter = true;
                }
            }
            // If every filter used operator 0 or 2 and all passed, the result is true.
            return hasOrFilter ? retVal : true;
        }

        /// <summary>
        /// Reads creation, access and modification times by their English property names; the
        /// change time is never set here. An exception while reading is traced, and the dates read
        /// so far are returned.
        /// </summary>
        private DatesInfo GetFolderDatesInfo(INode n)
        {
            DatesInfo datesInfo = new DatesInfo();

            try
            {
                n.PropertyBagAccess(delegate(PropertyBag propBag)
                {
                    foreach (PropertySpec ps in propBag.Properties)
                    {
                        // Names must match exactly, including case and language, or the date stays
                        // null.
                        if (ps.Name == "Creation time")
                        {
                            datesInfo.CreationTime = (DateTime)(DateTimeCaster)propBag.GetValueDirect(ps);
                        }
                        else if (ps.Name == "Last access time")
                        {
                            datesInfo.LastAccessTime = (DateTime)(DateTimeCaster)propBag.GetValueDirect(ps);
                        }
                        else if (ps.Name == "Last modification time")
                        {
                            datesInfo.LastModificationTime = (DateTime)(DateTimeCaster)propBag.GetValueDirect(ps);
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);
            }

            return datesInfo;
        }

        /// <summary>
        /// Reports whether any included direct child file has a category in FSFilesToAdd and, when
        /// FSUseFilters is set, passes the date filters. It stops at the first such file and does
        /// not look into subfolders. It depends on includeAllFs and includeCheckedFs being set
        /// first.
        /// </summary>
        private Boolean FolderContainsFilesInDatesRange(INode node)
        {
            Boolean retVal = false;

            SafeReadNode(node);

            foreach (INode child in node.Nodes)
            {
                try
                {
                    if ((child.IsChecked && includeCheckedFs) || includeAllFs)
                    {
                        if (child is DetectingFileNode)
                        {
                            long size = 0;
                            int[] type = new int[] { 0 };
                            bool needAdd = false;
                            foreach (DetectCategoryType categoryType in GetFileCategory((DetectingFileNode)child, ref size, ref type))
                            {
                                if (reportSettings.FSFilesToAdd.ContainsValue(categoryType))
                                {
                                    needAdd = true;
                                }
                            }
                            if (needAdd)
                            {
                                if (reportSettings.FSUseFilters == false || CheckByFilter(child))
                                {
                                    retVal = true;
                                    return retVal;
                                }
                            }
                        }
                    }
                }
                catch (ThreadAbortException)
                {
                    throw;
                }
                catch (GeneralNetworkNativeException)
                {
                    throw;
                }
                catch (AbortReadingException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Walks a node through DeterminatedRead. Included IECacheRecordNode children become
        /// records in iestorage with their selected properties. When images are on, the record has
        /// a binary stream and IncludeIEPics is set, an exported image is added as well. Other
        /// included children are read recursively. iestorage must already exist.
        /// </summary>
        protected virtual void ReadIE(INode node)
        {
            IDeterminatedNode rootNode = node as IDeterminatedNode;
            if (rootNode == null)
                return;
            currentNode = node;
            OnUpdateProgress(Model.MainModel.ResourceManager.GetMessage(string.Format(strReadingNode, node.Name)));

            StorageNode refNode = node as StorageNode;
            try
            {
                if (refNode != null)
                {
                    refNode.AddRef();
                }

                rootNode.DeterminatedRead(
                delegate(IDeterminatedNode child, UtilsLib.Generic.ObjectRef<bool> _continue)
                {

                    if (((child.IsChecked && reportSettings.IncludeIE == Including.Checked)
                    || reportSettings.IncludeIE == Including.All))
                    {
                        IECacheRecordNode innerChild = child as IECacheRecordNode;
                        if (innerChild != null)
                        {
                            HTMLReportClasses.IERecord iedata = new HTMLReportClasses.IERecord("internet_explorer");
                            iestorage.Records.Add(iedata);
                            iedata.Properties = BuildIEProp(child, reportSettings.IEPropertiesToAdd);

                            if (withImages && innerChild.HasBinaryStream && reportSettings.IncludeIEPics)
                            {
                                string strFile = ExportStorageFile(innerChild, folderPath);
                                iedata.Image
                                    = string.Format(@"{0}{1}{2}", caseName, @"_files\", strFile);
                            }
                        }
                        else
                        {
                            ReadIE(child);
                        }
                    }
                });
            }
            finally
            {
                if (refNode != null)
                {
                    refNode.FreeForCleaning();
                }
            }
        }

        /// <summary>
        /// Same walk for FirefoxCacheRootNode and FirefoxPlacesRootNode, but without recursion:
        /// included place and cache records become records. Cache records whose names contain an
        /// image extension are exported as images when images are on and IncludeIEPics is set. No
        /// reference is taken on the node.
        /// </summary>
        protected virtual void ReadFireFox(INode node)
        {
            IDeterminatedNode rootNode = node as IDeterminatedNode;
            if (rootNode == null)
                return;
            currentNode = node;
            OnUpdateProgress(Model.MainModel.ResourceManager.GetMessage(string.Format(strReadingNode, node.Name)));

            rootNode.DeterminatedRead(
            delegate(IDeterminatedNode child, UtilsLib.Generic.ObjectRef<bool> _continue)
            {
                if ((child.IsChecked && reportSettings.IncludeIE == Including.Checked)
                || reportSettings.IncludeIE == Including.All)
                {
                    if (child is FirefoxPlacesRecordNode || child is FirefoxCacheRecordNode)
                    {
                        HTMLReportClasses.IERecord iedata = new HTMLReportClasses.IERecord("firefox");
                        iestorage.Records.Add(iedata);
                        iedata.Properties = BuildIEProp(child, reportSettings.FirefoxPropertiesToAdd);

                        FirefoxCacheRecordNode innerChild = child as FirefoxCacheRecordNode;
                        if (innerChild != null && withImages && reportSettings.IncludeIEPics)
                        {
                            string fname = child.Name.ToLower();
                            // The image test is a substring check on the lowercased name.
                            if (fname.Contains(".jpg") ||
                                fname.Contains(".bmp") ||
                                fname.Contains(".gif") ||
                                fname.Contains(".jpeg") ||
                                fname.Contains(".png"))
                            {
                                string strFile = ExportStorageFile(innerChild, folderPath);
                                iedata.Image
                                    = string.Format(@"{0}{1}{2}", caseName, @"_files\", strFile);
                            }
                        }
                    }
                }
            }
            );
        }

        /// <summary>
        /// Chooses the roots to read as ChatProcess does, but under IncludeIE.
        /// </summary>
        protected void ReadChrome(INode workNode)
        {
            GetImageFromResource("chrome");
            if (reportSettings.IncludeIE == Including.All)
            {
                RecursiveReadChrome(workNode, 0);
            }
            else
            {
                if (reportSettings.IncludeIE == Including.Checked)
                {
                    if (workNode.Parent.IsChecked)
                    {
                        foreach (INode current in workNode.Parent.Nodes)
                        {
                            if (current.IsChecked)
                            {
                                RecursiveReadChrome(current, 0);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes a Chrome element per node, nested like the tree. Item children are added as
        /// records to the shared iestorage with ChromePropertiesToAdd, and other included children
        /// are read recursively after the items. ProcessNode serializes the records later, after
        /// these elements.
        /// </summary>
        protected void RecursiveReadChrome(INode node, int indent)
        {
            if (Aborted)
            {
                throw new AbortReadingException();
            }

            currentNode = node;
            OnUpdateProgress(Model.MainModel.ResourceManager.GetMessage(string.Format(strReadingNode, node.Name)));

            StorageNode refNode = node as StorageNode;
            try
            {
                if (refNode != null)
                {
                    refNode.AddRef();
                }

                using (ElementGuard newElementGuard = new ElementGuard(currentWriter, "Chrome"))
                {
                    List<HTMLReportClasses.IERecord> newItems = new List<HTMLReportClasses.IERecord>();
                    List<INode> foldersAndOthers = new List<INode>();

                    SafeReadNode(node);
                    foreach (INode child in node.Nodes)
                    {
                        if ((child.IsChecked && reportSettings.IncludeIE == Including.Checked)
                            || reportSettings.IncludeIE == Including.All)
                        {
                            // Items are recognized by the Item node type attribute.
                            if (NodeTypeAttribute.ContainsNodeType(child, "Item"))
                            {
                                HTMLReportClasses.IERecord newIERecord
                                    = new HTMLReportClasses.IERecord("Chrome");

                                iestorage.Records.Add(newIERecord);
                                newIERecord.Properties = BuildIEProp(
                                    child, reportSettings.ChromePropertiesToAdd);
                            }
                            else
                            {
                                foldersAndOthers.Add(child);
                            }
                        }
                    }
                    newElementGuard.SerializeObject(newItems);
                    newItems.Clear();

                    foreach (INode child in foldersAndOthers)
                    {
                        RecursiveReadChrome(child, indent + 1);
                    }

                }
            }
            finally
            {
                if (refNode != null)
                {
                    refNode.FreeForCleaning();
                }
            }
        }

        /// <summary>
        /// Builds record rows of three items. A Type item comes first when GetChromeTypeString
        /// knows the node, then one item per requested name, in propToAdd order, empty when
        /// missing. A node with no properties gives an empty list. Example: Type plus four
        /// requested names give rows of 3 and 2.
        /// </summary>
        List<HTMLReportClasses.MultiRow> BuildIEProp(INode n,
            List<string> propToAdd)
        {
            List<HTMLReportClasses.MultiRow> prop = new List<HTMLReportClasses.MultiRow>();

            Dictionary<string, string> properties = new Dictionary<string, string>();
            n.PropertyBagAccess(delegate(PropertyBag propBag)
            {
                foreach (PropertySpec ps in propBag.Properties)
                {
                    // A repeated property name keeps its first value.
                    if (!properties.ContainsKey(ps.Name))
                    {
                        properties.Add(ps.Name,
                            propBag.GetValueDirect(ps).ToString());
                    }
                }
            });
            if (properties.Count > 0)
            {
                List<Item> temp
                    = new List<Item>();

                string chromeType = GetChromeTypeString(n);
                if (chromeType != null)
                {
                    temp.Add(new Item("Type", chromeType));
                }

                string val;
                foreach (string s in propToAdd)
                {
                    if (properties.TryGetValue(s, out val))
                    {
                        temp.Add(new Item(s, val));
                    }
                    else
                    {
                        temp.Add(new Item(s, ""));
                    }

                    if (temp.Count >= 3)
                    {
                        prop.Add(new HTMLReportClasses.MultiRow(temp.ToArray()));
                        temp.Clear();
                    }
                }

                if (temp.Count > 0)
                {
                    prop.Add(new HTMLReportClasses.MultiRow(temp.ToArray()));
                }
            }

            return prop;
        }

        /// <summary>
        /// Returns a fixed English label for the five item node kinds and null for anything else,
        /// which leaves the Type item out.
        /// </summary>
        private string GetChromeTypeString(INode node)
        {
            string typeString = null;

            if (node is ChromeHistoryItemNode)
            {
                typeString = "History item";
            }
            else if (node is ChromeAutofillItemsItemNode)
            {
                typeString = "Autofill item";
            }
            else if (node is ChromeCookiesItemNode)
            {
                typeString = "Cookie";
            }
            else if (node is ChromeKeywordsItemNode)
            {
                typeString = "Keyword item";
            }
            else if (node is ChromeLoginsItemNode)
            {
                typeString = "Login item";
            }

            return typeString;
        }

        /// <summary>
        /// With All, reads the whole mail tree and, when MailExportMessagesToFolder is set, exports
        /// every message under workNode and records where in the open NEMX section. With Checked
        /// and a checked parent, reads each checked sibling; exports then happen per node inside
        /// RecursiveReadNEMX, and only the location is recorded here.
        /// </summary>
        protected virtual void ProcessEmail(INode workNode)
        {
            GetImageFromResource("mailbox,mailfolder,mail,attach,deleted");
            if (reportSettings.IncludeNEMX == Including.All)
            {
                RecursiveReadNEMX(workNode, 0);
                if (reportSettings.MailExportMessagesToFolder)
                {
                    string outPath = "";
                    ExportMessages((StorageNode)workNode, ref outPath, reportSettings.ExportType);

                    // The location is relative, exported_messages, when images are on, and
                    // absolute, prefixed with folderPath, otherwise.
                    if (withImages)
                    {
                        mailstorage.WriteElement("AdditionalInfo", "exported_messages");
                    }
                    else
                    {
                        mailstorage.WriteElement("AdditionalInfo", folderPath + "exported_messages");
                    }
                }
            }
            else
            {
                if (reportSettings.IncludeNEMX == Including.Checked)
                {
                    if (workNode.Parent.IsChecked)
                    {
                        foreach (INode current in workNode.Parent.Nodes)
                        {
                            if (current.IsChecked)
                            {
                                RecursiveReadNEMX(current, 0);
                            }
                        }
                        // In Checked mode no export is started here; AdditionalInfo only points at
                        // where RecursiveReadNEMX exported the checked nodes.
                        if (reportSettings.MailExportMessagesToFolder)
                        {
                            if (withImages)
                            {
                                mailstorage.WriteElement("AdditionalInfo", "exported_messages");
                            }
                            else
                            {
                                mailstorage.WriteElement("AdditionalInfo", folderPath + "exported_messages");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Joins recipients as Name &lt;address&gt; pairs separated by a comma and a space, leaving
        /// out empty parts; for example, name N with address A and a bare address B give N
        /// &lt;A&gt;, &lt;B&gt;. Returns null when the collection is null, the property is not
        /// selected, or no recipient has a name or an address.
        /// </summary>
        protected Item BuildRecipients(string strItem, System.Collections.IEnumerable col)
        {
            if (col == null || !reportSettings.MailPropertiesToAdd.Contains(strItem))
            {
                return null;
            }

            System.Text.StringBuilder rec = new System.Text.StringBuilder();
            string att;

            foreach (IRecipient r in col)
            {
                att = "";
                if ((r.EmailName != null) && (r.EmailName != ""))
                    att = r.EmailName;

                if ((r.EmailAddress != null) && (r.EmailAddress != ""))
                {
                    if (att != "")
                        att += " ";
                    att += string.Format("<{0}>", r.EmailAddress);
                }

                if (att != "")
                {
                    rec.Append(att);
                    rec.Append(", ");
                }
            }

            // Removes the trailing comma and space left by the last recipient.
            if (rec.Length > 2)
            {
                rec.Remove(rec.Length - 2, 2);
            }

            if (rec.Length > 0)
            {
                return new Item(strItem, rec.ToString());
            }

            return null;
        }

        /// <summary>
        /// Writes one NEMXFolder element per node, with subfolders nested inside. Each included
        /// child is visited through DeterminatedRead: messages become Message items and anything
        /// else is read recursively. A child whose check state is exactly Checked is exported first
        /// when MailExportMessagesToFolder is on and innerExport allows it. An
        /// AccessViolationException from the walk is traced and ends this folder without failing
        /// the report. The node reference is released in the outer finally.
        /// </summary>
        protected virtual void RecursiveReadNEMX(INode node, int indent)
        {
            if (Aborted)
            {
                throw new AbortReadingException();
            }

            // Nodes that cannot be read through DeterminatedRead are skipped without writing an
            // element.
            IDeterminatedNode nodeDeter = node as IDeterminatedNode;
            if (nodeDeter == null)
                return;
            currentNode = node;
            OnUpdateProgress(Model.MainModel.ResourceManager.GetMessage(string.Format(strReadingNode, node.Name)));

            StorageNode refNode = node as StorageNode;
            try
            {
                // The inner try catches only AccessViolationException; other exceptions go to the
                // caller after the reference is released.
                try
                {
                    if (refNode != null)
                    {
                        refNode.AddRef();
                    }

                    using (ElementGuard newfolder = new ElementGuard(currentWriter, "NEMXFolder"))
                    {
                        int count = 0;
                        newfolder.WriteElement("Indent", indent.ToString());
                        newfolder.WriteElement("NemxFolderName", node.Name);
                        newfolder.RememberPosition();
                        // An exact type match picks the mailbox icon; any other node, including
                        // subclasses, gets the folder icon.
                        if (node.GetType() == typeof(NEMX_MailboxNode))
                        {
                            newfolder.WriteElement("Icon", "images\\mailbox");
                        }
                        else
                        {
                            newfolder.WriteElement("Icon", "images\\mailfolder");
                        }

                        List<HTMLReportClasses.Message> msglist = new List<HTMLReportClasses.Message>();
                        nodeDeter.DeterminatedRead(
                        delegate(IDeterminatedNode child, UtilsLib.Generic.ObjectRef<bool> _continue)
                        {
                            // Records whether this callback cleared innerExport, so that only this
                            // call restores it.
                            bool exportMailsBool = false;
                            try
                            {
                                if (((child.IsChecked && reportSettings.IncludeNEMX == Including.Checked)
                                || reportSettings.IncludeNEMX == Including.All))
                                {
                                    string exportedMailFolder;
                                    // Export needs CheckState to be exactly Checked, together with
                                    // the innerExport gate and the export setting.
                                    if ((child.CheckState == NodeCheckState.Checked && innerExport)
                                        && reportSettings.MailExportMessagesToFolder)
                                    {
                                        exportedMailFolder = "";
                                        ExportMessages((StorageNode)child, ref exportedMailFolder, reportSettings.ExportType);
                                        exportMailsBool = true;
                                        innerExport = false;
                                    }

                                    // Children that are not NEMX_MessageNode are treated as
                                    // folders.
                                    NEMX_MessageNode chNode = child as NEMX_MessageNode;
                                    if (chNode != null)
                                    {
                                        // Count counts message children only, not subfolders.
                                        count++;
                                        SafeReadNode(chNode);
                                        HTMLReportClasses.Message newMsg = new HTMLReportClasses.Message();
                                        newMsg.Icons.Add("images/mail");
                                        if (reportSettings.MailPropertiesToAdd.Contains(strSubject))
                                        {
                                            newMsg.Subject = new Item(strSubject, chNode.Subject);
                                        }
                                        if (reportSettings.MailPropertiesToAdd.Contains(strFrom))
                                        {
                                            newMsg.From = new Item(strFrom, chNode.From);
                                        }
                                        // Recipient lines prefer the WithGroups text when it is
                                        // not empty. That text is added whatever
                                        // MailPropertiesToAdd holds, while the BuildRecipients
                                        // fallback depends on it.
                                        if (chNode.Recipients != null)
                                        {
                                            if (chNode.ToWithGroups.Length > 0)
                                            {
                                                newMsg.To = new Item(strTo, chNode.ToWithGroups);
                                            }
                                            else if (chNode.Recipients.To != null && chNode.Recipients.To.Count != 0)
                                            {
                                                newMsg.To = BuildRecipients(strTo, chNode.Recipients.To);
                                            }

                                            if (chNode.CcWithGroups.Length > 0)
                                            {
                                                newMsg.CC = new Item(strCc, chNode.CcWithGroups);
                                            }
                                            else if (chNode.Recipients.Cc != null && chNode.Recipients.Cc.Count != 0)
                                            {
                                                newMsg.CC = BuildRecipients(strCc, chNode.Recipients.Cc);
                                            }

                                            if (chNode.BccWithGroups.Length > 0)
                                            {
                                                newMsg.BCC = new Item(strBcc, chNode.BccWithGroups);
                                            }
                                            else if (chNode.Recipients.Bcc != null && chNode.Recipients.Bcc.Count != 0)
                                            {
                                                newMsg.BCC = BuildRecipients(strBcc, chNode.Recipients.Bcc);
                                            }
                                        }
                                        if (reportSettings.MailPropertiesToAdd.Contains(strInfo))
                                        {
                                            newMsg.AuxInfo = new Item(strInfo, chNode.AuxInfo);
                                        }
                                        if (reportSettings.MailPropertiesToAdd.Contains(strInternetId))
                                        {
                                            newMsg.InternetID = new Item(strInternetId, chNode.InternetMessageId);
                                        }
                                        // Priority icons need images: a negative priority adds the
                                        // low icon, a positive one the high icon, and zero adds
                                        // none.
                                        if (reportSettings.MailPropertiesToAdd.Contains(strPriority) && withImages)
                                        {
                                            GetImageFromResource("mailprioritylow,mailpriorityhigh");
                                            if (chNode.Priority < 0)
                                            {
                                                newMsg.Icons.Add("images/mailprioritylow");
                                            }

                                            if (chNode.Priority > 0)
                                            {
                                                newMsg.Icons.Add("images/mailpriorityhigh");
                                            }
                                        }
                                        // The fixed grid of BuildNemxProp holds the remaining
                                        // selected mail properties.
                                        newMsg.Prop = BuildNemxProp(chNode);

                                        if (chNode.Attachments != null)
                                        {
                                            foreach (NEMX_AttachmentNode attach in chNode.Attachments.Nodes)
                                            {
                                                long size = 0;
                                                int[] type = GetFileTypes(attach, ref size);
                                                newMsg.Atts.Add(new HTMLReportClasses.Attachment(
                                                    attach.Name, GetFirstFileTypeDescription(type), size.ToString()));

                                                // The first detected type decides the image test;
                                                // with no types, 0 is used.
                                                int fileType = (type != null && type.Length > 0) ? type[0] : 0;

                                                if (FileTypes.ImagesTypesMap.ContainsKey(fileType) && reportSettings.MailIncludeGraphix)
                                                {
                                                    string fileName = ExportStorageFile(attach, folderPath);
                                                    newMsg.Thumbs.Add(new ImageItem(string.Format("{0}_files\\{1}", caseName, fileName), attach.Name));
                                                }
                                            }
                                        }

                                        // Embedded messages are exported into the case export
                                        // folder. folderName is passed by reference, and its value
                                        // after the call forms the attachment's link.
                                        if (chNode.AttachedMessages != null)
                                        {
                                            foreach (NEMX_MessageNode attach in chNode.AttachedMessages)
                                            {
                                                string name = attach.Name;
                                                if (name.Contains("/"))
                                                {
                                                    name = name.Substring(name.LastIndexOf("/") + 1);
                                                }
                                                string folderName = String.Format("{0}{1}_files\\", folderPath, caseName);
                                                ExportMessages(attach, ref folderName, reportSettings.ExportType);
                                                newMsg.Atts.Add(new HTMLReportClasses.Attachment(attach.Name, "Embedded message",
                                                    attach.MessageSize.ToString(), string.Format("{0}_files\\{1}", caseName, folderName)));
                                            }
                                        }

                                        if (this is CsvReport)
                                        {
                                            msglist.Add(newMsg);
                                        }
                                        else
                                        {
                                            newfolder.SerializeObject(newMsg);
                                        }
                                    }
                                    else
                                    {
                                        // Non-message children such as subfolders are written
                                        // nested inside this folder's element.
                                        RecursiveReadNEMX(child, indent + 1);
                                    }
                                }
                            }
                            finally
                            {
                                // Restores the export gate even when processing this child throws.
                                if (exportMailsBool)
                                    innerExport = true;
                            }
                        });

                        // Count and then the CSV message list are written after all children, so
                        // nested folders appear before them.
                        newfolder.WriteElement("Count", count.ToString());
                        newfolder.SerializeObject(msglist);
                        msglist.Clear();
                    }
                }
                catch (AccessViolationException ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex);
                }
            }
            finally
            {
                if (refNode != null)
                {
                    refNode.FreeForCleaning();
                }
            }
        }

        /// <summary>
        /// Lays message properties out in a fixed grid of 7 rows by 3 cells. Each name is read
        /// once. Dates are reparsed and reformatted with the current culture when they parse, and
        /// importance and priority become display strings through NEMX_Utils. Each selected header
        /// found in nemxPropertyMap fills its cell, empty when the message lacks it; other cells
        /// stay unset. Example: strSize lands in row 1, cell 2.
        /// </summary>
        protected List<HTMLReportClasses.MultiRow> BuildNemxProp(NEMX_MessageNode messageNode)
        {
            List<HTMLReportClasses.MultiRow> prop = new List<HTMLReportClasses.MultiRow>();

            for (int i = 0; i < 7; i++)
            {
                prop.Add(new HTMLReportClasses.MultiRow(3));
            }

            Dictionary<string, string> properties = new Dictionary<string, string>();
            messageNode.PropertyBagAccess(delegate(PropertyBag propBag)
            {
                foreach (PropertySpec ps in propBag.Properties)
                {
                    if (!properties.ContainsKey(ps.Name))
                    {
                        string val = propBag.GetValueDirect(ps).ToString();
                        // Date parsing and formatting both use the current culture; a value that
                        // does not parse is kept as it was.
                        if (ps.Category == "Dates")
                        {
                            DateTime time = DateTime.MinValue;
                            if (DateTime.TryParse(val, out time))
                            {
                                val = time.ToString();
                            }
                        }
                        else if (ps.Name == strImportance)
                        {
                            val = NEMX_Utils.GetMessageImportanceString(messageNode.Importance);
                        }
                        else if (ps.Name == strPriority)
                        {
                            val = NEMX_Utils.GetMessagePriorityString(messageNode.Priority);
                        }

                        properties.Add(ps.Name, val);
                    }
                }
            });

            foreach (string strItem in reportSettings.MailPropertiesToAdd)
            {
                int[] temp = null;
                if (nemxPropertyMap.TryGetValue(strItem, out temp))
                {
                    if (properties.ContainsKey(strItem))
                    {
                        prop[temp[0]].Cells[temp[1]] = new Item(strItem, properties[strItem]);
                    }
                    else
                    {
                        prop[temp[0]].Cells[temp[1]] = new Item(strItem, "");
                    }
                }
            }

            return prop;
        }

        /// <summary>
        /// Adds a RegistryFolder for the node to regstorage.Folders before reading its children, so
        /// folders form a flat pre-order list with their depth in Indent. Key properties are kept
        /// when RegistryKeyPropertiesToAdd is not empty. Each included child raises Count. Subkeys
        /// are read recursively, values become records with the selected Data, Type, MD5 and SHA1,
        /// and security nodes take their count back.
        /// </summary>
        protected virtual void RecursiveReadRegistry(INode node, int indent)
        {
            if (Aborted)
            {
                throw new AbortReadingException();
            }

            IDeterminatedNode nodeDeter = node as IDeterminatedNode;
            if (nodeDeter == null)
                return;

            HTMLReportClasses.RegistryFolder newfolder = new HTMLReportClasses.RegistryFolder();
            newfolder.Name = node.Name;
            newfolder.Indent = indent;
            newfolder.Icon = @"images\" + node.IconName;
            // The names are put in a dictionary for BuildProp's lookup; a duplicate name in the
            // settings makes Add throw ArgumentException.
            if (reportSettings.RegistryKeyPropertiesToAdd.Count > 0)
            {
                Dictionary<string, Object> checkNames = new Dictionary<string, Object>();
                foreach (string name in reportSettings.RegistryKeyPropertiesToAdd)
                {
                    checkNames.Add(name, null);
                }
                newfolder.Properties = BuildProp(node, 3, checkNames);
            }

            // The folder is added before its children are read, which keeps parents ahead of
            // subkeys in the list.
            regstorage.Folders.Add(newfolder);

            StorageNode refNode = node as StorageNode;
            try
            {
                if (refNode != null)
                {
                    refNode.AddRef();
                }

                OnUpdateProgress(Model.MainModel.ResourceManager.GetMessage(string.Format(strReadingNode, node.Name)));
                nodeDeter.DeterminatedRead(
                delegate(IDeterminatedNode child, UtilsLib.Generic.ObjectRef<bool> _continue)
                {
                    // Children are included when checked or when IncludeRegistry is All.
                    if (child.IsChecked || reportSettings.IncludeRegistry == Including.All)
                    {
                        newfolder.Count++;
                        // Items is created on the first included child, so a key without included
                        // children keeps it null.
                        if (newfolder.Items == null)
                        {
                            newfolder.Items = new List<HTMLReportClasses.RegistryRecord>();
                        }
                        // Subkeys are recognized by node type attribute, not by class, and are
                        // listed as folders rather than records.
                        if (NodeTypeAttribute.ContainsNodeType(child, "RegistryKey"))
                        {
                            RecursiveReadRegistry(child, indent + 1);
                        }
                        else
                        {
                            if (child is RegistryValueNode)
                            {
                                HTMLReportClasses.RegistryRecord record = new HTMLReportClasses.RegistryRecord();

                                record.Name = new Item("Name", ((RegistryValueNode)child).VariableName);
                                // Values without an icon name use regdw.
                                if (child.IconName != "")
                                {
                                    record.Icon = @"images\" + child.IconName;
                                }
                                else
                                {
                                    record.Icon = @"images\regdw";
                                }

                                child.PropertyBagAccess(delegate(PropertyBag propBag)
                                {
                                    foreach (PropertySpec ps in propBag.Properties)
                                    {
                                        // Each of Data, Type, MD5 and SHA1 is kept only when its
                                        // exact name is in RegistryValuePropertiesToAdd.
                                        switch (ps.Name)
                                        {
                                            case "Data":
                                                {
                                                    if (reportSettings.RegistryValuePropertiesToAdd.Contains(ps.Name))
                                                    {
                                                        record.Data = new Item(ps.Name, propBag.GetValueDirect(ps).ToString());
                                                    }
                                                    break;
                                                }
                                            case "Type":
                                                {
                                                    if (reportSettings.RegistryValuePropertiesToAdd.Contains(ps.Name))
                                                    {
                                                        record.Type = new Item(ps.Name, propBag.GetValueDirect(ps).ToString());
                                                    }
                                                    break;
                                                }
                                            case "MD5":
                                                {
                                                    if (reportSettings.RegistryValuePropertiesToAdd.Contains(ps.Name))
                                                    {
                                                        record.MD5 = new Item(ps.Name, propBag.GetValueDirect(ps).ToString());
                                                    }
                                                    break;
                                                }
                                            case "SHA1":
                                                {
                                                    if (reportSettings.RegistryValuePropertiesToAdd.Contains(ps.Name))
                                                    {
                                                        record.SHA1 = new Item(ps.Name, propBag.GetValueDirect(ps).ToString());
                                                    }
                                                    break;
                                                }
                                        }
                                    }
                                });

                                newfolder.Items.Add(record);
                            }
                            else
                            {
                                // Security entries were counted above and are taken back here, so
                                // they add nothing to Count.
                                if (child is RegistryACESecurityNode)
                                {
                                    newfolder.Count--;
                                }
                                else
                                {
                                    if (child is RegistrySecurityNode)
                                    {
                                        newfolder.Count--;
                                    }
                                }
                            }
                        }
                    }
                });
            }
            finally
            {
                if (refNode != null)
                {
                    refNode.FreeForCleaning();
                }
            }
        }

        /// <summary>
        /// Writes a smart analyser node as a registry section through vfsXmlWriter, so it ends up
        /// in the VFS temp content that GenerateReport appends to the main document. vfsXmlWriter
        /// must be open, which holds while GenerateReport processes its source nodes. The source is
        /// the parent's name path and the description is the localized Registry/Root evidence type.
        /// </summary>
        protected void ProcessRegSA(INode saNode)
        {
            try
            {
                GetImageFromResource(
                    "registry," +
                    "regsz," +
                    "regdw," +
                    "folder," +
                    "RegSmartAnalyser," +
                    "SA_Autorun," +
                    "SA_Drivers," +
                    "SA_Explorer," +
                    "SA_KnownDlls," +
                    "SA_Programs," +
                    "SA_Services," +
                    "SA_UsbStor," +
                    "SA_User," +
                    "UsersInfo");

                // A new storage created without constructor arguments; its source, name and
                // description are set from the node below.
                regstorage = new HTMLReportClasses.RegistryStorage();

                regstorage.Source = saNode.Parent.NamePath;
                regstorage.Name = saNode.Name;
                regstorage.Description = Model.MainModel.ResourceManager.GetHeader("Reports.EvidenceTypes.Registry/Root");
                RecursiveReadRegistry(saNode, 0);
                vfsXmlWriter.SerializeObject(regstorage);
            }
            finally
            {
                // Cleared even when reading fails, so a later registry section starts from a fresh
                // storage.
                regstorage = null;
            }
        }
    }
}

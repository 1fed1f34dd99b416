/*
 * Builds the settings for a case report as a multi-page wizard form. The constructor takes a
 * working copy of the saved report settings, adds thirteen pages and checks the active case to
 * decide which evidence pages are active. It then has each page load its saved values.
 * SetPagesActive turns two sources into private show flags: the node types found under the case's
 * top-level nodes and, optionally, the names of detected VFS plugins. OnReportTypeChanged reads
 * those flags to enable pages for the chosen report type. OnFinish validates the output folder,
 * creates a new subfolder inside it and copies every page's choices into ReportSettings. It can
 * also store the investigator data in the case and the settings as the new default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;

using dorlafen.Interfaces.CaseDB;
using CommanderControlLib;
using P2CModel.Nodes.Storage.DSCaseStorage;
using P2CModel.Nodes.Types;
using P2CModel.NodesLogic;
using P2CModel.Reports;
using static P2CModel.Reports.ReportBase;
using P2CModel.Model;
using P2CTypes;
using UtilsLib.Utills;
using System.Windows;

namespace CommanderControlLib.Wizards.NewWizard.ReportsWizard
{
    /// <summary>
    /// Pages are run by WizardBase; this class only decides which pages are active and collects
    /// their results when the wizard finishes.
    /// </summary>
    public class ReportsWizard: WizardBase
    {
        /// <summary>
        /// Not assigned in this class; OnFinish writes InvestigatorInformation into it, so it must
        /// be set before the wizard finishes.
        /// </summary>
        public CaseInfo CaseInfo;
        /// <summary>
        /// Not assigned in this class; OnReportTypeChanged switches on it and OnFinish stores it in
        /// ReportSettings.ReportType.
        /// </summary>
        public ReportTypes ReportType;
        /// <summary>
        /// Must be non-null when OnFinish runs; there it gets a trailing backslash and is then
        /// replaced by the path of a new uniquely named subfolder, also ending in a backslash.
        /// </summary>
        public string OutputPath;
        public List<string> SuppFiles;
        /// <summary>
        /// Created in the constructor rather than here because it needs the ReportWizardSettings
        /// argument; it must exist before AddPages is called.
        /// </summary>
        internal MobilePage mobilePage;
        /// <summary>
        /// Working copy of Common.Config.ReportSettings, or null when the config has none; OnFinish
        /// creates a fresh instance in that case. Config is only overwritten when the user asks to
        /// save options as default.
        /// </summary>
        public ReportSettings ReportSettings;
        /// <summary>
        /// Read-only access for code outside the assembly to the internal page instance.
        /// </summary>
        public GeneralOptionsPage GeneralOptionsPage
        {
            get
            {
                return generalOptionsPage;
            }
        }
        public InvestigatorInformationPage InvestigatorInformationPage
        {
            get
            {
                return investigatorInfoPage;
            }
        }
        /// <summary>
        /// Page instances are created by field initializers, so they exist before the constructor
        /// body runs; their order in the AddPages call sets the page sequence.
        /// </summary>
        internal GeneralOptionsPage generalOptionsPage = new GeneralOptionsPage();
        internal InvestigatorInformationPage investigatorInfoPage = new InvestigatorInformationPage();
        internal BookmarksPage bookmarksPage = new BookmarksPage();
        internal FilesystemTypesPage filesystemTypesPage = new FilesystemTypesPage();
        internal FilesPropertiesPage filesPropertiesPage = new FilesPropertiesPage();
        internal MailstorageEvidPage mailstorageEvidPage = new MailstorageEvidPage();
        internal ChatDBEvidencesPage chatDBEvidencesPage = new ChatDBEvidencesPage();
        internal IEPage iEPage = new IEPage();
        internal RegistryPage registryPage = new RegistryPage();
        internal SortedFilesPage sortedFilesPage = new SortedFilesPage();
        internal OthersPage othersPage = new OthersPage();
        internal SupplementaryFilesPage supplementaryFilesPage = new SupplementaryFilesPage();
        /// <summary>
        /// Show flags record which kinds of evidence the active case contains; SetPagesActive fills
        /// them and OnReportTypeChanged reads them for the default report types.
        /// </summary>
        private bool showMailstorage = false;
        /// <summary>
        /// Starts true and is only cleared in the constructor when the case has no bookmarks;
        /// SetPagesActive does not touch it.
        /// </summary>
        private bool showBookmarks = true;
        private bool showChat = false;
        private bool showFS = false;
        private bool showOle = false;
        private bool showFileStorage = false;
        private bool showArchive = false;
        private bool showDS = false;
        private bool showSQLite = false;
        public bool showIE = false;
        public bool showFF = false;
        public bool showChrome = false;
        private bool showRegistry = false;
        private bool showIPhoneBackup = false;

        /// <summary>
        /// Order matters: settings are copied first, the bookmark check and SetPagesActive fix the
        /// active pages, and only then does each page load its saved settings.
        /// </summary>
        public ReportsWizard(ReportWizardSettings reportWizardSettings)
        {
			mobilePage = new MobilePage(reportWizardSettings);
            this.Icon = Common.ImageKeeper.GetIcon("reports");
            this.Text = Common.ResourceManager.GetHeader("ReportsWizard.Title");

            //some initialization
            if (Common.Config.ReportSettings != null)
            {
                // deep copy of current settings
                ReportSettings = (ReportSettings)Common.Config.ReportSettings.Clone();
            }
            // adding pages
            AddPages(new BasePage[]{generalOptionsPage,
                                    investigatorInfoPage,
                                    bookmarksPage,
                                    filesystemTypesPage,
                                    filesPropertiesPage,
                                    mailstorageEvidPage,
                                    chatDBEvidencesPage,
                                    iEPage,
                                    registryPage,
                                    mobilePage,
                                    sortedFilesPage,
                                    othersPage,
                                    supplementaryFilesPage
            });
            // From here on the active case must be available; every later step reads it through
            // Common.Model.
            Case currentCase = null;
            Common.Model.GetActiveCaseThrow(out currentCase);
            // The bookmarks page is switched off when the case has no root bookmark folder or that
            // folder has no children; clearing showBookmarks keeps the default report types from
            // turning it back on.
            if ((currentCase.RootBookmarkFolderNode == null) ||
                ((currentCase.RootBookmarkFolderNode as BaseContainerNode).Nodes.Count == 0))
            {
                bookmarksPage.SetActiveStatus(false);
                showBookmarks = false;
            }

            // The saved IncludeVfs choice decides whether detected VFS plugins count as evidence;
            // with no saved settings they are counted.
            if (ReportSettings != null)
            {
                SetPagesActive(ReportSettings.IncludeVfs);
            }
            else
            {
                SetPagesActive(true);
            }
            // load page from saved settings
            foreach (BasePage page in pages)
                page.LoadSettings();

            // Pages have been activated and filled by now, so the first page is shown with its
            // final state.
            Common.SetCommonFormOptions(this);
            OnPageChange(0);
        }
        /// <summary>
        /// Cancelling is always allowed; because ReportSettings is a clone, nothing in
        /// Common.Config has changed at this point.
        /// </summary>
        public override bool OnCanceled()
        {
            return true;
        }
        /// <summary>
        /// Public so it can be rerun with a different useVfs value. It clears the flags it owns,
        /// sets them again from the case tree and, if useVfs is true, from the VFS plugin names. It
        /// then pushes them to the pages and finishes by applying the current report type.
        /// </summary>
        public void SetPagesActive(bool useVfs)
        {
            // Reset first so that a rerun with useVfs false drops pages that were enabled only by
            // VFS plugins: a case whose only mail evidence comes from "pst_import" loses the mail
            // page.
            showMailstorage = false;
            showChat = false;
            showFS = false;
            showOle = false;
            showFileStorage = false;
            showArchive = false;
            showDS = false;
            showSQLite = false;
            showIE = false;
            showRegistry = false;
            showFF = false;
            showIPhoneBackup = false;

            Case currentCase = null;
            Common.Model.GetActiveCaseThrow(out currentCase);
            // Only the direct children of the case node are scanned; each one stands for one item
            // added to the case.
            foreach (INode node in (currentCase.CaseNode as BaseContainerNode).Nodes)
            {
                // Children are loaded on demand, so an unread node is read first; otherwise
                // Nodes.Count could be zero for a node that does have content.
                if (node.NodesReaded == false)
                {
                    node.Read();
                }
                // Only the first child of each top-level node is inspected, and NodeTypeAttribute
                // can return several type strings for it, so one child may set more than one flag.
                if (node.Nodes.Count > 0)
                {
                    foreach (string type in NodeTypeAttribute.GetNodeTypes(node.Nodes[0]))
                    {

                        switch (type)
                        {
                            case "NEMX":
                                showMailstorage = true;
                                break;
                            case "CHAT":
                                showChat = true;
                                break;
                            case "Archive":
                                showArchive = true;
                                break;
                            // A filesystem whose node reports a smart analyzer also makes the
                            // registry page available.
                            case "FS":
                                showFS = true;
                                var fsnode = node.Nodes[0] as IHasSmartAnalyzerNode;
                                if (fsnode != null && fsnode.HasSmartAnalyzer)
                                    showRegistry = true;
                                break;
                            case "OLE":
                                showOle = true;
                                break;
                            case "FilePropertyStorage":
                                showFileStorage = true;
                                break;
                            case "Firefox":
                                showFF = true;
                                break;
                            case "IECache":
                                showIE = true;
                                break;
                            case "Registry":
                                showRegistry = true;
                                break;
                            // NTFS and FAT nodes only enable the registry page when a smart
                            // analyzer is present; showFS is not set by these two cases.
                            case "NTFS":
                            case "FAT":
                                var fNode = node.Nodes[0] as IHasSmartAnalyzerNode;
                                if (fNode != null && fNode.HasSmartAnalyzer)
                                    showRegistry = true;
                                break;
                            case "Chrome":
                                showChrome = true;
                                break;
                            // Treated as filesystem evidence for report purposes.
                            case "FbForensicStorage":
                                showFS = true;
                                break;
                            // DS storage always counts as filesystem evidence; DSStorage.GetType
                            // then picks between the iPhone backup and the DS options on the
                            // mobile page.
                            case "DSCaseStorage":
                                showFS = true;
                                if(DSStorage.GetType(node.Nodes[0])==DSStorageType.iOS)
                                    showIPhoneBackup = true;
                                else showDS = true;
                                break;
                            case "SQLiteStorage":
                                showSQLite = true;
                                break;
                        }

                    }
                }
            }

            // Plugin matches only ever set flags to true, so VFS detection adds to what the node
            // scan found and never hides a page. Names not listed below are ignored.
            if (useVfs)
            {
                // VfsDetected holds groups of plugin names; each group's Values are the names
                // checked against the cases below.
                foreach (KeyListValuePair nameList in currentCase.Info.VfsDetected)
                {
                    foreach (string plugin in nameList.Values)
                    {
                        switch (plugin)
                        {
                            case "hello_import":
                            case "icq03bImport":
                            case "icq6Import":
                            case "icq7Import":
                            case "icq_1999-2003a_import":
                            case "miranda_import":
                            case "skype_import":
                            case "trillian_import":
                            case "yahoo_import":
                                showChat = true;
                                break;
                            case "aol_import":
                            case "dbx_import":
                            case "edb_5.5_import":
                            case "edb_import":
                            case "edb_2013_import":
                            case "eml_plugin":
                            case "emx_plugin":
                            case "eudor_plugin":
                            case "gw_import":
                            case "pst_import":
                            case "thunderbird_plugin":
                            case "nsf_import":
                            case "nsf_import_new":
                            case "bat_plugin":
                            case "windows_mail_plugin":
                                showMailstorage = true;
                                break;
                            case "ntfs_plugin":
                            case "partition_plugin":
                            case "ext_plugin":
                            case "fat_plugin":
                            case "fatx_plugin":
                            case "stfs_plugin":
                                showFS = true;
                                break;
                            case "storage_plugin":
                                showOle = true;
                                break;
                            case "xdbf_plugin":
                                showFileStorage = true;
                                break;
                            case "registry_plugin":
                                showRegistry = true;
                                break;
                            case "ie_cache_plugin":
                                showIE = true;
                                break;
                            case "firefox_plugin":
                                showFF = true;
                                break;
                            case "archive_plugin":
                                showArchive = true;
                                break;
                            case "chrome_plugin":
                                showChrome = true;
                                break;
                            case "iphone_backup_plugin":
                                showIPhoneBackup = true;
                                break;
                            case "sqlite_plugin":
                                showSQLite = true;
                                break;
                        }
                    }
                }
            }
            // The flags are now final for this run and are handed to the pages that depend on
            // them.
            mailstorageEvidPage.SetActiveStatus(showMailstorage);
            chatDBEvidencesPage.SetActiveStatus(showChat);
            // Ole, archive, SQLite and file storage evidence share one page, which gets each flag
            // separately.
            othersPage.SetActiveStatus(showOle, showArchive, showSQLite, showFileStorage);
            // IE, Firefox and Chrome share one page, active if any one of the three was found.
            iEPage.SetActiveStatus(showIE || showFF || showChrome);
            registryPage.SetActiveStatus(showRegistry);
            // The mobile page gets the DS and iPhone backup flags separately.
            mobilePage.SetActiveStatus(showDS, showIPhoneBackup);
            
            (currentCase.TypesRootNode as BaseContainerNode).Read();
            // The types tree is read first so that its Nodes.Count reflects its content.
            if ((currentCase.TypesRootNode as BaseContainerNode).Nodes.Count > 0)
                sortedFilesPage.SetActiveStatus(true);
            
            // The VFS checkbox is offered only with filesystem or archive evidence, the HTML
            // option only with mail evidence, and the malware scan results option is always
            // enabled.
            generalOptionsPage.SetActiveVFSCheckBox(showFS || showArchive);
            generalOptionsPage.SetActiveHTMLReport(showMailstorage);
            generalOptionsPage.SetActiveMalwareScanResultsReport(true);
            // The report type is applied last, so for the DCBounty, DCMail and Custom types its
            // page settings replace those made above.
            OnReportTypeChanged();
            
        }

        /// <summary>
        /// Returning false keeps the wizard open. The output folder is checked and created first,
        /// and each failure shows a message and returns before any settings are changed. After
        /// that, every page's choices are copied into ReportSettings.
        /// </summary>
        public override bool OnFinish()
        {
            try
            {
                // A path that is empty or only whitespace is rejected with a warning.
                if (OutputPath.Trim() == "")
                {
                    MessageBox.Show(this, Common.ResourceManager.GetMessage("Reports.PathEmpty"),
                            Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                // A trailing backslash lets the folder name be appended directly, for example
                // "D:\Reports" becomes "D:\Reports\".
                if (!OutputPath.EndsWith("\\"))
                    OutputPath += "\\";

                Case currentCase = null;
                Common.Model.GetActiveCaseThrow(out currentCase);
                // The chosen folder must already exist; the report goes into a new subfolder
                // inside it. With "D:\Reports\" and a case node path "Case1", the name passed on
                // is "D:\Reports\" plus FixWinName("Case1"). CreateUniqueDirName returns the final
                // path, and a backslash is appended to it.
                if (Directory.Exists(OutputPath))
                {
                    string oldFolderName = "Report";
                    oldFolderName = (currentCase.CaseNode as BaseContainerNode).Path;

                    OutputPath = NameChecker.CreateUniqueDirName(OutputPath + NameChecker.FixWinName(oldFolderName));
                    OutputPath += "\\";
                }
                else
                {
                    MessageBox.Show(this, Common.ResourceManager.GetMessage("Reports.PathNotValid"),
                                Common.ResourceManager.GetHeader("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                // The subfolder is created here; access and IO failures from this or the checks
                // above are handled by the two catch blocks.
                Directory.CreateDirectory(OutputPath);
            }
            catch (UnauthorizedAccessException)
            {
                MessageBox.Show(Common.ResourceManager.GetMessage("ReportUnauthorizedAccess"),
                            Common.ResourceManager.GetHeader("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            catch (IOException)
            {
                MessageBox.Show(Common.ResourceManager.GetMessage("ReportCantClearDirectory"),
                    Common.ResourceManager.GetHeader("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // When the config had no saved settings, there is no working copy yet.
            if (ReportSettings == null)
                ReportSettings = new ReportSettings();
            // update report settings
            ReportSettings.IncludeInvInfo = generalOptionsPage.IncludeInvInfo;
            ReportSettings.ReportType = ReportType;
            ReportSettings.IncludeVfs = generalOptionsPage.IncludeVfs;
            ReportSettings.OpenReportOnFinish = generalOptionsPage.OpenReportOnFinish;

            ReportSettings.IncludeBookmarks = bookmarksPage.Include;
            ReportSettings.BookmarksAllToExternal = bookmarksPage.AllToExternal;
            ReportSettings.AddProperties = bookmarksPage.AddProperties;
            ReportSettings.BookmarksInsertThumbnails = bookmarksPage.InsertThumbnails;
            // Each property list is cleared before the page's list is added, so entries kept from
            // the saved settings are replaced rather than added to.
            ReportSettings.BookmarksPropertiesToAdd.Clear();
            ReportSettings.BookmarksPropertiesToAdd.AddRange(bookmarksPage.BookmarksPropertiesToAdd);
            
            ReportSettings.IncludeNEMX = mailstorageEvidPage.Include;
            ReportSettings.MailPropertiesToAdd.Clear();
            ReportSettings.MailPropertiesToAdd.AddRange(mailstorageEvidPage.MailPropertiesToAdd);
            ReportSettings.MailIncludeGraphix = mailstorageEvidPage.IncludeGraphix;
            ReportSettings.MailExportMessagesToFolder = mailstorageEvidPage.ExportMessagesToFolder;
            ReportSettings.ExportType = mailstorageEvidPage.ExportType;

            ReportSettings.IncludeChat = chatDBEvidencesPage.Include;
            ReportSettings.ChatPropertiesToAdd.Clear();
            ReportSettings.ChatPropertiesToAdd.AddRange(chatDBEvidencesPage.ChatPropertiesToAdd);
            ReportSettings.ChatIncludeHelloPicture = chatDBEvidencesPage.ChatIncludeHelloPicture;

            ReportSettings.IncludeFS = filesystemTypesPage.Include;
            ReportSettings.FSShowByTypes = filesystemTypesPage.FSShowByTypes;
            ReportSettings.FSIncludeGraphix = filesPropertiesPage.FSIncludeGraphix;
            ReportSettings.FSIncludeExifInfo = filesPropertiesPage.FSIncludeExifInfo;
            ReportSettings.CommonFSPropertiesToAdd.Clear();
            ReportSettings.CommonFSPropertiesToAdd.AddRange(filesPropertiesPage.CommonFSPropertiesToAdd);
            ReportSettings.FSInfoPropertiesToAdd.Clear();
            ReportSettings.FSInfoPropertiesToAdd.AddRange(filesPropertiesPage.FSInfoPropertiesToAdd);
            ReportSettings.NTFSInfoPropertiesToAdd.Clear();
            ReportSettings.NTFSInfoPropertiesToAdd.AddRange(filesPropertiesPage.NTFSInfoPropertiesToAdd);
            ReportSettings.FATInfoPropertiesToAdd.Clear();
            ReportSettings.FATInfoPropertiesToAdd.AddRange(filesPropertiesPage.FATInfoPropertiesToAdd);
            ReportSettings.HFSInfoPropertiesToAdd.Clear();
            ReportSettings.HFSInfoPropertiesToAdd.AddRange(filesPropertiesPage.FSHfsInfoPropertiesToAdd);
            ReportSettings.EXTInfoPropertiesToAdd.Clear();
            ReportSettings.EXTInfoPropertiesToAdd.AddRange(filesPropertiesPage.FSExtInfoPropertiesToAdd);
            ReportSettings.MalwareScanPropertiesToAdd.Clear();
            // Malware scan columns do not come from a page. They are rebuilt every time: one
            // header for the suspicious flag, then one per scan result column, keyed by suffixing
            // the index. With MalwareScanColomnCount 3, that gives strMalwareScanResult + "0" to +
            // "2", four entries in all.
            ReportSettings.MalwareScanPropertiesToAdd.Add(Common.ResourceManager.GetHeader(IndexResultNode.strMalwareSuspicious));
            for (int i = 0; i < IndexResultNode.MalwareScanColomnCount; i++)
                ReportSettings.MalwareScanPropertiesToAdd.Add(Common.ResourceManager.GetHeader(IndexResultNode.strMalwareScanResult + i));
            ReportSettings.FSFilesToAdd.Clear();
            // The existing collections are cleared, then the properties are set to the collections
            // the filesystem types page exposes.
            ReportSettings.FSFilesToAdd = filesystemTypesPage.FSFilesToAdd;
            ReportSettings.FSFilesToExport.Clear();
            ReportSettings.FSFilesToExport = filesystemTypesPage.FSFilesToExport;
            ReportSettings.FSIncludeAttr = filesPropertiesPage.FSIncludeAttr;
            ReportSettings.FSUseFilters = filesPropertiesPage.UseFilters;
            ReportSettings.SearchFilters = filesPropertiesPage.SearchFilters;
            
            ReportSettings.IncludeIE = iEPage.IncludeIE;
            ReportSettings.IncludeIEPics = iEPage.IncludeIEPics;
            ReportSettings.IEPropertiesToAdd.Clear();
            ReportSettings.FirefoxPropertiesToAdd.Clear();
            ReportSettings.ChromePropertiesToAdd.Clear();
            ReportSettings.IEPropertiesToAdd.AddRange(iEPage.IEPropertiesToAdd);
            ReportSettings.FirefoxPropertiesToAdd.AddRange(iEPage.FirefoxPropertiesToAdd);
            ReportSettings.ChromePropertiesToAdd.AddRange(iEPage.ChromePropertiesToAdd);
            
            ReportSettings.IncludeRegistry = registryPage.IncludeRegistry;
            ReportSettings.RegistryKeyPropertiesToAdd.Clear();
            ReportSettings.RegistryKeyPropertiesToAdd.AddRange(registryPage.RegistryKeyPropertiesToAdd);
            ReportSettings.RegistryValuePropertiesToAdd.Clear();
            ReportSettings.RegistryValuePropertiesToAdd.AddRange(registryPage.RegistryValuePropertiesToAdd);

            ReportSettings.IncludeOle = othersPage.IncludeOle;
            ReportSettings.OleGeneral = othersPage.IncludeGeneralInfo;
            ReportSettings.IncludeArchive = othersPage.IncludeArchive;
            ReportSettings.IncludeSQLite = othersPage.IncludeSQLite;
            ReportSettings.IncludeFileStorage = othersPage.IncludeFileStorage;
            // iPhone backup and DS case inclusion come from the mobile page, whose options were
            // enabled from showIPhoneBackup and showDS.
            ReportSettings.IncludeIPhoneBackup = mobilePage.IncludeIPhoneBackup;
            ReportSettings.IncludeDSCase = mobilePage.IncludeDSCase;

            ReportSettings.IncludeCaseLog = supplementaryFilesPage.IncludeCaseLog;
            ReportSettings.ExportCaseLog = supplementaryFilesPage.ExportCaseLog;

            ReportSettings.IncludeSortedFiles = sortedFilesPage.Include;
            ReportSettings.ExportSortedFiles = sortedFilesPage.ExportCheckedFiles;

            // The investigator data always goes into CaseInfo for this report; it is written into
            // the case and the case saved only if the page asks for it.
            CaseInfo.InvestigatorInformation = investigatorInfoPage.InvInfo;
            if (investigatorInfoPage.SaveToCase)
            {
                Case currentCase = null;
                Common.Model.GetActiveCaseThrow(out currentCase);
                currentCase.Info.InvestigatorInformation = investigatorInfoPage.InvInfo;
                currentCase.Save();
            }
            // Only when asked does the working copy become the configured default and get saved;
            // otherwise Common.Config keeps its previous settings.
            if (generalOptionsPage.SaveOptionsAsDefault)
            {
                Common.Config.ReportSettings = ReportSettings;
                Common.Config.Save();
            }

            // The base class result decides whether the wizard actually closes.
            return base.OnFinish();
        }
        /// <summary>
        /// DCBounty, DCMail and Custom switch the evidence pages to fixed states, and any other
        /// type restores them from the show flags. The mobile, filesystem and investigator pages
        /// are not touched here. Every page then refreshes its options and the wizard returns to
        /// its first page.
        /// </summary>
        public void OnReportTypeChanged()
        {
            switch (ReportType)
            {
                // DCBounty leaves sorted files as the only one of these pages that is active; the
                // others page is switched off through its single-flag overload.
                case ReportTypes.DCBounty:
                    mailstorageEvidPage.SetActiveStatus(false);
                    bookmarksPage.SetActiveStatus(false);
                    iEPage.SetActiveStatus(false);
                    registryPage.SetActiveStatus(false);
                    othersPage.SetActiveStatus(false);
                    chatDBEvidencesPage.SetActiveStatus(false);
                    sortedFilesPage.SetActiveStatus(true);
                    break;
                // DCMail keeps only the mail page active.
                case ReportTypes.DCMail:
                    mailstorageEvidPage.SetActiveStatus(true);
                    bookmarksPage.SetActiveStatus(false);
                    chatDBEvidencesPage.SetActiveStatus(false);
                    iEPage.SetActiveStatus(false);
                    registryPage.SetActiveStatus(false);
                    othersPage.SetActiveStatus(false, false, false, false);
                    sortedFilesPage.SetActiveStatus(false);
                    break;
                // Custom switches all of these pages off.
                case ReportTypes.Custom:
                    mailstorageEvidPage.SetActiveStatus(false);
                    bookmarksPage.SetActiveStatus(false);
                    chatDBEvidencesPage.SetActiveStatus(false);
                    iEPage.SetActiveStatus(false);
                    registryPage.SetActiveStatus(false);
                    othersPage.SetActiveStatus(false, false, false, false);
                    sortedFilesPage.SetActiveStatus(false);
                    break;
                // The default case restores each page from the flags computed by the constructor
                // and SetPagesActive, and is the only case that also resets the VFS checkbox.
                default:
                    mailstorageEvidPage.SetActiveStatus(showMailstorage);
                    bookmarksPage.SetActiveStatus(showBookmarks);
                    chatDBEvidencesPage.SetActiveStatus(showChat);
                    iEPage.SetActiveStatus(showIE || showFF || showChrome);
                    registryPage.SetActiveStatus(showRegistry);
                    sortedFilesPage.SetActiveStatus(true);
                    othersPage.SetActiveStatus(showOle, showArchive, showSQLite, showFileStorage);
                    generalOptionsPage.SetActiveVFSCheckBox(showFS||showArchive);
                    break;
            }
            // Each page refreshes its options after its active state may have changed, and the
            // wizard goes back to the first page.
            foreach (BasePage pg in pages)
                pg.SetOptions();
            OnPageChange(0);
        }

        /// <summary>
        /// Help requests go to the application's common help.
        /// </summary>
        protected override void ShowHelp()
        {
            Common.ShowHelp();
        }
    }
}

using System.Collections.Generic;
using CommanderControlLib.NodeControls.SelectProcessors;
using CommanderControlLib.ToolBarButtonsObjects;
using CommanderControlLib.ToolBarButtonsObjects.ToolBarBookmarksPage;
using CommanderControlLib.ToolBarButtonsObjects.ToolBarCasePage;
using CommanderControlLib.ToolBarButtonsObjects.ToolBarCasePageTabs;
using CommanderControlLib.ToolBarButtonsObjects.ToolBarEvidencePage;
using CommanderControlLib.ToolBarButtonsObjects.ToolBarExportPage;
using CommanderControlLib.ToolBarButtonsObjects.ToolBarHashesPage;
using CommanderControlLib.ToolBarButtonsObjects.ToolBarHeaderPage;
using CommanderControlLib.ToolBarButtonsObjects.ToolBarHomePage;
using CommanderControlLib.ToolBarButtonsObjects.ToolBarSearchPage;
using CommanderControlLib.ToolBarButtonsObjects.ToolBarToolsPage;
using CommanderControlLib.ToolBarButtonsObjects.ToolBarViewPage;

namespace CommanderControlLib.Managers
{
    /// <summary>
    /// Creates the commands of the ribbon, the backstage (application menu) and the quick-access
    /// bar once, grouped in the lists the main window builds its ribbon groups from. A list's
    /// order is the order of the buttons in its group.
    /// </summary>
    public class ToolBarMenuCommands
    {
        private readonly List<BaseCommand> all = new List<BaseCommand>();
        private readonly List<BaseTabCommand> tabCommands = new List<BaseTabCommand>();

        public List<BaseCommand> HomeBookmarks { get; } = new List<BaseCommand>();
        public List<BaseCommand> HomeFolders { get; } = new List<BaseCommand>();
        public List<BaseCommand> HomeReports { get; } = new List<BaseCommand>();
        public List<BaseCommand> HomeSearch { get; } = new List<BaseCommand>();
        public List<BaseCommand> HomeClipboard { get; } = new List<BaseCommand>();
        public List<BaseCommand> Evidence { get; } = new List<BaseCommand>();
        public List<BaseCommand> EvidenceContentAnalysis { get; } = new List<BaseCommand>();
        public List<BaseCommand> SubEvidenceContentAnalysis { get; } = new List<BaseCommand>();
        public List<BaseCommand> EvidenceSettings { get; } = new List<BaseCommand>();
        public List<BaseCommand> EvidenceMailstorages { get; } = new List<BaseCommand>();
        public List<BaseCommand> EvidenceRegistry { get; } = new List<BaseCommand>();
        public List<BaseCommand> EvidenceFiles { get; } = new List<BaseCommand>();
        public List<BaseCommand> ExportCommon { get; } = new List<BaseCommand>();
        public List<BaseCommand> ExportToNative { get; } = new List<BaseCommand>();
        public List<BaseCommand> ExportMailstorage { get; } = new List<BaseCommand>();
        public List<BaseCommand> ToolsLogs { get; } = new List<BaseCommand>();
        public List<BaseCommand> AdditionalTools { get; } = new List<BaseCommand>();
        public List<BaseCommand> LayoutManagement { get; } = new List<BaseCommand>();
        public List<BaseCommand> DisplayedDataButton { get; } = new List<BaseCommand>();
        public List<BaseCommand> DisplayedDataCheckButton { get; } = new List<BaseCommand>();
        public List<BaseCommand> FileViewers { get; } = new List<BaseCommand>();
        public List<BaseCommand> AdvancedViewers { get; } = new List<BaseCommand>();
        public List<BaseCommand> ViewTabs { get; } = new List<BaseCommand>();
        public List<BaseCommand> AdditionalNavigation { get; } = new List<BaseCommand>();
        public List<BaseCommand> HashDatabases { get; } = new List<BaseCommand>();
        public List<BaseCommand> NISTDatabase { get; } = new List<BaseCommand>();
        public List<BaseCommand> SelectedDatabase { get; } = new List<BaseCommand>();
        public List<BaseCommand> HashesGroup { get; } = new List<BaseCommand>();
        public List<BaseCommand> HashGroup { get; } = new List<BaseCommand>();
        public List<BaseCommand> SubButtonsHashesRemove { get; } = new List<BaseCommand>();
        public List<BaseCommand> Linking { get; } = new List<BaseCommand>();
        public List<BaseCommand> Bookmarks { get; } = new List<BaseCommand>();
        public List<BaseCommand> BookmarksFolders { get; } = new List<BaseCommand>();
        public List<BaseCommand> BookmarkBatchActions { get; } = new List<BaseCommand>();
        public List<BaseCommand> FoundData { get; } = new List<BaseCommand>();
        public List<BaseCommand> SearchExport { get; } = new List<BaseCommand>();
        public List<BaseCommand> SearchResults { get; } = new List<BaseCommand>();
        public List<BaseCommand> HeaderCommands { get; } = new List<BaseCommand>();
        public List<BaseCommand> QuickAccessCommands { get; } = new List<BaseCommand>();
        public List<BaseCommand> DebugCommands { get; } = new List<BaseCommand>();
        public List<BaseCommand> AppMenuCommands { get; } = new List<BaseCommand>();
        public List<BaseTabCommand> TabCommands { get { return tabCommands; } }

        public ToolBarMenuCommands()
        {
            Add(HeaderCommands, new BackCommand(), new ForwardCommand(), new RefreshCommand(), new RefreshAllCommand(), new ActivationCommand(), new HowToCommand(), new HelpCommand());
            Add(AppMenuCommands, new CreateNewCaseCommand(), new OpenCaseCommand(), new SaveCommand(), new SaveAsCommand(), new CloseCaseCommand(), new OptionsCommand(), new CaseHistoryCommand(), new ExitCommand(),
                new ActivationTabPageCommand(), new HowToTabCommand(), new HelpTabPageCommand());
            tabCommands.Add(new CaseInformationTabCommand());

            Add(HomeReports, new GenerateReportCommand());
            Add(HomeSearch, new SearchCommand(), new SearchWizardCommand(), new KeywordSearchCommand(), new SortedFilesSearchCommand());
            Add(HomeClipboard, new CopyCommand(), new SelectAllCommand());
            Add(EvidenceContentAnalysis, new ContentAnalysisCommand());
            Add(EvidenceFiles, new StartCountingCommand());
            Add(ExportCommon, new ExportCommand(), new ExportCheckedFilesCommand());
            Add(ToolsLogs, new SkipListCommand());
            Add(AdditionalTools, new CreateForensicContainerCommand());
            Add(LayoutManagement, new RestoreLayoutCommand());
            Add(DisplayedDataCheckButton,
                new ViewerCommand(SelectViewer.Properties, "Ribbon.Button.Properties", "Ribbon.ViewPage.properties.png"),
                new ViewerCommand(SelectViewer.Bookmarks, "Ribbon.Button.BookmarksPane", "Ribbon.ViewPage.bookmarksPane.png"),
                new ViewerCommand(SelectViewer.Log, "Ribbon.Button.CommonLogPane", "Ribbon.ViewPage.commonLogPane.png"));
            Add(FileViewers,
                new ViewerCommand(SelectViewer.FileViewer, "Ribbon.Button.ViewFile", "Ribbon.ViewPage.viewFile.png"),
                new ViewerCommand(SelectViewer.Text, "Ribbon.Button.ViewText", "Ribbon.ViewPage.viewText.png"),
                new ViewerCommand(SelectViewer.HEX, "Ribbon.Button.ViewHex", "Ribbon.ViewPage.viewHex.png"),
                new ViewerCommand(SelectViewer.Image, "Ribbon.Button.ViewThumbnails", "Ribbon.ViewPage.viewThumbnails.png"));
            Add(AdvancedViewers,
                new ViewerCommand(SelectViewer.ExtractedText, "Ribbon.Button.ExtractedText", "Ribbon.ViewPage.extractedText.png"),
                new ViewerCommand(SelectViewer.SlackViewer, "Ribbon.Button.FileSlackText", "Ribbon.ViewPage.fileSlackText.png"),
                new ViewerCommand(SelectViewer.SlackHEX, "Ribbon.Button.FileSlackHex", "Ribbon.ViewPage.fileSlackHex.png"),
                new ViewerCommand(SelectViewer.RTF, "Ribbon.Button.EmailData", "Ribbon.ViewPage.emailData.png"));
            Add(ViewTabs, new AddNewTabCommand(), new OpenedTabsCommand(), new CloseAllTabsCommand());

            Add(SelectedDatabase, new UpdateDatabaseCommand());
            Add(SubButtonsHashesRemove, new RemoveSelectedGroupCommand());

            Add(Bookmarks, new DeleteAllBookmarksCommand());
            Add(FoundData, new SearchBookmarkCommand(), new SearchAddBookmarkToSearchCommand());
            Add(SearchExport, new SearchExportSelectedCommand(), new SearchExportAllFoundDataCommand(), new SaveToXmlCommand());
            Add(SearchResults, new GenerateSearchResultsReportCommand());
        }

        private void Add(List<BaseCommand> list, params BaseCommand[] commands)
        {
            list.AddRange(commands);
            all.AddRange(commands);
        }

        /// <summary>
        /// Hooks every command to the events it follows (e.g. the F1 hot key of Help).
        /// </summary>
        public void Hook()
        {
            foreach (BaseCommand command in all)
                command.Hook();
        }

        public void Unhook()
        {
            foreach (BaseCommand command in all)
                command.Unhook();
        }
    }
}

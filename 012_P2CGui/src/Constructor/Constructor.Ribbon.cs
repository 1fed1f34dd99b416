/*
 * Builds the main window's ribbon from the command lists in Common.ToolBarMenuCommands.
 * BuildRibbonMenu is the entry point. It names and registers two page categories, styles the
 * ribbon, and then fills one RibbonPageGroup field per command list. After that it builds the
 * backstage menu and tabs, and wraps fixed lists of those group fields into page objects that are
 * added to ribbonControl. The group fields are the state these methods share, so
 * CreateButtonsAndGroups has to run before any Build*Page method reads them. Each group is shown
 * only when its source list has commands, so empty categories stay hidden.
 */
using System.Collections.Generic;
using System.Resources;
using DevExpress.XtraBars;
using dorlafen.Interfaces.Gui;
using DevExpress.XtraBars.Ribbon;
using CommanderControlLib.ToolBarPageObjects;


using CommanderControlLib.ToolBarButtonsObjects;
using CommanderControlLib;
using System.Windows.Forms;
using CommanderControlLib.ToolBarButtonsObjects.ToolBarCasePageTabs;


namespace P2CGui.Constructor {
   public partial class Constructor {
        /// <summary>
        /// Every group gets the same setup: a localized caption looked up as
        /// "Ribbon.Group.&lt;name&gt;", no text clipping, and no caption button. Buttons are added
        /// in the order of their list, and the type argument of AddBtnToControl decides whether
        /// each one is a plain RibbonButton or a RibbonCheckButton. A group whose list is empty is
        /// still created and assigned to its field, just left invisible, so the page builders never
        /// see an unassigned group from this method.
        /// </summary>
        void CreateButtonsAndGroups() {
            groupHomeBookmarks = new RibbonPageGroup() { Text = Common.ResourceManager.GetHeader("Ribbon.Group.HomeBookmarks"), AllowTextClipping = false, ShowCaptionButton = false };
            // Visibility comes only from the source list's Count, taken before any button is
            // added, so it does not depend on what AddBtnToControl does with each command. For
            // example, a list of 3 commands makes the group visible, and an empty list hides it.
            groupHomeBookmarks.Visible = Common.ToolBarMenuCommands.HomeBookmarks.Count > 0;
            foreach (var command in Common.ToolBarMenuCommands.HomeBookmarks)
                AddBtnToControl<RibbonButton>(command, groupHomeBookmarks.ItemLinks);

            groupHomeFolders = new RibbonPageGroup() { Text = Common.ResourceManager.GetHeader("Ribbon.Group.HomeFolders"), AllowTextClipping = false, ShowCaptionButton = false };
            groupHomeFolders.Visible = Common.ToolBarMenuCommands.HomeFolders.Count > 0;
            foreach (var command in Common.ToolBarMenuCommands.HomeFolders)
                AddBtnToControl<RibbonButton>(command, groupHomeFolders.ItemLinks);

            groupHomeReports = new RibbonPageGroup() { Text = Common.ResourceManager.GetHeader("Ribbon.Group.HomeReports"), AllowTextClipping = false, ShowCaptionButton = false };
            groupHomeReports.Visible = Common.ToolBarMenuCommands.HomeReports.Count > 0;
            foreach (var command in Common.ToolBarMenuCommands.HomeReports)
                AddBtnToControl<RibbonButton>(command, groupHomeReports.ItemLinks);

            groupHomeSearch = new RibbonPageGroup() { Text = Common.ResourceManager.GetHeader("Ribbon.Group.HomeSearch"), AllowTextClipping = false, ShowCaptionButton = false };
            groupHomeSearch.Visible = Common.ToolBarMenuCommands.HomeSearch.Count > 0;
            foreach (var command in Common.ToolBarMenuCommands.HomeSearch)
                AddBtnToControl<RibbonButton>(command, groupHomeSearch.ItemLinks);

            groupHomeClipboard = new RibbonPageGroup() { Text = Common.ResourceManager.GetHeader("Ribbon.Group.HomeClipboard"), AllowTextClipping = false, ShowCaptionButton = false };
            groupHomeClipboard.Visible = Common.ToolBarMenuCommands.HomeClipboard.Count > 0;
            foreach (var command in Common.ToolBarMenuCommands.HomeClipboard)
                AddBtnToControl<RibbonButton>(command, groupHomeClipboard.ItemLinks);

            groupEvidence = new RibbonPageGroup() { Text = Common.ResourceManager.GetHeader("Ribbon.Group.Evidence"), AllowTextClipping = false, ShowCaptionButton = false };
            groupEvidence.Visible = Common.ToolBarMenuCommands.Evidence.Count > 0;
            foreach (var command in Common.ToolBarMenuCommands.Evidence)
                AddBtnToControl<RibbonButton>(command, groupEvidence.ItemLinks);

            groupSorting = new RibbonPageGroup() { Text = Common.ResourceManager.GetHeader("Ribbon.Group.ContentAnalysis"), AllowTextClipping = false, ShowCaptionButton = false };
            // This group draws on two lists and is visible when either one has commands, so 0
            // content-analysis commands plus 2 sub-evidence commands still shows it.
            groupSorting.Visible = Common.ToolBarMenuCommands.EvidenceContentAnalysis.Count > 0 ||  Common.ToolBarMenuCommands.SubEvidenceContentAnalysis.Count > 0;
            // The sub-evidence links go in before the loop below, so they come first in the group,
            // ahead of the content-analysis buttons. This helper takes the group itself rather
            // than its ItemLinks.
            AddButtonsLinkToControl(Common.ToolBarMenuCommands.SubEvidenceContentAnalysis, groupSorting);
            foreach (var command in Common.ToolBarMenuCommands.EvidenceContentAnalysis)
                AddBtnToControl<RibbonButton>(command, groupSorting.ItemLinks);


            groupSettings = new RibbonPageGroup() { Text = Common.ResourceManager.GetHeader("Ribbon.Group.Settings"), AllowTextClipping = false, ShowCaptionButton = false };
            groupSettings.Visible = Common.ToolBarMenuCommands.EvidenceSettings.Count > 0;
            foreach (var command in Common.ToolBarMenuCommands.EvidenceSettings)
                AddBtnToControl<RibbonButton>(command, groupSettings.ItemLinks);

            groupMailstorages = new RibbonPageGroup() { Text = Common.ResourceManager.GetHeader("Ribbon.Group.Mailstorages"), AllowTextClipping = false, ShowCaptionButton = false };
            groupMailstorages.Visible = Common.ToolBarMenuCommands.EvidenceMailstorages.Count > 0;
            foreach (var command in Common.ToolBarMenuCommands.EvidenceMailstorages)
                AddBtnToControl<RibbonButton>(command, groupMailstorages.ItemLinks);

            groupRegistry = new RibbonPageGroup() { Text = Common.ResourceManager.GetHeader("Ribbon.Group.Registry"), AllowTextClipping = false, ShowCaptionButton = false };
            groupRegistry.Visible = Common.ToolBarMenuCommands.EvidenceRegistry.Count > 0;
            foreach (var command in Common.ToolBarMenuCommands.EvidenceRegistry)
                AddBtnToControl<RibbonButton>(command, groupRegistry.ItemLinks);

            groupFiles = new RibbonPageGroup() { Text = Common.ResourceManager.GetHeader("Ribbon.Group.Files"), AllowTextClipping = false, ShowCaptionButton = false };
            groupFiles.Visible = Common.ToolBarMenuCommands.EvidenceFiles.Count > 0;
            foreach (var command in Common.ToolBarMenuCommands.EvidenceFiles)
                AddBtnToControl<RibbonButton>(command, groupFiles.ItemLinks);

            groupCommnonExport = new RibbonPageGroup() { Text = Common.ResourceManager.GetHeader("Ribbon.Group.CommonExport"), AllowTextClipping = false, ShowCaptionButton = false };
            groupCommnonExport.Visible = Common.ToolBarMenuCommands.ExportCommon.Count > 0;
            foreach (var command in Common.ToolBarMenuCommands.ExportCommon)
                AddBtnToControl<RibbonButton>(command, groupCommnonExport.ItemLinks);

            groupExportNativeFormat = new RibbonPageGroup() { Text = Common.ResourceManager.GetHeader("Ribbon.Group.ExportNativeFormat"), AllowTextClipping = false, ShowCaptionButton = false };
            groupExportNativeFormat.Visible = Common.ToolBarMenuCommands.ExportToNative.Count > 0;
            foreach (var command in Common.ToolBarMenuCommands.ExportToNative)
                AddBtnToControl<RibbonButton>(command, groupExportNativeFormat.ItemLinks);

            groupMailstorageExport = new RibbonPageGroup() { Text = Common.ResourceManager.GetHeader("Ribbon.Group.MailstorageExport"), AllowTextClipping = false, ShowCaptionButton = false };
            groupMailstorageExport.Visible = Common.ToolBarMenuCommands.ExportMailstorage.Count > 0;
            foreach (var command in Common.ToolBarMenuCommands.ExportMailstorage)
                AddBtnToControl<RibbonButton>(command, groupMailstorageExport.ItemLinks);


            groupLogs = new RibbonPageGroup() { Text = Common.ResourceManager.GetHeader("Ribbon.Group.Logs"), AllowTextClipping = false, ShowCaptionButton = false };
            groupLogs.Visible = Common.ToolBarMenuCommands.ToolsLogs.Count > 0;
            foreach (var command in Common.ToolBarMenuCommands.ToolsLogs)
                AddBtnToControl<RibbonButton>(command, groupLogs.ItemLinks);

            groupAdditionalTools = new RibbonPageGroup() { Text = Common.ResourceManager.GetHeader("Ribbon.Group.AdditionalTools"), AllowTextClipping = false, ShowCaptionButton = false };
            groupAdditionalTools.Visible = Common.ToolBarMenuCommands.AdditionalTools.Count > 0;
            foreach (var command in Common.ToolBarMenuCommands.AdditionalTools)
                AddBtnToControl<RibbonButton>(command, groupAdditionalTools.ItemLinks);

            groupLayoutManagement = new RibbonPageGroup() { Text = Common.ResourceManager.GetHeader("Ribbon.Group.LayoutManagement"), AllowTextClipping = false, ShowCaptionButton = false };
            groupLayoutManagement.Visible = Common.ToolBarMenuCommands.LayoutManagement.Count > 0;
            foreach (var command in Common.ToolBarMenuCommands.LayoutManagement)
                AddBtnToControl<RibbonButton>(command, groupLayoutManagement.ItemLinks);

            groupDisplayedData = new RibbonPageGroup() { Text = Common.ResourceManager.GetHeader("Ribbon.Group.DisplayedData"), AllowTextClipping = false, ShowCaptionButton = false };
            // Displayed Data mixes two kinds of button and is visible if either list is non-empty.
            groupDisplayedData.Visible = Common.ToolBarMenuCommands.DisplayedDataButton.Count > 0 || Common.ToolBarMenuCommands.DisplayedDataCheckButton.Count > 0;
            foreach (var command in Common.ToolBarMenuCommands.DisplayedDataButton)
                AddBtnToControl<RibbonButton>(command, groupDisplayedData.ItemLinks);
            // The check buttons are added after all the plain buttons, so in this group every
            // plain button comes first, whatever order the commands are declared in.
            foreach (var command in Common.ToolBarMenuCommands.DisplayedDataCheckButton)
                AddBtnToControl<RibbonCheckButton>(command, groupDisplayedData.ItemLinks);

            // The file viewer commands become RibbonCheckButton items, unlike most groups, so each
            // one keeps a checked state.
            groupFileViewers = new RibbonPageGroup() { Text = Common.ResourceManager.GetHeader("Ribbon.Group.FileViewers"), AllowTextClipping = false, ShowCaptionButton = false };
            groupFileViewers.Visible = Common.ToolBarMenuCommands.FileViewers.Count > 0;
            foreach (var command in Common.ToolBarMenuCommands.FileViewers)
                AddBtnToControl<RibbonCheckButton>(command, groupFileViewers.ItemLinks);

            // The advanced viewer commands also become RibbonCheckButton items, each with its own
            // checked state.
            groupAdvancedViewers = new RibbonPageGroup() { Text = Common.ResourceManager.GetHeader("Ribbon.Group.AdvancedViewers"), AllowTextClipping = false, ShowCaptionButton = false };
            groupAdvancedViewers.Visible = Common.ToolBarMenuCommands.AdvancedViewers.Count > 0;
            foreach (var command in Common.ToolBarMenuCommands.AdvancedViewers)
                AddBtnToControl<RibbonCheckButton>(command, groupAdvancedViewers.ItemLinks);

            groupViewTabs = new RibbonPageGroup() { Text = Common.ResourceManager.GetHeader("Ribbon.Group.ViewTabs"), AllowTextClipping = false, ShowCaptionButton = false };
            groupViewTabs.Visible = Common.ToolBarMenuCommands.ViewTabs.Count > 0;
            foreach (var command in Common.ToolBarMenuCommands.ViewTabs)
                AddBtnToControl<RibbonButton>(command, groupViewTabs.ItemLinks);

            groupAdditionalNavigation = new RibbonPageGroup() { Text = Common.ResourceManager.GetHeader("Ribbon.Group.AdditionalNavigation"), AllowTextClipping = false, ShowCaptionButton = false };
            // Visible is set to false here whatever the command list holds. The check buttons
            // below are still created and the group is still placed on the View page, but this
            // method leaves it hidden.
            groupAdditionalNavigation.Visible = false;
            foreach (var command in Common.ToolBarMenuCommands.AdditionalNavigation)
                AddBtnToControl<RibbonCheckButton>(command, groupAdditionalNavigation.ItemLinks);

            groupHashDatabases = new RibbonPageGroup() { Text = Common.ResourceManager.GetHeader("Ribbon.Group.HashDatabases"), AllowTextClipping = false, ShowCaptionButton = false };
            groupHashDatabases.Visible = Common.ToolBarMenuCommands.HashDatabases.Count > 0;
            foreach (var command in Common.ToolBarMenuCommands.HashDatabases)
                AddBtnToControl<RibbonButton>(command, groupHashDatabases.ItemLinks);

            groupNISTDatabase = new RibbonPageGroup() { Text = Common.ResourceManager.GetHeader("Ribbon.Group.NISTDatabase"), AllowTextClipping = false, ShowCaptionButton = false };
            groupNISTDatabase.Visible = Common.ToolBarMenuCommands.NISTDatabase.Count > 0;
            foreach (var command in Common.ToolBarMenuCommands.NISTDatabase)
                AddBtnToControl<RibbonButton>(command, groupNISTDatabase.ItemLinks);

            groupSelectedDatabase = new RibbonPageGroup() { Text = Common.ResourceManager.GetHeader("Ribbon.Group.SelectedDatabase"), AllowTextClipping = false, ShowCaptionButton = false };
            groupSelectedDatabase.Visible = Common.ToolBarMenuCommands.SelectedDatabase.Count > 0;
            foreach (var command in Common.ToolBarMenuCommands.SelectedDatabase)
                AddBtnToControl<RibbonButton>(command, groupSelectedDatabase.ItemLinks);

            groupHashes = new RibbonPageGroup() { Text = Common.ResourceManager.GetHeader("Ribbon.Group.Hashes"), AllowTextClipping = false, ShowCaptionButton = false };
            groupHashes.Visible = Common.ToolBarMenuCommands.HashesGroup.Count > 0;
            foreach (var command in Common.ToolBarMenuCommands.HashesGroup)
                AddBtnToControl<RibbonButton>(command, groupHashes.ItemLinks);

            groupHashGroups = new RibbonPageGroup() { Text = Common.ResourceManager.GetHeader("Ribbon.Group.HashGroups"), AllowTextClipping = false, ShowCaptionButton = false };
            groupHashGroups.Visible = Common.ToolBarMenuCommands.HashGroup.Count > 0;
            foreach (var command in Common.ToolBarMenuCommands.HashGroup)
                AddBtnToControl<RibbonButton>(command, groupHashGroups.ItemLinks);
            // The remove sub-buttons are appended after the HashGroup buttons. Visibility on the
            // line above counts only HashGroup, so if that list is empty this group stays hidden
            // even when SubButtonsHashesRemove has entries.
            AddButtonsLinkToControl(Common.ToolBarMenuCommands.SubButtonsHashesRemove, groupHashGroups);

            groupLinking = new RibbonPageGroup() { Text = Common.ResourceManager.GetHeader("Ribbon.Group.Linking"), AllowTextClipping = false, ShowCaptionButton = false };
            groupLinking.Visible = Common.ToolBarMenuCommands.Linking.Count > 0;
            foreach (var command in Common.ToolBarMenuCommands.Linking)
                AddBtnToControl<RibbonButton>(command, groupLinking.ItemLinks);

            groupBookmarks = new RibbonPageGroup() { Text = Common.ResourceManager.GetHeader("Ribbon.Group.Bookmarks"), AllowTextClipping = false, ShowCaptionButton = false };
            groupBookmarks.Visible = Common.ToolBarMenuCommands.Bookmarks.Count > 0;
            foreach (var command in Common.ToolBarMenuCommands.Bookmarks)
                AddBtnToControl<RibbonButton>(command, groupBookmarks.ItemLinks);

            groupFolders = new RibbonPageGroup() { Text = Common.ResourceManager.GetHeader("Ribbon.Group.Folders"), AllowTextClipping = false, ShowCaptionButton = false };
            groupFolders.Visible = Common.ToolBarMenuCommands.BookmarksFolders.Count > 0;
            foreach (var command in Common.ToolBarMenuCommands.BookmarksFolders)
                AddBtnToControl<RibbonButton>(command, groupFolders.ItemLinks);

            groupBatchActions = new RibbonPageGroup() { Text = Common.ResourceManager.GetHeader("Ribbon.Group.BatchActions"), AllowTextClipping = false, ShowCaptionButton = false };
            groupBatchActions.Visible = Common.ToolBarMenuCommands.BookmarkBatchActions.Count > 0;
            foreach (var command in Common.ToolBarMenuCommands.BookmarkBatchActions)
                AddBtnToControl<RibbonButton>(command, groupBatchActions.ItemLinks);

            groupFoundData = new RibbonPageGroup() { Text = Common.ResourceManager.GetHeader("Ribbon.Group.FoundData"), AllowTextClipping = false, ShowCaptionButton = false };
            groupFoundData.Visible = Common.ToolBarMenuCommands.FoundData.Count > 0;
            foreach (var command in Common.ToolBarMenuCommands.FoundData)
                AddBtnToControl<RibbonButton>(command, groupFoundData.ItemLinks);

            groupSearchExport = new RibbonPageGroup() { Text = Common.ResourceManager.GetHeader("Ribbon.Group.SearchExport"), AllowTextClipping = false, ShowCaptionButton = false };
            groupSearchExport.Visible = Common.ToolBarMenuCommands.SearchExport.Count > 0;
            foreach (var command in Common.ToolBarMenuCommands.SearchExport)
                AddBtnToControl<RibbonButton>(command, groupSearchExport.ItemLinks);

            groupSearchResults = new RibbonPageGroup() { Text = Common.ResourceManager.GetHeader("Ribbon.Group.SearchResults"), AllowTextClipping = false, ShowCaptionButton = false };
            groupSearchResults.Visible = Common.ToolBarMenuCommands.SearchResults.Count > 0;
            foreach (var command in Common.ToolBarMenuCommands.SearchResults)
                AddBtnToControl<RibbonButton>(command, groupSearchResults.ItemLinks);


            // Header commands are not put in a group. They are linked straight into the ribbon's
            // page header area, in list order, and have no visibility switch of their own.
            foreach (var command in Common.ToolBarMenuCommands.HeaderCommands)
                AddBtnToControl<RibbonButton>(command, ribbonControl.PageHeaderItemLinks);

            // Quick access commands go into the ribbon toolbar's item links, again without a
            // group.
            foreach (var command in Common.ToolBarMenuCommands.QuickAccessCommands)
                AddBtnToControl<RibbonButton>(command, ribbonControl.Toolbar.ItemLinks);

            groupDebug = new RibbonPageGroup() { Text = Common.ResourceManager.GetHeader("Ribbon.Group.Debug"), AllowTextClipping = false, ShowCaptionButton = false };
            // The debug group needs both conditions: at least one debug command, and
            // ConditionalCompilation.Debug() returning true. BuildRibbonMenu runs the same check
            // before it builds the debug page at all.
            groupDebug.Visible = Common.ToolBarMenuCommands.DebugCommands.Count > 0 && CommanderControlLib.Managers.ConditionalCompilation.Debug();
            foreach (var command in Common.ToolBarMenuCommands.DebugCommands)
                AddBtnToControl<RibbonButton>(command, groupDebug.ItemLinks);


        }

        /// <summary>
        /// Applies the custom skin and ribbon look. The controller's default look-and-feel and XP
        /// theme are turned off so that the named skin takes effect, and the controller is then
        /// attached to the ribbon so the ribbon is drawn with that skin.
        /// </summary>
        void SetRibbonStyle() {
            barAndDockingController.LookAndFeel.UseDefaultLookAndFeel = false;
            barAndDockingController.LookAndFeel.UseWindowsXPTheme = false;
            barAndDockingController.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Skin;
            barAndDockingController.LookAndFeel.SkinName = "P2C_Ribbon";



            // Ribbon items are aligned to the top of their row, and the ribbon uses the Office
            // 2010 style.
            ribbonControl.ItemsVertAlign = DevExpress.Utils.VertAlignment.Top;
            ribbonControl.RibbonStyle = RibbonControlStyle.Office2010;
            ribbonControl.Controller = barAndDockingController;
            // The direct cast throws InvalidCastException if Common.ImageKeeper does not implement
            // IImageKeeper. The "p2c" icon becomes the icon of the ribbon customization form.
            ribbonControl.OptionsCustomizationForm.FormIcon = ((dorlafen.Interfaces.Gui.IImageKeeper)Common.ImageKeeper).GetIcon("p2c");

            // The handler is added to the shared default tooltip controller. Each call to this
            // method subscribes it once more, so BuildRibbonMenu should run only once per form.
            defaultToolTipController.DefaultController.BeforeShow += new DevExpress.Utils.ToolTipControllerBeforeShowEventHandler(DefaultController_BeforeShow);

        }

        /// <summary>
        /// Sets up the application button with its caption and a backstage view as its drop-down.
        /// It fills the backstage with items and adds tab commands, plus an activation tab in trial
        /// mode.
        /// </summary>
        void BuildAppMenu() {
            ribbonControl.ApplicationButtonText = Common.ResourceManager.GetHeader("Ribbon.Menu.Caption");
            backstageControl.Style = BackstageViewStyle.Office2013;
            // The backstage control becomes what opens from the application button.
            // BuildRibbonMenu has already linked it back to ribbonControl.
            ribbonControl.ApplicationButtonDropDownControl = backstageControl;

            // One RibbonBackstageItem is made per app menu command, in list order.
            foreach (var command in Common.ToolBarMenuCommands.AppMenuCommands) {
                backstageControl.Items.Add(new RibbonBackstageItem(command));
            }

            // The counter starts at 5 and goes up by one for each tab command, and its value is
            // the second argument of AddTabToControl. For example, three tab commands get 5, 6 and
            // 7, and a trial activation tab then gets 8.
            int i = 5;
            foreach (var command in Common.ToolBarMenuCommands.TabCommands) {
                AddTabToControl(command, i);
                ++i;
            }

            // The activation tab is added only when isTrial is true. It reuses the counter left by
            // the loop, so it always comes after every regular tab command.
            if (isTrial) AddTabToControl(new ActivationTabCommand(), i);
            }

        /// <summary>
        /// Collects the five home groups in display order and hands them to HomePage. The page is
        /// added with a null category, outside both page categories.
        /// </summary>
        void BuildHomePage() {
            var groups = new List<RibbonPageGroup>()
            {
                groupHomeBookmarks,
                groupHomeFolders,
                groupHomeReports,
                groupHomeSearch,
                groupHomeClipboard,
            };

            HomePage homePage = new HomePage(groups);
            AddPageToControl(homePage, null);
        }
        /// <summary>
        /// Wraps the evidence-related groups, in the listed order, into an EvidencePage, which is
        /// added with no page category.
        /// </summary>
        void BuildEvidencePage() {
            List<RibbonPageGroup> groups = new List<RibbonPageGroup>()
            { 
                groupEvidence,
                groupEvidence,
                groupSorting,
                groupSettings,
                groupMailstorages,
                groupRegistry,
                groupFiles
              
            };

            EvidencePage evidPage = new EvidencePage(groups);
            AddPageToControl(evidPage, null);
        }
        /// <summary>
        /// Builds the Export page from the common, native-format and mailstorage export groups. The
        /// page has no category.
        /// </summary>
        void BuildExportPage() {
            List<RibbonPageGroup> groups = new List<RibbonPageGroup>()
            { 
                groupCommnonExport,
                groupExportNativeFormat,
                groupMailstorageExport
            };

            ExportPage expPage = new ExportPage(groups);
            AddPageToControl(expPage, null);
        }
        /// <summary>
        /// Builds the Tools page from the logs and additional-tools groups. The page has no
        /// category.
        /// </summary>
        void BuildToolsPage() {
            List<RibbonPageGroup> groups = new List<RibbonPageGroup>()
            { 
                groupLogs,
                groupAdditionalTools
              
            };

            ToolsPage toolPage = new ToolsPage(groups);
            AddPageToControl(toolPage, null);
        }
        /// <summary>
        /// Builds the View page from six groups, including the Additional Navigation group that
        /// CreateButtonsAndGroups hides. The page has no category.
        /// </summary>
        void BuildViewPage() {
            List<RibbonPageGroup> groups = new List<RibbonPageGroup>()
            { 
                groupLayoutManagement,
                groupDisplayedData,
                groupFileViewers,
                groupAdvancedViewers,
                groupViewTabs,
                groupAdditionalNavigation
              
            };

            ViewPage viewPage = new ViewPage(groups);
            AddPageToControl(viewPage, null);
        }
        /// <summary>
        /// Builds the Hashes page from the six hash-related groups and places it in
        /// pageMetadataCategory. That category was added to the ribbon in BuildRibbonMenu before
        /// this runs.
        /// </summary>
        void BuildHashesPage() {
            List<RibbonPageGroup> groups = new List<RibbonPageGroup>()
            { 
                groupHashDatabases,
                groupNISTDatabase,
                groupSelectedDatabase,
                groupHashes,
                groupHashGroups,
                groupLinking
            };

            HashesPage hashPage = new HashesPage(groups);
            AddPageToControl(hashPage, pageMetadataCategory);
        }
        /// <summary>
        /// The Bookmarks page is the only page here given an explicit caption, looked up under
        /// "Ribbon.Page.Bookmarks.Caption". It goes into pageNavigationCategory.
        /// </summary>
        void BuildBookmarksPage() {
            List<RibbonPageGroup> groups = new List<RibbonPageGroup>()
            { 
                groupBookmarks,
                groupFolders,
                groupBatchActions
            };

            BookmarksPage bookmarksPage = new BookmarksPage(Common.ResourceManager.GetHeader("Ribbon.Page.Bookmarks.Caption"), groups);
            AddPageToControl(bookmarksPage, pageNavigationCategory);
        }
        /// <summary>
        /// Builds the Search page from the found-data, search-export and search-results groups. It
        /// also goes into pageNavigationCategory, next to Bookmarks.
        /// </summary>
        void BuildSearchPage() {
            List<RibbonPageGroup> groups = new List<RibbonPageGroup>()
            { 
                groupFoundData,
                groupSearchExport,
                groupSearchResults
            };

            SearchPage srchPage = new SearchPage(groups);
            AddPageToControl(srchPage, pageNavigationCategory);
        }

        /// <summary>
        /// Puts the single debug group on its own page with no category. BuildRibbonMenu calls this
        /// only when ConditionalCompilation.Debug() is true.
        /// </summary>
        void BuildDebugPage() {
            List<RibbonPageGroup> groups = new List<RibbonPageGroup>()
            { 
                groupDebug
              
            };

            DebugPage debugPage = new DebugPage(groups);
            AddPageToControl(debugPage, null);
        }

        /// <summary>
        /// Assembles the whole ribbon. The order of steps matters: categories are named and
        /// registered first, then the style is set. The groups are created before the app menu and
        /// any page is built, because the page builders read the group fields. Everything between
        /// BeginInit and EndInit is applied to the ribbon as one batch.
        /// </summary>
        void BuildRibbonMenu() {
            // Links the backstage back to the ribbon. BuildAppMenu later makes it the application
            // button's drop-down.
            backstageControl.Ribbon = ribbonControl;

            // Both category captions come from localized resources and are set before the
            // categories are added to the ribbon.
            pageNavigationCategory.Text = Common.ResourceManager.GetHeader("Ribbon.Pagecategory.Navigation.Caption");
            pageMetadataCategory.Text = Common.ResourceManager.GetHeader("Ribbon.Pagecategory.Metadata.Caption");

            // BeginInit starts batch construction so the ribbon does not lay itself out again
            // after every group, page and item is added. EndInit below closes the batch.
            ribbonControl.BeginInit();

            // The two categories are registered before BuildHashesPage, BuildBookmarksPage and
            // BuildSearchPage run, since those methods place their pages in these categories.
            ribbonControl.PageCategories.AddRange(new RibbonPageCategory[] { pageMetadataCategory, pageNavigationCategory });



            // The style and controller are set first, so the items created afterward are built
            // under the ribbon's final look-and-feel.
            SetRibbonStyle();
            // Must come before BuildAppMenu and every Build*Page call. Those methods use the group
            // fields and ribbon links that this method assigns.
            CreateButtonsAndGroups();
            BuildAppMenu();
            // Pages are built in a fixed order: Home, Evidence, Export, Tools, View, then the
            // categorized Hashes, Bookmarks and Search pages. Moving a call changes where its page
            // sits among the others.
            BuildHomePage();
            BuildEvidencePage();
            BuildExportPage();
            BuildToolsPage();
            BuildViewPage();
            BuildHashesPage();
            BuildBookmarksPage();
            BuildSearchPage();
            // The debug page is built only when ConditionalCompilation.Debug() is true. This is
            // the same check that decides whether the debug group is shown.
            if (CommanderControlLib.Managers.ConditionalCompilation.Debug()) {
                BuildDebugPage();
            }

            // Ends the batch started by BeginInit, so the ribbon takes in all the categories,
            // pages and items added since then.
            ribbonControl.EndInit();

            ((BarManager)ribbonControl.Manager).ShowShortcutInScreenTips = true;
            // Records the ribbon's current layout as its default. It runs last, after EndInit and
            // the shortcut screen tip setting, so the default holds every page, group and item
            // built above.
            ribbonControl.SetCurrentLayoutAsDefault();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using CommanderControlLib;
using CommanderControlLib.NodeControls.SelectProcessors;
using CommanderControlLib.ToolBarButtonsObjects;
using P2CModel.NodesLogic;
using Xunit;

namespace Security.Tests.CommanderControlLib
{
    /// <summary>
    /// The ribbon commands of the main window's search, export, content analysis, Save As, clipboard
    /// and tab handlers, taken from the groups the main window builds its ribbon from and clicked.
    /// </summary>
    public class RibbonCommandsTests
    {
        private static BaseCommand Command(Func<global::CommanderControlLib.Managers.ToolBarMenuCommands, List<BaseCommand>> group, string name)
        {
            StartedModel.Get();
            if (Common.ToolBarMenuCommands == null)
                Common.InitToolbarMenuCommand();
            return group(Common.ToolBarMenuCommands).Single(c => c.GetType().Name == name);
        }

        /// <summary>Clicks the command while handler listens on the main window's side; true when it was raised.</summary>
        private static bool Raises(BaseCommand command, Action<EventHandler> add, Action<EventHandler> remove)
        {
            bool raised = false;
            EventHandler handler = delegate { raised = true; };
            add(handler);
            try { command.ClickFunction(null, EventArgs.Empty); }
            finally { remove(handler); }
            return raised;
        }

        private class AnyNode : RealProxy
        {
            public AnyNode() : base(typeof(INode)) { }

            public override IMessage Invoke(IMessage msg)
            {
                return new ReturnMessage(null, null, 0, ((IMethodCallMessage)msg).LogicalCallContext, (IMethodCallMessage)msg);
            }
        }

        [Fact]
        public void SearchKeywordSearchAndSearchWizardFollowTheMainWindowsChecksAndRaiseItsHandlers()
        {
            var em = Common.ExplorerManager;
            BaseCommand search = Command(c => c.HomeSearch, "SearchCommand");
            BaseCommand keyword = Command(c => c.HomeSearch, "KeywordSearchCommand");
            BaseCommand wizard = Command(c => c.HomeSearch, "SearchWizardCommand");

            em.OnSearchEnable(true);
            em.OnKeywordSearchEnable(false);
            Assert.True(search.Enabled);
            Assert.False(keyword.Enabled);
            Assert.True(wizard.Enabled);

            Assert.True(Raises(search, h => em.StartSearchClick += h, h => em.StartSearchClick -= h));
            Assert.True(Raises(keyword, h => em.StartKeywordSearchClick += h, h => em.StartKeywordSearchClick -= h));
            Assert.True(Raises(wizard, h => em.SearchWizardClick += h, h => em.SearchWizardClick -= h));
        }

        [Fact]
        public void ContentAnalysisAndExportsRaiseTheMainWindowsHandlersForTheSelection()
        {
            var em = Common.ExplorerManager;
            BaseCommand analysis = Command(c => c.EvidenceContentAnalysis, "ContentAnalysisCommand");
            BaseCommand export = Command(c => c.ExportCommon, "ExportCommand");
            BaseCommand exportChecked = Command(c => c.ExportCommon, "ExportCheckedFilesCommand");

            em.OnIndexingEnable(true);
            em.OnExportCheckedEnable(true);
            Assert.True(analysis.Enabled);
            Assert.True(exportChecked.Enabled);
            Assert.True(Raises(analysis, h => em.IndexingClick += h, h => em.IndexingClick -= h));
            Assert.True(Raises(exportChecked, h => em.ExportCheckedClick += h, h => em.ExportCheckedClick -= h));

            // Export acts on a selection: nothing selected, nothing raised.
            em.OnNodeSelected(null);
            Assert.False(export.Enabled);
            Assert.False(Raises(export, h => em.ExportClick += h, h => em.ExportClick -= h));
            em.OnNodeSelected((INode)new AnyNode().GetTransparentProxy());
            Assert.True(export.Enabled);
            Assert.True(Raises(export, h => em.ExportClick += h, h => em.ExportClick -= h));
        }

        [Fact]
        public void SaveAndSaveAsHandTheirCaseActionsToTheMainWindow()
        {
            var actions = new List<CaseAction>();
            ApplicationMenuCommandClickDelegate handler = a => actions.Add(a);
            Common.ExplorerManager.ApplicationMenuCommandClick += handler;
            try
            {
                Command(c => c.AppMenuCommands, "SaveCommand").ClickFunction(null, EventArgs.Empty);
                Command(c => c.AppMenuCommands, "SaveAsCommand").ClickFunction(null, EventArgs.Empty);
            }
            finally { Common.ExplorerManager.ApplicationMenuCommandClick -= handler; }
            Assert.Equal(new List<CaseAction> { CaseAction.Save, CaseAction.SaveAs }, actions);
        }

        [Fact]
        public void AfterACaseClosesTheMenuStillCreatesOpensAndExits()
        {
            var em = Common.ExplorerManager;
            BaseCommand open = Command(c => c.AppMenuCommands, "OpenCaseCommand");
            BaseCommand close = Command(c => c.AppMenuCommands, "CloseCaseCommand");

            em.OnActiveCaseClosingGUI(null);
            em.OnActiveCaseChangedGUI(null);
            Assert.True(open.Enabled && Command(c => c.AppMenuCommands, "CreateNewCaseCommand").Enabled && Command(c => c.AppMenuCommands, "ExitCommand").Enabled);
            Assert.False(close.Enabled);
        }

        [Fact]
        public void CopyAndSelectAllReachTheFocusedViewerOnly()
        {
            var em = Common.ExplorerManager;
            BaseCommand copy = Command(c => c.HomeClipboard, "CopyCommand");
            BaseCommand selectAll = Command(c => c.HomeClipboard, "SelectAllCommand");

            em.OnViewerFocusChange(SelectViewerMenu.Text, true, null);
            Assert.True(copy.Enabled && selectAll.Enabled);
            Assert.True(Raises(copy, h => em.ViewerCopyClick += new ViewerClickDelegate(h), h => em.ViewerCopyClick -= new ViewerClickDelegate(h)));
            Assert.True(Raises(selectAll, h => em.ViewerSelectAllClick += new ViewerClickDelegate(h), h => em.ViewerSelectAllClick -= new ViewerClickDelegate(h)));

            em.OnViewerFocusChange(SelectViewerMenu.Text, false, null);
            Assert.False(copy.Enabled || selectAll.Enabled);
        }

        [Fact]
        public void OpenedTabsListsTheTabsWhileAnyIsOpen()
        {
            var em = Common.ExplorerManager;
            BaseCommand tabs = Command(c => c.ViewTabs, "OpenedTabsCommand");

            em.OnViewTabsEnable(true);
            Assert.True(tabs.Enabled);
            Assert.True(Raises(tabs, h => em.OpenedTabsCommand += new TabCommandDelegate(h), h => em.OpenedTabsCommand -= new TabCommandDelegate(h)));
            em.OnViewTabsEnable(false);
            Assert.False(tabs.Enabled);
        }
    }
}

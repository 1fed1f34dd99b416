using System;
using System.Linq;
using System.Reflection;
using CommanderControlLib.Controls;
using CommanderControlLib.Managers;
using CommanderControlLib.ToolBarButtonsObjects;
using DevExpress.XtraBars.Ribbon;
using Security.Tests.CommanderControlLib;
using Xunit;

namespace Security.Tests.P2CGui
{
    /// <summary>
    /// The View page's viewer check buttons, from the lists the main window builds its ribbon from,
    /// clicked on the main window as it is built and hooked.
    /// </summary>
    public class ViewerButtonsTests
    {
        [Fact]
        public void TheBookmarksPaneButtonShowsAndHidesItsPanelAndIsCheckedWhileItShows()
        {
            StartedModel.Get().InitTaskPool(1);
            if (global::CommanderControlLib.Common.ToolBarMenuCommands == null)
                global::CommanderControlLib.Common.InitToolbarMenuCommand();
            var constructor = new global::P2CGui.Constructor.Constructor(new RibbonForm(), null);
            Type type = constructor.GetType();
            constructor.Build();
            type.GetMethod("Hook", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(constructor, null);
            try
            {
                var dock = (DockPanelManager)type.GetField("dockPanelManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(constructor);
                var panel = (IDockPanel)type.GetField("treeViewBookmarks", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(constructor);
                string caption = global::P2CModel.Model.Model.MainModel.ResourceManager.GetHeader("Ribbon.Button.BookmarksPane");
                BaseCommand bookmarks = global::CommanderControlLib.Common.ToolBarMenuCommands.DisplayedDataCheckButton.Single(c => c.Text == caption);

                bookmarks.ClickFunction(null, EventArgs.Empty);
                Assert.True(dock.IsVisible(panel.PanelId));
                Assert.True(bookmarks.CheckState);

                bookmarks.ClickFunction(null, EventArgs.Empty);
                Assert.False(dock.IsVisible(panel.PanelId));
                Assert.False(bookmarks.CheckState);
            }
            finally
            {
                type.GetMethod("Unhook", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(constructor, null);
            }
        }
    }
}

/*
 * Base for ribbon commands that act on the search results tree. It listens for viewer focus
 * changes from Common.ExplorerManager. When the search results control gains focus, it keeps the
 * passed options, hooks the tree's SelectedIndexChanged, and at once calls
 * OnTreeViewResultsItemClick so the subclass can refresh its state. When that control loses focus,
 * it unhooks, clears the options and disables the command. A button click hands the current
 * options to OnBtnClick, and they are null while no focus-in is pending.
 */
using System;
using DevExpress.XtraBars.Ribbon;
using CommanderControlLib.Controls.Search;
using CommanderControlLib.NodeControls.SelectProcessors;
using GlacialComponents.Controls.GlacialTreeList;
using System.Windows.Forms;
using CommanderControlLib.NodeControls;
using P2CTypes;

namespace CommanderControlLib.ToolBarButtonsObjects
{
    public abstract class SearchSelectionCommand : BaseCommand
    {
        /// <summary>
        /// Both shorter constructors default the style to RibbonItemStyles.Large; the
        /// three-argument one also defaults needShowInContextMenu to true.
        /// </summary>
        public SearchSelectionCommand(string caption, string imagePath, bool btnState, bool needShowInContextMenu) :
            this(caption, imagePath, btnState, needShowInContextMenu, RibbonItemStyles.Large)
        {
        }

        public SearchSelectionCommand(string caption, string imagePath, bool btnState) :
            this(caption, imagePath, btnState, true, RibbonItemStyles.Large)
        {
        }

        public SearchSelectionCommand(string caption, string imagePath, bool btnState, bool needShowInContextMenu, RibbonItemStyles style) :
            base(caption, imagePath, btnState, needShowInContextMenu, style)
        {
            Common.ExplorerManager.ViewerFocusChange += new ViewerFocusChangeDelegate(this.OnFocusChange);
        }

        protected abstract void OnTreeViewResultsItemClick(SearchResultsCommandOptions searchResultsCommandOptions);

        protected abstract void OnBtnClick(SearchResultsCommandOptions searchResultsCommandOptions);

        protected override void OnBtn_Click(object sender, EventArgs e)
        {
            OnBtnClick(this.searchResultsCommandOptions);
        }

        private void OnTreeViewResults_ItemClick(object sender, EventArgs e)
        {
            OnTreeViewResultsItemClick(this.searchResultsCommandOptions);
        }

        private SearchResultsCommandOptions searchResultsCommandOptions;

        private void OnFocusChange(SelectViewerMenu viewer, bool isFocused, object obj)
        {
            try
            {
                if (viewer == SelectViewerMenu.SearchResultsControl)
                {
                    if (isFocused)
                    {
                        // The cast expects obj to be SearchResultsCommandOptions whenever the
                        // viewer is SearchResultsControl; any exception is routed to
                        // OnProcessException below.
                        searchResultsCommandOptions = (SearchResultsCommandOptions)obj;
                        searchResultsCommandOptions.TreeViewResults.SelectedIndexChanged += OnTreeViewResults_ItemClick;
                        OnTreeViewResultsItemClick(searchResultsCommandOptions);
                    }
                    else
                    {
                        // Unhooking before the field is cleared keeps selection changes in the
                        // unfocused tree from reaching the subclass with null options.
                        searchResultsCommandOptions.TreeViewResults.SelectedIndexChanged -= OnTreeViewResults_ItemClick;
                        searchResultsCommandOptions = null;
                        this.Enabled = this.NeedShowInContextMenu = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }            
        }

    }
}

/*
 * Bookmarks the page of search results now shown. A click builds a link from the search
 * processor's id, the current page number and the number of items per page, then fills
 * AddBookmarkForm with that link and a search-result source label. On OK it adds an HTTP-string
 * bookmark to the folder picked in the form. The command is offered only while exactly one result
 * node is selected.
 */
using System;
using System.Collections.Generic;
using CommanderControlLib.Controls.Search;
using CommanderControlLib.Forms;
using GlacialComponents.Controls.GlacialTreeList;
using UtilsLib.Generic;

namespace CommanderControlLib.ToolBarButtonsObjects.ToolBarSearchPage
{
    public class SearchAddBookmarkToSearchCommand : SearchSelectionCommand
    {
        private static string btnHeaderText = "Ribbon.Button.AddBookmarksSearchResult";
        private static string btnImage = "Ribbon.SearchPage.addBookmarksSearchResult.png";

        public SearchAddBookmarkToSearchCommand()
            : base(btnHeaderText, btnImage, false)
        {
        }

        protected override void OnBtnClick(SearchResultsCommandOptions searchResultsCommandOptions)
        {
            // With no processor, or with an id of -1, no link can be built, so the click returns
            // before any form is shown.
            if (searchResultsCommandOptions.SearchProcessor == null)
                return;

            if (searchResultsCommandOptions.SearchProcessor.Id == -1)
            {
                return;
            }

            try
            {
                ObjectRef<string> data = new ObjectRef<string>("");
                ObjectRef<P2CModel.Tasks.Helpers.SearchResultData> searchResultData = new ObjectRef<P2CModel.Tasks.Helpers.SearchResultData>(null);
                

                // The prefix is placeholder {3} yet comes first in the text. Example: prefix P, id
                // 7, page 2 and 50 items give P*search&id=7&page=2&items=50.
                string url = string.Format("{3}*search&id={0}&page={1}&items={2}", 
                    searchResultsCommandOptions.SearchProcessor.Id
                    , searchResultsCommandOptions.CurrentPageNumber
                    , searchResultsCommandOptions.ItemsOnPage
                    , P2CModel.ProjectsDefinition.p2c_prefics);

               
                if (url != null)               
                {
                    using (AddBookmarkForm addBookmarkForm = new AddBookmarkForm())
                    {
                        addBookmarkForm.URL = url;
                        addBookmarkForm.Data = data.Value;
                        addBookmarkForm.Source = Common.ResourceManager.GetHeader("Bookmark.SourceSearchResult");
                        if (searchResultData.Value != null)
                        {
                            addBookmarkForm.BookmarkName = searchResultData.Value.Name;
                        }

                        if (addBookmarkForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            // A selected node that is not a bookmark folder makes this cast throw,
                            // and the catch below reports it.
                            P2CModel.Nodes.BookmarkFolderNode addToNode = (P2CModel.Nodes.BookmarkFolderNode)addBookmarkForm.SelectedNode;
                            // Description, data, source and link are read back from the form, so
                            // the user's edits are kept. The key pair list is always empty here.
                            addToNode.AddBookmark(addBookmarkForm.BookmarkName, addBookmarkForm.URL, addBookmarkForm.Description,
                                addBookmarkForm.Data, addBookmarkForm.Source, dorlafen.Interfaces.CaseDB.Bookmark.BookmarkDataType.DATA_TYPE_HTTP_STRING,
                                new List<dorlafen.Interfaces.CaseDB.KeyPair>());            
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        protected override void OnTreeViewResultsItemClick(SearchResultsCommandOptions searchResultsCommandOptions)
        {
            try
            {
                Enabled = NeedShowInContextMenu = searchResultsCommandOptions != null && searchResultsCommandOptions.TreeViewResults != null &&
                            searchResultsCommandOptions.TreeViewResults.SelectedNodes.Count == 1;
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }
    }
}

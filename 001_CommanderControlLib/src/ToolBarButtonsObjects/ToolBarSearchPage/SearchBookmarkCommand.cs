/*
 * Bookmarks each selected search result node as its own entry in one folder. A click collects a
 * link for every selected node that yields one, keeping the first node for each distinct link. It
 * shows all links, one per line, in AddBookmarkForm with link editing turned off. On OK, each
 * distinct link becomes a bookmark named from the form's name and its owning search result, typed
 * with that result's Type. BuildURLFromTreeNode supplies the links, and GetNodeData supplies the
 * text and result data by climbing to the top of the node's tree.
 */
using System;
using System.Collections.Generic;
using CommanderControlLib.Controls.Search;
using GlacialComponents.Controls.GlacialTreeList;
using CommanderControlLib.Controls.Search.Nodes;
using CommanderControlLib.Forms;
using dorlafen.Interfaces.CaseDB;
using System.Text;
using P2CModel.Tasks.Helpers;
using UtilsLib.Generic;


namespace CommanderControlLib.ToolBarButtonsObjects.ToolBarSearchPage
{
    public class SearchBookmarkCommand : SearchSelectionCommand
    {
        private static string btnHeaderText = "Ribbon.Button.BookmarksFounddata";
        private static string btnImage = "Ribbon.SearchPage.bookmarksFounddata.png";

        public SearchBookmarkCommand()
            : base(btnHeaderText, btnImage, false)
        {
        }

        protected override void OnBtnClick(SearchResultsCommandOptions searchResultsCommandOptions)
        {
            try
            {
                Dictionary<string, GTLTreeNode> urls = new Dictionary<string, GTLTreeNode>();
                StringBuilder urlSetBuilder = new StringBuilder();
                foreach (GTLTreeNode selectedNode in searchResultsCommandOptions.TreeViewResults.SelectedNodes)
                {
                    string url = BuildURLFromTreeNode(selectedNode);
                    // Nodes that yield no link are left out. A link already collected stays tied
                    // to the node that produced it first.
                    if (url == null)
                        continue;

                    if (!urls.ContainsKey(url))
                    {
                        urlSetBuilder.AppendLine(url);
                        urls.Add(url,selectedNode);
                    }
                }

                using (AddBookmarkForm addBookmarkForm = new AddBookmarkForm())
                {
                    addBookmarkForm.URL = urlSetBuilder.ToString();
                    // The default name counts every selected node, including those skipped above
                    // for having no link or a repeated one.
                    addBookmarkForm.BookmarkName = string.Format(Common.ResourceManager.GetHeader("Bookmarks.MultipleSearchResults"), searchResultsCommandOptions.TreeViewResults.SelectedNodes.Count); 
                    addBookmarkForm.Data = Common.ResourceManager.GetHeader("Bookmarks.MultipleSelection");
                    addBookmarkForm.Source = Common.ResourceManager.GetHeader("Bookmark.SourceSearchResult");
                    addBookmarkForm.UrlInputDisabled = true;
                    if (addBookmarkForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {                        
                        P2CModel.Nodes.BookmarkFolderNode addToNode = (P2CModel.Nodes.BookmarkFolderNode)addBookmarkForm.SelectedNode;

                        foreach (KeyValuePair<string, GTLTreeNode> nodeEntry in urls)
                        {
                            // Each bookmark gets fresh holders, so one node's data cannot carry
                            // over into the next.
                            ObjectRef<string> data = new ObjectRef<string>("");
                            ObjectRef<P2CModel.Tasks.Helpers.SearchResultData> searchResultData = new ObjectRef<P2CModel.Tasks.Helpers.SearchResultData>(null);

                            GetNodeData(nodeEntry.Value, data, searchResultData);

                            StringBuilder bookmarkNameBuilder = new StringBuilder();												
							bookmarkNameBuilder.Append(addBookmarkForm.BookmarkName);
                            bookmarkNameBuilder.Append("(");
                            // The form's name is followed by the result name in brackets, or by
                            // the link when the result name is empty. Example: form name Results,
                            // an empty result name and link abc give Results(abc).
                            bookmarkNameBuilder.Append(searchResultData.Value.Name.Length > 0 ? searchResultData.Value.Name : nodeEntry.Key);
                            bookmarkNameBuilder.Append(")");
                            addToNode.AddBookmark(bookmarkNameBuilder.ToString(), 
                                                  nodeEntry.Key,
                                                  addBookmarkForm.Description,
                                                  (string)data,
                                                  addBookmarkForm.Source,
                                                  searchResultData.Value.Type);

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
                // Enabled for any non-empty selection, since the click handles each selected node.
                Enabled = NeedShowInContextMenu = searchResultsCommandOptions != null && searchResultsCommandOptions.TreeViewResults != null &&
                            searchResultsCommandOptions.TreeViewResults.SelectedNodes.Count > 0;
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        /// <summary>
        /// Derives a link from the three node kinds that carry one and returns null for all others.
        /// A result node gives its data's Url, and a sub-link node gives its SubUrl as is.
        /// </summary>
        private string BuildURLFromTreeNode(GTLTreeNode selectedNode)
        {
            string url = null;
            if (selectedNode is SearchResultTreeNode)
            {
                SearchResultTreeNode searchResultTreeNode = (SearchResultTreeNode)selectedNode;
                url = searchResultTreeNode.Data.Url;
            }
            else if (selectedNode is SubUrlTreeNode)
            {
                SubUrlTreeNode subUrlTreeNode = (SubUrlTreeNode)selectedNode;
                url = subUrlTreeNode.SubUrl;
            }
            else if (selectedNode is PositionTreeNode)
            {
                PositionTreeNode positionTreeNode = (PositionTreeNode)selectedNode;                
                StringBuilder urlBuilder = new StringBuilder(positionTreeNode.SubUrlData.SubUrl);
                // A position node adds its offset and length as query parameters, joined with & if
                // the sub-link already has a query and with ? otherwise. Example: SubUrl a?x=1,
                // position 10, length 4 and stream s give a?x=1&start=10&len=4&stream=s.
                if (positionTreeNode.SubUrlData.SubUrl.Contains("?"))
                    urlBuilder.Append("&");
                else
                    urlBuilder.Append("?");			    
                urlBuilder.Append("start=");
                urlBuilder.Append(positionTreeNode.SearchPosition.Position.ToString());
                urlBuilder.Append("&len=");
                urlBuilder.Append(positionTreeNode.SearchPosition.Length.ToString());

                // The stream parameter is added only for a non-null, non-empty stream name.
                if (positionTreeNode.SubUrlData.StreamName != null && positionTreeNode.SubUrlData.StreamName != "")
                {
                    urlBuilder.Append("&stream=");
                    urlBuilder.Append(positionTreeNode.SubUrlData.StreamName);
                }

                url = urlBuilder.ToString();			    
            }

            return url;
        }

        /// <summary>
        /// Fills only the holders that are non-null. nodeData gets the node's own text.
        /// searchResultData gets the data of the topmost ancestor, but only when that root is a
        /// SearchResultTreeNode; otherwise it keeps its value.
        /// </summary>
        private void GetNodeData(GTLTreeNode selectedNode, ObjectRef<string> nodeData, ObjectRef<P2CModel.Tasks.Helpers.SearchResultData> searchResultData)
        {
            if (nodeData != null)
                nodeData.Value = selectedNode.Text;
            
            if (searchResultData != null)
            {
                GTLTreeNode currentNode = selectedNode;
                while (currentNode.ParentNode != null)
                {
                    currentNode = currentNode.ParentNode;
                }
                if (currentNode is SearchResultTreeNode)
                {
                   searchResultData.Value = ((SearchResultTreeNode)currentNode).Data;
                }
            }
        }
	}
}

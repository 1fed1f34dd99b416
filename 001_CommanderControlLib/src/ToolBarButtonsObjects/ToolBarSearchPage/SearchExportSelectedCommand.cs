/*
 * Exports the search results that own the selected nodes. For each selected node the code climbs
 * to the nearest SearchResultTreeNode, the node itself or an ancestor. It adds that result once
 * for each run of consecutive selections under it, then filters by a fixed local prefix list and
 * by ProjectsDefinition.NotExportedStorageTypes. A click exports copies that hold only Url, Id and
 * Type. Enabling repeats the same walk over the original data objects on every tree click to check
 * that something exportable is selected.
 */
using System;
using System.Collections.Generic;
using P2CModel.Tasks.Helpers;
using CommanderControlLib.Controls.Search;
using GlacialComponents.Controls.GlacialTreeList;
using CommanderControlLib.Controls.Search.Nodes;


namespace CommanderControlLib.ToolBarButtonsObjects.ToolBarSearchPage
{
    public class SearchExportSelectedCommand : SearchSelectionCommand
    {
        private static string btnHeaderText = "Ribbon.Button.ExportSelected";
        private static string btnImage = "Ribbon.SearchPage.exportSelected.png";

        public SearchExportSelectedCommand()
            : base(btnHeaderText, btnImage, false)
        {
        }

        protected override void OnBtnClick(SearchResultsCommandOptions searchResultsCommandOptions)
        {
            try
            {
                Common.ExplorerManager.OnExportSearchResults(GetExportableSelectedData(searchResultsCommandOptions));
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
                // Outside trial mode, enabled only when at least one selected node resolves to a
                // result that passes the export filters. The whole selection is walked on every
                // click.
                Enabled = NeedShowInContextMenu = searchResultsCommandOptions != null && searchResultsCommandOptions.TreeViewResults != null &&
                            !IsTrial && AreSelectedNodes(searchResultsCommandOptions);
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        List<P2CModel.Tasks.Helpers.SearchResultData> GetExportableSelectedData(SearchResultsCommandOptions searchResultsCommandOptions)
        {
	                SearchResultTreeNode previousSearchResult = null;
					List<P2CModel.Tasks.Helpers.SearchResultData> exportResultsData = new List<P2CModel.Tasks.Helpers.SearchResultData>();
					
					foreach (GTLTreeNode selectedNode in searchResultsCommandOptions.TreeViewResults.SelectedNodes)
					{
						GTLTreeNode findSearchNode = selectedNode;
						SearchResultTreeNode searchNode = findSearchNode as SearchResultTreeNode;
						// Climbs from the selected node until a result node is found. A node with
						// no such ancestor is ignored.
						while (searchNode == null)
						{
							findSearchNode = findSearchNode.ParentNode;
							if (findSearchNode == null)
                            {
							    break;
                            }
                            searchNode = findSearchNode as SearchResultTreeNode;
						}

						if (searchNode != null) {
						    // Only the last added result is compared, so repeats are removed only
						    // when adjacent in selection order. Example: selections A1, A2, B1, A3
						    // under results A, B, A give three entries: A, B, A.
						    if (previousSearchResult == null || previousSearchResult != searchNode)
                            {
                                // A new object carrying just Url, Id and Type is exported, not the
                                // node's own data.
                                var searchResult = new P2CModel.Tasks.Helpers.SearchResultData();
                                searchResult.Url = searchNode.Data.Url;
                                searchResult.Id = searchNode.Data.Id;
                                searchResult.Type = searchNode.Data.Type;
                                exportResultsData.Add(searchResult);
                                previousSearchResult = searchNode;
                            }
						}
					}
				
                return FilterExportableData(exportResultsData);
            
        }

        private static List<P2CModel.Tasks.Helpers.SearchResultData> FilterExportableData(
            List<P2CModel.Tasks.Helpers.SearchResultData> inputResults)
        {
            List<P2CModel.Tasks.Helpers.SearchResultData> notFilteredData = new List<P2CModel.Tasks.Helpers.SearchResultData>();

            foreach (P2CModel.Tasks.Helpers.SearchResultData data in inputResults)
            {
                if (!IsSkipExport(data.Type) && IsExportableItem(data))                    
                {
                    notFilteredData.Add(data);
                }
            }
            return notFilteredData;
        }

        /// <summary>
        /// This prefix list belongs to this command alone. The export-all command reads its
        /// prefixes from ProjectsDefinition.SkipExportPrefixes instead.
        /// </summary>
        private static string[] skipExportPrefixes =
        {
            "chat/",
            "Registry/",
            "Chrome/",
            "Firefox/Places/",
            "ie_cache/",
        };

        /// <summary>
        /// Null or empty types are never skipped. Otherwise a type is skipped when it starts with
        /// one of the prefixes above, for example Chrome/History.
        /// </summary>
        private static bool IsSkipExport(string type)
        {
            if (string.IsNullOrEmpty(type))
                return false;

            foreach (string skipPrefix in skipExportPrefixes)
            {
                if (type.StartsWith(skipPrefix))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A null type passes. A type ending with any non-exported storage type name is rejected.
        /// </summary>
        private static bool IsExportableItem(P2CModel.Tasks.Helpers.SearchResultData data)
        {
            foreach (string exclusionName in P2CModel.ProjectsDefinition.NotExportedStorageTypes)
            {
                if (data.Type != null && data.Type.EndsWith(exclusionName))
                    return false;
            }
            return true;
        }

        private bool AreSelectedNodes(SearchResultsCommandOptions searchResultsCommandOptions)
        {
            // Counts what GetSelectedData returns after filtering; a count of zero disables the
            // command.
            List<P2CModel.Tasks.Helpers.SearchResultData> selectedNodes = GetSelectedData(searchResultsCommandOptions);
            return  selectedNodes != null && selectedNodes.Count > 0;
        }

        /// <summary>
        /// Uses the same climb and adjacent-repeat rule as GetExportableSelectedData, but adds each
        /// result node's own Data object instead of a copy.
        /// </summary>
        List<P2CModel.Tasks.Helpers.SearchResultData> GetSelectedData(SearchResultsCommandOptions searchResultsCommandOptions)
        {
            SearchResultTreeNode previousSearchResult = null;
            List<P2CModel.Tasks.Helpers.SearchResultData> exportResultsData = new List<P2CModel.Tasks.Helpers.SearchResultData>();

            foreach (GTLTreeNode selectedNode in searchResultsCommandOptions.TreeViewResults.SelectedNodes)
            {
                GTLTreeNode findSearchNode = selectedNode;
                SearchResultTreeNode searchNode = findSearchNode as SearchResultTreeNode;
                while (searchNode == null)
                {
                    findSearchNode = findSearchNode.ParentNode;
                    if (findSearchNode == null)
                        break;
                    searchNode = findSearchNode as SearchResultTreeNode;
                }

                if (searchNode != null)
                {
                    if (previousSearchResult == null || previousSearchResult != searchNode)
                    {
                        exportResultsData.Add(searchNode.Data);
                        previousSearchResult = searchNode;
                    }
                }
            }
            return FilterExportableData(exportResultsData);
        }
    }
}

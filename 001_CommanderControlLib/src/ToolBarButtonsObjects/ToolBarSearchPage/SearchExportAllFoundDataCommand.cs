/*
 * Exports every result of the current search, not only the selection. A click reads the search id
 * and queues the work on the thread pool, so loading all results does not hold the UI thread. The
 * worker loads them with SearchHelper.GetAllResults and drops those whose type starts with a skip
 * prefix or ends with a non-exported storage type name, both from ProjectsDefinition. It hands the
 * rest to the explorer manager for export. The command is offered only outside trial mode and
 * while the results tree has at least one node.
 */
using System;
using System.Collections.Generic;
using P2CModel.Tasks.Helpers;
using System.Threading;
using dorlafen.Interfaces;
using CommanderControlLib.Controls.Search;
using CommanderControlLib.Controls.Search.Nodes;
using CommanderControlLib.Forms;


namespace CommanderControlLib.ToolBarButtonsObjects.ToolBarSearchPage
{
    public class SearchExportAllFoundDataCommand : SearchSelectionCommand
    {
        private static string btnHeaderText = "Ribbon.Button.ExportAllFoundData";
        private static string btnImage = "Ribbon.SearchPage.exportAllFoundData.png";
        

        public SearchExportAllFoundDataCommand() : base(btnHeaderText,btnImage,false)
        {
        }

        protected override void OnBtnClick(SearchResultsCommandOptions searchResultsCommandOptions)
        {
            try
            {
                // Read on the calling thread, so the worker uses a plain int rather than the
                // options object.
                int searchId = searchResultsCommandOptions.SearchProcessor.Id;
                WaitCallback waitCallback = delegate(object arg)
                                                {
                                                    try
                                                    {
                                                        IEnumerable<SearchResultData> inputResults = SearchHelper.GetAllResults(searchId);
                                                        IEnumerable<SearchResultData> filteredData 
                                                            = FilterExportableData((List<SearchResultData>)inputResults);
                                                        Common.ExplorerManager.OnExportSearchResults(filteredData);
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        // Errors are caught inside the worker because an
                                                        // unhandled exception on a thread-pool thread ends
                                                        // the process. The outer catch sees only failures
                                                        // that happen before queuing.
                                                        Common.ExplorerManager.OnProcessException(ex);
                                                    }
                };

                ThreadPool.QueueUserWorkItem(waitCallback);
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
                Enabled = NeedShowInContextMenu = !IsTrial && searchResultsCommandOptions != null && searchResultsCommandOptions.TreeViewResults != null &&
                            searchResultsCommandOptions.TreeViewResults.Nodes.Count > 0;
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        /// <summary>
        /// Keeps, in input order, only items whose type passes both checks.
        /// </summary>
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
        /// Null or empty types are never skipped. Example: with prefix chat/, the type chat/abc is
        /// skipped but abc/chat/ is not, since only the start is compared.
        /// </summary>
        private static bool IsSkipExport(string type)
        {
            if (string.IsNullOrEmpty(type))
                return false;

            foreach (string skipPrefix in P2CModel.ProjectsDefinition.SkipExportPrefixes)
            {
                if (type.StartsWith(skipPrefix))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Rejects an item whose type ends with any listed storage type name.
        /// </summary>
        private static bool IsExportableItem(P2CModel.Tasks.Helpers.SearchResultData data)
        {
            foreach(string exclusionName in P2CModel.ProjectsDefinition.NotExportedStorageTypes)
            {
                // A null Type is never excluded here. Only the prefix check above guards against an empty
                // type.
                if(data.Type != null && data.Type.EndsWith(exclusionName))
                    return false;
            }
            return true;           
        }
    }
}

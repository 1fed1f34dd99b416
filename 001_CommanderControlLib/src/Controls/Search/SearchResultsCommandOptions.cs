/*
 * Groups a results tree list, a search processor, the used parameter types, an email export flag
 * and paging values into one mutable holder whose constructor fills every property.
 */
using System;
using System.Collections.Generic;
using GlacialComponents.Controls.GlacialTreeList;
using P2CModel.Tasks.Helpers;

namespace CommanderControlLib.Controls.Search
{
    public class SearchResultsCommandOptions
    {
        /// <summary>
        /// Stores arguments unchecked, so nulls and zero or negative paging values pass through.
        /// </summary>
        public SearchResultsCommandOptions(GlacialTreeList treeview, ISearchProcessor searchProcessor, List<Type> usedSearchParamsTypes, bool emailExportEnabled, int currentPage, int itemsOnPage)
        {
            TreeViewResults = treeview;
            SearchProcessor = searchProcessor;
            UsedSearchParamsTypes = usedSearchParamsTypes;
            EmailExportEnabled = emailExportEnabled;
            CurrentPageNumber = currentPage;
            ItemsOnPage = itemsOnPage;
        }

        public GlacialTreeList TreeViewResults { get; set; }
        public ISearchProcessor SearchProcessor { get; set; }
        /// <summary>
        /// Keeps the caller's list itself, not a copy.
        /// </summary>
        public List<Type> UsedSearchParamsTypes { get; set; }
        public bool EmailExportEnabled { get; set; }
        public int CurrentPageNumber { get; set; }
        public int ItemsOnPage { get; set; }
    }
}

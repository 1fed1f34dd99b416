/*
 * Contract for a dockable search control: it takes an active search processor, recognises its own
 * search tasks, shows result pages sized by ItemsOnPage, and exposes the selected result nodes.
 */
using System.Collections.Generic;
using CommanderControlLib.Controls.Search.Nodes;
using P2CModel.Tasks.Helpers;
using P2CModel.Tasks.Storage;

namespace CommanderControlLib.Controls.Search
{
    public interface ISearchControl : IDockView
    {
        int ItemsOnPage { get; set; }
        void SetActiveSearch(ISearchProcessor searchProcessor, bool loadSearchInfoToGui);
        bool IsMySearchTask (SearchTask searchTask);
        void ShowSearchResultsPage (int pageNumber);
        void StartSearch ();

        List<SearchResultTreeNode> SelectedResultNodes { get; }
    }
}

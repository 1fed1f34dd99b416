/*
 * Pairs a search results page number with the last result id of the page before it.
 */
namespace CommanderControlLib.Controls.Search
{
	public class SearchResultsPage
	{
		public int PrevLastResultId;
		public int PageNumber;

		public SearchResultsPage(int prevLastResultId, int pageNumber)
		{
			PrevLastResultId = prevLastResultId;
			PageNumber = pageNumber;
		}
	}
}

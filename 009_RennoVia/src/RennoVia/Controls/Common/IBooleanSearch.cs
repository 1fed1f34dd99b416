/*
 * Declares a text search that is started with options, then stopped.
 */
namespace RennoVia.Controls.Common
{
	public interface IBooleanSearch
	{
		void StartSearch(string expression,string encoding,bool matchCase,bool wholeWord);
		void StopSearch();
	}
}

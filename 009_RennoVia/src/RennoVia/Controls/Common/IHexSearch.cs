namespace RennoVia.Controls.Common
{
	/// <summary>
	/// Summary description for IHexSearch.
	/// </summary>
	public interface IHexSearch
	{
		/// <summary>
		/// Takes raw bytes, with no encoding, case or whole-word options.
		/// </summary>
		void StartSearch(byte[] expression);
		void StopSearch();
	}
}

namespace RennoVia.Controls
{
	/// <summary>
	/// Outcome of a search in a view: whether a match was found, where the search stands (FOUND, or
	/// ENDFILE once every match has been visited) and the values it reports with it (the first
	/// selected byte and the length of the data).
	/// </summary>
	public struct SearchResult
	{
		public readonly bool Found;
		public readonly SearchPosition Position;
		public readonly long[] Values;

		public SearchResult(bool found)
		{
			Found = found;
			Position = found ? SearchPosition.FOUND : SearchPosition.ENDFILE;
			Values = new long[0];
		}

		public SearchResult(SearchPosition position, long[] values)
		{
			Found = true;
			Position = position;
			Values = values;
		}
	}
}

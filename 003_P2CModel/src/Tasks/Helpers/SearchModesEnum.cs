namespace P2CModel.Tasks.Helpers
{
	/// <summary>
	/// Stored as a byte, so the numbers of existing members must not change.
	/// </summary>
	public enum SearchModesEnum : byte
	{
		BooleanSearch = 0,
		RegexSearch,
		SimpleSearch,
		FullTextSearch,
		/// <summary>
		/// A query chosen from the preconfigured list: it is taken as it stands, unchecked.
		/// </summary>
		PreconfiguredBooleans,
		// The names of 001's search text box.
		Boolean = BooleanSearch, Regex = RegexSearch, Text = SimpleSearch
	}
}

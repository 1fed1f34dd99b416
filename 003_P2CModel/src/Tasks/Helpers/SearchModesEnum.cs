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
		FullTextSearch
	}
}

using System;

namespace P2CModel.Tasks.Helpers
{
	/// <summary>
	/// The native enum mixes the mode and the type, so values must be mapped between enums and not
	/// cast.
	/// </summary>
	public enum SearchTypesEnum : byte
	{
		TextSearch = 0,
		HexSearch
	}

	/// <summary>
	/// HexSearch is 2 here, while SimpleSearch is 2 in SearchModesEnum.
	/// </summary>
	public enum SearchTypesNativeEnum : byte
	{
		BooleanSearch = 0,
		RegexSearch,
		HexSearch,
		FullTextSearch
	}

	[Serializable]
	public enum ExportOutputFormat
	{
		AttachOnly = 0,
		EML,
		EMX,
		MSG,
		PST,
		MHT,
	}
}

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
		FullTextSearch,
		// The names of 001's export filters: a text search is a boolean one.
		SearchTypeNativeText = BooleanSearch, SearchTypeNativeHex = HexSearch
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
		Html,
		Html_mht,
		Rtf,
		Emlx,
		Mbox,
		none,
		zip,
		// The names the export and search wizards (001) use.
		eAttachOnly = AttachOnly, ATTACH = AttachOnly,
		eEML = EML, Eml = EML,
		eEMX = EMX, Pmx = EMX,
		eMSG = MSG, Msg = MSG,
		ePST = PST, Pst = PST, Microsoft_Outlook_PST = PST,
		eMHT = MHT, mht = MHT, Mhtml = MHT,
	}
}

/*
 * Search options laid out for native marshaling: sequential fields, Unicode strings, and matchCase
 * and wholeWord carried as int flags.
 */
namespace SessionsWrapper
{
	using System.Runtime.InteropServices;

	[StructLayout( LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct SearchParameters
	{
		[MarshalAs( UnmanagedType.LPTStr)]
		public string		searchExpression;
		public string		encoding;
		public string		locale;
		public int			maxMatching;
		public int			matchCase;
		public int			wholeWord;

		/// <summary>
		/// The constructor takes locale before encoding, the reverse of the field order, so
		/// positional callers must follow the parameter list.
		/// </summary>
		public SearchParameters (
			string searchExpression, string locale, string encoding,
			int maxMatching, int matchCase, int wholeWord ){
			this.searchExpression = searchExpression;
			this.encoding = encoding;
			this.locale = locale;
			this.maxMatching = maxMatching;
			this.matchCase = matchCase;
			this.wholeWord = wholeWord;
		}
	}
}

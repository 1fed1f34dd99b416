using System;

namespace AutomaticLicenseWizard
{
	public static class Utils
	{
		/// <summary>
		/// A serial is hex digits and dashes; lower case passes too, as the key box upper-cases it.
		/// </summary>
		public static bool IsValidSerialChar( char c )
		{
			return Uri.IsHexDigit( c ) || c == '-';
		}
	}
}

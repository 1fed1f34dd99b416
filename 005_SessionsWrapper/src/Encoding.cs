/*
 * Parses one line describing a text encoding into an encoding name and a display name. A leading
 * '#' or a single word gives both names the same text. Otherwise the line is split at '('.
 */
namespace SessionsWrapper
{
	using System;

	public class Encoding
	{
		private string name = String.Empty;
		private string encoding = String.Empty;

		public Encoding( string line ) {
			line = line.Trim();

			if ( line[0] == '#' ) {
				line = line.Remove( 0, 1 );
				this.name = this.encoding = line;
				return;
			}

			if ( line.IndexOf( ' ' ) == -1 ) {
				this.name = this.encoding = line;
				return;
			}

			// Example: for "utf-8 (Unicode)", '(' is at 6, giving encoding "utf-8" and name
			// "Unicode". A line with a space but no '(' gives -1 here and Substring throws.
			int index = line.IndexOf( '(' );

			this.encoding = line.Substring( 0, index - 1 );
			this.name = line.Substring( index + 1, line.Length - index - 2 );
		}

		public string DisplayName {
			get {
				return this.name;
			}
		}

		public string EncodingName {
			get {
				return this.encoding;
			}
		}

		public override string ToString() {
			return this.name;
		}
	}
}

/*
 * Number converter preset for currency, using the "C" format and currency-style parsing, with an
 * optional format override.
 */
using System.Globalization;

namespace SourceLibrary.Converter
{
	public class CurrencyTypeConverter : NumberTypeConverter
	{
		public CurrencyTypeConverter(System.Type p_BaseType) : base(p_BaseType)
		{	
			this.Format = "C";
			this.NumberStyles = System.Globalization.NumberStyles.Currency;
		}
		
		/// <summary>
		/// Runs the base setup first, then replaces "C".
		/// </summary>
		public CurrencyTypeConverter(System.Type p_BaseType, string p_Format) : this(p_BaseType)
		{
			this.Format = p_Format;
		}
	}
}

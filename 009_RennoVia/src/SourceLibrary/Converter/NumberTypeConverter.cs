using System;
using System.ComponentModel;
using System.Globalization;

namespace SourceLibrary.Converter
{
	/// <summary>
	/// Converts numbers of the base type to and from text: to text with Format, from text with the
	/// NumberStyles given.
	/// </summary>
	public class NumberTypeConverter : TypeConverter
	{
		private readonly Type m_BaseType;

		public string Format = "G";
		public NumberStyles NumberStyles = NumberStyles.Number;

		public NumberTypeConverter(Type p_BaseType)
		{
			m_BaseType = p_BaseType;
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (!(value is string text))
				return base.ConvertFrom(context, culture, value);
			decimal number = decimal.Parse(text, NumberStyles, culture);
			return Convert.ChangeType(number, m_BaseType, culture);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is IFormattable number)
				return number.ToString(Format, culture);
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}

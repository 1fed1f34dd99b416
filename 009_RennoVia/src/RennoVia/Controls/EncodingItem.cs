namespace RennoVia.Controls
{
	/// <summary>
	/// An encoding the text view offers in its menu: the name shown and the encoding's name.
	/// </summary>
	public class EncodingItem
	{
		public string DisplayName = "";
		public string EncodingName = "";

		public EncodingItem(string displayName, string encodingName)
		{
			DisplayName = displayName;
			EncodingName = encodingName;
		}
	}
}

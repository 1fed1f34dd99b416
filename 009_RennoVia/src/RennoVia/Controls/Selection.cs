namespace RennoVia.Controls
{
	/// <summary>
	/// The selected bytes of a view: the numbers of its first and last byte in the stream.
	/// </summary>
	public class Selection
	{
		public long Start;
		public long End;
	}
}

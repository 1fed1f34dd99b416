/*
 * Values are powers of two, so modifiers can be OR-combined: Control | Shift gives 6.
 */
namespace CommanderControlLib
{
	public enum KeyModifier
	{
		None = 0,
		Alt = 1,
		Control = 2,
		Shift = 4,
		WinKey = 8
	}
}

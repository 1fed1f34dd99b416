/*
 * Bit flags for percentage, text or both; Both is 1 | 2 = 3.
 */
using System;

namespace CommanderControlLib.Controls
{
	[Flags]
	public enum TextDisplayModes
	{
		None = 0,
		Percentage = 1 << 0,
		Text = 1 << 1,
		Both = Percentage | Text,
	}
}

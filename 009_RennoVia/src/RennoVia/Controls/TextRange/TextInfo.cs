using System.Collections.Generic;
using System.Drawing;

namespace RennoVia.Controls.TextRange
{
	/// <summary>
	/// Colours of the text, kept as runs in the order the text was added: each run gives its length,
	/// its foreground and its background colour.
	/// </summary>
	public class TextInfo
	{
		private readonly List<int> ends = new List<int>();
		private readonly List<Color> foreColors = new List<Color>();
		private readonly List<Color> backColors = new List<Color>();

		public void addItem(int length, Color foreColor, Color backColor)
		{
			int start = ends.Count == 0 ? 0 : ends[ends.Count - 1];
			ends.Add(start + length);
			foreColors.Add(foreColor);
			backColors.Add(backColor);
		}

		public Color getCharForeColor(int index)
		{
			int run = findRun(index);
			return run < 0 ? Color.Empty : foreColors[run];
		}

		public Color getCharBackColor(int index)
		{
			int run = findRun(index);
			return run < 0 ? Color.Empty : backColors[run];
		}

		public void clear()
		{
			ends.Clear();
			foreColors.Clear();
			backColors.Clear();
		}

		// The run holding the character at index, or -1 past the last run.
		private int findRun(int index)
		{
			int run = ends.BinarySearch(index + 1);
			if (run < 0)
				run = ~run;
			return index < 0 || run >= ends.Count ? -1 : run;
		}
	}
}

using System;

namespace RennoVia.Controls.HexView
{
	/// <summary>
	/// Shares one byte buffer and one selection (its two ends, in any order) among the views hooked
	/// to it; each change is announced to them.
	/// </summary>
	public class HexManager
	{
		private byte[] data = new byte[0];
		private int currentPos;
		private int secondPos;

		public event EventHandler DataChanged;
		public event EventHandler PosChanged;

		public byte[] Data
		{
			get { return data; }
			set
			{
				data = value;
				DataChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public int CurrentPos
		{
			get { return currentPos; }
			set
			{
				currentPos = value;
				PosChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public int SecondPos
		{
			get { return secondPos; }
			set
			{
				secondPos = value;
				PosChanged?.Invoke(this, EventArgs.Empty);
			}
		}
	}
}

using System;
using System.Media;
using System.Windows.Forms;

namespace RennoVia.Controls.Common
{
	/// <summary>
	/// Text box with an input mask: each 'H' of the mask takes one hex digit and shows InputChar
	/// while empty; any other mask character stands as itself. Typing overwrites the next free
	/// place and steps over the fixed characters. Setting InputMask clears the text to the empty
	/// mask. While the mask type is None, keys go to the text box unchecked.
	/// </summary>
	public class MaskedEdit : TextBox
	{
		public enum InputMaskType { None, Custom }

		protected InputMaskType m_maskType = InputMaskType.Custom;
		private string inputMask = "";
		private char inputChar = '_';

		public bool ErrorInvalid { get; set; } = true;

		public InputMaskType StdInputMask
		{
			get { return m_maskType; }
			set { m_maskType = value; }
		}

		public char InputChar
		{
			get { return inputChar; }
			set { inputChar = value; }
		}

		public string InputMask
		{
			get { return inputMask; }
			set
			{
				inputMask = value;
				char[] empty = value.ToCharArray();
				for (int i = 0; i < empty.Length; i++)
					if (empty[i] == 'H')
						empty[i] = inputChar;
				Text = new string(empty);
			}
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (e.Handled || m_maskType == InputMaskType.None)
				return;
			int pos = SelectionStart;
			if (e.KeyChar == '\b')
			{
				e.Handled = true;
				do pos--; while (pos >= 0 && pos < inputMask.Length && inputMask[pos] != 'H');
				if (pos >= 0 && pos < Text.Length)
					Put(pos, inputChar, pos);
				return;
			}
			if (char.IsControl(e.KeyChar))
				return;
			e.Handled = true;
			while (pos < inputMask.Length && inputMask[pos] != 'H')
				pos++;
			if (pos >= inputMask.Length || pos >= Text.Length || !Uri.IsHexDigit(e.KeyChar))
			{
				if (ErrorInvalid)
					SystemSounds.Beep.Play();
				return;
			}
			int next = pos + 1;
			while (next < inputMask.Length && inputMask[next] != 'H')
				next++;
			Put(pos, e.KeyChar, next);
		}

		// Writes c at pos and puts the caret on caret, selecting the character there.
		private void Put(int pos, char c, int caret)
		{
			Text = Text.Substring(0, pos) + c + Text.Substring(pos + 1);
			SelectionStart = Math.Min(caret, Text.Length);
			SelectionLength = SelectionStart < Text.Length ? 1 : 0;
		}
	}
}

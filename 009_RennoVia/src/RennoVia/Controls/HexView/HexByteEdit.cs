/*
 * A single-line hex byte editor built on MaskedEdit, whose "HH" mask grows by one group when the
 * last byte slot is filled and shrinks when two empty slots trail, so one empty slot always waits
 * at the end. Each rewrite of InputMask or Text sets freez, so OnTextChanged ignores the change,
 * and switches m_maskType to None so the assignment is not re-filtered by the mask. ProcessCmdKey
 * and WndProc send cut, paste and delete from keys or window messages to CutText, InsertText and
 * DeleteText. Cut and paste end in UpdateText, which regroups the remaining digits and rebuilds a
 * matching mask. HexData turns the text into a byte array and back.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using RennoVia.Controls.Common;

namespace RennoVia.Controls.HexView
{
	/// <summary>
	/// One byte edit tuned to hex edit.
	/// </summary>
	public class HexByteEdit : RennoVia.Controls.Common.MaskedEdit
	{
		/// <summary>
		/// Windows message ids for paste, cut and clear, caught in WndProc so menu or programmatic
		/// edits take the same path as the keyboard shortcuts.
		/// </summary>
		const int WM_PASTE = 0x302;
		const int WM_CUT = 0x0300;
		const int WM_CLEAR = 0x0303;

		/// <summary>
		/// When true, bytes are written as "AB CD" with mask "HH HH"; when false, as "ABCD" with
		/// mask "HHHH".
		/// </summary>
		private bool splitBytes = false;
		/// <summary>
		/// Set while this control rewrites its own Text or InputMask, so the re-entrant
		/// OnTextChanged returns at once.
		/// </summary>
		private bool freez = false;
		/// <summary>
		/// Int32.MaxValue means no truncation until MaxTextLength is set.
		/// </summary>
		private int MaxTextLen = Int32.MaxValue;

		/// <summary>
		/// Constructor
		/// </summary>
		public HexByteEdit()
		{
			splitBytes = true;
			InputMask = "HH";
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="splitBytes">set to false if there is no whitespaces between bytes</param>
		public HexByteEdit(bool splitBytes)
		{
			this.splitBytes = splitBytes;
			InputMask = "HH";
		}

		/// <summary>
		/// Edit of HEX memory dump use this.
		/// </summary>
		public int MaxTextLength
		{
			get
			{
				return MaxTextLen;
			}
			set
			{
				MaxTextLen = value;
			}
		}

		/// <summary>
		/// Invokes when text changed
		/// </summary>
		/// <param name="e"></param>
		protected override void OnTextChanged(EventArgs e)
		{
			if (freez)
				return;

			// cut extra text
			if (MaxTextLen <= Text.Length)
			{
				Text = Text.Substring(0, MaxTextLen);
				return;
			}

			if (Text.Length < 2)
				return;
			
			// add one byte in edit control size
			if (Text[Text.Length - 2] != InputChar && Text[Text.Length - 1] != InputChar)
			{
				freez = true;
				string text = Text;
				if (splitBytes)
					InputMask += " HH";
				else
					InputMask += "HH";
				// After the mask change, Text holds the old text plus what the new mask appended;
				// the append is cut off and put back behind the saved text, so the typed digits
				// stay in front of the new empty slot.
				string temp = Text;
				temp = temp.Remove(0, text.Length);
				temp = text + temp;
				// while updating Mask text will lost
				m_maskType = MaskedEdit.InputMaskType.None;
				Text = temp;
				m_maskType = MaskedEdit.InputMaskType.Custom;
				
				freez = false;
				base.OnTextChanged(e);
				return;
			}

			// cut one byte from edit control size
			if (InputMask.Length > 5 && 
				Text[Text.Length - 2] == InputChar && Text[Text.Length - 1] == InputChar &&
				Text[Text.Length - 4] == InputChar && Text[Text.Length - 5] == InputChar)
			{
				freez = true;
				Select(Text.Length - 7, 1);
				string text = Text;
				text = text.Remove(text.Length - 4, 3);
				InputMask = InputMask.Remove(InputMask.Length - 4, 3);
				// while updating Mask text will lost
				m_maskType = MaskedEdit.InputMaskType.None;
				Text = text;
				m_maskType = MaskedEdit.InputMaskType.Custom;

				freez = false;
			}
			base.OnTextChanged(e);
		}

		/// <summary>
		/// Invokes when a key is pressed.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress (e);
		}

		/// <summary>
		/// Process cut, paste and many key events
		/// </summary>
		/// <param name="msg"></param>
		/// <param name="keyData"></param>
		/// <returns></returns>
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			int before = this.SelectionStart;
			string text = Text;
			string pasteText = (string)Clipboard.GetData(DataFormats.Text);
			int length = SelectionLength;
			switch (keyData)
			{
				case Keys.Control | Keys.Insert:
				case Keys.Control | Keys.C:
					this.Copy();
					return true;
				// Delete clears everything when the whole text is selected, does nothing on the
				// last character, and keeps the caret in place on the second-to-last one.
				// Otherwise the base deletes and, if one character is then selected, the caret
				// moves to the next digit.
				case Keys.Delete:
					if (DeleteText())
						return true;
					if (before == Text.Length-1)
						return true;
					if (before == Text.Length-2)
					{
						base.ProcessCmdKey (ref msg, keyData);
						SelectionStart = Text.Length-2;
						SelectionLength = 1;
						return true;
					}
					base.ProcessCmdKey (ref msg, keyData);
					if (SelectionLength == 1)
						MoveToNextChar();
					
					return true;
				// Paste and cut shortcuts go through InsertText and CutText, which rebuild the
				// mask after the change.
				case Keys.Shift | Keys.Insert:
				case Keys.Control | Keys.V:
					InsertText();
					return true;
				case Keys.Shift | Keys.Delete:
				case Keys.Control | Keys.X:
					CutText();
					return true;
				case Keys.A | Keys.Control:
					SelectAll();
					return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Advances a one-character selection past a separator: in "AB CD", index 1 moves to 3. On
		/// the last character it first steps back two.
		/// </summary>
		private void MoveToNextChar()
		{
			int selStart = SelectionStart;
			int textLen = Text.Length;
			if (selStart == textLen - 1) // last char
			{
				SelectionStart -= 2;
				SelectionLength = 1;
			}
			if (Text[SelectionStart + 1] == ' ')
				SelectionStart += 2;
			else
				SelectionStart += 1;
				
			SelectionLength = 1;
		}

		/// <summary>
		/// Overidden to catch cut, paste and delete alternatives.
		/// </summary>
		/// <param name="m"></param>
		protected override void WndProc(ref Message m)
		{
			// The three handled messages never reach the base, so only this control's handling
			// takes effect.
			switch (m.Msg)
			{
				case WM_CLEAR:
					ProcessCmdKey(ref m, Keys.Delete);
					break;
				case WM_PASTE:
					InsertText();
					break;
				case WM_CUT:
					CutText();
					break;
				default:
					base.WndProc(ref m);
					break;
			}//end switch
		}

		/// <summary>
		/// Acts only when the selection spans the whole text from index 0. It resets the text to
		/// one empty "HH" group and returns true, so the Delete key handling stops there.
		/// </summary>
		private bool DeleteText()
		{
			if (Text.Length == SelectionLength && SelectionStart == 0)
			{
				Text = String.Empty;
				InputMask = "HH";
				
				SelectionStart = 0;
				SelectionLength = 1;

				return true;
			}
			return false;
		}

		/// <summary>
		/// Copies the selection to the clipboard, removes it with the mask off, and lets UpdateText
		/// regroup what is left. The caret returns to the old start with one character selected.
		/// </summary>
		private void CutText()
		{
			if (SelectionLength == 0)
				return;

			int pos = SelectionStart;
			Clipboard.SetDataObject(SelectedText);

			//ignore Mask now...
			freez = true;
			m_maskType = MaskedEdit.InputMaskType.None;

			Text = Text.Remove(SelectionStart, SelectionLength);
			m_maskType = MaskedEdit.InputMaskType.Custom;
			freez = false;

			UpdateText();

			SelectionStart = pos;
			SelectionLength = 1;
		}

		/// <summary>
		/// Strips spaces and underscores, re-pairs the digits and pads them. With splitBytes, "ABC"
		/// becomes "AB C_" under mask "HH HH", and "ABCD" becomes "AB CD __" under "HH HH HH".
		/// Empty text becomes "__" under "HH".
		/// </summary>
		private void UpdateText()
		{
			freez = true;
			string text = Text;
			string temp = String.Empty;
			InputMask = String.Empty;
			
			text = text.Replace(" ", "").Replace("_", "");
			bool evenLength = (text.Length % 2 == 0); 

			// add whitespaces between hex values
			for (int i = 0; i < text.Length; i++)
			{
				if (splitBytes && i != 0 && i % 2 == 0)
					temp += " ";
				temp += text[i];
			}
			if (evenLength) // add two more
				temp += (splitBytes && text.Length != 0) ? " __" : "__";
			else
				temp += "_"; // add one more
			// calculate the number of bytes in field
			int count = temp.Length;
			int divider = splitBytes ? 3 : 2;
			// Without splitBytes the padded text has one group more than count/2 suggests, e.g.
			// "ABCD__" (6 chars) gives 6/2-1 = 2, so the loop builds three groups.
			int bytes = splitBytes ? count/divider : count/divider - 1;

			// making masked edit
			string mask = String.Empty;
			for (int i = 0; i <= bytes; i++)
			{
				if (i == 0)
					mask += "HH";
				else if (splitBytes)
					mask += " HH";
				else
					mask += "HH";
			}
			InputMask = mask;
			// while updating Mask text will lost
			m_maskType = MaskedEdit.InputMaskType.None;
			// freez is cleared before this assignment, so it passes through OnTextChanged.
			freez = false;
			Text = temp;
			m_maskType = MaskedEdit.InputMaskType.Custom;
		}

		/// <summary>
		/// Normalises clipboard text with MakeHexFormat. A selection other than one character is
		/// removed first, along with one trailing underscore. The digits are inserted at the caret
		/// and regrouped, and the caret lands after the pasted text, skipping a separator. Any
		/// exception is caught and ignored.
		/// </summary>
		private void InsertText()
		{
			try
			{
				int before = SelectionStart;
				string text = Text;
				string pasteText = (string)Clipboard.GetDataObject().GetData(DataFormats.Text);

				pasteText = MakeHexFormat(pasteText);

				if (SelectionLength != 1)
				{
					text = text.Remove(SelectionStart, SelectionLength);
					if (text.Length != 0 && text[text.Length-1] == '_')
					{
						text = text.Remove(text.Length-1, 1);
						SelectionStart -= 1;
						before--;
						
					}
				}
				text = text.Insert(SelectionStart, pasteText);

				//ignore Mask now...
				freez = true;
				m_maskType = MaskedEdit.InputMaskType.None;
				Text = text;
				m_maskType = MaskedEdit.InputMaskType.Custom;
				freez = false;

				UpdateText();
				SelectionStart = before+pasteText.Length;
				SelectionLength = 1;
				if (Text.Length > SelectionStart && Text[SelectionStart] == ' ')
					SelectionStart = before+pasteText.Length+1;
			}
			catch(Exception ) { }
		}

		/// <summary>
		/// True when every character other than space or underscore is a hex digit; empty text
		/// gives true.
		/// </summary>
		private bool isValidHex(string text)
		{
			bool res = true;
			char[] charsArray = text.ToCharArray();
			for (int i = 0; i < charsArray.Length; i++)
				if (charsArray[i] != ' ' && charsArray[i] != '_')
				{
					res = Regex.IsMatch(charsArray[i].ToString(), @"[0-9A-Fa-f]");
					if (!res)
						return false;
				}
					
		return true;
		}

		/// <summary>
		/// Keeps only hex digits, in order.
		/// </summary>
		private string CutNonHexChars(string text)
		{
			System.Text.StringBuilder temp = new StringBuilder();
			bool res = true;
			for (int i = 0; i < text.Length; i++)
			{
				res = Regex.IsMatch(text[i].ToString(), @"[0-9A-Fa-f]");
				if (res)
					temp.Append(text[i]);
			}
			return temp.ToString();
		}

		/// <summary>
		/// Drops non-hex characters and puts a space before each even index, e.g. "DEADBEEF"
		/// becomes "DE AD BE EF".
		/// </summary>
		private string MakeHexFormat(string text)
		{
			System.Text.StringBuilder temp = new StringBuilder();
			bool regexres = true;

			//remove all bad characters from begining and end
			//if it's posible
			text = System.Text.RegularExpressions.Regex.Replace(text, @"[^0-9^A-Fa-f]*", "");

			for (int i = 0; i < text.Length; i++)
			{
				regexres = Regex.IsMatch(text[i].ToString(), @"[0-9A-Fa-f]");
				
				//insert ' ' if need
				if (regexres)
					if (i != 0 && i%2 == 0)
						temp.Append(' ');
				
				// add hex number or ' '
				if (regexres)
					temp.Append(text[i]);
			}
			return temp.ToString();
		}

		/// <summary>
		/// Splits into two-character chunks; an odd tail stays one character, e.g. "ABCDE" gives
		/// "AB", "CD", "E".
		/// </summary>
		private static string[] SplitPairs(string text)
		{
			string[] items = new string[(text.Length + 1) / 2];
			for (int i = 0; i < items.Length; i++)
				items[i] = text.Substring(i * 2, Math.Min(2, text.Length - i * 2));
			return items;
		}

		/// <summary>
		/// Set get edit in byte arrays mode
		/// </summary>
		public byte[] HexData
		{
			// Bytes run up to the last group with no placeholder; earlier placeholders read as 0
			// and unparsable groups as 0. For example, "AB _C DE __" gives AB, 0C, DE. With no
			// complete group the array is empty.
			get
			{
				string [] itemsArray = splitBytes ? Text.Split(new char[] { ' ' }) : SplitPairs(Text);
				int len = -1;
				int i;
				for (i = itemsArray.Length-1; i >= 0; i--)
					if (itemsArray[i].IndexOf('_') == -1)
					{
						len = i;
						break;
					}
				if (len == -1)
					return new byte[0];

				byte[] res = new byte[len+1];
				for (i = 0; i <= len; i++)
				{
					string tmp = itemsArray[i].Replace('_', '0');
					try
					{
						res[i] = Convert.ToByte(tmp, 16);
					}
					catch
					{
						res[i] = 0;
					}
				}
				return res;
			}

			// Null or empty gives one empty group. Otherwise each byte becomes two uppercase hex
			// digits plus one trailing empty group, e.g. {0x0A, 0xFF} with splitBytes gives "0A FF
			// __", all under freez.
			set
			{
				if (value == null || value.Length == 0)
				{
					freez = true;
					InputMask = "HH";
					//ignore Mask now...
					m_maskType = MaskedEdit.InputMaskType.None;
					Text = "__";
					m_maskType = MaskedEdit.InputMaskType.Custom;
					freez = false;
					return;
				}
				
				string strValue = String.Empty;
				string strMask = String.Empty;

				for (int i = 0; i < value.Length; i++)
				{
					if (i != 0)
					{
						strValue += " ";
						strMask += " ";
					}

					strValue += String.Format("{0:X2}", value[i]);
					strMask += "HH";
				}
				
				if (splitBytes)
				{
					strValue += " __";
					strMask  += " HH";
				}
				else
				{
					strValue += "__";
					strMask  += "HH";
				}

				freez = true;
				InputMask = strMask;
				//ignore Mask now...
				m_maskType = MaskedEdit.InputMaskType.None;
				Text = strValue;
				m_maskType = MaskedEdit.InputMaskType.Custom;
				freez = false;
			}
		}
	}
}

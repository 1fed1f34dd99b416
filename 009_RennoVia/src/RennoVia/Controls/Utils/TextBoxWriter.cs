/*
 * Lets text written through a TextWriter appear in a text box. Each Write hands its text to the
 * box's thread with Invoke and waits while AppendText adds it, repaints the box and scrolls to the
 * caret.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace RennoVia.Controls.Utils
{
	public class TextBoxWriter : TextWriter
	{
		public delegate void AppendTextDelegate(string value);
		private TextBoxBase _textBox;

		public TextBoxWriter(TextBoxBase textBox)
		{
			_textBox = textBox;
		}

		public override Encoding Encoding
		{
			get { return Encoding.Unicode; }
		}

		public override string ToString()
		{
			return _textBox.Text;
		}

		public override void Write(char value)
		{
			_textBox.Invoke(new AppendTextDelegate(AppendText), new object[] {new String(value, 1)});
		}

		public override void Write(string value)
		{
			_textBox.Invoke(new AppendTextDelegate(AppendText), new object[] {value});
		}
		
		public override void Write(char[] buffer, int index, int count)
		{
			// Arguments are checked as TextWriter requires, then the slice is copied into a new
			// string; a failure of the Invoke call is ignored here, unlike in the other two
			// overloads.
			if (buffer == null) throw new ArgumentNullException();
			if (index < 0 || count < 0) throw new ArgumentOutOfRangeException();
			if (index > buffer.Length || index + count > buffer.Length) throw new ArgumentException();
			char[] tBuffer = new char[count];
			Array.Copy(buffer, index, tBuffer, 0, count);
			try
			{
				_textBox.Invoke(new AppendTextDelegate(AppendText), new object[] {new String(tBuffer)});
			} 
			catch
			{
				// nothing happens
			}
		}

		public void AppendText(string value)
		{
			_textBox.AppendText(value);
			_textBox.Refresh();
			_textBox.ScrollToCaret();
		}
	}
}

using System;
using System.Windows.Forms;

namespace AutomaticLicenseWizard
{
	/// <summary>
	/// A text box that does not paste by itself: a paste (Ctrl+V, Shift+Insert or WM_PASTE) hands the
	/// clipboard text to ClipboardPaste, whose handler decides what the box takes.
	/// </summary>
	public class TextBoxPasteHandler : TextBox
	{
		private const int WM_PASTE = 0x0302;

		public class PasteArgs : EventArgs
		{
			public PasteArgs( string text )
			{
				this.Text = text;
			}

			public string Text { get; private set; }
		}

		public event EventHandler<PasteArgs> ClipboardPaste;

		private void OnClipboardPaste()
		{
			if ( this.ClipboardPaste != null )
			{
				this.ClipboardPaste( this, new PasteArgs( Clipboard.GetText() ) );
			}
		}

		protected override bool ProcessCmdKey( ref Message msg, Keys keyData )
		{
			if ( keyData == ( Keys.Control | Keys.V ) || keyData == ( Keys.Shift | Keys.Insert ) )
			{
				this.OnClipboardPaste();
				return true;
			}
			return base.ProcessCmdKey( ref msg, keyData );
		}

		protected override void WndProc( ref Message m )
		{
			if ( m.Msg == WM_PASTE )
			{
				this.OnClipboardPaste();
				return;
			}
			base.WndProc( ref m );
		}
	}
}

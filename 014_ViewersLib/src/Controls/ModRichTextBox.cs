using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using ViewersLib.Generic;

namespace ViewersLib.Controls
{
	/// <summary>
	/// Implements RichTextBox
	/// </summary>
	public class ModRichTextBox:System.Windows.Forms.RichTextBox,IRichBoxManager
	{
		private MenuItem miCopy;
		private MenuItem miCopyRTFSource;
		/// <summary>
		/// Backing delegate for SelectionTextChanged. It is null until the first subscriber is
		/// added.
		/// </summary>
		private EventHandler Handlers=null;
		private ViewerBase viewerBase;

		[DllImport("kernel32.dll",EntryPoint="LoadLibrary")]
		private static extern IntPtr LoadLibrary(string lpFileName);

		public event EventHandler SelectionTextChanged 
		{ 
			// Synchronized locks on this instance, so concurrent add and remove calls cannot lose
			// a subscriber.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { Handlers += value; } 
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { Handlers -= value; }
		}

		/// <summary>
		/// Creates new instance of ModRichTextBox class
		/// </summary>
		/// <param name="viewerBase">ViewerBase control</param>
		public ModRichTextBox(ViewerBase viewerBase)
		{
			this.viewerBase=viewerBase;

			miCopy=new MenuItem("Copy",new EventHandler(ContextMenu_Copy));
			miCopyRTFSource=new MenuItem("Copy RTF Source",new EventHandler(ContextMenu_CopyRTF));
			MenuItem miSep=new MenuItem("-");
			MenuItem miSelectAll=new MenuItem("Select All",new EventHandler(ContextMenu_SelectAll));
			ContextMenu cm=new ContextMenu(new MenuItem[]{miCopy,miCopyRTFSource,miSep,miSelectAll});
			// Force re-validation of menu items before displaying the context menu.
			// This prevents "Copy" menu item from being disabled if it had been disabled
			// prior to the menu being displaying.
			cm.Popup += new EventHandler(cm_Popup);
			this.ContextMenu=cm;
			this.HideSelection=false;

			this.SelectionChanged+=new EventHandler(OnRichBoxSelectionChanged);
		}

		#region Event handlers
		/// <summary>
		/// Overrides SelectionChanged proxy
		/// </summary>
		/// <param name="sender">Event source</param>
		/// <param name="e">Event arguments</param>
		public void OnRichBoxSelectionChanged(object sender, EventArgs e)
		{
			// The control's own SelectionChanged is passed on to SelectionTextChanged subscribers
			// with the original sender and arguments.
			if (Handlers != null)
				Handlers(sender,e);
		}
		#endregion
		#region IRichBoxManager members
		/// <summary>
		/// Selects all text inside richtextbox
		/// </summary>
		public void SelectAllText() { this.SelectAll(); }

		/// <summary>
		/// Copies selected text to clipboard
		/// </summary>
		public void CopyText() { this.Copy(); }
		#endregion
		#region Context menu event handlers
		private void cm_Popup(object sender,EventArgs e)
		{
			// This runs on every Popup, so Copy is enabled only while some text is selected.
			miCopy.Enabled=(this.SelectedText!=string.Empty);
		}
		private void ContextMenu_Copy(object sender,EventArgs a)
		{
			TrySetClipboardText(SelectedText);
		}
		private void ContextMenu_CopyRTF(object sender,EventArgs a)
		{
			try
			{
				// Null or empty RTF is skipped. Passing true keeps the data on the clipboard after
				// the application exits. If the clipboard is busy, the copy is tried 3 times, 100
				// ms apart.
				string s=this.Rtf;
				if (s!=null && s!=string.Empty)
					Clipboard.SetDataObject(s,true,3 /* Attempts */,100 /* Delay */);
			}
			catch(Exception e)
			{
				// Clipboard failures are reported through the viewer's load-error event instead of
				// escaping the menu click.
				this.viewerBase.OnRaiseLoadFileError(e);
				return;
			}
		}
		private void ContextMenu_SelectAll(object sender,EventArgs a)
		{
			this.SelectAll();
		}
		private void TrySetClipboardText(string s)
		{
			try
			{
				// Null or empty text never reaches the clipboard. The retry settings match the RTF
				// copy.
				if (s!=null && s!=string.Empty)
					Clipboard.SetDataObject(s,true,3 /* Attempts */,100 /* Delay */);
			}
			catch(Exception e)
			{
				this.viewerBase.OnRaiseLoadFileError(e);
				return;
			}
		}
		#endregion
		#region RichEdit control 4.0
		/// <summary>
		/// The base parameters come first; the class name is replaced only when msftedit.dll loads.
		/// If it does not load, the default rich edit class stays.
		/// </summary>
		protected override CreateParams CreateParams
		{
			get
			{
				// Force parent to create class
				CreateParams cp=base.CreateParams;

				// Load Rich Edit 4.1 library
				IntPtr hLib=LoadLibrary("msftedit.dll");

				// Check if library has been loaded
				if (hLib!=IntPtr.Zero)
				{
					// Use Rich Edit 4.1 window class to be able to handle OLE objects
					cp.ClassName="RICHEDIT50W";
				}

				return cp;
			}
		}
		#endregion
		
		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);
			// A new delegate with the same target and method compares equal, so this removes the
			// handler added in the constructor.
			this.SelectionChanged-=new EventHandler(OnRichBoxSelectionChanged);
		}
	}
}

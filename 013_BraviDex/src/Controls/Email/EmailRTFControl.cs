/*
 * Wraps a borderless rich text box that fills the control, for showing email bodies given as plain
 * text, an RTF string or an RTF stream. Each setter writes straight into the inner box, and
 * RTFControl exposes that box for direct use. The nested subclass changes the window class to
 * RICHEDIT50W whenever msftedit.dll loads, and otherwise keeps the class the base RichTextBox
 * uses.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace BraviDex.Controls.Email
{
	public class EmailRTFControl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;

        private class RichTextBoxEx : RichTextBox
        {
            [DllImport("kernel32.dll")]
            private static extern IntPtr LoadLibrary(string lpFileName);

            protected override CreateParams CreateParams
            {
                get
                {
                    CreateParams cp = base.CreateParams;
                    // LoadLibrary runs every time CreateParams is read, and the RICHEDIT50W class
                    // name is only set when that library loads; otherwise the base class name
                    // stays.
                    IntPtr h = LoadLibrary("msftedit.dll");
                    if (h != IntPtr.Zero)
                        cp.ClassName = "RICHEDIT50W";
                    return cp;
                }
            }
        }

        private RichTextBoxEx richTextBox;

        public string OriginalText;

		public EmailRTFControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

		}

		public void SetText(string text)
		{
			richTextBox.Text = text;
		}		

		public void SetRTFStream(Stream stream)
		{
			// The stream is read as RichText, so it must contain RTF markup rather than plain
			// text.
			richTextBox.LoadFile(stream, RichTextBoxStreamType.RichText);
		}

		public void SetRTF(string rtf)
		{
			richTextBox.Rtf = rtf;
		}

		public void SetContextMenu(ContextMenuStrip contextMenu)
		{
			richTextBox.ContextMenuStrip = contextMenu;
		}

		public RichTextBox RTFControl
		{
			get
			{
				return richTextBox;
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.richTextBox = new EmailRTFControl.RichTextBoxEx();
			this.SuspendLayout();
			// 
			// richTextBox
			// 
			this.richTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.richTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.richTextBox.HideSelection = false;
			this.richTextBox.Location = new System.Drawing.Point(0, 0);
			this.richTextBox.Name = "richTextBox";
			this.richTextBox.Size = new System.Drawing.Size(150, 150);
			this.richTextBox.TabIndex = 0;
			this.richTextBox.Text = "";
			// 
			// EmailRTFControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.richTextBox);
			this.Name = "EmailRTFControl";
			this.ResumeLayout(false);

		}
		#endregion
	}
}

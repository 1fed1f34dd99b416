/*
 * Shows a small modal form with one text box and filters what the user types into it.
 * GoToType.Text keeps only decimal digits, and any other type keeps only hex digits. Each
 * keystroke raises TextChanged, which enables OK when the box is not empty, rewrites the text
 * through the chosen filter and restores the caret. Pressing OK copies the text into Result and
 * sets ClickOk before closing, so callers read both after ShowDialog returns.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Text;

namespace RennoVia.Controls
{
	/// <summary>
	/// Dialog asking for a line number or a hexadecimal value.
	/// </summary>
	public class GoToDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelLineNumber;
		private System.Windows.Forms.TextBox textBoxLineNumber;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonCancel;
		private string result;
		private string caption;
		private bool clickOk;
		/// <summary>
		/// Has no limit by default; NumberMask and HexMask check it.
		/// </summary>
		private int maxInputLength = int.MaxValue;
		private GoToType type;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Set while the handler rewrites the box, so the TextChanged raised by that rewrite
		/// returns at once instead of recursing.
		/// </summary>
		private bool isInternalChanges;

		public GoToDialog()
		{
			InitializeComponent();
		}
		private void InitializeComponent() 
		{
			this.labelLineNumber = new System.Windows.Forms.Label();
			this.textBoxLineNumber = new System.Windows.Forms.TextBox();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.labelLineNumber.Location = new System.Drawing.Point(24, 8);
			this.labelLineNumber.Name = "labelLineNumber";
			this.labelLineNumber.Size = new System.Drawing.Size(264, 23);
			this.labelLineNumber.TabIndex = 0;
			this.labelLineNumber.Text = "Line number:";
			this.textBoxLineNumber.Location = new System.Drawing.Point(24, 24);
			this.textBoxLineNumber.Name = "textBoxLineNumber";
			this.textBoxLineNumber.Size = new System.Drawing.Size(256, 20);
			this.textBoxLineNumber.TabIndex = 1;
			this.textBoxLineNumber.Text = "";
			this.textBoxLineNumber.TextChanged += new System.EventHandler(this.textBoxLineNumber_TextChanged);
			this.buttonOk.Enabled = false;
			this.buttonOk.Location = new System.Drawing.Point(128, 56);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.TabIndex = 2;
			this.buttonOk.Text = "OK";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(208, 56);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			this.AcceptButton = this.buttonOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(304, 88);
			this.ControlBox = false;
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.textBoxLineNumber);
			this.Controls.Add(this.labelLineNumber);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GoToDialog";
			this.ShowInTaskbar = false;
			this.Text = "Go To Line";
			this.StartPosition = FormStartPosition.CenterParent;
			this.ResumeLayout(false);

		}

		public GoToType Type
		{
			set
			{
				type = value;
			}
		}

		public string Caption
		{
			set
			{
				caption = value;
				labelLineNumber.Text = caption;
			}
		}
		public string Result
		{
			get
			{
				return result;
			}
		}
		public bool ClickOk
		{
			get
			{
				return clickOk;
			}
		}
		
		public int MaxInputLength
		{
			set 
			{
				maxInputLength = value;
			}
		}

		#region Private methods

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				result = textBoxLineNumber.Text;
				clickOk = true;
				this.Close();
			}
			catch
			{
				MessageBox.Show("Number is incorrect format");
			}		
		}
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		protected override void Dispose( bool disposing)
		{
			if( disposing )
			{
				if( components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Hides Form.ShowDialog for calls made through a GoToDialog reference, and holds a lock on
		/// the owner object for the whole modal loop.
		/// </summary>
		public new DialogResult ShowDialog(IWin32Window owner)
		{
			lock(owner)
			{
				return base.ShowDialog (owner);
			}
		}
		#endregion
		private void SetButtonOK()
		{
			if(textBoxLineNumber.Text.Length == 0)
			{
				this.buttonOk.Enabled = false;
			}
			else
			{
				this.buttonOk.Enabled = true;
			}
		}

		/// <summary>
		/// Removes non-digits in place, for example "1a2" becomes "12".
		/// </summary>
		private string NumberMask(string text)
		{
			if(text == null) return text;
			if(text.Length != 0)
			{
				for(int i=0; i<text.Length; i++)
				{
					char c = text[i];
					if(c< '0' || c > '9')
					{
						text = text.Remove(i, 1);
						// Steps back so the character that shifted into position i is checked
						// next.
						i--;
					}
					// Trims at most one character per pass, from the end: with a limit of 3,
					// "12345" becomes "1234", then "123".
					if(text.Length > maxInputLength)
					{
						text = text.Remove(text.Length-1, 1);
					}
				}
			}
			return text;
		}
		private string HexMask(string text)
		{
			if(text == null) return text;
			if(text.Length != 0)
			{
				char c = text[text.Length-1]; 
				if((c < '0' || c > '9') && (c < 'a' || c > 'f') || text.Length > maxInputLength)
				{
					text = text.Remove(text.Length-1, 1);
				}
			}
			return text;
		}


		private void textBoxLineNumber_TextChanged(object sender, System.EventArgs e)
		{
			if(this.isInternalChanges)return;
			this.isInternalChanges = true;
			// Taken before the rewrite and restored afterwards, so filtering does not leave the
			// caret at the end.
			int indexOfCurrentPosition = this.textBoxLineNumber.SelectionStart;
			SetButtonOK();
			if(type == GoToType.Text)
			{
				this.textBoxLineNumber.Text = NumberMask(this.textBoxLineNumber.Text);
			}
			else
			{
				this.textBoxLineNumber.Text = MakeHexFormat(this.textBoxLineNumber.Text);
			}
			this.textBoxLineNumber.Select(this.textBoxLineNumber.Text.Length, 0);
			this.textBoxLineNumber.SelectionStart = indexOfCurrentPosition;
			this.isInternalChanges = false;
		}

		private string MakeHexFormat(string text)
		{
			StringBuilder str = new StringBuilder();	
			bool prevSpace = true;
			// Together with the per-character test below, this keeps only 0-9, a-f and A-F in
			// either case, so "1g-F" yields "1F".
			text = Regex.Replace(text, @"[^0-9^A-Fa-f]*", "");
			for(int i = 0; i < text.Length; i++)
			{
				prevSpace = Regex.IsMatch(text[i].ToString(), @"[0-9A-Fa-f]");	
				if(prevSpace)
				{
					str.Append(text[i]);
				}
			}	
			return str.ToString();
		}
	}
}

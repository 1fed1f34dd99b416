/*
 * Collects a hexadecimal value typed into a text box and hands it back to the caller. Each edit
 * strips every character except 0-9 and a-f. It also enables OK when the regex finds a hex run and
 * puts the caret at the end. OK stores the trimmed text in Result and sets ClickOk before closing.
 * Cancel closes without touching either, so callers should check ClickOk before reading Result.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using RennoVia.Controls.Common;



namespace RennoVia.Controls
{
	public class GoToHexDialog : Form
	{
		/// <summary>
		/// Limits the initial focus call to the first activation of the form.
		/// </summary>
		private bool activated = false;
		private System.Windows.Forms.Label labelLineNumber;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonCancel;
		private MaskedEdit maskedEditLineNumber;
		private string result;
		private string caption;
		private bool clickOk = false;
		private System.Windows.Forms.TextBox textBoxLineNumber;
		/// <summary>
		/// Matches if any run of hex digits appears anywhere in the text, in either case, because
		/// the pattern is not anchored.
		/// </summary>
		private static Regex reMatchNum = new Regex(@"\s*[0-9a-fA-F]+\s*");
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public GoToHexDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support
		/// </summary>
		private void InitializeComponent()
		{
			this.labelLineNumber = new System.Windows.Forms.Label();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.textBoxLineNumber = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// labelLineNumber
			// 
			this.labelLineNumber.Location = new System.Drawing.Point(24, 8);
			this.labelLineNumber.Name = "labelLineNumber";
			this.labelLineNumber.Size = new System.Drawing.Size(264, 16);
			this.labelLineNumber.TabIndex = 0;
			this.labelLineNumber.Text = "Line number:";
			// 
			// buttonOk
			// 
			this.buttonOk.Enabled = false;
			this.buttonOk.Location = new System.Drawing.Point(128, 56);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.TabIndex = 2;
			this.buttonOk.Text = "OK";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(208, 56);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// textBoxLineNumber
			// 
			this.textBoxLineNumber.Location = new System.Drawing.Point(24, 24);
			this.textBoxLineNumber.Name = "textBoxLineNumber";
			this.textBoxLineNumber.Size = new System.Drawing.Size(256, 20);
			this.textBoxLineNumber.TabIndex = 4;
			this.textBoxLineNumber.Text = "";
			this.textBoxLineNumber.TextChanged += new System.EventHandler(this.maskedEditLineNumber_TextChanged);
			// 
			// GoToHexDialog
			// 
			this.AcceptButton = this.buttonOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(304, 88);
			this.ControlBox = false;
			this.Controls.Add(this.textBoxLineNumber);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.labelLineNumber);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GoToHexDialog";
			this.ShowInTaskbar = false;
			this.Text = "Go To Line";
			this.Activated += new System.EventHandler(this.GoToHexDialog_Activated);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Write-only; the value replaces the label's text straight away.
		/// </summary>
		public string Caption
		{
			set
			{
				caption =value;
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

		/// <summary>
		/// Enables OK exactly when the text box is non-empty, with no check on the characters.
		/// </summary>
		private void SetButtonOK()
		{
			if(textBoxLineNumber.Text.Length == 0)
			{
				buttonOk.Enabled = false;
				return;
			}

			buttonOk.Enabled = true;

		}
		/// <summary>
		/// Removes characters in place, stepping i back after each removal so the next character is
		/// not skipped. For example, "1g2F" gives "12": 'g' (103) and 'F' (70) fall outside 48-57
		/// and 97-102. Null is returned unchanged.
		/// </summary>
		private string HexMask(string text)
		{
			if(text == null)
				return text;

			if(text.Length != 0)
			{
				for(int i=0; i<text.Length; i++)
				{
					byte ch = (byte)text[i];
					if((ch >= 48)&&(ch <= 57))
						continue; 
					if((ch >= 97) &&(ch <= 102))
						continue; 

					text = text.Remove(i, 1);
					i--;
					continue;
				}
			}
			return text;
		}

		/// <summary>
		/// OK is enabled from the text before it is masked. Because HexMask's output contains only
		/// allowed characters, masking it again changes nothing, so writing Text from inside its
		/// own handler settles after one more pass.
		/// </summary>
		private void maskedEditLineNumber_TextChanged(object sender, System.EventArgs e)
		{
			buttonOk.Enabled = reMatchNum.IsMatch(textBoxLineNumber.Text);
			textBoxLineNumber.Text = HexMask(textBoxLineNumber.Text);
			textBoxLineNumber.Select(textBoxLineNumber.Text.Length, 0);
		}
		/// <summary>
		/// Builds an eight-character custom-mask editor at the same position and tab index as the
		/// text box and attaches the same change handler.
		/// </summary>
		private void AddMaskedEdit()
		{
			maskedEditLineNumber = new RennoVia.Controls.Common.MaskedEdit();
			#region 
			maskedEditLineNumber.ErrorInvalid = false;
			maskedEditLineNumber.InputChar = ' ';
			maskedEditLineNumber.InputMask = "HHHHHHHH";
			maskedEditLineNumber.Location = new System.Drawing.Point(24, 24);
			maskedEditLineNumber.MaxLength = 8;
			maskedEditLineNumber.Name = "maskedEditLineNumber";
			maskedEditLineNumber.Size = new System.Drawing.Size(256, 20);
			maskedEditLineNumber.StdInputMask = RennoVia.Controls.Common.MaskedEdit.InputMaskType.Custom;
			maskedEditLineNumber.TabIndex = 4;
			maskedEditLineNumber.TextChanged += new System.EventHandler(this.maskedEditLineNumber_TextChanged);
			#endregion
			this.Controls.Add(maskedEditLineNumber);
			buttonOk.Enabled = false;
		}


		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				result = textBoxLineNumber.Text.Trim();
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

		/// <summary>
		/// Later reactivations, such as switching back from another window, leave focus where the
		/// user put it.
		/// </summary>
		private void GoToHexDialog_Activated(object sender, System.EventArgs e)
		{
			if(!activated)
			{
				this.activated = true;
				textBoxLineNumber.Focus();
			}
		}
	}
}

/*
 * Modal dialog that asks for one string plus Match Case and Whole Word options. The GetInput
 * overloads chain: the six-argument form sets both options and rearranges the layout, the
 * four-argument form stores the prompt, default text and title, and the one-argument form shows
 * the dialog and returns mText. Prompt and text reach the controls only in the Load handler. OK
 * copies the text and both checkboxes back, while Cancel copies only the text, so GetInput returns
 * the typed text either way and DialogResult tells the two apart.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ViewersLib.Controls
{
	/// <summary>
	/// Input box dialog with match case and whole word options.
	/// </summary>
	public class frmInputBox : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		#region Form overloading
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
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtInput = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.labPromt = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtInput
			// 
			this.txtInput.Location = new System.Drawing.Point(15, 25);
			this.txtInput.Name = "txtInput";
			this.txtInput.Size = new System.Drawing.Size(272, 20);
			this.txtInput.TabIndex = 0;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(168, 51);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(89, 26);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(45, 51);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(89, 26);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// labPromt
			// 
			this.labPromt.AutoSize = true;
			this.labPromt.Location = new System.Drawing.Point(12, 9);
			this.labPromt.Name = "labPromt";
			this.labPromt.Size = new System.Drawing.Size(72, 13);
			this.labPromt.TabIndex = 3;
			this.labPromt.Text = "Enter a string:";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.checkBox2);
			this.groupBox1.Controls.Add(this.checkBox1);
			this.groupBox1.Location = new System.Drawing.Point(15, 95);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(272, 49);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Options";
			// 
			// checkBox1
			// 
			this.checkBox1.AutoSize = true;
			this.checkBox1.Location = new System.Drawing.Point(20, 19);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(83, 17);
			this.checkBox1.TabIndex = 0;
			this.checkBox1.Text = "Match Case";
			this.checkBox1.UseVisualStyleBackColor = true;
			// 
			// checkBox2
			// 
			this.checkBox2.AutoSize = true;
			this.checkBox2.Location = new System.Drawing.Point(170, 19);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(86, 17);
			this.checkBox2.TabIndex = 1;
			this.checkBox2.Text = "Whole Word";
			this.checkBox2.UseVisualStyleBackColor = true;
			// 
			// frmInputBox
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(303, 162);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.labPromt);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtInput);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmInputBox";
			this.Text = "Input";
			this.Load += new System.EventHandler(this.frmInputBox_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion
		#region Defenitions
	  	private string mPromt;
	  	private string mText;
	  	private bool   mMatchCase;
	  	private bool   mWholeWord;
	  	#endregion

		private TextBox txtInput;
		private Button btnOK;
		private Button btnCancel;
		private Label labPromt;
		private GroupBox groupBox1;
		private CheckBox checkBox2;
		private CheckBox checkBox1;
		#region Constructor
		public frmInputBox()
		{
			InitializeComponent();
		}
		#endregion
		#region Properties
		/// <summary>
		/// The setter keeps the field and the checkbox in step so the dialog opens showing the
		/// requested value.
		/// </summary>
		public bool MatchCase
		{
			get { return mMatchCase; }
			set 
			{ 
				mMatchCase    = value;
				checkBox1.Checked = value;
			}
		}
		public bool WholeWord
		{
			get { return mWholeWord; }
			set 
			{ 
				mWholeWord    = value; 
				checkBox2.Checked = value;
			}
		}
		public string InputText
		{
			get		 { return mText; }
			set { mText = value; }
		}
		public string Promt
		{
			get		 { return mPromt; }
			set { mPromt = value; }
		}
		#endregion
		#region Methods
		/// <summary>
		/// Moves the options group to where the buttons were and places the buttons below it with
		/// the original gap. For example, a txtInput bottom of 45 and a button top of 51 give a gap
		/// of 6; the group then spans 51 to 100, the buttons move to 106, and the client area ends
		/// at 138.
		/// </summary>
		private void SetOptionsVisible(bool bVisible)
		{
			int Dist;				// Distance in pixels

			Dist = btnCancel.Top - txtInput.Bottom;

			groupBox1.Top = btnCancel.Top;
			btnCancel.Top = groupBox1.Bottom + Dist;
			btnOK.Top     = btnCancel.Top;

			// Adds the non-client border height back, so the client area ends Dist below the
			// buttons.
			Height = Height - ClientSize.Height + btnOK.Bottom + Dist;
		}
		public string GetInput(Control owner,string promt,string defText,string title, bool defMatchCase,bool defWholeWord)
		{
			MatchCase = defMatchCase;
			WholeWord = defWholeWord;
			SetOptionsVisible(true);
			return GetInput(owner,promt,defText,title);
		}
		public string GetInput(Control owner,string promt,string defText,string title)
		{
			StartPosition = FormStartPosition.CenterParent;
			Promt         = promt;
			InputText     = defText;
			Text          = title;
			return GetInput(owner);
		}

		public string GetInput(Control owner)
		{
			ShowDialog(owner);
			return mText;
		}
		#endregion
		#region Event Handlers
		private void btnOK_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			mText        = txtInput.Text;
			mMatchCase   = checkBox1.Checked;
			mWholeWord   = checkBox2.Checked;
			Close();
		}

		private void frmInputBox_Load(object sender, EventArgs e)
		{
			txtInput.Text = mText;
			labPromt.Text = mPromt;
		}

		/// <summary>
		/// The option fields keep their earlier values, so the properties still report what was set
		/// before showing.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			mText        = txtInput.Text;
			Close();
		}
		#endregion
	}
}

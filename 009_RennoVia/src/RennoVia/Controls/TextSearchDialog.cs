/*
 * Modal dialog that asks for a search expression with whole-word and match-case options. Search
 * validates the expression, copies the inputs into fields and closes; Cancel closes without doing
 * so. Callers therefore check ClickOk before reading Expression, MatchCase and WholeWord.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace RennoVia.Controls
{
	/// <summary>
	/// Summary description for TextSearchDialog.
	/// </summary>
	public class TextSearchDialog : System.Windows.Forms.Form
	{
		private bool matchCase;
		private bool wholeWord;
		private bool clickOk;

		private Button btnCancel;
		private Label label1;
        private Search.BooleanSearchTextBox tbSeachText;
		private CheckBox cbWholeWord;
		private CheckBox cbMatchCase;
		private Button btnSearch;
		private string expression = string.Empty;

		private System.ComponentModel.Container components = null;

		public TextSearchDialog()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tbSeachText = new RennoVia.Controls.Search.BooleanSearchTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbWholeWord = new System.Windows.Forms.CheckBox();
            this.cbMatchCase = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // btnSearch
            // 
            this.btnSearch.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSearch.Location = new System.Drawing.Point(280, 16);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.TabIndex = 0;
            this.btnSearch.Text = "&Search";
            this.btnSearch.Click += new System.EventHandler(this.btnFindNext_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Location = new System.Drawing.Point(280, 48);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            // 
            // tbSeachText
            // 
            this.tbSeachText.Location = new System.Drawing.Point(64, 19);
            this.tbSeachText.Name = "tbSeachText";
            this.tbSeachText.Size = new System.Drawing.Size(200, 20);
            this.tbSeachText.TabIndex = 2;
            this.tbSeachText.Text = "";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 16);
            this.label1.TabIndex = 3;
            this.label1.Text = "Fi&nd what:";
            // 
            // cbWholeWord
            // 
            this.cbWholeWord.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbWholeWord.Location = new System.Drawing.Point(16, 56);
            this.cbWholeWord.Name = "cbWholeWord";
            this.cbWholeWord.Size = new System.Drawing.Size(152, 16);
            this.cbWholeWord.TabIndex = 4;
            this.cbWholeWord.Text = "Match &whole word only";
            // 
            // cbMatchCase
            // 
            this.cbMatchCase.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbMatchCase.Location = new System.Drawing.Point(168, 56);
            this.cbMatchCase.Name = "cbMatchCase";
            this.cbMatchCase.Size = new System.Drawing.Size(104, 16);
            this.cbMatchCase.TabIndex = 5;
            this.cbMatchCase.Text = "Match &case";
            // 
            // TextSearchDialog
            // 
            this.AcceptButton = this.btnSearch;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(362, 80);
            this.ControlBox = false;
            this.Controls.Add(this.cbMatchCase);
            this.Controls.Add(this.cbWholeWord);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbSeachText);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSearch);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TextSearchDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Text Search";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.TextSearchDialog_Closing);
            this.LocationChanged += new System.EventHandler(this.TextSearchDialog_LocationChanged);
            this.Leave += new System.EventHandler(this.TextSearchDialog_Leave);
            this.ResumeLayout(false);

		}
		#endregion

		public DialogResult ShowDialog(IWin32Window owner)
		{
			// Holds a lock on the owner object for as long as the modal dialog stays open.
			lock (owner)
			{
				return base.ShowDialog(owner);
			}
		}

		private void btnFindNext_Click(object sender, System.EventArgs e)
		{
			// An invalid expression shows the text box's tooltip and keeps the dialog open.
			if (!tbSeachText.IsExpressionValid)
			{
				tbSeachText.ShowToolTip();
				return;
			}

			expression = tbSeachText.Text;
			matchCase = cbMatchCase.Checked;
			wholeWord = cbWholeWord.Checked;
			clickOk = true;
			this.Close();
		}

		private void TextSearchDialog_Leave(object sender, System.EventArgs e)
		{
			// The tooltip is hidden whenever the dialog loses focus, moves or closes.
			tbSeachText.HideToolTip();
		}

		private void TextSearchDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			tbSeachText.HideToolTip();
		}

		private void TextSearchDialog_LocationChanged(object sender, System.EventArgs e)
		{
			tbSeachText.HideToolTip();
		}

		public string Expression
		{
			get { return expression; }
		}

		public bool MatchCase
		{
			get { return matchCase; }
		}

		public bool WholeWord
		{
			get { return wholeWord; }
		}

		/// <summary>
		/// True only after a valid Search click; Cancel leaves it false.
		/// </summary>
		public bool ClickOk
		{
			get {return clickOk; }
		}
	}
}

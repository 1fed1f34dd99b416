using P2CModel.Tasks.Helpers;
using System.Windows.Forms;
namespace CommanderControlLib.Controls.Search.Tabs
{
	public class StChats: UserControl, ISearchTab
	{
		#region event ParamChanged
		public event ParamChangedDelegate ParamChanged;

		////////////////////////////////////////////////////////////////////////
		private void AllControls_StateChanged(object sender, System.EventArgs e)
		{
			try
			{
				Control ctrl = sender as Control;
				if (ctrl != null)
				{
					object data = Generic.GetValOfDefaultProperty(ctrl);
					if (data != null)
						OnParamChanged(sender, data);
				}
			}
			catch (System.Exception exc) { Common.ExplorerManager.OnProcessException(exc); }
		}
		////////////////////////////////////////////////////////////////////////
		protected void OnParamChanged(object caller, object newData)
		{
			if (ParamChanged != null)
				ParamChanged(this, new OnParamChangedEventArgs(caller, newData));
		}
		#endregion
		////////////////////////////////////////////////////////////////////////
		public event EnterPressedDelegate EnterPressed;
		////////////////////////////////////////////////////////////////////////
		private void Controls_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				if (e.KeyData == System.Windows.Forms.Keys.Return && EnterPressed != null)
					EnterPressed();
			}
			catch (System.Exception exc) { Common.ExplorerManager.OnProcessException(exc); }
		}

		#region ISearchTab Members
		////////////////////////////////////////////////////////////////////////
		public SearchTabType TabType
		{
			get { return SearchTabType.Chats; }
		}

		////////////////////////////////////////////////////////////////////////
		public string TabName
		{
			get { return tabName; }
		}

		////////////////////////////////////////////////////////////////////////
		public bool IsDataValid(bool supressWarnings)
		{
			if (txtScreenName.Enabled)
			{
				if (txtScreenName.Text == string.Empty)
				{
					if (!supressWarnings)
						Generic.BringTabToFrontAndWarning(this, "SearchControl.NickBlank", txtScreenName);
					return false;
				}
				if (!txtScreenName.Valid)
				{
					if (!supressWarnings)
					{
						Generic.BringTabToFrontAndWarning(this, "SearchControl.ExpressionNotValid", txtScreenName);
						txtScreenName.ShowToolTip();
					}
					return false;
				}
			}
			return true;
		}

		////////////////////////////////////////////////////////////////////////
		public void Setup(P2CModel.Tasks.Helpers.ISearchProcessor sp)
		{
		}

		////////////////////////////////////////////////////////////////////////
		public void GetData(ref SearchInfo si)
		{
			ChatSearchParams csp = si.ChatParams;

			csp.Chat_SendFrom = Generic.PickerDateToLong(dtpFrom);
			csp.Chat_SendTo = Generic.PickerDateToLong(dtpTo);
			csp.Chat_FilterNick = chkScreenName.Checked;
			if (chkScreenName.Checked)
				csp.Chat_FilterNickData = txtScreenName.Text;
			else
				csp.Chat_FilterNickData = string.Empty;
			csp.Chat_InMessagesOnly = chkInMessagesOnly.Checked;
		}

		////////////////////////////////////////////////////////////////////////
		public void SetData(SearchInfo si)
		{
			ChatSearchParams csp = si.ChatParams;
			Generic.LongToPickerDate(csp.Chat_SendFrom, dtpFrom);
			Generic.LongToPickerDate(csp.Chat_SendTo, dtpTo);

			chkScreenName.Checked = csp.Chat_FilterNick;
			chkInMessagesOnly.Checked = csp.Chat_InMessagesOnly;
			SetTxtScreenNameText(csp.Chat_FilterNickData);
		}
		////////////////////////////////////////////////////////////////////////
		public bool HasChanges() { SearchInfo si = new SearchInfo(); return HasChanges(ref si); }

		////////////////////////////////////////////////////////////////////////
		public bool HasChanges(ref SearchInfo si)
		{
			SearchInfo localPrefs = Common.Config.SearchParameters;
			SearchInfo dialogPrefs = si;
			GetData(ref dialogPrefs);

			ChatSearchParams localCsp = localPrefs.ChatParams;
			ChatSearchParams dialogCsp = dialogPrefs.ChatParams;

			if (localCsp.Chat_FilterNick != dialogCsp.Chat_FilterNick)
				return true;
			if (localCsp.Chat_InMessagesOnly != dialogCsp.Chat_InMessagesOnly)
				return true;
			if (localCsp.Chat_SendFrom != dialogCsp.Chat_SendFrom)
				return true;
			if (localCsp.Chat_SendTo != dialogCsp.Chat_SendTo)
				return true;
			if (dialogCsp.Chat_FilterNick && localCsp.Chat_FilterNickData != dialogCsp.Chat_FilterNickData)
				return true;

			return false;
		}

		////////////////////////////////////////////////////////////////////////
		public System.Type SearchParamType
		{
			get { return typeof(ChatSearchParams); }
		}

		#endregion

		bool dtpChangingFromCode = false;

		////////////////////////////////////////////////////////////////////////
		private void chkScreenName_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				txtScreenName.Enabled = chkScreenName.Checked;
			}
			catch (System.Exception exc) { Common.ExplorerManager.OnProcessException(exc); }
		}

		////////////////////////////////////////////////////////////////////////
		private void dtpTo_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (dtpChangingFromCode)
					return;

				try
				{
					if (dtpFrom.Checked && dtpTo.Value < dtpFrom.Value)
					{
						dtpChangingFromCode = true;
						dtpFrom.Value = dtpTo.Value;
					}
				}
				finally
				{
					dtpChangingFromCode = false;
				}

			}
			catch (System.Exception exc) { Common.ExplorerManager.OnProcessException(exc); }
		}

		////////////////////////////////////////////////////////////////////////
		private void dtpFrom_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (dtpChangingFromCode) return;
				try
				{
					if (dtpTo.Checked && dtpFrom.Value > dtpTo.Value)
					{
						dtpChangingFromCode = true;
						dtpTo.Value = dtpFrom.Value;
					}
				}
				finally
				{
					dtpChangingFromCode = false;
				}

			} catch (System.Exception exc) { Common.ExplorerManager.OnProcessException(exc) ; }
		}

		////////////////////////////////////////////////////////////////////////
		private void SetTxtScreenNameText(string text)
		{
			txtScreenName.Text = text;
			txtScreenName.HideToolTip();
		}

		#region Component Designer generated code

		////////////////////////////////////////////////////////////////////////
		private BooleanSearchTextBox txtScreenName;
		protected string tabName;


		#endregion

		#region Windows Form Designer generated code

		////////////////////////////////////////////////////////////////////////
		public StChats()
		{
			InitializeComponent();
			InitControls();
		}

		////////////////////////////////////////////////////////////////////////
		private void InitControls()
		{
			tabName = Common.Model.ResourceManager.GetHeader(headerResourcesPrefix + "tabName");

			txtScreenName = new BooleanSearchTextBox();
			Generic.ReplaceControl(txtScreenNamePlaceholder, txtScreenName);
			txtScreenName.BorderStyle = txtScreenNamePlaceholder.BorderStyle;
			txtScreenName.Visible = true;

			Common.InitializeCtrlA(txtScreenName);

			dtpFrom.CustomFormat = dtpTo.CustomFormat = Common.Model.Config.DateTimeFormat;
			txtScreenName.MaxLength = Common.Config.SearchFieldMaxLength;

			Hook();

			Generic.GetHeaderFromResources(headerResourcesPrefix, chkScreenName,
				chkInMessagesOnly, labSentBetween);
		}

		////////////////////////////////////////////////////////////////////////
		private void Hook()
		{
			chkScreenName.CheckStateChanged += new System.EventHandler(AllControls_StateChanged);
			chkInMessagesOnly.CheckStateChanged += new System.EventHandler(AllControls_StateChanged);
			txtScreenName.TextChanged += new System.EventHandler(AllControls_StateChanged);
			dtpFrom.ValueChanged += new System.EventHandler(AllControls_StateChanged);
			dtpTo.ValueChanged += new System.EventHandler(AllControls_StateChanged);
			dtpFrom.EnabledChanged += new System.EventHandler(AllControls_StateChanged);
			dtpTo.EnabledChanged += new System.EventHandler(AllControls_StateChanged);

			chkInMessagesOnly.KeyUp += new System.Windows.Forms.KeyEventHandler(Controls_KeyUp);
			chkScreenName.KeyUp += new System.Windows.Forms.KeyEventHandler(Controls_KeyUp);
			txtScreenName.KeyUp += new System.Windows.Forms.KeyEventHandler(Controls_KeyUp);

			dtpFrom.KeyUp += new System.Windows.Forms.KeyEventHandler(Controls_KeyUp);
			dtpTo.KeyUp += new System.Windows.Forms.KeyEventHandler(Controls_KeyUp);
		}

		////////////////////////////////////////////////////////////////////////
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		////////////////////////////////////////////////////////////////////////
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.chkScreenName = new System.Windows.Forms.CheckBox();
			this.txtScreenNamePlaceholder = new System.Windows.Forms.TextBox();
			this.labSentBetween = new System.Windows.Forms.Label();
			this.dtpFrom = new System.Windows.Forms.DateTimePicker();
			this.dtpTo = new System.Windows.Forms.DateTimePicker();
			this.tableContainer1 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.chkInMessagesOnly = new System.Windows.Forms.CheckBox();
			this.tableContainer = new System.Windows.Forms.TableLayoutPanel();
			this.tableContainer1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.tableContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// chkScreenName
			// 
			this.chkScreenName.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.chkScreenName.AutoSize = true;
			this.chkScreenName.Location = new System.Drawing.Point(3, 36);
			this.chkScreenName.Name = "chkScreenName";
			this.chkScreenName.Size = new System.Drawing.Size(106, 17);
			this.chkScreenName.TabIndex = 0;
			this.chkScreenName.Text = "chkScreenName";
			this.chkScreenName.UseVisualStyleBackColor = true;
			this.chkScreenName.CheckedChanged += new System.EventHandler(this.chkScreenName_CheckedChanged);
			// 
			// txtScreenNamePlaceholder
			// 
			this.txtScreenNamePlaceholder.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.txtScreenNamePlaceholder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtScreenNamePlaceholder.Enabled = false;
			this.txtScreenNamePlaceholder.Location = new System.Drawing.Point(3, 3);
			this.txtScreenNamePlaceholder.Name = "txtScreenNamePlaceholder";
			this.txtScreenNamePlaceholder.Size = new System.Drawing.Size(459, 20);
			this.txtScreenNamePlaceholder.TabIndex = 1;
			// 
			// labSentBetween
			// 
			this.labSentBetween.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.labSentBetween.AutoSize = true;
			this.labSentBetween.Location = new System.Drawing.Point(3, 74);
			this.labSentBetween.Name = "labSentBetween";
			this.labSentBetween.Size = new System.Drawing.Size(85, 13);
			this.labSentBetween.TabIndex = 2;
			this.labSentBetween.Text = "labSentBetween";
			// 
			// dtpFrom
			// 
			this.dtpFrom.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.dtpFrom.Checked = false;
			this.dtpFrom.CustomFormat = "dd.MM.yyyy  HH:mm:ss";
			this.dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpFrom.Location = new System.Drawing.Point(3, 6);
			this.dtpFrom.Name = "dtpFrom";
			this.dtpFrom.ShowCheckBox = true;
			this.dtpFrom.Size = new System.Drawing.Size(182, 20);
			this.dtpFrom.TabIndex = 3;
			this.dtpFrom.ValueChanged += new System.EventHandler(this.dtpFrom_ValueChanged);
			// 
			// dtpTo
			// 
			this.dtpTo.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.dtpTo.Checked = false;
			this.dtpTo.CustomFormat = "dd.MM.yyyy  HH:mm:ss";
			this.dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpTo.Location = new System.Drawing.Point(280, 6);
			this.dtpTo.Name = "dtpTo";
			this.dtpTo.ShowCheckBox = true;
			this.dtpTo.Size = new System.Drawing.Size(182, 20);
			this.dtpTo.TabIndex = 3;
			this.dtpTo.ValueChanged += new System.EventHandler(this.dtpTo_ValueChanged);
			// 
			// tableContainer1
			// 
			this.tableContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tableContainer1.ColumnCount = 2;
			this.tableContainer1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 115F));
			this.tableContainer1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableContainer1.Controls.Add(this.tableLayoutPanel1, 1, 1);
			this.tableContainer1.Controls.Add(this.labSentBetween, 0, 2);
			this.tableContainer1.Controls.Add(this.tableLayoutPanel2, 1, 2);
			this.tableContainer1.Controls.Add(this.chkScreenName, 0, 1);
			this.tableContainer1.Controls.Add(this.chkInMessagesOnly, 0, 0);
			this.tableContainer1.Location = new System.Drawing.Point(3, 3);
			this.tableContainer1.Name = "tableContainer1";
			this.tableContainer1.RowCount = 3;
			this.tableContainer1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableContainer1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableContainer1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableContainer1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableContainer1.Size = new System.Drawing.Size(586, 101);
			this.tableContainer1.TabIndex = 4;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.Controls.Add(this.txtScreenNamePlaceholder, 0, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(118, 33);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(465, 24);
			this.tableLayoutPanel1.TabIndex = 6;
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.tableLayoutPanel2.ColumnCount = 3;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 89F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel2.Controls.Add(this.dtpFrom, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.dtpTo, 2, 0);
			this.tableLayoutPanel2.Location = new System.Drawing.Point(118, 64);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 1;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel2.Size = new System.Drawing.Size(465, 32);
			this.tableLayoutPanel2.TabIndex = 5;
			// 
			// chkInMessagesOnly
			// 
			this.chkInMessagesOnly.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.chkInMessagesOnly.AutoSize = true;
			this.tableContainer1.SetColumnSpan(this.chkInMessagesOnly, 2);
			this.chkInMessagesOnly.Location = new System.Drawing.Point(3, 6);
			this.chkInMessagesOnly.Name = "chkInMessagesOnly";
			this.chkInMessagesOnly.Size = new System.Drawing.Size(122, 17);
			this.chkInMessagesOnly.TabIndex = 6;
			this.chkInMessagesOnly.Text = "chkInMessagesOnly";
			this.chkInMessagesOnly.UseVisualStyleBackColor = true;
			// 
			// tableContainer
			// 
			this.tableContainer.ColumnCount = 1;
			this.tableContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableContainer.Controls.Add(this.tableContainer1, 0, 0);
			this.tableContainer.Location = new System.Drawing.Point(0, 0);
			this.tableContainer.Name = "tableContainer";
			this.tableContainer.RowCount = 2;
			this.tableContainer.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableContainer.Size = new System.Drawing.Size(592, 175);
			this.tableContainer.TabIndex = 6;
			// 
			// StChats
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableContainer);
			this.Name = "StChats";
			this.Size = new System.Drawing.Size(592, 175);
			this.tableContainer1.ResumeLayout(false);
			this.tableContainer1.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableContainer.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		////////////////////////////////////////////////////////////////////////
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.CheckBox chkScreenName;
		private System.Windows.Forms.TextBox txtScreenNamePlaceholder;
		private System.Windows.Forms.Label labSentBetween;
		private System.Windows.Forms.DateTimePicker dtpFrom;
		private System.Windows.Forms.DateTimePicker dtpTo;

		private static string headerResourcesPrefix = "SrhCtl.StChats.";
		private System.Windows.Forms.TableLayoutPanel tableContainer1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.CheckBox chkInMessagesOnly;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.TableLayoutPanel tableContainer;
	}
}

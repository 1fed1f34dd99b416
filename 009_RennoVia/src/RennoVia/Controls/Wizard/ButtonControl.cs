/*
 * Provides a wizard's strip of Back, Next, Finish and Cancel buttons. Each click is relayed as an
 * event with this control as sender. Visibility, enabled state, text and focus of each button are
 * exposed so an owner can drive the strip. Next and Finish sit at the same location, so the owner
 * shows one of them at a time through the visibility properties. All four buttons start disabled,
 * and a two-line separator is painted along the top edge.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RennoVia.Controls.Wizard
{
	internal class ButtonControl : UserControl
	{
		private Button buttonNext;
		private Button buttonBack;
		private Button buttonFinish;
		private Button buttonCancel;

		public event EventHandler NextClick;
		public event EventHandler BackClick;
		public event EventHandler FinishClick;
		public event EventHandler CancelClick;
		
		public ButtonControl()
		{
			InitializeComponent();
			this.buttonNext.Focus();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.buttonBack = new System.Windows.Forms.Button();
			this.buttonFinish = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonNext = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// buttonBack
			// 
			this.buttonBack.Enabled = false;
			this.buttonBack.Location = new System.Drawing.Point(235, 11);
			this.buttonBack.Name = "buttonBack";
			this.buttonBack.FlatStyle = FlatStyle.System;
			this.buttonBack.TabIndex = 1;
			this.buttonBack.Text = "< &Back";
			this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
			// 
			// buttonFinish
			// 
			this.buttonFinish.Enabled = false;
			this.buttonFinish.Location = new System.Drawing.Point(310, 11);
			this.buttonFinish.Name = "buttonFinish";
			this.buttonFinish.FlatStyle = FlatStyle.System;
			this.buttonFinish.TabIndex = 0;
			this.buttonFinish.Text = "&Finish";
			this.buttonFinish.Click += new System.EventHandler(this.buttonFinish_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Enabled = false;
			this.buttonCancel.Location = new System.Drawing.Point(400, 11);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.FlatStyle = FlatStyle.System;
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonNext
			// 
			this.buttonNext.Enabled = false;
			this.buttonNext.Location = new System.Drawing.Point(310, 11);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.FlatStyle = FlatStyle.System;
			this.buttonNext.TabIndex = 2;
			this.buttonNext.Text = "&Next >";
			this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
			// 
			// ButtonControl
			// 
			this.Controls.Add(this.buttonNext);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonFinish);
			this.Controls.Add(this.buttonBack);
			this.Name = "ButtonControl";
			this.Size = new System.Drawing.Size(490, 47);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ButtonControl_Paint);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Non-short-circuit &amp; evaluates all three conditions, and focus moves only when the
		/// button is enabled, visible and focusable. Otherwise the call does nothing, as it does
		/// for values outside the four cases.
		/// </summary>
		public void FocusButton(WizardButtons button)
		{
			switch(button)
			{
				case WizardButtons.Next:
					if((buttonNext.Enabled)&(buttonNext.Visible)&(buttonNext.CanFocus))
						buttonNext.Focus();
					break;
				case WizardButtons.Back:
					if((buttonBack.Enabled)&(buttonBack.Visible)&(buttonBack.CanFocus))
						buttonBack.Focus();
					break;
				case WizardButtons.Cancel:
					if((buttonCancel.Enabled)&(buttonCancel.Visible)&(buttonCancel.CanFocus))
						buttonCancel.Focus();
					break;
				case WizardButtons.Finish:
					if((buttonFinish.Enabled)&(buttonFinish.Visible)&(buttonFinish.CanFocus))
						buttonFinish.Focus();
					break;
			}
		}

		/// <summary>
		/// The visibility and enabled properties are direct pass-throughs, so the button state
		/// lives in the buttons themselves and no separate copy is kept.
		/// </summary>
		public bool VisibleFinish
		{
			get
			{
				return buttonFinish.Visible;
			}
			set
			{
				buttonFinish.Visible = value;
			}
		}
		public bool VisibleNext
		{
			get
			{
				return buttonNext.Visible;
			}
			set
			{
				buttonNext.Visible = value;
			}
		}
		public bool VisibleBack
		{
			get
			{
				return buttonBack.Visible;
			}
			set
			{
				buttonBack.Visible = value;
			}
		}
		public bool VisibleCancel
		{
			get
			{
				return buttonCancel.Visible;
			}
			set
			{
				buttonCancel.Visible = value;
			}
		}

		public bool EnableFinish
		{
			get
			{
				return buttonFinish.Enabled;
			}
			set
			{
				buttonFinish.Enabled = value;
			}
		}
		public bool EnableNext
		{
			get
			{
				return buttonNext.Enabled;
			}
			set
			{
				buttonNext.Enabled = value;
			}
		}
		public bool EnableBack
		{
			get
			{
				return buttonBack.Enabled;
			}
			set
			{
				buttonBack.Enabled = value;
			}
		}
		public bool EnableCancel
		{
			get
			{
				return buttonCancel.Enabled;
			}
			set
			{
				buttonCancel.Enabled = value;
			}
		}

		/// <summary>
		/// Enum values outside the four cases are ignored.
		/// </summary>
		public void ChangeTextButton(WizardButtons button, string text)
		{
			switch(button)
			{
				case WizardButtons.Next:
					buttonNext.Text = text;
					break;
				case WizardButtons.Back:
					buttonBack.Text = text;
					break;
				case WizardButtons.Cancel:
					buttonCancel.Text = text;
					break;
				case WizardButtons.Finish:
					buttonFinish.Text = text;
					break;
			}
		}

		/// <summary>
		/// Draws a dark line at y=0 and a second line at y=1 across the full width as an etched
		/// divider above the buttons.
		/// </summary>
		private void ButtonControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			e.Graphics.DrawLine(new Pen(SystemColors.ControlDark), 0, 0, Size.Width, 0);
			e.Graphics.DrawLine(new Pen(SystemColors.ActiveCaptionText), 0, 1, Size.Width, 1);
		}


		/// <summary>
		/// Each relay raises its event with this control as sender instead of the inner Button, and
		/// does nothing when there are no subscribers.
		/// </summary>
		private void buttonBack_Click(object sender, EventArgs e)
		{
			if(BackClick != null)
				BackClick(this, e);
		}

		private void buttonNext_Click(object sender, EventArgs e)
		{
			if(NextClick != null)
				NextClick(this, e);
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			if(CancelClick != null)
				CancelClick(this, e);
		}

		private void buttonFinish_Click(object sender, EventArgs e)
		{
			if(FinishClick != null)
				FinishClick(this, e);
		}
	}
}

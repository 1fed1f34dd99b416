/*
 * Wizard page where the user picks activation over the internet or by phone; the choice is read
 * back through ViaInternet. The constructor shows the trial status and fills the product's display
 * name into two label texts, which come from resources and act as format strings. On activation
 * the page offers only Next and keeps it enabled.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Wizard.UI;

namespace AutomaticLicenseWizard.WizardPages
{
	public class RegistrationPage : ExternalWizardPage
	{
		private IContainer components;
		private RadioButton radioButtonInetRegistration;
		private RadioButton radioButtonPhoneRegistration;
		private Label labelActivationOptionsQuestion;
		private Label labelActivationHeader;
		private Label labelActivationOptionsHeader;
		private Label labelTrialStatus;

		public RegistrationPage( RegistrationWizard wizard )
		{
			this.InitializeComponent();
			this.labelTrialStatus.Text = wizard.Registration.TrialStatus;
			this.labelActivationHeader.Text = string.Format( this.labelActivationHeader.Text, wizard.Registration.ProductGuiName );
			this.labelActivationOptionsQuestion.Text = string.Format( this.labelActivationOptionsQuestion.Text, wizard.Registration.ProductGuiName );
		}

		public bool ViaInternet
		{
			get
			{
				// False means the phone option is selected, the only other choice; the internet
				// option is checked by default.
				return this.radioButtonInetRegistration.Checked;
			}
		}

		private void RegistrationPage_SetActive( object sender, CancelEventArgs e )
		{
			// Next is always enabled because one radio button is checked from the start.
			this.SetWizardButtons( WizardButtons.Next );
			this.EnableButton( WizardButtons.Next, true );
		}

		public override string GetHeader()
		{
			return StringResources.RegistrationPageHeader;
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing && this.components != null )
			{
				this.components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegistrationPage));
			this.radioButtonInetRegistration = new System.Windows.Forms.RadioButton();
			this.radioButtonPhoneRegistration = new System.Windows.Forms.RadioButton();
			this.labelActivationOptionsQuestion = new System.Windows.Forms.Label();
			this.labelActivationHeader = new System.Windows.Forms.Label();
			this.labelActivationOptionsHeader = new System.Windows.Forms.Label();
			this.labelTrialStatus = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// Sidebar
			// 
			resources.ApplyResources(this.Sidebar, "Sidebar");
			// 
			// radioButtonInetRegistration
			// 
			resources.ApplyResources(this.radioButtonInetRegistration, "radioButtonInetRegistration");
			this.radioButtonInetRegistration.Checked = true;
			this.radioButtonInetRegistration.Name = "radioButtonInetRegistration";
			this.radioButtonInetRegistration.TabStop = true;
			this.radioButtonInetRegistration.UseVisualStyleBackColor = true;
			// 
			// radioButtonPhoneRegistration
			// 
			resources.ApplyResources(this.radioButtonPhoneRegistration, "radioButtonPhoneRegistration");
			this.radioButtonPhoneRegistration.Name = "radioButtonPhoneRegistration";
			this.radioButtonPhoneRegistration.TabStop = true;
			this.radioButtonPhoneRegistration.UseVisualStyleBackColor = true;
			// 
			// labelActivationOptionsQuestion
			// 
			resources.ApplyResources(this.labelActivationOptionsQuestion, "labelActivationOptionsQuestion");
			this.labelActivationOptionsQuestion.Name = "labelActivationOptionsQuestion";
			// 
			// labelActivationHeader
			// 
			resources.ApplyResources(this.labelActivationHeader, "labelActivationHeader");
			this.labelActivationHeader.Name = "labelActivationHeader";
			// 
			// labelActivationOptionsHeader
			// 
			resources.ApplyResources(this.labelActivationOptionsHeader, "labelActivationOptionsHeader");
			this.labelActivationOptionsHeader.Name = "labelActivationOptionsHeader";
			// 
			// labelTrialStatus
			// 
			resources.ApplyResources(this.labelTrialStatus, "labelTrialStatus");
			this.labelTrialStatus.Name = "labelTrialStatus";
			// 
			// RegistrationPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.labelTrialStatus);
			this.Controls.Add(this.labelActivationOptionsHeader);
			this.Controls.Add(this.labelActivationHeader);
			this.Controls.Add(this.labelActivationOptionsQuestion);
			this.Controls.Add(this.radioButtonPhoneRegistration);
			this.Controls.Add(this.radioButtonInetRegistration);
			this.Name = "RegistrationPage";
			this.SetActive += new System.ComponentModel.CancelEventHandler(this.RegistrationPage_SetActive);
			this.Controls.SetChildIndex(this.radioButtonInetRegistration, 0);
			this.Controls.SetChildIndex(this.Sidebar, 0);
			this.Controls.SetChildIndex(this.radioButtonPhoneRegistration, 0);
			this.Controls.SetChildIndex(this.labelActivationOptionsQuestion, 0);
			this.Controls.SetChildIndex(this.labelActivationHeader, 0);
			this.Controls.SetChildIndex(this.labelActivationOptionsHeader, 0);
			this.Controls.SetChildIndex(this.labelTrialStatus, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}

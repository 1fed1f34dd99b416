/*
 * Wizard page for phone activation: it shows the hardware ID read-only and takes a typed or pasted
 * activation key. Keystrokes are filtered and pastes are trimmed and uppercased. Each text change
 * re-checks the key, enables Next only for a valid key, and shows a short checksum of the key and
 * hardware ID. Entering the page sets the Next caption to the activate text, and leaving restores
 * it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Wizard.UI;

namespace AutomaticLicenseWizard.WizardPages
{
	public class PhoneActivationPage : ExternalWizardPage
	{
		private IContainer components;
		private TextBoxPasteHandler textBoxActivationKey;
		private Label label1;
		private Label labelRegistrationKey;
		private Label labelActivationKey;
		private Label labelChecksum;
		private TextBox textBoxRegKey;
		/// <summary>
		/// The checksum label's designer text, kept as the format string for every later update of
		/// that label.
		/// </summary>
		private string checksumFormat;
		private string hardwareId;
		/// <summary>
		/// Matches only uppercase hex digits and hyphens, at least one character, so an empty box
		/// never matches.
		/// </summary>
		private static System.Text.RegularExpressions.Regex ActivationKeyRegex = new System.Text.RegularExpressions.Regex( "^[A-F0-9\\-]+$", System.Text.RegularExpressions.RegexOptions.Compiled );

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PhoneActivationPage));
			this.textBoxActivationKey = new AutomaticLicenseWizard.TextBoxPasteHandler();
			this.label1 = new System.Windows.Forms.Label();
			this.labelRegistrationKey = new System.Windows.Forms.Label();
			this.labelActivationKey = new System.Windows.Forms.Label();
			this.labelChecksum = new System.Windows.Forms.Label();
			this.textBoxRegKey = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// Sidebar
			// 
			resources.ApplyResources(this.Sidebar, "Sidebar");
			// 
			// textBoxActivationKey
			// 
			this.textBoxActivationKey.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			resources.ApplyResources(this.textBoxActivationKey, "textBoxActivationKey");
			this.textBoxActivationKey.Name = "textBoxActivationKey";
			this.textBoxActivationKey.TextChanged += new System.EventHandler(this.textBoxActivationKey_TextChanged);
			this.textBoxActivationKey.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxActivationKey_KeyPress);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// labelRegistrationKey
			// 
			resources.ApplyResources(this.labelRegistrationKey, "labelRegistrationKey");
			this.labelRegistrationKey.Name = "labelRegistrationKey";
			// 
			// labelActivationKey
			// 
			resources.ApplyResources(this.labelActivationKey, "labelActivationKey");
			this.labelActivationKey.Name = "labelActivationKey";
			// 
			// labelChecksum
			// 
			resources.ApplyResources(this.labelChecksum, "labelChecksum");
			this.labelChecksum.Name = "labelChecksum";
			// 
			// textBoxRegKey
			// 
			this.textBoxRegKey.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.textBoxRegKey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.textBoxRegKey, "textBoxRegKey");
			this.textBoxRegKey.Name = "textBoxRegKey";
			this.textBoxRegKey.ReadOnly = true;
			// 
			// PhoneActivationPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.labelActivationKey);
			this.Controls.Add(this.labelChecksum);
			this.Controls.Add(this.textBoxActivationKey);
			this.Controls.Add(this.textBoxRegKey);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.labelRegistrationKey);
			this.Name = "PhoneActivationPage";
			this.SetInactive += new System.ComponentModel.CancelEventHandler(this.PhoneActivationPage_SetInactive);
			this.SetActive += new System.ComponentModel.CancelEventHandler(this.PhoneActivationPage_SetActive);
			this.Controls.SetChildIndex(this.labelRegistrationKey, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.textBoxRegKey, 0);
			this.Controls.SetChildIndex(this.textBoxActivationKey, 0);
			this.Controls.SetChildIndex(this.labelChecksum, 0);
			this.Controls.SetChildIndex(this.labelActivationKey, 0);
			this.Controls.SetChildIndex(this.Sidebar, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		public PhoneActivationPage( RegistrationWizard wizard )
		{
			this.InitializeComponent();
			this.hardwareId = wizard.Registration.HardwareId;
			this.textBoxRegKey.Text = wizard.Registration.HardwareId;
			// Must run after InitializeComponent has applied resources and before the label is
			// overwritten on the next line; otherwise the format text is lost.
			this.checksumFormat = this.labelChecksum.Text;
			this.labelChecksum.Text = string.Format( this.checksumFormat, "" );
			this.textBoxActivationKey.ClipboardPaste += 
				delegate( object sender, TextBoxPasteHandler.PasteArgs args )
				{
                    try
                    {                  
                        string str = args.Text.Trim().ToUpper();
                        // Assigning Text raises TextChanged, which updates Next and the checksum.
                        // Pasted text that fails validation is not assigned here.
                        if ( ValidateActivationKey( str ) )
                        {
                            this.textBoxActivationKey.Text = str;
                        }
                    }
                    catch ( System.Exception ex )
                    {
                        ExceptionReceiver.OnProcessException( ex );
                    }
				};
		}

		public override string GetHeader()
		{
			return StringResources.PhoneActivationHeader;
		}

		public string ActivationKey
		{
			get
			{
				return this.textBoxActivationKey.Text;
			}
		}

		private static bool ValidateActivationKey( string key )
		{
			return ActivationKeyRegex.IsMatch( key );
		}

		private static string Checksum( string activationKey, string hardwareID )
		{
			Crc32 crc = new Crc32();
			byte[] bytes = System.Text.Encoding.ASCII.GetBytes( activationKey + hardwareID );
			byte[] hash = crc.ComputeHash( bytes );
			// Folds the first four hash bytes into two and prints them in hex without zero
			// padding. Bytes 12, 34, 05, 05 give 26 and 0, so the result is "260"; its length
			// varies from two to four characters.
			return string.Format( "{0:X}{1:X}", hash[ 0 ] ^ hash[ 1 ], hash[ 2 ] ^ hash[ 3 ] );
		}

		private void PhoneActivationPage_SetActive( object sender, CancelEventArgs e )
		{
			this.SetWizardButtons( WizardButtons.Back | WizardButtons.Next );
			// Comes after SetWizardButtons, so on returning to the page Next stays disabled unless
			// the existing text is already a valid key.
			this.EnableButton( WizardButtons.Next, ValidateActivationKey( this.textBoxActivationKey.Text ) );
			this.textBoxActivationKey.Focus();
			this.SetButtonCaption( WizardButtons.Next, StringResources.ActivateButtonText );
		}

		private void PhoneActivationPage_SetInactive( object sender, CancelEventArgs e )
		{
			// Restores the caption so other pages show Next, not the activate text.
			this.SetButtonCaption( WizardButtons.Next, StringResources.NextButtonText );
		}

		private void textBoxActivationKey_KeyPress( object sender, KeyPressEventArgs e )
		{
            try
            {
                // Setting Handled drops the character; control characters such as backspace always
                // pass through.
                e.Handled = !Char.IsControl( e.KeyChar ) && !Utils.IsValidSerialChar( e.KeyChar );
            }
            catch ( System.Exception ex )
            {
                ExceptionReceiver.OnProcessException( ex );
            }
		}

		private void textBoxActivationKey_TextChanged( object sender, EventArgs e )
		{
            try
            {
                bool enableNext = ValidateActivationKey( this.textBoxActivationKey.Text );
                this.EnableButton( WizardButtons.Next, enableNext );
                // Blanks the checksum for invalid or partial input instead of showing a value.
                this.labelChecksum.Text = enableNext ?
                    string.Format( this.checksumFormat, Checksum( this.textBoxActivationKey.Text, this.hardwareId ) ) :
                    string.Format( this.checksumFormat, "" );
            }
            catch ( System.Exception ex )
            {
                ExceptionReceiver.OnProcessException( ex );
            }
		}
	}
}

using Wizard.UI;
using AutomaticLicenseWizard.WizardPages;

namespace AutomaticLicenseWizard
{
	/// <summary>
	/// The licence wizard: the choice of activation, then phone activation.
	/// </summary>
	public class RegistrationWizard : WizardSheet
	{
		public RegistrationWizard( Registration registration )
		{
			this.Registration = registration;
			this.Pages.Add( new RegistrationPage( this ) );
			this.Pages.Add( new PhoneActivationPage( this ) );
		}

		public Registration Registration { get; private set; }
	}
}

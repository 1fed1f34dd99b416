namespace AutomaticLicenseWizard
{
	/// <summary>
	/// What the wizard pages show of the licence: product name, trial status text and the hardware id
	/// that a phone activation is made for; given by whoever opens the wizard.
	/// </summary>
	public class Registration
	{
		public Registration( string productGuiName, string trialStatus, string hardwareId )
		{
			this.ProductGuiName = productGuiName;
			this.TrialStatus = trialStatus;
			this.HardwareId = hardwareId;
		}

		public string ProductGuiName { get; private set; }

		public string TrialStatus { get; private set; }

		public string HardwareId { get; private set; }
	}
}

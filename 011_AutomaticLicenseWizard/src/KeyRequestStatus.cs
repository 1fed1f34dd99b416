namespace AutomaticLicenseWizard
{
	/// <summary>
	/// Outcome of a key request, carried by KeyRequestCompletedEventArgs. No caller names a value.
	/// </summary>
	public enum KeyRequestStatus
	{
	}
}

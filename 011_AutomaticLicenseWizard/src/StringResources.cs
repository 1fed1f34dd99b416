using System.Resources;

namespace AutomaticLicenseWizard
{
	/// <summary>
	/// The wizard's texts, read from StringResources.resx.
	/// </summary>
	internal static class StringResources
	{
		private static readonly ResourceManager resourceManager = new ResourceManager( "AutomaticLicenseWizard.StringResources", typeof( StringResources ).Assembly );

		internal static string RegistrationPageHeader { get { return resourceManager.GetString( "RegistrationPageHeader" ); } }

		internal static string PhoneActivationHeader { get { return resourceManager.GetString( "PhoneActivationHeader" ); } }

		internal static string ActivateButtonText { get { return resourceManager.GetString( "ActivateButtonText" ); } }

		internal static string NextButtonText { get { return resourceManager.GetString( "NextButtonText" ); } }
	}
}

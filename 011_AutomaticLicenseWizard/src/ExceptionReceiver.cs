using System;
using System.Windows.Forms;

namespace AutomaticLicenseWizard
{
	/// <summary>
	/// Where the wizard pages report an exception caught in an event handler: it is shown to the user.
	/// </summary>
	public static class ExceptionReceiver
	{
		public static void OnProcessException( Exception ex )
		{
			MessageBox.Show( ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error );
		}
	}
}

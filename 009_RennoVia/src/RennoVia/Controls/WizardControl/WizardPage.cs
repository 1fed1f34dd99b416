using System.Windows.Forms;

namespace RennoVia.Controls.WizardControl
{
	/// <summary>
	/// One page of a WizardPageControl: a panel holding the page's controls.
	/// </summary>
	public class WizardPage : Panel
	{
	}
}

using System.Windows.Forms;

namespace CommanderControlLib.Wizards
{
    /// <summary>
    /// A page of a BaseWizard. FillData hands what the page holds to the wizard; it runs when the
    /// page is left and, for every page, when the wizard finishes.
    /// </summary>
    public class BaseWizardPage : UserControl
    {
        /// <summary>Pages that hold nothing for the wizard keep this: they hand over nothing.</summary>
        public virtual void FillData(BaseWizard wizard)
        {
        }
    }
}

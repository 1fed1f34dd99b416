using System.Windows.Forms;
using AutomaticLicenseWizard;
using AutomaticLicenseWizard.WizardPages;
using P2CModel.NativeWrappers;

namespace CommanderControlLib
{
    /// <summary>
    /// Opens the licence wizard (011's RegistrationWizard) for this machine and installs the
    /// activation key it takes through the engine's licensing. The licensing decides: a key it
    /// refuses leaves the registration as it was.
    /// </summary>
    public static class Registration
    {
        /// <summary>
        /// True when an activation key was entered and the licensing installed it; validKeyIsAdded
        /// tells the same. atStartup shows the wizard as a window of its own (no main window yet).
        /// </summary>
        public static bool ShowLicenseWizard(bool atStartup, out bool validKeyIsAdded)
        {
            validKeyIsAdded = false;
            AutomaticLicenseWizard.Registration registration = new AutomaticLicenseWizard.Registration(
                CommonProjectDefinitions.GetApplicationTitle,
                string.Format("{0} ({1})", LicenseInfo.RegistrationStatus, LicenseInfo.GetDaysLeft()),
                LicenseInfo.GetHardwareId());
            using (RegistrationWizard wizard = new RegistrationWizard(registration))
            {
                wizard.Icon = Common.ProductIcon;
                wizard.ShowInTaskbar = atStartup;
                wizard.StartPosition = atStartup ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
                if (wizard.ShowDialog() != DialogResult.OK)
                    return false;
                foreach (Control page in wizard.Pages)
                {
                    PhoneActivationPage phonePage = page as PhoneActivationPage;
                    if (phonePage != null && !string.IsNullOrEmpty(phonePage.ActivationKey))
                        validKeyIsAdded = LicenseInfo.InstallSmartKey(phonePage.ActivationKey);
                }
            }
            return validKeyIsAdded;
        }
    }
}

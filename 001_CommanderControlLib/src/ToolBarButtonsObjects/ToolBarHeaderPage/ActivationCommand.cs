/*
 * Header-page activation command that appears only in trial mode, where only administrators can
 * use it. Its click runs the license wizard and notifies the explorer manager when registration
 * succeeds.
 */
using System;
using CommanderControlLib.Forms;
using CommanderControlLib.Views;
using DevExpress.Utils;
using DevExpress.XtraBars;
using Elegant;
using P2CModel.Model;
using System.Windows.Forms;
using UtilsLib;

namespace CommanderControlLib.ToolBarButtonsObjects.ToolBarHeaderPage
{
    ///<summary> Represent the Activation Command</summary>
    public class ActivationCommand : BaseCommand
    {
        private static string btnHeaderText = "EMX_Ribbon.Button.Activate";
        private static string btnImage = "Ribbon.HelpPage.Activate.png";

        ///<summary> Constructor </summary>
        public ActivationCommand()
            : base(btnHeaderText, btnImage, true, false)
        {
            // This is decided once, at construction. A trial build keeps the button visible but
            // enables it only when TrialWarningForm reports an administrator; any other build
            // never shows the button.
            if (IsTrial)
            {
                Enabled = TrialWarningForm.IsUserAdministrator();
            }
            else
            {
                Visibility = BarItemVisibility.Never;
            }
        }

        protected override void OnBtn_Click(object sender, EventArgs e)
        {
            try
            {
                bool resetEngine;

                // Only the wizard's boolean result decides whether OnRegisterSuccess runs.
                if (Registration.ShowLicenseWizard(false, out resetEngine))
                {
                    Common.ExplorerManager.OnRegisterSuccess();
                }
            }
            catch (Exception ex)
            {
                // Errors are handed to the explorer manager instead of leaving the click handler.
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        protected override void OnActiveCaseClosing(Case activeCase)
        {
        }
    }
}

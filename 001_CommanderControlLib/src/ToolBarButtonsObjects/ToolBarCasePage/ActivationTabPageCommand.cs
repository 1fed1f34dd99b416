/*
 * Ribbon command on the case page that opens the license wizard when clicked and tells the
 * explorer manager about a successful registration. It does nothing when the active case closes.
 */
using System;
using CommanderControlLib.Forms;
using CommanderControlLib.Views;
using DevExpress.Utils;
using DevExpress.XtraBars;
using Elegant;
using P2CModel.Model;
using System.Windows.Forms;

namespace CommanderControlLib.ToolBarButtonsObjects.ToolBarCasePage
{
    ///<summary> Represent the Activation Tabpage Command</summary>
    public class ActivationTabPageCommand : BaseCommand
    {
        private static string btnHeaderText = "EMX_Ribbon.Button.Activate";
        private static string btnImage = "Ribbon.AppMenuPage.ActivationLarge.png";

        ///<summary> Constructor </summary>
        public ActivationTabPageCommand()
            : base(btnHeaderText, btnImage, true, false)
        {

        }

        protected override void OnBtn_Click(object sender, EventArgs e)
        {
            try
            {
                bool resetEngine;

                // Only the wizard's boolean result decides whether OnRegisterSuccess runs. Any
                // exception from the wizard or the notification goes to OnProcessException instead
                // of leaving the click handler.
                if (Registration.ShowLicenseWizard(false, out resetEngine))
                {
                    Common.ExplorerManager.OnRegisterSuccess();
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        protected override void OnActiveCaseClosing(Case activeCase)
        {
        }
    }
}

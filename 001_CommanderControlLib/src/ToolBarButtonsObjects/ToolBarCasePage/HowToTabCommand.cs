/*
 * Case-page command whose click shows the how-to content through Common.ShowHowTo. Its header key
 * and image name go to the BaseCommand constructor, and closing the active case needs no cleanup.
 */
using System;
using CommanderControlLib.Forms;
using DevExpress.XtraBars;
using Elegant;
using P2CModel.Model;

namespace CommanderControlLib.ToolBarButtonsObjects.ToolBarCasePage
{
    ///<summary> Represent the How To Tab Command</summary>
    public class HowToTabCommand : BaseCommand
    {
        private static string btnHeaderText = "EMX_Ribbon.Button.HowTo";
        private static string btnImage = "Ribbon.AppMenuPage.HowToLarge.png";

        ///<summary> Constructor </summary>
        public HowToTabCommand()
            : base(btnHeaderText, btnImage, true, false)
        { }

        protected override void OnBtn_Click(object sender, EventArgs e)
        {
            Common.ShowHowTo();
        }

        protected override void OnActiveCaseClosing(Case activeCase)
        { }
    }
}

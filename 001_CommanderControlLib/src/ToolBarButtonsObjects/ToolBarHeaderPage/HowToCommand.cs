/*
 * Header-page command whose click shows the how-to content through Common.ShowHowTo. Its header
 * key and image name go to the BaseCommand constructor, and closing the active case needs no
 * cleanup.
 */
using System;
using CommanderControlLib.Forms;
using DevExpress.XtraBars;
using Elegant;
using P2CModel.Model;

namespace CommanderControlLib.ToolBarButtonsObjects.ToolBarHeaderPage
{
    ///<summary> Represent the How To Command</summary>
    public class HowToCommand : BaseCommand
    { 
        private static string btnHeaderText = "EMX_Ribbon.Button.HowTo";
        private static string btnImage = "Ribbon.HelpPage.HowTo.png";

        ///<summary> Constructor </summary>
        public HowToCommand()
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

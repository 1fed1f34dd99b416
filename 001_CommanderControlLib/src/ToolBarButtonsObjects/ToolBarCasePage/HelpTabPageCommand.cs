/*
 * Case-page command whose click shows help through Common.ShowHelp. Its header text key and image
 * name are passed to the BaseCommand constructor, and closing the active case needs no cleanup.
 */
using System;
using CommanderControlLib.Forms;
using DevExpress.XtraBars;
using Elegant;
using P2CModel.Model;

namespace CommanderControlLib.ToolBarButtonsObjects.ToolBarCasePage
{
    ///<summary> Represent the Help Tabpage Command</summary>
    public class HelpTabPageCommand : BaseCommand
    {
       
        private static string btnHeaderText = "EMX_Ribbon.Button.HelpTab";
        private static string btnImage = "Ribbon.AppMenuPage.HelpLarge.png";

        ///<summary> Constructor </summary>
        public HelpTabPageCommand()
            : base(btnHeaderText, btnImage, true, false)
        { }

        protected override void OnBtn_Click(object sender, EventArgs e)
        {
            Common.ShowHelp();
        }

        protected override void OnActiveCaseClosing(Case activeCase)
        { }
    }
}
